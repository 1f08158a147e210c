/*
 * Saves and restores the club's running game state and sets it up for a new game, then provides
 * helpers for the display player, collision rectangles and the league fixture schedule. Init must
 * run first: it registers this object with GameManager, fetches the shared singletons and
 * allocates the fixed-size arrays that Serialize and Deserialize walk by length. Deserialize reads
 * fields back in exactly the order Serialize writes them. Deserialize2 is a second pass that
 * rebuilds the rest-player list and lets every area, queued player and ball finish loading.
 * League_init, SetFightCombi and GetNextBattleLeagueIndex share the league_* fields to build
 * round-robin pairings for the selected league.
 */
namespace game {
	using bririlin.unity.m3d4.util3d;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using System;

	using data;
	using main;
	using form;
	using java.io;
    using bririlin.unity.util;
	using java.lang;
	using java.util;

	public partial class UserData {
		//======================================
		//＜そこまでセーブ＞.
		//======================================

		public void Serialize(OutputStream os) {
			// Writes one fixed sequence of shorts, ints, longs and vectors with no version tag or
			// field names, so any change here must be matched in Deserialize in the same place.
			// Values cast to short keep only their low 16 bits.
			StreamUtil.WriteShort(os, (short) this.teamEvaRank_);
			StreamUtil.WriteInt(os, (int) this.ticketPrice_);
			StreamUtil.WriteShort(os, (short) this.selectFormationId_);
			StreamUtil.WriteShort(os, (short) this.selectFormationType_);
			StreamUtil.WriteShort(os, (short) this.selectSupervisorId_);
			StreamUtil.WriteShort(os, (short) this.selectUniform_);
			StreamUtil.WriteShort(os, (short) this.selectLeagueId_);
			StreamUtil.WriteShort(os, (short) this.selectQmId_);
			StreamUtil.WriteShort(os, (short) this.selectTrainingPolicy_);
			StreamUtil.WriteShort(os, (short) this.battleQmIndex_);
			StreamUtil.WriteShort(os, (short) this.matchInfoJoin_);

			//-----------------------------
			//イベント
			StreamUtil.WriteInt(os, this.eventActFlg_);
			//-----------------------------
			//●練習
			int i;
			// TRA_PLAYER and TRA_SELECT_TRA are static fields of TrainingData, so this saves
			// training state that this instance does not own; Deserialize writes it back into the
			// same statics.
			for (i = 0; i < TrainingData.TRA_PLAYER.Length; i++) {
				StreamUtil.WriteShort(os, (short) TrainingData.TRA_PLAYER[i]);
			}
			StreamUtil.WriteShort(os, (short) TrainingData.TRA_SELECT_TRA);

			//-----------------------------
			//●購入研究ポイント
			//シナリオ関係ではもう使われていない
			for (i = 0; i < this.researchPoint_.Length; i++) {
				// researchPoint_ always has 4 entries (allocated in Init), and no count is
				// written, so Deserialize relies on the same length.
				StreamUtil.WriteShort(os, (short)this.researchPoint_[i]);
			}

			//-----------------------------
			//●チーム所属スタッフ
			StreamUtil.WriteShort(os, (short)this.memberPDataist_.Size());
			// Only each member's id_ is stored; Deserialize uses that id as the index into
			// apdat_.pData_.
			int n;
			for(n=0; n < this.memberPDataist_.Size(); n++)
			{
				PlayerData pdat = (PlayerData)this.memberPDataist_.ElementAt(n);
				StreamUtil.WriteShort(os, (short)pdat.id_);
			}
			//-----------------------------
			//●トレーニングでショップの履歴
			int j;
			// tpplay_stock is 5 by 9 from Init, and no dimensions are written, so 45 ints follow.
			for (i=0;i< this.tpplay_stock.Length;i++) {
				for (j=0; j< this.tpplay_stock[i].Length;j++) {
					StreamUtil.WriteInt(os, this.tpplay_stock[i][j]);
				}
			}
			//●トレーニングで1戦闘サッカー全体にいくつかの使用可能なリンクです
			StreamUtil.WriteInt(os, this.tpplay_battleNum);
			//●トレーニングで結果の記録
			StreamUtil.WriteInt(os, this.tpplay_battleRecode.Size());
			int k;
			int[] data;
			// Each record is an int[2], written as two ints after the int count.
			for (k=0; k<this.tpplay_battleRecode.Size(); k++) {
				data = (int[])this.tpplay_battleRecode.ElementAt(k);
				StreamUtil.WriteInt(os, data[(0)]);
				StreamUtil.WriteInt(os, data[(1)]);
			}

			//-----------------------------
			//●週間試合
			StreamUtil.WriteShort(os, (short) this.matchInfoWeek_);

			//-----------------------------
			//●試合フラグ
			StreamUtil.WriteShort(os, (short) this.matchFlgVictory_);

			//-----------------------------
			//●リーグ
			StreamUtil.WriteShort(os, (short) this.league_setu_);
			// Both dimensions of league_data_ go out as shorts before the values; reading the
			// second from row 0 assumes at least one row exists.
			StreamUtil.WriteShort(os, (short) this.league_teamNum_);
			StreamUtil.WriteShort(os, (short) this.league_data_.Length);
			StreamUtil.WriteShort(os, (short) this.league_data_[0].Length);
			for (i = 0; i < this.league_data_.Length; i++) {
				int l;
				for (l = 0; l < this.league_data_[i].Length; l++) {
					StreamUtil.WriteInt(os, this.league_data_[i][l]);
				}
			}
			// league_dispOlder_ has no dimensions of its own in the stream; Deserialize reuses the
			// row count of league_data_ and a fixed width of 3.
			for (i = 0; i < this.league_dispOlder_.Length; i++) {
				int l;
				for (l = 0; l < this.league_dispOlder_[i].Length; l++) {
					StreamUtil.WriteInt(os, this.league_dispOlder_[i][l]);
				}
			}
			for (i = 0; i < this.matchResult_.Length; i++) {
				StreamUtil.WriteInt(os, this.matchResult_[i]);
			}
			StreamUtil.WriteInt(os, (int) this.matchGetGoalTotal_);

			//-----------------------------
			//●バス関係
			StreamUtil.WriteInt(os, this.busState_);
			StreamUtil.WriteVector3D(os, this.busPos_);
			StreamUtil.WriteVector3D(os, this.busV_);
			StreamUtil.WriteVector3D(os, this.busGoalPos_);
			// The waypoint count is a short, followed by one vector per waypoint.
			StreamUtil.WriteShort(os, (short) this.busMovePoint_.Size());
			for (i = 0; i < this.busMovePoint_.Size(); i++) {
				Vector3D tmpVec = (Vector3D)this.busMovePoint_.ElementAt(i);
				StreamUtil.WriteVector3D(os, tmpVec);
			}
			StreamUtil.WriteShort(os, (short) this.busDirect_);
			StreamUtil.WriteInt(os, this.busSDirect[0]);
			StreamUtil.WriteInt(os, this.busSDirect[1]);
			StreamUtil.WriteInt(os, this.busCPos[0]);
			StreamUtil.WriteInt(os, this.busCPos[1]);
			StreamUtil.WriteInt(os, (int) this.busCnt);

			//-----------------------------
			//●会員とファン
			for (i = 0; i < this.fanParam_.Length; i++) {
				StreamUtil.WriteInt(os, this.fanParam_[i]);
			}
			StreamUtil.WriteInt(os, this.game_winConsecutive_);
			StreamUtil.WriteLong(os, this.customer_total_);
			for (i = 0; i < this.customer_month_.Length; i++) {
				StreamUtil.WriteInt(os, this.customer_month_[i]);
			}

			//-----------------------------
			//●監督
			this.tp_svisor_.Serialize(os);

			//-----------------------------
			//●記録
			for (i = 0; i < this.records_.Length; i++) {
				// records_ is 12 by 5 by 2 from Init, so 120 ints follow, two per inner entry.
				for (int l = 0; l < this.records_[i].Length; l++) {
					StreamUtil.WriteInt(os, this.records_[i][l][0]);
					StreamUtil.WriteInt(os, this.records_[i][l][1]);
				}
			}
			StreamUtil.WriteInt(os, this.record_customer.Size());
			for(n=0; n < this.record_customer.Size(); n++)
			{
				JInteger num = (JInteger)this.record_customer.ElementAt(n);
				StreamUtil.WriteInt(os, num.IntValue());
			}

			//-----------------------------
			//●テナント情報
			StreamUtil.WriteShort(os, (short) this.tAreaRootNum_);
			StreamUtil.WriteShort(os, (short) this.tAreaLv_);
			// Writes the two tModeList_ dimensions before its values, using 0 for the width when
			// there are no rows, so Deserialize can size the array first.
			StreamUtil.WriteInt(os, (int) this.tModeList_.Length);
			if (this.tModeList_.Length > 0) {
				StreamUtil.WriteInt(os, (int) this.tModeList_[0].Length);
			} else {
				StreamUtil.WriteInt(os, (int) 0);
			}
			for (i = 0; i < this.tModeList_.Length; i++) {
				for (j = 0; j < this.tModeList_[i].Length; j++) {
					StreamUtil.WriteInt(os, this.tModeList_[i][j]);
				}
			}
			{//●テナント
				StreamUtil.WriteInt(os, (int) this.tAreas_.Length);
				if (this.tModeList_.Length > 0) {
					StreamUtil.WriteInt(os, (int) this.tAreas_[0].Length);
				} else {
					StreamUtil.WriteInt(os, (int) 0);
				}
				// Each TArea writes its own data; the area count and width above let Deserialize
				// rebuild the grid before reading them.
				for (i = 0; i < this.tAreas_.Length; i++) {
					for (j = 0; j < this.tAreas_[i].Length; j++) {
						this.tAreas_[i][j].Serialize(os);
					}
				}
				//●テナントキュー
				StreamUtil.WriteInt(os, (int) this.tPlayers_.Length);
				for (i = 0; i < this.tPlayers_.Length; i++) {
					this.tPlayers_[i].Serialize(os);
				}
			}
			//ボールキュー
			StreamUtil.WriteInt(os, (int) this.tBalls_.Length);
			for (i = 0; i < this.tBalls_.Length; i++) {
				this.tBalls_[i].Serialize(os);
			}


			//-----------------------------
			//●スタッフの順番を保存
			StreamUtil.WriteInt(os, (int) this.pDataIdOlderList_.Length);
			// Written as an int count followed by one int per entry.
			for (i = 0; i < this.pDataIdOlderList_.Length; i++) {
				StreamUtil.WriteInt(os, (int) this.pDataIdOlderList_[i]);
			}

			//●フロアのroot番号
			StreamUtil.WriteInt(os, (int) this.save_tAreaRootNum_);

			//●トレーニング・キーを選手呼び出しウェイト
			StreamUtil.WriteInt(os, (int) this.trainig_appearWait);

			//●フィールド以上プレーヤー
			StreamUtil.WriteInt(os, (int) this.restTPlayers_.Size());
			// Each rest player is saved as trainingId_[0]; Deserialize2 later uses that number as
			// an index into tPlayers_.
			for (int mm = 0; mm < this.restTPlayers_.Size(); mm++)
			{
				TPlayer tp = (TPlayer)this.restTPlayers_.ElementAt(mm);
				StreamUtil.WriteInt(os, (int) tp.trainingId_[0]);
			}
		}

