namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using bririlin.unity.util;

	/// <summary>
	/// One cup (quest match): opponents (tData_ ids; the cup list replaces them with one opponent
	/// drawn from the window of matchLeague_), fees and prizes in 万円, and the per-save
	/// progress (state, new mark, trophy, the opponents drawn).
	/// </summary>
	public class QuestMatchData : BaseData {
		public static AppData apdat_;
		public static UserData udat_;

		public string name_;
		public string explain_;
		public int rank_;
		/// <summary>1 tournament, 2 the "1M" cup (as FanBonusData tells them apart).</summary>
		public int matchForm_;
		public int matchLeague_;
		public int schedule_;
		public int joinCost_;
		public int matchPrize_;
		public int victoryPrize_;
		public int[] matchEnemy_;
		int[] initMatchEnemy_;
		/// <summary>Cup won the first time, and again.</summary>
		public int[][] execsScript_;
		public int[][] execsScript2_;

		public int state_;
		public bool new_;
		public int trophy_;

		public const int FLAG_INIT = 1;

		public QuestMatchData() {
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}

		public QuestMatchData(string src) {
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
			this.Load(src);
		}

		/// <summary>
		/// id, name, rank, form, league window, schedule, join cost, match prize, victory prize,
		/// opponents (&amp;), 2 scripts, explanation, flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.rank_ = JInteger.ParseInt(ary[i++]);
			this.matchForm_ = JInteger.ParseInt(ary[i++]);
			this.matchLeague_ = JInteger.ParseInt(ary[i++]);
			this.schedule_ = JInteger.ParseInt(ary[i++]);
			this.joinCost_ = JInteger.ParseInt(ary[i++]);
			this.matchPrize_ = JInteger.ParseInt(ary[i++]);
			this.victoryPrize_ = JInteger.ParseInt(ary[i++]);
			string[] teams = StringUtil.Split(ary[i++], "&");
			this.initMatchEnemy_ = new int[teams.Length];
			for (int ii = 0; ii < teams.Length; ii++) {
				this.initMatchEnemy_[ii] = JInteger.ParseInt(teams[ii]);
			}
			this.execsScript_ = EventData.ReadScript(ary[i++]);
			this.execsScript2_ = EventData.ReadScript(ary[i++]);
			this.explain_ = ary[i++];
			this.flag_ = JInteger.ParseInt(ary[i++]);
			this.NewGame();
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.state_ = 0;
			this.new_ = false;
			this.trophy_ = 0;
			this.matchEnemy_ = (int[])this.initMatchEnemy_.Clone();
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteBoolean(os, this.new_);
			StreamUtil.WriteShort(os, (short)this.trophy_);
			StreamUtil.WriteShort(os, (short)this.matchEnemy_.Length);
			for (int i = 0; i < this.matchEnemy_.Length; i++) {
				StreamUtil.WriteShort(os, (short)this.matchEnemy_[i]);
			}
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
			this.trophy_ = StreamUtil.ReadShort(stream);
			this.matchEnemy_ = new int[StreamUtil.ReadShort(stream)];
			for (int i = 0; i < this.matchEnemy_.Length; i++) {
				this.matchEnemy_[i] = StreamUtil.ReadShort(stream);
			}
		}

		public void ChangeState(int state) {
			if (this.state_ == 0 && state == 1) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		/// <summary>Keeps the best trophy: 1 took part, 4 won the cup.</summary>
		public void SetGetTrophy(int trophy) {
			if (trophy > this.trophy_) {
				this.trophy_ = trophy;
			}
		}

		/// <summary>Joins cup id from its first match.</summary>
		public static void RegistQuestMatch(int id) {
			udat_.selectQmId_ = id;
			udat_.battleQmIndex_ = 0;
			udat_.matchInfoWeek_ = 0;
			udat_.SetMatchInfoJoin(1);
		}

		/// <summary>
		/// The user has won the last match of the joined cup (battleQmIndex_ counts up only after
		/// the match).
		/// </summary>
		public static bool IsVictoryQuestMatch() {
			if (udat_.GetMatchInfoJoin() != 1 || udat_.selectQmId_ == -1) return false;
			QuestMatchData qm = apdat_.qmData_[udat_.selectQmId_];
			return udat_.battleQmIndex_ == qm.matchEnemy_.Length - 1 && udat_.gm_.score_[0] > udat_.gm_.score_[1];
		}

		public static bool IsExistNew() {
			if (!UserData.GetInstance().ChEventFlg(8)) return false;
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.qmData_.Length; i++) {
				if (apdat.qmData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.qmData_.Length; i++) {
				apdat.qmData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
