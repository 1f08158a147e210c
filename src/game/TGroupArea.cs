/*
 * Manages one strip of a training court: the players and balls assigned to it, a small state
 * machine driven by scripted player commands, the strip's geometry, ball hand-out and
 * mode-specific markers. The parent TArea's training mode (tMode_) selects the behaviour in nearly
 * every method. Geometry must be built in order: SetCoatData derives centerPos_, coatW_ and coatH_
 * from the parent, and SetPosData then builds corner, marker and goal points from them. Update
 * runs every frame and moves the gather state on to main. Saving and loading take two passes:
 * Deserialize records ids, and Deserialize2 resolves them against UserData once that data is
 * loaded.
 */
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;

namespace game
{
    /// <summary>
    /// エリア
    /// </summary>
    public class TGroupArea
    {
        public main.AppData apdat_;
        public UserData udat_;
        public int id_;           //自分のID
        public Vector3D centerPos_; //中心座標
        public float coatW_;
        public float coatH_;
        public TArea tArea_;      //エリア情報
        /// <summary>
        /// Untyped vector; every reader casts its elements to TPlayer, so only players may be
        /// added.
        /// </summary>
        public java.util.Vector tPlayerList_;   //エリアに属すプレイヤー
        /// <summary>
        /// Untyped vector read back as TBall; in pass mode ball i belongs to player i, and in
        /// normal mode index 0 is the shared ball.
        /// </summary>
        public java.util.Vector tBallList_;   //エリアのボール

        /// <summary>
        /// Holds one of the STATE_NEW_* values; ChangeState sets it together with resetting
        /// stateCnt_, so a transition should go through ChangeState.
        /// </summary>
        public int state_;  //現在の状態
        /// <summary>
        /// Counts Update calls since the last ChangeState; the experience grant in Update uses it
        /// as a timer.
        /// </summary>
        public int stateCnt_;  //待機カウンタ
        public const int STATE_NEW_STANDBY = 10;
        public const int STATE_NEW_GATHER = 11;
        public const int STATE_NEW_MAIN = 12;
        public const int STATE_NEW_TRAINING_STOP = 13;
        public const int STATE_NEW_TRAINING_CHANGE = 14;

        //練習状況保存
        public java.util.Vector older_vec;
        /// <summary>
        /// Allocated only by SetPosData in dribble-on (4 points) and corner-shoot (3 points, index
        /// 2 being the goal) modes; Draw_obj reads it only in those modes.
        /// </summary>
        public Vector3D[] traPos_;
        /// <summary>
        /// Round-robin cursor into tBallList_ used by GetBall in corner-shoot mode; it is saved and
        /// restored with the area.
        /// </summary>
        public int ballIndex_;
        /// <summary>
        /// Counts down by one per Update while above zero in dribble-on and corner-shoot main
        /// state, so it stops at zero rather than going negative.
        /// </summary>
        public int trainingWait_;
        /// <summary>
        /// Ids read by Deserialize and held here until Deserialize2 turns them back into object
        /// references.
        /// </summary>
        public int[] temp_olderVecId_;
        public int[] temp_tPlayerListId_;
        public int[] temp_tBallListId_;

        /// <summary>
        /// 外から取れる配置場所の3D座標情報
        /// </summary>
        public Vector3D[] filed_gpos = new Vector3D[4];
        public int[][] filed_cpos = java.util.JTool.MakeArray<int[][]>(new int[] { 4, 2 });
        public int[] cx = new int[4];
        public int[] cy = new int[4];
        /// <summary>
        /// Filled only in corner-shoot mode by SetPosData, as a rectangle in front of the goal
        /// point traPos_[2].
        /// </summary>
        public Vector3D[] goal_gpos = new Vector3D[4];
        public int[][] goal_cpos = java.util.JTool.MakeArray<int[][]>(new int[] { 4, 2 });

        //エリアの作成
        public TGroupArea(int id, TArea tArea)
        {
            // Both singletons are cached for the whole life of the area; Update uses them for the
            // supervisor and player experience data.
            apdat_ = main.AppData.GetInstance();
            udat_ = UserData.GetInstance();
            tPlayerList_ = new java.util.Vector();
            tBallList_ = new java.util.Vector();
            id_ = id;
            tArea_ = tArea;
            // older_vec is created only here and in Deserialize2; Init does not reset it.
            older_vec = new java.util.Vector();
            // Init replaces the two lists created above and sets the standby state; stateCnt_
            // keeps its default of 0.
            Init();
        }

