using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using java.util;
using data;
using form;
using main;

namespace game
{
	/// <summary>
	/// The user's game state: the singleton and references, the constant tables, the state that
	/// Serialize/Deserialize write and read, the team-edit screen state and the small methods
	/// around them.
	/// </summary>
	public partial class UserData
	{
		//======================================
		// Singleton and references
		//======================================
		private static UserData instance_;

		public static UserData GetInstance()
		{
			// The instance is stored before Init, so classes built by Init can ask for it.
			if (instance_ == null)
			{
				instance_ = new UserData();
				instance_.Init();
			}
			return instance_;
		}

		public Canvas canvas_;
		public FormManager formMan_;
		public bool isSoccerForm_;
		public long chTime1;
		public long chTime2;

		//======================================
		// Constants and tables
		//======================================
		/// <summary>Popup texts by popup id (AppData.AddPopupMessage); &lt;0&gt; takes the argument.</summary>
		public static string[] POPUP_MEM = new string[]
		{
			"",
			"<0>を獲得しました",
			"新しいトレードの話が入りました",
			"トレードの話が入りました",
			"<0>選手が加入しました",
			"<0>に参加できるようになりました",
			"カップ戦の招待が届きました",
			"全員の経験値が<0>上がりました",
			"全員の体力が<0>上がりました",
			"全員の運動量が<0>上がりました",
			"全員の筋力が<0>上がりました",
			"全員の俊敏が<0>上がりました",
			"全員の強運が<0>上がりました",
			"全員のｵｰﾗが<0>上がりました",
			"ファンが<0>増えました",
			"ファンが<0>減りました",
			"応援熱が<0>上がりました",
			"応援熱が<0>下がりました",
			"知名度が<0>上がりました",
			"知名度が<0>下がりました",
			"チーム評価が<0>上がりました",
			"チーム評価が<0>下がりました",
			"スポンサーの話が入りました",
			"<0>を練習に取り入れられます",
			"<0>が出店できるようになりました",
			"<0>ができるようになりました",
			"新しい監督の話が入りました",
			"<0>とスポンサー契約しました",
			"<0>がLv<1>になりました",
			"",
			"<0>がLv<1>になりました",
			"<0>が開店しました",
			"<0>を強化しました",
			"練習場を強化しました",
			"スタジアムを強化しました",
			"<0>を開始しました",
			"",
			"練習方針を変更しました",
			"<0>が利用できるようになりました"
		};
		/// <summary>Popup ids that the code names: sponsor contract, player level-up, special facility, fan activity start.</summary>
		public const int POPUPMEM_ID_CON_SPONSOR = 27;
		public const int POPUPMEM_ID_LVUP_PLAYER = 28;
		public const int POPUPMEM_ID_FANACT_START = 35;
		public const int POPUPMEM_ID_SP_TENANT = 38;

		/// <summary>Team rank names by GetRankIndex.</summary>
		public static string[] RANK_NAME = new string[] { "草ｻｯｶｰ", "ｱﾏﾁｭｱ", "ｾﾐﾌﾟﾛ", "ﾌﾟﾛ", "強豪", "名門", "ｽｰﾊﾟｰ", "伝説" };
		/// <summary>Rows of the income statement: match, facilities, sponsors, salaries, other.</summary>
		public static string[] RECORD_NAME = new string[] { "試合", "施設", "スポンサー", "人件費", "その他" };

		/// <summary>Speech bubbles of the negotiation: [0] after a poor step, [1] after a good step.</summary>
		public static string[][] EF_FEELPT_COMMENT_ = new string[][]
		{
			new string[] { "うーん…", "それはちょっと…", "考えさせてください", "困りましたね" },
			new string[] { "いいですね!", "なるほど!", "悪くない話です", "ぜひお願いします!" }
		};
		/// <summary>Result of each negotiation step (0 poor, 1 good), set by SetNegotiateResult.</summary>
		public static int[] NEGOTIATE_RESULT_TH = new int[3];
		/// <summary>Feeling before the negotiation and after each step; [3] is the final one.</summary>
		public static int[] NEGOTIATE_RESULT_DISPVALUE = new int[4];
		/// <summary>Percent of the negotiation animation at which each step is shown.</summary>
		public static readonly int[] WAIT_TIME = new int[] { 20, 50, 80 };
		static int[] negotiateComment_ = new int[3];