		/// <summary>
		/// Reads fields in the same order Serialize wrote them, so Init must already have allocated
		/// the fixed-length arrays (research points, stock, match results, monthly customers,
		/// records) that are filled in place. Lists and jagged arrays whose sizes are stored in the
		/// stream are recreated.
		/// </summary>
		public void Deserialize(InputStream stream) {
			this.teamEvaRank_ = StreamUtil.ReadShort(stream);
			this.ticketPrice_ = StreamUtil.ReadInt(stream);
			this.selectFormationId_ = StreamUtil.ReadShort(stream);
			this.selectFormationType_ = StreamUtil.ReadShort(stream);
			this.selectSupervisorId_ = StreamUtil.ReadShort(stream);
			this.selectUniform_ = StreamUtil.ReadShort(stream);
			this.selectLeagueId_ = StreamUtil.ReadShort(stream);
			this.selectQmId_ = StreamUtil.ReadShort(stream);
			this.selectTrainingPolicy_ = StreamUtil.ReadShort(stream);
			this.battleQmIndex_ = StreamUtil.ReadShort(stream);
			this.matchInfoJoin_ = StreamUtil.ReadShort(stream);

			//-----------------------------
			//イベント
			this.eventActFlg_ = StreamUtil.ReadInt(stream);

			//-----------------------------
			//●練習
			int i;
			for (i = 0; i < TrainingData.TRA_PLAYER.Length; i++) {
				TrainingData.TRA_PLAYER[i] = (StreamUtil.ReadShort(stream));
			}
			TrainingData.TRA_SELECT_TRA = StreamUtil.ReadShort(stream);

			//-----------------------------
			//●購入研究ポイント
			//シナリオ関係ではもう使われていない
			for (i = 0; i < this.researchPoint_.Length; i++) {
				this.researchPoint_[i] = StreamUtil.ReadShort(stream);
			}

			//-----------------------------
			//●チーム所属スタッフ
			this.memberPDataist_ = new Vector();
			// Each id read here indexes apdat_.pData_ directly, so member data must already be
			// loaded.
			int size = StreamUtil.ReadShort(stream);
			int n;
			for(n=0; n < size; n++)
			{
				PlayerData pdat = this.apdat_.pData_[StreamUtil.ReadShort(stream)];
				this.memberPDataist_.AddElement(pdat);
			}

			//-----------------------------
			//●トレーニングでショップの履歴
			int j;
			for (i=0;i< this.tpplay_stock.Length;i++) {
				for (j=0; j< this.tpplay_stock[i].Length;j++) {
					this.tpplay_stock[i][j] = (int)StreamUtil.ReadInt(stream);
				}
			}
			//●トレーニングで1戦闘サッカー全体にいくつかの使用可能なリンクです
			this.tpplay_battleNum = (int)StreamUtil.ReadInt(stream);
			//●トレーニングで結果の記録
			this.tpplay_battleRecode = new Vector();
			size = (int)StreamUtil.ReadInt(stream);
			int k;
			int[] data;
			for (k=0; k<size; k++) {
				data = new int[2];
				data[(0)] = (int)StreamUtil.ReadInt(stream);
				data[(1)] = (int)StreamUtil.ReadInt(stream);
				this.tpplay_battleRecode.AddElement(data);
			}

			//-----------------------------
			//●リーグ
			this.League_init();
			this.matchInfoWeek_ = (int)StreamUtil.ReadShort(stream);
			this.matchFlgVictory_ = (int)StreamUtil.ReadShort(stream);
			this.league_setu_ = (int)StreamUtil.ReadShort(stream);
			this.league_teamNum_ = (int)StreamUtil.ReadShort(stream);
			int p = (int)StreamUtil.ReadShort(stream);
			int qi = (int)StreamUtil.ReadShort(stream);
			int q;
			// league_data_ is resized to the saved p by qi shape rather than the shape League_init
			// chose.
			this.league_data_ = JTool.MakeArray<int[][]>(new int[]{p, qi});
			for (i = 0; i < this.league_data_.Length; i++) {
				for (q = 0; q < this.league_data_[i].Length; q++) {
					this.league_data_[i][q] = (int)StreamUtil.ReadInt(stream);
				}
			}
			// Uses the same row count p as league_data_ and a width of 3, matching what
			// League_init allocates.
			this.league_dispOlder_ = JTool.MakeArray<int[][]>(new int[]{p, 3});
			for (i = 0; i < this.league_dispOlder_.Length; i++) {
				for (q = 0; q < this.league_dispOlder_[i].Length; q++) {
					this.league_dispOlder_[i][q] = (int)StreamUtil.ReadInt(stream);
				}
			}
			for (i = 0; i < this.matchResult_.Length; i++) {
				this.matchResult_[i] = (int)StreamUtil.ReadInt(stream);
			}
			this.matchGetGoalTotal_ = StreamUtil.ReadInt(stream);

			//-----------------------------
			//●バス関係
			this.busState_ = StreamUtil.ReadInt(stream);
			this.busPos_ = StreamUtil.ReadVector3D(stream);
			this.busV_ = StreamUtil.ReadVector3D(stream);
			this.busGoalPos_ = StreamUtil.ReadVector3D(stream);
			this.busMovePoint_ = new Vector();
			size = (int)StreamUtil.ReadShort(stream);
			for (i = 0; i < size; i++) {
				Vector3D tmpVec = StreamUtil.ReadVector3D(stream);
				this.busMovePoint_.AddElement(tmpVec);
			}
			this.busDirect_ = (int)StreamUtil.ReadShort(stream);
			this.busSDirect[0] = (int)StreamUtil.ReadInt(stream);
			this.busSDirect[1] = (int)StreamUtil.ReadInt(stream);
			this.busCPos[0] = (int)StreamUtil.ReadInt(stream);
			this.busCPos[1] = (int)StreamUtil.ReadInt(stream);
			this.busCnt = (int)StreamUtil.ReadInt(stream);

			//-----------------------------
			//●会員とファン
			this.fanParam_ = new int[3];
			for (i = 0; i < this.fanParam_.Length; i++) {
				this.fanParam_[i] = (int)StreamUtil.ReadInt(stream);
			}
			this.game_winConsecutive_ = StreamUtil.ReadInt(stream);
			this.customer_total_ = StreamUtil.ReadLong(stream);
			for (i = 0; i < this.customer_month_.Length; i++) {
				this.customer_month_[i] = (int)StreamUtil.ReadInt(stream);
			}

			//-----------------------------
			//●監督
			this.tp_svisor_ = new TPlayer(2);
			this.tp_svisor_.Init_training(0, 0);
			this.tp_svisor_.Deserialize(stream);
			this.apdat_.pData_[(0)].SetGameData(this.tp_svisor_);

			//-----------------------------
			//●記録
			for (i = 0; i < this.records_.Length; i++) {
				for (int j2 = 0; j2 < this.records_[i].Length; j2++) {
					this.records_[i][j2][0] = (int)StreamUtil.ReadInt(stream);
					this.records_[i][j2][1] = (int)StreamUtil.ReadInt(stream);
				}
			}
			size = StreamUtil.ReadInt(stream);
			this.record_customer = new Vector();
			for(n=0; n < size; n++)
			{
				int val = StreamUtil.ReadInt(stream);
				this.record_customer.AddElement(new JInteger(val));
			}

			//-----------------------------
			//●テナント情報
			this.tAreaRootNum_ = StreamUtil.ReadShort(stream);
			this.tAreaLv_ = StreamUtil.ReadShort(stream);
			int m = StreamUtil.ReadInt(stream);
			int l = StreamUtil.ReadInt(stream);
			// m and l come from the stream, so tModeList_ takes whatever shape was saved,
			// including 0 rows.
			this.tModeList_ = JTool.MakeArray<int[][]>(new int[]{m, l});
			for (i = 0; i < this.tModeList_.Length; i++) {
				for (int m2 = 0; m2 < this.tModeList_[i].Length; m2++) {
					this.tModeList_[i][m2] = (int)StreamUtil.ReadInt(stream);
				}
			}
			{//●テナント
				int size2 = (int)StreamUtil.ReadInt(stream);
				int size0 = (int)StreamUtil.ReadInt(stream);
				// Areas are created and given their training mode from tModeList_[i][j3] before
				// any area reads its own data, so tModeList_ must cover every row and column of
				// tAreas_.
				this.tAreas_ = JTool.MakeArray<TArea[][]>(new int[]{size2, size0});
				for (i = 0; i < this.tAreas_.Length; i++) {
					for (int j3 = 0; j3 < this.tAreas_[i].Length; j3++) {
						this.tAreas_[i][j3] = new TArea();
						this.tAreas_[i][j3].Init(i, j3);
						this.tAreas_[i][j3].SetTrainingArea(this.tModeList_[i][j3]);
					}
				}
				// All areas are constructed in the loop above before this loop reads their saved
				// data, so area data is read only after the whole grid exists.
				for (i = 0; i < this.tAreas_.Length; i++) {
					for (int j3 = 0; j3 < this.tAreas_[i].Length; j3++) {
						this.tAreas_[i][j3].Deserialize(stream);
					}
				}
				//●テナントキュー
				int size1 = (int)StreamUtil.ReadInt(stream);
				this.tPlayers_ = new TPlayer[size1];
				for (i = 0; i < this.tPlayers_.Length; i++) {
					// Each queued player is constructed with TPlayer(1) and Init_training(0, 0)
					// before reading its own saved data.
					this.tPlayers_[i] = new TPlayer(1);
					this.tPlayers_[i].Init_training(0, 0);
					this.tPlayers_[i].Deserialize(stream);
				}
			}
			//ボールキュー
			size = (int)StreamUtil.ReadInt(stream);
			this.tBalls_ = new TBall[size];
			for (i = 0; i< this.tBalls_.Length; i++) {
				// Each ball gets its array index as its constructor argument, then Init, then its
				// saved data.
				this.tBalls_[i] = new TBall(i);
				this.tBalls_[i].Init();
				this.tBalls_[i].Deserialize(stream);
			}

			//-----------------------------
			//●スタッフの順番を保存
			size = (int)StreamUtil.ReadInt(stream);
			this.pDataIdOlderList_ = new int[size];
			for (i = 0; i < this.pDataIdOlderList_.Length; i++) {
				this.pDataIdOlderList_[i] = (int)StreamUtil.ReadInt(stream);
			}

			//●フロアのroot番号保存
			this.save_tAreaRootNum_ = (int)StreamUtil.ReadInt(stream);

			//●トレーニング・キーを選手呼び出しウェイト
			this.trainig_appearWait = (int)StreamUtil.ReadInt(stream);

			//●フィールド以上プレーヤー
			size = (int)StreamUtil.ReadInt(stream);
			// Only the saved ids are kept here; Deserialize2 turns them into entries of
			// restTPlayers_.
			this.temp_testTPlayersId_ = new int[size];
			for (int mm = 0; mm < this.temp_testTPlayersId_.Length; mm++)
			{
				this.temp_testTPlayersId_[mm] = (int)StreamUtil.ReadInt(stream);
			}

			// Refreshes the tenant map once all tenant areas have been loaded.
			this.apdat_.mapMain_.UpdateTenantMapcip();
		}
		/// <summary>
		/// Must run after Deserialize: it maps each saved id in temp_testTPlayersId_ to
		/// tPlayers_[id], then calls Deserialize2 on every area, queued player and ball. For
		/// example, saved ids {2, 5} put tPlayers_[2] and tPlayers_[5] back into restTPlayers_.
		/// </summary>
		public void Deserialize2() {
			//temp_testTPlayersIdに保存している選手のデータをロードする
			if (this.restTPlayers_.Size() > 0) this.restTPlayers_.RemoveAllElements();
			for (int mm = 0; mm < this.temp_testTPlayersId_.Length; mm++)
			{
				TPlayer tp = this.tPlayers_[this.temp_testTPlayersId_[mm]];
				this.restTPlayers_.AddElement(tp);
			}

			//フロアのDeserialize
			{
				for (int i = 0; i < this.tAreas_.Length; i++) {
					for (int j = 0; j < this.tAreas_[i].Length; j++) {
						this.tAreas_[i][j].Deserialize2();
					}
				}
				//キュープレイヤーのDeserialize
				for (int i = 0; i < this.tPlayers_.Length; i++) {
					this.tPlayers_[i].Deserialize2();
				}
			}
			//ボールのDeserialize
			for (int i = 0; i< this.tBalls_.Length; i++) {
				this.tBalls_[i].Deserialize2();
			}
		}