        //データの保存/読み込み
        public void Serialize(java.io.OutputStream os)
        {
            // The write order and widths form the save format: state (short), counter (int),
            // opponent count (short) with player ids (short), ball index (short), wait (int),
            // player count (int) with ids (short), and ball count (int) with ball ids (short).
            // Deserialize must read exactly the same sequence, so any change has to be made in
            // both methods.
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)state_);
            bririlin.unity.util.StreamUtil.WriteInt(os, stateCnt_);

            //相手役
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)older_vec.Size());
            for (int i = 0; i < older_vec.Size(); i++)
            {
                TPlayer tPlayer = (TPlayer)older_vec.ElementAt(i);
                // A player is identified by trainingId_[0]; Deserialize2 uses that value as an
                // index into UserData.tPlayers_.
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)tPlayer.trainingId_[0]);
            }

            //ボールインデックス
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)ballIndex_);

            //待機時間
            bririlin.unity.util.StreamUtil.WriteInt(os, trainingWait_);

            //練習参加者
            bririlin.unity.util.StreamUtil.WriteInt(os, tPlayerList_.Size());
            for (int i = 0; i < tPlayerList_.Size(); i++)
            {
                TPlayer tPlayer = (TPlayer)tPlayerList_.ElementAt(i);
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)tPlayer.trainingId_[0]);
            }

            //使っていたボール
            bririlin.unity.util.StreamUtil.WriteInt(os, tBallList_.Size());
            for (int i = 0; i < tBallList_.Size(); i++)
            {
                TBall tBall = (TBall)tBallList_.ElementAt(i);
                // A ball is identified by tId_; Deserialize2 uses it as an index into
                // UserData.tBalls_.
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)tBall.tId_);
            }
        }
        /// <summary>
        /// Reads the stream in the same order as Serialize but only stores ids; the live lists keep
        /// their old contents until Deserialize2 runs.
        /// </summary>
        public void Deserialize(java.io.InputStream stream, TArea tArea)
        {
            // The supplied area replaces the one given to the constructor, so the area reference
            // can differ from the one at construction.
            tArea_ = tArea;
            state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            stateCnt_ = bririlin.unity.util.StreamUtil.ReadInt(stream);

            //相手役
            int size;
            // The opponent count is read as a short, while the player and ball counts below are
            // read as ints, matching the widths used by Serialize.
            size = bririlin.unity.util.StreamUtil.ReadShort(stream);
            temp_olderVecId_ = new int[size];
            for (int i = 0; i < temp_olderVecId_.Length; i++)
            {
                temp_olderVecId_[i] = bririlin.unity.util.StreamUtil.ReadShort(stream);
            }

            //ボールインデックス
            ballIndex_ = bririlin.unity.util.StreamUtil.ReadShort(stream);

            //待機時間
            trainingWait_ = bririlin.unity.util.StreamUtil.ReadInt(stream);

            //練習参加者
            size = bririlin.unity.util.StreamUtil.ReadInt(stream);
            temp_tPlayerListId_ = new int[size];
            for (int i = 0; i < temp_tPlayerListId_.Length; i++)
            {
                temp_tPlayerListId_[i] = bririlin.unity.util.StreamUtil.ReadShort(stream);
            }

            //使っていたボール
            size = bririlin.unity.util.StreamUtil.ReadInt(stream);
            temp_tBallListId_ = new int[size];
            for (int i = 0; i < temp_tBallListId_.Length; i++)
            {
                temp_tBallListId_[i] = bririlin.unity.util.StreamUtil.ReadShort(stream);
            }
        }

        //データの保存/読み込み後にゲームデータがそろったのを確認してからデータを入れる
        public void Deserialize2()
        {
            // Must run after Deserialize and after UserData's player and ball arrays are filled,
            // since each stored id is used directly as an array index.
            UserData udat = UserData.GetInstance();

            // All three lists are rebuilt from scratch, so anything added between Deserialize and
            // this call is dropped.
            older_vec = new java.util.Vector();
            tPlayerList_ = new java.util.Vector();
            tBallList_ = new java.util.Vector();

            //相手役
            for (int i = 0; i < temp_olderVecId_.Length; i++)
            {
                TPlayer tPlayer = udat.tPlayers_[temp_olderVecId_[i]];
                older_vec.AddElement(tPlayer);
            }

            //練習参加者
            for (int i = 0; i < temp_tPlayerListId_.Length; i++)
            {
                TPlayer tPlayer = udat.tPlayers_[temp_tPlayerListId_[i]];
                tPlayerList_.AddElement(tPlayer);
                // Players and balls get a back-reference to this area, but opponent entries in
                // older_vec do not.
                tPlayer.tGroupArea_ = this;
            }

            //使っていたボール
            for (int i = 0; i < temp_tBallListId_.Length; i++)
            {
                TBall tBall = udat.tBalls_[temp_tBallListId_[i]];
                tBallList_.AddElement(tBall);
                tBall.tGroupArea_ = this;
            }

        }

        //エリア初期化
        public void Init()
        {
            // Resets only the center, the two lists and the state; stateCnt_, older_vec, the court
            // size and the point arrays are left as they were.
            centerPos_ = new Vector3D();
            tPlayerList_ = new java.util.Vector();
            tBallList_ = new java.util.Vector();
            state_ = STATE_NEW_STANDBY;
        }

        //更新
        private static int[] camera_pos = new int[2];
        /// <summary>
        /// Called every frame. Apart from ChangeState calls in gather state, it only advances
        /// counters and grants experience; the players' scripts do the actual movement.
        /// </summary>
        public void Update()
        {
            //状態カウンタ
            stateCnt_ = (stateCnt_ + 1) % int.MaxValue;

            //ゲームのステート
            if (state_ == STATE_NEW_GATHER)
            {
                // In normal and pass modes, gathering ends only when no player has queued script
                // commands left, meaning every gather move has finished. An empty player list also
                // counts as finished. Every other mode moves to main on the first Update in gather
                // state.
                if (tArea_.tMode_ == TArea.MODE_NORMAL ||
                    tArea_.tMode_ == TArea.MODE_PASS)
                {
                    //2名ともスクリプトが無い場合はスタート
                    bool go = true;
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer tPlayer = (TPlayer)tPlayerList_.ElementAt(i);
                        if (tPlayer.script_.Size() > 0)
                        {
                            go = false;
                            break;
                        }
                    }
                    if (go)
                    {
                        ChangeState(STATE_NEW_MAIN);
                    }
                }
                else
                {
                    ChangeState(STATE_NEW_MAIN);
                }
            }
            else if (state_ == STATE_NEW_MAIN)
            {
                //ドリブルオンワーンで待機時間
                if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN &&
                    trainingWait_ > 0)
                {
                    trainingWait_--;
                }

                //コーナーシュートで待機時間
                if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT &&
                    trainingWait_ > 0)
                {
                    trainingWait_--;
                }

                //経験値加算
                if (stateCnt_ % form.GameForm.TRAINING_GETEXP_TIME == form.GameForm.TRAINING_GETEXP_TIME - 1)
                {
                    data.SupervisorData svisorData = apdat_.svisorData_[udat_.selectSupervisorId_];
                    // The amount comes from the currently selected supervisor, and every player in
                    // the area receives the same amount through StockExp on that player's
                    // PlayerData.
                    int getExp = svisorData.GetTrainigGetExp();
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer tPlayer = (TPlayer)tPlayerList_.ElementAt(i);
                        data.PlayerData pData = apdat_.pData_[tPlayer.pData_id_];
                        pData.StockExp(getExp);
                    }
                }
            }
        }

        //オブジェクトの描画
        public void Draw_obj(Graphics g)
        {
            // Dribble-on markers: each traPos_ point is converted to screen coordinates and queued
            // for drawing only if a 6×4 box around it overlaps the view rectangle. The screen y is
            // passed as the depth value.
            if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN &&
                state_ == STATE_NEW_MAIN)
            {
                for (int i = 0; i < traPos_.Length; i++)
                {
                    Camera.ConvertGlobalToCamera(traPos_[i], camera_pos);
                    if (GameUtil.ChRectHitRect(
                        camera_pos[0] - 3, camera_pos[1] - 4, 6, 4,
                        form.GameForm.VIEW_X, form.GameForm.VIEW_Y,
                        form.GameForm.VIEW_W, form.GameForm.VIEW_H,
                        false))
                    {
                        apdat_.InsertGameObject(8, 0,
                            camera_pos[1], 39, 37, 0,
                            camera_pos[0], camera_pos[1],
                            false, 0);
                    }
                }
            }
            else if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT &&
                state_ == STATE_NEW_MAIN)
            {
                // temp and realY stay 0 throughout, so each goal part's screen position is the
                // goal point's screen position plus the offset from the parts table.
                int realY = 0;
                int realX, realY2, temp;
                temp = realX = realY2 = realY;
                int drawZ = 0;
                // pId_ 3 selects the GOAL1 part tables and any other value selects GOAL2, matching
                // the mirrored goal placement in SetPosData.
                if (tArea_.pId_ == 3)
                {
                    //赤チーム
                    Camera.ConvertGlobalToCamera(traPos_[2], camera_pos);
                    for (int i = 0; i < MapMain.GOAL1_PARTS_POS.Length; i++)
                    {
                        realX = camera_pos[0] + MapMain.GOAL1_PARTS_POS[i][0] + temp;
                        realY2 = camera_pos[1] + MapMain.GOAL1_PARTS_POS[i][1] + realY;
                        // The depth adds the third column of the graphics table to the part's
                        // screen y, so parts of the same goal can sort in front of or behind
                        // objects at the same height.
                        drawZ = camera_pos[1] + MapMain.GOAL1_PARTS_POS[i][1] + realY + MapMain.GOAL1_PARTS_GRA[i][2];
                        apdat_.InsertGameObject(8, 0,
                            drawZ, MapMain.GOAL1_PARTS_GRA[i][0],
                            MapMain.GOAL1_PARTS_GRA[i][1],
                            0, realX, realY2, false, 0);
                    }
                }
                else
                {
                    //青チーム
                    temp = realY = realX = realY2 = 0;
                    // Uses traPos_[2], the goal point that SetPosData computes for corner-shoot
                    // mode.
                    Camera.ConvertGlobalToCamera(traPos_[2], camera_pos);
                    for (int i = 0; i < MapMain.GOAL2_PARTS_POS.Length; i++)
                    {
                        realX = camera_pos[0] + MapMain.GOAL2_PARTS_POS[i][0] + temp;
                        realY2 = camera_pos[1] + MapMain.GOAL2_PARTS_POS[i][1] + realY;
                        drawZ = camera_pos[1] + MapMain.GOAL2_PARTS_POS[i][1] + realY + MapMain.GOAL2_PARTS_GRA[i][2];
                        apdat_.InsertGameObject(8, 0,
                            drawZ,
                            MapMain.GOAL2_PARTS_GRA[i][0],
                            MapMain.GOAL2_PARTS_GRA[i][1],
                            0, realX, realY2, false, 0);
                    }
                }
            }
        }


        /// <summary>
        /// ステートチェンジ時の処理を行います
        /// </summary>
        public void ChangeState(int next_state)
        {
            //次の状態セット
            this.state_ = next_state;
            //クールタイムリセット
            this.stateCnt_ = 0;

            // The state and counter are already updated at this point, so the branches below act
            // on the new state. Entering gather clears each player's script before queuing the
            // walk-in commands.
            if (state_ == STATE_NEW_GATHER)
            {
                //移動開始命令を出す（コマンド移動）
                if (tArea_.tMode_ == TArea.MODE_NORMAL)
                {
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        player.ClearScript();
                        // Target x is chosen on a 0–99 scale across the court width: 10 for player
                        // 0 and 90 for player 1, near opposite edges. Direction 1+i*2 gives 1 and
                        // 3. The state constants are reused here as plain numbers: 10 in the x
                        // formula and 14 as the random wait argument.
                        player.goalPos_.x_ = GameUtil.RateConvert(STATE_NEW_STANDBY + 80 * i, 0, 99,
                            centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
                        player.goalPos_.z_ = centerPos_.z_;
                        player.AddCommandWait(GameUtil.Random(STATE_NEW_TRAINING_CHANGE));
                        player.AddCommandTrainigMoveGoalPos();
                        player.AddCommandChangeDirect(1 + i * 2);
                    }
                }
                else if (tArea_.tMode_ == TArea.MODE_PASS)
                {
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        player.ClearScript();
                        // In pass mode the players stand at 30 and 70 on the 0–99 scale across the
                        // width, all face direction 2, and each gets the same flag set.
                        player.goalPos_.x_ = GameUtil.RateConvert(30 + 40 * i, 0, 99,
                            centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
                        player.goalPos_.z_ = centerPos_.z_;
                        player.AddCommandWait(GameUtil.Random(STATE_NEW_TRAINING_CHANGE));
                        player.AddCommandTrainigMoveGoalPos();
                        player.AddCommandChangeDirect(2);
                        player.AddCommandFlagOn(131072);
                    }
                }
                else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN)
                {
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        player.ClearScript();

                        player.AddCommandDribbleOlderRegist();
                        player.AddCommandDribbleOlder();
                    }
                }
                else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_OFF_WAN)
                {
                    // Staggered starts: player 0 waits 15, player 1 waits 30, player 2 waits 45,
                    // and so on before being registered for running.
                    int waitCounter = 15;
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        player.ClearScript();

                        player.AddCommandWait(waitCounter);
                        waitCounter += 15;
                        player.AddCommandRunningRegist();
                    }
                }
                else if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT)
                {
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        player.ClearScript();
                        //ゴールキーパー
                        if (i == 0)
                        {
                            player.AddCommandShootGK();
                        }
                        //セットプレイ
                        else
                        {
                            player.AddCommandShootOlderRegist();
                            player.AddCommandShootOlder();
                        }
                    }
                }
            }
            else if (state_ == STATE_NEW_MAIN)
            {
                //移動開始命令を出す（コマンド移動）
                if (tArea_.tMode_ == TArea.MODE_NORMAL)
                {
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        // Player 0 receives ball 0, waits 10 and then kicks, while the others wait
                        // for the ball. A ball at index 0 is required here.
                        if (i == 0)
                        {
                            TBall ball = (TBall)tBallList_.ElementAt(0);
                            ball.ReceiveBall(player);
                            player.AddCommandWait(STATE_NEW_STANDBY);
                            player.AddCommandTrainingBallKick();
                        }
                        else
                        {
                            player.AddCommandTrainingBallWait();
                        }
                    }
                }
                else if (tArea_.tMode_ == TArea.MODE_PASS)
                {
                    for (int i = 0; i < tPlayerList_.Size(); i++)
                    {
                        TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                        // Pairs player i with ball i, so the ball list must be at least as long as
                        // the player list. GetBall finds the same ball later through
                        // trainingId_[4].
                        TBall ball = (TBall)tBallList_.ElementAt(i);
                        ball.ReceiveBall(player);
                        player.AddCommandLifting(0);
                    }
                }
            }
            else if (state_ == STATE_NEW_TRAINING_STOP)
            {
                // Unlike the gather branch, no ClearScript is called here or in the change branch,
                // so the new commands are added behind whatever the players already have queued.
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                    player.StopTraining();
                    player.AddCommandWait(STATE_NEW_STANDBY);
                }
            }

            //既存の練習メニューから、新しい練習メニューに変更する場合
            else if (state_ == STATE_NEW_TRAINING_CHANGE)
            {
                // Grows by 6 for each player re-entering training, so their starts are staggered
                // at 0, 6, 12 and so on.
                int change_wait = 0;
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);

                    //今まで練習中ではなかったやつがここに来た場合
                    //入ってきて練習する場合
                    if (player.oldTrainingId_[1] == 0)
                    {
                        //新しい練習中のやつ
                        if (player.trainingId_[1] == 0)
                        {
                            player.AddCommandTenantIn();
                        }

                        //練習再開
                        else
                        {
                            // The entry route is placed at point 7, then goes through point 3,
                            // then through point 5 or 6 depending on trainingId_[2], and ends at
                            // the gather position the parent area chooses for this player.
                            player.pos_.Set(MapMain.MOVE_POINT[7]);
                            player.AddCommandWait(change_wait);
                            player.AddCommandFlagOff(1);
                            player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[3].x_,
                                (int)MapMain.MOVE_POINT[3].z_);
                            if (player.trainingId_[2] == 0)
                            {
                                player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[5].x_,
                                    (int)MapMain.MOVE_POINT[5].z_);
                            }
                            else
                            {
                                player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[6].x_,
                                    (int)MapMain.MOVE_POINT[6].z_);
                            }
                            Vector3D newGatherPos = tArea_.GetStartTrainingGatherPos(this, player);
                            player.AddCommandTrainigMoveGoalPosSet((int)newGatherPos.x_,
                                (int)newGatherPos.z_);
                            change_wait += 6;
                        }
                    }

                    //今まで練習中だったやつがここに来た場合
                    else
                    {
                        //エリアでの滞在を終了
                        if (player.trainingId_[1] == 0)
                        {
                            // The exit route is the entry route reversed: point 5 or 6, then point
                            // 3, then point 7, and finally TenantIn.
                            if (player.trainingId_[2] == 0)
                            {
                                player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[5].x_,
                                    (int)MapMain.MOVE_POINT[5].z_);
                            }
                            else
                            {
                                player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[6].x_,
                                    (int)MapMain.MOVE_POINT[6].z_);
                            }
                            player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[3].x_,
                                (int)MapMain.MOVE_POINT[3].z_);
                            player.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[7].x_,
                                (int)MapMain.MOVE_POINT[7].z_);
                            player.AddCommandTenantIn();
                        }

                        //移動
                        else
                        {
                            // A player who keeps training only walks to the gather position the
                            // parent area gives for the new menu.
                            Vector3D newGatherPos = tArea_.GetStartTrainingGatherPos(this, player);
                            player.AddCommandTrainigMoveGoalPosSet((int)newGatherPos.x_,
                                (int)newGatherPos.z_);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// エリアの大きさをセットします
        /// </summary>
        public void SetCoatData()
        {
            // Splits the parent court into equal strips along z (along x in corner-shoot mode),
            // and id_ picks a strip counting from the +z edge. Example with parent coatH_ 300,
            // center z 0 and 3 strips: coatH_ becomes 100, id 0 is centered at 0+150−50 = 100, id
            // 1 at 0 and id 2 at −100. Any other mode leaves the fields unchanged.
            if (tArea_.tMode_ == TArea.MODE_NORMAL)
            {
                int division = 3;

                //人工芝の大きさ
                coatW_ = tArea_.coatW_;
                coatH_ = tArea_.coatH_ / division;

                //人工芝の中心座標
                centerPos_.x_ = tArea_.centerPos_.x_;
                centerPos_.z_ = tArea_.centerPos_.z_ + tArea_.coatH_ / 2 + -coatH_ / 2 - coatH_ * id_;
            }
            else if (tArea_.tMode_ == TArea.MODE_PASS)
            {
                int division = 3;

                //人工芝の大きさ
                coatW_ = tArea_.coatW_;
                coatH_ = tArea_.coatH_ / division;

                //人工芝の中心座標
                centerPos_.x_ = tArea_.centerPos_.x_;
                centerPos_.z_ = tArea_.centerPos_.z_ + tArea_.coatH_ / 2 + -coatH_ / 2 - coatH_ * id_;
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN)
            {
                int division = 2;

                //人工芝の大きさ
                coatW_ = tArea_.coatW_;
                coatH_ = tArea_.coatH_ / division;

                //人工芝の中心座標
                centerPos_.x_ = tArea_.centerPos_.x_;
                centerPos_.z_ = tArea_.centerPos_.z_ + tArea_.coatH_ / 2 + -coatH_ / 2 - coatH_ * id_;
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_OFF_WAN)
            {
                int division = 1;

                //人工芝の大きさ
                coatW_ = tArea_.coatW_;
                coatH_ = tArea_.coatH_ / division;

                //人工芝の中心座標
                centerPos_.x_ = tArea_.centerPos_.x_;
                centerPos_.z_ = tArea_.centerPos_.z_ + tArea_.coatH_ / 2 + -coatH_ / 2 - coatH_ * id_;
            }
            else if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT)
            {
                int division = 1;

                //人工芝の大きさ
                coatW_ = tArea_.coatW_ / division;
                coatH_ = tArea_.coatH_;

                //人工芝の中心座標
                centerPos_.x_ = tArea_.centerPos_.x_ + tArea_.coatW_ / 2 + -coatW_ / 2 - coatW_ * id_;
                centerPos_.z_ = tArea_.centerPos_.z_;
            }
        }

        /// <summary>
        /// 各サブエリアの１の位置により、ポイントの座標をセットしまｓ
        /// </summary>
        public void SetPosData()
        {
            // Depends on the output of SetCoatData. In every mode, the corners are stored at y=0
            // in the order +z-left, +z-right, −z-right, −z-left.
            if (tArea_.tMode_ == TArea.MODE_NORMAL)
            {
                Vector3D cod = centerPos_;
                float width = coatW_;
                float height = coatH_;

                //左上
                filed_gpos[0] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ + height / 2);

                //右上
                filed_gpos[1] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ + height / 2);

                //右下
                filed_gpos[2] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ - height / 2);

                //左下
                filed_gpos[3] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ - height / 2);
            }
            else if (tArea_.tMode_ == TArea.MODE_PASS)
            {
                Vector3D cod = centerPos_;
                float width = coatW_;
                float height = coatH_;

                //左上
                filed_gpos[0] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ + height / 2);

                //右上
                filed_gpos[1] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ + height / 2);

                //右下
                filed_gpos[2] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ - height / 2);

                //左下
                filed_gpos[3] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ - height / 2);
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN)
            {
                // Four markers placed at the center z, with x running from 30% of the width left
                // of center (index 0) to 30% right of center (index 3).
                traPos_ = new Vector3D[4];
                for (int i = 0; i < traPos_.Length; i++)
                {
                    traPos_[i] = new Vector3D();
                    traPos_[i].x_ = GameUtil.RateConvert(i, 0, traPos_.Length - 1,
                        centerPos_.x_ - coatW_ * 30 / 100, centerPos_.x_ + coatW_ * 30 / 100, true);
                    traPos_[i].z_ = centerPos_.z_;
                }

                Vector3D cod = centerPos_;
                float width = coatW_;
                float height = coatH_;

                //左上
                filed_gpos[0] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ + height / 2);

                //右上
                filed_gpos[1] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ + height / 2);

                //右下
                filed_gpos[2] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ - height / 2);

                //左下
                filed_gpos[3] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ - height / 2);
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_OFF_WAN)
            {
                Vector3D cod = centerPos_;
                float width = coatW_;
                float height = coatH_;

                //左上
                filed_gpos[0] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ + height / 2);

                //右上
                filed_gpos[1] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ + height / 2);

                //右下
                filed_gpos[2] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ - height / 2);

                //左下
                filed_gpos[3] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ - height / 2);
            }
            else if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT)
            {
                traPos_ = new Vector3D[3];
                for (int i = 0; i < traPos_.Length; i++)
                {
                    traPos_[i] = new Vector3D();
                    traPos_[i].x_ = centerPos_.x_;
                    // Three points on the center line at 90, 70 and 15 percent of the way from the
                    // +z edge toward the −z edge. For pId_ 3 they are mirrored to 10, 30 and 85,
                    // so index 2, the goal, sits near the opposite edge.
                    int enbu = 90;
                    if (i == 1)
                    {
                        enbu = 70;
                    }
                    else if (i == 2)
                    {
                        enbu = 15;
                    }
                    if (tArea_.pId_ == 3)
                    {
                        enbu = 100 - enbu;
                    }
                    traPos_[i].z_ = GameUtil.RateConvert(enbu, 0, 100, centerPos_.z_ + coatH_ / 2, centerPos_.z_ - coatH_ / 2, true);
                }


                Vector3D cod = centerPos_;
                float width = coatW_;
                float height = coatH_;

                //左上
                filed_gpos[0] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ + height / 2);

                //右上
                filed_gpos[1] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ + height / 2);

                //右下
                filed_gpos[2] = new Vector3D(cod.x_ + width / 2, 0, cod.z_ - height / 2);

                //左下
                filed_gpos[3] = new Vector3D(cod.x_ - width / 2, 0, cod.z_ - height / 2);


                // The goal rectangle is 80 wide and 24 deep. For pId_ 3, h is negated so the
                // rectangle extends toward −z, which puts it on the outer side of the goal in both
                // orientations.
                Vector3D goalpos = traPos_[2];
                float w = 80;
                float h = 24;
                if (tArea_.pId_ == 3)
                {
                    h *= -1;
                }
                goal_gpos[0] = new Vector3D(goalpos.x_ - w / 2, 0, goalpos.z_);
                goal_gpos[1] = new Vector3D(goalpos.x_ + w / 2, 0, goalpos.z_);
                goal_gpos[2] = new Vector3D(goalpos.x_ + w / 2, 0, goalpos.z_ + h);
                goal_gpos[3] = new Vector3D(goalpos.x_ - w / 2, 0, goalpos.z_ + h);
            }
        }

        /// <summary>
        /// 与えれる人工芝エリア上のボールを渡す
        /// </summary>
        public TBall GetBall(TPlayer player, int type)
        {
            // Normal mode always hands out the shared ball 0, and pass mode hands out the ball
            // paired by trainingId_[4]. Returns null for dribble-off or any other mode, and also
            // when no ball matches.
            if (tArea_.tMode_ == TArea.MODE_NORMAL)
            {
                return (TBall)tBallList_.ElementAt(0);
            }
            else if (tArea_.tMode_ == TArea.MODE_PASS)
            {
                return (TBall)tBallList_.ElementAt(player.trainingId_[4]);
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN)
            {
                //猛攻撃されてないプレイヤー
                if (!bririlin.unity.util.BitUtil.Check(player.flag_, 4))
                {
                    for (int i = 0; i < tBallList_.Size(); i++)
                    {
                        TBall tBall = (TBall)tBallList_.ElementAt(i);

                        //ボールが猛攻撃されている場合はＮＧ
                        if (!bririlin.unity.util.BitUtil.Check(tBall.flag_, 4))
                        {
                            return tBall;
                        }
                    }
                }

                //猛攻撃されているプレイヤー
                else
                {
                    for (int i = 0; i < tBallList_.Size(); i++)
                    {
                        TBall tBall = (TBall)tBallList_.ElementAt(i);

                        //このプレイヤーが持っているボール
                        if (tBall.t_owner_ != null &&
                            tBall.t_owner_.trainingId_[0] == player.trainingId_[0])
                        {
                            return tBall;
                        }
                    }
                }
            }
            else if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT)
            {
                //猛攻撃されてないプレイヤー
                if (!bririlin.unity.util.BitUtil.Check(player.flag_, 4))
                {
                    // Round-robin over the balls: the (i + 1 + n) % n formula steps through
                    // 0→1→2→0 when there are 3 balls. The list must not be empty, since the modulo
                    // and ElementAt both depend on its size.
                    TBall tBall = (TBall)tBallList_.ElementAt(ballIndex_);
                    ballIndex_ = (ballIndex_ + 1 + tBallList_.Size()) % tBallList_.Size();
                    return tBall;
                }

                //猛攻撃されているプレイヤー
                else
                {
                    for (int i = 0; i < tBallList_.Size(); i++)
                    {
                        TBall tBall = (TBall)tBallList_.ElementAt(i);

                        //このプレイヤーが持っているボール
                        if (tBall.t_owner_ != null &&
                            tBall.t_owner_.trainingId_[0] == player.trainingId_[0])
                        {
                            return tBall;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// プレイヤーにボール行為かゴールポストタッチの集合指令をセットする
        /// </summary>
        public void SetPlayerGatherPos()
        {
            // Queues the same gather commands as entering the gather state in ChangeState, but
            // without clearing existing scripts, so the commands are appended. Dribble-off waits
            // here start at 0 and step by 6 instead of starting at 15 and stepping by 15.
            if (tArea_.tMode_ == TArea.MODE_NORMAL)
            {
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                    player.goalPos_.x_ = GameUtil.RateConvert(STATE_NEW_STANDBY + 80 * i, 0, 99,
                        centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
                    player.goalPos_.z_ = centerPos_.z_;
                    player.AddCommandWait(GameUtil.Random(STATE_NEW_TRAINING_CHANGE));
                    player.AddCommandTrainigMoveGoalPos();
                    player.AddCommandChangeDirect(1 + i * 2);
                }
            }
            else if (tArea_.tMode_ == TArea.MODE_PASS)
            {
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                    player.goalPos_.x_ = GameUtil.RateConvert(30 + 40 * i, 0, 99,
                        centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
                    player.goalPos_.z_ = centerPos_.z_;
                    player.AddCommandWait(GameUtil.Random(STATE_NEW_TRAINING_CHANGE));
                    player.AddCommandTrainigMoveGoalPos();
                    player.AddCommandChangeDirect(2);
                    player.AddCommandFlagOn(131072);
                }
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_ON_WAN)
            {
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);

                    player.AddCommandDribbleOlderRegist();
                    player.AddCommandDribbleOlder();
                }
            }
            else if (tArea_.tMode_ == TArea.MODE_DOLIBBLE_OFF_WAN)
            {
                int waitCounter = 0;
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);

                    player.AddCommandWait(waitCounter);
                    waitCounter += 6;
                    player.AddCommandRunningRegist();
                }
            }
            else if (tArea_.tMode_ == TArea.MODE_CORNER_SHOOT)
            {
                for (int i = 0; i < tPlayerList_.Size(); i++)
                {
                    TPlayer player = (TPlayer)tPlayerList_.ElementAt(i);
                    //ゴールキーパー
                    if (i == 0)
                    {
                        player.AddCommandShootGK();
                    }
                    //セットプレイ
                    else
                    {
                        player.AddCommandShootOlderRegist();
                        player.AddCommandShootOlder();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a fixed per-mode limit: 2 for normal and pass, 5 for dribble-on and corner
        /// shoot, 100 for dribble-off, and 0 for any unknown mode.
        /// </summary>
        public static int GetAreaMaxNum(int trainingMode)
        {
            if (trainingMode == TArea.MODE_NORMAL)
            {
                return 2;
            }
            else if (trainingMode == TArea.MODE_PASS)
            {
                return 2;
            }
            else if (trainingMode == TArea.MODE_DOLIBBLE_ON_WAN)
            {
                return 5;
            }
            else if (trainingMode == TArea.MODE_DOLIBBLE_OFF_WAN)
            {
                return 100;
            }
            else if (trainingMode == TArea.MODE_CORNER_SHOOT)
            {
                return 5;
            }
            return 0;
        }
    }
}
