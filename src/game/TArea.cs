/*
 * Runs one training area for one participant. SetTrainingArea sizes the court from
 * MapMain.TRAIN_COAT_BLOCK and builds the TGroupArea array for the mode. ChangeState resets the
 * counter, forwards the state to the groups and queues each TPlayer's walk-in commands. Update
 * advances players, balls and groups each tick according to state_, and Draw renders them in group
 * order. SetTrainingArea reads rootId_ and pId_, which Init sets, and Update, Draw, ChangeState
 * and the serializers all walk tGroupAreas_, so SetTrainingArea must run before them.
 * udat_.trainig_appearWait is a counter shared through UserData that staggers when players start
 * moving.
 */
using System;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.lang;

namespace game
{
	public class TArea
	{
		/// <summary>
		/// Area states. ChangeState forwards most of them to every TGroupArea, and Update acts only
		/// on GATHER, MAIN and TRAINING_CHANGE.
		/// </summary>
		public const int STATE_NEW_STANDBY = 10;
		public const int STATE_NEW_GATHER = 11;
		public const int STATE_NEW_MAIN = 12;
		public const int STATE_NEW_TRAINING_STOP = 13;
		public const int STATE_NEW_TRAINING_CHANGE = 14;
		// Training modes (tMode_), as GetAreaMaxNum and GetAreaBallNum count them; 5 is the rest area.
		public const int MODE_NORMAL = 0;
		public const int MODE_PASS = 1;
		public const int MODE_DOLIBBLE_ON_WAN = 2;
		public const int MODE_CORNER_SHOOT = 3;
		public const int MODE_DOLIBBLE_OFF_WAN = 4;

		//---------------------------------.
		// クラス内データー
		public main.AppData apdat_;
		/// <summary>
		/// Shared UserData singleton. It supplies the collision rectangle and the
		/// trainig_appearWait counter, which this class both reads and advances.
		/// </summary>
		public UserData udat_;
		public int rootId_;		// ゲストルートＩＤ
		public int pId_;		// プレイヤーＩＤ 0 => プレイヤー、1 => 対戦相手、2 => テナント、3 => ゲスト
		// トレーニング情報データー
		public int tMode_;		// トレーニングモード　
		/// <summary>
		/// トレーニング対象エリア情報
		/// </summary>
		public Vector3D centerPos_;	// 真ん中のポジション
		/// <summary>
		/// Court size in world units, set by SetTrainingArea. Mode 4 adds 100 to both width and
		/// height.
		/// </summary>
		public float coatW_;	// 横幅
		public float coatH_;	// 立幅
		/// <summary>
		/// One entry per action group, rebuilt by SetTrainingArea. Modes 0 to 5 give lengths 3, 3,
		/// 2, 1, 1 and 1.
		/// </summary>
		public TGroupArea[] tGroupAreas_;	// トレーニング行動グループ
		public int state_;		// モードの状態
		/// <summary>
		/// Ticks since the last ChangeState, which resets it to 0.
		/// </summary>
		public int stateCnt_;	// モード状態での経過カウント


		public TArea()
		{	apdat_ = main.AppData.GetInstance();
			udat_ = UserData.GetInstance();
			centerPos_ = new Vector3D();
		}

		/// <summary>
		/// Single shared result buffer for GetStartTrainingGatherPos. Each call overwrites it, so a
		/// caller must use or copy the value before calling again.
		/// </summary>
		static Vector3D st_gatherPos = new Vector3D();

