// Stand-in for Unity's Input: keys, mouse position and acceleration as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	public sealed class Input
	{
		/// <summary>
		/// Keys, mouse position and acceleration come only from what the host sets here, while
		/// Unity reads them from the devices.
		/// </summary>
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		internal static Vector3 s_MousePosition, s_Acceleration;

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static Vector3 acceleration { get { return s_Acceleration; } }

		internal static void SetKey(KeyCode key, bool held)
		{
			if (held) s_Held.Add(key);
			else s_Held.Remove(key);
		}

		internal static void Reset()
		{
			s_Held.Clear();
			s_MousePosition = Vector3.zero;
			s_Acceleration = Vector3.zero;
		}
	}
}
