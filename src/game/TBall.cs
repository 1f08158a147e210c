/*
 * Runs the ball in a training drill: it moves the ball each frame, draws it with its shadow, and
 * hands it between training players for receives, passes and shots. Update_training either makes
 * the ball follow its holder or applies friction, gravity, bounces and a goal-box clamp.
 * Draw_training sets sprite positions from that state, and offsets the ball around a dribbling
 * holder. ReceiveBall and ReleaseBall switch ownership and the flag bits that Update_training and
 * SetPass/SetShoot rely on. Saving is split into two steps: Deserialize reads raw ids, and
 * Deserialize2 must run afterwards, once UserData's tPlayers_ exists, to turn those ids back into
 * player references.
 */
using java.io;
using java.util;
using bririlin.unity.m3d4.util3d;
using form;
using java.lang;
using bririlin.unity.ui;

namespace game {
    public class TBall : Ball {
        public int tId_;
        public TGroupArea tGroupArea_;
        /// <summary>
        /// Holder id read by Deserialize; -1 means no holder. It is kept only until Deserialize2
        /// resolves it.
        /// </summary>
        private int ownerId_;
        private int lastOwnerId_;
        public TPlayer t_owner_;
        public TPlayer t_lastOwner_;
        /// <summary>
        /// Shot target point set by SetShoot; GetToGoalLineTime measures against its z.
        /// </summary>
        public Vector3D g1 = new Vector3D();
        public Vector3D shoot_goalPos = new Vector3D();

        public TBall(int tId) {
            tId_ = tId;
        }
        /// <summary>
        /// Static scratch buffers, so every TBall instance shares them.
        /// </summary>
        private static int[] camera_pos_shadow = new int[2];
        /// <summary>
        /// Keeps the last dribble offset. Because it is static, every instance shares it.
        /// </summary>
        private static int[] camera_pos_dribble = new int[2];


        public void Init_training(TGroupArea tGroupArea) {
            tGroupArea_ = tGroupArea;
        }

