/*
 * Holds one fan activity definition read from a tab-separated row, its per-save progress (rank,
 * rank points, discovery state, tick counter, new mark), and static helpers that read and change
 * the three fan parameters in UserData.fanParam_. The string constructor runs Init then Load;
 * NewGame resets progress, and Serialize and Deserialize carry only the progress fields. While an
 * activity is STATE_ACTIVE, Update counts calls and, after FANACT_ACTIVE_TIME of them, pushes a
 * result form and falls back to STATE_FOUND. Every constructor reassigns the static apdat_ and
 * udat_ shared by all instances.
 */
namespace data {
	using main;
	using java.util;
	using java.lang;
	using java.io;
	using bririlin.unity.util;
	using game;
	
	public class FanActData : BaseData {
		public static AppData apdat_;
		/// <summary>
		/// Among the static helpers, only GetFanEvaToCommonValue reads this field instead of
		/// fetching the singleton, so that method needs some FanActData to have been constructed
		/// first.
		/// </summary>
		public static UserData udat_;
		
		public string name_;
		public int type_;
		public int icon_;
		public int costType_;
		public int difficult_;
		public string explain_;
		
		public int rank_;
		public int rankPoint_;
		
		public int state_;
		public int stateCnt_;
		
		public bool new_;
		
		public int[] effLimit_ = new int[2];
		public int[][] eff_ = JTool.MakeArray<int[][]>(new int[]{4, 2});
		public int[] cost_ = new int[2];
		public int[] benefit_ = new int[2];
		
		/// <summary>
		/// Only the outer array is allocated here; Load fills each of the RANK_MAX slots from its
		/// own column through EventData.ReadScript.
		/// </summary>
		public int[][][] execsScript_ = new int[RANK_MAX][][];
		
		public const int FLAG_INIT = 1;

		public const int STATE_NOT_FOUND = 0;
		public const int STATE_FOUND = 1;
		public const int STATE_ACTIVE = 2;
		
		public const int RANK_MAX = 6;
		
		public const int FATYPE_TICKET = 0;
		public const int FATYPE_HANDSHAKE = 1;
		public const int FATYPE_SIGN = 2;
		public const int FATYPE_SOCCER = 3;
		public const int FATYPE_COACH = 4;
		public const int FATYPE_TOURS = 5;
		public const int FATYPE_MAINTENANCE = 6;
		
		public const int FAID_FAN	= 0;
		public const int FAID_ASSIST= 1;
		public const int FAID_NAMEVALUE= 2;
		public const int FAID_RANKP = 3;
		public const int FAID_NUM = 3;
		
		public const int FARESULT_SUB_OK = 1;
		public const int FARESULT_SUB_NO = 0;
		
		public const int COSTTYPE_FANSERVICE = 0;
		public const int COSTTYPE_IDEA = 1;
		public const int COSTTYPE_PHYSICAL = 2;
		public const int COSTTYPE_TACTICS = 3;
		public const int COSTTYPE_MONEY = 4;
		
		/// <summary>
		/// Number of Update calls an active activity runs before its result; GetFanAddParamNum also
		/// uses it as a threshold of 200.
		/// </summary>
		public const int FANACT_ACTIVE_TIME = 200;
		
		public static int[] fa_value = new int[4];
		public static int[] fa_add = new int[4];
		public static int[] fa_addRUp = new int[4];
		public static int[] fa_id = new int[4];
		public static int fa_rank = 0;
		public static bool fa_rankUp = false;
		public static int fa_result = 0;
		public static int[] fa_resultSub = new int[4];
		
		public static readonly int[] FARESULT_RATE = new int[]{10, 100, 100};
		
		public static readonly string[] element_name = new string[]{
			"ファン", "応援熱", "知名度", "次のﾗﾝｸまで"};
		
		public static readonly string[] element_name2 = new string[]{
			"ファン", "応援熱", "知名度"};
			
		public FanActData (){
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}
		
		public FanActData (string src){
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
			this.Init();
			this.Load(src);
		}
		
		public void Init() {
			this.rank_ = 0;
			this.rankPoint_ = 0;
			this.state_ = STATE_NOT_FOUND;
			this.stateCnt_ = 0;
			this.new_ = false;
		}
		
