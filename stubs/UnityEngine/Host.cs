// NOT Unity's API: the host's handle on the engine stand-in (step frames, set input, reset the world).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// One frame of dt seconds: clock, Start, fixed steps (FixedUpdate, WaitForFixedUpdate), Update,
		// coroutines, LateUpdate, OnGUI, WaitForEndOfFrame, deferred destroys.
		public static void Step(float dt) { World.Step(dt); }

		// A fresh world: every object dropped without messages, coroutines and destroys cleared,
		// PlayerPrefs emptied (and PrefsFile null), clock, input, screen and reachability back to defaults.
		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Clear();
			Screen.s_Width = 960;
			Screen.s_Height = 640;
			Application.s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.s_QuitRequested = false;
		}

		// An inactive object under which prefabs are kept, so they never run.
		public static Transform PrefabRoot { get { return World.PrefabRoot.transform; } }

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(PrefabRoot, false);
			return go;
		}

		// Every live object not under PrefabRoot, in creation order.
		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject go in World.objects.ToArray())
				if (!go.m_Destroyed && !World.IsPrefab(go)) yield return go;
		}

		public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }
		public static Vector3 MousePosition { get { return Input.s_MousePosition; } set { Input.s_MousePosition = value; } }
		public static Vector3 Acceleration { get { return Input.s_Acceleration; } set { Input.s_Acceleration = value; } }

		public static NetworkReachability InternetReachability
		{
			get { return Application.s_Reachability; }
			set { Application.s_Reachability = value; }
		}

		// Set by Application.Quit.
		public static bool QuitRequested { get { return Application.s_QuitRequested; } }

		// Where PlayerPrefs live; setting it loads the file if it exists, and every change writes it.
		public static string PrefsFile { get { return PlayerPrefs.File; } set { PlayerPrefs.File = value; } }

		public static void SendApplicationPause(bool paused) { World.SendToAll("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focused) { World.SendToAll("OnApplicationFocus", focused); }
	}
}
