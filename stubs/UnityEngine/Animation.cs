// Stand-in for Unity's legacy Animation and Shuriken ParticleSystem components (state only).
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		[SerializeField] string m_Clip;
		string m_Playing;

		// Name of the default clip that Play() plays.
		public string clip { get { return m_Clip; } set { m_Clip = value; } }

		public bool Play() { return m_Clip != null && Play(m_Clip); }

		// Any name plays (clips are missing art); it plays until Stop().
		public bool Play(string animation)
		{
			if (animation == null) return false;
			m_Playing = animation;
			return true;
		}

		public void Stop() { m_Playing = null; }
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_StartSize = 1f;
		bool m_Playing;

		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }

		public void Play(bool withChildren) { SetPlaying(true, withChildren); }

		void SetPlaying(bool playing, bool withChildren)
		{
			if (!withChildren) { m_Playing = playing; return; }
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
				ps.m_Playing = playing;
		}
	}
}
