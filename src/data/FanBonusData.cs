/*
 * Defines fan bonuses: each record, read from a tab-separated row, names a trigger (termMode_ with
 * termModeIndex_ or termModeValue_), a message and display parameters, and keeps a serialized
 * found state and achievement day. After a match, ChBonusEvent walks TERA_MODE_LIST in order,
 * picks matching records with GetFanBonusData or GetFanBonusDataList, and passes each to
 * SetBPFData, which appends a display row to the static bonus_f_data1 and marks the record found
 * on its first trigger. Load2 caches the indices of flagged records and runs over
 * AppData.fanBonus_. SetBPFData and GetFanBonusDataList use the static apdat_ and udat_, so a
 * constructor must have run first.
 */
namespace data {
	using game;
	using java.lang;
	using java.util;
	using main;
	using java.io;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	
	public class FanBonusData : BaseData {
		
		public static AppData apdat_;
		public static UserData udat_;
		
		/// <summary>
		/// Sets the order in which ChBonusEvent checks trigger modes and so the order rows reach
		/// bonus_f_data1; the TERM_MODE values themselves are not sequential.
		/// </summary>
		public static readonly int[] TERA_MODE_LIST = new int[]{
			TERM_MODE_WIN,
			TERM_MODE_DRAW,
			TERM_MODE_LOSE,
			TERM_MODE_WIN_CONSECUTIVE,
			TERM_MODE_VICTORY_QUEST_1M,
			TERM_MODE_VICTORY_QUEST_T,
			TERM_MODE_VICTORY_LEAGUE,
			TERM_MODE_SCORERANKING,
			TERM_MODE_SCORE3,
			TERM_MODE_HATTRICK,
			TERM_MODE_GAMEPLAYNUM,
			TERM_MODE_GOAL_CONSECUTIVE,
			TERM_MODE_GOAL_TOTAL,
			TERM_MODE_DEBUT_YOUTH,
			TERM_MODE_DEBUT_TRADE,
			TERM_MODE_SVISOR_WINNUM,
			TERM_MODE_CUSTOMER_TOTAL
		};
		
		public string message_;
		/// <summary>
		/// Indexed by the BPF_ constants: positions 0 to 2 are the fan, assist and name value
		/// gains, 3 is the generic character count, 4 is BPF_HACT; BPF_END equals the length.
		/// </summary>
		public int[] param = new int[5];
		public string info_name_;
		
		public int termMode_;
		public int termModeIndex_;
		public int termModeValue_;
		
		public int dispCharaType_;
		
		/// <summary>
		/// Day of first trigger, indexed by ACHIVE_YEAR, ACHIVE_MONTH and ACHIVE_WEEK; filled once
		/// by SetBPFData.
		/// </summary>
		public int[] achiveDay_= new int[3];
		public int state_;
		
		public const int FLAG_GROUND		= 1;
		public const int FLAG_POPULARUP		= 2;
		public const int FLAG_HISTORY_DISP	= 4;
		
		public const int FLAG_LEAGUE_AMA	= 8;
		public const int FLAG_LEAGUE_REGI	= 16;
		public const int FLAG_LEAGUE_ALL	= 32;
		public const int FLAG_LEAGUE_WORLD	= 64;
		public const int FLAG_LEAGUE_BRIRILIN	= 128;
		public const int FLAG_GOAL_50		= 256;
		public const int FLAG_GOAL_100		= 512;
		
		public const int BPF_UP_FAN			= 0;
		public const int BPF_UP_ASSIST		= 1;
		public const int BPF_UP_NAMEVALUE	= 2;
		public const int BPF_HNUM			= 3;
		public const int BPF_HACT			= 4;
		public const int BPF_END			= 5;
		
		public const int BP_HACT_JAMPGLAD	= 0;
		public const int BP_HACT_SAD		= 1;
		public const int BP_HACT_KICK		= 2;
		