		/// <summary>
		/// トレーニーモードに来た時に最初に呼ばれる
		/// </summary>
		public void Init(int rootId, int pId)
		{	rootId_ = rootId;
			pId_ = pId;
			// Only the state is reset here. The court and tGroupAreas_ stay as they were until
			// SetTrainingArea runs.
			state_ = STATE_NEW_STANDBY;
		}


		
		//-------------------------‐
		//state変数を保存する、ここから下
		/**
     	 * ゲーム状態をストリームに書き込みます。
     	 */
		public void Serialize(OutputStream os)
        {	// ステート
			// The state fits in a short because the constants run from 10 to 14.
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteInt(os, stateCnt_);

			// キャラクタ
			short len = (short)tGroupAreas_.Length;
			StreamUtil.WriteShort(os, len);
			for (int i=0; i<tGroupAreas_.Length; i++) {
            	tGroupAreas_[i].Serialize(os);
			}
		}

		
		/**
     	 * ストリームからゲーム状態を読み込みます。
     	 * @param stream
     	 */
		public void Deserialize(InputStream stream)
        {	// ステート
			state_ = StreamUtil.ReadShort(stream);
			stateCnt_ = StreamUtil.ReadInt(stream);
			
			// キャラクタ
			int len = StreamUtil.ReadShort(stream);
			// The count read above only advances the stream. The loop relies on tGroupAreas_
			// already holding as many groups as were saved, so the area must first be built by
			// SetTrainingArea for the saved mode.
			for (int i=0; i<tGroupAreas_.Length; i++) {
            	tGroupAreas_[i].Deserialize(stream, this);
			}
		}
		/// <summary>
		/// Second pass over the same group areas, kept separate from Deserialize. It reads nothing
		/// from the stream.
		/// </summary>
		public void Deserialize2() {
			for (int j=0; j<tGroupAreas_.Length; j++) {
				tGroupAreas_[j].Deserialize2();
			}
		}
		//-------------------------‐
		//state変数を保存する、ここまで

		
		/// <summary>
		/// 更新処ぶん
		/// </summary>
		public void Update()
		{	stateCnt_ = (stateCnt_+1)%int.MaxValue;

			// The counter wraps to 0 instead of reaching int.MaxValue: at int.MaxValue-1 the sum
			// is int.MaxValue and the modulo gives 0. While gathering, only players move; balls
			// wait for the main state.
			if(state_ == STATE_NEW_GATHER)
			{	for(int i=0; i<tGroupAreas_.Length; i++)
				{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
					{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
						tPlayer.Update_trainings();
					}
				}
				// areafg stays true only if every player's collision rectangle passes
				// ChRectHitRect against its own group's court. The player rectangle is offset by
				// array[0] and array[1] and sized array[2] by array[3]. The court rectangle starts
				// at center.x - W/2 and center.z + H/2 and is sized W by H. At the first miss, the
				// break ends the player loop and the loop condition ends the group loop. With no
				// players, the test passes at once.
				bool areafg = true;
				for(int i=0; i<tGroupAreas_.Length && areafg; i++)
				{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
					{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
						// Every player uses the same collision entry (0, 0).
						int[] array = udat_.GetCollisionData(0, 0);
						if(!GameUtil.ChRectHitRect(tPlayer.pos_.x_ + array[0],tPlayer.pos_.z_ + array[1],array[2],array[3] ,
							tGroupAreas_[i].centerPos_.x_ - tGroupAreas_[i].coatW_/2, tGroupAreas_[i].centerPos_.z_ + tGroupAreas_[i].coatH_/2 ,tGroupAreas_[i].coatW_,tGroupAreas_[i].coatH_,true))
						{	areafg = false;
							break;
						}
					}
				}
				// Switching to MAIN also puts every group into its gather state.
				if(areafg) ChangeState(TArea.STATE_NEW_MAIN);
			}
			else if(state_ == TArea.STATE_NEW_MAIN)
			{	for(int i=0; i<tGroupAreas_.Length; i++)
				{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
					{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
						tPlayer.Update_trainings();
					}
					for(int j=0; j<tGroupAreas_[i].tBallList_.Size(); j++)
					{	TBall tBall = (TBall)tGroupAreas_[i].tBallList_.ElementAt(j);
						tBall.Update_training();
					}
				}
				// Groups update only after every player and ball in all groups has moved this
				// tick.
				for(int i=0; i<tGroupAreas_.Length; i++)
				{	tGroupAreas_[i].Update();
				}
			}
			else if(state_ == TArea.STATE_NEW_TRAINING_CHANGE)
			{	for(int i=0; i<tGroupAreas_.Length; i++)
				{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
					{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
						tPlayer.Update_trainings();
					}
					for(int j=0; j<tGroupAreas_[i].tBallList_.Size(); j++)
					{	TBall tBall = (TBall)tGroupAreas_[i].tBallList_.ElementAt(j);
						tBall.Update_training();
					}
				}
				// This is the same arrival test as in the gather state, but here balls keep moving
				// while players return. The area goes back to MAIN once all of them are inside.
				bool areafg = true;
				for(int i=0; i<tGroupAreas_.Length && areafg; i++)
				{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
					{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
						int[] array = udat_.GetCollisionData(0, 0);
						if(!GameUtil.ChRectHitRect(tPlayer.pos_.x_ + array[0],tPlayer.pos_.z_ + array[1],array[2],array[3] ,
							tGroupAreas_[i].centerPos_.x_ - tGroupAreas_[i].coatW_/2, tGroupAreas_[i].centerPos_.z_ + tGroupAreas_[i].coatH_/2 ,tGroupAreas_[i].coatW_,tGroupAreas_[i].coatH_,true))
						{	areafg = false;
							break;
						}
					}
				}
				if(areafg) ChangeState(TArea.STATE_NEW_MAIN);
			}
		}
		/// <summary>
		/// 描画
		/// </summary>
		public void Draw(Graphics g)
		{	int r = rootId_;
			int pi = 0;
			if(pId_ == 3)
			{	pi = 1;
			}	
			// For each group, players are drawn first, then balls, then the group's own objects.
			for(int i=0; i < tGroupAreas_.Length; i++)
			{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
				{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
					tPlayer.Draw_training(g);
				}
				for(int j=0; j<tGroupAreas_[i].tBallList_.Size(); j++)
				{	TBall tBall = (TBall)tGroupAreas_[i].tBallList_.ElementAt(j);
					tBall.Draw_training(g);
				}
				tGroupAreas_[i].Draw_obj(g);
			}
		}