		/// <summary>Label positions of the five-axis graph, from its centre.</summary>
		public static readonly int[][] GRAPH_POS = new int[][]
		{
			new int[] { -4, -30 }, new int[] { 22, -12 }, new int[] { 14, 17 }, new int[] { -22, 17 }, new int[] { -30, -12 }
		};
		const int GRAPH_R = 20;

		// Team-edit layout: [0] shown, [1] slid away.
		public static readonly int[][] EDIT_POS_MENU = new int[][] { new int[] { 16, 32 }, new int[] { 16, -50 } };
		public static readonly int[][] EDIT_POS_MENU_SOC = new int[][] { new int[] { 16, 30 }, new int[] { 16, -110 } };
		public static readonly int[][] EDIT_POS_MENU_ENE = new int[][] { new int[] { 16, 30 }, new int[] { -240, 30 } };
		public static readonly int[][] EDIT_POS_MENU_F = new int[][] { new int[] { 22, 36 }, new int[] { 22, -70 } };
		public static readonly int[][] EDIT_POS_MENU_M = new int[][] { new int[] { 14, 28 }, new int[] { 14, -120 } };
		public static readonly int[][] EDIT_POS_TOPHELP_F = new int[][] { new int[] { 14, 90 }, new int[] { 14, 115 } };
		public static readonly int[][] EDIT_POS_TOPHELP_M = new int[][] { new int[] { 14, 90 }, new int[] { 14, 260 } };
		public static readonly int[][] EDIT_POS_FOR_F = new int[][] { new int[] { 14, 114 }, new int[] { 14, 138 } };
		public static readonly int[][] EDIT_POS_FOR_M = new int[][] { new int[] { 14, 114 }, new int[] { 14, 140 } };
		public static readonly int[][] EDIT_POS_FOR_ENE = new int[][] { new int[] { 14, 138 }, new int[] { 254, 138 } };
		public static readonly int[][] EDIT_POS_ENE_FOR = new int[][] { new int[] { -226, 138 }, new int[] { 14, 138 } };
		/// <summary>Size of the formation pitch of the edit screen.</summary>
		public const int EDIT_FOR_W = 212;
		public const int EDIT_FOR_H = 93;

		public string[] MENU_STR = new string[] { "ﾌｫｰﾒｰｼｮﾝ", "ﾒﾝﾊﾞｰ", "選手情報", "監督", "ﾄﾚｰﾄﾞ", "－" };
		public string[] HELP_STR = new string[]
		{
			"ﾌｫｰﾒｰｼｮﾝと作戦を選びます。",
			"試合に出るﾒﾝﾊﾞｰを入れ替えます。",
			"選手の成長を確認します。",
			"監督の情報を見ます。",
			"他ﾁｰﾑの選手を獲得します。",
			""
		};
		public static string[] FORMATIONTYPE_STR = new string[] { "ﾊﾞﾗﾝｽ", "攻撃的", "守備的" };

		/// <summary>Keeper kit image by uniform id (8 = the white kit given to clashing teams).</summary>
		public static readonly int[] UNIFORM_KEEPER = new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
		/// <summary>fanParam_ at a new game: fans, support, fame.</summary>
		public static readonly int[] EVA_INIT = new int[] { 100, 100, 100 };
		/// <summary>Drill modes drawn for a pitch while a keeper is free, and otherwise.</summary>
		public static readonly int[] TMODE_KEEPER = new int[] { 0, 1, 2, 3 };
		public static readonly int[] TMODE_NONKEEPER = new int[] { 0, 1, 2 };

