namespace data {
	using main;
	using game;
	using form;
	using java.lang;
	using java.io;
	using bririlin.unity.util;

	/// <summary>
	/// One facility: its four club-map chips, build cost, and per level (from the first value of a
	/// pair at level 1 to the second at LV_MAX) the strengthening cost, use price, upkeep, research
	/// points and effect on the fans. The stadium and the two training areas are facilities too, but
	/// strengthening them enlarges the club instead. Per save: state (0 unknown, 1 available,
	/// 2 being strengthened for STRENGTH_TIME updates), level, new mark.
	/// </summary>
	public class TenantData : BaseData {
		public string name_;
		public string explain_;
		public int icon_;
		public int[] img_ = new int[4];
		public int buildCost_;
		public int charm_;
		public int[] strengthCost_ = new int[2];
		public int[] usePrice_ = new int[2];
		public int[] keepCost_ = new int[2];
		public int[][] research_ = new int[][]{new int[2], new int[2], new int[2], new int[2]};
		public int[] efToFan_ = new int[2];

		public int paramStrengthCost_;
		public int paramUsePrice_;
		public int paramKeepCost_;
		public int[] paramResearch_ = new int[4];
		public int paramEfToFan_;

		public int state_;
		public int stateCnt_;
		public int lv_;
		public bool new_;

		public const int FLAG_INIT = 1;
		public const int FLAG_GOODS = 4;
		public const int FLAG_STADIUM = 8;
		public const int FLAG_TRAININGAREA = 16;
		public const int FLAG_TRAININGAREA_SPRED = 32;
		/// <summary>Built on the next free lot of root 0 at a new game.</summary>
		public const int FLAG_INIT_BUILD = 64;

		public const int LV_MAX = 5;
		public const int STRENGTH_TIME = 200;

		public static int TENANT_ID_GOODS;
		public static int TENANT_ID_STADIUM;
		public static int TENANT_ID_TRAININGAREA;
		public static int TENANT_ID_TRAININGAREA_SPRED;

		/// <summary>Root of each of the 15 lots: 1 = used only once the second pitches are open.</summary>
		public static readonly int[] TENANT_ROOT = new int[]{0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1};
		/// <summary>Facility built on each lot at a new game, -1 none (Load2).</summary>
		public static int[] INIT_TENANTID = new int[15];

		public static readonly string[] EFTOFAN_STR = new string[]{"なし", "小", "中", "大"};

		public TenantData() {
		}

		public TenantData(string src) {
			this.Load(src);
		}

		/// <summary>
		/// id, name, icon, chips (4 &amp;), build cost, charm, then pairs (&amp;) of strengthening
		/// cost, use price, upkeep, 4 research points and fan effect, explanation, flag.
		/// </summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.icon_ = JInteger.ParseInt(ary[i++]);
			SupervisorData.ReadInts(ary[i++], this.img_);
			this.buildCost_ = JInteger.ParseInt(ary[i++]);
			this.charm_ = JInteger.ParseInt(ary[i++]);
			SupervisorData.ReadInts(ary[i++], this.strengthCost_);
			SupervisorData.ReadInts(ary[i++], this.usePrice_);
			SupervisorData.ReadInts(ary[i++], this.keepCost_);
			for (int ii = 0; ii < this.research_.Length; ii++) {
				SupervisorData.ReadInts(ary[i++], this.research_[ii]);
			}
			SupervisorData.ReadInts(ary[i++], this.efToFan_);
			this.explain_ = ary[i++];
			this.flag_ = JInteger.ParseInt(ary[i++]);
			this.NewGame();
		}

		/// <summary>Finds the special facilities by flag and the facilities built at a new game.</summary>
		public static void Load2() {
			AppData apdat = AppData.GetInstance();
			int lot = 0;
			for (int i = 0; i < INIT_TENANTID.Length; i++) {
				INIT_TENANTID[i] = -1;
			}
			for (int i = 0; i < apdat.tenantData_.Length; i++) {
				TenantData td = apdat.tenantData_[i];
				if (BitUtil.Check(td.flag_, FLAG_GOODS)) TENANT_ID_GOODS = i;
				if (BitUtil.Check(td.flag_, FLAG_STADIUM)) TENANT_ID_STADIUM = i;
				if (BitUtil.Check(td.flag_, FLAG_TRAININGAREA)) TENANT_ID_TRAININGAREA = i;
				if (BitUtil.Check(td.flag_, FLAG_TRAININGAREA_SPRED)) TENANT_ID_TRAININGAREA_SPRED = i;
				if (BitUtil.Check(td.flag_, FLAG_INIT_BUILD)) INIT_TENANTID[lot++] = i;
			}
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.state_ = 0;
			this.stateCnt_ = 0;
			this.new_ = false;
			this.SetLv(1);
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = 1;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteInt(os, this.stateCnt_);
			StreamUtil.WriteShort(os, (short)this.lv_);
			StreamUtil.WriteBoolean(os, this.new_);
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.stateCnt_ = StreamUtil.ReadInt(stream);
			this.SetLv(StreamUtil.ReadShort(stream));
			this.new_ = StreamUtil.ReadBoolean(stream);
		}