		public const int TERM_MODE_WIN = 0;
		public const int TERM_MODE_DRAW = 13;
		public const int TERM_MODE_LOSE = 1;
		public const int TERM_MODE_WIN_CONSECUTIVE = 2;
		public const int TERM_MODE_VICTORY_QUEST_1M 	= 15;	// 1Mクエスト優勝
		public const int TERM_MODE_VICTORY_QUEST_T 		= 16;	// トーナメント優勝
		public const int TERM_MODE_VICTORY_LEAGUE 		= 3;	// リーグ優勝
		public const int TERM_MODE_SCORERANKING = 14;
		public const int TERM_MODE_SCORE3 = 4;
		public const int TERM_MODE_HATTRICK = 5;
		public const int TERM_MODE_GAMEPLAYNUM = 6;
		public const int TERM_MODE_GOAL_CONSECUTIVE = 7;
		public const int TERM_MODE_GOAL_TOTAL = 8;
		public const int TERM_MODE_DEBUT_YOUTH = 9;
		public const int TERM_MODE_DEBUT_TRADE = 10;
		public const int TERM_MODE_SVISOR_WINNUM = 11;
		public const int TERM_MODE_CUSTOMER_TOTAL = 12;
		
		/// <summary>
		/// Positions of the six elements in each bonus_f_data1 row built by SetBPFData.
		/// </summary>
		public const int BFD_TOPSTR 		= 0;
		public const int BFD_TOPSTRLEN 		= 1;
		public const int BFD_PARAM 			= 2;
		public const int BFD_DISPTYPE 		= 3;
		public const int BFD_CHARAINDEXARY 	= 4;
		public const int BFD_POPULAR		= 5;
		
		public const int DISPCHARATYPE_GENERIC 		= 0;
		public const int DISPCHARATYPE_PLAYER 		= 1;
		public const int DISPCHARATYPE_SVISOR 		= 2;
		
		public const int ADDPOPULAR_GENERIC = 1;
		public const int ADDPOPULAR_PLAYER = 3;
		
		/*journal記録: 種別は常に0(=達成日時)*/
		public const int ACHIVE_YEAR	= 0;
		public const int ACHIVE_MONTH	= 1;
		public const int ACHIVE_WEEK	= 2;
		
		public const int STATE_NOT_FOUND = 0;
		public const int STATE_FOUND	= 1;
		
		/// <summary>
		/// Rows accumulate across calls; nothing in this class removes them.
		/// </summary>
		public static Vector bonus_f_data1 = new Vector();
		
		public FanBonusData (){
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}
		
		public FanBonusData (string src){
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
			this.Init();
			this.Load(src);
		}
		
		public void Init() {
			this.state_ = FanBonusData.STATE_NOT_FOUND;
			this.achiveDay_ = new int[3];
		}
		
		/// <summary>
		/// Column order: id, message, info name, term mode, mode index, mode value, character
		/// display type, five params, flag. A row with too few columns throws when ary is indexed
		/// past its end.
		/// </summary>
		public void Load(string src){
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");
			
			this.id_ = JInteger.ParseInt(ary[i++]);
			this.message_ = ary[i++];
			this.info_name_ = ary[i++];
			this.termMode_ = JInteger.ParseInt(ary[i++]);
			this.termModeIndex_ = JInteger.ParseInt(ary[i++]);
			this.termModeValue_ = JInteger.ParseInt(ary[i++]);
			this.dispCharaType_ = JInteger.ParseInt(ary[i++]);
			
			for (int ii = 0; ii < this.param.Length; ii++) {
				this.param[ii] = JInteger.ParseInt(ary[i++]);
			}
			
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}
		
