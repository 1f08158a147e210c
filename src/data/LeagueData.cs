namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using bririlin.unity.ui;
	using bririlin.unity.util;

	/// <summary>
	/// One league: the teams in it (tData_ ids, always with 0 = the user's team, an even number),
	/// fees and prizes in 万円, the weeks between match days, the scripts run at its end, and
	/// the per-save progress (state, new mark, trophy, last finishing order and rank).
	/// </summary>
	public class LeagueData : BaseData {
		public static UserData udat_;

		public string name_;
		public string name2_;
		public string explain_;
		public int rank_;
		public int schedule_;
		public int joinCost_;
		public int matchPrize_;
		public int victoryPrize_;
		public int[] matchEnemy_;
		/// <summary>Teams in the order they finished last time; League_init starts the table with it.</summary>
		public int[] matchEnemyNext_;
		/// <summary>Won (first win, then again), not won (args: the final rank).</summary>
		public int[][] execsScript_;
		public int[][] execsScript2_;
		public int[][] execsScript3_;

		public int state_;
		public bool new_;
		public int trophy_;
		public int userPriOlder_;

		public const int FLAG_INIT = 1;

		public LeagueData() {
			udat_ = UserData.GetInstance();
		}

		public LeagueData(string src) {
			udat_ = UserData.GetInstance();
			this.Load(src);
		}

		/// <summary>
		/// id, name, short name, rank, schedule, join cost, match prize, victory prize, teams
		/// (&amp;), 3 scripts, explanation, flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.name2_ = ary[i++];
			this.rank_ = JInteger.ParseInt(ary[i++]);
			this.schedule_ = JInteger.ParseInt(ary[i++]);
			this.joinCost_ = JInteger.ParseInt(ary[i++]);
			this.matchPrize_ = JInteger.ParseInt(ary[i++]);
			this.victoryPrize_ = JInteger.ParseInt(ary[i++]);
			string[] teams = StringUtil.Split(ary[i++], "&");
			this.matchEnemy_ = new int[teams.Length];
			for (int ii = 0; ii < teams.Length; ii++) {
				this.matchEnemy_[ii] = JInteger.ParseInt(teams[ii]);
			}
			this.execsScript_ = EventData.ReadScript(ary[i++]);
			this.execsScript2_ = EventData.ReadScript(ary[i++]);
			this.execsScript3_ = EventData.ReadScript(ary[i++]);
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
			this.userPriOlder_ = -1;
			this.matchEnemyNext_ = (int[])this.matchEnemy_.Clone();
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteBoolean(os, this.new_);
			StreamUtil.WriteShort(os, (short)this.trophy_);
			StreamUtil.WriteShort(os, (short)this.userPriOlder_);
			for (int i = 0; i < this.matchEnemyNext_.Length; i++) {
				StreamUtil.WriteShort(os, (short)this.matchEnemyNext_[i]);
			}
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
			this.trophy_ = StreamUtil.ReadShort(stream);
			this.userPriOlder_ = StreamUtil.ReadShort(stream);
			for (int i = 0; i < this.matchEnemyNext_.Length; i++) {
				this.matchEnemyNext_[i] = StreamUtil.ReadShort(stream);
			}
		}

		public void ChangeState(int state) {
			if (this.state_ == 0 && state == 1) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		/// <summary>Keeps the best trophy won: 1 took part, 2..4 third to first.</summary>
		public void SetGetTrophy(int trophy) {
			if (trophy > this.trophy_) {
				this.trophy_ = trophy;
			}
		}

		public void SetLeagueInfoExplain(TextLayout tl) {
			tl.SetSize(194f, 32f);
			tl.SetColor(form.MyFormBase.SC_WINDOW_BLACK);
			tl.SetLineSpace(5);
			tl.SetText(this.explain_);
			tl.Flush();
		}

		/// <summary>Joins league id: the table starts again from the first match day.</summary>
		public static void RegistLeague(int id) {
			udat_.selectLeagueId_ = id;
			udat_.SetMatchInfoJoin(0);
			udat_.League_resetScore();
			udat_.League_init();
		}

		/// <summary>
		/// The match of the last match day of the joined league is being played (league_setu_
		/// counts up only after the match).
		/// </summary>
		public static bool IsLastMatch() {
			return udat_.GetMatchInfoJoin() == 0 && udat_.league_setu_ == udat_.league_teamNum_ - 2;
		}

		public static bool IsVictoryMatch() {
			return IsLastMatch();
		}

		/// <summary>The last match day is played and the user's team is first in the table.</summary>
		public static bool IsVictoryLeague() {
			return IsLastMatch() && udat_.GetLeagueData(0)[7] == 1;
		}

		public static bool IsExistNew() {
			if (!UserData.GetInstance().ChEventFlg(1)) return false;
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.leagueData_.Length; i++) {
				if (apdat.leagueData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.leagueData_.Length; i++) {
				apdat.leagueData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
