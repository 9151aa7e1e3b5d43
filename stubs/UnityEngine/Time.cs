// Stand-in for Unity's Time: a frame clock driven by Host.Step.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static double s_Time, s_Realtime, s_SinceLevelLoad;
		internal static float s_DeltaTime, s_TimeScale = 1f;
		internal static int s_FrameCount;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return (float)s_Time; } }
		public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
		public static float timeSinceLevelLoad { get { return (float)s_SinceLevelLoad; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
				s_TimeScale = value;
			}
		}

		internal static void BeginFrame(float dt)
		{
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
			// Real time grows by the given step here, not by the wall clock as in Unity.
			s_Realtime += dt;
			s_SinceLevelLoad += dt;
			s_FrameCount++;
		}

		internal static void Reset()
		{
			s_Time = s_Realtime = s_SinceLevelLoad = 0;
			s_DeltaTime = 0f;
			s_TimeScale = 1f;
			s_FrameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}
}