		public static int FB_LEAGUE_AMA;
		public static int FB_LEAGUE_REGI;
		public static int FB_LEAGUE_ALL;
		public static int FB_LEAGUE_WORLD;
		public static int FB_LEAGUE_BRIRILIN;
		public static int FB_GOAL_50;
		public static int FB_GOAL_100;
		/// <summary>
		/// Each cached index ends as the last record carrying that flag. The else-if chain checks
		/// flags in a fixed order, so a record with several of them is counted only under the
		/// first; an index with no flagged record keeps its earlier value, 0 at start.
		/// </summary>
		public static void Load2(){
			AppData apdat = AppData.GetInstance();
			
			for (int i = 0; i < apdat.fanBonus_.Length; i++) {
				FanBonusData fbdat = apdat.fanBonus_[i];
				
				if (BitUtil.Check(fbdat.flag_, FLAG_LEAGUE_AMA)) {
					FB_LEAGUE_AMA = i;
				} else if (BitUtil.Check(fbdat.flag_, FLAG_LEAGUE_REGI)) {
					FB_LEAGUE_REGI = i;
				} else if (BitUtil.Check(fbdat.flag_, FLAG_LEAGUE_ALL)) {
					FB_LEAGUE_ALL = i;
				} else if (BitUtil.Check(fbdat.flag_, FLAG_LEAGUE_WORLD)) {
					FB_LEAGUE_WORLD = i;
				} else if (BitUtil.Check(fbdat.flag_, FLAG_LEAGUE_BRIRILIN)) {
					FB_LEAGUE_BRIRILIN = i;
				} else if (BitUtil.Check(fbdat.flag_, FLAG_GOAL_50)) {
					FB_GOAL_50 = i;
				} else if (BitUtil.Check(fbdat.flag_, FLAG_GOAL_100)) {
					FB_GOAL_100 = i;
				}
				
			}
			
			if (bririlin.common.cfg.Config.DEBUG_CMD) {
				Log.Info(
					"■FanBonusData.java ch "+
					FB_LEAGUE_AMA+", "+
					FB_LEAGUE_REGI+", "+
					FB_LEAGUE_ALL+", "+
					FB_LEAGUE_WORLD+", "+
					FB_LEAGUE_BRIRILIN
				);
			}
			
			// debug用
			if (bririlin.common.cfg.Config.DEBUG_CMD) {
				FB_GOAL_50 = 41;
				// In debug builds these two are set to fixed indices after the scan, replacing
				// whatever the flags found.
				FB_GOAL_100 = 42;
			}

		}
		
		//
		// 新規ゲーム時の追加データ生成
		public void NewGame(){
			this.state_ = FanBonusData.STATE_NOT_FOUND;
		}
		
		/// <summary>
		/// Writes state_ then the three achiveDay_ entries, each narrowed to short; Deserialize
		/// reads them back in the same order.
		/// </summary>
		public void Serialize(OutputStream os){
			StreamUtil.WriteShort(os, (short)this.state_);
			
			for(int i = 0; i < this.achiveDay_.Length; i++) {
				StreamUtil.WriteShort(os, (short)this.achiveDay_[i]);
			}
		}
		
		public void Deserialize(InputStream stream){
			this.state_ = StreamUtil.ReadShort(stream);
			
			for(int i = 0; i < this.achiveDay_.Length; i++) {
				this.achiveDay_[i] = StreamUtil.ReadShort(stream);
			}
		}
		
		//---
		// ファンボーナスの状態の変更
		//---
		public void ChangeState (int state)
		{
			this.state_ = state;
		}
		
		//---
		// ■BFPダイアログ組み立て
		public static void SetBPFData(FanBonusData fb_data, string topMessage, int[] param) {
			// A charaDataId of -1 matters only for DISPCHARATYPE_PLAYER records, which show that
			// id.
			SetBPFData(fb_data, topMessage, param, -1);
		}
		