		/// <summary>
		/// Score of a simulated match by attack minus defence, in hundredths of a goal: low and high
		/// base, percent to halve, to double, to add one, to take one.
		/// </summary>
		public static readonly int[][] WARPSUB_BATTLESCORE_PLUS = new int[][]
		{
			new int[] { 50, 200 }, new int[] { 150, 450 }, new int[] { 30, 5 },
			new int[] { 5, 20 }, new int[] { 10, 30 }, new int[] { 20, 5 }
		};
		public static readonly int[][] WARPSUB_BATTLESCORE_MINUS = new int[][]
		{
			new int[] { 0, 50 }, new int[] { 30, 150 }, new int[] { 60, 30 },
			new int[] { 0, 5 }, new int[] { 0, 10 }, new int[] { 40, 20 }
		};
		public const int WARP_SUB_MAX = 300;
		public const int WARP_SUB_MIN = -300;
		/// <summary>Index of fanParam_ that the training school uses (fame).</summary>
		public const int TRAINING_GAKKO = 2;

		// Debug switches and the values that the debug shadow/effect screen moves with keys 4/5 and 7/8.
		public static int DEBUG_DISPFPS = 0;
		public static int DEBUG_SALLARY_MAX = 0;
		public static int DEBUG_MEMBERPARAM_DISP = 0;
		public static int TEST_VALUE1 = 0;
		public static int TEST_VALUE2 = 0;
		static int printValue1_ = int.MinValue;
		static int printValue2_ = int.MinValue;

		public static void Update_45v1()
		{
			Canvas c = Canvas.GetInstance();
			if (c.CheckKeyRepeat(1 << 4)) TEST_VALUE1--;
			if (c.CheckKeyRepeat(1 << 5)) TEST_VALUE1++;
		}

		public static void Update_78v2()
		{
			Canvas c = Canvas.GetInstance();
			if (c.CheckKeyRepeat(1 << 7)) TEST_VALUE2--;
			if (c.CheckKeyRepeat(1 << 8)) TEST_VALUE2++;
		}

		/// <summary>Logs the test values when they have changed.</summary>
		public static void PrintOut()
		{
			if (printValue1_ != TEST_VALUE1 || printValue2_ != TEST_VALUE2)
			{
				printValue1_ = TEST_VALUE1;
				printValue2_ = TEST_VALUE2;
				AppData.Print("TEST_VALUE1=" + TEST_VALUE1 + " TEST_VALUE2=" + TEST_VALUE2);
			}
		}

		//======================================
		// Saved game state (Serialize/Deserialize); Init sets what NewGame and Deserialize leave
		//======================================
		public int teamEvaRank_;
		public int ticketPrice_ = 1000;
		public int selectFormationId_;
		public int selectFormationType_;
		public int selectSupervisorId_;
		public int selectUniform_;
		public int selectLeagueId_;
		public int selectQmId_ = -1;
		public int selectTrainingPolicy_;
		public int battleQmIndex_;
		public int matchInfoJoin_ = 2;
		/// <summary>Menus opened by events: 1 league, 2 fan activity, 4 facilities, 8 cup, 16 trade, 32 sponsor.</summary>
		public int eventActFlg_;
		public int[] researchPoint_;
		public Vector memberPDataist_ = new Vector();

		/// <summary>Yearly record [years ago][money, wins, draws, losses, research x4, team evaluation].</summary>
		public int[][] tpplay_stock;
		public int tpplay_battleNum;
		/// <summary>Match log: {match number, team id * 10000 + own score * 100 + opponent score}.</summary>
		public Vector tpplay_battleRecode;

		public int matchInfoWeek_;
		public int matchFlgVictory_;
		public int league_setu_;
		public int league_teamNum_;
		public int[][] league_data_;
		public int[][] league_dispOlder_;
		public int[][] league_fightCombi_;
		public int[][] league_fightResult_;
		/// <summary>Wins, draws, losses.</summary>
		public int[] matchResult_;
		public int matchGetGoalTotal_;
		public int[] retNextBattleData = new int[2];

		public int busState_;
		public Vector3D busPos_;
		public Vector3D busV_;
		public Vector3D busGoalPos_;
		public Vector busMovePoint_;
		public int busDirect_;
		public int[] busSDirect = new int[2];
		public int[] busCPos = new int[2];
		public int busCnt;

		/// <summary>Fans 0..10000, support 0..1000, fame 0..10000.</summary>
		public int[] fanParam_ = new int[3];
		public int game_winConsecutive_;
		public long customer_total_;
		public int[] customer_month_;
		public int game_matchEva_;

		public TPlayer tp_svisor_;