		//======================================
		//＜リファレンスセット、データ領域確保まで＞
		//======================================


		public void Init() {
			// Sets up shared references and the fixed-size arrays that Serialize and Deserialize
			// rely on, so it must run before either of them and before NewGame. Registering this
			// object in GameManager.udat_ makes it the user data other code reaches through
			// GameManager.
			this.apdat_ = AppData.GetInstance();
			this.canvas_ = Canvas.GetInstance();
			this.formMan_ = FormManager.GetInstance();
			this.gm_ = GameManager.GetInstance();
			GameManager.udat_ = this;

			this.disp_player = new Player(0);

			this.researchPoint_ = new int[4];
			this.eventActFlg_ = 0;
			this.selectFormationId_ = 0;
			this.selectFormationType_ = 0;
			this.tpplay_stock = JTool.MakeArray<int[][]>(new int[]{5, 9});
			this.tpplay_battleNum = 0;
			this.tpplay_battleRecode = new Vector();
			this.matchFlgVictory_ = 0;
			this.matchResult_ = new int[3];
			this.matchGetGoalTotal_ = 0;
			this.game_winConsecutive_ = 0;
			this.customer_total_ = 0;
			this.customer_month_ = new int[12];
			// records_ is 12 by 5 by 2; the save format writes exactly these 120 ints.
			this.records_ = JTool.MakeArray<int[][][]>(new int[]{12, 5, 2});
			this.record_customer = new Vector();
			this.et_cur = new int[7];

			// 15 tenants are created here; NewGame indexes TenantData.TENANT_ROOT and
			// INIT_TENANTID with the same indices, so those tables need at least 15 entries.
			this.tenants_ = new Tenant[15];
			for (int i = 0; i < tenants_.Length; i++) {
				tenants_[i] = new Tenant(i);
			}

			this.busPos_ = new Vector3D();
			this.busV_ = new Vector3D();
			this.busGoalPos_ = new Vector3D();

			this.busMovePoint_ = new Vector();

			new GameUtil();
			// Collision screen positions are worked out once here from COLLISION_DATA through the
			// camera conversion.
			this.SetCollisionPos();

			Training_init();
		}

