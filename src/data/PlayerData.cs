/*
 * Holds one footballer's row data (names, category, level, physical maxima, salary range,
 * popularity) and the career progress built on it: training points, experience, level, aura gauge,
 * match and goal counts and action scores. Load parses a tab-separated row, after which SetLv and
 * UpdatePhysicalParam derive the current physical values from level and training. SetGameParamData
 * blends those five values into sixteen derived parameters, and SetGameData maps them onto a
 * game.Player's fields, which the static Get helpers read during play. Serialize and Deserialize
 * save and restore only the progress part, in one fixed field order. Static helpers also add or
 * remove players from the user's member list and update the matching trade record.
 */
using bririlin.unity.util;

namespace data
{
	public class PlayerData:BaseData
	{
		/// <summary>
		/// Both references are static, so every constructor reassigns them for all instances;
		/// static helpers such as GetBallShedRate, and the level-up popup in AddExp, read them, so
		/// at least one PlayerData must be constructed before those run.
		/// </summary>
		public static main.AppData apdat_; 
		public static game.UserData udat_; 

	    public PlayerData(){
			apdat_ = main.AppData.GetInstance();
			udat_ = game.UserData.GetInstance(); 
			// Init runs while paramPhysicalMax_ still holds its five zeros, so GetMostEvaPosition
			// returns 0 here; Load computes the real role later.
			Init();
		}
		public PlayerData(string src){
			apdat_ = main.AppData.GetInstance();
			udat_ = game.UserData.GetInstance(); 
			Init();
			// Init comes first so that trainingPoint_ exists and is zero before Load's SetLv calls
			// UpdatePhysicalParam, which reads it.
			Load(src);
		}

		/// <summary>
		/// Single-bit values for flag_, which Load reads from the row.
		/// </summary>
		public const int FLG_INIT = 1<<0; 
		public const int FLG_TRAINING_KEEPER = 1<<1; 
		public const int FLG_CPUDATA1 = 1<<2; 
		public const int FLG_CPUDATA2 = 1<<3; 
		/// <summary>
		/// Upper bound of every physical and derived parameter; UpdatePhysicalParam clamps to it,
		/// and most source ranges in SetGameData end at it.
		/// </summary>
		public const int PARAM_MAX = 1000; 
		public const int EVA_SPEED = 0; 
		public const int EVA_PASS = 1; 
		public const int EVA_SHOOT = 2; 
		public const int EVA_SHOOTV0Y = 3; 
		public const int EVA_CHARGE_BODY = 4; 
		public const int EVA_CHARGE_SLIDING = 5; 
		public const int EVA_PHYSICAL = 6; 
		public const int EVA_TRAP = 7; 
		public const int EVA_CATCH = 8; 
		public const int EVA_KEEPERJAMP = 9; 
		public const int EVA_JAMPDIS = 10; 
		public const int EVA_JAMPDISTOP = 11; 
		/// <summary>
		/// Indexed by the POSITIONID_ values 0 to 3, in the same order as the rows of POSIEVA_RATE.
		/// </summary>
		public static readonly string[] POSITION_NAME = 
			new string[]{
				"GK",
				"DF",
				"MF",
				"FW"
			};
		public static readonly int[][] DEFAULT_DATA = 
			new int[][]{
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500},
				new int[]{500, 500}
			};
		public static readonly string[] CATEGORY_STR = 
			new string[]{
				"平凡",
				"代表ｸﾗｽ",
				"ﾜｰﾙﾄﾞｸﾗｽ",
				"ｽｰﾊﾟｰｽﾀｰ",
				"ｽﾄﾗｲｶｰ",
				"ﾎﾞﾃﾞｨﾋﾞﾙ",
				"なでしこ",
				"お子様",
				"ﾃｸﾆｼｬﾝ",
				"ﾌｧﾝﾀｼﾞｽﾀ",
				"自由人",
				"ｽﾋﾟｰﾄﾞｽﾀｰ",
				"守備職人",
				"平凡GK",
				"代表GK",
				"ｽﾊﾟｲﾀﾞｰ",
				"世界GK",
				"ｽｰﾊﾟｰGK",
				"ｶﾘｽﾏ",
				"ﾘｰﾀﾞｰ",
				"ご年配",
				"勉強家",
				"長距離砲",
				"熱血漢"
			};

		/// <summary>
		/// Each id indexes both actscoreNum_ and ACTSCORE_SCORE; ACTSCORE_END is the count of ids,
		/// 17.
		/// </summary>
		public const int ACTSCORE_SHOOT = 0; 
		public const int ACTSCORE_PASS = 1; 
		public const int ACTSCORE_CLEAR = 2; 
		public const int ACTSCORE_CENTERING = 3; 
		public const int ACTSCORE_DRIBBLE = 4; 
		public const int ACTSCORE_SHOOT_SCCESS = 5; 
		public const int ACTSCORE_PASS_SCCESS = 6; 
		public const int ACTSCORE_RECEIVE_BALL = 7; 
		public const int ACTSCORE_RE_TACLE = 8; 
		public const int ACTSCORE_RE_TACLE_SLD = 9; 
		public const int ACTSCORE_BALL_RELEASE = 10; 
		public const int ACTSCORE_TACLE = 11; 
		public const int ACTSCORE_TACLE_SLD = 12; 
		public const int ACTSCORE_BALL_GET = 13; 
		public const int ACTSCORE_HEAD = 14; 
		public const int ACTSCORE_GK_SAVE = 15; 
		public const int ACTSCORE_GK_SCORE0 = 16; 
		public const int ACTSCORE_END = 17; 
		/// <summary>
		/// One entry per action id, added to actscoreSum_ by SetActScore; for example
		/// ACTSCORE_SHOOT_SCCESS adds 500 and ACTSCORE_BALL_RELEASE subtracts 150.
		/// </summary>
		public static readonly int[] ACTSCORE_SCORE = 
			new int[]{
				200,
				60,
				150,
				250,
				2,
				500,
				150,
				150,
				10,
				30,
				-150,
				30,
				100,
				200,
				100,
				200,
				300
			};
		/// <summary>
		/// These ids index AURA_RATE through AuraUpdate.
		/// </summary>
		public const int AURAID_SHOOT = 0; 
		public const int AURAID_PATH = 1; 
		public const int AURAID_SPEED = 2; 
		public const int AURAID_PHY_OFF = 3; 
		public const int AURAID_PHY_OFF_HITRATE = 4; 
		public const int AURAID_PHY_DEF = 5; 
		public const int AURAID_PHY_DEF_HITRATE = 6; 
		public const int AURAID_GK = 7; 
		public const int AURAID_RECEIVEPOS = 8; 
		public const int AURAID_DOWNTIME = 9; 
		public static readonly string[] PARAM_NAME = 
			new string[]{
				"ｷｯｸ",
				"ｽﾋﾟｰﾄﾞ",
				"ﾃｸﾆｯｸ",
				"ﾎﾞﾃﾞｨ",
				"ｷｰﾊﾟｰ"
			};
        /// <summary>
        /// AURA_MAX caps auraPoint_; AddAuraPoint maps fan training onto the AURA_ADD_DOWN_MIN to
        /// AURA_ADD_DOWN_MAX range, and GetBallShedRate also uses AURA_ADD_DOWN_MIN, 300, as the
        /// top of its source range.
        /// </summary>
        public const int AURA_MAX = 10000;
        public const int AURA_ADD_MIN = 50;
        public const int AURA_ADD_MAX = 200;
        public const int AURA_PROGRESSTIME = 50;
        public const int AURA_ADD_DOWN = 500;
        public const int AURA_ADD_DOWN_MIN = 300;
        public const int AURA_ADD_DOWN_MAX = 600;
        public const int AURA_TIME = 160; // AURA_PROGRESSTIME * 3 + 10 
        /// <summary>
        /// Multipliers that AuraUpdate applies while the player's AURA bit is set, ten entries for
        /// the ten AURAID_ values; the 0.7692308 entry is about 1/1.3.
        /// </summary>
        public static readonly float[] AURA_RATE = 
			new float[]{
				1.3f,
				1.3f,
				1.3f,
				1.3f,
				2.0f,
				0.7692308f,
				0.5f,
				1.3f,
				1.3f,
				0.77f
			};

