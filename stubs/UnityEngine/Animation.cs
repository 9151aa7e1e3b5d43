// Stand-in for Unity's legacy Animation and Shuriken ParticleSystem components (state only).
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		[SerializeField] string m_Clip;
		string m_Playing;

		// Name of the default clip that Play() plays.
		public string clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool isPlaying { get { return m_Playing != null; } }

		public bool Play() { return m_Clip != null && Play(m_Clip); }

		// Any name plays (clips are missing art); it plays until Stop().
		public bool Play(string animation)
		{
			if (animation == null) return false;
			m_Playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return m_Playing == name; }
		public void Stop() { m_Playing = null; }
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_StartSize = 1f;
		[SerializeField] Color m_StartColor = Color.white;
		bool m_Playing;

		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { SetPlaying(true, withChildren); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { SetPlaying(false, withChildren); }

		void SetPlaying(bool playing, bool withChildren)
		{
			if (!withChildren) { m_Playing = playing; return; }
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
				ps.m_Playing = playing;
		}
	}
}