		/// <summary>Income and spending [month][RECORD_NAME row][0 in, 1 out], in 万.</summary>
		public int[][][] records_;
		/// <summary>Spectators of each home match (JInteger).</summary>
		public Vector record_customer;

		public int tAreaRootNum_ = 1;
		public int tAreaLv_;
		public int[][] tModeList_;
		public TArea[][] tAreas_;
		public TPlayer[] tPlayers_;
		public TBall[] tBalls_;
		public int[] pDataIdOlderList_;
		public int save_tAreaRootNum_;
		public int trainig_appearWait;
		public Vector restTPlayers_ = new Vector();
		public int[] temp_testTPlayersId_;

		public Tenant[] tenants_;
		public Vector tenantList = new Vector();

		public int[] base_spos = new int[2];
		/// <summary>CPU player pools (flag 4 and flag 8 of player.txt), filled by ProcCommonMethod.</summary>
		public PlayerData[][] cpuPlayerDatas_ = JTool.MakeArray<PlayerData[][]>(new int[] { 2, 256 });

		public string[] TALK_SCHARA_NAME;
		public int[] TALK_SCHARA_ID;
		public int[] TALK_SCHARA_IMGINDEX;

		//======================================
		// Team-edit screen state
		//======================================
		public int phase_;
		public int phaseCnt_;
		/// <summary>Cursors: [0] menu, [1] formation, [2][3] pitch cells, [4] style, [5][6] members.</summary>
		public int[] et_cur;
		public int scrollValue_;
		public int editMemDispMode;
		public int emdm_cnt;
		public Vector editTest_formation = new Vector();
		public Vector editTest_gk = new Vector();
		public Vector editTest_df = new Vector();
		public Vector editTest_mf = new Vector();
		public Vector editTest_fw = new Vector();
		public Vector editTest_temp = new Vector();
		public Vector editTest_category = new Vector();
		public Vector[] editTest_team = new Vector[0];
		/// <summary>Drawn formation slots {x, y, slot}, sorted by y.</summary>
		public int[][] editForPos = JTool.MakeArray<int[][]>(new int[] { 11, 3 });
		public int[][] editForPosEnemy = JTool.MakeArray<int[][]>(new int[] { 11, 3 });
		public int[] playerParam1 = new int[5];
		public int[] playerParam2 = new int[5];
		public int[] temp_param = new int[6];

		//======================================
		// Methods
		//======================================
		public void AddResearchPoint(int type, int v)
		{
			researchPoint_[type] += v;
		}

		public void SubResearchPoint(int type, int v)
		{
			researchPoint_[type] = AppData.ClampMin(researchPoint_[type] - v, 0);
		}

		/// <summary>True when research points of that type cover v.</summary>
		public bool ChResearchPoin(int type, int v)
		{
			return researchPoint_[type] >= v;
		}

		public bool ChEventFlg(int bit)
		{
			return BitUtil.Check(eventActFlg_, bit);
		}

		public void OnEventFlg(int bit)
		{
			eventActFlg_ = BitUtil.On(eventActFlg_, bit);
		}

		/// <summary>0 league, 1 cup, 2 none.</summary>
		public int GetMatchInfoJoin()
		{
			return matchInfoJoin_;
		}

		public void SetMatchInfoJoin(int v)
		{
			matchInfoJoin_ = v;
		}

		public int GetRankIndex()
		{
			return GetRankIndex(apdat_.tData_[0].warPotential_);
		}

		/// <summary>One rank per 100 of war potential.</summary>
		public int GetRankIndex(int warPotential)
		{
			return AppData.Clamp(warPotential / 100, 0, RANK_NAME.Length - 1);
		}

		/// <summary>The ticket price that the fans find fair, in steps of 1000 up to the team's ceiling.</summary>
		public int GetStandartTicketPrice(int evaCustomer)
		{
			int max = AppData.ClampMax(teamEvaRank_ * 2000 + 3000, 20000);
			int p = GameUtil.RateConvert(evaCustomer, 0, 1000, 1000, max, true);
			return p - p % 1000;
		}

		/// <summary>Ticket takings at the fair price (万), by the customers' evaluation 0..1000.</summary>
		public int GetIdealSalse(int evaCus)
		{
			return GameUtil.RateConvert(evaCus, 0, 1000, 300, 20000, true);
		}

