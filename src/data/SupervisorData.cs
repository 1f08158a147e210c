namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using bririlin.unity.util;

	/// <summary>
	/// One coach: figure, favourite formation, coaching values, salary and training exp (both from
	/// the first value at level 1 to the second at LV_MAX), and the per-save progress (state,
	/// level, wins and months in charge).
	/// </summary>
	public class SupervisorData : BaseData {
		public string name_;
		public string name2_;
		public string explain_;
		public int headImg_;
		public int bodyImg_;
		public int initLv_;
		public int[] paramPhysical_ = new int[5];
		public int[] paramResearch_ = new int[4];
		public int rankPhysical_;
		public int formation_;
		public int[] salary_ = new int[2];
		public int[] getExp_ = new int[2];

		public int state_;
		public int lv_;
		public int winTotal_;
		public int workMonth_;

		public const int FLAG_INIT = 1;
		public const int LV_MAX = 9;

		public static readonly string[] TRAINING_POLICY_STR = new string[]{
			"ふつう", "きびしく", "のんびり"};

		public SupervisorData() {
		}

		public SupervisorData(string src) {
			this.Load(src);
		}

		/// <summary>
		/// id, name, name2, head, body, level, physical (5 &amp;), research (4 &amp;), rank,
		/// formation, salary (2 &amp;), exp (2 &amp;), explanation, flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.name2_ = ary[i++];
			this.headImg_ = JInteger.ParseInt(ary[i++]);
			this.bodyImg_ = JInteger.ParseInt(ary[i++]);
			this.initLv_ = JInteger.ParseInt(ary[i++]);
			ReadInts(ary[i++], this.paramPhysical_);
			ReadInts(ary[i++], this.paramResearch_);
			this.rankPhysical_ = JInteger.ParseInt(ary[i++]);
			this.formation_ = JInteger.ParseInt(ary[i++]);
			ReadInts(ary[i++], this.salary_);
			ReadInts(ary[i++], this.getExp_);
			this.explain_ = ary[i++];
			this.flag_ = JInteger.ParseInt(ary[i++]);
			this.lv_ = this.initLv_;
		}

		/// <summary>Fills values from an &amp;-separated cell; the cell holds one value per element.</summary>
		public static void ReadInts(string src, int[] values) {
			string[] ary = StringUtil.Split(src, "&");
			for (int i = 0; i < values.Length; i++) {
				values[i] = JInteger.ParseInt(ary[i]);
			}
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.state_ = 0;
			this.lv_ = this.initLv_;
			this.winTotal_ = 0;
			this.workMonth_ = 0;
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteShort(os, (short)this.lv_);
			StreamUtil.WriteInt(os, this.winTotal_);
			StreamUtil.WriteInt(os, this.workMonth_);
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.lv_ = StreamUtil.ReadShort(stream);
			this.winTotal_ = StreamUtil.ReadInt(stream);
			this.workMonth_ = StreamUtil.ReadInt(stream);
		}

		public void ChangeState(int state) {
			this.state_ = state;
		}

		public void SetLv(int lv) {
			this.lv_ = AppData.Clamp(lv, 1, LV_MAX);
		}

		/// <summary>Monthly salary in 万円.</summary>
		public int GetSallay() {
			return GameUtil.RateConvert(this.lv_, 1, LV_MAX, this.salary_[0], this.salary_[1], true);
		}

		/// <summary>Exp stocked by each trainee per training tick.</summary>
		public int GetTrainigGetExp() {
			return GameUtil.RateConvert(this.lv_, 1, LV_MAX, this.getExp_[0], this.getExp_[1], true);
		}

		/// <summary>
		/// After a match: the coach hands a member research points of one kind, drawn by the
		/// coach's research values; the member's score gives the chance, the match evaluation the
		/// amount. bonus_research {-1, 0} is nothing.
		/// </summary>
		public void SetResearchData(int matchEva, PlayerData pd) {
			pd.bonus_research[0] = -1;
			pd.bonus_research[1] = 0;
			if (GameUtil.Random(100) >= pd.actscoreScore_) return;
			int sum = 0;
			for (int i = 0; i < this.paramResearch_.Length; i++) {
				sum += this.paramResearch_[i];
			}
			int r = GameUtil.Random(sum);
			for (int i = 0; i < this.paramResearch_.Length; i++) {
				if (r < this.paramResearch_[i]) {
					pd.bonus_research[0] = i;
					pd.bonus_research[1] = GameUtil.RateConvert(matchEva, 0, 1000, 1, this.paramResearch_[i], true);
					return;
				}
				r -= this.paramResearch_[i];
			}
		}

		/// <summary>
		/// Makes coach id the club's coach. A new contract (isExtend false) starts the months and
		/// wins in charge from 0; with isSetChara the coach figure on the club map takes the
		/// coach's look.
		/// </summary>
		public static void ContractSupervisor(int id, bool isExtend, bool isSetChara) {
			AppData apdat = AppData.GetInstance();
			UserData udat = UserData.GetInstance();
			SupervisorData sd = apdat.svisorData_[id];
			if (!isExtend) {
				sd.workMonth_ = 0;
				sd.winTotal_ = 0;
			}
			udat.selectSupervisorId_ = id;
			if (isSetChara) {
				udat.tp_svisor_.faceImg_ = sd.headImg_;
				udat.tp_svisor_.bodyImg_ = sd.bodyImg_;
				apdat.pData_[0].SetGameData(udat.tp_svisor_);
			}
		}
	}
}