		//======================================
		//＜ニューゲーム＞
		//======================================

		public void NewGame() {
			// Builds a fresh game from the master data: it employs flagged staff, applies the
			// chosen uniform and league, resets tenants and every data table, moves the game
			// screen on, and creates the supervisor. selectUniform_ and selectSupervisorId_ must
			// already be set by the caller because they are read here, not assigned.
			if(this.memberPDataist_.Size() > 0)
			{
				this.memberPDataist_.RemoveAllElements();
			}
			int size = this.apdat_.pData_.Length;
			//-------------------------------------------
			//所属スタッフ状況の設定
			int i;
			for (i = 0; i < size; i++) {
				PlayerData pdat = this.apdat_.pData_[i];
				// Every player whose flag passes BitUtil.Check with 1 is employed and has new_
				// cleared.
				if ((BitUtil.Check(pdat.flag_, 1) == true)) {
					PlayerData.Employ(pdat.id_);
					pdat.new_ = (false);// NEX
				}
			}

			//-------------------------------------------
			//ゲーム評価
			TeamData data0 = this.apdat_.tData_[(0)];
			data0.AddTeamEva(0);

			//-------------------------------------------
			//チケット代の設定
			this.ticketPrice_ = 1000;

			//-------------------------------------------
			//トレーニングの方針を設定する
			this.selectTrainingPolicy_ = (0);

			//-------------------------------------------
			//ユニフォーム変更(自チームのユニフォーム状況設定(picture))
			this.apdat_.tData_[(0)].bodyImg_ = this.selectUniform_;
			// tData_[0] is the player's own team; UNIFORM_KEEPER maps a uniform number to its
			// keeper image.
			this.apdat_.tData_[(0)].keeperImg_ = UNIFORM_KEEPER[this.selectUniform_];
			this.apdat_.tData_[(0)].uniform_ = this.selectUniform_;

			//-------------------------------------------
			//敵リングのために自チームと同じユニフォームをチーム白地
			for (i = 0; i < this.apdat_.tData_.Length; i++) {
                // Any rival using the same uniform as the player's team is switched to uniform 8,
                // so the two teams look different on the pitch.
                if (i == (0)) continue;//自チームは除外
                TeamData tdat = this.apdat_.tData_[i];
                if ((tdat.uniform_ == this.selectUniform_)) {
                    tdat.bodyImg_ = 8;
                    tdat.keeperImg_ = UNIFORM_KEEPER[8];
                    tdat.uniform_ = 8;
                }
            }

            //-------------------------------------------
			//リーグ設定
			matchInfoJoin_ = (2);

			// Picks the first league whose flag passes BitUtil.Check with 1, or stays at 0 if none
			// does; this must happen before League_init, which reads selectLeagueId_.
			selectLeagueId_ = 0;
			for (i = 0; i < this.apdat_.leagueData_.Length; i++) {
				LeagueData ldat = this.apdat_.leagueData_[i];
				if ((BitUtil.Check(ldat.flag_, 1) == true)) {
					selectLeagueId_ = (i);
					break;
				}
			}

			this.League_init();

			//-------------------------------------------
			//ファンパラメータ	
			this.fanParam_ = new int[3];
			for (i = 0; i < this.fanParam_.Length; i++) {
				this.fanParam_[i] = EVA_INIT[i];
			}

			//-------------------------------------------
			//研究ポイント　 
			for (i = 0; i < this.researchPoint_.Length; i++) {
				// Adds 10 to each of the four research points through AddResearchPoint rather than
				// setting them directly.
				this.AddResearchPoint(i, 10);
			}
			//-------------------------------------------
			//スタジアムフロア
			this.tAreaRootNum_ = 1;
			this.tAreaLv_ = 0;


			//-------------------------------------------
			//試合キュー選択状態を-1に
			selectQmId_ = -1;
			battleQmIndex_ = (0);

			//-------------------------------------------
			//テナントの状態
			for (i = 0; i < this.tenants_.Length; i++) {
				// Each tenant gets its root from TENANT_ROOT; a building is placed and moved to
				// state 1 only where INIT_TENANTID is not -1.
				this.tenants_[i].Init(TenantData.TENANT_ROOT[i]);
				if (TenantData.INIT_TENANTID[i] != -1) {
					this.tenants_[i].BuildTenant(TenantData.INIT_TENANTID[i]);
					this.tenants_[i].ChangeState(1);
				}
			}

			//-------------------------------------------
			//フォーメーション初期設定
			for (i = 0; i < this.apdat_.formationData_.Length; i++) {
				this.apdat_.formationData_[i].NewGame();
			}

			//-------------------------------------------
			//トレード情報初期設定
			for (i = 0; i < this.apdat_.tradeData_.Length; i++) {
				this.apdat_.tradeData_[i].NewGame();
			}

			//-------------------------------------------
			//スポンサーデータ初期化
			for (i = 0; i < this.apdat_.sponsorData_.Length; i++) {
				this.apdat_.sponsorData_[i].NewGame();
			}

			//-------------------------------------------
			//監督データ初期化
			for (i = 0; i < this.apdat_.svisorData_.Length; i++) {
				this.apdat_.svisorData_[i].NewGame();
			}

			//キュー初期化
			for (i = 0; i < this.apdat_.qmData_.Length; i++) {
				this.apdat_.qmData_[i].NewGame();
			}

			//-------------------------------------------
			//トレーニング
			for (i = 0; i < this.apdat_.trainingData_.Length; i++) {
				this.apdat_.trainingData_[i].NewGame();
			}

			//-------------------------------------------
			//会員ファンアクト
			for (i = 0; i < this.apdat_.fanActData_.Length; i++) {
				this.apdat_.fanActData_[i].NewGame();
			}

			//-------------------------------------------
			//ファン交流ボーナス
			for (i = 0; i < this.apdat_.fanBonus_.Length; i++) {
				this.apdat_.fanBonus_[i].NewGame();
			}

			//-------------------------------------------
			//テナントデータ
			for (i = 0; i < this.apdat_.tenantData_.Length; i++) {
				this.apdat_.tenantData_[i].NewGame();
			}

			//-------------------------------------------
			//リーグデータ
			for (i = 0; i < this.apdat_.leagueData_.Length; i++) {
				this.apdat_.leagueData_[i].NewGame();
			}

			//-------------------------------------------
			//開始式のメッセージ
			try {
				// A failure in ReflectContinueGameData is only logged, so setup carries on past
				// it.
				this.ReflectContinueGameData();
			} catch (System.Exception e) {
				Log.Info(e);
			}

			//-------------------------------------------
			//プレイヤーの編成の所属状態 
			FormationData.UpdateStamemRole();

			//-------------------------------------------
			//ゲーム画面へ移行
			this.apdat_.frmGame_.ChangeState(0);

			this.Init_bus();

			this.apdat_.mapMain_.UpdateTenantMapcip();

			//-------------------------------------------
			// 初期カメラセット
			Camera.ConvertGlobalToScreen(MapMain.MOVE_POINT[3], this.base_spos);
			Camera.save_pos.x_ = base_spos[0];//このまま入れるとおかしくなると思われ
			Camera.save_pos.y_ = base_spos[1];
			Camera.save_cursorPos.x_ = base_spos[0];
			Camera.save_cursorPos.y_ = base_spos[1];

			this.apdat_.camera.SetMapMainBasePos();

			//-------------------------------------------
			//監督ポインター設定
			SupervisorData sdat = this.apdat_.svisorData_[this.selectSupervisorId_];
			// The supervisor is built from the selected SupervisorData, placed at map point 8 and
			// given role 3 and its first supervisor command.
			this.tp_svisor_ = new TPlayer(2);
			this.tp_svisor_.Init_training(0, 0);
			this.tp_svisor_.faceImg_ = sdat.headImg_;
			this.tp_svisor_.bodyImg_ = sdat.bodyImg_;
			this.tp_svisor_.tData_id_ = 0;
			this.tp_svisor_.pos_.Set(MapMain.MOVE_POINT[8]);
			this.tp_svisor_.direct_ = (2);
			this.tp_svisor_.role_ = (3);
			this.tp_svisor_.AddCommandSvisorAct();
			//メインスタッフデータには必ずしもプレイヤーすべてを設定しても
			//それぞれ最後メインスタッフデータの情報はpDataId_を通じて参照される項目
			//メインスタッフデータの情報が常に最新である状態を保つためにpDataId_値設定
			//+ Playerをcopyする便利
			this.tp_svisor_.pData_id_ = (0);
			// pData_id_ of 0 ties the supervisor to pData_[0]; SetGameData copies its state there
			// so that entry stays current.
			this.apdat_.pData_[(0)].SetGameData(this.tp_svisor_);
		}