		/// <summary>Share of the ideal takings reached at the set price: 1 at the fair price, less away from it.</summary>
		public float GetTicketSalseRate(int evaCus)
		{
			int std = GetStandartTicketPrice(evaCus);
			return GameUtil.RateConvert((float)JMath.Abs(ticketPrice_ - std), 0f, (float)(std * 2), 1f, 0.2f, true);
		}

		/// <summary>Fan bonus factor of the set price: more below the fair price, less above.</summary>
		public float GetTicketPriceFanBonusRate(int evaCus)
		{
			int std = GetStandartTicketPrice(evaCus);
			return GameUtil.RateConvert((float)(std - ticketPrice_), -4000f, 4000f, 0.5f, 1.5f, true);
		}

		/// <summary>
		/// Decides the negotiation before it is shown: each of the three steps is good with a chance
		/// that falls with difficult (0..100), and moves the feeling up or down from feelPt.
		/// </summary>
		public void SetNegotiateResult(int feelPt, int difficult)
		{
			NEGOTIATE_RESULT_DISPVALUE[0] = AppData.Clamp(feelPt, 0, 100);
			for (int i = 0; i < NEGOTIATE_RESULT_TH.Length; i++)
			{
				bool good = GameUtil.Random(100) >= difficult;
				NEGOTIATE_RESULT_TH[i] = good ? 1 : 0;
				int add = good ? 15 + GameUtil.Random(30) : -GameUtil.Random(15);
				NEGOTIATE_RESULT_DISPVALUE[i + 1] = AppData.Clamp(NEGOTIATE_RESULT_DISPVALUE[i] + add, 0, 100);
				negotiateComment_[i] = GameUtil.Random(EF_FEELPT_COMMENT_[NEGOTIATE_RESULT_TH[i]].Length);
			}
		}

		/// <summary>Step whose marker was passed at most 20 frames ago, or -1.</summary>
		static int GetNegotiateStep(int frame, int len)
		{
			for (int i = WAIT_TIME.Length - 1; i >= 0; i--)
			{
				int t = len * WAIT_TIME[i] / 100;
				if (frame >= t)
				{
					return frame < t + 20 ? i : -1;
				}
			}
			return -1;
		}

		/// <summary>The feeling shown at a frame of the negotiation: it moves to each step's value as its marker passes.</summary>
		public static int GetFeelPtEf(int frame, int len)
		{
			int v = NEGOTIATE_RESULT_DISPVALUE[0];
			for (int i = 0; i < WAIT_TIME.Length; i++)
			{
				int t = len * WAIT_TIME[i] / 100;
				if (frame < t)
				{
					break;
				}
				v = GameUtil.RateConvert(frame, t, t + 10, NEGOTIATE_RESULT_DISPVALUE[i], NEGOTIATE_RESULT_DISPVALUE[i + 1], true);
			}
			return v;
		}

		/// <summary>{0 none / 1 rise / 2 big rise, amount} just after a step marker.</summary>
		public static int[] GetAddFeelPtEf(int frame, int len)
		{
			int i = GetNegotiateStep(frame, len);
			if (i < 0)
			{
				return new int[] { 0, 0 };
			}
			int add = NEGOTIATE_RESULT_DISPVALUE[i + 1] - NEGOTIATE_RESULT_DISPVALUE[i];
			if (add <= 0)
			{
				return new int[] { 0, 0 };
			}
			return new int[] { add >= 30 ? 2 : 1, add };
		}

		/// <summary>{1 when a bubble shows, EF_FEELPT_COMMENT_ kind, index} just after a step marker.</summary>
		public static int[] GetFeelPtEfCommentParam(int frame, int len)
		{
			int i = GetNegotiateStep(frame, len);
			if (i < 0)
			{
				return new int[] { 0, 0, 0 };
			}
			return new int[] { 1, NEGOTIATE_RESULT_TH[i], negotiateComment_[i] };
		}

		public static string GetFeelPtEfRetStr(int feel)
		{
			if (feel >= 100)
			{
				return MyFormBase.LT("交渉成立!!");
			}
			if (feel >= 70)
			{
				return MyFormBase.LT("あと一歩でした…");
			}
			return MyFormBase.LT("交渉決裂…");
		}

