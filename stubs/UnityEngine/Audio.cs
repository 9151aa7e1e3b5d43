// Stand-in for Unity's audio types (state only, nothing is heard): AudioSource and AudioClip.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float m_Length = 1f;

		internal AudioClip() { }

		// Seconds; a blank clip lasts 1 s.
		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		bool m_Playing;
		double m_PlayStart;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }

		// Playing from Play() until Stop() or, unless looping, until the clip has run out (in real time).
		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (m_Loop || m_Clip == null) return true;
				float rate = Mathf.Abs(m_Pitch) > 0f ? Mathf.Abs(m_Pitch) : 1f;
				return Time.s_Realtime - m_PlayStart < m_Clip.length / rate;
			}
		}

		public void Play()
		{
			if (m_Clip == null) return;
			m_Playing = true;
			m_PlayStart = Time.s_Realtime;
		}

		public void Stop() { m_Playing = false; }
	}
}