		/// <summary>
		/// TID_ values index the five physical columns shared by trainingPoint_, paramPhysical_,
		/// paramPhysicalMax_ and the columns of PARAM_RATE and POSIEVA_RATE.
		/// </summary>
		public const int TID_KICK = 0; 
		public const int TID_SPD = 1; 
		public const int TID_TEQ = 2; 
		public const int TID_BODY = 3; 
		public const int TID_KEEPER = 4; 
		public const int TID_END = 5; 
		public const int TRAINING_TUP_MIN = 4000; 
		public const int POSITIONID_GK = 0; 
		public const int POSITIONID_DF = 1; 
		public const int POSITIONID_MF = 2; 
		public const int POSITIONID_FW = 3; 
		public const int LV_MIN = 0; 
		public const int LV_MAX = 30;
		public const int BONUS_R_ROOT = 0;
		public const int BONUS_R_POINT = 1;
		/// <summary>
		/// Subtracting CPU_OFF from id_ gives the tradeData_ index in Employ and Dismissal;
		/// AddAuraPoint raises its event only for ids of 22 and above.
		/// </summary>
		public const int CPU_OFF = 22;
		public const int EMPLOY_MAX = 30;
		public const int TAREA_EXP_BONUS = 4;
        public static readonly int[][] TRAINING_TUP_GRAPH = 
			new int[][]{
				new int[]{1, 1, 1, 0, 0},
				new int[]{1, 0, 1, 0, 0},
				new int[]{0, 1, 1, 1, 0},
				new int[]{1, 1, 0, 1, 0},
				new int[]{1, 0, 1, 0, 0},
				new int[]{0, 0, 0, 0, 1}
			};
		/// <summary>
		/// Each position row weights a single column (GK column 4, DF column 3, MF column 2, FW
		/// column 0), so a position's evaluation equals that one physical value.
		/// </summary>
		public static readonly float[][] POSIEVA_RATE = 
			new float[][]{
				new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f},
				new float[]{0.0f, 0.0f, 0.0f, 1.0f, 0.0f},
				new float[]{0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
				new float[]{1.0f, 0.0f, 0.0f, 0.0f, 0.0f}
			};
		/// <summary>
		/// Sixteen rows indexed by PARAMID_; SetGameParamData divides by each row's sum, so a row
		/// need not sum to 1, for example row 13 sums to 0.7.
		/// </summary>
		public static readonly float[][] PARAM_RATE = 
			new float[][]{
				new float[]{0.0f, 0.9f, 0.1f, 0.0f, 0.0f},
				new float[]{0.2f, 0.0f, 0.8f, 0.0f, 0.0f},
				new float[]{0.2f, 0.0f, 0.8f, 0.0f, 0.0f},
				new float[]{0.2f, 0.0f, 0.8f, 0.0f, 0.0f},
				new float[]{0.9f, 0.0f, 0.1f, 0.0f, 0.0f},
				new float[]{0.7f, 0.0f, 0.3f, 0.0f, 0.0f},
				new float[]{0.7f, 0.0f, 0.3f, 0.0f, 0.0f},
				new float[]{0.0f, 0.0f, 0.2f, 0.8f, 0.0f},
				new float[]{0.2f, 0.0f, 0.2f, 0.6f, 0.0f},
				new float[]{0.0f, 0.0f, 0.1f, 0.9f, 0.0f},
				new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f},
				new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f},
				new float[]{0.1f, 0.1f, 0.6f, 0.2f, 0.0f},
				new float[]{0.1f, 0.0f, 0.3f, 0.3f, 0.0f},
				new float[]{0.1f, 0.0f, 0.3f, 0.3f, 0.0f},
				new float[]{0.0f, 0.0f, 0.5f, 0.5f, 0.0f}
			};
		/// <summary>
		/// Rank thresholds for GetParamEva: a value below 50 is rank 0, below 100 rank 1, and so on
		/// up to rank 6.
		/// </summary>
		public static readonly int[] PARAM_EVA = 
			new int[]{
				50,
				100,
				150,
				250,
				400,
				600,
				1000
			};
		/// <summary>
		/// These ids must equal the PARAM_RATE row index, since SetGameParamData picks the target
		/// field by comparing the row index with them.
		/// </summary>
		public const int PARAMID_SPEED = 0; 
		public const int PARAMID_PASS = 1; 
		public const int PARAMID_THROUHPASS = 2; 
		public const int PARAMID_LONGPASS = 3; 
		public const int PARAMID_SHOOT = 4; 
		public const int PARAMID_VOY = 5; 
		public const int PARAMID_HSHOOTURR = 6; 
		public const int PARAMID_CHARGE_BODY = 7; 
		public const int PARAMID_CHARGE_SLD = 8; 
		public const int PARAMID_PHYSICAL = 9; 
		public const int PARAMID_CATCH = 10; 
		public const int PARAMID_KEEPERJAMP = 11; 
		public const int PARAMID_SLIDINGRATE = 12; 
		public const int PARAMID_JAMPDIS = 13; 
		public const int PARAMID_JAMPDISSTOP = 14; 
		public const int PARAMID_SHOOTTRAP = 15;

		/// <summary>
		/// Target ranges for SetGameData; several run downward as the parameter rises, such as
		/// SPEEDMIN 8 to 6, both V0Y pairs, SLIDING_RATE 980 to 850 and HSHOOT_URR -10 to -30. They
		/// are static but not readonly, so other code may reassign them.
		/// </summary>
		public static float SPEEDMIN_MIN = 8f; 
		public static float SPEEDMAX_MIN = 9f; 
		public static float SPEEDMIN_MAX = 6f; 
		public static float SPEEDMAX_MAX = 12f; 
		public static float PASSSPEED_MIN = 18f; 
		public static float PASSSPEED_MAX = 23f; 
		public static float PASSSPEED_THROUH_MIN = 12f; 
		public static float PASSSPEED_THROUH_MAX = 17f; 
		public static float LONGPASSSPEED_MIN = 19f; 
		public static float LONGPASSSPEED_MAX = 24f; 
		public static float SHOOTMIN_MIN = 23f; 
		public static float SHOOTMIN_MAX = 23f; 
		public static float SHOOTMAX_MIN = 48f; 
		public static float SHOOTMAX_MAX = 48f; 
		public static float V0YMIN_MIN = 3f; 
		public static float V0YMIN_MAX = 1f; 
		public static float V0YMAX_MIN = 1.5f; 
		public static float V0YMAX_MAX = 0.5f; 
		public static int HSHOOT_URR_MIN = -10; 
		public static int HSHOOT_URR_MAX = -30; 
		public static int CHARGE_RATE_BODY = 200; 
		public static int CHARGEDAMAGE_BODY_MIN = 4000; 
		public static int CHARGEDAMAGE_BODY_MAX = 12000; 
		public static int CHARGEDAMAGE_SLIDING_MIN = 9000; 
		public static int CHARGEDAMAGE_SLIDING_MAX = 40000; 
		public static int PHYSICALHP_MIN = 10000; 
		public static int PHYSICALHP_MAX = 50000; 
		/// <summary>
		/// Weights for GetPlayerBodyPoseEva; they sum to 1.0, so the result stays on the 0 to 100
		/// scale of its inputs.
		/// </summary>
		public const float W_BALLHAVETIME = 0.3f; 
		public const float W_PHYSICALHP = 0.7f; 
		public static float TRAPBALL_MIN = 6f; 
		public static float TRAPBALL_MAX = 18f; 
		/// <summary>
		/// Weights for GetCatchProc, also summing to 1.0.
		/// </summary>
		public const float W_CATCH = 0.4f; 
		public const float W_V_LEN = 0.5f; 
		public const float W_FRONT = 0.1f; 
		public static float KEEPERJAMP_MIN = 6f; 
		public static float KEEPERJAMP_MAX = 10f; 
		public static float SLIDING_SPEED = 10f; 
		public static int SLIDING_RATE_MIN = 980; 
		public static int SLIDING_RATE_MAX = 850; 
		public static float JAMPDIS_MIN = 10f; 
		public static float JAMPDIS_MAX = 20f; 
		public static float JAMPDISTOP_MIN = 30f; 
		public static float JAMPDISTOP_MAX = 40f;

		/// <summary>
		/// GPPBAR_DIV is the lower source bound for the head-shot rate; GPPBAR_RATE is both the 70
		/// percent split point of the parameter bar and the catch threshold in GetCatchProc.
		/// </summary>
		private const int GPPBAR_DIV = 500;
		private const int GPPBAR_RATE = 70;
		
		/// <summary>
		/// Level growth reaches 80 percent of each physical maximum at LV_MAX; the rest has to come
		/// from training points.
		/// </summary>
		private const int LVUP_RATE = 80;

		public string name_; 
		public string name2_; 
		public int category_; 
		public int faceImg_; 
		public int initLv_; 
		/// <summary>
		/// paramPhysical_ holds current values recomputed by UpdatePhysicalParam; paramPhysicalMax_
		/// holds the row's maxima, replaced by Load with as many entries as the row lists.
		/// </summary>
		public int[] paramPhysical_ = new int[5]; 
		public int[] paramPhysicalMax_ = new int[5]; 
		public int popularP_;
		/// <summary>
		/// Keeps the loaded popularity so NewGame can restore it after AddPopular has changed
		/// popularP_.
		/// </summary>
		int initPopularP_;
        /// <summary>
        /// Accumulated training per TID_ column; Init recreates it with five entries.
        /// </summary>
        public int[] trainingPoint_ ; 
		/// <summary>
		/// Salary at zero matches and at 150 matches; GetSallay interpolates between them.
		/// </summary>
		public int[] salary_ = new int[2];
        public int role_;
        public int auraPoint_;
		public int matchNum_;
        public int[] actscoreNum_ = new int[17];
		public int actscoreSum_;
		public int actscoreScore_;
		public int game_goalConsecutive_;
		public int game_goalTotal_;
        public int game_goalInLeague_;
		public int exp_;
		/// <summary>
		/// Experience held back until UpdateStockExp adds it with a bonus.
		/// </summary>
		public int expStock_;
		public int lv_;
		public bool new_;
        public int onceMember_;
        public int param_speed;
		public int param_pass;
		public int param_throuhPass;
		public int param_longPass;
		public int param_shoot;
		public int param_v0y;
		public int param_hShootURR;
		public int param_charge_body;
		public int param_charge_sliding;
		public int param_physical;
		public int param_trap;
		public int param_catch;
		public int param_keeperJamp;
		public int param_slidingRate;
		public int param_jampdis;
		public int param_jampdistop;
		public int param_shootTrap;
		public int temp_lv;
		public int temp_exp;
		public int temp_anime;
		public bool temp_lvUp;
		/// <summary>
		/// Countdown started by Start_aura and decremented by Update_aura; the AURA bit is cleared
		/// when it reaches zero.
		/// </summary>
		public int auraCnt_;
		public int pri_game_goalTotal_;
		public int[] bonus_research = new int[2];
		
		
		
		/// <summary>
		/// Resets progress counters but not lv_-derived paramPhysical_, so callers such as NewGame
		/// follow it with SetLv.
		/// </summary>
		public void Init(){
			trainingPoint_ = new int[5]; 
			if(paramPhysicalMax_ != null){
				role_ = GetMostEvaPosition(paramPhysicalMax_); 
			}
            auraPoint_ = 5000;
            matchNum_ = 0;
            actscoreNum_ = new int[ACTSCORE_END]; 
			actscoreSum_ = 0;
			actscoreScore_ = 0;
			game_goalConsecutive_ = 0;
			game_goalTotal_ = 0;
            game_goalInLeague_ = 0;
			exp_ = 0;
			expStock_ = 0;
			lv_ = 0;
            new_ = false;
			onceMember_ = 0;
		}
		
		/// <summary>
		/// Expects tab-separated columns in the order id, an unused column, name, second name,
		/// category, face image, initial level, '&amp;'-separated physical maxima, minimum salary,
		/// maximum salary, popularity and flags; id_ and flag_ are inherited from BaseData.
		/// </summary>
		public void Load(string src){

			int cnt = 0;
			string[] param = StringUtil.Split (src,"\t");
			id_ = java.lang.JInteger.ParseInt(param[cnt++] );
			// The second column is skipped without being read.
			cnt++;

			name_ = param[cnt++];
			name2_ = param[cnt++];
			category_ = java.lang.JInteger.ParseInt(param[cnt++] );
			faceImg_ = java.lang.JInteger.ParseInt(param[cnt++] );
			initLv_ = java.lang.JInteger.ParseInt(param[cnt++] );

			// The physical maxima arrive as one column such as 500&600&..., split on '&';
			// UpdatePhysicalParam and GetPositionEva index at least five entries.
			string energy_param = param[cnt++];
			string[] gp = StringUtil.Split(energy_param,"&");
			paramPhysicalMax_ = new int[gp.Length]; 
			for(int j = 0; j < gp.Length; j++){
				paramPhysicalMax_[j] = java.lang.JInteger.ParseInt(gp[j] );
			}
			salary_[0] = java.lang.JInteger.ParseInt(param[cnt++] );
			salary_[1] = java.lang.JInteger.ParseInt(param[cnt++] );
			popularP_ = java.lang.JInteger.ParseInt(param[cnt++] );			
			initPopularP_ = popularP_;
			flag_ = java.lang.JInteger.ParseInt(param[cnt++] );
			
			// SetLv recomputes paramPhysical_ from the new maxima and the current trainingPoint_.
			SetLv (initLv_);
			exp_ = 0;
            auraPoint_ = 5000;
            role_ = GetMostEvaPosition(paramPhysicalMax_); 

		}

		/// <summary>Back to the data row: level, experience, training, aura, record and popularity.</summary>
		public void NewGame(){
			Init();
			SetLv(initLv_);
			popularP_ = initPopularP_;
		}
		
		/// <summary>
		/// Writes progress only; row data comes from Load, so the reader must call Load before
		/// Deserialize, and the write order here must match Deserialize field by field.
		/// </summary>
		public void Serialize(java.io.OutputStream os){
			for(int i = 0; i < paramPhysical_.Length; i++){
				StreamUtil.WriteShort(os, (short)paramPhysical_[i]); 
			}			
			for(int i = 0; i < trainingPoint_.Length; i++){
				StreamUtil.WriteInt(os, trainingPoint_[i]); 
			}			
			// The short casts hold role_ (0 to 3) and auraPoint_ (up to AURA_MAX, 10000) without
			// loss.
			StreamUtil.WriteShort(os, (short)role_); 
			StreamUtil.WriteShort(os, (short)auraPoint_); 
			StreamUtil.WriteInt(os, matchNum_); 
			StreamUtil.WriteInt(os, game_goalConsecutive_); 
			StreamUtil.WriteInt(os, game_goalTotal_); 
			StreamUtil.WriteShort(os, (short)game_goalInLeague_); 
			StreamUtil.WriteInt(os, exp_); 
			StreamUtil.WriteInt(os, expStock_); 
			StreamUtil.WriteInt(os, lv_); 	
            StreamUtil.WriteBoolean(os, new_);
            StreamUtil.WriteShort(os, (short)onceMember_); 
			StreamUtil.WriteInt(os, popularP_); 
		}
		
		/// <summary>
		/// Reads in exactly the order Serialize writes, and relies on paramPhysical_ and
		/// trainingPoint_ already having five entries each.
		/// </summary>
		public void Deserialize(java.io.InputStream stream ){
			for(int i = 0; i < paramPhysical_.Length; i++){
				paramPhysical_[i] = StreamUtil.ReadShort(stream); 
			}			
			for(int i = 0; i < trainingPoint_.Length; i++){
				trainingPoint_[i] = StreamUtil.ReadInt(stream); 
			}			
			role_ = StreamUtil.ReadShort(stream); 
			auraPoint_ = StreamUtil.ReadShort(stream); 
			matchNum_ = StreamUtil.ReadInt(stream); 
			game_goalConsecutive_ = StreamUtil.ReadInt(stream); 
			game_goalTotal_ = StreamUtil.ReadInt(stream); 
			game_goalInLeague_ = StreamUtil.ReadShort(stream); 
			exp_ = StreamUtil.ReadInt(stream); 
			expStock_ = StreamUtil.ReadInt(stream); 
			lv_ = StreamUtil.ReadInt(stream); 	
            new_ = StreamUtil.ReadBoolean(stream);
            onceMember_ = StreamUtil.ReadShort(stream); 
			popularP_ = StreamUtil.ReadInt(stream); 
		}
		
		/// <summary>
		/// Computes each derived parameter as a weighted average of the five physical values, with
		/// weights from the matching PARAM_RATE row; SetGameData reads the results, so it must run
		/// after this.
		/// </summary>
		public void SetGameParamData(int[] paramPhysical){
			
			float sum=0;
			int v = 0; 
			for(int i = 0; i < PARAM_RATE.Length; i++){
				sum = 0;
				for(int j = 0; j < PARAM_RATE[i].Length; j++){
					sum += PARAM_RATE[i][j];
				}
				// Example for row 0, speed: weights 0.9 and 0.1 on columns 1 and 2, sum 1.0; with
				// column 1 at 600 and column 2 at 400, v = (540 + 40) / 1.0 = 580.
				v = (int)((
					PARAM_RATE[i][0]*paramPhysical[0] +
					PARAM_RATE[i][1]*paramPhysical[1] +
					PARAM_RATE[i][2]*paramPhysical[2] +
					PARAM_RATE[i][3]*paramPhysical[3] +
					PARAM_RATE[i][4]*paramPhysical[4] )/sum);
				
				if(i == PARAMID_SPEED){
					param_speed = v;
				}else
				if(i == PARAMID_PASS){
					param_pass = v;
				}else
				if(i == PARAMID_THROUHPASS){
					param_throuhPass = v;
				}else
				if(i == PARAMID_LONGPASS){
					param_longPass = v;
				}else
				if(i == PARAMID_SHOOT){
					param_shoot = v;
				}else
				if(i == PARAMID_VOY){
					param_v0y = v;
				}else
				if(i == PARAMID_HSHOOTURR){
					param_hShootURR = v;
				}else
				if(i == PARAMID_CHARGE_BODY){
					param_charge_body = v;
				}else
				if(i == PARAMID_CHARGE_SLD){
					param_charge_sliding = v;
				}else
				if(i == PARAMID_PHYSICAL){
					param_physical = v;
				}else
				if(i == PARAMID_CATCH){
					param_catch = v;
				}else
				if(i == PARAMID_KEEPERJAMP){
					param_keeperJamp = v;
				}else
				if(i == PARAMID_SLIDINGRATE){
					param_slidingRate = v;
				}else
				if(i == PARAMID_JAMPDIS){
					param_jampdis = v;
				}else
				if(i == PARAMID_JAMPDISSTOP){
					param_jampdistop = v;
				}else
				if(i == PARAMID_SHOOTTRAP){
					param_shootTrap = v;
				}
			}
		}
		
		/// <summary>
		/// Converts each derived parameter into a game.Player value through RateConvert, most from
		/// a 0 to 1000 source range onto the paired constants above; the static Get helpers later
		/// read these Player fields.
		/// </summary>
		public void SetGameData(game.Player player){
			
			player.speed_min = game.GameUtil.RateConvert(
				(float)param_speed, 
				0, 1000, 
				SPEEDMIN_MIN, SPEEDMIN_MAX);
			player.speed_max = game.GameUtil.RateConvert(
				(float)param_speed, 
				0, 1000, 
				SPEEDMAX_MIN, SPEEDMAX_MAX); 

			player.pass_data = game.GameUtil.RateConvert(
				(float)param_pass, 
				0, 1000, 
				PASSSPEED_MIN, PASSSPEED_MAX);

			player.throuhPass_data = game.GameUtil.RateConvert(
				(float)param_throuhPass, 
				0, 1000, 
				PASSSPEED_THROUH_MIN, PASSSPEED_THROUH_MAX);

			player.longPass_data = game.GameUtil.RateConvert(
				(float)param_longPass, 
				0, 1000, 
				LONGPASSSPEED_MIN, LONGPASSSPEED_MAX);

			// shoot_min uses the pair 23 to 48 and shoot_max the pair 23 to 48; with the current
			// constants both targets are the same.
			player.shoot_min = game.GameUtil.RateConvert(
				(float)param_shoot, 
				0, 1000, 
				SHOOTMIN_MIN, SHOOTMAX_MIN);
			player.shoot_max = game.GameUtil.RateConvert(
				(float)param_shoot, 
				0, 1000, 
				SHOOTMIN_MAX, SHOOTMAX_MAX);

			player.shootV0y_min = game.GameUtil.RateConvert(
				(float)param_v0y, 
				0, 1000, 
				V0YMIN_MIN, V0YMAX_MIN);
			player.shootV0y_max = game.GameUtil.RateConvert(
				(float)param_v0y, 
				0, 1000, 
				V0YMIN_MAX, V0YMAX_MAX); 

			// Unlike the others, this source range starts at GPPBAR_DIV, 500, not 0.
			player.headShootUpRadRate = game.GameUtil.RateConvert(
				param_hShootURR, 
				GPPBAR_DIV, PARAM_MAX, 
				HSHOOT_URR_MIN, HSHOOT_URR_MAX);

			player.chargeDamage_body = game.GameUtil.RateConvert(
				param_charge_body, 
				0, PARAM_MAX, 
				CHARGEDAMAGE_BODY_MIN, CHARGEDAMAGE_BODY_MAX);

			player.chargeDamage_sliding = game.GameUtil.RateConvert(
				param_charge_sliding, 
				0, PARAM_MAX, 
				CHARGEDAMAGE_SLIDING_MIN, CHARGEDAMAGE_SLIDING_MAX);

			player.physicalHp_data = game.GameUtil.RateConvert(
				param_physical, 
				0, PARAM_MAX, 
				PHYSICALHP_MIN, PHYSICALHP_MAX);

			player.trapball_data = game.GameUtil.RateConvert(
				(float)param_trap, 
				0, 1000, 
				TRAPBALL_MIN, TRAPBALL_MAX);

			// catch_data lands on 0 to 100, the scale GetCatchProc weights it on.
			player.catch_data = game.GameUtil.RateConvert(
				param_catch, 
				0, PARAM_MAX, 
				0, 100);

			player.keeperJmap_data = game.GameUtil.RateConvert(
				(float)param_keeperJamp, 
				0, 1000, 
				KEEPERJAMP_MIN, KEEPERJAMP_MAX);

			player.slidingRate_data = game.GameUtil.RateConvert(
				param_slidingRate, 
				0, PARAM_MAX, 
				SLIDING_RATE_MIN, SLIDING_RATE_MAX);

			player.jamp_data = game.GameUtil.RateConvert(
				(float)param_jampdis, 
				0, 1000, 
				JAMPDIS_MIN, JAMPDIS_MAX);

			player.jamptop_data = game.GameUtil.RateConvert(
				(float)param_jampdistop, 
				0, 1000, 
				JAMPDISTOP_MIN, JAMPDISTOP_MAX);

			player.shootTrap_data = game.GameUtil.RateConvert(
				param_shootTrap, 
				0, PARAM_MAX, 
				0, PARAM_MAX);
		}

		/// <summary>
		/// eva on a 0 to 100 scale picks a speed between the player's speed_min and speed_max.
		/// </summary>
		public static float GetSpeed(game.Player player, int eva){
			return game.GameUtil.RateConvert(
				(float)eva, 
				0f, 100f, 
				player.speed_min, player.speed_max); 
		}

		public static float GetPassSpeed(game.Player player){
			return player.pass_data;
		}

		public static float GetThroughPassSpeed(game.Player player){
			return player.throuhPass_data;
		}

		public static float GetLongPassSpeed(game.Player player){
			return player.longPass_data;
		}

		/// <summary>
		/// Clearances use 70 percent of the pass speed, for example 20 gives 14.
		/// </summary>
		public static float GetClearSpeed(game.Player player){
			return player.pass_data*7f/10f;
		}

		public static float GetShootSpeed(game.Player player, int eva){
			return game.GameUtil.RateConvert(
				(float)eva, 
				0f, 100f, 
				player.shoot_min, player.shoot_max); 
		}

		public static float GetShootV0y(game.Player player, int eva){
			return game.GameUtil.RateConvert(
				(float)eva, 
				0f, 100f, 
				player.shootV0y_min, player.shootV0y_max); 
		}

		public static int GetHeadShootUpRadRate(game.Player player){
			return player.headShootUpRadRate;
		}

		public static int GetChargeDamage(game.Player player, bool flg_sliding){

			if(flg_sliding){
				return player.chargeDamage_sliding;
			}else{
				return player.chargeDamage_body;
			}
		}

		public static int GetPhysicalHpMax(game.Player player){
			return player.physicalHp_data;
		}

		/// <summary>
		/// Uses the difference between the two players' param_physical values, looked up through
		/// apdat_.pData_ by each Player's pData_id_, with source range 0 to 300 and target range 5
		/// to 40.
		/// </summary>
		public static int GetBallShedRate(game.Player dribbler_player, game.Player charge_player){
			return game.GameUtil.RateConvert(
				apdat_.pData_[dribbler_player.pData_id_].param_physical - apdat_.pData_[charge_player.pData_id_].param_physical, 
				0, AURA_ADD_DOWN_MIN, 
				5, 40 ); 
		}

		/// <summary>
		/// Combines ball-holding time (source 0 to max_ballHaveTime) and remaining physical HP
		/// (source from physicalHp_data down to 0), each onto 0 to 100, weighted 0.3 and 0.7.
		/// </summary>
		public static int GetPlayerBodyPoseEva(game.Player player, int max_ballHaveTime){

			int v1 = game.GameUtil.RateConvert(
				player.ballHaveTime_, 
				0, max_ballHaveTime, 
				0, 100 ); 
			int v2 = game.GameUtil.RateConvert(
				player.physical_hp_, player.physicalHp_data,
				0, 
				0, 100 ); 
			return (int)((
				W_BALLHAVETIME*v1 + W_PHYSICALHP*v2)/(1f));
		}


		public static float GetTrapBallV(game.Player player){
			return player.trapball_data; 
		}

		/// <summary>
		/// Returns 0, 1 or 2: a weighted score of the keeper's catch_data, the ball speed (source
		/// range 45 down to 10, onto 0 to 100) and 100 for a front-facing catch, boosted by aura
		/// and shifted by a random offset.
		/// </summary>
		public static int GetCatchProc(game.Player player, float v_len, bool front){

			int v1 = player.catch_data;

			int v2 = (int)game.GameUtil.RateConvert(
				v_len, 
				45, 10, 
				0, 100); 
			int v3 = 0; 
			if(front){
				v3 = 100;
			}

			int v = (int)((
				W_CATCH*v1 + W_V_LEN*v2 + W_FRONT*v3)/(1f));

			// With the AURA bit set, AURAID_GK multiplies by 1.3; for example a score of 60
			// becomes 78 before the random offset.
			v = (int)AuraUpdate(player, v, AURAID_GK);
			v = v + (game.GameUtil.Random(40))-20;

			// Scores below 40 give 0, from 40 to 69 give 1, and 70 (GPPBAR_RATE) or above give 2.
			if(v < 40){
				return 0; // 弾く
			}else if(v < GPPBAR_RATE){
                return 1; // キャッチ
			}

			return 2; // 読み
		}
		
		public static float GetKeeperJampMax(game.Player player){
			return player.keeperJmap_data;
		}

		public static int GetSlidingRate(game.Player player){
			return player.slidingRate_data;
		}

		public static float GetHeadJampDis(game.Player player){
			return player.jamp_data;
		}
		
		public static float GetHeadJampDisTop(game.Player player){
			return player.jamptop_data;
		}
		
		/// <summary>
		/// Returns the index of the first threshold the value is below; for example 120 gives 2,
		/// and 1000 or more falls through to 6.
		/// </summary>
		public static int GetParamEva(int param){
			for(int i = 0; i < PARAM_EVA.Length; i++){
				if(param < PARAM_EVA[i]){
					return i;
				}
			}
			return (PARAM_EVA.Length-1);
		}
		
		/// <summary>
		/// Levels below 1 need 0 experience, so a level-0 player levels up on any AddExp call;
		/// level 3 needs 18*9+100 = 262.
		/// </summary>
		public static int GetNextLvUpExp(int nowLv){
			
			if(nowLv < 1){
				return 0;
			}

		    return 18*nowLv*nowLv+0*nowLv+100;
		}
		
		/// <summary>
		/// actscore_id must be below ACTSCORE_END, since it indexes both arrays.
		/// </summary>
		public void SetActScore(int actscore_id){
			
			actscoreNum_[actscore_id]++;
			actscoreSum_ += ACTSCORE_SCORE[actscore_id];
		}
		
		/// <summary>
		/// Returns the value unchanged unless the player's AURA bit is set; otherwise multiplies it
		/// by the AURA_RATE entry for the action.
		/// </summary>
		public static float AuraUpdate(game.Player player, float value, int auraActId){

			if(!bririlin.unity.util.BitUtil.Check(player.flag_, game.Player.AURA)) return value;

			return value * AURA_RATE[auraActId];
		}
		
		/// <summary>
		/// Splits the bar in two linear pieces: values 0 to 500 map onto 2 to 70 percent of
		/// BAR_W_MAX and 500 to 1000 onto 70 to 100 percent; with BAR_W_MAX 200 these are 4 to 140
		/// and 140 to 200.
		/// </summary>
		public static int GetPhyParamBarW(int param, int BAR_W_MAX){

			int v = 0; 
			
			if(param < 500){
				v = game.GameUtil.RateConvert(
					param, 
					0, 500, 
					BAR_W_MAX*2/100, BAR_W_MAX*GPPBAR_RATE/100);
			}else{
				v = game.GameUtil.RateConvert(
					param, 
					500, 1000, 
					BAR_W_MAX*GPPBAR_RATE/100, BAR_W_MAX*100/100);
			}

			return v;
		}
		
		/// <summary>
		/// Weighted average of the five values with the position's POSIEVA_RATE row; since each row
		/// has one weight of 1.0, the result is that column's value truncated to int.
		/// </summary>
		public static int GetPositionEva(int positionId, int[] phyParam){

			float a = (
				POSIEVA_RATE[positionId][0]*phyParam[0] +
				POSIEVA_RATE[positionId][1]*phyParam[1] +
				POSIEVA_RATE[positionId][2]*phyParam[2] +
				POSIEVA_RATE[positionId][3]*phyParam[3] +
				POSIEVA_RATE[positionId][4]*phyParam[4] )/(
				POSIEVA_RATE[positionId][0] +
				POSIEVA_RATE[positionId][1] +
				POSIEVA_RATE[positionId][2] +
				POSIEVA_RATE[positionId][3] +
				POSIEVA_RATE[positionId][4] );

			return (int)a;
		}
		
		/// <summary>
		/// A GK whose keeper maximum is under 100 gets rank 9, outside GetParamEva's 0 to 6 range;
		/// otherwise the rank comes from the current, not maximum, values.
		/// </summary>
		public static int GetPositionRank(int positionId, PlayerData p_data){
			if(positionId == 0 && p_data.paramPhysicalMax_[4] < 100){
				return 9;
			}

			int pEva = GetPositionEva(positionId, p_data.paramPhysical_); 

			return GetParamEva(pEva);
		}
		
		/// <summary>
		/// One static buffer is shared and overwritten by every GetMostEvaPosition call.
		/// </summary>
		static int[] eva_position = new int[4];
		public static int GetMostEvaPosition(int[] phyParam){

			for(int i = 0; i < 4; i++){
				eva_position[i] = GetPositionEva(i, phyParam); 
			}

			int eva_max = 0;
			int eva_id = 0;
			// Only a strictly greater value replaces the best, so ties go to the lowest position
			// id and all-zero input gives 0 (GK).
			for(int i = 0; i < 4; i++){
				if(eva_max < eva_position[i]){
					eva_max = eva_position[i];
					eva_id = i;
				}
			}
			return eva_id;
		}

		// 成長システム
		
		public void UpdatePhysicalParam(){

			// For each column, the level part runs from 0 at LV_MIN to 80 percent of the maximum
			// at LV_MAX; training points are added on top.
			int var = 0; 
			for(int i = 0; i < paramPhysical_.Length; i++){
				
				// レベルUPのみで上昇した結果を計算
				paramPhysical_[i] = game.GameUtil.RateConvert(
					lv_, 
					LV_MIN, LV_MAX, 
					0, paramPhysicalMax_[i]*LVUP_RATE/100 );
				
				// 練習の積み上げ分を上限超えで減算して加えた結果を計算
				var = trainingPoint_[i];
				// Training beyond the maximum counts only one twentieth: with maximum 600, level
				// part 480 and 220 training, the excess 100 adds 5 for 605; with 100 training the
				// result is 580.
				int var2 = paramPhysical_[i] + var - paramPhysicalMax_[i];
				if(var2 > 0){
					var2 = var2/20;
					paramPhysical_[i] = paramPhysicalMax_[i]+var2;
				}else{
					paramPhysical_[i] += var;
				}
				
				// Whatever the training, values never exceed PARAM_MAX.
				paramPhysical_[i] = main.AppData.ClampMax( paramPhysical_[i] , PARAM_MAX);
			}
		}
		
		/// <summary>
		/// Same calculation as UpdatePhysicalParam but with trainingAddEva added and results
		/// written to var_out, leaving this object unchanged; trainingPoint_, trainingAddEva and
		/// var_out need at least as many entries as paramPhysicalMax_.
		/// </summary>
		public void SetTrainingAddParam(int[] trainingAddEva, int[] var_out){

			int var = 0; 
			for(int i = 0; i < paramPhysicalMax_.Length; i++){
				
				// レベルUPのみで上昇した結果を計算
				var_out[i] = game.GameUtil.RateConvert(
					lv_, 
					LV_MIN, LV_MAX, 
					0, paramPhysicalMax_[i]*LVUP_RATE/100 ); 

				// 練習の積み上げ分を上限超えで減算して加えた結果を計算
				var = trainingPoint_[i] + trainingAddEva[i];
				int var2 = var_out[i] + var - paramPhysicalMax_[i];
				if(var2 > 0){
					var2 = var2/20;
					var_out[i] = paramPhysicalMax_[i]+var2;
				}else{
					var_out[i] += var;
				}
				
				var_out[i] = main.AppData.ClampMax( var_out[i] , PARAM_MAX);
			}
		}
		
		// パワーなどのレベルによる能力変化
		public void SetLv(int lv){
			// Unlike LvUp, this accepts any level without clamping, then recomputes
			// paramPhysical_.
			lv_ = lv;
			UpdatePhysicalParam();
		}

		public void LvUp(){
			
			// LvUp clamps to LV_MAX, so extra calls at level 30 change nothing.
			if(lv_ == LV_MAX){
				return;
			}
			
			lv_ = main.AppData.ClampMax(lv_+1, LV_MAX);

			UpdatePhysicalParam();
		}

		// 経験値
		public void AddExp(int add_exp, bool addLvUpPopUp){

			// Experience carries over: each level-up subtracts its cost and the loop checks the
			// next level's cost against what remains.
			exp_ += add_exp; 

			int lvup = 0; 
			// Example: level 3, exp_ 0, add 400: 262 is spent for level 4, leaving 138, below
			// level 4's 388, so the loop stops.
			while(true){
				int need_exp = GetNextLvUpExp(lv_); 
				if(exp_ >= need_exp){
					exp_ -= need_exp;
					LvUp();

					if(addLvUpPopUp){
						string tmp = string.Empty; 
						tmp += form.MyFormBase.LT(name_);
						if(Language.English()){
							tmp += " ";
						}
						tmp += form.MyFormBase.LT(name2_);
						tmp += "\t"+lv_; 
						// The popup text is the translated first name, a space only in English,
						// the second name, then a tab and the new level.
						apdat_.AddPopupMessage(form.PopUpDialog.FOOTBALLER_LVUP, tmp);
					}

					if(lv_ == LV_MAX){
						break;
					}
				}else{
					break;
				}
				lvup++;
				// At most 10 level-ups per call; any leftover stays in exp_ for the next AddExp.
				if(lvup >= 10){
					break;
				}
			}
		}
		
		public void StockExp(int addStockExp){
			// Stocked experience changes nothing until UpdateStockExp applies it.
			expStock_ += addStockExp;
		}

		public int UpdateStockExp(){
			int addExp = expStock_;

			// Adds 4 per tAreaLv_ level; for example a stock of 50 at level 3 gives 62, which is
			// also the return value.
			addExp += udat_.tAreaLv_*TAREA_EXP_BONUS; 

			AddExp(addExp, true);
			
			expStock_ = 0;
			return addExp;
		}
		
		// 体力の積み上げ
		public void AddPhysicalParam(int eva, int TID){

			// TID selects one of the five columns; paramPhysical_ is recomputed right away.
			trainingPoint_[TID] += eva; 
			UpdatePhysicalParam();
		}
		
		// 体力の積み上げ
		public void AddPhysicalParam(int[] add_eva){
			// add_eva needs at least as many entries as trainingPoint_, five.
			for(int i = 0; i < trainingPoint_.Length; i++){
				trainingPoint_[i] += add_eva[i];
			}
			UpdatePhysicalParam();
		}

		public int GetSallay(){

			// The debug switch forces the maximum salary.
			if(game.UserData.DEBUG_SALLARY_MAX == 1){
				return salary_[1];
			}

			// Salary moves from salary_[0] at 0 matches toward salary_[1] at 150 matches.
			return (int)game.GameUtil.RateConvert(
				matchNum_, 
				0, 150, 
				salary_[0], salary_[1]);
		}

		public void AddAuraPoint(int add_point, bool isSoccerForm){

			// The increase comes from the user's TRAINING_GAKKO fan parameter, source 0 to 100
			// onto 300 to 600, and is capped at AURA_MAX.
			int add_down = (int)game.GameUtil.RateConvert(
				udat_.fanParam_[game.UserData.TRAINING_GAKKO], 
				0, 100, 
				AURA_ADD_DOWN_MIN, AURA_ADD_DOWN_MAX);
			auraPoint_ = main.AppData.ClampMax( auraPoint_ + add_down, AURA_MAX);

			// The full-gauge event fires only in the soccer form, only for ids of CPU_OFF and
			// above, and only if AppData has not recorded it yet.
			if(auraPoint_ == AURA_MAX){
				if(isSoccerForm && id_ >= CPU_OFF){
					if(!apdat_.CheckAlreadyEvent(MessageData.EVENT_AURAMAX)){
						apdat_.ExecEvent(MessageData.EVENT_AURAMAX, name_);
					}
				}
			}
		}

		public void Update_aura(game.Player player){
			
			// Called once per update; when auraCnt_ is already 0 it does nothing, so the bit is
			// only cleared by the countdown reaching zero.
			if(auraCnt_ > 0){
				auraCnt_--;
				
				if(auraCnt_ == 0){
					// オーラ状態オフ
					player.flag_ = bririlin.unity.util.BitUtil.Off(player.flag_, game.Player.AURA);
				}
			}
		}

		public void Start_aura(game.Player player){
			
			// オーラ状態オン
			player.flag_ = bririlin.unity.util.BitUtil.On(player.flag_, game.Player.AURA);
			
			// Starting aura empties the gauge and runs for AURA_TIME, 160 Update_aura calls.
			auraPoint_ = 0;
			auraCnt_ = AURA_TIME;
		}

		public void AddPopular(int add_popular){
			// Popularity is capped at 100.
			popularP_ = main.AppData.ClampMax( popularP_ + add_popular, 100);
		}

		public static void Employ(int pDataId){
			game.UserData userData = game.UserData.GetInstance();
			main.AppData appData = main.AppData.GetInstance();

			// pDataId indexes apdat_.pData_; the member list is only changed when the player is
			// not already in it, so calling this twice does not add a duplicate.
			PlayerData p_data = appData.pData_[pDataId];

			if(userData.memberPDataist_.IndexOf(p_data) == -1){
				userData.memberPDataist_.AddElement(p_data);
				p_data.new_ = true;
				p_data.onceMember_ = 1; 
			}

			// Only players whose id is at least CPU_OFF and within tradeData_ have a trade record
			// to update.
			int cpu_id = p_data.id_ - CPU_OFF;
			if(cpu_id < 0 || cpu_id >= appData.tradeData_.Length){
				return; 
			}

			TradeData t_data = appData.tradeData_[cpu_id];
			t_data.ChangeState(TradeData.STATE_MINE);
			// The trade state and feelPt_ halving run on every call, even for a player already in
			// the list; integer division turns 75 into 37.
			t_data.feelPt_ = t_data.feelPt_/2; 
		}

		/// <summary>
		/// Does nothing when the player is not in the member list.
		/// </summary>
		public static void Dismissal(int pDataId){
			game.UserData userData = game.UserData.GetInstance();
			main.AppData appData = main.AppData.GetInstance();

			PlayerData p_data = appData.pData_[pDataId];
			int p_position = userData.memberPDataist_.IndexOf(p_data); 
			if(p_position == -1){
				return;
			}
			userData.memberPDataist_.RemoveElementAt(p_position);
			
			int cpu_id = p_data.id_ - CPU_OFF;
			if(cpu_id >= 0 && cpu_id < appData.tradeData_.Length){
				TradeData t_data = appData.tradeData_[cpu_id];
				t_data.ChangeState(TradeData.STATE_CHECK);
			}
			
			// Only removals from the first 11 list slots trigger FormationData.UpdateStamemRole.
			if(p_position < 11){
				FormationData.UpdateStamemRole();
			}
		} 

		/// <summary>
		/// True if any loaded player still has new_ set from Employ.
		/// </summary>
		public static bool IsExistNew(){
			main.AppData appData = main.AppData.GetInstance();
			for( int i = 0 ; i < appData.pData_.Length ; i++ ){
				if( appData.pData_[i].IsNew() == true ) return true;
			}
			return false;
		}
		/// <summary>
		/// Clears new_ on every loaded player, not only members.
		/// </summary>
		public static void RemoveNew(){
			main.AppData appData = main.AppData.GetInstance();
			for( int i = 0 ; i < appData.pData_.Length ; i++ ){
				appData.pData_[i].new_ = false;
			}
		}
		public bool IsNew(){
			if( new_ == true) return true;
			return false;
		}

	}
}