		/// <summary>Score of the game at its end (clearPoint_): fame, fans, war potential and the match record.</summary>
		public void SetClearPoint()
		{
			clearPoint_ = fanParam_[0] + fanParam_[2] + apdat_.tData_[0].warPotential_ * 10L
				+ matchResult_[0] * 300L + matchResult_[1] * 100L + matchGetGoalTotal_ * 10L;
		}

		public long clearPoint_;

		/// <summary>ChangeEditPhase for the screen that the edit runs on now.</summary>
		public void ChangeEditPhase(int next_phase)
		{
			ChangeEditPhase(next_phase, isSoccerForm_);
		}

		/// <summary>
		/// Applies the game data to what the map shows, after a new game or a load: the
		/// facilities and the training pitches.
		/// </summary>
		public void ReflectContinueGameData()
		{
			apdat_.mapMain_.UpdateTrainingCoatNum();
			apdat_.mapMain_.UpdateTenantMapcip();
		}

		/// <summary>Empties the training: no areas, trainees or balls until the bus arrives (Init_bus).</summary>
		public void Training_init()
		{
			tModeList_ = new int[0][];
			tAreas_ = new TArea[0][];
			tPlayers_ = new TPlayer[0];
			tBalls_ = new TBall[0];
			pDataIdOlderList_ = new int[0];
			temp_testTPlayersId_ = new int[0];
			restTPlayers_.RemoveAllElements();
			busMovePoint_.RemoveAllElements();
			for (int i = 0; i < tenants_.Length; i++)
			{
				tenants_[i].useTPlayers_.RemoveAllElements();
			}
		}

		/// <summary>Adds v to this year's record: kind 0 money, 1 wins, 2 draws, 3 losses, 4-7 research, 8 evaluation.</summary>
		public void AddTestPlayerParam(int kind, int v)
		{
			tpplay_stock[0][kind] += v;
		}

		public void AddTPlayBattleRecode(int enemyTeamId, int s0, int s1)
		{
			tpplay_battleNum++;
			tpplay_battleRecode.AddElement(new int[] { tpplay_battleNum, enemyTeamId * 10000 + s0 * 100 + s1 });
		}

		/// <summary>Starts a new year of the yearly record.</summary>
		public void ShiftTPlayStock()
		{
			for (int i = tpplay_stock.Length - 1; i > 0; i--)
			{
				tpplay_stock[i] = tpplay_stock[i - 1];
			}
			tpplay_stock[0] = new int[tpplay_stock[1].Length];
		}

		public void RecordAddCustomerNum(int n)
		{
			record_customer.AddElement(new JInteger(n));
		}

		/// <summary>Clears this month's records when a new month starts.</summary>
		public void ResetMonthRecord()
		{
			int m = apdat_.save_.ints[2];
			customer_month_[m] = 0;
			for (int i = 0; i < records_[m].Length; i++)
			{
				records_[m][i][0] = 0;
				records_[m][i][1] = 0;
			}
		}

		//======================================
		// Team-edit drawing
		//======================================
		/// <summary>
		/// A button of the edit screen. kind and index give its touch value (0xC0000 + kind &lt;&lt; 16 |
		/// index, the et_cur[kind] it selects) when touch is on; wide widens the touch margin.
		/// </summary>
		public void Draw_editButton(Graphics g, int x, int y, int w, int h, bool sel, int kind, int index, bool touch, bool wide)
		{
			g.SetColor(sel ? SubForm.SC_WINDOW_SELECT : Graphics.GetColorOfRGB(247, 253, 247));
			g.FillRect(x, y, w, h);
			g.SetColor(Graphics.GetColorOfRGB(172, 202, 179));
			g.DrawRect(x, y, w - 1, h - 1);
			if (touch)
			{
				int value = (0xC0000 + (kind << 16)) | index;
				if (wide)
				{
					surface.GameView.AddTouch(g, 23, x, y, w, h, value, bririlin.unity.surface.TouchOption.Create(16).Margin(5, 5, 5, 5));
				}
				else
				{
					surface.GameView.AddTouch(g, 23, x, y, w, h, value);
				}
			}
		}