		/// <summary>
		/// 次のステートへ移行する
		/// </summary>
		/// <param name='next_state'>
		/// Next_state.
		/// </param>
		public void ChangeState(int next_state)
		{	state_ = next_state;
			// The counter restarts on every call, even when next_state equals the current state.
			stateCnt_ = 0;
			
			if(state_ == STATE_NEW_STANDBY)
			{
			}
			else if(state_ == STATE_NEW_GATHER)
			{	
				// Group states lag one step behind the area's: area GATHER puts the groups in
				// STANDBY, and area MAIN puts them in GATHER.
				for(int i=0; i<tGroupAreas_.Length; i++)
				{	tGroupAreas_[i].ChangeState(STATE_NEW_STANDBY);
				}
				for(int i=0; i<tGroupAreas_.Length; i++)
				{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
					{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);
						// diff alternates with the parity of i+j. Players with diff 0 start at
						// MOVE_POINT[1] and walk to [3]; players with diff 1 start at [2] and walk
						// to [4].
						int diff = (i+j)%2;
						tPlayer.pos_.Set(MapMain.MOVE_POINT[1 + diff]);		// スタート地点(柵の外。すぐに位置調整して出てくる）
						tPlayer.flag_ = BitUtil.Off(tPlayer.flag_, 1);
						
						// Each player waits the current shared appear wait, which grows by 7 after
						// each diff-1 player. For example, starting at 0, players with i+j of 0,
						// 1, 2 and 3 wait 0, 0, 7 and 7, and the counter ends at 14. It is not
						// reset here.
						tPlayer.AddCommandWait(udat_.trainig_appearWait);	//avatar生成後せいちゅうまち
						tPlayer.AddCommandTrainigMoveGoalPosSet( (int)MapMain.MOVE_POINT[3 + diff].x_, (int)MapMain.MOVE_POINT[3 + diff].z_);
						
						// pId 0 goes to MOVE_POINT[7] and then AddCommandTenantIn. Every other pId
						// goes to point 5 or 6 by rootId_, then to a random spot near its group's
						// center.
						if(pId_ == 0)
						{	tPlayer.AddCommandTrainigMoveGoalPosSet( (int)MapMain.MOVE_POINT[7].x_, (int)MapMain.MOVE_POINT[7].z_);	// 中心の柵の外へ
							tPlayer.AddCommandTenantIn();												// 中心柵の中へ
						}
						else
						{
							if(rootId_ == 0)
							{	tPlayer.AddCommandTrainigMoveGoalPosSet( (int)MapMain.MOVE_POINT[5].x_, (int)MapMain.MOVE_POINT[5].z_);	// 中心の柵の外（上）へ
							}
							else
							{	tPlayer.AddCommandTrainigMoveGoalPosSet( (int)MapMain.MOVE_POINT[6].x_, (int)MapMain.MOVE_POINT[6].z_);	// 中心の柵の外（下）へ
							}
							Vector3D gpos = GetStartTrainingGatherPos(tGroupAreas_[i], tPlayer);
							tPlayer.AddCommandTrainigMoveGoalPosSet( (int)gpos.x_, (int)gpos.z_);
						}
						if(diff == 1) udat_.trainig_appearWait += 7;
					}
				}
			}
			else if(state_ == TArea.STATE_NEW_MAIN)
			{
				for(int i=0; i<tGroupAreas_.Length; i++)
				{	tGroupAreas_[i].ChangeState(STATE_NEW_GATHER);
				}
			}
			else if (state_ == TArea.STATE_NEW_TRAINING_STOP)
			{	for(int i=0; i<tGroupAreas_.Length; i++)
				{	tGroupAreas_[i].ChangeState(STATE_NEW_TRAINING_STOP);
				}
			}
			else if (state_ == TArea.STATE_NEW_TRAINING_CHANGE)
			{	for(int i=0; i<tGroupAreas_.Length; i++)
				{	tGroupAreas_[i].ChangeState(STATE_NEW_TRAINING_CHANGE);
				}
			}
		}
		
		



