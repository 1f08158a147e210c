/*
 * Defines a general-purpose game window whose kind is chosen by the integer in type_, along with
 * the code tables, window sizes, colours, timing arrays and text tables those kinds draw on.
 * Static factory methods create an instance through one of the constructors, set type_ and fill
 * only the fields that kind needs. Dialogs get their text and tab-separated button labels, talk
 * forms get a paged text array and a TextLayout, and event forms get parallel id and text arrays
 * parsed from a tab-and-ampersand string. Several static fields (anime_mode, anime_ballY,
 * anime_cnt, FADE_TIME_V, fontSize, WIDTH, WIN_CHA, meterParam) are mutable and shared by every
 * instance, while per-window state lives in instance fields.
 */
namespace form
{
	using System;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using bririlin.unity.m3d4.util3d;
	using game;
	using data;
	using main;
	using java.lang;
	using java.util;

	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// TYPE_* codes are the values held in type_. The factories below assign 0, 1, 13, 21 and
		/// 23 as bare literals rather than through these names, so renumbering a constant here
		/// would not move those assignments with it.
		/// </summary>
		public const int TYPE_TALK = 0;

		public const int TYPE_DIALOG = 1;

		public const int TYPE_DIALOG_CHARA = 2;

		public const int TYPE_MAIN_MENU = 3;

		public const int TYPE_MAIN_MENU_SOCCER = 4;

		public const int TYPE_GAME_MENU = 5;

		public const int TYPE_TEAM_MENU = 6;

		public const int TYPE_CLUB_MANAGE = 7;

		public const int TYPE_SETTING_MENU = 8;

		public const int TYPE_ACTION_MENU = 9;

		public const int TYPE_LIST_MENU = 10;

		public const int TYPE_INFO_MENU = 11;

		public const int TYPE_SYSTEM_MENU = 12;

		public const int TYPE_EVENT = 13;

		public const int TYPE_CONFIG = 14;

		public const int TYPE_MANUAL = 15;

		public const int TYPE_SAVE = 16;

		public const int TYPE_NEWS = 17;

		public const int TYPE_WAIT = 18;

		public const int TYPE_CLEARPOINT = 19;

		public const int TYPE_ENDING = 20;

		public const int TYPE_NO_MYMENU = 21;

		public const int TYPE_SAVE_MENU = 22;

		public const int TYPE_DIALOG_SYSTEM = 23;

		public const int TYPE_FADEIN = 24;

		public const int TYPE_FADEOUT = 25;

		public const int TYPE_TEAMEDIT = 26;

		public const int TYPE_MEMBERINFO = 27;

		public const int TYPE_MEMBERINFO_BENCH = 28;

		public const int TYPE_MEMBERINFO2 = 29;

		public const int TYPE_MEMBERINFO_MINI = 30;

		public const int TYPE_MEMBERINFO_DISMISSAL = 31;

		public const int TYPE_MEMBERINFO_EXPLAIN_P = 32;

		public const int TYPE_LEAGUEINFO = 33;

		public const int TYPE_LEAGUESELECT2 = 34;

		public const int TYPE_LEAGUESELECT3 = 35;

		public const int TYPE_MATCHNEXT = 36;

		public const int TYPE_MATCHEND = 37;

		public const int TYPE_MATCH_VICTORY = 38;

		public const int TYPE_FAN_FANACT = 39;

		public const int TYPE_FAN_FANACT2 = 40;

		public const int TYPE_FAN_FANACT_EF2 = 41;

		public const int TYPE_FAN_SPONSOR = 42;

		public const int TYPE_FAN_SPONSOR2 = 43;

		public const int TYPE_FAN_SPONSOR_EF2 = 44;

		public const int TYPE_FAN_TRAINING_TOP = 45;

		public const int TYPE_FAN_TRAINING_T = 46;

		public const int TYPE_FAN_TRAINING_P = 47;

		public const int TYPE_FAN_TRAINING_EF2 = 48;

		public const int TYPE_FAN_TRAINING_EF3 = 49;

		public const int TYPE_SUPERVISOR_DATA = 50;

		public const int TYPE_SUPERVISOR_CHANGE = 51;

		public const int TYPE_SUPERVISOR_YEAREND = 52;

		public const int TYPE_TRADELIST = 53;

		public const int TYPE_TRADELIST_CHECK = 54;

		public const int TYPE_TRADELIST_EF = 55;

		public const int TYPE_TRADELIST_SUCCESS = 56;

		public const int TYPE_EDITFORMATION_PRINT = 57;

		public const int TYPE_GAME_QUESTMATCH_LIST = 58;

		public const int TYPE_GAME_QUESTMATCH_LIST2 = 59;

		public const int TYPE_TENANT_STRENGTH = 60;

		public const int TYPE_TENANT_VAC = 61;

		public const int TYPE_TENANT_VAC2 = 62;

		public const int TYPE_TENANT_STRENGTH2 = 63;

		public const int TYPE_TENANT_LVUP = 64;

		public const int TYPE_TENANT_INFO = 65;

		public const int TYPE_TENANT_DESTRUCT = 66;

		public const int TYPE_TEAM_INFO = 67;

