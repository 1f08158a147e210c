using bririlin.common.cfg;

namespace main
{
	/// <summary>Build settings and the ids of events and jingles that the code names.</summary>
	public static class GameDefines
	{
		// The site link points at this machine's stand-in for the game's server.
		public static readonly string URL_SITE = Config.SERVER_URL;
		// 1 in a foreign (SDK) build.
		public const int IsForeign = 0;
		// True when the platform SDK handles quitting.
		public const bool B_NeedCallSDKQuit = false;

		public const int EI_013_NO_RESEARCH = 13;
		public const int EI_014_NO_MONEY = 14;
		public const int EI_118_TRAINEE_DIMISSION = 118;
		public const int EI_127_FANACT_RANKMAX = 127;
		public const int EI_128_COMP_TALK = 128;
		public const int EI_174_W1_1ST = 174;
		public const int EI_178_FAN_1 = 178;
		public const int EI_179_FAN_2 = 179;
		public const int EI_180_FAN_3 = 180;
		public const int EI_181_FAN_4 = 181;
		public const int EI_182_FAN_5 = 182;
		public const int EI_183_FAN_6 = 183;

		public const int JI_17_LV_UP = 17;
		public const int JI_20_VICTORY = 20;
		public const int JI_21_SUB = 21;
	}
}