		//---
		// ■BFPダイアログ組み立て
		public static void SetBPFData(FanBonusData fb_data, string topMessage, int[] param, int charaDataId) {
			
			int[] charaArray = null;
			
			//キャラクター情報
			if (fb_data.dispCharaType_ == FanBonusData.DISPCHARATYPE_GENERIC) {
				// Generic records show the ids of the first param[BPF_HNUM] team members, so
				// memberPDataist_ must hold at least that many.
				charaArray = new int[fb_data.param[BPF_HNUM]];
				for (int i = 0; i < charaArray.Length; i++) {
					PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
					charaArray[i] = pdat.id_;
				}
			} else if (fb_data.dispCharaType_ == FanBonusData.DISPCHARATYPE_PLAYER) {
				charaArray = new int[1];
				charaArray[0] = charaDataId;
			} else if (fb_data.dispCharaType_ == FanBonusData.DISPCHARATYPE_SVISOR) {
				charaArray = new int[1];
				charaArray[0] = udat_.selectSupervisorId_;
			}
			
			//データ準備
			//ファン,応援熱,知名度
			int[] s_param = new int[param.Length];
			// param is copied so the rate scaling below does not change the record's own
			// parameters.
			for (int i = 0; i < s_param.Length; i++){
				s_param[i] = param[i];
			}
			
			//チケット料金の変動を入力する
			float rate = udat_.GetTicketPriceFanBonusRate(
				apdat_.frmSoccer_.GetEvaCumstomer(true)
			);
			// Only indices 0 to 2 are scaled by the ticket price rate, with a negative assist gain
			// left as is; the cast truncates. With rate 1.5, {100, -20, 33} becomes {150, -20,
			// 49}. Entries 3 and 4 are copied unscaled, and param needs at least three entries.
			for (int i = 0; i <= 2; i++) {
				if (i == 1 && s_param[i] < 0) continue;
				s_param[i] = (int)(s_param[i] * rate);
			}
			
			int popularFlag = 0;
			if (BitUtil.Check(fb_data.flag_, FLAG_POPULARUP)) {
				popularFlag = 1;
			}
			
			//BonusPlusFormでﾃﾞｰﾀ表示を行うための情報を設定
			Font f = new Font();
			// Element positions line up with the BFD_ constants; the stored width adds 20 to the
			// measured text width.
			bonus_f_data1.AddElement(
				new object []{
					topMessage,					//数値上の最上部に表示する名前
					new JInteger(f.StringWidth(topMessage) + 20),		//上記の名前幅
					s_param,									//表示用ファン活動パラメータ
					new JInteger(fb_data.dispCharaType_),//表示するｷｬﾗｸﾀｰの指定(ﾐﾆ画像用)
					charaArray,									//表示するキャラクター
					new JInteger(popularFlag),					//応援熱と知名度を加算する
				}
			);
			
			// Discovery is recorded only once: the first trigger sets STATE_FOUND and copies
			// save_.ints[1..3] into achiveDay_, while later triggers still add a row.
			if (fb_data.state_ == STATE_NOT_FOUND) {
				fb_data.ChangeState(STATE_FOUND);
				
				fb_data.achiveDay_[0] = apdat_.save_.ints[1];
				fb_data.achiveDay_[1] = apdat_.save_.ints[2];
				fb_data.achiveDay_[2] = apdat_.save_.ints[3];
			}
			
		}
		
		/// <summary>
		/// Returns the first record matching both mode and index, or null. ChBonusEvent uses the
		/// result without a null check, so the data must hold a record for every index it requests.
		/// </summary>
		public static FanBonusData GetFanBonusData(int term_mode, int param) {
			AppData apdat_ = AppData.GetInstance();
			for (int i = 0; i < apdat_.fanBonus_.Length; i++) {
				FanBonusData fbdat = apdat_.fanBonus_[i];
				
				if (fbdat.termMode_ == term_mode && fbdat.termModeIndex_ == param) return fbdat;
			}
			
			return null;
		}
		
		/// <summary>
		/// One shared list: each GetFanBonusDataList call clears and refills it, so a returned
		/// Vector is overwritten by the next call. ChBonusEvent finishes with each list before
		/// asking for another.
		/// </summary>
		private static Vector fb_list = new Vector();
		
		
		public static Vector GetFanBonusDataList(int term_mode) {
			
			if (fb_list.Size() > 0) fb_list.RemoveAllElements();
			
			for (int i = 0; i < apdat_.fanBonus_.Length; i++) {
				FanBonusData fbdat = apdat_.fanBonus_[i];
				
				if (fbdat.termMode_ != term_mode) continue;
				
				fb_list.AddElement(fbdat);
			}
			return fb_list;
		}
		