		//======================================
		//多目的
		//======================================		
		public void ProcCommonMethod() {
			//ユーザデータで有効として設定されるメインスタッフデータと
			//そのスタッフがCPUスタッフかどうかを確認してメインデータを渡してください
			int info0CNum = 0;
			// Rebuilds the two CPU staff tables from pData_: players passing the check for 4 go to
			// row 0, otherwise those passing the check for 8 go to row 1, so a player passing both
			// lands only in row 0. Each row must have room for every matching player.
			int info1CNum = 0;
			for (int i = 0; i < this.apdat_.pData_.Length; i++) {
				PlayerData pdat = this.apdat_.pData_[i];
				if ((BitUtil.Check(pdat.flag_, 4) == true)) {
					this.cpuPlayerDatas_[(0)][info0CNum++] = pdat;
				} else if ((BitUtil.Check(pdat.flag_, 8) == true)) {
					this.cpuPlayerDatas_[(1)][info1CNum++] = pdat;
				}
			}
		}

		/// <summary>
		/// Looks up by team index and player index with no range check.
		/// </summary>
		public Player GetPlayer(int teamId, int id) {
			return this.teams_[teamId].players_[id];
		}

		//TPlayerの取得
		public TPlayer GetTPlayer(int id) {
			// id is a direct index into tPlayers_, the same index Deserialize2 uses for rest
			// players.
			return this.tPlayers_[id];
		}