		/// <summary>A blinking frame around a picked cell.</summary>
		public void Draw_colorRect(Graphics g, int x, int y, int cnt, int w, int h)
		{
			int c = cnt % 16 < 8 ? 255 : 160;
			g.SetColor(Graphics.GetColorOfRGB(255, c, 0));
			g.DrawRect(x, y, w, h);
			g.DrawRect(x + 1, y + 1, w - 2, h - 2);
		}

		/// <summary>Five-axis graph of p1 (filled) with p2 drawn over it as an outline; values 0..max.</summary>
		public void DrawGraph_menuElement(Graphics g, int x, int y, int[] p1, int[] p2, int max)
		{
			int n = p1.Length;
			g.SetColor(Graphics.GetColorOfRGB(200, 200, 180));
			for (int i = 0; i < n; i++)
			{
				int a = 90 - 360 * i / n;
				g.DrawLine(x, y, x + (int)(GameUtil.Cos(a) * GRAPH_R), y - (int)(GameUtil.Sin(a) * GRAPH_R));
			}
			DrawGraphLine(g, x, y, p1, max, Graphics.GetColorOfRGB(0, 160, 255));
			DrawGraphLine(g, x, y, p2, max, Graphics.GetColorOfRGB(255, 80, 40));
		}

		void DrawGraphLine(Graphics g, int x, int y, int[] p, int max, int color)
		{
			int n = p.Length;
			g.SetColor(color);
			for (int i = 0; i < n; i++)
			{
				int j = (i + 1) % n;
				int r1 = GameUtil.RateConvert(p[i], 0, max, 0, GRAPH_R, true);
				int r2 = GameUtil.RateConvert(p[j], 0, max, 0, GRAPH_R, true);
				int a1 = 90 - 360 * i / n;
				int a2 = 90 - 360 * j / n;
				g.DrawLine(x + (int)(GameUtil.Cos(a1) * r1), y - (int)(GameUtil.Sin(a1) * r1),
					x + (int)(GameUtil.Cos(a2) * r2), y - (int)(GameUtil.Sin(a2) * r2));
			}
		}

		/// <summary>
		/// The formation pitch of the edit screen: the own team at its phase position (as
		/// SetEditForPos places it), the picked cells, and the opponent in phases 14 to 16.
		/// </summary>
		public void Draw_edit2(Graphics g, bool isSoccerForm)
		{
			int top = isSoccerForm ? SoccerForm.VIEW_Y : GameForm.VIEW_Y;
			g.ClipRect(4f, (float)top, 232f, (float)(236 - top), true);
			int[] b = GetEditForBase(isSoccerForm);
			Draw_editPitch(g, b[0], b[1], editForPos, 0);
			if (phase_ == 2 || phase_ == 3)
			{
				int c = phase_ == 2 ? et_cur[2] : et_cur[3];
				int cx = GameUtil.RateConvert(c % 10, 0, 9, b[0] + EDIT_FOR_W - 1 - POPUPMEM_ID_FANACT_START, b[0] + POPUPMEM_ID_FANACT_START, true) - 8;
				int cy = GameUtil.RateConvert(c / 10, 0, 9, b[1] + 2, b[1] + EDIT_FOR_H - 1 - 2, true) + 5;
				if (phase_ == 3)
				{
					int sx = GameUtil.RateConvert(et_cur[2] % 10, 0, 9, b[0] + EDIT_FOR_W - 1 - POPUPMEM_ID_FANACT_START, b[0] + POPUPMEM_ID_FANACT_START, true) - 8;
					int sy = GameUtil.RateConvert(et_cur[2] / 10, 0, 9, b[1] + 2, b[1] + EDIT_FOR_H - 1 - 2, true) + 5;
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawRect(sx - 8, sy - 18, 16, 20);
				}
				Draw_colorRect(g, cx - 8, cy - 18, phaseCnt_, 16, 20);
			}
			if (isSoccerForm && (phase_ == 14 || phase_ == 15 || phase_ == 16))
			{
				Draw_editPitch(g, b[2], b[3], editForPosEnemy, 1);
			}
			g.PopClip();
		}

