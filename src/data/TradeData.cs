namespace data {
	using main;
	using game;
	using java.lang;
	using java.io;
	using bririlin.unity.util;

	/// <summary>
	/// One trade offer. Row i is the player pData_[PlayerData.CPU_OFF + i]. Cost in 万円, fame
	/// gained on signing (display units), and per save: state (0 unknown, 1 offered, 2 signed),
	/// negotiation feeling, new mark.
	/// </summary>
	public class TradeData : BaseData {
		public int playerDataId_;
		public int tradeGroup_;
		public int cost_;
		public int difficult_;
		public int getNameValue_;
		/// <summary>Run on signing, argi: the player's id at argi[0].</summary>
		public int[][] execsScript_;

		public int state_;
		public int feelPt_;
		public bool new_;

		public const int FLAG_INIT = 1;
		public const int STATE_NOT_FOUND = 0;
		public const int STATE_CHECK = 1;
		public const int STATE_MINE = 2;

		public TradeData() {
		}

		public TradeData(string src) {
			this.Load(src);
		}

		/// <summary>id, player id, group, cost, difficulty, fame, script, flag.</summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.playerDataId_ = JInteger.ParseInt(ary[i++]);
			this.tradeGroup_ = JInteger.ParseInt(ary[i++]);
			this.cost_ = JInteger.ParseInt(ary[i++]);
			this.difficult_ = JInteger.ParseInt(ary[i++]);
			this.getNameValue_ = JInteger.ParseInt(ary[i++]);
			this.execsScript_ = EventData.ReadScript(ary[i++]);
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}

		//
		// 新規ゲーム時の追加データ生成
		public void NewGame() {
			this.state_ = STATE_NOT_FOUND;
			this.feelPt_ = 0;
			this.new_ = false;
			if (BitUtil.Check(this.flag_, FLAG_INIT)) {
				this.state_ = STATE_CHECK;
			}
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)this.state_);
			StreamUtil.WriteShort(os, (short)this.feelPt_);
			StreamUtil.WriteBoolean(os, this.new_);
		}

		public void Deserialize(InputStream stream) {
			this.state_ = StreamUtil.ReadShort(stream);
			this.feelPt_ = StreamUtil.ReadShort(stream);
			this.new_ = StreamUtil.ReadBoolean(stream);
		}

		public void ChangeState(int state) {
			if (this.state_ == STATE_NOT_FOUND && state == STATE_CHECK) {
				this.new_ = true;
			}
			this.state_ = state;
		}

		public static bool IsExistNew() {
			if (!UserData.GetInstance().ChEventFlg(16)) return false;
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.tradeData_.Length; i++) {
				if (apdat.tradeData_[i].IsNew()) return true;
			}
			return false;
		}

		public static void RemoveNew() {
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < apdat.tradeData_.Length; i++) {
				apdat.tradeData_[i].new_ = false;
			}
		}

		public bool IsNew() {
			return this.new_;
		}
	}
}