		//---
		// ■ﾎﾞｰﾅｽｲﾍﾞﾝﾄﾁｪｯｸ
		public static void ChBonusEvent() {	
			
			UserData udat_ = UserData.GetInstance();
			AppData appdat_ = AppData.GetInstance();
			
			// score_[0] and teamId_[0] are the user's side, index 1 the opponent.
			TeamData myTData = appdat_.tData_[udat_.gm_.teamId_[0]];//ユーザーのﾁｰﾑﾃﾞｰﾀ
			TeamData rivalTData = appdat_.tData_[udat_.gm_.teamId_[1]];//相手のﾁｰﾑﾃﾞｰﾀ
			FanBonusData fbdat = null;
			
			//--- ファン＆応援熱＆知名度ボーナス判定
			for (int t = 0; t < TERA_MODE_LIST.Length; t++) {
				// Modes with no branch of their own, TERM_MODE_DEBUT_YOUTH among them, reach the
				// final else, match neither inner test and add nothing.
				int modeIdx = TERA_MODE_LIST[t];
				// 通常試合勝利
				if (modeIdx == TERM_MODE_WIN) {
					
					if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
						int myPotential = myTData.warPotential_;
						int rivalPotential = rivalTData.warPotential_;
						// diff is rival potential minus own, so positive means a stronger
						// opponent. A win picks index 0 below 100, 1 below 200, else 2; diff 150
						// picks index 1.
						int diff = rivalPotential - myPotential;
						if (diff < 100) {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 0);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						} else if (diff < 200) {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 1);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						} else {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 2);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						}
					}
				
