// Stand-in for the porting framework's StreamUtil (bririlin.unity.util): big-endian reads and writes on java.io streams.
using System;
using System.Text;
using java.io;
using bririlin.unity.m3d4.util3d;

namespace bririlin.unity.util {
	public static class StreamUtil {
		// The rest of the stream.
		public static byte[] Read(InputStream s) {
			var ms = new System.IO.MemoryStream();
			byte[] b = new byte[8192];
			int n;
			while ((n = s.Read(b, 0, b.Length)) > 0) ms.Write(b, 0, n);
			return ms.ToArray();
		}

		static long ReadN(InputStream s, int n) {
			long v = 0;
			for (int i = 0; i < n; i++) {
				int c = s.Read();
				if (c < 0) throw new System.IO.EndOfStreamException();
				v = (v << 8) | (uint)c;
			}
			return v;
		}
		static void WriteN(OutputStream s, long v, int n) {
			for (int i = n - 1; i >= 0; i--) s.Write((int)(v >> (i * 8)) & 0xff);
		}

		public static bool ReadBoolean(InputStream s) { return ReadN(s, 1) != 0; }
		public static short ReadShort(InputStream s) { return (short)ReadN(s, 2); }
		public static int ReadInt(InputStream s) { return (int)ReadN(s, 4); }
		public static long ReadLong(InputStream s) { return ReadN(s, 8); }
		public static float ReadFloat(InputStream s) { return BitConverter.ToSingle(BitConverter.GetBytes(ReadInt(s)), 0); }
		public static Vector3D ReadVector3D(InputStream s) { return new Vector3D(ReadFloat(s), ReadFloat(s), ReadFloat(s)); }
		// Length as a short (-1 for null), then UTF-8 bytes.
		public static string ReadString(InputStream s) {
			int n = ReadShort(s);
			if (n < 0) return null;
			byte[] b = new byte[n];
			for (int i = 0; i < n; i++) b[i] = (byte)ReadN(s, 1);
			return Encoding.UTF8.GetString(b);
		}

		public static void WriteBoolean(OutputStream s, bool v) { s.Write(v ? 1 : 0); }
		public static void WriteShort(OutputStream s, int v) { WriteN(s, v, 2); }
		public static void WriteInt(OutputStream s, int v) { WriteN(s, v, 4); }
		public static void WriteLong(OutputStream s, long v) { WriteN(s, v, 8); }
		public static void WriteFloat(OutputStream s, float v) { WriteInt(s, BitConverter.ToInt32(BitConverter.GetBytes(v), 0)); }
		public static void WriteVector3D(OutputStream s, Vector3D v) { WriteFloat(s, v.x_); WriteFloat(s, v.y_); WriteFloat(s, v.z_); }
		public static void WriteString(OutputStream s, string v) {
			if (v == null) { WriteShort(s, -1); return; }
			byte[] b = Encoding.UTF8.GetBytes(v);
			WriteShort(s, b.Length);
			s.Write(b);
		}
	}
}