		/// <summary>
		/// Columns are read strictly in order: id, name, type, icon, the effLimit_ pair, eff_ row
		/// by row, costType_, the cost_ pair, the benefit_ pair, difficult_, one script per rank
		/// slot, explain_, then flag_. A row with too few columns throws when ary is indexed past
		/// its end.
		/// </summary>
		public void Load(string src){
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");
			
			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.type_ = JInteger.ParseInt(ary[i++]);
			this.icon_ = JInteger.ParseInt(ary[i++]);
			for (int ii = 0; ii < this.effLimit_.Length; ii++) {
				this.effLimit_[ii] = JInteger.ParseInt(ary[i++]);
			}
			
			for (int ii = 0; ii < this.eff_.Length; ii++) {
				for (int jj = 0; jj < this.eff_[ii].Length; jj++) {
					this.eff_[ii][jj] = JInteger.ParseInt(ary[i++]);
				}
			}
			this.costType_ = JInteger.ParseInt(ary[i++]);
			for (int ii = 0; ii < this.cost_.Length; ii++) {
				this.cost_[ii] = JInteger.ParseInt(ary[i++]);
			}
			for (int ii = 0; ii < this.benefit_.Length; ii++) {
				this.benefit_[ii] = JInteger.ParseInt(ary[i++]);
			}
			this.difficult_ = JInteger.ParseInt(ary[i++]);
			
			for (int ii = 0; ii < this.execsScript_.Length; ii++) {
				this.execsScript_[ii] = EventData.ReadScript(ary[i++]);
			}
			
			this.explain_ = ary[i++];
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}
		
		//
		// 新規ゲーム時の追加データ生成
		public void NewGame(){
			this.Init();
			// Activities with FLAG_INIT start found; new_ is cleared again afterwards because
			// ChangeState marks a NOT_FOUND to FOUND change as new.
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				ChangeState(STATE_FOUND);
				this.new_ = false;
			}
		}
		
		public void Serialize(OutputStream os){
			// The write order and the narrowing of rank_ and state_ to short must match
			// Deserialize; definition data is not written and has to come from Load.
			StreamUtil.WriteShort(os, (short)this.rank_);
			StreamUtil.WriteInt(os, this.rankPoint_);
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteInt(os, this.stateCnt_);
			StreamUtil.WriteBoolean(os, this.new_);
			
		}
		
