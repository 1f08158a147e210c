// Stand-in for the porting framework's build settings (bririlin.common.cfg.Config).
using System;

namespace bririlin.common.cfg {
	public static class Config {
		static readonly bool debug_ = Environment.GetEnvironmentVariable("GAME_DEBUG") == "1";
		public static bool DEBUG = debug_;
		public static bool DEBUG_CMD = debug_;
		public static bool PRINT = debug_;
		public static bool SHOW_DEBUG = debug_;
		public static bool PTW = debug_;
		// The trial check stays in force: always true.
		public const bool TRIAL_VERSION = true;
		public const bool REGIST_ENABLE = true;
		// The game's server; the stand-in on this machine by default.
		public static readonly string SERVER_URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://localhost:18080/";
		public static readonly string URL_VERSIONUP = SERVER_URL;
	}
}
