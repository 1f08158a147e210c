namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using bririlin.unity.ui;
	using bririlin.unity.util;

	/// <summary>
	/// One sponsor: the negotiation cost in research points, the income per match (万円, from
	/// income_[0] at satisfaction 0 to income_[1] at 100), the fan privilege per match, and the
	/// per-save progress (state 0 unknown, 1 found, 2 contracted; feeling; satisfaction).
	/// </summary>
	public class SponsorData : BaseData {
		public string name_;
		public string explain_;
		public int charaIndex_;
		public int costType_;
		public int cost_;
		public int difficult_;
		public int[] income_ = new int[2];
		public int privilegeType_;
		public int privilegeValue_;
		/// <summary>Run on signing, args: team name, income.</summary>
		public int[][] execsScript_;

		public int state_;
		public bool new_;
		public int feelPt_;
		public int satisfactPoint_;

		public const int FLAG_INIT = 1;

		public SponsorData() {
		}

		public SponsorData(string src) {
			this.Load(src);
		}

		/// <summary>
		/// id, name, chara, cost type, cost, difficulty, income (2 &amp;), privilege type, value,
		/// script, explanation, flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.charaIndex_ = JInteger.ParseInt(ary[i++]);
			this.costType_ = JInteger.ParseInt(ary[i++]);
			this.cost_ = JInteger.ParseInt(ary[i++]);
			this.difficult_ = JInteger.ParseInt(ary[i++]);
			SupervisorData.ReadInts(ary[i++], this.income_);
			this.privilegeType_ = JInteger.ParseInt(ary[i++]);
			this.privilegeValue_ = JInteger.ParseInt(ary[i++]);
			this.execsScript_ = EventData.ReadScript(ary[i++]);
			this.explain_ = ary[i++];
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.state_ = 0;
			this.new_ = false;
			this.feelPt_ = 0;
			this.satisfactPoint_ = 0;
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteBoolean(os, this.new_);
			StreamUtil.WriteShort(os, (short)this.feelPt_);
			StreamUtil.WriteShort(os, (short)this.satisfactPoint_);
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
			this.feelPt_ = StreamUtil.ReadShort(stream);
			this.satisfactPoint_ = StreamUtil.ReadShort(stream);
		}

		public void ChangeState(int state) {
			if (this.state_ == 0 && state == 1) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		public int GetIncome() {
			return GameUtil.RateConvert(this.satisfactPoint_, 0, 100, this.income_[0], this.income_[1], true);
		}

		/// <summary>
		/// After each match, for every contracted sponsor: satisfaction follows the match
		/// evaluation (-10 .. +10 around game_matchEva_ 500), and the privilege is added to the fans.
		/// </summary>
		public static void UpdateSatisFactPoint() {
			AppData apdat = AppData.GetInstance();
			UserData udat = UserData.GetInstance();
			for (int i = 0; i < apdat.sponsorData_.Length; i++) {
				SponsorData sp = apdat.sponsorData_[i];
				if (sp.state_ != 2) continue;
				int add = GameUtil.RateConvert(udat.game_matchEva_, 0, 1000, -10, 10, true);
				sp.satisfactPoint_ = AppData.Clamp(sp.satisfactPoint_ + add, 0, 100);
				FanActData.AddFanParam(sp.privilegeValue_, sp.privilegeType_);
			}
		}

		/// <summary>The portrait of a sponsor or special character (resEvent_ sprite 4, one frame each).</summary>
		public static void Draw_sponsorChara(Graphics g, int charaIndex, int x, int y) {
			AppData apdat = AppData.GetInstance();
			apdat.resEvent_.seb[4].DrawFrame(g, x, y, apdat.resEvent_.img, charaIndex, -1);
		}

		public static bool IsExistNew() {
			if (!UserData.GetInstance().ChEventFlg(32)) return false;
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.sponsorData_.Length; i++) {
				if (apdat.sponsorData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.sponsorData_.Length; i++) {
				apdat.sponsorData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
