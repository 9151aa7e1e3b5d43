// Stand-in for Unity's Application and Screen.
namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13,
	}

	public sealed class Application
	{
		internal static NetworkReachability s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		internal static bool s_QuitRequested;

		public static NetworkReachability internetReachability { get { return s_Reachability; } }
		/// <summary>
		/// Fixed to LinuxPlayer here; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Always "Main" here; Unity gives the loaded level's name.
		/// </summary>
		public static string loadedLevelName { get { return "Main"; } }

		// Opens nothing: the URL is logged.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// OnApplicationQuit to every running behaviour, then the host's loop is told to end.
		public static void Quit()
		{
			World.SendToAll("OnApplicationQuit");
			s_QuitRequested = true;
		}
	}

	public sealed class Screen
	{
		internal static int s_Width = 960, s_Height = 640;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height }; } }
	}
}