				// 通常試合引き分け
				} else if (modeIdx == TERM_MODE_DRAW) {
					
					if (udat_.gm_.score_[0] == udat_.gm_.score_[1]) {
						int myPotential = myTData.warPotential_;
						int rivalPotential = rivalTData.warPotential_;
						int diff = rivalPotential - myPotential;
						
						// A draw only counts when the gap exceeds 100 either way: index 0 against
						// a stronger opponent, index 1 against a weaker one; within plus or minus
						// 100 nothing is added.
						if (diff > 100) {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 0);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						} else if (diff < -100) {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 1);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						}
					}
					
				// 通常試合敗退
				} else if (modeIdx == TERM_MODE_LOSE) {
					
					if (udat_.gm_.score_[0] < udat_.gm_.score_[1]) {
						int myPotential = myTData.warPotential_;
						int rivalPotential = rivalTData.warPotential_;
						int diff = rivalPotential - myPotential;
						// A loss picks index 0 down to -100, 1 down to -200, else 2; losing to a
						// side 300 weaker (diff -300) picks index 2.
						if (diff >= -100) {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 0);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						} else if (diff >= -200) {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 1);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						} else {
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 2);
							FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
						}
					}
					
				// 通常試合連続勝利
				} else if (modeIdx == TERM_MODE_WIN_CONSECUTIVE) {
					if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
						Vector fbdatList = FanBonusData.GetFanBonusDataList(modeIdx);
						for (int j = 0; j < fbdatList.Size(); j++) {
							FanBonusData workFbData = (FanBonusData)fbdatList.ElementAt(j);
							
							// The win streak must equal termModeValue_ exactly; break keeps it to
							// one row.
							if (udat_.game_winConsecutive_ == workFbData.termModeValue_) {
								FanBonusData.SetBPFData(workFbData, workFbData.message_, workFbData.param);
								break;
							}
						}
					}
				
				} else if (modeIdx == TERM_MODE_VICTORY_QUEST_1M ||
							modeIdx == TERM_MODE_VICTORY_QUEST_T) {
								
					//かつクエスト勝利成功かつ最後の試合か
					if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
						// Fires only on a win in the final match of the selected quest, where
						// battleQmIndex_ is the last matchEnemy_ index. Since && binds tighter
						// than ||, matchForm_ 2 pairs with the 1M mode and 1 with the T mode, and
						// rank_ 0..6 is the record index.
						if (udat_.GetMatchInfoJoin () == 1) {
							QuestMatchData qdatSel = appdat_.qmData_[udat_.selectQmId_];
							if (udat_.battleQmIndex_ == qdatSel.matchEnemy_.Length - 1) {
								//1mクエストのﾎﾞｰﾅｽ
								if (qdatSel.matchForm_ == 2 && modeIdx == TERM_MODE_VICTORY_QUEST_1M ||
									qdatSel.matchForm_ == 1 && modeIdx == TERM_MODE_VICTORY_QUEST_T) {
									
									if (qdatSel.rank_>= 0 && qdatSel.rank_ <= 6) {
										fbdat = FanBonusData.GetFanBonusData(modeIdx, qdatSel.rank_);
										FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
									}
								}
							}
						}
					}

				// リーグ優勝
				} else if (modeIdx == TERM_MODE_VICTORY_LEAGUE) {
					// リーグ戦が終わって　かつ　勝っていたら
					if (udat_.GetMatchInfoJoin() == 0 && LeagueData.IsVictoryLeague()){
						LeagueData leag = (LeagueData) appdat_.leagueData_[udat_.selectLeagueId_];
						fbdat = FanBonusData.GetFanBonusData(modeIdx, leag.id_);
						FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
					}
				// ｽｺｱﾗﾝｷﾝｸﾞ
				} else if (modeIdx == TERM_MODE_SCORERANKING) {
					// 最後の戦闘だったら
					if (LeagueData.IsLastMatch()) {
						LeagueData leag = (LeagueData)appdat_.leagueData_[udat_.selectLeagueId_];
						Vector rankList = new Vector();
						Vector rankPlayerList = new Vector();

						//リーグﾃﾞｰﾀからゴール数を絡めた順位表を作成
						TeamData.SetScoreRanking(leag, rankList, rankPlayerList);
						// Only the first ranking entry is considered, and only when its rank field
						// rankInfo[1] is 0; rankInfo[2] is the player id whose name fills the
						// message.
						if (rankPlayerList.Size() > 0) {
							int[] rankInfo = (int[])rankPlayerList.ElementAt(0);
							if (rankInfo[1] == 0) {		//順位
								PlayerData pdat = appdat_.pData_[rankInfo[2]];	//選手ID
								fbdat = FanBonusData.GetFanBonusData(modeIdx, 0);
								FanBonusData.SetBPFData(fbdat, StringUtil.Replace(fbdat.message_, pdat.name_), fbdat.param, pdat.id_);
							}
						}
					}
					
				// ｼｭｰﾄ3連続
				} else if (modeIdx == TERM_MODE_SCORE3) {
					
					//両ﾁｰﾑ3ｺﾞｰﾙ以上
					if (udat_.gm_.score_[0] >= 3 && udat_.gm_.score_[1] >= 3) {
						fbdat = FanBonusData.GetFanBonusData(modeIdx, 0);
						FanBonusData.SetBPFData(fbdat, fbdat.message_, fbdat.param);
					}
					
				// ﾊﾝﾄﾘｯｸ
				} else if (modeIdx == TERM_MODE_HATTRICK) {
					
					//得点したｷｬﾗ毎にｺﾞｰﾙ数を集計する
					Vector list = new Vector();
					// Goals are tallied per player as {id, count} pairs: scorers [7, 7, 9, 7] give
					// {7, 3} and {9, 1}. Each player with three or more adds a row, so two
					// hat-tricks give two rows.
					bool isAdd = false;
					for (int i = 0; i < udat_.gm_.scorerListUserTeam.Size(); i++) {
						int pid = ((JInteger)udat_.gm_.scorerListUserTeam.ElementAt(i)).IntValue();
						
						isAdd = false;
						for (int k = 0; k < list.Size(); k++) {
							
							int[] data = (int[])list.ElementAt(k);
							
							//該当idをさがし、ｺﾞｰﾙ数を加算
							if (data[0] == pid) {
								isAdd = true;
								data[1]++;
								break;
							}
						}
						if (isAdd) continue;
						
						//登録ﾘｽﾄになかったら新規登録
						list.AddElement(new int[]{pid, 1});
					}
					
					//3ｺﾞｰﾙ以上でﾎﾞｰﾅｽ加算
					for (int i = 0; i < list.Size(); i++) {
						int[] data = (int[])list.ElementAt(i);
						if (data[1] >= 3) {
							PlayerData pData = appdat_.pData_[data[0]];
							fbdat = FanBonusData.GetFanBonusData(modeIdx, 0);
							FanBonusData.SetBPFData(fbdat, StringUtil.Replace(fbdat.message_, pData.name_), fbdat.param, pData.id_);
						}
					}
					
				// 出場試合数
				} else if (modeIdx == TERM_MODE_GAMEPLAYNUM) {
					Vector fbdatList = FanBonusData.GetFanBonusDataList(modeIdx);
					for (int i = 0; i < fbdatList.Size(); i++) {
						FanBonusData workFbData = (FanBonusData)fbdatList.ElementAt(i);
						// Only the first 11 members are checked, and the match count must equal
						// termModeValue_ exactly; several players can trigger the same record.
						// Name and count are joined by a tab for the replacement.
						for (int j = 0; j < 11; j++) {
							PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(j);
							if (pdat.matchNum_ == workFbData.termModeValue_) {
								string topStr = StringUtil.Replace(workFbData.message_, pdat.name_+"\t"+pdat.matchNum_);
								FanBonusData.SetBPFData(workFbData, topStr, workFbData.param, pdat.id_);
							}
						}
					}
				
				// 試合連続ゴール
				} else if (modeIdx == TERM_MODE_GOAL_CONSECUTIVE) {
					Vector fbdatList = FanBonusData.GetFanBonusDataList(modeIdx);
					
					for (int i = 0; i < fbdatList.Size(); i++) {
						FanBonusData workFbData = (FanBonusData)fbdatList.ElementAt(i);
						for (int j = 0; j < 11; j++) {
							PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(j);
							if (pdat.game_goalConsecutive_ == workFbData.termModeValue_) {
								string topStr = StringUtil.Replace(workFbData.message_, pdat.name_+"\t"+pdat.game_goalConsecutive_);
								FanBonusData.SetBPFData(workFbData, topStr, workFbData.param, pdat.id_);
							}
						}
					}
				
				// 総合ゴール数
				} else if (modeIdx == TERM_MODE_GOAL_TOTAL) {
					Vector fbdatList = FanBonusData.GetFanBonusDataList(modeIdx);
					
					for (int i = 0; i < fbdatList.Size(); i++) {
						FanBonusData workFbData = (FanBonusData)fbdatList.ElementAt(i);
						for (int j = 0; j < udat_.memberPDataist_.Size(); j++) {
							// Fires on crossing the threshold: with termModeValue_ 50, going from
							// 48 before the match to 51 adds a row, and the next match, starting
							// at 51, does not.
							PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(j);
							
							// 試合前の状態で判定
							if (pdat.game_goalTotal_ >= workFbData.termModeValue_ &&
							pdat.pri_game_goalTotal_ < workFbData.termModeValue_) {
								
								string topStr = StringUtil.Replace(workFbData.message_, pdat.name_+"\t"+pdat.game_goalTotal_);
								FanBonusData.SetBPFData(workFbData, topStr, workFbData.param, pdat.id_);
							}
						}
					}
				} else if (modeIdx == TERM_MODE_DEBUT_TRADE) {
					// 未実装
				} else {
					// 全体実装系
					if (modeIdx == TERM_MODE_SVISOR_WINNUM) {
						// Needs a win and an exact match of the supervisor's winTotal_; only the
						// first matching record adds a row.
						if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
							SupervisorData svsData = (SupervisorData)appdat_.svisorData_[udat_.selectSupervisorId_];
							Vector fbdatList = FanBonusData.GetFanBonusDataList(modeIdx);
							for (int j = 0; j < fbdatList.Size(); j++) {
								FanBonusData workFbData = (FanBonusData)fbdatList.ElementAt(j);
								
								if (svsData.winTotal_ == workFbData.termModeValue_) {
									string topStr = StringUtil.Replace(workFbData.message_, svsData.name_+"\t"+svsData.winTotal_);
									FanBonusData.SetBPFData(workFbData, topStr, workFbData.param, svsData.id_);
									break;
								}
							}
						}
					} else if (modeIdx == TERM_MODE_CUSTOMER_TOTAL) {
						Vector fbdatList = FanBonusData.GetFanBonusDataList(modeIdx);
						for (int j = 0; j < fbdatList.Size(); j++) {
							FanBonusData workFbData = (FanBonusData)fbdatList.ElementAt(j);
							// Records already found are skipped, and the first unfound one whose
							// termModeValue_ times 10000 has been reached adds a row and stops the
							// loop: a value of 5 needs 50000 customers. At most one such row is
							// added per call.
							if (workFbData.state_ == FanBonusData.STATE_FOUND) continue;
							
							if (udat_.customer_total_ >= workFbData.termModeValue_ * 10000) {
								FanBonusData.SetBPFData(workFbData, workFbData.message_, workFbData.param);
								break;
							}
						}
					}
				}
			}
		}
	}
}
