// Stand-in for Unity's PlayerPrefs: int, float and string keys in memory, kept in Host.PrefsFile when one is set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		// Values are int, float or string; a read with another type gives the default, like Unity.
		static readonly SortedDictionary<string, object> s_Values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string s_File;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue) { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (s_Values.Remove(key)) Write(); }
		public static void DeleteAll() { s_Values.Clear(); Write(); }
		public static void Save() { Write(); }

		/// <summary>
		/// Each change writes the file at once here, while Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		static void Set(string key, object value)
		{
			if (s_Values.TryGetValue(key, out object old) && old.Equals(value)) return;
			s_Values[key] = value;
			Write();
		}

		// ---- host side ----

		internal static string File
		{
			get { return s_File; }
			set
			{
				s_File = value;
				if (value != null && System.IO.File.Exists(value)) Load(value);
			}
		}

		internal static void Clear() { s_Values.Clear(); s_File = null; }

		// One key a line: type letter (i, f, s), tab, escaped key, tab, escaped value.
		static void Write()
		{
			if (s_File == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
					: kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			System.IO.File.WriteAllText(s_File, sb.ToString());
		}

		static void Load(string path)
		{
			s_Values.Clear();
			foreach (string line in System.IO.File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_Values[key] = i;
				else if (parts[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) s_Values[key] = f;
				else if (parts[0] == "s") s_Values[key] = value;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
