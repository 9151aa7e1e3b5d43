// Stand-in for Unity's WWW and WWWForm: no connection is opened; the request is logged and is done at once.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		// The url-encoded body: name=value&...
		internal string Body
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return sb.ToString();
			}
		}
	}

	// Yielding one waits a frame (it is already done).
	public sealed class WWW
	{
		readonly string m_Url;
		readonly WWWForm m_Form;

		public WWW(string url)
		{
			m_Url = url;
			Debug.Log("WWW GET " + url);
		}

		public WWW(string url, WWWForm form)
		{
			m_Url = url;
			m_Form = form;
			Debug.Log("WWW POST " + url + " " + (form == null ? "" : form.Body));
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return true; } }
		public string error { get { return "no network: requests are not sent"; } }

		// Percent-encoding of the UTF-8 bytes (lower-case hex), spaces as '+'.
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!*()".IndexOf(c) >= 0) sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