		public const int TYPE_TICKET_PRICE = 68;

		public const int TYPE_FADE_OUT = 69;

		public const int TYPE_FADE_IN = 70;

		public const int TYPE_NEWGAME = 71;

		public const int TYPE_HUMANR_PLAYER = 72;

		public const int TYPE_TRAINING_INIT = 73;

		public const int TYPE_INCOME = 74;

		public const int TYPE_FADE_OUT2 = 75;

		public const int TYPE_FADE_IN2 = 76;

		public const int TYPE_FANBONUS_HISTORY = 77;

		public const int TYPE_GAME_BUS = 78;

		public const int TYPE_GAME_TOMATCH = 79;

		public const int TYPE_GAME_CHANGESTATE = 80;

		/// <summary>
		/// MENU_* codes run from 0 to 29 without gaps, and MENU_STR has exactly 30 labels. A code
		/// can therefore index that array directly; adding a code means adding a label at the same
		/// position.
		/// </summary>
		private const int MENU_GAME = 0;

		private const int MENU_TRAINING = 1;

		private const int MENU_MANAGE = 2;

		private const int MENU_TEAM = 3;

		private const int MENU_INFO = 4;

		private const int MENU_SYSTEM = 5;

		private const int MENU_LEAGUE = 6;

		private const int MENU_EXHIBITION_MATCH = 7;

		private const int MENU_QUEST_MATCH = 8;

		private const int MENU_ABSTAIN = 9;

		private const int MENU_NEXTMATCH = 10;

		private const int MENU_MEMBER = 11;

		private const int MENU_TRADE = 12;

		private const int MENU_SVISOR = 13;

		private const int MENU_FAN_ACT = 14;

		private const int MENU_TENANT = 15;

		private const int MENU_SPONSOR = 16;

		private const int MENU_TEAMINFO = 17;

		private const int MENU_FANBONUS_HISTORY = 18;

		private const int MENU_INCOME = 19;

		private const int MENU_SAVE = 20;

		private const int MENU_CONFIG = 21;

		private const int MENU_TUTORIAL = 22;

		private const int MENU_RANKING = 23;

		private const int MENU_EXIT = 24;

		private const int MENU_SOCCEREND = 25;

		private const int MENU_CONTINUE = 26;

		private const int MENU_NEWGAME = 27;

		private const int MENU_DELETE = 28;

		private const int MENU_TITLE = 29;

		/// <summary>
		/// Two button labels separated by a tab, the separator InitDialog splits on. MakeNoMymenu
		/// passes the same literal text instead of this constant, so a change here does not reach
		/// it.
		/// </summary>
		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

		public const int EVENT_HAPPY = 0;

		public const int EVENT_UNHAPPY = 1;

		public const int EVENT_SPECIAL = 2;

		public const int EVENT_END = 3;

		private const int NEWS_LINES = 6;

		public const int TALK_CHARATYPE_CHARA = 0;

		public const int TALK_CHARATYPE_PLAYER = 1;

		public const int TALK_CHARATYPE_SPONSOR = 2;

		public const int TALK_CHARATYPE_SVISOR = 3;

		public const int TALK_CHARATYPE_SPCHARA = 4;

		/// <summary>
		/// Width and height pairs numbered 1 to 7. Pairs 2 and 3 are identical (228 by 176), and
		/// pairs 5 and 7 share the height 110.
		/// </summary>
		public const int DEF_WSIZE_W1 = 228;

		public const int DEF_WSIZE_H1 = 204;

		public const int DEF_WSIZE_W2 = 228;

		public const int DEF_WSIZE_H2 = 176;

		public const int DEF_WSIZE_W3 = 228;

		public const int DEF_WSIZE_H3 = 176;

		public const int DEF_WSIZE_W4 = 231;

		public const int DEF_WSIZE_H4 = 185;

		public const int DEF_WSIZE_W5 = 188;

		public const int DEF_WSIZE_H5 = 110;

		public const int DEF_WSIZE_W6 = 223;

		public const int DEF_WSIZE_H6 = 199;

		public const int DEF_WSIZE_W7 = 210;

		public const int DEF_WSIZE_H7 = 110;

		private const int EVENTMSG_ANIME_TIME = 60;

		private const int FA_ANIME_JTIME = 12;

		public const int TARADE_ANIME_TIME = 50;

		private const int TRA_END = 25;

		public const int SP_NEGORESULT_ANIME = 10;

		/// <summary>
		/// The flag values are distinct powers of two, so they can be OR-combined and tested bit by
		/// bit; for example, 1 | 4 = 5 sets both the left-arrow bit and the box bit.
		/// </summary>
		private const int WNDFLAG_LEFT_ARW = 1;

		private const int WNDFLAG_RIGHT_ARW = 2;

		private const int WNDFLAG_BOX = 4;

		/// <summary>
		/// Each BOX variant is its plain counterpart plus 4 (for example, WNDRET_RIGHT 1 becomes
		/// WNDRET_BOX_RIGHT 5), and WNDRET_BOX_END 8 follows the last of them.
		/// </summary>
		private const int WNDRET_TOP = 0;

		private const int WNDRET_RIGHT = 1;

		private const int WNDRET_BOTTOM = 2;