		void Draw_editPitch(Graphics g, int x, int y, int[][] pos, int team)
		{
			g.SetColor(Graphics.GetColorOfRGB(60, 150, 60));
			g.FillRect(x, y, EDIT_FOR_W, EDIT_FOR_H);
			g.SetColor(Graphics.GetColorOfRGB(230, 255, 230));
			g.DrawRect(x, y, EDIT_FOR_W - 1, EDIT_FOR_H - 1);
			g.DrawLine(x + EDIT_FOR_W / 2, y, x + EDIT_FOR_W / 2, y + EDIT_FOR_H - 1);
			g.DrawRect(x, y + EDIT_FOR_H / 2 - 20, 24, 40);
			g.DrawRect(x + EDIT_FOR_W - 25, y + EDIT_FOR_H / 2 - 20, 24, 40);
			TeamData td = apdat_.tData_[gm_.teamId_[team]];
			for (int i = 0; i < pos.Length; i++)
			{
				int slot = pos[i][2];
				int face;
				if (team == 0)
				{
					if (slot >= memberPDataist_.Size())
					{
						continue;
					}
					face = ((PlayerData)memberPDataist_.ElementAt(slot)).faceImg_;
				}
				else
				{
					face = td.memberFaceId_[slot % td.memberFaceId_.Length];
				}
				int body = team == 0 ? selectUniform_ : td.bodyImg_;
				SetDispPlayerData(0, body, face, 0, team == 0 ? 1 : 3, slot == 0 ? 0 : 3, team);
				DrawDispPlayer(g, pos[i][0], pos[i][1]);
			}
		}

		/// <summary>{own x, own y, opponent x, opponent y} of the edit pitch in the current phase.</summary>
		int[] GetEditForBase(bool isSoccerForm)
		{
			int x1, y1, x2 = 0, y2 = 0;
			if (!isSoccerForm)
			{
				x1 = EDIT_POS_FOR_F[0][0];
				y1 = EDIT_POS_FOR_F[0][1];
				if (phase_ == 1 || phase_ == 2 || phase_ == 3 || phase_ == 4 || phase_ == 5) y1 = EDIT_POS_FOR_F[1][1];
				else if (phase_ == 9) y1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[0][1], EDIT_POS_FOR_F[1][1], true);
				else if (phase_ == 11 || phase_ == 12) y1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[1][1], EDIT_POS_FOR_F[0][1], true);
				else if (phase_ == 6 || phase_ == 7 || phase_ == 8) y1 = EDIT_POS_FOR_M[1][1];
				else if (phase_ == 10) y1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_M[0][1], EDIT_POS_FOR_M[1][1], true);
				else if (phase_ == 13) y1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_M[1][1], EDIT_POS_FOR_M[0][1], true);
			}
			else
			{
				x1 = EDIT_POS_FOR_F[1][0];
				y1 = EDIT_POS_FOR_F[1][1];
				y2 = EDIT_POS_FOR_F[1][1];
				if (phase_ == 6 || phase_ == 7 || phase_ == 8) y1 = EDIT_POS_FOR_M[1][1];
				else if (phase_ == 10) y1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[1][1], EDIT_POS_FOR_M[1][1], true);
				else if (phase_ == 13) y1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_M[1][1], EDIT_POS_FOR_F[1][1], true);
				if (phase_ == 14)
				{
					x1 = EDIT_POS_FOR_ENE[1][0];
					y1 = EDIT_POS_FOR_ENE[1][1];
					x2 = EDIT_POS_ENE_FOR[1][0];
					y2 = EDIT_POS_ENE_FOR[1][1];
				}
				else if (phase_ == 15)
				{
					x1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_ENE[0][0], EDIT_POS_FOR_ENE[1][0], true);
					x2 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_ENE_FOR[0][0], EDIT_POS_ENE_FOR[1][0], true);
				}
				else if (phase_ == 16)
				{
					x1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_ENE[1][0], EDIT_POS_FOR_ENE[0][0], true);
					x2 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_ENE_FOR[1][0], EDIT_POS_ENE_FOR[0][0], true);
				}
			}
			return new int[] { x1, y1, x2, y2 };
		}
	}
}