		//--------------------------------------
		public Player GetDispPlayer() {
			// Returns the single Player reused for on-screen previews; each SetDispPlayerData call
			// overwrites it.
			return this.disp_player;
		}

		/// <summary>
		/// Short form that fills in role 3 and team index 0.
		/// </summary>
		public void SetDispPlayerData(int seb, int bodyImg, int faceImg, int frame, int direct) {
			this.SetDispPlayerData(seb, bodyImg, faceImg, frame, direct, 3, 0);
		}

		/// <summary>
		/// Only sets fields on disp_player; nothing is drawn until DrawDispPlayer is called.
		/// </summary>
		public void SetDispPlayerData(int seb, int bodyImg, int faceImg, int frame, int direct, int role, int tData_id) {
			this.disp_player.seb_ = seb;
			this.disp_player.bodyImg_ = bodyImg;
			this.disp_player.faceImg_ = faceImg;
			this.disp_player.frame_ = frame;
			this.disp_player.direct_ = direct;
			this.disp_player.role_ = role;
			this.disp_player.tData_id_ = tData_id;
		}

		/// <summary>
		/// SetDrawParam turns face, body, seb and frame into a draw index that Draw then uses at x,
		/// y.
		/// </summary>
		public void DrawDispPlayer(Graphics g, int x, int y) {
			int ind = this.disp_player.SetDrawParam(this.disp_player.faceImg_, this.disp_player.bodyImg_, this.disp_player.seb_, this.disp_player.frame_);
			this.disp_player.Draw(g, x, y, ind, false);
		}