		/// <summary>
		/// エリアで出すプレイヤー数を取得
		/// </summary>
		public int GetAreaMaxNum(int tMode)
		{	if(tMode == 0)
			{	return 6;
			}
			else if(tMode == 1)
			{	return 6;
			}
			else if(tMode == 2)
			{	return TArea.STATE_NEW_STANDBY;
			}
			else if(tMode == 4)
			{	return 100;
			}
			else if (tMode == 3) {
				return 5;
			}
			// Modes outside 0 to 4 get no players.
			return 0;
		}
		/// <summary>
		/// Balls per group by mode are 1, 2, 3 and 3 for modes 0 to 3. Modes 4, 5 and any other
		/// value get 0.
		/// </summary>
		public int GetAreaBallNum(int tMode)
		{	if(tMode == 0)
			{	return 1;
			}
			else if(tMode == 1)
			{	return 2;
			}
			else if(tMode == 2)
			{	return 3;
			}
			else if (tMode == 3) {
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// Queues a timed walk to a gather goal for each player, each waiting 4 ticks longer than
		/// the one before. For example, with trainig_appearWait at 20, three players wait 20, 24
		/// and 28, and the counter ends at 32.
		/// </summary>
		public void SetPlayerGatherPos()
		{	int waitNum = 0;
			for(int i=0; i<tGroupAreas_.Length; i++)
			{	for(int j=0; j<tGroupAreas_[i].tPlayerList_.Size(); j++)
				{	TPlayer tPlayer = (TPlayer)tGroupAreas_[i].tPlayerList_.ElementAt(j);

					int rateX = (int)GameUtil.Random(100);
					int rateZ = (int)GameUtil.Random(100);
					// Mode 4 keeps players where they stand. Other modes map two random rates from
					// 0 to 99 into a box around the group center: 10% of the court width either
					// side in x and 5% of its height either side in z.
					if(tMode_ == 4)
					{	tPlayer.goalPos_.x_ = tPlayer.pos_.x_;
						tPlayer.goalPos_.z_ = tPlayer.pos_.z_;
					}
					else
					{	tPlayer.goalPos_.x_ = GameUtil.RateConvert(rateX, 0, 99, tGroupAreas_[i].centerPos_.x_ - tGroupAreas_[i].coatW_*10/100, tGroupAreas_[i].centerPos_.x_ + tGroupAreas_[i].coatW_*10/100, true);
						tPlayer.goalPos_.z_ = GameUtil.RateConvert(rateZ, 0, 99, tGroupAreas_[i].centerPos_.z_ + tGroupAreas_[i].coatH_*5/100, tGroupAreas_[i].centerPos_.z_ - tGroupAreas_[i].coatH_*5/100, true);
					}
					waitNum = udat_.trainig_appearWait;
					udat_.trainig_appearWait += 4;
					tPlayer.AddCommandWait(waitNum);
					tPlayer.AddCommandTrainigMoveGoalPos();
				}
			}
		}

		public void SetTrainingArea(int tMode)
		{	tMode_ = tMode;
			// Court block index: two blocks per root, with the guest (pId 3) taking the second.
			// For example, rootId 1 gives block 2, or block 3 for a guest.
			int coatnum = rootId_*2;
			if(pId_ == 3)
			{	coatnum++;
			}
			// Mode 4 takes its far z edge from the second corner of block coatnum+1 and pads both
			// sides by 100. Mode 5 leaves the center and size from before, or zero after
			// construction.
			if(tMode_ == 4)
			{	centerPos_.x_ = (MapMain.TRAIN_COAT_BLOCK[coatnum][0].x_ + MapMain.TRAIN_COAT_BLOCK[coatnum][1].x_)/2;
				centerPos_.y_ = 0;
				centerPos_.z_ = (MapMain.TRAIN_COAT_BLOCK[coatnum][0].z_ + MapMain.TRAIN_COAT_BLOCK[coatnum+1][1].z_)/2;
				coatW_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[coatnum][0].x_ - MapMain.TRAIN_COAT_BLOCK[coatnum][1].x_) + 100;
				coatH_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[coatnum][0].z_ - MapMain.TRAIN_COAT_BLOCK[coatnum+1][1].z_) + 100;
			}
			else if (tMode_ == 5) {
			}
			else
			{	centerPos_.x_ = (MapMain.TRAIN_COAT_BLOCK[coatnum][0].x_ + MapMain.TRAIN_COAT_BLOCK[coatnum][1].x_)/2;
				centerPos_.y_ = 0;
				centerPos_.z_ = (MapMain.TRAIN_COAT_BLOCK[coatnum][0].z_ + MapMain.TRAIN_COAT_BLOCK[coatnum][1].z_)/2;
				coatW_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[coatnum][0].x_ - MapMain.TRAIN_COAT_BLOCK[coatnum][1].x_);
				coatH_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[coatnum][0].z_ - MapMain.TRAIN_COAT_BLOCK[coatnum][1].z_);
			}


			
			// Any mode other than 0 to 5 leaves tGroupAreas_ as it was. Mode 5 builds one group
			// without calling SetCoatData or SetPosData.
			if(tMode_ == 0)
			{	int num = 3;
				tGroupAreas_ = new TGroupArea[num];
				for(int i=0; i < tGroupAreas_.Length; i++)
				{	tGroupAreas_[i] = new TGroupArea(i, this);
					tGroupAreas_[i].SetCoatData();
					tGroupAreas_[i].SetPosData();
				}
			}
			else if(tMode_ == 1)
			{	int num = 3;
				tGroupAreas_ = new TGroupArea[num];
				for(int i=0; i < tGroupAreas_.Length; i++)
				{	tGroupAreas_[i] = new TGroupArea(i, this);
					tGroupAreas_[i].SetCoatData();
					tGroupAreas_[i].SetPosData();
				}
			}
			else if(tMode_ == 2)
			{	int num = 2;
				tGroupAreas_ = new TGroupArea[num];
				for(int i=0; i < tGroupAreas_.Length; i++)
				{	tGroupAreas_[i] = new TGroupArea(i, this);
					tGroupAreas_[i].SetCoatData();
					tGroupAreas_[i].SetPosData();
				}
			}
			else if(tMode_ == 3)
			{	int num = 1;
				tGroupAreas_ = new TGroupArea[num];
				for(int i=0; i < tGroupAreas_.Length; i++)
				{	tGroupAreas_[i] = new TGroupArea(i, this);
					tGroupAreas_[i].SetCoatData();
					tGroupAreas_[i].SetPosData();
				}
			}
			else if(tMode_ == 4)
			{	int num = 1;
				tGroupAreas_ = new TGroupArea[num];
				for(int i=0; i < tGroupAreas_.Length; i++)
				{	tGroupAreas_[i] = new TGroupArea(i, this);
					tGroupAreas_[i].SetCoatData();
					tGroupAreas_[i].SetPosData();
				}
			}
			else if(tMode_ == 5)
			{	int num = 1;
				tGroupAreas_ = new TGroupArea[num];
				for(int i=0; i < tGroupAreas_.Length; i++)
				{	tGroupAreas_[i] = new TGroupArea(i, this);
				}
			}
		}

		/// <summary>
		/// Returns a random point at y 0, within a fifth of the group's width and height either
		/// side of its center. The result is the shared st_gatherPos, which ChangeState reads
		/// immediately.
		/// </summary>
		public Vector3D GetStartTrainingGatherPos(TGroupArea tGroupArea, TPlayer tPlayer)
		{	st_gatherPos.x_ = GameUtil.RateConvert((int)GameUtil.Random(100), 0, 99, -tGroupArea.coatW_/5, tGroupArea.coatW_/5, true) + tGroupArea.centerPos_.x_;
			st_gatherPos.y_ = 0;
			st_gatherPos.z_ = GameUtil.RateConvert((int)GameUtil.Random(100), 0, 99, -tGroupArea.coatH_/5, tGroupArea.coatH_/5, true) + tGroupArea.centerPos_.z_;
			return st_gatherPos;
		}
	}
}
