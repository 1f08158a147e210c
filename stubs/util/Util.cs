// Stand-in for the porting framework's small helpers (bririlin.unity.util): BitUtil, Log, Language, FastVector.
using System;

namespace bririlin.unity.util {
	// Flags are masks: Check(flags, 4) tests bit 2.
	public static class BitUtil {
		public static bool Check(int flags, int mask) { return (flags & mask) != 0; }
		public static int On(int flags, int mask) { return flags | mask; }
		public static int Off(int flags, int mask) { return flags & ~mask; }
	}

	public static class Log {
		public static void Info(object o) { Console.Error.WriteLine(o); }
		public static void Info(string s, Exception e) { Console.Error.WriteLine(e == null ? s : s + " " + e); }
	}

	// Japanese unless the environment variable GAME_LANG is "en".
	public static class Language {
		static readonly bool en_ = Environment.GetEnvironmentVariable("GAME_LANG") == "en";
		public static bool English() { return en_; }
		public static bool Japanese() { return !en_; }
		public static string GetLanguageCode() { return en_ ? "en-US" : "ja-JP"; }
	}

	public class FastVector : java.util.Vector {
	}
}
