/*
 * Runs one footballer in a match and is also the base of the training figures. Each frame
 * Update_match advances the counters, plays the head of the script_ command queue, and calls Think
 * only when the queue is empty during play. Think picks the ball holder's shot, cross, pass or
 * dribble, the keeper's dive or guard, the receiver's run, the chaser's press, or a formation
 * walk. Kick, Dive, Head, Sliding, Down and GoalAction clear the queue and enqueue commands that
 * Script plays out over later frames, using the shared seb_startPos, seb_v and seb_ay. Draw_match
 * queues the shadow and figure for the z-sort, and Draw later renders them from draw_param.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using java.util;
using main;
using form;

namespace game
{
	/// <summary>
	/// One player of a match, and the base of the training and display figures (TPlayer).
	/// </summary>
	public class Player
	{
		//	スクリプトコマンド（TPlayer.SCR_* と同じ番号）
		private const int SCR_WAIT = 1;
		private const int SCR_CHANGE_SEB = 3;
		private const int SCR_CHANGE_DIRECT = 4;
		private const int SCR_FLAG_ON = 6;
		private const int SCR_FLAG_OFF = 7;
		private const int SCR_KICK = 8;
		private const int SCR_SAVING = 9;
		private const int SCR_SLIDING = 10;
		private const int SCR_HEAD = 11;
		private const int SCR_THROWIN = 13;
		private const int SCR_GOAL_GLAD = 14;
		private const int SCR_GOAL_SAD = 15;
		private const int SCR_DOWN = 16;

		//	flag_
		public const int FLG_TRA_LIFTING = 0x20000;
		public const int AURA = 0x40000;

		//	actId_
		public const int ACT_FORMATION = 0;
		/// <summary>
		/// Think and Update_match set these to record what the player is doing; they do not pick
		/// the behaviour.
		/// </summary>
		public const int ACT_BALL = 1;
		public const int ACT_PRESS = 2;
		public const int ACT_RECEIVE = 3;
		public const int ACT_LOOSEBALL = 4;

		//	アニメの区切りフレーム（最後が全体の長さ）
		public static int[] SEB_H_KICK_ANIME = new int[]{ 3, 6, 9 };
		public static int[] SEB_H_SAVING_ANIME = new int[]{ 16, 30 };
		public static int[] SEB_H_SLIDING_ANIME = new int[]{ 4, 16 };
		public static int[] SEB_H_HEAD_ANIME = new int[]{ 6, 12 };
		public static int[] SEB_H_GOALGLAD_ANIME = new int[]{ 12, 16 };

		//	セブン（動きの種類）
		public static readonly string[] SEB_NAME = new string[]
		{
			"立ち", "キック", "スロー", "ジャンプ", "歓声", "スライディング", "転倒", "悲しみ", "歩き",
			"トラップ", "走り", "ヘディング", "GK立ち", "GKキャッチ", "GKセービング", "ボレー", "監督ジャンプ"
		};
		//	セブンごとの1方向のフレーム数
		public static readonly int[] SEB_FRAME_NUM = new int[]{ 1, 3, 2, 2, 2, 3, 2, 2, 4, 2, 4, 2, 1, 2, 3, 3, 2 };
		public static int[] SEBH_TO_RESHUMANSEB = new int[]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
		/// <summary>
		/// Body offsets start at zero. Head offsets start at {0, -12} for every seb, direction and
		/// frame, so the head is drawn 12 px above the body origin.
		/// </summary>
		public static int[][] body_off = MakeBodyOff();
		public static int[][][][] head_off = MakeHeadOff();
		//	顔画像はresHumanHead_のこの番号から
		public const int HEAD_IMG_OFF = 300;

		public static int[] PLAYER_EFLIST = new int[]{ -1, 0, 1 };
		public static string[] PLAYER_EFLIST_NAME = new string[]{ "なし", "シュート", "チャージ" };

		public static UserData udat_;
		public static AppData apdat_;
		public static Canvas canvas_;
		public static int[] camera_pos = new int[2];
		private static int[] camera_pos_shadow = new int[2];
		private static Vector3D tmp_pos = new Vector3D();

		public int obj_type_;
		public int pData_id_ = -1;
		public int p_id_;
		public int team_id_;
		public int tData_id_;
		public int role_;
		public int frame_;
		public int direct_;
		public int seb_;
		public int sebCnt_;
		public int faceImg_;
		public int bodyImg_;
		public Vector script_ = new Vector();
		public int insertScriptIndex_ = -1;
		public Vector3D pos_ = new Vector3D();
		public Vector3D shadowPos_ = new Vector3D();
		public Vector3D goalPos_ = new Vector3D();
		public Vector3D formationGo_ = new Vector3D();
		public Vector3D v_ = new Vector3D();
		public Vector3D seb_startPos = new Vector3D();
		public Vector3D seb_v = new Vector3D();
		public float seb_ay;
		public int[] formation_ = new int[2];
		public int[][] formation_param_ = JTool.MakeArray<int[][]>(new int[]{ 5, 2 });
		public int[][] formation_address_ = JTool.MakeArray<int[][]>(new int[]{ 5, 2 });
		public int[] address_ = new int[2];
		public int[] mostEvaAddres_ = new int[2];
		public int[] screen_pos_ = new int[2];
		public int notMoveCnt_;
		public int flag_;
		public int state_;
		public int stateCnt_;
		public int actId_;
		public int coliState_;			// タックルの間隔
		public int coliBallState_;
		public int physical_hp_;
		public int[] directBox_ = new int[4];
		public int ballHaveTime_;
		public int ballDribbleTime_;
		public int[] draw_param = new int[7];

		//	PlayerData.SetGameData が設定する
		public float speed_min, speed_max, pass_data, throuhPass_data, longPass_data, shoot_min, shoot_max;
		public float shootV0y_min, shootV0y_max, trapball_data, keeperJmap_data, jamp_data, jamptop_data;
		public int headShootUpRadRate, chargeDamage_body, chargeDamage_sliding, physicalHp_data, catch_data;
		public int slidingRate_data, shootTrap_data;

		/// <summary>
		/// The constructor stores the singletons in static fields, so every Player and TPlayer
		/// shares the same udat_ and apdat_.
		/// </summary>
		public Player(int obj_type)
		{
			obj_type_ = obj_type;
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}

		private static int[][] MakeBodyOff()
		{
			int[][] t = new int[SEB_FRAME_NUM.Length][];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = new int[]{ 0, 0 };
			}
			return t;
		}

		private static int[][][][] MakeHeadOff()
		{
			int[][][][] t = new int[SEB_FRAME_NUM.Length][][][];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = new int[4][][];
				for (int d = 0; d < 4; d++)
				{
					t[i][d] = new int[SEB_FRAME_NUM[i]][];
					for (int f = 0; f < SEB_FRAME_NUM[i]; f++)
					{
						t[i][d][f] = new int[]{ 0, -12 };
					}
				}
			}
			return t;
		}

		/// <summary>
		/// Sets up a match player: side, index in the team, PlayerData, formation cell {lateral,
		/// depth} and body image.
		/// </summary>
		public void Init_match(int teamId, int pId, int pDataId, int[] formation, int bodyImg, int tDataId)
		{
			team_id_ = teamId;
			p_id_ = pId;
			pData_id_ = pDataId;
			tData_id_ = tDataId;
			formation_[0] = formation[0];
			formation_[1] = formation[1];
			bodyImg_ = bodyImg;
			// Index 0 is the keeper (role 0). Otherwise role follows the formation depth: 6 or
			// more gives 1, 3 to 5 gives 2, below 3 gives 3. For example, depth 4 gives role 2.
			role_ = pId == 0 ? 0 : formation[1] >= 6 ? 1 : formation[1] >= 3 ? 2 : 3;
			// Direction codes follow SetDirect: 0 is +z, 1 is +x, 2 is -z, 3 is -x. Team 0 starts
			// facing +z, the way it attacks, and team 1 faces -z.
			direct_ = teamId == 0 ? 0 : 2;
			// Flag 2 lets GetAnimeFrame animate; without it every sprite stays on frame 0.
			flag_ = BitUtil.On(0, 2);

			data.PlayerData pd = apdat_.pData_[pDataId];
			faceImg_ = pd.faceImg_;
			pd.SetGameData(this);
			physical_hp_ = data.PlayerData.GetPhysicalHpMax(this);
		}

		// ---------------------------------------------------------------- script

		public void AddCommand(int[] cmd)
		{
			// Outside Script the index is -1 and commands go to the end of the queue. While Script
			// runs it is 1, so new commands go right behind the running head, and the
			// post-increment keeps several inserts in the order they were added.
			if (insertScriptIndex_ < 0)
			{
				script_.AddElement(cmd);
			}
			else
			{
				script_.InsertElementAt(cmd, insertScriptIndex_++);
			}
		}

		public void AddCommandWait(int wait)
		{
			AddCommand(new int[]{ SCR_WAIT, wait, 0 });
		}

		public void AddCommandChangeSeb(int seb)
		{
			AddCommand(new int[]{ SCR_CHANGE_SEB, seb });
		}

		public void AddCommandChangeDirect(int direct)
		{
			AddCommand(new int[]{ SCR_CHANGE_DIRECT, direct });
		}

		public void AddCommandFlagOn(int flag)
		{
			AddCommand(new int[]{ SCR_FLAG_ON, flag });
		}

		public void AddCommandFlagOff(int flag)
		{
			AddCommand(new int[]{ SCR_FLAG_OFF, flag });
		}

		public void ClearScript()
		{
			script_.RemoveAllElements();
		}

		public int[] GetFirstScript()
		{
			if (script_.Size() == 0)
			{
				return null;
			}
			return (int[])script_.FirstElement();
		}

		public void ChangeState(int state)
		{
			state_ = state;
			stateCnt_ = 0;
		}

		/// <summary>
		/// Runs the head of the command queue. Instant commands remove themselves and go on; a
		/// command that lasts several frames stays at the head.
		/// </summary>
		public virtual bool Script()
		{
			// Instant commands remove themselves and continue, so several can run in one frame. A
			// command that lasts reaches the break at the end of the loop and stays at the head.
			// The method always returns false.
			while (script_.Size() > 0)
			{
				try
				{
					insertScriptIndex_ = 1;
					int[] buf = GetFirstScript();
					int cmd = buf[0];
					if (cmd == SCR_CHANGE_SEB)
					{
						// Resetting sebCnt_ here matters: Dive, Head and Sliding enqueue this
						// before their timed command, so that command starts counting from 0 in
						// the same pass.
						seb_ = buf[1];
						sebCnt_ = 0;
						frame_ = 0;
						flag_ = BitUtil.On(flag_, 2);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (cmd == SCR_KICK || cmd == SCR_THROWIN)
					{
						//	buf[1] は開始済みの印
						if (buf.Length == 1)
						{
							// The second element marks the command as started, so seb_ and sebCnt_
							// are reset only on the first pass.
							script_.SetElementAt(new int[]{ cmd, 1 }, 0);
							seb_ = cmd == SCR_KICK ? 1 : 2;
							sebCnt_ = 0;
						}
						// Update_match adds 1 to sebCnt_ before Script runs, so the kick or throw
						// ends on the ninth frame after it started. The figure then stands.
						if (sebCnt_ >= SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1])
						{
							seb_ = 0;
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (cmd == SCR_SAVING)
					{
						// Horizontal motion runs at full seb_v until frame 16, then at a third of
						// that speed. For example, with seb_v.x_ = 3 the offset is 48 at frame 16
						// and 54 at frame 22.
						int peak = SEB_H_SAVING_ANIME[0];
						if (sebCnt_ < peak)
						{
							pos_.x_ = seb_startPos.x_ + seb_v.x_ * sebCnt_;
							pos_.z_ = seb_startPos.z_ + seb_v.z_ * sebCnt_;
						}
						else
						{
							pos_.x_ = seb_startPos.x_ + seb_v.x_ * peak + seb_v.x_ / 3 * (sebCnt_ - peak);
							pos_.z_ = seb_startPos.z_ + seb_v.z_ * peak + seb_v.z_ / 3 * (sebCnt_ - peak);
						}
						// This is the closed form of v += a; y += v from 0: y(n) = n*v +
						// a*n(n+1)/2. With Dive's values v = 2.5 and a = -0.3125, y(8) = 8.75, and
						// y(16) = -2.5 is clamped to 0, so the keeper is on the ground again
						// before the command ends at 30.
						pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
						if (pos_.y_ < 0)
						{
							pos_.y_ = 0;
						}
						if (sebCnt_ >= SEB_H_SAVING_ANIME[SEB_H_SAVING_ANIME.Length - 1])
						{
							flag_ = BitUtil.Off(flag_, 8);
							pos_.y_ = 0;
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (cmd == SCR_SLIDING)
					{
						if (sebCnt_ < SEB_H_SLIDING_ANIME[0])
						{
							pos_.x_ += seb_v.x_;
							pos_.z_ += seb_v.z_;
						}
						if (sebCnt_ >= SEB_H_SLIDING_ANIME[SEB_H_SLIDING_ANIME.Length - 1])
						{
							flag_ = BitUtil.Off(flag_, 48);
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (cmd == SCR_HEAD)
					{
						// Head's values are v = 8*2/6 ≈ 2.67 and a ≈ -0.44. They give y(6) ≈ 6.7
						// and y(11) ≈ 0. At 12 the value turns negative, but that same pass ends
						// the command and sets y to 0.
						pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
						if (sebCnt_ >= SEB_H_HEAD_ANIME[SEB_H_HEAD_ANIME.Length - 1])
						{
							flag_ = BitUtil.Off(flag_, 64);
							pos_.y_ = 0;
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (cmd == SCR_GOAL_GLAD)
					{
						//	キューが消されるまで跳び続ける
						int cnt = sebCnt_ % SEB_H_GOALGLAD_ANIME[1];
						// Each 16-frame cycle jumps with the same arc as a header, back near the
						// ground by frame 11, clamped at 0 until frame 15, and then starts again.
						float vy = GameUtil.SetVStop(8.0f, SEB_H_GOALGLAD_ANIME[0] / 2);
						float ay = GameUtil.SetAStop(8.0f, SEB_H_GOALGLAD_ANIME[0] / 2);
						pos_.y_ = vy * cnt + ay * cnt * (cnt + 1) / 2;
						if (pos_.y_ < 0)
						{
							pos_.y_ = 0;
						}
					}
					else if (cmd == SCR_GOAL_SAD)
					{
						seb_ = 7;
						sebCnt_ = 0;
						script_.RemoveElementAt(0);
						continue;
					}
					else if (cmd == SCR_DOWN)
					{
						if (seb_ != 6)
						{
							seb_ = 6;
							sebCnt_ = 0;
						}
						// buf is the array stored in the queue, so the countdown persists between
						// frames. For example, Down(3) stays down for three passes and stands on
						// the third; a time of 1 or less ends on the first pass.
						buf[1]--;
						if (buf[1] <= 0)
						{
							seb_ = 0;
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else
					{
						// Any command with no case above, such as wait or flag on/off here, is
						// dropped without effect and the loop moves on.
						script_.RemoveElementAt(0);
						continue;
					}
				}
				finally
				{
					// The finally block restores append mode on every exit path, including
					// continue and break.
					insertScriptIndex_ = -1;
				}
				break;
			}
			return false;
		}

		// ---------------------------------------------------------------- movement

		public void Move(Vector3D goal, int opt)
		{
			Move(goal, opt, 50, false);
		}

		/// <summary>
		/// One step towards goal (x/z) at PlayerData.GetSpeed for speedEva; avoid steers round
		/// other trainees. Sets v_, direct_ and the walk/stand sprite.
		/// </summary>
		public void Move(Vector3D goal, int opt, int speedEva, bool avoid)
		{
			// The step length comes from the speed for speedEva, adjusted by the aura.
			float speed = data.PlayerData.GetSpeed(this, speedEva);
			speed = data.PlayerData.AuraUpdate(this, speed, data.PlayerData.AURAID_SPEED);
			float dx = goal.x_ - pos_.x_;
			float dz = goal.z_ - pos_.z_;
			float len = (float)java.lang.JMath.Sqrt(dx * dx + dz * dz);
			// When the goal is within one step, the player lands exactly on it. Otherwise the step
			// is scaled to speed. For example, a goal 30 px away at speed 4 gives a step of 4
			// along the line to it.
			if (len <= speed || len == 0)
			{
				v_.Set(dx, 0, dz);
			}
			else
			{
				v_.Set(dx * speed / len, 0, dz * speed / len);
			}
			if (avoid && udat_.tPlayers_ != null)
			{
				for (int i = 0; i < udat_.tPlayers_.Length; i++)
				{
					TPlayer o = udat_.tPlayers_[i];
					if (o == null || o == this || BitUtil.Check(o.flag_, 1))
					{
						continue;
					}
					float ox = o.pos_.x_ - (pos_.x_ + v_.x_);
					float oz = o.pos_.z_ - (pos_.z_ + v_.z_);
					if (ox * ox + oz * oz < 14 * 14)
					{
						//	ぶつかりそうなら相手と反対の横へ
						float side = -v_.z_ * ox + v_.x_ * oz > 0 ? -1 : 1;
						// The step is v + side*(-v.z, v.x) times 0.7, a 45° turn away from the
						// other trainee at about 0.99 of the speed (0.7*√2). Only the first
						// trainee within 14 px is considered.
						v_.Set((v_.x_ - side * v_.z_) * 0.7f, 0, (v_.z_ + side * v_.x_) * 0.7f);
						break;
					}
				}
			}
			pos_.x_ += v_.x_;
			pos_.z_ += v_.z_;
			// A zero step keeps the old facing, which Think and Think_keeper rely on when they set
			// direct_ after a still frame.
			if (v_.x_ != 0 || v_.z_ != 0)
			{
				SetDirect(v_.x_, v_.z_);
			}
			// Only the stand (0) and run (10) sprites are switched here. A running player drops to
			// standing on the frame it arrives, and action sprites such as a kick are left alone.
			if (seb_ == 0 || seb_ == 10)
			{
				seb_ = len > speed ? 10 : 0;
			}
		}

		private void SetDirect(float dx, float dz)
		{
			// The larger axis wins; a tie, such as a diagonal step, faces along z.
			if (java.lang.JMath.Abs(dx) > java.lang.JMath.Abs(dz))
			{
				direct_ = dx > 0 ? 1 : 3;
			}
			else
			{
				direct_ = dz > 0 ? 0 : 2;
			}
		}

		// ---------------------------------------------------------------- drawing

		public int SetDrawParam(int seb, int frame)
		{
			// A PlayerData entry takes priority over faceImg_; figures without one (pData_id_ -1)
			// use the field.
			int face = faceImg_;
			if (pData_id_ >= 0)
			{
				face = apdat_.pData_[pData_id_].faceImg_;
			}
			return SetDrawParam(face, bodyImg_, seb, frame);
		}

		/// <summary>
		/// Fills draw_param (face, body, sprite set, frame, direction, seb, depth offset) and
		/// returns the frame, which Draw gets back. frame -1 animates from sebCnt_.
		/// </summary>
		public int SetDrawParam(int face, int body, int seb, int frame)
		{
			if (frame < 0)
			{
				frame = GetAnimeFrame(seb);
			}
			// Frames past the seb's count are clamped to its last frame. draw_param[6] is always 0
			// here.
			if (frame >= SEB_FRAME_NUM[seb])
			{
				frame = SEB_FRAME_NUM[seb] - 1;
			}
			draw_param[0] = face;
			draw_param[1] = body;
			draw_param[2] = SEBH_TO_RESHUMANSEB[seb];
			draw_param[3] = frame;
			draw_param[4] = direct_;
			draw_param[5] = seb;
			draw_param[6] = 0;
			return frame;
		}

		private int GetAnimeFrame(int seb)
		{
			if (!BitUtil.Check(flag_, 2))
			{
				return 0;
			}
			int[] t = null;
			// One-shot sebs use their threshold tables. Seb 3, the jump, shows frame 1 for the
			// first 12 of every 16 frames, in step with the goal jump.
			if (seb == 1 || seb == 2) t = SEB_H_KICK_ANIME;
			else if (seb == 5) t = SEB_H_SLIDING_ANIME;
			else if (seb == 11) t = SEB_H_HEAD_ANIME;
			else if (seb == 14) t = SEB_H_SAVING_ANIME;
			else if (seb == 3) return sebCnt_ % SEB_H_GOALGLAD_ANIME[1] < SEB_H_GOALGLAD_ANIME[0] ? 1 : 0;
			if (t == null)
			{
				// Looping sebs hold each image for 3 frames. For example, running (4 frames) at
				// frame_ 9 shows frame 3, and at 12 it shows frame 0.
				return frame_ / 3 % SEB_FRAME_NUM[seb];
			}
			int f = 0;
			while (f < t.Length - 1 && sebCnt_ >= t[f])
			{
				f++;
			}
			return f;
		}

		/// <summary>
		/// Draws body and head at camera x, y (the feet) with the values SetDrawParam prepared.
		/// </summary>
		public void Draw(Graphics g, int x, int y, int param, bool game)
		{
			AppData ap = apdat_;
			int seb = draw_param[5];
			int dir = draw_param[4];
			int bx = x + body_off[seb][0];
			int by = y + body_off[seb][1];
			Image body = GetImage(ap.resHuman2_, draw_param[1]);
			if (body != null)
			{
				// param is the frame that SetDrawParam returned to Draw_match. For example,
				// running in direction 2 at frame 1 draws cell 2*4+1 = 9. A missing image skips
				// only that part.
				ap.DrawSeb(g, bx, by, ap.resHuman2_.seb[draw_param[2]], body, dir * SEB_FRAME_NUM[seb] + param);
			}
			// Heads have one cell per direction in the head resource's seb 0; the face id is
			// offset by HEAD_IMG_OFF.
			Image head = GetImage(ap.resHumanHead_, HEAD_IMG_OFF + draw_param[0]);
			if (head != null)
			{
				int[] off = head_off[seb][dir][param];
				ap.DrawSeb(g, bx + off[0], by + off[1], ap.resHumanHead_.seb[0], head, dir);
			}
		}

		private static Image GetImage(ResourceManager res, int index)
		{
			if (res == null || index < 0 || index >= res.img.Length)
			{
				return null;
			}
			return res.img[index];
		}

		/// <summary>Puts the shadow and the player into the z-sort list.</summary>
		public void Draw_match(Graphics g)
		{
			// The figure is placed at pos_, including its height, and the shadow at the same x/z
			// on the ground.
			Camera.ConvertGlobalToCamera(pos_, camera_pos);
			shadowPos_.Set(pos_.x_, 0, pos_.z_);
			Camera.ConvertGlobalToCamera(shadowPos_, camera_pos_shadow);
			if (!GameUtil.ChRectHitRect(camera_pos[0] - 7, camera_pos[1] - 20, 14, 20,
					SoccerForm.VIEW_X, SoccerForm.VIEW_Y, SoccerForm.VIEW_W, SoccerForm.VIEW_H, false))
			{
				return;
			}
			// Both entries are sorted by the shadow's ground line, so a jumping player keeps its
			// depth order.
			int prio = camera_pos_shadow[1] + 1;
			apdat_.InsertGameObject(8, 0, prio, 2, 0, 4, camera_pos_shadow[0], camera_pos_shadow[1] + 1, false, 0);
			apdat_.InsertGameObject(1, team_id_ * 100 + p_id_, prio, 0, 0, 0, camera_pos[0], camera_pos[1], false, SetDrawParam(seb_, -1));
		}

		// ---------------------------------------------------------------- match

		/// <summary>One match frame: animation, commands, decisions and movement.</summary>
		public void Update_match()
		{
			// The modulus wraps the counters back to 0 at int.MaxValue instead of overflowing.
			frame_ = (frame_ + 1) % int.MaxValue;
			sebCnt_ = (sebCnt_ + 1) % int.MaxValue;
			if (coliState_ > 0)
			{
				coliState_--;
			}
			bool have = BitUtil.Check(flag_, Ball.FLG_HAVEBALL);
			if (have)
			{
				ballHaveTime_++;
				ballDribbleTime_++;
			}
			// v_ starts each frame at zero, so when Script or a branch below does not move the
			// player, the "standing still" checks see a zero step.
			v_.Set(0, 0, 0);
			Script();

			GameManager gm = udat_.gm_;
			// Queued commands take priority: decisions and formation walks run only with an empty
			// queue. gm.state_ 0 is open play, 1 to 5 walk non-holders to formationGo_, and other
			// states only stop the run sprite.
			if (script_.Size() == 0)
			{
				if (gm.state_ == 0)
				{
					Think();
				}
				else if (gm.state_ <= 5 && !have)
				{
					actId_ = ACT_FORMATION;
					Move(formationGo_, -1, 60, false);
				}
				else if (seb_ == 10)
				{
					seb_ = 0;
				}
			}
			Camera.ConvertGlobalToAddress(pos_, address_);
			Camera.ConvertGlobalToScreen(pos_, screen_pos_);
		}

		private void Think()
		{
			Ball ball = udat_.ball_;
			Team team = udat_.teams_[team_id_];
			// Team 0 attacks towards z = +900 and team 1 towards -900; dir multiplies every z test
			// below.
			int dir = team_id_ == 0 ? 1 : -1;
			// The keeper's catch stance, seb 14, is dropped once the keeper no longer holds the
			// ball, which also ends a dive's pose.
			if (seb_ == 14 && !BitUtil.Check(flag_, Ball.FLG_HAVEBALL))
			{
				seb_ = 0;
			}
			if (BitUtil.Check(flag_, Ball.FLG_HAVEBALL))
			{
				actId_ = ACT_BALL;
				Think_ball(ball, team, dir);
			}
			else if (p_id_ == 0)
			{
				Think_keeper(ball, dir);
			}
			else if (team.GetReceiver() == this)
			{
				actId_ = ACT_RECEIVE;
				Move(BitUtil.Check(ball.flag_, Ball.FLG_JAMP) ? ball.receiverPos_ : ball.pos_, -1, 100, false);
			}
			else if (team.chaser_ == this)
			{
				actId_ = ball.owner_ != null ? ACT_PRESS : ACT_LOOSEBALL;
				Move(ball.owner_ != null ? ball.owner_.pos_ : ball.pos_, -1, 95, false);
			}
			else
			{
				actId_ = ACT_FORMATION;
				Move(formationGo_, -1, 60, false);
				if (v_.x_ == 0 && v_.z_ == 0)
				{
					SetDirect(ball.pos_.x_ - pos_.x_, ball.pos_.z_ - pos_.z_);
				}
			}
		}

		/// <summary>With the ball: shoot in range, cross from the wing, pass when pressed or after
		/// holding long enough, else dribble on.</summary>
		private void Think_ball(Ball ball, Team team, int dir)
		{
			if (p_id_ == 0)
			{
				seb_ = 14;
				if (ballHaveTime_ >= 40 && !Pass(team, dir, 700))
				{
					Kick(Ball.PASSMODE_CLEAR, 0, true, data.PlayerData.ACTSCORE_CLEAR);
				}
				return;
			}
			// gx and gz point from the player to the goal mouth at (0, dir*900).
			float gx = -pos_.x_;
			float gz = dir * 900 - pos_.z_;
			float goalLen = (float)java.lang.JMath.Sqrt(gx * gx + gz * gz);
			Player opp = GetNearestOpponent(pos_);
			float oppLen = Length(opp.pos_, pos_);
			// A shot comes within 330 px once the ball has been held 4 frames, or within 500 px
			// with a 1-in-60 chance each frame.
			if ((goalLen < 330 && ballHaveTime_ >= 4) || (goalLen < 500 && GameUtil.Random(60) == 0))
			{
				ball.SetShoot(this, Ball.SHOOTMODE_KICK);
				ball.ReleaseBall(this);
				apdat_.pData_[pData_id_].SetActScore(data.PlayerData.ACTSCORE_SHOOT);
				apdat_.AddEffectShoot(screen_pos_[0], screen_pos_[1]);
				ClearScript();
				AddCommand(new int[]{ SCR_KICK });
				return;
			}
			// A cross comes from wide (|x| > 260) and deep in the opponent half (dir*z > 560).
			if (java.lang.JMath.Abs(pos_.x_) > 260 && dir * pos_.z_ > 560 && ballHaveTime_ >= 6)
			{
				Kick(Ball.PASSMODE_CENTERING, 0, true, data.PlayerData.ACTSCORE_CENTERING);
				return;
			}
			//	押し上げが小さいほど長くドリブルする
			int limit = GameUtil.RateConvert(team.amefto_pz, 0, 400, 80, 20);
			if (ballHaveTime_ >= limit || (oppLen < 50 && ballHaveTime_ >= 8))
			{
				// A failed pass falls through to a clearance only in the own third under pressure;
				// otherwise the player keeps dribbling.
				if (Pass(team, dir, team.amefto_pz >= 250 ? 900 : 500))
				{
					return;
				}
				if (dir * pos_.z_ < -500 && oppLen < 50)
				{
					Kick(Ball.PASSMODE_CLEAR, 0, true, data.PlayerData.ACTSCORE_CLEAR);
					return;
				}
			}
			// The dribble drifts 3% towards the centre, sidesteps 50 px away from an opponent
			// within 90, and heads 60 px forward, clamped to |x| ≤ 420 and |z| ≤ 880.
			float tx = pos_.x_ * 0.97f;
			if (oppLen < 90)
			{
				tx += pos_.x_ > opp.pos_.x_ ? 50 : -50;
			}
			tmp_pos.Set(Clamp(tx, 420), 0, Clamp(pos_.z_ + dir * 60, 880));
			Move(tmp_pos, -1, 70, false);
			// The dribble score is awarded once every 16 frames, at counts 15, 31, and so on.
			if (ballDribbleTime_ % 16 == 15)
			{
				apdat_.pData_[pData_id_].SetActScore(data.PlayerData.ACTSCORE_DRIBBLE);
			}
		}

		/// <summary>Passes to the team-mate with the best mix of progress, space and distance.</summary>
		private bool Pass(Team team, int dir, float maxLen)
		{
			Player best = null;
			float bestEva = float.MinValue;
			// The loop starts at 1, so the keeper (index 0) is never chosen.
			for (int i = 1; i < team.players_.Length; i++)
			{
				Player m = team.players_[i];
				float len = Length(m.pos_, pos_);
				if (m == this || len < 100 || len > maxLen)
				{
					continue;
				}
				float free = Length(GetNearestOpponent(m.pos_).pos_, m.pos_);
				// For example, a mate 200 px ahead and 200 px away whose nearest opponent is 80 px
				// off scores 200 + 160 - 60 = 300, plus a random 0 to 59. Space counts only up to
				// 150 px.
				float eva = (m.pos_.z_ - pos_.z_) * dir + (free < 150 ? free : 150) * 2 - len * 0.3f + GameUtil.Random(60);
				if (eva > bestEva)
				{
					bestEva = eva;
					best = m;
				}
			}
			if (best == null)
			{
				return false;
			}
			// Passes longer than 280 px, or with an opponent in the lane, are lobbed.
			Kick(Ball.PASSMODE_ALLY, best.p_id_, Length(best.pos_, pos_) > 280 || IsLaneBlocked(best.pos_), data.PlayerData.ACTSCORE_PASS);
			return true;
		}

		/// <summary>Kicks (or throws) the held ball with Ball.SetPassData and plays the kick.</summary>
		public void Kick(int passMode, int data1, bool lob, int actScore)
		{
			Ball ball = udat_.ball_;
			ball.SetPassData(this, passMode, data1, 0, lob);
			ball.ReleaseBall(this);
			apdat_.pData_[pData_id_].SetActScore(actScore);
			ClearScript();
			AddCommand(new int[]{ passMode == Ball.PASSMODE_THROWIN ? SCR_THROWIN : SCR_KICK });
		}

		private bool IsLaneBlocked(Vector3D to)
		{
			Team opp = udat_.teams_[1 - team_id_];
			float dx = to.x_ - pos_.x_;
			float dz = to.z_ - pos_.z_;
			float len2 = dx * dx + dz * dz;
			for (int i = 0; i < opp.players_.Length; i++)
			{
				Vector3D p = opp.players_[i].pos_;
				// t is the opponent's projection on the pass line. Only opponents strictly between
				// passer and receiver and within 25 px of the line block it. len2 is nonzero
				// because Pass skips mates closer than 100.
				float t = ((p.x_ - pos_.x_) * dx + (p.z_ - pos_.z_) * dz) / len2;
				if (t <= 0 || t >= 1)
				{
					continue;
				}
				float ex = pos_.x_ + dx * t - p.x_;
				float ez = pos_.z_ + dz * t - p.z_;
				if (ex * ex + ez * ez < 25 * 25)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Keeper: dives at a shot about to reach the line, comes out for a loose ball
		/// in the box, else guards the goal line.</summary>
		private void Think_keeper(Ball ball, int dir)
		{
			actId_ = ACT_FORMATION;
			if (ball.owner_ == null && BitUtil.Check(ball.flag_, Ball.FLG_SHOOT) && ball.ChBallDirectHere(this))
			{
				int time = ball.GetToGoalLineTime(this);
				// A dive starts only when the shot will reach the line in fewer than 8 frames
				// (16*5/10).
				if (time > 0 && time < SEB_H_SAVING_ANIME[0] * 5 / 10)
				{
					Dive(ball);
					return;
				}
			}
			// The keeper comes out only for a free, low, non-shot ball in its own box (|x| < 200
			// and more than 680 deep).
			if (ball.owner_ == null && !BitUtil.Check(ball.flag_, Ball.FLG_SHOOT) && ball.pos_.y_ < Ball.TRAP_ABLE_H
				&& java.lang.JMath.Abs(ball.pos_.x_) < 200 && -dir * ball.pos_.z_ > 680)
			{
				actId_ = ACT_LOOSEBALL;
				Move(ball.pos_, -1, 90, false);
				return;
			}
			// Otherwise the keeper shadows 15% of the ball's x, limited to ±60, on z = ∓875.
			tmp_pos.Set(Clamp(ball.pos_.x_ * 0.15f, 60), 0, -dir * 875);
			Move(tmp_pos, -1, 70, false);
			if (v_.x_ == 0 && v_.z_ == 0)
			{
				direct_ = team_id_ == 0 ? 0 : 2;
			}
		}

		private void Dive(Ball ball)
		{
			int half = SEB_H_SAVING_ANIME[0] / 2;
			flag_ = BitUtil.On(flag_, 8);
			seb_startPos.Set(pos_);
			seb_v.y_ = GameUtil.SetVStop(10, half);
			seb_ay = GameUtil.SetAStop(10, half);
			// The keeper aims to cover the sideways gap to the shot's target in 8 frames, capped
			// at half the jump maximum. For example, a gap of 24 px gives 3 per frame.
			seb_v.x_ = (ball.shoot_goalPos.x_ - pos_.x_) / half;
			seb_v.z_ = 0;
			float max = data.PlayerData.GetKeeperJampMax(this) / 2f;
			if (java.lang.JMath.Abs(seb_v.x_) > max)
			{
				seb_v.x_ = seb_v.x_ > 0 ? max : -max;
			}
			// Below 1.5 px a frame the keeper faces forward, otherwise towards the dive.
			if (java.lang.JMath.Abs(seb_v.x_) < 1.5f)
			{
				direct_ = team_id_ == 0 ? 0 : 2;
			}
			else
			{
				direct_ = seb_v.x_ < 0 ? 3 : 1;
			}
			ClearScript();
			// No stand command follows the save, so seb 14 stays until Think sees the ball is not
			// held.
			AddCommandChangeSeb(14);
			AddCommand(new int[]{ SCR_SAVING });
		}

		/// <summary>Heads a high ball: jump, then the ball's own header (shot near the goal).</summary>
		public void Head(Ball ball)
		{
			ball.ReceiveBall(this);
			// The header goes ahead only if ReceiveBall gave this player the ball.
			if (!BitUtil.Check(flag_, Ball.FLG_HAVEBALL))
			{
				return;
			}
			ball.ReleaseBall(this);
			ball.SetHeadingData(this);
			apdat_.pData_[pData_id_].SetActScore(data.PlayerData.ACTSCORE_HEAD);
			flag_ = BitUtil.On(flag_, 64);
			seb_v.y_ = GameUtil.SetVStop(8, SEB_H_HEAD_ANIME[0]);
			seb_ay = GameUtil.SetAStop(8, SEB_H_HEAD_ANIME[0]);
			ClearScript();
			AddCommandChangeSeb(11);
			AddCommand(new int[]{ SCR_HEAD });
			AddCommandChangeSeb(0);
		}

		/// <summary>Sliding tackle towards target.</summary>
		public void Sliding(Vector3D target)
		{
			float dx = target.x_ - pos_.x_;
			float dz = target.z_ - pos_.z_;
			float len = (float)java.lang.JMath.Sqrt(dx * dx + dz * dz);
			// A target at the player's own position uses length 1, which avoids dividing by zero
			// and gives a zero slide.
			if (len == 0)
			{
				len = 1;
			}
			seb_startPos.Set(pos_);
			seb_v.Set(dx * data.PlayerData.SLIDING_SPEED / len, 0, dz * data.PlayerData.SLIDING_SPEED / len);
			SetDirect(dx, dz);
			flag_ = BitUtil.On(flag_, 48);
			ClearScript();
			AddCommandChangeSeb(5);
			AddCommand(new int[]{ SCR_SLIDING });
			AddCommandChangeSeb(0);
		}

		public void Down(int time)
		{
			ClearScript();
			// The single SCR_DOWN command counts time down itself.
			AddCommand(new int[]{ SCR_DOWN, time });
		}

		/// <summary>Goal celebration (glad) or disappointment.</summary>
		public void GoalAction(bool glad)
		{
			ClearScript();
			if (glad)
			{
				// The glad jump has no end command and runs until the queue is cleared, for
				// example by ResetAction.
				AddCommandChangeSeb(3);
				AddCommand(new int[]{ SCR_GOAL_GLAD });
			}
			else
			{
				AddCommand(new int[]{ SCR_GOAL_SAD });
			}
		}

		/// <summary>Back to the plain standing state for a restart.</summary>
		public void ResetAction()
		{
			ClearScript();
			// This clears the ball flag and the bits that Dive (8), Sliding (48) and Head (64)
			// set.
			flag_ = BitUtil.Off(flag_, Ball.FLG_HAVEBALL | 8 | 48 | 64);
			seb_ = 0;
			pos_.y_ = 0;
			v_.Set(0, 0, 0);
		}

		private Player GetNearestOpponent(Vector3D p)
		{
			Team opp = udat_.teams_[1 - team_id_];
			// The search includes the keeper. With an empty team the method would fail, since
			// players_[0] is read first.
			Player near = opp.players_[0];
			float nearLen = float.MaxValue;
			for (int i = 0; i < opp.players_.Length; i++)
			{
				float len = Length(opp.players_[i].pos_, p);
				if (len < nearLen)
				{
					nearLen = len;
					near = opp.players_[i];
				}
			}
			return near;
		}

		public static float Length(Vector3D a, Vector3D b)
		{
			float dx = a.x_ - b.x_;
			float dz = a.z_ - b.z_;
			// Distance is measured in the x/z plane only; height is ignored.
			return (float)java.lang.JMath.Sqrt(dx * dx + dz * dz);
		}

		public static float Clamp(float v, float max)
		{
			// The value is clamped to [-max, max], symmetric about 0.
			return v < -max ? -max : v > max ? max : v;
		}
	}
}