		private const int WNDRET_LEFT = 3;

		private const int WNDRET_BOX_TOP = 4;

		private const int WNDRET_BOX_RIGHT = 5;

		private const int WNDRET_BOX_BOTTOM = 6;

		private const int WNDRET_BOX_LEFT = 7;

		private const int WNDRET_BOX_END = 8;

		private const int TITLE_HEIGHT = 17;

		public const int CP2_MENU = 0;

		public const int CP2_KIT = 1;

		public const int CP2_HALL = 2;

		public const int CP2_SELE = 3;

		public const int CP2_STBODY = 5;

		public const string HISHOKO_NAME = "姫川チア子";

		public const string PUMPKIN_NAME = "ﾊﾟﾝﾌﾟｷﾝ商会";

		/// <summary>
		/// POS 0, CATE 1 and SCORE 2 form a consecutive run ending at END 3, while PHY is 999, well
		/// outside that run.
		/// </summary>
		public const int MEMBERINFO_PAGE_POS = 0;

		public const int MEMBERINFO_PAGE_PHY = 999;

		public const int MEMBERINFO_PAGE_CATE = 1;

		public const int MEMBERINFO_PAGE_SCORE = 2;

		public const int MEMBERINFO_PAGE_END = 3;

		public const int LEAGUE_FROM_MAIN = 0;

		public const int LEAGUE_FROM_SOCCER = 1;

		private const int WVIC_PDATAID = 0;

		private const int WVIC_WAIT = 1;

		private const int WVIC_END = 2;

		/// <summary>
		/// The wait bounds give a closed range of 5 to 35 for fw_commonWait-style counters.
		/// </summary>
		public const int FW_CWAIT_MAX = 35;

		public const int FW_CWAIT_MIN = 5;

		/// <summary>
		/// The size constants equal the spans of the edge constants: FW_W 192 = FW_RIGHT_X 216 -
		/// FW_LEFT_X 24, and FW_H 63 = FW_BOTTOM_Y 91 - FW_TOP_Y 28. If one edge changes, keep the
		/// matching size in step.
		/// </summary>
		public const int FW_W = 192;

		public const int FW_H = 63;

		public const int FW_LEFT_X = 24;

		public const int FW_RIGHT_X = 216;

		public const int FW_TOP_Y = 28;

		public const int FW_BOTTOM_Y = 91;

		private const int SID_TA = 0;

		private const int SID_YO = 1;

		private const int SID_NA = 2;

		private const int ANIME_LEFT_X = 73;

		private const int ANIME_RIGHT_X = 168;

		private const int ANIME_Y = 146;

		private const int ANIME_ONEWAY_TIME = 28;

		private const int ANIME_KICK_TIME = 6;

		public const int ADD_TSIZE = 30;

		public const int UPARROW_OY = 13;

		private const int MOVETOBUS_START = 25;

		private const int MOVETOBUS_END = 165;

		private const int WC_SEB = 0;

		private const int WC_OY = 1;

		private const int WC_F = 2;

		private const int WC_END = 3;

		private const int JAMP_TIME = 14;

		private const int JAMP_WAIT = 6;

		/// <summary>
		/// MP_* values 0 to 9 are consecutive, and MP_END is 10, one past the last. meterParam
		/// below is built from the dimensions 10 and 10.
		/// </summary>
		public const int MP_TIME = 0;

		public const int MP_VALUE = 1;

		public const int MP_VALUEMAX = 2;

		public const int MP_RANK = 3;

		public const int MP_RANKMAX = 4;

		public const int MP_RANKUP = 5;

		public const int MP_ADD = 6;

		public const int MP_END_VALUE = 7;

		public const int MP_END_RANK = 8;

		public const int MP_DISP_ADD = 9;

		public const int MP_END = 10;

		public const int CHARA_SEB_TATI = 0;

		public const int CHARA_SEB_SAD = 1;

		public const int CHARA_SEB_APPLAUSE = 2;

		public const int C_WAIT = 15;

		/// <summary>
		/// The eight modes 0 to 7 line up one-to-one with the eight entries of
		/// CLEARPOINT_ANIMETIME; END's entry is 9999, far above the others.
		/// </summary>
		public const int CLEARPOINT_MODE_INIT = 0;

		public const int CLEARPOINT_MODE_NAME = 1;

		public const int CLEARPOINT_MODE_CPOINT = 2;

		public const int CLEARPOINT_MODE_SCORE = 3;

		public const int CLEARPOINT_MODE_HIGHSCORE = 4;

		public const int CLEARPOINT_MODE_NEXT = 5;

		public const int CLEARPOINT_MODE_RESULT = 6;

		public const int CLEARPOINT_MODE_END = 7;

		/// <summary>
		/// err_line and err_method are only read by ToString here; they default to 0 and
		/// string.Empty.
		/// </summary>
		private int err_line;

		private string err_method = string.Empty;

		private UserData udat_;

		/// <summary>
		/// Holds one of the TYPE_* codes. The parameterless constructor leaves it at 0 until a
		/// factory sets it.
		/// </summary>
		public int type_;

		private int scrollValue_;