		/// <summary>
		/// Stores the current time in milliseconds; ChTime2 stores a second stamp the same way.
		/// </summary>
		public void ChTime1() {
			this.chTime1 = JSystem.CurrentTimeMillis();
		}

		public void ChTime2() {
			this.chTime2 = JSystem.CurrentTimeMillis();
		}

		//衝突ポイント
		public void SetCollisionPos() {
			// Each COLLISION_DATA row is a centre x, centre z, width and depth; this builds four
			// world corners at y 0 and their screen positions. For centre (100, 50), width 20 and
			// depth 10 the corners are (90, 55), (110, 55), (110, 45), (90, 45).
			this.COLLISION_GPOS = new Vector3D[COLLISION_DATA.Length][];
			this.COLLISION_SPOS = new int[COLLISION_DATA.Length][][];
			for (int i = 0; i < COLLISION_DATA.Length; i++) {
				this.COLLISION_GPOS[i] = new Vector3D[]{
				new Vector3D(COLLISION_DATA[i][0]-COLLISION_DATA[i][2]/2f, 0f, COLLISION_DATA[i][1]+COLLISION_DATA[i][3]/2f),
				new Vector3D(COLLISION_DATA[i][0]+COLLISION_DATA[i][2]/2f, 0f, COLLISION_DATA[i][1]+COLLISION_DATA[i][3]/2f),
				new Vector3D(COLLISION_DATA[i][0]+COLLISION_DATA[i][2]/2f, 0f, COLLISION_DATA[i][1]-COLLISION_DATA[i][3]/2f),
				new Vector3D(COLLISION_DATA[i][0]-COLLISION_DATA[i][2]/2f, 0f, COLLISION_DATA[i][1]-COLLISION_DATA[i][3]/2f)};

				this.COLLISION_SPOS[i] = JTool.MakeArray<int[][]>(new int[]{4,2});
				for (int j = 0; j < this.COLLISION_SPOS[i].Length; j++) {
					Camera.ConvertGlobalToScreen(this.COLLISION_GPOS[i][j], this.COLLISION_SPOS[i][j]);
				}
			}
		}

