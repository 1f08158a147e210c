// Stand-in for the porting framework's StringUtil (bririlin.unity.util): split, <n> placeholder replace, text lines from an archive.
using System;
using System.Collections.Generic;
using System.Text;
using bririlin.unity.io;

namespace bririlin.unity.util {
	public static class StringUtil {
		// Every field is kept, empty ones included ("a\t\tb" gives 3, "a\t" gives 2).
		public static string[] Split(string str, string sep) { return Split(str, sep, false, false, false); }

		public static string[] Split(string str, string sep, bool trim, bool skipEmpty, bool ignoreCase) {
			var r = new List<string>();
			var cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			int p = 0;
			while (true) {
				int q = str.IndexOf(sep, p, cmp);
				string s = q < 0 ? str.Substring(p) : str.Substring(p, q - p);
				if (trim) s = s.Trim();
				if (!skipEmpty || s.Length > 0) r.Add(s);
				if (q < 0) break;
				p = q + sep.Length;
			}
			return r.ToArray();
		}

		// Every occurrence of from.
		public static string Replace(string str, string from, string to) { return str.Replace(from, to); }

		// <n> becomes the n-th tab-separated field of args; a <n> with no such field stays.
		public static string Replace(string str, string args) {
			if (args == null) return str;
			string[] a = Split(args, "\t");
			for (int i = 0; i < a.Length; i++) str = str.Replace("<" + i + ">", a[i]);
			return str;
		}

		// The lines of a UTF-8 text file in the archive: "\n" or "\r\n" ends a line, empty lines are dropped.
		public static string[] LoadStringArray(JarInflater ji, string name) {
			byte[] d = ji.GetData(name);
			if (d == null) throw new System.IO.FileNotFoundException(name);
			var r = new List<string>();
			foreach (string l in Encoding.UTF8.GetString(d).TrimStart('\uFEFF').Split('\n')) {
				string s = l.TrimEnd('\r');
				if (s.Length > 0) r.Add(s);
			}
			return r.ToArray();
		}
	}
}