		/// <summary>
		/// dialogId_ and result_ start at -1 rather than 0, so 0 remains available as a real id or
		/// result.
		/// </summary>
		public int dialogId_ = -1;

		public int result_ = -1;

		/// <summary>
		/// Every constructor sets this to true, so no instance starts with the field's default of
		/// false.
		/// </summary>
		public bool untilActiveHide_;

		public int select_;

		private int x_;

		private int y_;

		private int loopCounter_;

		public int frame_;

		public int frame2_;

		private string name_;

		private TextLayout textLay_;

		private int[][] menus_;

		private string[] selectButtons_;

		public int value1_;

		public int value2_;

		public int training_cnt;

		private string text_;

		public string[] textAry_;

		private int textIdx_;

		public int eventPage_;

		public int eventId_;

		private int pagesNum_;

		public int page_;

		public int page2_;

		public int eventRoot_;

		public int humanCharaType_;

		public int humanCharaIndex_;

		private SubForm dialog_;

		private SubForm subForm_;

		public DelayEvent delayEvent_;

		private string talkArg_;

		private int nextIndex_;

		private int[] eventIds_;

		private string[] eventTexts_;

		private int jingle_;

		private int saveState_;

		public int arg1_;

		public int arg2_;

		public int wait_;

		private int inputFig_;

		public int[] temp_paramArray;

		private Vector ary1;

		private Vector ary2;

		public FanActData fanActData_;

		private SponsorData sponsorData_;

		public PlayerData playerData_;

		private TradeData tradeData_;

		public int tenantId_;

		public int tenantDataId_;

		private QuestMatchData qmData_;

		private LeagueData leagueData_;

		private int sponsor_income_;

		private int sponsor_num_;

		/// <summary>
		/// A sequence of 27 y offsets: it falls from 13 to 0, holds at 0, rises to 3, and settles
		/// back to 0.
		/// </summary>
		private int[] EVENT_HAPPY_ANIME_OY = new int[]
		{
			13,
			11,
			10,
			9,
			7,
			6,
			5,
			4,
			3,
			2,
			1,
			0,
			0,
			0,
			0,
			0,
			1,
			1,
			2,
			3,
			3,
			2,
			2,
			1,
			1,
			0,
			0
		};

		/// <summary>
		/// A sequence of 25 y offsets: it climbs from 0 to 7, drops back to 1, then ends rising to
		/// 3.
		/// </summary>
		private int[] EVENT_SAD_ANIME_OY = new int[]
		{
			0,
			0,
			1,
			1,
			2,
			2,
			3,
			4,
			4,
			5,
			5,
			6,
			6,
			7,
			7,
			6,
			5,
			4,
			3,
			2,
			1,
			1,
			1,
			2,
			3
		};

		public static string ticketPriceMessage;

		public int[][] zsort_mhobj;

		public Vector3D[] w_vic_pos;

		public int[][] w_vic_data;

		public int[] fw_goRate;

		public int[] fw_cnt;

		public int[][] fw_pos;

		public int[][] fw_zsort;

		public int fw_commonWait;

		public int udArrowCnt;

		private int[] drawWindow_tmp;

		public int clearPoint_mode;

		public int clearPoint_cnt;

		public int clearPoint_index;

		public long clearPoint_score;

		public long clearPoint_highScore;

		/// <summary>
		/// All four constructors pass 4 to MyFormBase. This one sets no type, so type_ stays 0 and
		/// select_ and udArrowCnt stay 0 until a factory fills them.
		/// </summary>
		public SubForm()
			: base(4)
		{
			untilActiveHide_ = true;
		}

		/// <summary>
		/// This is the only constructor that sets udArrowCnt, to 200. Instances built by MakeWait
		/// and MakeSystemDialog get this value, while those from the other factories keep 0.
		/// </summary>
		public SubForm(int type)
			: base(4)
		{
			type_ = type;
			select_ = 0;
			untilActiveHide_ = true;
			udArrowCnt = 200;
		}

		/// <summary>
		/// Stores value1 but, unlike the single-argument form, leaves udArrowCnt at 0.
		/// </summary>
		public SubForm(int type, int value1)
			: base(4)
		{
			type_ = type;
			select_ = 0;
			untilActiveHide_ = true;
			value1_ = value1;
		}

