// Stand-in for the porting framework's Storage (bririlin.unity.io): reads a file bundled beside the exe.
using System;
using System.IO;

namespace bririlin.unity.io {
	public static class Storage {
		// kind and the flag select the framework's storage area; here every name is a file beside the exe. Absent: null.
		public static byte[] Read(int kind, bool flag, string name) {
			string f = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}
	}
}