		/// <summary>
		/// Fills and returns the shared row temp_collisionData[retIndex] with corner 0's x and z
		/// plus width and depth, truncated to int; with the example above this gives 90, 55, 20,
		/// 10. The same row is reused, so a later call with the same retIndex overwrites it.
		/// </summary>
		public int[] GetCollisionData(int retIndex, int collisionId) {
			this.temp_collisionData[retIndex][(0)] = (int)this.COLLISION_GPOS[collisionId][0].x_;
			this.temp_collisionData[retIndex][(1)] = (int)this.COLLISION_GPOS[collisionId][0].z_;
			this.temp_collisionData[retIndex][(2)] = (int)COLLISION_DATA[collisionId][2];
			this.temp_collisionData[retIndex][(3)] = (int)COLLISION_DATA[collisionId][3];
			return this.temp_collisionData[retIndex];
		}

		//==========================================================
		//＜マッチング対戦＞
		//==========================================================

		public void League_init() {
			// Resets the league for selectLeagueId_: week and round go to 0, the team count comes
			// from matchEnemy_, and there are teamNum/2 pairings per round. In league_data_,
			// column 8 holds each slot's team id and column 7 its starting position (slot + 1).
			LeagueData lgdat = this.apdat_.leagueData_[this.selectLeagueId_];
			this.matchInfoWeek_ = (0);
			this.league_setu_ = (0);
			this.league_teamNum_ = lgdat.matchEnemy_.Length;
			this.league_fightCombi_ = JTool.MakeArray<int[][]>(new int[]{this.league_teamNum_ / 2, 2});
			this.league_fightResult_ = JTool.MakeArray<int[][]>(new int[]{this.league_teamNum_ / 2, 2});
			this.league_data_ = JTool.MakeArray<int[][]>(new int[]{this.league_teamNum_,	9});
			this.league_dispOlder_ = JTool.MakeArray<int[][]>(new int[]{this.league_teamNum_, 3});

			for (int i = 0; i < this.league_dispOlder_.Length; i++) {
				this.league_dispOlder_[i][0] = lgdat.matchEnemyNext_[i];
			}

			for (int i = 0; i < this.league_data_.Length; i++) {
				TeamData tdat = this.apdat_.tData_[lgdat.matchEnemy_[i]];
				this.league_data_[i][8] = lgdat.matchEnemy_[i];
				this.league_data_[i][7] = i + 1;
			}

			SetFightCombi(league_setu_);
		}

		//==========================================================
		//＜対戦カード作成(システムの情報に行う)＞
		//==========================================================
		private void SetFightCombi(int setu) {
			// Round-robin pairing for round setu: pairs start as (i, teamNum-1-i), slot 0 stays
			// fixed, and every other slot moves back by setu, wrapping by teamNum-1 when it
			// reaches 0 or less. With 6 teams, round 1 gives (0,4), (5,3), (1,2). setu is expected
			// to run from 0 to teamNum-2.
			for (int i = 0; i < this.league_fightCombi_.Length; i++) {
				this.league_fightCombi_[i][0] = i;
				this.league_fightCombi_[i][1] = this.league_teamNum_ - 1 - i;
			}
			int num;
			for (int i = 0; i < this.league_fightCombi_.Length; i++) {
				if (i != 0) {
					num = this.league_fightCombi_[i][0] - setu;
					if (num <= 0) num += this.league_teamNum_ - 1;
					this.league_fightCombi_[i][0] = num;
				}
				num = this.league_fightCombi_[i][1] - setu;
				if (num <= 0) num += this.league_teamNum_ - 1;
				this.league_fightCombi_[i][1] = num;
			}
		}

		//戻り値：index
		public int[] GetNextBattleLeagueIndex(int setu) {
			// Returns null once setu reaches teamNum-1 (every round played) or if no pairing
			// contains team id 0, the player's team. Otherwise it returns the shared
			// retNextBattleData: [0] is the opponent's league slot and [1] is 0 when the player's
			// team is on the left of the pair and 1 when it is on the right. The array is reused,
			// so callers must copy it to keep it.
			if (setu == this.league_teamNum_ - 1) return null;	//終了

			LeagueData lgdat = this.apdat_.leagueData_[this.selectLeagueId_];
			this.SetFightCombi(setu);

			//次のチーム（バトルは必ずプレイヤーのチームが含まれる）
			for (int i = 0; i < this.league_fightCombi_.Length; i++) {
				if (lgdat.matchEnemy_[this.league_fightCombi_[i][0]] == 0) {
                    this.retNextBattleData[0] = this.league_fightCombi_[i][1];
                    this.retNextBattleData[1] = 0;
                    return this.retNextBattleData;
				} else if (lgdat.matchEnemy_[this.league_fightCombi_[i][1]] == 0) {
                    this.retNextBattleData[0] = this.league_fightCombi_[i][0];
                    this.retNextBattleData[1] = 1;
					return this.retNextBattleData;
				}
			}
			return null;
		}
	}
}
