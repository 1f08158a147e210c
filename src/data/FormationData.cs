namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using bririlin.unity.util;

	/// <summary>
	/// One formation: eleven places {x, y} on the 9 x 9 edit grid (x 0..8 across, y 0..2 forward,
	/// 3..5 midfield, 6..8 defence); place 0 is the keeper. Places of an editable formation are
	/// moved in place by the edit screen, so they are part of the save.
	/// </summary>
	public class FormationData : BaseData {
		public string name_;
		public string explain_;
		public int[][] formation_;
		int[][] initFormation_;

		public int state_;
		public bool new_;

		public const int FLAG_INIT = 1;

		public FormationData() {
		}

		public FormationData(string src) {
			this.Load(src);
		}

		/// <summary>
		/// id, name, explanation, the places as x&amp;y&amp;x&amp;y..., flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.explain_ = ary[i++];
			string[] pos = StringUtil.Split(ary[i++], "&");
			this.initFormation_ = new int[pos.Length / 2][];
			for (int ii = 0; ii < this.initFormation_.Length; ii++) {
				this.initFormation_[ii] = new int[]{JInteger.ParseInt(pos[ii * 2]), JInteger.ParseInt(pos[ii * 2 + 1])};
			}
			this.flag_ = JInteger.ParseInt(ary[i++]);
			this.NewGame();
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.formation_ = new int[this.initFormation_.Length][];
			for (int i = 0; i < this.formation_.Length; i++) {
				this.formation_[i] = new int[]{this.initFormation_[i][0], this.initFormation_[i][1]};
			}
			this.state_ = 0;
			this.new_ = false;
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteBoolean(os, this.new_);
			for (int i = 0; i < this.formation_.Length; i++) {
				StreamUtil.WriteShort(os, (short)this.formation_[i][0]);
				StreamUtil.WriteShort(os, (short)this.formation_[i][1]);
			}
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
			for (int i = 0; i < this.formation_.Length; i++) {
				this.formation_[i][0] = StreamUtil.ReadShort(stream);
				this.formation_[i][1] = StreamUtil.ReadShort(stream);
			}
		}

		public void ChangeState(int state) {
			if (this.state_ == 0 && state == 1) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		/// <summary>
		/// Gives the first eleven members the role of their place in the selected formation:
		/// place 0 the keeper, then by row FW (0..2), MF (3..5) or DF (6..8). The bench keeps its
		/// own roles.
		/// </summary>
		public static void UpdateStamemRole() {
			AppData apdat = AppData.GetInstance();
			UserData udat = UserData.GetInstance();
			int[][] formation = apdat.formationData_[udat.selectFormationId_].formation_;
			for (int i = 0; i < formation.Length && i < udat.memberPDataist_.Size(); i++) {
				PlayerData pdat = (PlayerData)udat.memberPDataist_.ElementAt(i);
				if (i == 0) {
					pdat.role_ = PlayerData.POSITIONID_GK;
				} else if (formation[i][1] <= 2) {
					pdat.role_ = PlayerData.POSITIONID_FW;
				} else if (formation[i][1] <= 5) {
					pdat.role_ = PlayerData.POSITIONID_MF;
				} else {
					pdat.role_ = PlayerData.POSITIONID_DF;
				}
			}
		}

		public static bool IsExistNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.formationData_.Length; i++) {
				if (apdat.formationData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.formationData_.Length; i++) {
				apdat.formationData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