		public void Deserialize(InputStream stream){
			this.rank_ = StreamUtil.ReadShort(stream);
			this.rankPoint_ = StreamUtil.ReadInt(stream);
			this.state_ = StreamUtil.ReadShort(stream);
			this.stateCnt_ = StreamUtil.ReadInt(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
		}
		
		//---
		// ファン活動状態の変更
		//---
		public void ChangeState (int state)
		{
			// Only first discovery, NOT_FOUND to FOUND, sets the new mark; other changes leave
			// new_ alone. Every change restarts stateCnt_ from 0.
			if (this.state_ == STATE_NOT_FOUND && state == STATE_FOUND) {
				this.new_ = true;
			}
			
			this.state_ = state;
			this.stateCnt_ = 0;
		}
		
		public void Update() {
			if (this.state_ != STATE_ACTIVE) return;
			
			// Counting starts from 0 at the switch to active; on reaching 200 a SubForm(41)
			// referencing this activity is pushed and ChangeState zeroes the counter again.
			this.stateCnt_++;
			
			if (this.stateCnt_ >= FANACT_ACTIVE_TIME) {
				form.SubForm frmSub = new form.SubForm(41);
				frmSub.fanActData_ = this;
				
				apdat_.Push(frmSub);
				
				ChangeState(STATE_FOUND);
			}
		}
		
		public static int GetFanDispParam (int eva, int F_ID){
			// Passes the internal bound (10000 for fan and name value, 1000 for assist) and a
			// display bound to GameUtil.RateConvert; GetDispParamToEva passes the same pairs with
			// the roles swapped. Any other id, FAID_RANKP included, gives 0.
			if (F_ID == FAID_FAN) {
					return GameUtil.RateConvert(eva, 0, 10000, 0, 100000, true);
			} else if (F_ID == FAID_ASSIST) {
					return GameUtil.RateConvert(eva, 0, 1000, 0, 100, true);
			} else if (F_ID == FAID_NAMEVALUE) {
					return GameUtil.RateConvert(eva, 0, 10000, 0, 1000, true);
			}
			return 0;
		}
		
		public static int GetDispParamToEva (int dispParam, int F_ID){
			if (F_ID == FAID_FAN) {
					return GameUtil.RateConvert(dispParam, 0, 100000, 0, 10000, true);
			} else if (F_ID == FAID_ASSIST) {
					return GameUtil.RateConvert(dispParam, 0, 100, 0, 1000, true);
			} else if (F_ID == FAID_NAMEVALUE) {
					return GameUtil.RateConvert(dispParam, 0, 1000, 0, 10000, true);
			}
			return 0;
		}
		
		//---
		// ファン活動評価値の加算回数取得
		//---
		
		/// <summary>
		/// 評価値からファン活動で加算される回数を取得する。
		/// </summary>
		/// <param name="eva">元になる評価値</param>
		/// <param name="F_ID">FAIDのID</param>
		/// <returns>加算回数</returns>
		public static int GetFanAddParamNum(int eva, int F_ID){
			
			// Thresholds give 1 to 3 additions: fan 1 up to 60, 2 below 200, else 3; assist 1
			// below 200, 2 below 800, else 3; name value 1 up to 60, 2 below 120, else 3. A fan
			// value of 150 gives 2.
			if (eva == 0) {
				return 0;
			}
			
			if (F_ID == FAID_FAN) {
				if (eva <= 60) {
					return 1;
				} else if (eva < FANACT_ACTIVE_TIME) {
					return 2;
				} else {
					return 3;
				}
			} else if (F_ID == FAID_ASSIST) {
				if (eva < FANACT_ACTIVE_TIME) {
					return 1;
				} else if (eva < 800) {
					return 2;
				} else {
					return 3;
				}
			} else if (F_ID == FAID_NAMEVALUE) {
				if (eva <= 60) {
					return 1;
				} else if (eva < 120) {
					return 2;
				} else {
					return 3;
				}
			}
			return 0;
		}
		
		//---
		// ファン活動評価値取得
		//---
		
		/// <summary>
		/// ファンの評価値を取得する
		/// </summary>
		/// <param name="F_ID">FAIDのID</param>
		/// <returns>評価値</returns>
		public static int GetFanEva(int F_ID){
			
			UserData udat_ = UserData.GetInstance();
			
			if (F_ID == FAID_FAN) {
				return udat_.fanParam_[0];
			} else if (F_ID == FAID_ASSIST) {
				return udat_.fanParam_[1];
			} else if (F_ID == FAID_NAMEVALUE) {
				return udat_.fanParam_[2];
			}
			
			return 0;
		}
		
		/// <summary>
		/// 増加値を制限以下にして返す
		/// </summary>
		/// <param name="F_ID">FAIDのID</param>
		/// <param name="eva">今の評価値</param>
		/// <param name="add_eva">足される評価値</param>
		/// <param name='limit'>制限</param>
		/// <returns>制限以下にした増加値</returns>
		public static int GetAddEvaLimitOver(int F_ID, int eva, int add_eva, int limit){
			
			// The cap is limit percent of the parameter's maximum (10000, or 1000 for assist), by
			// integer division. Fan with limit 50 caps at 5000: eva 4800 plus 500 overshoots by
			// 300, so 200 is returned; eva already at 5200 gives -200, clamped to 0. Other ids
			// return add_eva unchanged.
			int stEva = eva + add_eva;
			int over = 0;
			
			if (F_ID == FAID_FAN) {
				if (stEva > 10000*limit/100){
					over = stEva - 10000*limit/100;
					add_eva = AppData.ClampMin(add_eva - over, 0);
				}
			}else if (F_ID == FAID_ASSIST){
				if (stEva > 1000*limit/100){
					over = stEva - 1000*limit/100;
					add_eva = AppData.ClampMin(add_eva - over, 0);
				}
			}else if (F_ID == FAID_NAMEVALUE){
				if (stEva > 10000*limit/100){
					over = stEva - 10000*limit/100;
					add_eva = AppData.ClampMin(add_eva - over, 0);
				}
			}
			
			return add_eva;
		}
		
		public static int GetFanEvaToCommonValue(int F_ID) {
			if (F_ID == FAID_FAN) {
				// Fan and name value are scaled from 0..10000 and assist from 0..1000, all onto
				// 0..1000.
				return GameUtil.RateConvert(udat_.fanParam_[0], 0, 10000, 0, 1000, true);
			}else if (F_ID == FAID_ASSIST){
				return GameUtil.RateConvert(udat_.fanParam_[1], 0, 1000, 0, 1000, true);
			}else if (F_ID == FAID_NAMEVALUE){
				return GameUtil.RateConvert(udat_.fanParam_[2], 0, 10000, 0, 1000, true);
			}
			return 0;
		}
		
		//---
		// ファン活動結果ファン＆応援熱＆知名度加算
		//---
		
		/// <summary>
		/// ファン、応援熱、知名度に評価値を足す
		/// </summary>
		/// <param name="add_eva">評価値</param>
		/// <param name="F_ID">FAIDのID</param>
		public static void AddFanParam(int add_eva, int F_ID) {
			
			UserData udat_ = UserData.GetInstance();
				
			if (F_ID == FAID_FAN) {
				// Each parameter is capped at its maximum, 10000 or 1000, the same bounds the
				// conversions above use.
				udat_.fanParam_[0] = AppData.ClampMax(udat_.fanParam_[0] + add_eva, 10000);
			}else if (F_ID == FAID_ASSIST){
				udat_.fanParam_[1] = AppData.ClampMax(udat_.fanParam_[1] + add_eva, 1000);
			}else if (F_ID == FAID_NAMEVALUE){
				udat_.fanParam_[2] = AppData.ClampMax(udat_.fanParam_[2] + add_eva, 10000);
			}
		}
		
		//---
		// ランクUPゲージ加算
		//---
		
		/// <summary>
		/// ランクのゲージを上昇させる
		/// </summary>
		/// <param name="add_eva">上げる量</param>
		/// <param name="fa_data">追加するファン活動データ</param>
		public static void AddRankUpParam(int add_eva, FanActData fa_data) {
			fa_data.rankPoint_ += add_eva;
			
			// At most one rank per call: from 0 points, adding 250 leaves rankPoint_ at 150 and
			// raises rank_ once. At RANK_MAX the points keep accumulating.
			if (fa_data.rankPoint_ >= 100 && fa_data.rank_ < FanActData.RANK_MAX) {
				fa_data.rankPoint_ -= 100;
				RankUp(fa_data);
			}
		}
		
		//---
		// ランクUP
		//---
		
		/// <summary>
		/// ランクを上げる
		/// </summary>
		/// <param name="fa_data">ランクを上げるファン活動データ</param>
		public static void RankUp(FanActData fa_data){
			
			if (fa_data.rank_ >= FanActData.RANK_MAX) return;
			
			fa_data.rank_++;
			
		}
		
		//---
		// アシスト値から、スタン報酬に加算するアシスト由来の分を計算する
		//---
		// input  int add_eva アシスト増加値
		// return int 報酬に加算するアシスト値
		//---
		public static int ChangeAssistAddEva(int add_eva) {
			
			UserData udat_ = UserData.GetInstance();
			
			// work is the assist value before this increase. RateConvert gets input bounds
			// -500..500 and output bounds 300 down to 10; work of 500 or more yields 0.
			int work = udat_.fanParam_[FAID_ASSIST] - add_eva;
			int value = GameUtil.RateConvert(work, -500, 500, 300, 10, true);
			if (work >= 500) value = 0;
			
			return value;
		}
		
		public static bool IsExistNew() {
			
			// When this event check is false, no activity counts as new regardless of its new_
			// mark.
			if (!UserData.GetInstance().ChEventFlg(2)) return false;
			
			AppData apdat_ = AppData.GetInstance();
			
			for (int i = 0; i < apdat_.fanActData_.Length; i++) {
				if (apdat_.fanActData_[i].IsNew()) return true;
			}
			return false;
		}
		
		public static void RemoveNew() {
			
			AppData apdat_ = AppData.GetInstance();
			
			for (int i = 0; i < apdat_.fanActData_.Length; i++) {
				apdat_.fanActData_[i].new_ = false;
			}
		}
		
		public bool IsNew() {
			if (this.new_) return true;
			return false;
		}
	}
}
