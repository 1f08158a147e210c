namespace data {
	using main;
	using java.lang;
	using java.io;
	using bririlin.unity.util;

	/// <summary>
	/// One special training: its cost in research points and, per physical value, the points
	/// it gives (eff_[i] = {min, max}, by the trainee's max speed over 200..700). The statics hold
	/// the training screen's state: the trainees of its three slots and the chosen training
	/// (saved by UserData), and the gains of the last training.
	/// </summary>
	public class TrainingData : BaseData {
		public string name_;
		public int icon_;
		public int tMode_;
		public int costType_;
		public int cost_;
		public int[][] eff_ = new int[][]{new int[2], new int[2], new int[2], new int[2], new int[2]};

		public int state_;
		public bool new_;

		public const int FLAG_INIT = 1;

		/// <summary>pData_ id in each slot, -1 empty.</summary>
		public static int[] TRA_PLAYER = new int[3];
		public static int TRA_SELECT_TRA;
		public static int[][] TRA_ADD = new int[][]{new int[5], new int[5], new int[5]};
		public static int[][] TRA_UPPARAM = new int[][]{new int[5], new int[5], new int[5]};
		public static int[][] TRA_UPPARAM_DISP = new int[][]{new int[5], new int[5], new int[5]};
		/// <summary>Cumulative odds of the result kinds, as FanActData's.</summary>
		public static readonly int[] FARESULT_RATE = new int[]{10, 100, 100};
		public static int fa_result = 0;

		public TrainingData() {
		}

		public TrainingData(string src) {
			this.Load(src);
		}

		/// <summary>id, name, icon, animation mode, cost type, cost, effects (10 &amp;: min, max per value), explanation, flag.</summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.icon_ = JInteger.ParseInt(ary[i++]);
			this.tMode_ = JInteger.ParseInt(ary[i++]);
			this.costType_ = JInteger.ParseInt(ary[i++]);
			this.cost_ = JInteger.ParseInt(ary[i++]);
			string[] eff = StringUtil.Split(ary[i++], "&");
			for (int ii = 0; ii < this.eff_.Length; ii++) {
				this.eff_[ii][0] = JInteger.ParseInt(eff[ii * 2]);
				this.eff_[ii][1] = JInteger.ParseInt(eff[ii * 2 + 1]);
			}
			i++;
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}

		/// <summary>Empty slots; the first training is chosen (the screens always show the chosen one).</summary>
		public static void Load2() {
			for (int i = 0; i < TRA_PLAYER.Length; i++) {
				TRA_PLAYER[i] = -1;
			}
			TRA_SELECT_TRA = 0;
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.state_ = 0;
			this.new_ = false;
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteBoolean(os, this.new_);
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
		}

		public void ChangeState(int state) {
			if (this.state_ == 0 && state == 1) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		/// <summary>Arrows shown for an average gain: up to 20 gives 1, below 50 gives 2, else 3.</summary>
		public static int GetTrainingAddParamNum(int eva) {
			if (eva <= 20) {
				return 1;
			} else if (eva < 50) {
				return 2;
			}
			return 3;
		}

		public static bool IsExistNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.trainingData_.Length; i++) {
				if (apdat.trainingData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.trainingData_.Length; i++) {
				apdat.trainingData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
