// Stand-in for the porting framework's Java layer, java.lang: Integer, Long, String, System, Math, Thread helpers.
using System;
using System.Globalization;
using System.Text;

namespace java.lang {
	public interface JRunnable {
		void Run();
	}

	public class JInteger {
		int value_;
		public JInteger(int value) { value_ = value; }
		public int IntValue() { return value_; }
		// Java parse: optional sign, decimal digits only; anything else throws.
		public static int ParseInt(string s) { return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture); }
		public override bool Equals(object o) { return o is JInteger && ((JInteger)o).value_ == value_; }
		public override int GetHashCode() { return value_; }
		public override string ToString() { return value_.ToString(CultureInfo.InvariantCulture); }
	}

	public static class JLong {
		public static long ParseLong(string s) { return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture); }
	}

	public static class JString {
		// Text files and server replies are UTF-8.
		public static string New(byte[] b) { return Encoding.UTF8.GetString(b); }
		public static string ValueOf(long v) { return v.ToString(CultureInfo.InvariantCulture); }
	}

	public static class StringEx {
		public static int Length(string s) { return s.Length; }
		public static char CharAt(string s, int i) { return s[i]; }
		public static string SubstringJ(string s, int begin) { return s.Substring(begin); }
	}

	public static class JSystem {
		public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
		/// <summary>
		/// Array.Copy widens primitives, such as int[] into long[], where Java's arraycopy throws
		/// ArrayStoreException.
		/// </summary>
		public static void Arraycopy(Array src, int srcPos, Array dst, int dstPos, int length) { Array.Copy(src, srcPos, dst, dstPos, length); }
		public static void Gc() { GC.Collect(); }
	}

	public static class JMath {
		/// <summary>
		/// Abs(int.MinValue) throws OverflowException here, while Java returns int.MinValue.
		/// </summary>
		public static int Abs(int a) { return Math.Abs(a); }
		public static float Abs(float a) { return Math.Abs(a); }
		public static double Sqrt(double a) { return Math.Sqrt(a); }
		public static double Sin(double a) { return Math.Sin(a); }
		public static double Cos(double a) { return Math.Cos(a); }
	}

	public class JThread {
		System.Threading.Thread th_;
		/// <summary>
		/// These are background threads, so they never keep the process alive, unlike Java's
		/// default non-daemon threads.
		/// </summary>
		public JThread(JRunnable r) { th_ = new System.Threading.Thread(r.Run) { IsBackground = true }; }
		public void Start() { th_.Start(); }
		public static void Sleep(int ms) { System.Threading.Thread.Sleep(ms); }
	}
}