        /// <summary>
        /// Writes the fields in a fixed order that Deserialize reads back one for one. Reorder both
        /// methods together or saved data will misalign. Holders are written as their
        /// trainingId_[0], or -1 when there is none.
        /// </summary>
        public void Serialize(OutputStream os) {
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)tId_);
            bririlin.unity.util.StreamUtil.WriteInt(os, frame_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)direct_);
            bririlin.unity.util.StreamUtil.WriteVector3D(os, pos_);
            bririlin.unity.util.StreamUtil.WriteVector3D(os, shadowPos_);
            bririlin.unity.util.StreamUtil.WriteVector3D(os, v_);
            bririlin.unity.util.StreamUtil.WriteVector3D(os, a_);
            bririlin.unity.util.StreamUtil.WriteInt(os, screen_pos_[0]);
            bririlin.unity.util.StreamUtil.WriteInt(os, screen_pos_[1]);
            bririlin.unity.util.StreamUtil.WriteInt(os, screen_shadowPos_[0]);
            bririlin.unity.util.StreamUtil.WriteInt(os, screen_shadowPos_[1]);
            bririlin.unity.util.StreamUtil.WriteInt(os, camera_pos_[0]);
            bririlin.unity.util.StreamUtil.WriteInt(os, camera_pos_[1]);
            bririlin.unity.util.StreamUtil.WriteFloat(os, v_len_);
            bririlin.unity.util.StreamUtil.WriteInt(os, flag_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)state_);
            bririlin.unity.util.StreamUtil.WriteInt(os, stateCnt_);
            if (t_owner_ == null) {
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)(-1));
            } else {
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)t_owner_.trainingId_[0]);
            }
            if (t_lastOwner_ == null) {
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)(-1));
            } else {
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)t_lastOwner_.trainingId_[0]);
            }
        }

        /// <summary>
        /// Reads the fields in Serialize's order. The holder references are cleared here because
        /// only their ids are known, so call Deserialize2 before using t_owner_ or t_lastOwner_.
        /// </summary>
        public void Deserialize(InputStream stream) {
            tId_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            frame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            direct_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            pos_ = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
            shadowPos_ = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
            v_ = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
            a_ = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
            screen_pos_[0] = bririlin.unity.util.StreamUtil.ReadInt(stream);
            screen_pos_[1] = bririlin.unity.util.StreamUtil.ReadInt(stream);
            screen_shadowPos_[0] = bririlin.unity.util.StreamUtil.ReadInt(stream);
            screen_shadowPos_[1] = bririlin.unity.util.StreamUtil.ReadInt(stream);
            camera_pos_[0] = bririlin.unity.util.StreamUtil.ReadInt(stream);
            camera_pos_[1] = bririlin.unity.util.StreamUtil.ReadInt(stream);
            v_len_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
            flag_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            stateCnt_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            ownerId_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            lastOwnerId_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            t_owner_ = null;
            t_lastOwner_ = null;
        }

        /// <summary>
        /// Looks the stored ids up in UserData's tPlayers_, so that array must already be loaded.
        /// An id of -1 leaves the reference null.
        /// </summary>
        public void Deserialize2()
        {
            if (ownerId_ != -1) {
                t_owner_ = UserData.GetInstance().tPlayers_[ownerId_];
            }
            if (lastOwnerId_ != -1) {
                t_lastOwner_ = UserData.GetInstance().tPlayers_[lastOwnerId_];
            }
        }

        public void Update_training() {
            // Wraps to 0 just before int.MaxValue, so the counter never overflows into negative
            // values.
            frame_ = (frame_ + 1) % int.MaxValue;
            savePosFrame_ = (savePosFrame_ + 1) % int.MaxValue;
            // Bit 64 skips air drag. ReceiveBall clears it together with the shoot bits.
            bool b7 = bririlin.unity.util.BitUtil.Check(flag_, 64);
            // Keeps the pre-move position for the goal-box tests below.
            old_pos.Set(pos_);
            if (t_owner_ != null) {
                // When the holder has bit 131072 set (heading, per the note in Draw_training), the
                // ball keeps flying under its own velocity. Otherwise it sticks to the holder.
                if (bririlin.unity.util.BitUtil.Check(t_owner_.flag_, 131072)) {
                    v_.Add(a_);
                    pos_.Add(v_);
                } else {
                    pos_.Set(t_owner_.pos_);
                }
            } else {
                float a, d;
                // On the ground, or with no vertical motion, only horizontal friction applies,
                // scaled by savePosFrame_ over 0–60 frames between 0.99 and 0.93.
                if (a_.y_ == 0 || v_.y_ == 0 || pos_.y_ <= 0) {
                    a = GameUtil.RateConvert((float)savePosFrame_, 0f, 60f, 0.99f, 0.93f, true);
                    d = GameUtil.RateConvert((float)savePosFrame_, 0f, 60f, 0.99f, 0.93f, true);
                    v_.x_ = v_.x_ * a;
                    v_.z_ = v_.z_ * d;
                } else {
                    if (!b7) {
                        // Long-pass gravity uses a stronger drag floor (0.96) than other flights
                        // (0.97). The span scales with fallTime_.
                        if (a_.y_ ==PASS_GRAVITY_LONG) {
                            a = GameUtil.RateConvert((float)savePosFrame_, 0f, (float)(fallTime_ * 100 / 100), 0.995f, 0.96f, true);
                            d = GameUtil.RateConvert((float)savePosFrame_, 0f, (float)(fallTime_ * 100 / 100), 0.995f, 0.96f, true);
                        } else {
                            a = GameUtil.RateConvert((float)savePosFrame_, 0f, (float)(fallTime_ * 100 / 100), 0.995f, 0.97f, true);
                            d = GameUtil.RateConvert((float)savePosFrame_, 0f, (float)(fallTime_ * 100 / 100), 0.995f, 0.97f, true);
                        }
                        v_.x_ = v_.x_ * a;
                        v_.y_ = v_.y_ * 0.995f;
                        v_.z_ = v_.z_ * d;
                    }
                }
                v_.Add(a_);
                pos_.Add(v_);
                // Horizontal speed only; the height component is ignored.
                v_len_ = (float)JMath.Sqrt(v_.x_ * v_.x_ + v_.z_ * v_.z_);
                // Mode 3 keeps the ball out of a box built from goal_gpos. b is set when the
                // ball's collision rect, at its old position and below height 15, hits the 80×24
                // rect at a3[3] (pId_ 2) or at a3[0] (other areas).
                if (tGroupArea_.tArea_.tMode_ == 3) {
                    bool b = false;
                    int[] a2 = udat_.GetCollisionData(0, 1);
                    Vector3D[] a3 = tGroupArea_.goal_gpos;
                    if (tGroupArea_.tArea_.pId_ == 2) {
                        if (GameUtil.ChRectHitRect(old_pos.x_ + a2[0], old_pos.z_ + a2[1], (float)a2[2], (float)a2[3], a3[3].x_, a3[3].z_, 80f, 24f, true) && old_pos.y_ < 15) {
                            b = true;
                        }
                    } else if (GameUtil.ChRectHitRect(old_pos.x_ + a2[0], old_pos.z_ + a2[1], (float)a2[2], (float)a2[3], a3[0].x_, a3[0].z_, 80f, 24f, true) && old_pos.y_ < 15) {
                        b = true;
                    }
                    // After a hit that started between a3[0].x_ and a3[1].x_, the new x is clamped
                    // into that range.
                    if (b && old_pos.x_ >= a3[0].x_ && old_pos.x_ <= a3[1].x_) {
                        if (pos_.x_ < a3[0].x_ || pos_.x_ > a3[1].x_) {
                            if (pos_.x_ < a3[0].x_) {
                                pos_.x_ = a3[0].x_;
                            }
                            if (pos_.x_ > a3[1].x_) {
                                pos_.x_ = a3[1].x_;
                            }
                        }
                    }
                    // With a hit in area 2, the ball cannot cross a3[3].z_ going +z. The other
                    // branch runs whenever b is false or pId_ is not 2, and stops a crossing going
                    // −z.
                    if (b && tGroupArea_.tArea_.pId_ == 2) {
                        if (old_pos.z_ <= a3[3].z_ && pos_.z_ > a3[3].z_) {
                            pos_.z_ = a3[3].z_;
                        }
                    } else if (old_pos.z_ >= a3[3].z_ && pos_.z_ < a3[3].z_) {
                        pos_.z_ = a3[3].z_;
                    }
                    if (b && pos_.y_ > 15) {
                        pos_.y_ = 15;
                    }
                }
            }
            // Counts down from the value set by ReleaseBall or a pass. On the update that takes it
            // to 0 or below, bit 8 turns back on. With RECEIVE_WAIT_MIN = N, that happens on the
            // Nth update.
            if (receive_wait >= 0) {
                receive_wait--;
                if (receive_wait <= 0) {
                    flag_ = bririlin.unity.util.BitUtil.On(flag_, 8);
                }
            }
            // Bounce: the dip below ground is mirrored, upward speed is halved and horizontal
            // speed is cut by 10%. Example: with v_.y_ −6, the new v_.y_ is 3, which is at least
            // 0.3, so the motion restarts through SetSavePos. With v_.y_ −0.4 it becomes 0.2 and
            // SetStop is called.
            if (pos_.y_ < 0) {
                boundNum_++;
                pos_.y_ *= -1;
                v_.y_ = -v_.y_ / 2;
                v_.x_ = v_.x_ * 0.9f;
                v_.z_ = v_.z_ * 0.9f;
                if (v_.y_ < 0.3f) {
                    SetStop();
                } else {
                    SetSavePos(pos_, v_, a_);
                }
                targetPId = -1;
            }
            Camera.ConvertGlobalToAddress(pos_, address_);
            Camera.ConvertGlobalToScreen(pos_, screen_pos_);
            // The shadow follows x and z only; its y is left untouched.
            shadowPos_.x_ = pos_.x_;
            shadowPos_.z_ = pos_.z_;
            Camera.ConvertGlobalToScreen(shadowPos_, screen_shadowPos_);
        }

        public void Draw_training(Graphics g) {
            // Bit 1 hides the ball entirely.
            if (bririlin.unity.util.BitUtil.Check(flag_, 1)) { return; }
            Camera.ConvertGlobalToCamera(pos_, camera_pos_);
            Camera.ConvertGlobalToCamera(shadowPos_, camera_pos_shadow);
            // Culls against the view using an 11×11 rect around the shadow, so a high ball whose
            // shadow is on screen still draws.
            if (!GameUtil.ChRectHitRect(camera_pos_shadow[0] - 5, camera_pos_shadow[1] - 11, 11, 11, GameForm.VIEW_X, GameForm.VIEW_Y, GameForm.VIEW_W, GameForm.VIEW_H, false)) {
                return;
            }
            int b = camera_pos_shadow[1];
            bool a5 = false;
            // Alternates sprite frame 0 and 1 every 6 frames. The dribble branch replaces this.
            int a2 = frame_ % 12 / 6;
            if (t_owner_ != null) {
                if (bririlin.unity.util.BitUtil.Check(t_owner_.flag_, 131072)) {
                    b += 3;//ヘディング
                } else if (t_owner_.seb_ == 14) {
                    // Draw also moves pos_ and direct_ onto the holder, so drawing changes ball
                    // state.
                    pos_.Set(t_owner_.pos_);
                    direct_ = t_owner_.direct_;
                    b += 3;
                } else {
                    pos_.Set(t_owner_.pos_);
                    direct_ = t_owner_.direct_;
                    float a = (float)50;
                    float a7 = (float)JMath.Sqrt(t_owner_.v_.x_ * t_owner_.v_.x_ + t_owner_.v_.z_ * t_owner_.v_.z_);
                    // Holder speed from 0 to 10 maps to a from 0 to 100. The dribble offset
                    // endpoints for the current direction are then blended by a.
                    a = GameUtil.RateConvert(a7, (float)0, (float)10, (float)0, (float)100, true);
                    int a8 = (int)GameUtil.RateConvert(a, (float)0, (float)100, DRIBBLE_DIRECT_DIS[direct_][0][0], DRIBBLE_DIRECT_DIS[direct_][1][0], true);
                    int a9 = (int)GameUtil.RateConvert(a, (float)0, (float)100, DRIBBLE_DIRECT_DIS[direct_][2][0], DRIBBLE_DIRECT_DIS[direct_][3][0], true);
                    int a10 = (int)GameUtil.RateConvert(a, (float)0, (float)100, DRIBBLE_DIRECT_DIS[direct_][0][1], DRIBBLE_DIRECT_DIS[direct_][1][1], true);
                    int a11 = (int)GameUtil.RateConvert(a, (float)0, (float)100, DRIBBLE_DIRECT_DIS[direct_][2][1], DRIBBLE_DIRECT_DIS[direct_][3][1], true);
                    // |a12 − 8| runs 8→0→8 over 16 frames, so the offset swings between the a8/a10
                    // and a9/a11 values.
                    int a12 = frame_ % 16;
                    int a13 = GameUtil.RateConvert(JMath.Abs(a12 - 8), 8, 0, a8, a9, true);
                    int a14 = GameUtil.RateConvert(JMath.Abs(a12 - 8), 8, 0, a10, a11, true);
                    float a15 = (float)JMath.Sqrt((camera_pos_dribble[0] - a13) * (camera_pos_dribble[0] - a13) + (camera_pos_dribble[1] - a14) * (camera_pos_dribble[1] - a14));
                    // Integer 3/4 scaling; for example, an offset of 10 becomes 7.
                    int c2 = a13 * 3 / 4;
                    int d2 = a14 * 3 / 4;
                    camera_pos_dribble[0] = c2;
                    camera_pos_dribble[1] = d2;
                    camera_pos_[0] += c2;
                    camera_pos_[1] += d2;
                    camera_pos_shadow[0] += c2;
                    camera_pos_shadow[1] += d2;
                    // Spin speed is only recomputed at the start of each 16-frame cycle, or when
                    // it is unset, running from 8 (slow holder) to 2 (fast).
                    if (rotate_ == 0 || a12 == 0) {
                        rotate_ = (int)GameUtil.RateConvert(a, (float)0, (float)100, (float)8, (float)2, true);
                    }
                    // Gives sprite frames 0–3, each held for rotate_ frames. With rotate_ 2 the
                    // sequence is 0,0,1,1,2,2,3,3.
                    a2 = frame_ % (rotate_ * 4) / rotate_;
                    b = camera_pos_[1];
                }
            }
            int a17 = 0;
            int a18 = 0;
            if (t_owner_ != null) {
                if (t_owner_.seb_ == 14) {
                    // For holder state seb_ 14, the draw key b and the SAVING_OFF offset depend on
                    // team and direction. Directions not listed keep row 0.
                    if (t_owner_.team_id_ == 0) { b += -1; } else { b++; }
                    int a6 = 0;
                    if (t_owner_.team_id_ == 0) {
                        if (t_owner_.direct_ == 3) { a6 = 0; } else if (t_owner_.direct_ == 0) { a6 = 1; } else if (t_owner_.direct_ == 1) { a6 = 2; }
                    } else if (t_owner_.direct_ == 3) { a6 = 0; } else if (t_owner_.direct_ == 2) { a6 = 1; } else if (t_owner_.direct_ == 1) { a6 = 2; }
                    a17 = Ball.SAVING_OFF[t_owner_.team_id_][a6][0];
                    a18 = Ball.SAVING_OFF[t_owner_.team_id_][a6][1];
                } else if (t_owner_.direct_ == 0 || t_owner_.direct_ == 3) { b--; } else { b++; }
            }
            // The ground shadow (object 8) is drawn only while the ball is free. The ball (object
            // 9) is always drawn.
            if (t_owner_ == null) {
                apdat_.InsertGameObject(8, 0, b, 2, 0, 4, camera_pos_shadow[0], camera_pos_shadow[1] + 1, a5,0);
            }
            apdat_.InsertGameObject(9, 0, b, 2, 0, a2, camera_pos_[0] + a17, camera_pos_[1] + a18, a5,0);
        }

        /// <summary>
        /// Gives the ball to player. Both get bit 4 (held), the ball snaps to the holder and bit 8
        /// is set at once. Clearing bits 112 drops the shoot bits (16 and 32) set by SetShoot and
        /// the no-drag bit 64.
        /// </summary>
        public void ReceiveBall(TPlayer player) {
            a_.x_ = 0;
            a_.z_ = 0;
            player.flag_ = bririlin.unity.util.BitUtil.On(player.flag_, 4);
            player.ballHaveTime_ = 0;
            player.ballDribbleTime_ = 0;
            flag_ = bririlin.unity.util.BitUtil.On(flag_, 4);
            t_owner_ = player;

            pos_.Set(t_owner_.pos_);
            receive_wait = 0;
            flag_ = bririlin.unity.util.BitUtil.On(flag_, 8);
            boundNum_ = 0;
            flag_ = bririlin.unity.util.BitUtil.Off(flag_, 112);
            targetPId = -1;
        }
        /// <summary>
        /// Does nothing unless the ball is held (bit 4). The current holder becomes t_lastOwner_,
        /// and bit 8 stays off until receive_wait runs down in Update_training.
        /// </summary>
        public void ReleaseBall(TPlayer player) {
            if (!bririlin.unity.util.BitUtil.Check(flag_, 4)) { return; }
            player.flag_ = bririlin.unity.util.BitUtil.Off(player.flag_, 4);
            player.ballHaveTime_ = 0;
            flag_ = bririlin.unity.util.BitUtil.Off(flag_, 4);
            t_lastOwner_ = t_owner_;
            t_owner_ = null;
            receive_wait = RECEIVE_WAIT_MIN;
            flag_ = bririlin.unity.util.BitUtil.Off(flag_, 8);
            boundNum_ = 0;
        }

        /// <summary>
        /// Rolls a ground pass at the other player of the pair, chosen as index 1 − trainingId_[4]
        /// in the area's player list. The direction is normalised and scaled to the pass speed.
        /// Example: ball at (0,0), partner at (30,40), speed 5 gives a distance of 50 and a v_ of
        /// (3, 0, 4).
        /// </summary>
        public void SetPassDataTraining(TPlayer player, int pass_mode, bool jamp) {
            v_.Set(0, 0, 0);
            a_.Set(0, 0, 0);
            TPlayer t_pass_to_player = (TPlayer)player.tGroupArea_.tPlayerList_.ElementAt(1 - player.trainingId_[4]);
            temp_pos.x_ = t_pass_to_player.pos_.x_;
            temp_pos.z_ = t_pass_to_player.pos_.z_;

            float a = (float)JMath.Sqrt((temp_pos.x_ - pos_.x_) * (temp_pos.x_ - pos_.x_) + (temp_pos.z_ - pos_.z_) * (temp_pos.z_ - pos_.z_));
            float a2 = data.PlayerData.GetPassSpeed(player);
            v_.x_ = a2 * (temp_pos.x_ - pos_.x_) / a;
            v_.y_ = 0;
            v_.z_ = a2 * (temp_pos.z_ - pos_.z_) / a;
            SetSavePos(pos_, v_, a_);
            receive_wait = RECEIVE_WAIT_MIN;
        }

        /// <summary>
        /// Aims at a random x within ±40 of goal_center at the goal's z. Example: a roll of 0 gives
        /// goal_center.x_ − 40, and 99 gives + 40. Horizontal speed and launch speed come from the
        /// player's shooting pose, under gravity −0.1.
        /// </summary>
        public void SetShoot(Player player, Vector3D goal_center) {
            
            v_.Set(0, 0, 0);
            a_.Set(0, 0, 0);
            int random = GameUtil.Random(100);
            g1.x_ = GameUtil.RateConvert((float)random, 0f, 99f, goal_center.x_ - 40, goal_center.x_ + 40, true);
            g1.z_ = goal_center.z_;
            int pose_id = data.PlayerData.GetPlayerBodyPoseEva(player, 10);
            float a2 = data.PlayerData.GetShootSpeed(player, pose_id);
            float a = (float)JMath.Sqrt((g1.x_ - pos_.x_) * (g1.x_ - pos_.x_) + (g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));
            v_.x_ = a2 * (g1.x_ - pos_.x_) / a;
            v_.z_ = a2 * (g1.z_ - pos_.z_) / a;
            int a3 = pose_id;
            float a4 = data.PlayerData.GetShootV0y(player,a3);
            v_.y_ = a4;
            a_.y_ = -0.1f;
            shoot_goalPos.Set(g1);
            // 48 sets bits 16 and 32. ChBallDirectHere tests bit 32.
            flag_ = bririlin.unity.util.BitUtil.On(flag_, 48);
            SetSavePos(pos_, v_, a_);
        }
        /// <summary>
        /// True only during a shot (bit 32) when the ball is still on the far side of tPlayer in z
        /// and moving toward them. The direction depends on whether the area's pId_ is 2.
        /// </summary>
        public bool ChBallDirectHere(TPlayer tPlayer) {
            if (bririlin.unity.util.BitUtil.Check(flag_, 32/*FLAG_SHOOT*/)) {
                if (tPlayer.tGroupArea_.tArea_.pId_ == 2) {
                    if(pos_.z_ < tPlayer.pos_.z_ && v_.z_ > 0){
                        return true;
                    }
                } else {
                    if(pos_.z_ > tPlayer.pos_.z_ && v_.z_ < 0){
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Frames until z reaches g1.z_, truncated toward zero, or −1 with no z motion. Example:
        /// g1.z_ 300, pos_.z_ 100, v_.z_ 8 gives 25. The result is negative when the ball moves
        /// away.
        /// </summary>
        public override int GetToGoalLineTime(Player player) {
            if (v_.z_ == 0) {
                return -1;
            }
            return (int)((g1.z_ - pos_.z_) / v_.z_);
        }
    }
}
