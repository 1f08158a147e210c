namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using java.util;
	using bririlin.unity.util;

	/// <summary>
	/// One team; row 0 is the user's club. Strength (warPotential_ 0..1000), attack and defence
	/// for simulated league matches, look and home stadium. Per save: the user's names, the
	/// uniforms, stadium and strength as changed in play, and each member's league goals.
	/// </summary>
	public class TeamData : BaseData {
		public string name_;
		public string name2_;
		public int uniform_;
		public int bodyImg_;
		public int keeperImg_;
		public int stadium_;
		public int formation_;
		public int fan_;
		public int warPotential_;
		public int war_offence_;
		public int war_deffence_;
		public int[] memberFaceId_;
		public int[] goalScore_;
		public int[] warP_paramPhysical_ = new int[5];
		/// <summary>uniform, body, keeper, stadium and strength as loaded.</summary>
		int[] init_ = new int[5];

		public TeamData() {
		}

		public TeamData(string src) {
			this.Load(src);
		}

		/// <summary>
		/// id, name, short name, uniform, body, keeper, stadium, formation, fans, strength,
		/// attack, defence, member faces (&amp;, one per member), flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.name2_ = ary[i++];
			for (int ii = 0; ii < 4; ii++) {
				this.init_[ii] = JInteger.ParseInt(ary[i++]);
			}
			this.formation_ = JInteger.ParseInt(ary[i++]);
			this.fan_ = JInteger.ParseInt(ary[i++]);
			this.init_[4] = JInteger.ParseInt(ary[i++]);
			this.war_offence_ = JInteger.ParseInt(ary[i++]);
			this.war_deffence_ = JInteger.ParseInt(ary[i++]);
			string[] faces = StringUtil.Split(ary[i++], "&");
			this.memberFaceId_ = new int[faces.Length];
			for (int ii = 0; ii < faces.Length; ii++) {
				this.memberFaceId_[ii] = JInteger.ParseInt(faces[ii]);
			}
			this.goalScore_ = new int[faces.Length];
			this.flag_ = JInteger.ParseInt(ary[i++]);
			this.NewGame();
		}

		//
		// 新規ゲーム時の追加データ生成 (the names stay: the new-game screen sets row 0's before)
		public void NewGame() {
			this.uniform_ = this.init_[0];
			this.bodyImg_ = this.init_[1];
			this.keeperImg_ = this.init_[2];
			this.stadium_ = this.init_[3];
			this.warPotential_ = this.init_[4];
			for (int i = 0; i < this.goalScore_.Length; i++) {
				this.goalScore_[i] = 0;
			}
			this.SetWarParamPhysical();
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteString(os, this.name_);
			StreamUtil.WriteString(os, this.name2_);
			StreamUtil.WriteShort(os, (short)this.uniform_);
			StreamUtil.WriteShort(os, (short)this.bodyImg_);
			StreamUtil.WriteShort(os, (short)this.keeperImg_);
			StreamUtil.WriteShort(os, (short)this.stadium_);
			StreamUtil.WriteShort(os, (short)this.warPotential_);
			for (int i = 0; i < this.goalScore_.Length; i++) {
				StreamUtil.WriteShort(os, (short)this.goalScore_[i]);
			}
		}

		public void Deserialize(InputStream stream) {
			this.name_ = StreamUtil.ReadString(stream);
			this.name2_ = StreamUtil.ReadString(stream);
			this.uniform_ = StreamUtil.ReadShort(stream);
			this.bodyImg_ = StreamUtil.ReadShort(stream);
			this.keeperImg_ = StreamUtil.ReadShort(stream);
			this.stadium_ = StreamUtil.ReadShort(stream);
			this.warPotential_ = StreamUtil.ReadShort(stream);
			for (int i = 0; i < this.goalScore_.Length; i++) {
				this.goalScore_[i] = StreamUtil.ReadShort(stream);
			}
			this.SetWarParamPhysical();
		}

		/// <summary>
		/// Adds a match evaluation to the strength (0..1000); for the user's club the team rank
		/// follows it.
		/// </summary>
		public void AddTeamEva(int eva) {
			this.warPotential_ = AppData.Clamp(this.warPotential_ + eva, 0, 1000);
			if (this.id_ == 0) {
				UserData udat = UserData.GetInstance();
				udat.teamEvaRank_ = udat.GetRankIndex(this.warPotential_);
			}
		}

		/// <summary>The physical values of a member of this team: each is the strength.</summary>
		public void SetWarParamPhysical() {
			for (int i = 0; i < this.warP_paramPhysical_.Length; i++) {
				this.warP_paramPhysical_[i] = AppData.Clamp(this.warPotential_, 0, PlayerData.PARAM_MAX);
			}
		}

		/// <summary>
		/// Books the goals of a simulated league match to random field members. The user's goals
		/// are the real scorers' (PlayerData.game_goalInLeague_), so nothing is booked for them.
		/// </summary>
		public void SetScore(int goals, bool isUser) {
			if (isUser) return;
			for (int i = 0; i < goals; i++) {
				this.goalScore_[1 + GameUtil.Random(this.goalScore_.Length - 1)]++;
			}
		}

		/// <summary>
		/// The scorers of the league's teams, most goals first: names gets the name, infos the
		/// {goals, team id, pData id (-1 for another club's member)} of each.
		/// </summary>
		public static void SetScoreRanking(LeagueData lg, Vector names, Vector infos) {
			AppData apdat = AppData.GetInstance();
			UserData udat = UserData.GetInstance();
			for (int t = 0; t < lg.matchEnemy_.Length; t++) {
				int tid = lg.matchEnemy_[t];
				if (tid == 0) {
					for (int i = 0; i < udat.memberPDataist_.Size(); i++) {
						PlayerData pd = (PlayerData)udat.memberPDataist_.ElementAt(i);
						AddScoreRanking(names, infos, pd.name_, new int[]{pd.game_goalInLeague_, 0, pd.id_});
					}
				} else {
					TeamData td = apdat.tData_[tid];
					for (int i = 0; i < td.goalScore_.Length; i++) {
						AddScoreRanking(names, infos, td.name2_ + (i + 1) + "番", new int[]{td.goalScore_[i], tid, -1});
					}
				}
			}
		}

		/// <summary>Inserts a scorer after those with as many goals or more; no goals, no entry.</summary>
		static void AddScoreRanking(Vector names, Vector infos, string name, int[] info) {
			if (info[0] <= 0) return;
			int at = 0;
			while (at < infos.Size() && ((int[])infos.ElementAt(at))[0] >= info[0]) {
				at++;
			}
			names.InsertElementAt(name, at);
			infos.InsertElementAt(info, at);
		}
	}
}