		public void ChangeState(int state) {
			if (this.state_ == 0 && state == 1) {
				this.new_ = true;
			}
			this.state_ = state;
			this.stateCnt_ = 0;
		}

		/// <summary>Sets the level and the values of that level.</summary>
		public void SetLv(int lv) {
			this.lv_ = lv;
			this.paramStrengthCost_ = LvValue(this.strengthCost_, lv);
			this.paramUsePrice_ = LvValue(this.usePrice_, lv);
			this.paramKeepCost_ = LvValue(this.keepCost_, lv);
			for (int i = 0; i < this.paramResearch_.Length; i++) {
				this.paramResearch_[i] = LvValue(this.research_[i], lv);
			}
			this.paramEfToFan_ = LvValue(this.efToFan_, lv);
		}

		static int LvValue(int[] values, int lv) {
			return GameUtil.RateConvert(lv, 1, LV_MAX, values[0], values[1], true);
		}

		public void LvUp() {
			this.SetLv(AppData.ClampMax(this.lv_ + 1, LV_MAX));
		}

		public bool IsMaxLv() {
			UserData udat = UserData.GetInstance();
			if (this.id_ == TENANT_ID_STADIUM) return AppData.GetInstance().tData_[0].stadium_ == 2;
			if (this.id_ == TENANT_ID_TRAININGAREA) return udat.tAreaLv_ >= 2;
			if (this.id_ == TENANT_ID_TRAININGAREA_SPRED) return udat.tAreaRootNum_ >= 2;
			return this.lv_ >= LV_MAX;
		}

		/// <summary>Can be strengthened now: not at its last level and not being strengthened.</summary>
		public bool IsStreangth() {
			return !this.IsMaxLv() && this.state_ != 2;
		}

		public bool IsTAreaOrStadiumTenant() {
			return this.id_ == TENANT_ID_STADIUM || this.id_ == TENANT_ID_TRAININGAREA || this.id_ == TENANT_ID_TRAININGAREA_SPRED;
		}

		/// <summary>
		/// Next level's gains: {use price, upkeep, research points 0..3}, each the next level's
		/// value minus this level's.
		/// </summary>
		public int[] GetLvUpAddParam() {
			int lv = AppData.ClampMax(this.lv_ + 1, LV_MAX);
			int[] add = new int[2 + this.paramResearch_.Length];
			add[0] = LvValue(this.usePrice_, lv) - this.paramUsePrice_;
			add[1] = LvValue(this.keepCost_, lv) - this.paramKeepCost_;
			for (int i = 0; i < this.paramResearch_.Length; i++) {
				add[2 + i] = LvValue(this.research_[i], lv) - this.paramResearch_[i];
			}
			return add;
		}

		/// <summary>Goods sold per customer (万円 per 10000 customers): the use price.</summary>
		public float GetGoodsIncomeRate() {
			return this.paramUsePrice_;
		}

		/// <summary>Starts the strengthening; Update finishes it with the level-up screen.</summary>
		public void StrengthTenant() {
			this.ChangeState(2);
		}

		/// <summary>
		/// Counts a facility being strengthened on; after STRENGTH_TIME updates the level-up
		/// screen shows and the facility is available again (the screen raises the level).
		/// </summary>
		public void Update() {
			if (this.state_ != 2) return;
			this.stateCnt_++;
			if (this.stateCnt_ >= STRENGTH_TIME) {
				SubForm frmSub = new SubForm(SubForm.TYPE_TENANT_LVUP);
				frmSub.tenantDataId_ = this.id_;
				AppData.GetInstance().Push(frmSub);
				this.ChangeState(1);
			}
		}

		/// <summary>
		/// Strengthens the stadium (the club moves to the large stadium 2) or a training area
		/// (better training, or the second pair of pitches), at once, one level up.
		/// </summary>
		public static void ProcStrenSpecialTenant(TenantData td) {
			AppData apdat = AppData.GetInstance();
			UserData udat = UserData.GetInstance();
			if (td.id_ == TENANT_ID_STADIUM) {
				apdat.tData_[0].stadium_ = 2;
			} else if (td.id_ == TENANT_ID_TRAININGAREA) {
				udat.tAreaLv_ = AppData.ClampMax(udat.tAreaLv_ + 1, 2);
			} else if (td.id_ == TENANT_ID_TRAININGAREA_SPRED) {
				udat.tAreaRootNum_ = AppData.ClampMax(udat.tAreaRootNum_ + 1, 2);
				apdat.mapMain_.UpdateTrainingCoatNum();
			}
			td.LvUp();
		}

		/// <summary>Index in EFTOFAN_STR of a fan effect 0..10.</summary>
		public static int GetFanToEf(int v) {
			if (v <= 0) return 0;
			if (v <= 3) return 1;
			if (v <= 6) return 2;
			return 3;
		}

		public static bool IsExistNew() {
			if (!UserData.GetInstance().ChEventFlg(4)) return false;
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.tenantData_.Length; i++) {
				if (apdat.tenantData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.tenantData_.Length; i++) {
				apdat.tenantData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