		/// <summary>
		/// Records a starting x_ and y_ position. None of the factories in this class use this
		/// constructor.
		/// </summary>
		public SubForm(int type, int x, int y)
			: base(4)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			select_ = 0;
			untilActiveHide_ = true;
		}

		/// <summary>
		/// Four unit steps as (x, y) pairs in the order (0,-1), (1,0), (0,1), (-1,0), the same
		/// sequence as WNDRET codes 0 to 3.
		/// </summary>
		internal int[][] MENUGRAPH_OFF = new int[][]
		{
			new int[]
			{
				0,
				-1
			},
			new int[]
			{
				1,
				0
			},
			new int[]
			{
				0,
				1
			},
			new int[]
			{
				-1,
				0
			}
		};

		/// <summary>
		/// Each row holds two ints. Rows written as new int[2] are {0, 0}, and most of the others
		/// are {0, 2}.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]
		{
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				3,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				5,
				2
			},
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				8,
				2
			},
			new int[]
			{
				8,
				2
			},
			new int[]
			{
				8,
				2
			},
			new int[]
			{
				8,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[]
			{
				7,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[]
			{
				10,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[2],
			new int[2],
			new int[2],
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				6,
				2
			}
		};

		/// <summary>
		/// The order must match the MENU_* codes: label i belongs to code i.
		/// </summary>
		private static readonly string[] MENU_STR = new string[]
		{
			"試合",
			"特別な練習",
			"クラブ運営",
			"チーム編成",
			"情報を見る",
			"ｼｽﾃﾑを設定",
			"リーグ戦",
			"ｴｷｼﾋﾞｼﾞｮﾝﾏｯﾁ",
			"カップ戦",
			"棄権する",
			"(test)次の対戦",
			"作戦を設定",
			"選手の獲得",
			"監督の情報",
			"地域の活動",
			"施設の強化",
			"スポンサー",
			"チーム情報",
			"ｸﾗﾌﾞの歴史",
			"収支情報",
			"セーブ",
			"設定変更",
			"遊び方",
			"ハイスコア",
			"ｹﾞｰﾑ終了",
			"ﾀｲﾑｱｯﾌﾟ",
			"続きから",
			"最初から",
			"削除する",
			"ﾀｲﾄﾙへ"
		};

		/// <summary>
		/// Packed colours computed once, when the class is initialised, from the RGB triples shown.
		/// </summary>
		private static readonly int SC_MAINMENU_SELECT = Graphics.GetColorOfRGB(30, 30, 30);

		private static readonly int SC_MAINMENU_NOTSELECT = Graphics.GetColorOfRGB(204, 220, 228);

		public static readonly int SC_WINDOW_TITLE = Graphics.GetColorOfRGB(247, 253, 247);

		public static readonly int SC_WINDOW_TITLE2 = Graphics.GetColorOfRGB(44, 54, 105);

		public static readonly int SC_WINDOW_BLACK = Graphics.GetColorOfRGB(92, 51, 31);

		public static readonly int SC_WINDOW_WHITE = Graphics.GetColorOfRGB(255, 227, 217);

		public static readonly int SC_WINDOW_RED = Graphics.GetColorOfRGB(255, 100, 25);

		public static readonly int SC_WINDOW_BLUE = Graphics.GetColorOfRGB(0, 100, 255);

		public static readonly int SC_WINDOW_SELECT = Graphics.GetColorOfRGB(255, 187, 76);

		public static readonly int SC_WINDOW_GRAY = Graphics.GetColorOfRGB(156, 155, 155);

		public static readonly string[] TROPHY_NAME = new string[]
		{
			string.Empty,
			"銅の",
			"銀の",
			"金の",
			"金のﾛﾎﾞ"
		};

		private int[] ANIME_MATCH_RESULT = new int[]
		{
			5,
			17
		};

		private static readonly int[] FA_ANIME_TIME2 = new int[]
		{
			12,
			40,
			66,
			76
		};

		private static readonly int[] FA_ANIME_TIME3 = new int[]
		{
			12,
			22,
			48
		};

		/// <summary>
		/// Static readonly initialisers run in text order. S_ANIME_TIME2 must stay above
		/// S_SNIME_ST, and both must stay above S_ANIME_TIME; otherwise the class initialiser reads
		/// a null array and throws.
		/// </summary>
		public static readonly int[] S_ANIME_TIME2 = new int[]
		{
			12,
			16,
			24,
			40
		};

		/// <summary>
		/// This is 10 + 40 * k for k = 0 to 4, since S_ANIME_TIME2[3] is 40, giving 10, 50, 90, 130
		/// and 170.
		/// </summary>
		public static readonly int[] S_SNIME_ST = new int[]
		{
			10,
			10 + SubForm.S_ANIME_TIME2[3],
			10 + SubForm.S_ANIME_TIME2[3] * 2,
			10 + SubForm.S_ANIME_TIME2[3] * 3,
			10 + SubForm.S_ANIME_TIME2[3] * 4
		};

		/// <summary>
		/// With S_SNIME_ST[4] = 170, the array becomes {10, 180, 185, 205, 210, 286, 334}. Entry 5
		/// adds FA_ANIME_TIME2[3] (76) to 210, and entry 6 then adds FA_ANIME_TIME3[2] (48) to 286.
		/// </summary>
		public static readonly int[] S_ANIME_TIME = new int[]
		{
			10,
			10 + SubForm.S_SNIME_ST[4],
			15 + SubForm.S_SNIME_ST[4],
			35 + SubForm.S_SNIME_ST[4],
			40 + SubForm.S_SNIME_ST[4],
			40 + SubForm.S_SNIME_ST[4] + SubForm.FA_ANIME_TIME2[3],
			40 + SubForm.S_SNIME_ST[4] + SubForm.FA_ANIME_TIME2[3] + SubForm.FA_ANIME_TIME3[2]
		};

		/// <summary>
		/// This and the following timing arrays never decrease from one entry to the next. TRA_AT
		/// and TRA_AT2 both end at 25, the same value as TRA_END.
		/// </summary>
		public static readonly int[] FA2_ANIME_TIME = new int[]
		{
			0,
			0,
			10,
			60,
			70,
			130,
			170
		};

		private static readonly int[] TRA_AT = new int[]
		{
			7,
			13,
			25
		};

		private static readonly int[] TRA_AT2 = new int[]
		{
			5,
			25
		};

		public static readonly int[] TRA_ANIME_TIME2 = new int[]
		{
			5,
			130,
			145,
			150,
			170,
			175
		};

		public static readonly int[] SP_ANIME_TIME = new int[]
		{
			5,
			109,
			119,
			131,
			141
		};

		public static readonly int[] TLUP_ANIME_TIME = new int[]
		{
			5,
			29,
			44,
			74,
			84,
			96
		};

		public static readonly int[] TLUP_ANIME_TIME2 = new int[]
		{
			5,
			55,
			60,
			72
		};

		public static readonly int[] VICTORY_ANIME_TIME = new int[]
		{
			60,
			75,
			95,
			115
		};

		/// <summary>
		/// Indices into the CONFIG_* tables for the five-item settings list. CONFIG_NAMES,
		/// CONFIG_VALUE_NAMES, CONFIG_VALUES and CONFIG_VALUE_MAX each have one entry per index.
		/// </summary>
		internal static readonly int CONFIG_QUALITY = 0;

		internal static readonly int CONFIG_SPEED = 1;

		internal static readonly int CONFIG_BGM = 2;

		internal static readonly int CONFIG_SE = 3;

		internal static readonly int CONFIG_ORIENTATION = 4;

		/// <summary>
		/// Entries with two value names have a maximum of 2, matching the name count. BGM and SE
		/// have empty name arrays and a maximum of 6.
		/// </summary>
		internal static readonly string[] CONFIG_NAMES = new string[]
		{
			"画面",
			"ｽﾋﾟｰﾄﾞ",
			"BGM",
			"効果音",
			"画面回転"
		};

		internal static readonly string[][] CONFIG_VALUE_NAMES = new string[][]
		{
			new string[]
			{
				"描画優先",
				"速度優先"
			},
			new string[]
			{
				"高速",
				"普通"
			},
			new string[0],
			new string[0],
			new string[]
			{
				"自動",
				"固定"
			}
		};

		internal static readonly int[] CONFIG_VALUES = new int[]
		{
			393216,
			458752,
			524288,
			589824,
			720896
		};

		internal static readonly bool[] CONFIG_VALUE_REVERSE = new bool[]
		{
			true,
			true,
			false,
			false,
			false,
			false
		};

		internal static readonly int[] CONFIG_VALUE_MAX = new int[]
		{
			2,
			2,
			6,
			6,
			2
		};

		/// <summary>
		/// The EN set inserts a currency item at index 4, so orientation moves from 4 to 5.
		/// CONFIG_EN_VALUES is CONFIG_VALUES with one extra value, 655360, placed at that same
		/// index.
		/// </summary>
		internal static readonly int CONFIG_EN_QUALITY = 0;

		internal static readonly int CONFIG_EN_SPEED = 1;

		internal static readonly int CONFIG_EN_BGM = 2;

		internal static readonly int CONFIG_EN_SE = 3;

		internal static readonly int CONFIG_EN_CURRENCY = 4;

		internal static readonly int CONFIG_EN_ORIENTATION = 5;

		internal static readonly string[] CONFIG_EN_NAMES = new string[]
		{
			"画面",
			"ｽﾋﾟｰﾄﾞ",
			"BGM",
			"効果音",
			"通貨単位",
			"画面回転"
		};

		internal static readonly string[][] CONFIG_EN_VALUE_NAMES = new string[][]
		{
			new string[]
			{
				"描画優先",
				"速度優先"
			},
			new string[]
			{
				"高速",
				"普通"
			},
			new string[0],
			new string[0],
			new string[]
			{
				"円",
				"ドル"
			},
			new string[]
			{
				"自動",
				"固定"
			}
		};

		internal static readonly int[] CONFIG_EN_VALUES = new int[]
		{
			393216,
			458752,
			524288,
			589824,
			655360,
			720896
		};

		internal static readonly bool[] CONFIG_EN_VALUE_REVERSE = new bool[]
		{
			true,
			true,
			false,
			false,
			false,
			false
		};

		internal static readonly int[] CONFIG_EN_VALUE_MAX = new int[]
		{
			2,
			2,
			6,
			6,
			2,
			2
		};

		/// <summary>
		/// This field is public, static and assignable, so a change made anywhere affects every
		/// instance.
		/// </summary>
		public static int FADE_TIME_V = 12;

		public static readonly int[] FW_ANIME = new int[]
		{
			3,
			6,
			9,
			12
		};

		/// <summary>
		/// Parallel arrays with one entry per SCENE_CHANGE_NAME item. For example, index 1 pairs a
		/// time of 60, a 20 by 6 division, a one-step value of 35 and a wait of 1.
		/// </summary>
		private static readonly int[] SCENE_CHANGE_TIME = new int[]
		{
			60,
			60,
			90
		};

		private static readonly int[] SCENE_IMG_DIV_X = new int[]
		{
			8,
			20,
			8
		};

		private static readonly int[] SCENE_IMG_DIV_Y = new int[]
		{
			8,
			6,
			8
		};

		private static readonly int[] SCENE_CHANGE_ONE = new int[]
		{
			12,
			35,
			8
		};

		private static readonly int[] SCENE_CHANGE_WAIT = new int[]
		{
			4,
			1,
			2
		};

		public static readonly string[] SCENE_CHANGE_NAME = new string[]
		{
			"縦",
			"横",
			"斜め"
		};

		private static readonly string[] UNIFORM_NAME = new string[]
		{
			"ｸﾞﾘｰﾝ",
			"ﾚｯﾄﾞ",
			"ﾋﾟﾝｸ",
			"ｲｴﾛｰ",
			"ﾊﾟｰﾌﾟﾙ",
			"ﾗｲﾄﾌﾞﾙｰ",
			"ﾌﾞﾙｰ",
			"ﾌﾞﾗｯｸ",
			"ﾎﾜｲﾄ"
		};

		/// <summary>
		/// These static counters are shared by all SubForm instances rather than kept per window.
		/// </summary>
		private static int anime_mode = 0;

		private static int anime_ballY = 0;

		private static int anime_cnt = 0;

		private static readonly string[] PARAM_EXPLAIN1 = new string[]
		{
			"…ｼｭｰﾄの成功率・パスの強さ",
			"…走るときの早さ",
			"…多くの場面でのﾌﾟﾚｰの精度",
			"…転倒しにくさ",
			"…ｺﾞｰﾙｷｰﾊﾟｰの能力"
		};

		private static readonly string[] PARAM_EXPLAIN2 = new string[]
		{
			"選手の能力に応じてポジションの適正",
			"が<co=FF1800>FEDCBAのランク</co>で評価されます。",
			"<co=0A44FF>Aランク</co>に近いポジションほど実力が",
			"発揮されやすいです。",
			"<co=0FA5FB>ポジション配置の参考にしましょう。</co>"
		};

		public static readonly int[][] DLGSEL_TRECT = new int[][]
		{
			new int[]
			{
				-20,
				-20,
				40,
				40
			},
			new int[]
			{
				-20,
				-20,
				40,
				40
			}
		};

		/// <summary>
		/// MakeEvent reads this array at index eventMsgId - 49, so only ids 49 to 52 (indices 0 to
		/// 3) are valid.
		/// </summary>
		private static int[] SP_MONEY = new int[]
		{
			1500,
			1000,
			1000,
			1500
		};

		/// <summary>
		/// Two rows of three widths. WIDTH and WIN_CHA below are three-element static arrays that
		/// all instances share.
		/// </summary>
		private static int[][] WIDTH_DATA = new int[][]
		{
			new int[]
			{
				105,
				85,
				42
			},
			new int[]
			{
				125,
				91,
				42
			}
		};

		private static int[] WIDTH = new int[3];

		private static int[] WIN_CHA = new int[3];

		/// <summary>
		/// This static 10 by 10 table is shared by every instance.
		/// </summary>
		private static int[][] meterParam = JTool.MakeArray<int[][]>(new int[]
		{
			10,
			10
		});

		public static readonly int[] CLEARPOINT_ANIMETIME = new int[]
		{
			75,
			75,
			45,
			45,
			65,
			45,
			65,
			9999
		};

		private Vector3D update_tmp1 = new Vector3D();

		private static int fontSize = 12;

		public override string ToString()
		{
			return string.Concat(new object[]
			{
				"SubForm:",
				type_,
				",",
				err_method,
				",",
				err_line
			});
		}

		/// <summary>
		/// Resets the position and the selection to 0, so any default selection must be set after
		/// this call, as the three-argument MakeDialog does.
		/// </summary>
		public void InitDialog(string text, string buttons)
		{
			x_ = 0;
			y_ = 0;
			select_ = 0;
			text_ = text;
			// An empty button string is replaced by a single default label, so a dialog always
			// ends up with at least one button.
			if (StringEx.Length(buttons) == 0)
			{
				buttons = "了解";
			}
			// A string such as "A\tB" yields two buttons, A and B, and the button order follows
			// the order of the string.
			selectButtons_ = StringUtil.Split(buttons, "\t");
		}

		/// <summary>
		/// Built on the parameterless constructor, so udArrowCnt is 0 and type_ is set to
		/// TYPE_DIALOG (1) explicitly.
		/// </summary>
		public static SubForm MakeDialog(string text, string buttons)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 1;
			subForm.InitDialog(text, buttons);
			return subForm;
		}

		/// <summary>
		/// Passing an empty button string makes InitDialog supply its single default button.
		/// </summary>
		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, string.Empty);
		}

		/// <summary>
		/// select_ is assigned after InitDialog has reset it to 0; setting it in the other order
		/// would lose the value.
		/// </summary>
		public static SubForm MakeDialog(string text, string buttons, int defaultSelect)
		{
			SubForm subForm = MakeDialog(text, buttons);
			// The value is not range-checked against the number of buttons.
			subForm.select_ = defaultSelect;
			return subForm;
		}

		/// <summary>
		/// Builds an ordinary two-button dialog, then changes only its type, so its text and
		/// buttons stay exactly as InitDialog set them.
		/// </summary>
		public static SubForm MakeNoMymenu(string text)
		{
			SubForm subForm = MakeDialog(text, "はい\tいいえ");
			// 21 is TYPE_NO_MYMENU.
			subForm.type_ = 21;
			return subForm;
		}

		/// <summary>
		/// The object initialiser assigns wait_ after the constructor body has run, and the form
		/// starts with udArrowCnt at 200.
		/// </summary>
		public static SubForm MakeWait(int wait)
		{
			return new SubForm(TYPE_WAIT)
			{
				wait_ = wait
			};
		}

		/// <summary>
		/// The text goes only into textLay_. text_ and selectButtons_ stay null, unlike dialogs
		/// made through InitDialog.
		/// </summary>
		public static SubForm MakeSystemDialog(string text)
		{
			SubForm subForm = new SubForm(TYPE_DIALOG_SYSTEM);
			// The constructor has already stored 23; this line assigns the same value again.
			subForm.type_ = 23;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			// The layout is configured (anchor, speed, colour, line spacing) before SetText is
			// called.
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetAnchor(18);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(SC_WINDOW_WHITE);
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(text);
			subForm.textLay_.Flush();
			return subForm;
		}

		/// <summary>
		/// Parses a talk record into tab-separated fields: the character type, the character index,
		/// the next index, and then one or more text pages. For example, "3\t-1\t5\tA\tB" gives
		/// type 3, the index taken from the user's selected supervisor, next index 5, and two
		/// pages, A and B.
		/// </summary>
		public static SubForm MakeTalkForm(int msgId, string arg)
		{
			UserData instance = UserData.GetInstance();
			string text = AppData.talks_[msgId];
			// When arg is null, the stored text is used unchanged.
			if (arg != null)
			{
				text = StringUtil.Replace(text, arg);
			}
			string[] array = StringUtil.Split(text, "\t");
			// The first three fields must parse as integers.
			int humanCharaType = JInteger.ParseInt(array[0]);
			int num = JInteger.ParseInt(array[1]);
			// -1 is replaced only when the type is 3 (TALK_CHARATYPE_SVISOR); for any other type
			// the index stays -1.
			if (num == -1 && humanCharaType == 3)
			{
				num = instance.selectSupervisorId_;
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.humanCharaType_ = humanCharaType;
			subForm.humanCharaIndex_ = num;
			subForm.nextIndex_ = JInteger.ParseInt(array[2]);
			// The page count is the field count minus 3. A record needs at least four fields,
			// because the layout below reads page 0.
			subForm.textAry_ = new string[array.Length - 3];
			JSystem.Arraycopy(array, 3, subForm.textAry_, 0, array.Length - 3);
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout(false, true);
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(4);
			// Only the first page is loaded into the layout, and textIdx_ records which page is
			// shown.
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			return subForm;
		}

		/// <summary>
		/// The type stays at the default 0 (TALK_CHARATYPE_CHARA) and nextIndex_ is -1. arg is
		/// stored in talkArg_ but not substituted into text here.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text, string arg)
		{
			AppData instance = AppData.GetInstance();
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			// This overload takes the index directly rather than reading it from a record, so the
			// supervisor substitution of the other overload does not apply.
			subForm.humanCharaIndex_ = characterIndex;
			subForm.nextIndex_ = -1;
			// textAry_ holds the tab-separated pieces, but the layout below receives the whole
			// unsplit text.
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			// Uses the default TextLayout constructor and a darker colour than the record-based
			// overload.
			subForm.textLay_.SetText(text);
			return subForm;
		}

		/// <summary>
		/// Splits the event string on tabs into entries of the form id&amp;text and stores them as
		/// parallel arrays at matching indices. For example, "3&amp;A\t1&amp;B" gives eventIds_ {3,
		/// 1} and eventTexts_ {A, B}.
		/// </summary>
		public static SubForm MakeEvent(string var_event, string arg, int eventMsgId)
		{
			// For message ids 49 to 52, arg is ignored and the substitution is a money string
			// built from SP_MONEY. For example, id 51 uses SP_MONEY[2] = 1000.
			if (eventMsgId == 49 || eventMsgId == 50 || eventMsgId == 51 || eventMsgId == 52)
			{
				var_event = StringUtil.Replace(var_event, MyFormBase.YEN("万円", (long)SP_MONEY[eventMsgId - 49]));
			}
			else
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			string[] array = StringUtil.Split(var_event, "\t");
			SubForm subForm = new SubForm();
			subForm.eventIds_ = new int[array.Length];
			subForm.eventTexts_ = new string[array.Length];
			// Every entry needs an '&' and an integer id before it; otherwise the parse or the
			// read of array2[1] fails.
			for (int i = 0; i < array.Length; i++)
			{
				// The three false flags are passed unchanged to StringUtil.Split.
				string[] array2 = StringUtil.Split(array[i], "&", false, false, false);
				subForm.eventIds_[i] = JInteger.ParseInt(array2[0]);
				subForm.eventTexts_[i] = array2[1];
			}
			// 13 is TYPE_EVENT. The form starts at position (0, 0) with selection 0.
			subForm.type_ = 13;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			return subForm;
		}
	}
}
