/*
 * Simulates and draws the one ball of a soccer match. Each frame, Update either pins the ball to
 * its owning player or moves it under velocity, acceleration and ground or air friction. It then
 * resolves bounces, goal post and net contact, goals and line-outs, reporting them through the
 * game manager's ChangeState. SetPassData, SetShoot and SetHeadingData each clear v_ and a_, pick
 * a target and derive a launch velocity, then call SetSavePos to precompute the flight into
 * savePos_, fallPos_, receiverPos_ and fallTime_. ReceiveBall and ReleaseBall hand ownership
 * between players, and Draw queues the shadow and ball sprites from the same fields. Init must run
 * first, since it creates every vector and fetches the shared singletons.
 */
namespace game
{
	using main;
	using form;
	using bririlin.unity.ui;
	using bririlin.unity.m3d4.util3d;
	using bririlin.unity.util;

	public class Ball
	{
		public AppData apdat_;
		private Canvas canvas_;
		public UserData udat_;

		public int teamId_;
		/// <summary>
		/// Frame counter advanced by Update and reset by ChangeState; Draw derives the sprite's
		/// animation index from it.
		/// </summary>
		public int frame_;
		/// <summary>
		/// Copied from the owner while dribbling and used as the first index of DRIBBLE_DIRECT_DIS,
		/// so it must stay in 0..3.
		/// </summary>
		public int direct_;
		public const int FLG_NOTDISP = 0x1;
		public const int FLG_ANIME = 0x2;
		public const int FLG_HAVEBALL = 0x4;
		public const int FLG_RECEIVABLE = 0x8;
		public const int FLG_JAMP = 0x10;
		public const int FLG_SHOOT = 0x20;
		public const int FLG_CENTERING = 0x40;
		/// <summary>
		/// World position: y is height above the ground at 0, the field edges are x = ±450, and the
		/// goal lines are z = ±900.
		/// </summary>
		public Vector3D pos_;
		public Vector3D shadowPos_;
		public Vector3D fallPos_;
		/// <summary>
		/// Set by SetSavePos to the predicted landing x/z, or to the predicted headable point when
		/// one exists.
		/// </summary>
		public Vector3D receiverPos_;
		public Vector3D lineOutPos_;
		/// <summary>
		/// Per-frame velocity, and below it the acceleration added to it each frame; Update applies
		/// both only while owner_ is null.
		/// </summary>
		public Vector3D v_;
		public Vector3D a_;
		/// <summary>
		/// These four buffers are refilled by the Camera conversions at the end of Update and in
		/// Draw.
		/// </summary>
		public int[] address_;
		public int[] screen_pos_;
		public int[] screen_shadowPos_;
		public int[] camera_pos_;
		/// <summary>
		/// Horizontal speed only; the y component is left out.
		/// </summary>
		public float v_len_;
		public int flag_;
		public int state_;
		public int stateCnt_;
		/// <summary>
		/// Non-null while a player holds the ball; ReleaseBall moves it into lastOwner_, which
		/// decides line-out outcomes and possession changes.
		/// </summary>
		public Player owner_;
		public Player lastOwner_;
		/// <summary>
		/// Countdown of frames before FLG_RECEIVABLE is switched back on; ReleaseBall and
		/// SetPassData set it to RECEIVE_WAIT_MIN.
		/// </summary>
		public int receive_wait;
		/// <summary>
		/// Counts ground bounces and is cleared on every receive and release.
		/// </summary>
		public int boundNum_;
		/// <summary>
		/// Reset to 2 at the start of each goal-area check in Update; set to 0 or 1 while the ball
		/// is inside the z &lt; 0 or z &gt; 0 goal below the bar.
		/// </summary>
		public int chInGoal_;
		/// <summary>
		/// Frames per dribble animation step, recomputed at each dribble cycle start from the
		/// owner's speed.
		/// </summary>
		public int rotate_;
		/// <summary>
		/// TEMP_R11/TEMP_R12 (0.5) sets how much of a map chip a space pass is shifted by; TEMP_R22
		/// is the lowest launch angle for a lofted pass.
		/// </summary>
		public const float TEMP_R11 = 1.0f;
		public const float TEMP_R12 = 2.0f;
		public const float TEMP_R21 = 3.0f;
		public const float TEMP_R22 = 12.0f;
		public const int DRIBBLE_DIRECT_CYCLE = 16;
		/// <summary>
		/// Draw maps speed rate 0 to 8 frames per step and rate 100 to 2, so faster dribbling spins
		/// the ball faster despite the MIN/MAX naming.
		/// </summary>
		public const int DRIBBLE_DIRECT_ROTATETIME_MIN = 8;
		public const int DRIBBLE_DIRECT_ROTATETIME_MAX = 2;

		public static int RECEIVE_WAIT_MIN = 5;

		/// <summary>
		/// Indexed [direction][row][x or y] as camera offsets: rows 0 and 1 are the slow and fast
		/// ends of one swing extreme, rows 2 and 3 the slow and fast ends of the other.
		/// </summary>
		public static readonly float[][][] DRIBBLE_DIRECT_DIS = new float[][][]{
			new float[][]{
				new float[]{ 1.0f, -1.0f },
		        new float[]{ 2.0f, -2.0f },
		        new float[]{ 3.0f, -3.0f },
		        new float[]{ 12.0f, -12.0f }
			},
			new float[][]{
				new float[]{ 1.0f, 1.0f },
				new float[]{ 2.0f, 2.0f },
				new float[]{ 3.0f, 3.0f },
				new float[]{ 12.0f, 12.0f }
			},
			new float[][]{
				new float[]{ -1.0f, 1.0f },
				new float[]{ -2.0f, 2.0f },
				new float[]{ -3.0f, 3.0f },
				new float[]{ -12.0f, 12.0f }
			},
			new float[][]{
				new float[]{ -1.0f, -1.0f },
				new float[]{ -2.0f, -2.0f },
				new float[]{ -3.0f, -3.0f },
				new float[]{ -12.0f, -12.0f }
			}
		};

		/// <summary>
		/// Screen offset of the ball above a throw-in taker, indexed by the owner's direct_ (0..3).
		/// </summary>
		public static readonly int[][] THROWIN_OFF = new int[][]{
			new int[]{ 0, -15},
			new int[]{ 0, -15},
			new int[]{ -1, -15},
			new int[]{ -1, -15}
		};

		/// <summary>
		/// Ball offset while the owner is in the saving case, indexed [team_id_][direct_id][x or
		/// y].
		/// </summary>
		public static readonly int[][][] SAVING_OFF = new int[][][]{
			new int[][]{
				new int[]{-5, -9},
				new int[]{2, -12},
				new int[]{7, 0}
			},
			new int[][]{
				new int[]{-8, -8},
				new int[]{-1, -12},
				new int[]{7, 0}
			}
		};

		/// <summary>
		/// Pass modes, which also index SOUND_PASS, so its six entries must stay in this order.
		/// </summary>
		public const int PASSMODE_ALLY = 0;
		public const int PASSMODE_SPACE = 1;
		public const int PASSMODE_CLEAR = 2;
		public const int PASSMODE_CENTERING = 3;
		public const int PASSMODE_CENTERINGAREA = 4;
		public const int PASSMODE_THROWIN = 5;
		/// <summary>
		/// Frame span of the ground friction ramp; SetShoot also uses it as the near end of a
		/// distance range.
		/// </summary>
		public const float CLEAR_DISY = 60.0f;

		public const float PASS_DISY_MIN = 5.0f;
		/// <summary>
		/// Upper bound, in frames, of a throw-in's flight time.
		/// </summary>
		public const float PASS_DISY_MAX = 30.0f;
		/// <summary>
		/// Air friction picks its long-pass curve by comparing a_.y_ for exact equality with these
		/// constants, so they must stay distinct from each other.
		/// </summary>
		public const float PASS_GRAVITY_NORMAL = -0.6f;
		public const float PASS_GRAVITY_LONG = -0.25f;
		public const float PASS_GRAVITY_LONG_PASS = -0.35f;
		public const float PASS_GRAVITY_CLEAR = -0.1f;
		public const float PASS_GRAVITY_SHOOT = -0.1f;
		/// <summary>
		/// Overshoot factors applied to lofted pass targets: 12% for normal passes and 27% for long
		/// passes.
		/// </summary>
		public const float PASS_DIS_RATE = 1.12f;
		public const float PASS_DIS_RATE_LONG = 1.27f;

		public const float CENTERING_DECRERATE = 0.2f;
		public const float CENTERING_HEIGHT = 68.0f;
		public const int CENTERING_TIME = 36;

		/// <summary>
		/// Indexed by pass_mode; it is only read when SOUND_RANDOM is not 1.
		/// </summary>
		public static int[] SOUND_PASS = new int[]{
			8,
	        8,
	        10,
	        9,
	        9,
	        8
		};
		public static int SOUND_SHOOT_KICK = 15;
		public static int SOUND_SHOOT_HEAD = 16;
		public static int SOUND_HEAD = 10;
		public static readonly string[] SOUND_NAME = new string[]
		{
		};
		public static readonly int[] SOUND_KICK = new int[]{
			8,
	        9,
	        10
		};
		public static readonly int[] SOUND_SHOOT = new int[]{
			15,
	        16
		};
		/// <summary>
		/// When 1, passes and headers play a random entry of SOUND_KICK instead of the
		/// mode-specific sound.
		/// </summary>
		public static int SOUND_RANDOM = 1;

		public const int SHOOTMODE_KICK = 0;
		public const int SHOOTMODE_HEAD = 1;

		/// <summary>
		/// Ground friction factor per axis, moving from START to END over CLEAR_DISY frames after
		/// the last SetSavePos.
		/// </summary>
		public const float FRICTION_START_VX = 0.99f;
		public const float FRICTION_START_VZ = 0.99f;
		public const float FRICTION_END_VX = 0.93f;
		public const float FRICTION_END_VZ = 0.93f;
		public const int FRICTION_GROUND_TIME = 60;
		/// <summary>
		/// Air friction starts at 0.995 and moves toward VX2/VZ2, or toward the _LONG values for
		/// long gravity, over the predicted flight time.
		/// </summary>
		public const float FRICTION_AIR_VX = 0.995f;
		public const float FRICTION_AIR_VY = 0.995f;
		public const float FRICTION_AIR_VZ = 0.995f;

		public const float FRICTION_AIR_VX2 = 0.97f;
		public const float FRICTION_AIR_VZ2 = 0.97f;

		public const float FRICTION_AIR_VX_LONG = 0.96f;
		public const float FRICTION_AIR_VZ_LONG = 0.96f;

		/// <summary>
		/// Percentages of the predicted flight time over which the air friction ramp runs; at 100
		/// the ramp spans the whole flight.
		/// </summary>
		public const int FRICTION_AIR_F2TIME = 100;

		public const int FRICTION_AIR_F2TIME_LONG = 100;

		/// <summary>
		/// Length of the predicted path, so no prediction looks further than 300 frames ahead.
		/// </summary>
		public const int SAVENUM_MAX = 300;
		/// <summary>
		/// frameNum_ is the number of predicted frames; savePosFrame_ counts frames since the last
		/// prediction and is the current index into savePos_.
		/// </summary>
		public int frameNum_;
		public int savePosFrame_;

		public Vector3D[] savePos_ = new Vector3D[SAVENUM_MAX];
		public Vector3D saveV_ = new Vector3D();
		public Vector3D saveA_ = new Vector3D();

		/// <summary>
		/// Previous frame's position, used to detect when the ball crosses a post, bar or net plane
		/// within one frame.
		/// </summary>
		public Vector3D old_pos = new Vector3D();
		public Vector3D temp_pos = new Vector3D();
		public int[] temp_spos = new int[2];

		public const int SAVEPOS_RATE = 4;

		/// <summary>
		/// Index into savePos_ of the first predicted frame at or below the ground.
		/// </summary>
		public int fallTime_;

		/// <summary>
		/// Player id that the current pass was aimed at, or TARGETPID_NONE after a bounce, stop,
		/// receive or post hit.
		/// </summary>
		public int targetPId;
		public const int TARGETPID_NONE = -1;
		/// <summary>
		/// Used as the height that a ball crossing the bar from below is snapped to, and as the
		/// base of the crossbar band used for rebounds.
		/// </summary>
		public const float TRAP_ABLE_H = 20.0f;

		public const float DISPOUT_LEN = 80.0f;

		/// <summary>
		/// Target box for a centering: x is clamped to about ±128.6, and z to 720..846 or
		/// -846..-720 depending on the attacked goal.
		/// </summary>
		private const float CENTERING_AREA_LEFT = -450.0f * 2 / 7;
		private const float CENTERING_AREA_RIGHT = 450.0f * 2 / 7;
		private const float CENTERING_AREA_G2_TOP = 900.0f - 54.0f;
		private const float CENTERING_AREA_G2_BOTTOM = 900.0f - 180.0f;
		private const float CENTERING_AREA_G1_TOP = -900.0f + 180.0f;
		private const float CENTERING_AREA_G1_BOTTOM = -900.0f + 54.0f;

		/// <summary>
		/// Predicted heights at or below this count as headable; within 9 times this distance (360)
		/// of the goal, a header becomes a shot.
		/// </summary>
		public const float HEADING_H_MAX = 40.0f;

		/// <summary>
		/// Floor on gravity strength used by ChGravity after post and wall rebounds.
		/// </summary>
		internal float MIN_AY = -0.2f;

		public void Init()
		{
			// Fetches the shared singletons that every later method reaches through apdat_, udat_
			// and canvas_.
			apdat_ = main.AppData.GetInstance();
			udat_ = UserData.GetInstance();
			canvas_ = Canvas.GetInstance();
			frame_ = 0;
			direct_ = 0;
			pos_ = new Vector3D();
			shadowPos_ = new Vector3D();
			fallPos_ = new Vector3D();
			receiverPos_ = new Vector3D();
			lineOutPos_ = new Vector3D();
			v_ = new Vector3D();
			a_ = new Vector3D();
			address_ = new int[2];
			screen_pos_ = new int[2];
			screen_shadowPos_ = new int[2];
			camera_pos_ = new int[2];
			flag_ = 0;
			state_ = 0;
			stateCnt_ = 0;
			owner_ = null;
			lastOwner_ = null;
			// A fresh ball starts animated and immediately receivable.
			flag_ = BitUtil.On(flag_, FLG_ANIME);
			flag_ = BitUtil.On(flag_, FLG_RECEIVABLE);

			rotate_ = 0;
			boundNum_ = 0;

			// Every slot is filled because SetSavePos writes into existing vectors rather than
			// allocating new ones.
			savePos_ = new Vector3D[SAVENUM_MAX];
			for (int i = 0; i < this.savePos_.Length; i++)
				savePos_[i] = new Vector3D();
			saveV_ = new Vector3D();
			saveA_ = new Vector3D();
			savePosFrame_ = 0;
			this.targetPId = TARGETPID_NONE;
		}

		/// <summary>
		/// Runs one physics frame: move or follow the owner, then receive timer, bounce, bounds,
		/// goal-mouth collisions, line-outs and screen conversion, in that order. It returns false
		/// on every path.
		/// </summary>
		public bool Update()
		{
			// The modulo wraps the counter to 0 instead of overflowing: at int.MaxValue - 1,
			// adding 1 gives int.MaxValue, and % int.MaxValue gives 0.
			frame_ = (frame_ + 1) % int.MaxValue;
			savePosFrame_ = (savePosFrame_ + 1) % int.MaxValue;

			// Read before anything else, because centering flights skip air friction below so that
			// they match their prediction.
			bool isCentering = BitUtil.Check(flag_, FLG_CENTERING);

			old_pos.Set(pos_);

			bool key0;
			bool key1;
			bool key2;
			bool key3;
			bool key4;
			bool key5;

			//動作確認テスト
			if (SoccerForm.DEBUG_BALLTEST_MODE == 1)
			{
				// In the ball test mode, keys nudge the ball by 10 on x/z or 3 on y, and velocity
				// and acceleration are zeroed so physics does not fight the manual move.
				key0 = canvas_.CheckKeyState(131072);
				key1 = canvas_.CheckKeyState(524288);
				key2 = canvas_.CheckKeyState(65536);
				key3 = canvas_.CheckKeyState(262144);
				key4 = canvas_.CheckKeyState(128);
				key5 = canvas_.CheckKeyState(256);

				if (key0)
					pos_.z_ += 10;
				if (key1)
					pos_.z_ += -10;
				if (key2)
					pos_.x_ += -10;
				if (key3)
					pos_.x_ += 10;
				if (key4)
					pos_.y_ += 3;
				if (key5)
					pos_.y_ += -3;

				v_.Set(0, 0, 0);
				a_.Set(0, 0, 0);
			}
			
			if (owner_ != null)
			{
				// A held ball only follows its owner; v_ and a_ are kept but not integrated.
				pos_.Set(owner_.pos_);
			}
			else
			{
				//地面の摩擦
				if (a_.y_ == 0.0f || v_.y_ == 0.0f || pos_.y_ <= 0)
				{
					// Ground friction for a ball with no gravity, no vertical speed, or at or
					// below the ground: the multiplier moves from 0.99 toward 0.93 over the first
					// 60 frames since the last prediction.
					float val0 = GameUtil.RateConvert(savePosFrame_, 0, CLEAR_DISY, FRICTION_START_VX, FRICTION_END_VX, true);
					float val1 = GameUtil.RateConvert(savePosFrame_, 0, CLEAR_DISY, FRICTION_START_VZ, FRICTION_END_VZ, true);
					v_.x_ = v_.x_ * val0;
					v_.z_ = v_.z_ * val1;
				}
				else
				{
					//空中の摩擦
					if (!isCentering)
					{
						float val0;
						float val1;

						// Exact comparison works because SetPassData assigns these constants
						// directly; after isClear damping scales a_.y_, the normal curve applies
						// instead.
						if (a_.y_ == PASS_GRAVITY_LONG ||
							a_.y_ == PASS_GRAVITY_LONG_PASS)
						{
							// fallTime_ * 100 / 100 equals fallTime_, so the friction ramp spans
							// the whole predicted flight.
							val0 = GameUtil.RateConvert(savePosFrame_, 0, fallTime_ * FRICTION_AIR_F2TIME_LONG / 100, FRICTION_AIR_VX, FRICTION_AIR_VX_LONG, true);
							val1 = GameUtil.RateConvert(savePosFrame_, 0, fallTime_ * FRICTION_AIR_F2TIME_LONG / 100, FRICTION_AIR_VZ, FRICTION_AIR_VZ_LONG, true);
						}
						else
						{
							val0 = GameUtil.RateConvert(savePosFrame_, 0, fallTime_ * FRICTION_AIR_F2TIME / 100, FRICTION_AIR_VX, FRICTION_AIR_VX2, true);
							val1 = GameUtil.RateConvert(savePosFrame_, 0, fallTime_ * FRICTION_AIR_F2TIME / 100, FRICTION_AIR_VZ, FRICTION_AIR_VZ2, true);
						}
						v_.x_ = v_.x_ * val0;
						v_.y_ = v_.y_ * FRICTION_AIR_VY;
						v_.z_ = v_.z_ * val1;
					}
				}
				
				// Friction, then acceleration into velocity, then velocity into position, the same
				// per-frame order SetSavePos uses when it predicts the path.
				v_.Add(a_);
				pos_.Add(v_);
				v_len_ = (float)java.lang.JMath.Sqrt(v_.x_ * v_.x_ + v_.z_ * v_.z_);
			}

			if (receive_wait >= 0)
			{
				// Starting from 5, the flag returns on the fifth frame; a value of 0 set by
				// ReceiveBall drops to -1 once and then stops counting.
				receive_wait--;
				if (receive_wait <= 0)
					flag_ = BitUtil.On(flag_, FLG_RECEIVABLE);
			}

			if (pos_.y_ < 0)
			{
				boundNum_++;
				// Reflects the ground penetration and halves the reversed vertical speed: y = -2
				// with vy = -6 becomes y = 2 with vy = 3. Horizontal speed keeps 90%, and
				// horizontal acceleration (centering drift) is dropped.
				pos_.y_ = pos_.y_ * -1;
				v_.y_ = -v_.y_ / 2;
				v_.x_ = v_.x_ * 0.9f;
				v_.z_ = v_.z_ * 0.9f;
				a_.x_ = 0;
				a_.z_ = 0;

				// A bounce weaker than 0.3 stops the ball; otherwise the path is re-predicted from
				// the bounce point.
				if (v_.y_ < 0.3f)
					SetStop();
				else
					SetSavePos(pos_, v_, a_);
				this.targetPId = TARGETPID_NONE;


				// A bounce beyond x = ±530 or z = ±980 hides the ball and freezes it.
				if (pos_.x_ < -530 || pos_.x_ > 530 || pos_.z_ > 980 || pos_.z_ < -980)
				{
					flag_ = BitUtil.On(flag_, FLG_NOTDISP);
					v_.Set(0, 0, 0);
					a_.Set(0, 0, 0);
				}
			}

			// Balls not in a lofted flight get the same out-of-range check every frame, while
			// lofted ones are checked only when they bounce.
			if (!BitUtil.Check(flag_, FLG_JAMP))
			{
				if (pos_.x_ < -530 || pos_.x_ > 530 || pos_.z_ > 980 || pos_.z_ < -980)
				{
					flag_ = BitUtil.On(flag_, FLG_NOTDISP);
					v_.Set(0, 0, 0);
					a_.Set(0, 0, 0);
				}
			}
		
			bool flagGoalPostHit = false;
			bool isClear = false;

			bool xInGoal = false;
			bool yInGoal = false;
			bool zInGoal = false;
			chInGoal_ = 2;

			// Past either goal line, the ball is tested against the posts, back net, crossbar and
			// frame.
			if (pos_.z_ > 900 || pos_.z_ < -900)
			{

				//柱の跳ね返り
				if (pos_.y_ < 26)
				{
					//柱2本あるので両方に引っかかることがある。

					//左柱チェック
					if ((Map.GOAL1_GLOBAL_POS[0].x_ + 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[0].x_ + 11 - pos_.x_) <= 0)
					{
						// The ball is put back 1 unit on the side it came from.
						if (old_pos.x_ < Map.GOAL1_GLOBAL_POS[0].x_ + 11)
							pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ + 11 - 1;
						else
							pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ + 11 + 1;
						// Marks the contact so the vertical damping below applies.
						isClear = true;
					}

					//右柱チェック
					if ((Map.GOAL1_GLOBAL_POS[2].x_ - 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[2].x_ - 11 - pos_.x_) <= 0)
					{
						if (old_pos.x_ > Map.GOAL1_GLOBAL_POS[2].x_ - 11)
							pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ - 11 + 1;
						else
							pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ - 11 - 1;
						isClear = true;
					}
				}

				//ゴール幅チェック
				if (pos_.x_ >= Map.GOAL1_GLOBAL_POS[0].x_ + 11 &&
					pos_.x_ <= Map.GOAL1_GLOBAL_POS[2].x_ - 11)
				{
					xInGoal = true;
				}

				if (xInGoal)
				{
					//奥の壁跳ね返り
					if (pos_.y_ < 26)
					{
						// Back-net planes 11 units inside each goal's deepest z; a crossing is
						// pushed back 1 unit toward the field.
						if ((Map.GOAL2_GLOBAL_POS[2].z_ - 11 - old_pos.z_) * (Map.GOAL2_GLOBAL_POS[2].z_ - 11 - pos_.z_) <= 0)
						{
							pos_.z_ = Map.GOAL2_GLOBAL_POS[2].z_ - 11 - 1;
							isClear = true;
						}

						if ((Map.GOAL1_GLOBAL_POS[2].z_ + 11 - old_pos.z_) * (Map.GOAL1_GLOBAL_POS[2].z_ + 11 - pos_.z_) <= 0)
						{
							pos_.z_ = Map.GOAL1_GLOBAL_POS[2].z_ + 11 + 1;
							isClear = true;
						}
					}

					//ゴール中チェック
					if (pos_.z_ >= 900 && pos_.z_ <= Map.GOAL2_GLOBAL_POS[2].z_ - 11)
					{
						zInGoal = true;
					}
					if(pos_.z_ <= -900 && pos_.z_ >= Map.GOAL1_GLOBAL_POS[2].z_ + 11)
					{
						zInGoal = true;
					}

					if (zInGoal)
					{
						//高さチェック
						//バーを超えるとその分は反射して落ちる
						if ((21 - old_pos.y_) * (21 - pos_.y_) <= 0)
						{
							if (old_pos.y_ > 21)
								pos_.y_ = 22;
							else
								pos_.y_ = TRAP_ABLE_H;
						}

						if (pos_.y_ < 21)
						{
							if (pos_.z_ < 0)
								chInGoal_ = 0;
							else
								chInGoal_ = 1;
						}

						//ゴール
						if (udat_.gm_.state_ == 0)
							if (pos_.y_ < 21)
								if (SoccerForm.DEBUG_BALLTEST_MODE == 0)
									udat_.gm_.ChangeState(8);
					}
				}

				//枠跳ね返り
				if (pos_.y_ < 21)
				{
					// Outer frame planes 11 units outside the goal x positions, below the bar,
					// reflected the same way as the inner ones.
					if ((Map.GOAL1_GLOBAL_POS[0].x_ - 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[0].x_ - 11 - pos_.x_) <= 0)
					{
						if (old_pos.x_ < Map.GOAL1_GLOBAL_POS[0].x_ - 11)
							pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ - 11 - 1;
						else
							pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ - 11 + 1;
					}
					if ((Map.GOAL1_GLOBAL_POS[2].x_ + 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[2].x_ + 11 - pos_.x_) <= 0)
					{
						if (old_pos.x_ > Map.GOAL1_GLOBAL_POS[2].x_ + 11)
							pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ + 11 + 1;
						else
							pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ + 11 - 1;
					}
				}
				
				//真横チェック 
				if (pos_.x_ <= Map.GOAL1_GLOBAL_POS[0].x_ - 11 || pos_.x_ >= Map.GOAL1_GLOBAL_POS[2].x_ + 11)
				{
					yInGoal = true;
				}
				//跳ね返り
				if (old_pos.z_ <= 900 || old_pos.z_ >= -900)
				{
					// Rebounds when the ball is inside the post band (neither between the posts
					// nor outside the frame) below 21, or between the posts in the crossbar band
					// from 21 to 32.
					if ((!xInGoal && !yInGoal && pos_.y_ < Ball.TRAP_ABLE_H + 1) ||
						(xInGoal && (pos_.y_ >= (Ball.TRAP_ABLE_H + 1) && pos_.y_ < Ball.TRAP_ABLE_H + 12)))
					{
						if (udat_.gm_.state_ == 0)
						{
							//ゴールポストヒットオン
							flagGoalPostHit = true;

							if (pos_.z_ > 0.0f)
							{
								// Reflects z back across the goal line and keeps it at least 1
								// unit inside: z = 905 becomes 895.
								pos_.z_ = 900.0f + (900.0f - pos_.z_);
								pos_.z_ = AppData.ClampMax((int)pos_.z_, 900 - 1);
							}
							else
							{
								pos_.z_ = -900.0f + (-900.0f - pos_.z_);
								pos_.z_ = AppData.ClampMin((int)pos_.z_, -900 + 1);
							}
							//ポストに当たると25%の威力でバウンド
							v_.x_ = v_.x_ * 25 / 100;
							v_.z_ = -v_.z_ * 25 / 100;
							ChGravity();
							SetSavePos(pos_, v_, a_);
							this.targetPId = TARGETPID_NONE;

							// A post hit ends any shot or centering state before its sound plays.
							flag_ = BitUtil.Off(flag_, FLG_SHOOT | FLG_CENTERING);
							apdat_.PlaySe(6);
						}
					}
				}
			}

			if (isClear)
			{
				// Post or back-net contact damps vertical motion by 10%, and a_.y_ is forced to at
				// least -0.1 strength: 0 becomes -0.1, while -0.6 becomes -0.54 and is kept.
				v_.y_ = v_.y_ * 0.9f;
				a_.y_ = a_.y_ * 0.9f;

				if (a_.y_ > PASS_GRAVITY_CLEAR)
					a_.y_ = PASS_GRAVITY_CLEAR;
			}

			bool isLineOut = false;

			if (udat_.gm_.state_ == 0)
			{
				if (SoccerForm.DEBUG_BALLTEST_MODE == 0)
				{
					//左の壁
					if (pos_.x_ < -450)
					{
						// In the wall-reflect debug mode the ball bounces off the field edge;
						// otherwise the exit point is kept in lineOutPos_.
						if (SoccerForm.DEBUG_WALLREFRECT == 1)
						{
							pos_.x_ = -450.0f + (-450.0f - pos_.x_);
							v_.x_ *= -1;
						}
						else
						{
							lineOutPos_.Set(pos_);
						}
						isLineOut = true;
					}
					//右の壁 
					if (pos_.x_ > 450)
					{
						if (SoccerForm.DEBUG_WALLREFRECT == 1)
						{
							pos_.x_ = 450.0f + (450.0f - pos_.x_);
							v_.x_ *= -1;
						}
						else
						{
							lineOutPos_.Set(pos_);
						}
						isLineOut = true;
					}
					//上の壁
					if (pos_.z_ > 900)
					{
						if (SoccerForm.DEBUG_WALLREFRECT == 1)
						{
							pos_.z_ = 900.0f + (900.0f - pos_.z_);
							v_.z_ *= -1;
						}
						else
						{
							lineOutPos_.Set(pos_);
						}
						isLineOut = true;
					}
					//下の壁
					if (pos_.z_ < -900)
					{
						if (SoccerForm.DEBUG_WALLREFRECT == 1)
						{
							pos_.z_ = -900.0f + (-900.0f - pos_.z_);
							v_.z_ *= -1;
						}
						else
						{
							lineOutPos_.Set(pos_);
						}
						isLineOut = true;
					}

					//ゴールポスト跳ね返りの後に壁にぶつかった場合には時間停止は起こさない
					if (isLineOut && !flagGoalPostHit)
					{
						if (SoccerForm.DEBUG_BALLTEST_MODE == 1)
						{
							//何もなし
						}
						else
						{
							if (SoccerForm.DEBUG_WALLREFRECT == 1)
							{
								ChGravity();
								SetSavePos(pos_, v_, a_);
								this.targetPId = TARGETPID_NONE;
							}
							else
							{
								if (lineOutPos_.z_ < -900 || lineOutPos_.z_ > 900)
								{
									// side is +1 for an exit past z = 900 and -1 past -900. team
									// is +1 when team 1 touched last, else -1, including when
									// there is no last owner. A product of -1 selects state 4,
									// otherwise 5: an exit past 900 after team 0 gives 1 * -1 =
									// -1.
									int side = -1;

									if (lineOutPos_.z_ > 900)
									{
										side = 1;
									}

									int team = -1;

									if (lastOwner_ != null && lastOwner_.team_id_ == 1)
									{
										team = 1;
									}

									if (side * team == -1)
									{
										udat_.gm_.ChangeState(4);
									}
									else
									{
										udat_.gm_.ChangeState(5);
									}
								}
								else
								{
									// A side exit sets state 3, the state Draw treats as a
									// throw-in.
									udat_.gm_.ChangeState(3);
								}
							}
						}
					}
				}
			}

			Camera.ConvertGlobalToAddress(pos_, address_);
			Camera.ConvertGlobalToScreen(pos_, screen_pos_);
			// The shadow takes the ball's x and z but keeps its own y.
			shadowPos_.x_ = pos_.x_;
			shadowPos_.z_ = pos_.z_;
			Camera.ConvertGlobalToScreen(shadowPos_, screen_shadowPos_);

			return false;
		}

		public void ChGravity()
		{
			// Only in the air with gravity weaker than MIN_AY: -0.1 becomes -0.2, while -0.6 or a
			// zero gravity is left alone.
			if (a_.y_ != 0 && pos_.y_ > 0 && a_.y_ >= MIN_AY)
			{
				a_.y_ = MIN_AY;
			}
		}

		public void ChangeState(int next_state)
		{
			// Restarts both counters with the new state, so the animation frame restarts too.
			state_ = next_state;
			stateCnt_ = 0;
			frame_ = 0;
		}

		private int[] camera_pos_shadow = new int[2];
		private int[] camera_pos_dribble = new int[2];

		/// <summary>
		/// Queues the shadow and ball sprites. Sort priority starts from the shadow's camera y and
		/// is nudged by dribble, throw-in and saving cases; nothing is queued while FLG_NOTDISP is
		/// set.
		/// </summary>
		public void Draw(bririlin.unity.ui.Graphics g)
		{
			if (BitUtil.Check(flag_, FLG_NOTDISP))
				return;

			Camera.ConvertGlobalToCamera(pos_, camera_pos_);
			Camera.ConvertGlobalToCamera(shadowPos_, camera_pos_shadow);

			int priority_offset = camera_pos_shadow[1];
			bool invFlag = false;

			// Default two-frame animation: frames 0..5 give 0 and frames 6..11 give 1.
			int anim_idx = frame_ % 12 / 6;

			//プレイヤーがドリブルしているときの球の中心点のオフセットを取得する
			if (owner_ != null && udat_.gm_.state_ == 0)
			{
				//プレイヤーがドリブルしているとき
				pos_.Set(owner_.pos_);

				//ドリブル中はオーナーの向きを参考にする
				direct_ = owner_.direct_;

				float rate = 50.0f;
				float speed = (float)java.lang.JMath.Sqrt(owner_.v_.x_ * owner_.v_.x_ + owner_.v_.z_ * owner_.v_.z_);
				//速度レートを取得する
				rate = GameUtil.RateConvert(speed, 0, 10, 0, 100, true);

				// The owner's speed 0..10 maps to rate 0..100, which picks each extreme between
				// the slow and fast rows. For direction 0, x runs 1 and 3 at rate 0 but 2 and 12
				// at rate 100, so fast dribbling pushes the ball further.
				int outputX_1 = (int)GameUtil.RateConvert(rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[direct_][0][0], Ball.DRIBBLE_DIRECT_DIS[direct_][1][0], true);
				int outputX_2 = (int)GameUtil.RateConvert(rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[direct_][2][0], Ball.DRIBBLE_DIRECT_DIS[direct_][3][0], true);
				int outputY_1 = (int)GameUtil.RateConvert(rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[direct_][0][1], Ball.DRIBBLE_DIRECT_DIS[direct_][1][1], true);
				int outputY_2 = (int)GameUtil.RateConvert(rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[direct_][2][1], Ball.DRIBBLE_DIRECT_DIS[direct_][3][1], true);

				//算出したオフセットから内分点計算をしてオフセット値を求める
				int offTmpCycle = owner_.ballDribbleTime_ % DRIBBLE_DIRECT_CYCLE;
				// |cycle - 8| runs 8→0→8 over the 16-frame cycle, swinging the offset from the
				// first extreme at cycle 0 to the second at cycle 8 and back.
				int offsetX = GameUtil.RateConvert(java.lang.JMath.Abs(offTmpCycle - 8), 8, 0, outputX_1, outputX_2, true);
				int offsetY = GameUtil.RateConvert(java.lang.JMath.Abs(offTmpCycle - 8), 8, 0, outputY_1, outputY_2, true);

				int offxFin = offsetX;
				int offyFin = offsetY;

				camera_pos_dribble[0] = offxFin;
				camera_pos_dribble[1] = offyFin;

				camera_pos_[0] += offxFin;
				camera_pos_[1] += offyFin;
				camera_pos_shadow[0] += offxFin;
				camera_pos_shadow[1] += offyFin;

				// rotate_ is refreshed only at a cycle start or when unset, so the spin speed
				// cannot jump mid-cycle.
				if (rotate_ == 0 || offTmpCycle == 0)
				{
					rotate_ = (int)GameUtil.RateConvert(rate, 0.0f, 100.0f, DRIBBLE_DIRECT_ROTATETIME_MIN, DRIBBLE_DIRECT_ROTATETIME_MAX, true);
				}

				// Four animation steps of rotate_ frames each: with rotate_ = 2, frame 5 gives 5 %
				// 8 / 2 = 2.
				anim_idx = (frame_ % (rotate_ * 4)) / rotate_;

				priority_offset = camera_pos_[1];
			}

			// Game states 1 to 5 hold the ball on its first animation frame.
			if (udat_.gm_.state_ == 1 || udat_.gm_.state_ == 2 || udat_.gm_.state_ == 3 || udat_.gm_.state_ == 4 || udat_.gm_.state_ == 5)
			{
				anim_idx = 0;
			}

			//スローインの時は投げる人の上にボールを描画させる
			if (udat_.gm_.state_ == 3 && owner_ != null)
			{
				// During a throw-in the ball is raised over the taker, and +3 priority draws it in
				// front of them.
				camera_pos_[0] += THROWIN_OFF[owner_.direct_][0];
				camera_pos_[1] += THROWIN_OFF[owner_.direct_][1];
				priority_offset += 3;
			}

			//セービングアニメの時はボールの位置を別途計算する
			int add_x = 0;
			int add_y = 0;

			if (owner_ != null)
			{
				// The saving case, per the comment below. Team 0 maps directions 3/0/1 and team 1
				// maps 3/2/1 to rows 0/1/2; any other direction uses row 0.
				if (owner_.seb_ == 14)
				{
					//セービング

					//上下の描画優先度の設定
					if (owner_.team_id_ == 0)
						priority_offset += -1;
					else
						priority_offset += 1;

					int direct_id = 0;
					if (owner_.team_id_ == 0)
					{
						if (owner_.direct_ == 3)
						{
							direct_id = 0;
						}
						else if (owner_.direct_ == 0)
						{
							direct_id = 1;
						}
						else if (owner_.direct_ == 1)
						{
							direct_id = 2;
						}
					}
					else
					{
						if (owner_.direct_ == 3)
						{
							direct_id = 0;
						}
						else if (owner_.direct_ == 2)
						{
							direct_id = 1;
						}
						else if (owner_.direct_ == 1)
						{
							direct_id = 2;
						}						
					}

					add_x = SAVING_OFF[owner_.team_id_][direct_id][0];
					add_y = SAVING_OFF[owner_.team_id_][direct_id][1];
				}
				else
				{
					//左右の描画優先度の設定
					if (owner_.direct_ == 0 || owner_.direct_ == 3)
					{
						priority_offset += -1;
					}
					else
					{
						priority_offset += 1;
					}
				}
			}

			//影
			if (udat_.gm_.state_ != 3 || owner_ == null)
			{
				apdat_.InsertGameObject(8, 0, priority_offset, 2, 0, 4, camera_pos_shadow[0], camera_pos_shadow[1] + 1, invFlag, 0);
			}

			//ボール
			apdat_.InsertGameObject(9, 0, priority_offset, 2, 0, anim_idx, camera_pos_[0] + add_x, camera_pos_[1] + add_y, invFlag, 0);
		}

		public void ReceiveBall(Player player)
		{
			// Passes false, so the in-field checks always apply.
			ReceiveBall(player, false);
		}

		/// <summary>
		/// Makes player the owner and updates flags, scores, possession team and receive state.
		/// Both the ball and the player must be strictly inside x = ±450 and z = ±900, unless
		/// coatOut_ok is set outside play state 0; a rejected receive returns with nothing changed.
		/// </summary>
		public void ReceiveBall(Player player, bool coatOut_ok)
		{
			//コートアウト後の復帰はコートの中ではない位置にいるのでcoatOut_okで確認不要にしている
			if (udat_.gm_.state_ == 0 || !coatOut_ok)
			{
				if (pos_.z_ >= 900 || pos_.z_ <= -900 || pos_.x_ <= -450 || pos_.x_ >= 450)
					return;
				if (player.pos_.z_ >= 900 || player.pos_.z_ <= -900 || player.pos_.x_ <= -450 || player.pos_.x_ >= 450)
					return;
			}
			
			flag_ = BitUtil.Off(flag_, FLG_NOTDISP);

			// Horizontal acceleration is dropped; the rest of v_ and a_ is ignored while owned
			// because pos_ follows the owner.
			a_.x_ = 0;
			a_.z_ = 0;

			player.flag_ = BitUtil.On(player.flag_, FLG_HAVEBALL);
			player.ballHaveTime_ = 0;
			player.ballDribbleTime_ = 0;

			flag_ = BitUtil.On(flag_, FLG_HAVEBALL);
			owner_ = player;

			if (lastOwner_ != null)
				if (lastOwner_.team_id_ == owner_.team_id_ && lastOwner_.pData_id_ >= 0)
				{
					apdat_.pData_[lastOwner_.pData_id_].SetActScore(6);
				}
			if (player.pData_id_ >= 0)
			{
				apdat_.pData_[player.pData_id_].SetActScore(7);
			}
			// Zero cancels any pending receive delay, and the flag is turned on at once.
			receive_wait = 0;
			flag_ = BitUtil.On(flag_, FLG_RECEIVABLE);
			boundNum_ = 0;
			flag_ = BitUtil.Off(flag_, FLG_JAMP | FLG_SHOOT | FLG_CENTERING);

			this.targetPId = TARGETPID_NONE;

			udat_.gm_.SetBallTeam(player.team_id_);

			// Amefto_start runs on the first ever receive or when possession changes team.
			if (lastOwner_ == null)
			{
				udat_.teams_[player.team_id_].Amefto_start();
			}
			else
			{
				if (owner_.team_id_ != lastOwner_.team_id_)
				{
					udat_.teams_[player.team_id_].Amefto_start();
				}
			}
		}

		/// <summary>
		/// Clears ownership on both sides and starts the RECEIVE_WAIT_MIN delay before anyone can
		/// receive. It is a no-op unless the ball holds FLG_HAVEBALL; player supplies the team and
		/// kicker id, while lastOwner_ comes from owner_.
		/// </summary>
		public void ReleaseBall(Player player)
		{
			if (!BitUtil.Check(flag_, FLG_HAVEBALL))
				return;

			player.flag_ = BitUtil.Off(player.flag_, FLG_HAVEBALL);
			player.ballHaveTime_ = 0;
			flag_ = BitUtil.Off(flag_, FLG_HAVEBALL);
			lastOwner_ = owner_;
			owner_ = null;
			receive_wait = RECEIVE_WAIT_MIN;
			flag_ = BitUtil.Off(flag_, FLG_RECEIVABLE);
			boundNum_ = 0;

			udat_.teams_[player.team_id_].lastKickeer_ = player.p_id_;
			// -1 marks the ball as belonging to no team until the next receive.
			udat_.gm_.SetBallTeam(-1);
		}

		/// <summary>
		/// Finds the target temp_pos by pass_mode, derives v_/a_ for a throw-in, ground pass,
		/// lofted pass or centering, then records the receiver, predicts the path and plays a kick
		/// sound. data1 is a player index for ally and throw-in passes, and data1/data2 a map
		/// address for space passes.
		/// </summary>
		public void SetPassData(Player player, int pass_mode, int data1, int data2, bool jamp)
		{
			v_.Set(0, 0, 0);
			a_.Set(0, 0, 0);

			if (pass_mode == PASSMODE_ALLY || pass_mode == PASSMODE_THROWIN)
			{
				Player target_p = udat_.teams_[player.team_id_].players_[data1];
				temp_pos.Set(target_p.pos_);
			}
			else if (pass_mode == PASSMODE_SPACE)
			{
				temp_pos.Set(Camera.GetPosFromAddress(data1, data2));
				// Shifts the address position by half a map chip on each axis (TEMP_R11 / TEMP_R12
				// = 0.5).
				temp_pos.x_ += 900.0f / Map.MAPCHIP_COAT_WNUM * TEMP_R11 / TEMP_R12;
				temp_pos.z_ += 1800.0f / Map.MAPCHIP_COAT_HNUM * TEMP_R11 / TEMP_R12;
			}
			else if (pass_mode == PASSMODE_CLEAR)
			{
				// A clearance lands at a random x in ±337.5 and a random z from 0 to 300 toward
				// the attacked end.
				temp_pos.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0.0f, 100 - 1, -337.5f, 337.5f, true);
				temp_pos.y_ = 0;

				//クリアの着地位置はセンターサークルから300までで固定
				if (player.team_id_ == 0)
					temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0.0f, 100 - 1, 0, 300, true);
				else
					temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0.0f, 100 - 1, 0, -300, true);
			}
			else if (pass_mode == PASSMODE_CENTERING)
			{
				float max_diff = 2147483648f;
				int diff_p_id = 0;

				// Starts at index 1 and skips the passer; the score is the squared distance to the
				// attacked goal's centre (0, ±900). With no candidate, index 0 is used.
				for (int i = 1; i < udat_.teams_[player.team_id_].players_.Length; i++)
				{
					if (i == player.p_id_)
						continue;

					Player target_p = udat_.teams_[player.team_id_].players_[i];

					//ゴールに近いキャラを選択
					float diff_point = 0;
					if (target_p.team_id_ == 0)
					{
						diff_point = target_p.pos_.x_ * target_p.pos_.x_ + (target_p.pos_.z_ - 900) * (target_p.pos_.z_ - 900);
					}
					else
					{
						diff_point = target_p.pos_.x_ * target_p.pos_.x_ + (target_p.pos_.z_ - -900) * (target_p.pos_.z_ - -900);
					}

					if (target_p.pos_.x_ * player.pos_.x_ > 0)
						max_diff += 180;

					if (diff_point < max_diff)
					{
						max_diff = diff_point;
						diff_p_id = i;
					}
				}
				// The chosen player overwrites data1, so the receiver-id block below targets them.
				data1 = diff_p_id;
				Player target_p2 = udat_.teams_[player.team_id_].players_[diff_p_id];
				temp_pos.x_ = target_p2.pos_.x_;
				if (temp_pos.x_ < CENTERING_AREA_LEFT)
					temp_pos.x_ = CENTERING_AREA_LEFT;
				if (temp_pos.x_ > CENTERING_AREA_RIGHT)
					temp_pos.x_ = CENTERING_AREA_RIGHT;

				temp_pos.z_ = target_p2.pos_.z_;

				if (player.team_id_ == 0)
				{
					if (temp_pos.z_ < CENTERING_AREA_G2_BOTTOM)
						temp_pos.z_ = CENTERING_AREA_G2_BOTTOM;
					if (temp_pos.z_ > CENTERING_AREA_G2_TOP)
						temp_pos.z_ = CENTERING_AREA_G2_TOP;
				}
				else
				{
					if (temp_pos.z_ < CENTERING_AREA_G1_BOTTOM)
						temp_pos.z_ = CENTERING_AREA_G1_BOTTOM;
					if (temp_pos.z_ > CENTERING_AREA_G1_TOP)
						temp_pos.z_ = CENTERING_AREA_G1_TOP;
				}
			}
			else if (pass_mode == PASSMODE_CENTERINGAREA)
			{
				temp_pos.y_ = 0;
				if (player.team_id_ == 0)
				{
					temp_pos.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 100 - 1, Map.COAT_GOAL2_GPOS_CAREA[0].x_, Map.COAT_GOAL2_GPOS_CAREA[1].x_, true);
					temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 100 - 1, Map.COAT_GOAL2_GPOS_CAREA[0].z_, Map.COAT_GOAL2_GPOS_CAREA[1].z_, true);
				}
				else
				{
					temp_pos.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 100 - 1, Map.COAT_GOAL1_GPOS_CAREA[0].x_, Map.COAT_GOAL1_GPOS_CAREA[1].x_, true);
					temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 100 - 1, Map.COAT_GOAL1_GPOS_CAREA[0].z_, Map.COAT_GOAL1_GPOS_CAREA[1].z_, true);
				}
			}

			float jmp_h_pow = 1;
			float jmp_h_diff = 1;
			float len = (float)java.lang.JMath.Sqrt((temp_pos.x_ - pos_.x_) * (temp_pos.x_ - pos_.x_) + (temp_pos.z_ - pos_.z_) * (temp_pos.z_ - pos_.z_));
			// A target closer than 0.001 returns with v_ and a_ already zeroed, and no prediction,
			// receive delay or sound.
			if (len < 0.001f)
				return;

			if (pass_mode == PASSMODE_THROWIN)
			{
				float len_rate = len / 400.0f;

				//スローインの速度を距離で変動させる
				int frame_num = (int)GameUtil.RateConvert(len, 100, 400, 8.0f, PASS_DISY_MAX, true);

				a_.y_ = PASS_GRAVITY_NORMAL * 0.8f;

				// Ignoring friction, n frames of adding a then v give a height change of n*v0 +
				// a*n(n+1)/2, and this v0 makes that exactly -20 over frame_num frames.
				v_.y_ = -20 / (float)(frame_num) - a_.y_ * (frame_num + 1) / 2;
				v_.x_ = (temp_pos.x_ - pos_.x_) / (float)(frame_num);
				v_.z_ = (temp_pos.z_ - pos_.z_) / (float)(frame_num);

				// Beyond 400 units the horizontal speed is divided by len/400, capping it at the
				// 400-unit speed: 800 units over 30 frames moves 800/30/2 per frame.
				if (len_rate >= 1.0f)
				{
					v_.x_ /= len_rate;
					v_.z_ /= len_rate;
				}
			}
			else
			{
				if (pass_mode == PASSMODE_CENTERING || pass_mode == PASSMODE_CENTERINGAREA)
				{
					jmp_h_pow = data.PlayerData.GetLongPassSpeed(player);
					jmp_h_diff = PASS_GRAVITY_LONG;
				}
				else
				{
					// Non-centering passes over 594 units use long-pass speed and gravity, and the
					// rest use through-pass or normal speed with normal gravity.
					if (len > 594)
					{
						jmp_h_pow = data.PlayerData.GetLongPassSpeed(player);
						jmp_h_diff = PASS_GRAVITY_LONG_PASS;
					}
					else
					{
						if (pass_mode == PASSMODE_SPACE)
						{
							jmp_h_pow = data.PlayerData.GetThroughPassSpeed(player);
						}
						else
						{
							jmp_h_pow = data.PlayerData.GetPassSpeed(player);
						}
						jmp_h_diff = PASS_GRAVITY_NORMAL;
					}
				}

				jmp_h_pow = data.PlayerData.AuraUpdate(player, jmp_h_pow, 1);

				int frame_num = 0;
				float len_check = 0;
				int ang = 0;
				int jmp_max = 0;

				if (jmp_h_diff != PASS_GRAVITY_LONG && jmp_h_diff != PASS_GRAVITY_LONG_PASS)
				{
					// Apex time is the vertical speed at the maximum angle divided by |gravity|,
					// doubled for the whole flight; len_check is the horizontal reach of that
					// maximum-angle flight.
					frame_num = (int)java.lang.JMath.Abs(jmp_h_pow * GameUtil.MAX_ANGLEDATA_SIN / jmp_h_diff) * 2;
					len_check = jmp_h_pow * GameUtil.MAX_ANGLEDATA_COS * frame_num;
					jmp_max = GameUtil.MAX_ANGLE;
				}
				else
				{
					frame_num = (int)java.lang.JMath.Abs(jmp_h_pow * GameUtil.MAX_ANGLEDATA_SIN2 / jmp_h_diff) * 2;
					len_check = jmp_h_pow * GameUtil.MAX_ANGLEDATA_COS2 * frame_num;
					jmp_max = GameUtil.MAX_ANGLE2;
				}

				if (len_check < 0.001f)
					len_check = 0.001f;

				// Flights shorter than 5 frames are forced to be ground passes.
				if (frame_num < 5)
					jamp = false;

				if (jamp)
				{
					if (pass_mode == PASSMODE_CENTERING || pass_mode == PASSMODE_CENTERINGAREA)
					{
						// Centering uses GameUtil's stop and decrease helpers: height 68 reached
						// over 18 frames, and horizontal travel decreasing at rate 0.2 over 36
						// frames.
						v_.y_ = GameUtil.SetVStop(CENTERING_HEIGHT, 18);
						a_.y_ = GameUtil.SetAStop(CENTERING_HEIGHT, 18);
						v_.x_ = GameUtil.SetVdecreV(CENTERING_DECRERATE, temp_pos.x_ - pos_.x_, CENTERING_TIME);
						a_.x_ = GameUtil.SetAdecreV(CENTERING_DECRERATE, temp_pos.x_ - pos_.x_, CENTERING_TIME);
						v_.z_ = GameUtil.SetVdecreV(CENTERING_DECRERATE, temp_pos.z_ - pos_.z_, CENTERING_TIME);
						a_.z_ = GameUtil.SetAdecreV(CENTERING_DECRERATE, temp_pos.z_ - pos_.z_, CENTERING_TIME);
					}
					else
					{
						//すこし遠くを狙って飛ばす
						if (jmp_h_diff == PASS_GRAVITY_LONG || jmp_h_diff == PASS_GRAVITY_LONG_PASS)
						{
							// Extends the target: an offset of 100 becomes 127 for long passes or
							// 112 for normal ones.
							temp_pos.x_ = pos_.x_ + (temp_pos.x_ - pos_.x_) * PASS_DIS_RATE_LONG;
							temp_pos.z_ = pos_.z_ + (temp_pos.z_ - pos_.z_) * PASS_DIS_RATE_LONG;
						}
						else if (jmp_h_diff == PASS_GRAVITY_NORMAL)
						{
							temp_pos.x_ = pos_.x_ + (temp_pos.x_ - pos_.x_) * PASS_DIS_RATE;
							temp_pos.z_ = pos_.z_ + (temp_pos.z_ - pos_.z_) * PASS_DIS_RATE;
						}

						//飛ばす角度を求める
						if (len_check < len)
						{
							ang = jmp_max;
						}
						else
						{
							float y_rate = len / len_check;
							ang = (int)GameUtil.RateConvert(y_rate, 0.1f, 1.0f, TEMP_R22, jmp_max, true);
						}

						// Dividing the extended offset by the original len scales the horizontal
						// speed by the same overshoot factor.
						v_.x_ = jmp_h_pow * GameUtil.Cos(ang) * (temp_pos.x_ - pos_.x_) / len;
						v_.z_ = jmp_h_pow * GameUtil.Cos(ang) * (temp_pos.z_ - pos_.z_) / len;
						v_.y_ = jmp_h_pow * GameUtil.Sin(ang);
						a_.y_ = jmp_h_diff;
					}
				}
				else
				{
					// Ground pass: straight along the ground at pass speed, with a_ left at zero.
					v_.x_ = jmp_h_pow * (temp_pos.x_ - pos_.x_) / len;
					v_.y_ = 0;
					v_.z_ = jmp_h_pow * (temp_pos.z_ - pos_.z_) / len;
				}
			}

			receive_wait = RECEIVE_WAIT_MIN;

			if (jamp)
				flag_ = BitUtil.On(flag_, FLG_JAMP);

			if (bririlin.common.cfg.Config.DEBUG_CMD && SoccerForm.DEBUG_3KEY_KICKTEST == 1 && canvas_.CheckKeyState(8))
			{
				v_.x_ *= 10;
			}

			//投げた瞬間にレシーバーのIDをセットする
			if (pass_mode == PASSMODE_ALLY || pass_mode == PASSMODE_THROWIN)
			{
				// Every slot of the passer team's receiverPIdBox_ gets the same target id.
				int target_id = data1;
				this.targetPId = target_id;

				for (int i = 0; i < udat_.teams_[player.team_id_].receiverPIdBox_.Length; i++)
					udat_.teams_[player.team_id_].receiverPIdBox_[i] = target_id;
			}
			else if (pass_mode == PASSMODE_SPACE)
			{
				// A space pass records the passer's own id as the target.
				int target_id = player.p_id_;
				this.targetPId = target_id;

				for (int i = 0; i < udat_.teams_[player.team_id_].receiverPIdBox_.Length; i++)
					udat_.teams_[player.team_id_].receiverPIdBox_[i] = target_id;
			}
			else if (pass_mode == PASSMODE_CENTERING)
			{
				flag_ = BitUtil.On(flag_, FLG_CENTERING);

				int target_id = data1;
				this.targetPId = target_id;

				for (int i = 0; i < udat_.teams_[player.team_id_].receiverPIdBox_.Length; i++)
					udat_.teams_[player.team_id_].receiverPIdBox_[i] = target_id;
			}
			else if (pass_mode == PASSMODE_CENTERINGAREA)
			{
				//targetPIdは触らない
				flag_ = BitUtil.On(flag_, FLG_CENTERING);
			}

			// Must come after the flag changes, because the prediction reads FLG_CENTERING.
			SetSavePos(pos_, v_, a_);

			if (SOUND_RANDOM == 1)
			{
				apdat_.PlaySe(SOUND_KICK[GameUtil.Random(SOUND_KICK.Length)]);
			}
			else
			{
				apdat_.PlaySe(SOUND_PASS[pass_mode]);
			}
		}

		public Vector3D g1 = new Vector3D();
		public Vector3D shoot_goalPos = new Vector3D();

		private int[] headableIndex = new int[2];
		private int[] rand_cos = new int[3];

		private static Vector3D vec1 = new Vector3D();
		private static Vector3D vec2 = new Vector3D();
		private static Vector3D vec3 = new Vector3D();
		private static Vector3D vec_GK = new Vector3D();

		/// <summary>
		/// Picks an aim point g1 on the attacked goal line, then gives a kick or header velocity
		/// toward it and predicts the flight. vec1 and vec2 reach to the two goal posts, vec3 runs
		/// straight to the goal line, and vec_GK reaches the opposing player at index 0.
		/// </summary>
		public void SetShoot(Player player, int shoot_mode)
		{
			v_.Set(0, 0, 0);
			a_.Set(0, 0, 0);

			Vector3D[] target_goal = null;
			if (player.team_id_ == 0)
			{
				target_goal = Map.GOAL2_GLOBAL_POS;
			}
			else
			{
				target_goal = Map.GOAL1_GLOBAL_POS;
			}

			GameUtil.Sub(target_goal[0], pos_, vec1);
			GameUtil.Sub(target_goal[1], pos_, vec2);

			vec3.x_ = pos_.x_;
			vec3.z_ = target_goal[0].z_;
			GameUtil.Sub(vec3, pos_, vec3);

			Player GK = udat_.teams_[1 - player.team_id_].players_[0];
			GameUtil.Sub(GK.pos_, pos_, vec_GK);

			float L = (float)java.lang.JMath.Sqrt(vec1.x_ * vec1.x_ + vec1.z_ * vec1.z_);
			float R = (float)java.lang.JMath.Sqrt(vec2.x_ * vec2.x_ + vec2.z_ * vec2.z_);
			float H = (float)java.lang.JMath.Sqrt(vec3.x_ * vec3.x_ + vec3.z_ * vec3.z_);
			float GKL = (float)java.lang.JMath.Sqrt(vec_GK.x_ * vec_GK.x_ + vec_GK.z_ * vec_GK.z_);

			// Chosen only when the straight distance to the goal line exceeds the distance to that
			// player.
			if (H > GKL)
			{
				//ゴールポストへの二辺とゴールラインへの垂線からそれぞれ角のcosを求める
				float cos1 = 0;
				if (L * H != 0)
					cos1 = (vec1.x_ * vec3.x_ + vec1.z_ * vec3.z_) / (L * H);
				float cos2 = 0;
				if (R * H != 0)
					cos2 = (vec2.x_ * vec3.x_ + vec2.z_ * vec3.z_) / (R * H);

				// Cumulative weights are post 0 at cos1*100, post 1 at cos2*100, and the middle at
				// 30. With cos1 0.9 and cos2 0.6 the bounds are 90/150/180: a draw above 150 aims
				// at the middle, above 90 at post 1, otherwise at post 0.
				rand_cos[0] = (int)(cos1 * 100);
				rand_cos[1] = rand_cos[0] + (int)(cos2 * 100);
				rand_cos[2] = rand_cos[1] + 30;

				int way = 0;
				int way_choice = GameUtil.Random(rand_cos[2]);
				if (way_choice > rand_cos[1])
				{
					way = 2;
				}
				else if (way_choice > rand_cos[0])
				{
					way = 1;
				}
				else
				{
					way = 0;
				}

				float tmp10 = 0;
				float tmp20 = 0;
				if (way == 0)
				{
					tmp10 = target_goal[0].x_;
				}
				else if (way == 1)
				{
					tmp10 = target_goal[1].x_;
				}
				else
				{
					//間を狙う
					tmp10 = 0;
				}

				// The random input runs -30..99, wider than the 0..100 span, and this call passes
				// false where the others pass true.
				tmp20 = GameUtil.RateConvert((float)(GameUtil.Random(130) - 30), 0.0f, 100.0f, target_goal[0].x_, target_goal[1].x_, false);

				float tmp3 = 0.7f;
				float tmp4 = 1 - tmp3;

				// Blends 70% chosen point with 30% random point: -40 and 20 give -22.
				g1.x_ = (tmp3 * (float)tmp10 + tmp4 * (float)tmp20) / (tmp3 + tmp4);
				g1.z_ = target_goal[0].z_;
			}
			else
			{
				//キーパーが先に来ている場合はがら空きを狙う
				float goal_len = target_goal[1].x_ - target_goal[0].x_;

				// Maps the shooter's x across the goal onto ±quarter of its width, then aims
				// randomly between the midpoints of that key and each post.
				float pos_key = GameUtil.RateConvert(pos_.x_, target_goal[0].x_, target_goal[1].x_, 0 - goal_len / 4, 0 + goal_len / 4, true);

				g1.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 100 - 1, (pos_key + target_goal[0].x_) / 2, (pos_key + target_goal[1].x_) / 2, true);
				g1.z_ = target_goal[0].z_;
			}

			if (shoot_mode == SHOOTMODE_KICK)
			{
				int k = data.PlayerData.GetPlayerBodyPoseEva(player, 10);
				float speed = data.PlayerData.GetShootSpeed(player, k);
				speed = data.PlayerData.AuraUpdate(player, speed, 0);

				float b = (float)java.lang.JMath.Sqrt((g1.x_ - pos_.x_) * (g1.x_ - pos_.x_) + (g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));

				// Horizontal speed aimed at g1; the vertical speed comes from the player's data,
				// with a light -0.1 gravity.
				v_.x_ = speed * (g1.x_ - pos_.x_) / b;
				v_.z_ = speed * (g1.z_ - pos_.z_) / b;

				float l = data.PlayerData.GetShootV0y(player, k);

				v_.y_ = l;
				a_.y_ = PASS_GRAVITY_SHOOT;
			}
			else if (shoot_mode == SHOOTMODE_HEAD)
			{
				float HeadDist = DISPOUT_LEN;
				// Header speed is 80% (DISPOUT_LEN) of the player's shot speed at parameter 50.
				float tmp2ht = data.PlayerData.GetShootSpeed(player, 50) * HeadDist / 100;

				tmp2ht = data.PlayerData.AuraUpdate(player, tmp2ht, 0);

				float b = (float)java.lang.JMath.Sqrt((g1.x_ - pos_.x_) * (g1.x_ - pos_.x_) + (g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));

				v_.x_ = tmp2ht * (g1.x_ - pos_.x_) / b;
				v_.z_ = tmp2ht * (g1.z_ - pos_.z_) / b;
				float y = data.PlayerData.GetShootV0y(player, 50);
				int MaxHeadShootUpRate = data.PlayerData.GetHeadShootUpRadRate(player);

				int rand_chance = GameUtil.Random(100);
				float i = (float)java.lang.JMath.Sqrt((g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));
				// The z distance shifts the random roll by -20 at 200 units down to -70 at 60,
				// clamped.
				rand_chance += (int)GameUtil.RateConvert(i, 200, CLEAR_DISY, -20, -70, true);

				// The roll 0..99 maps onto vertical speed from -3.5y up to y times the player's
				// head-up rate percent, so low rolls send the ball down.
				v_.y_ = GameUtil.RateConvert((float)rand_chance, 0.00f, 99.00f, -y * 350 / 100, y * MaxHeadShootUpRate / 100, true);

				a_.y_ = PASS_GRAVITY_NORMAL;
			}
			this.shoot_goalPos.Set(g1);

			// Set before the prediction; FLG_CENTERING is not set, so SetSavePos takes its
			// friction branch.
			flag_ = BitUtil.On(flag_, FLG_JAMP | FLG_SHOOT);
			SetSavePos(pos_, v_, a_);

			if (shoot_mode == 0)
			{
				apdat_.PlaySe(SOUND_SHOOT_KICK);
			}
			else if (shoot_mode == 1)
			{
				apdat_.PlaySe(SOUND_SHOOT_HEAD);
			}
		}

		public void SetHeadingData(Player player)
		{
			// Distance from the header to the centre of the attacked goal decides between a header
			// shot and a header redirect.
			float dis = 0;
			if (player.team_id_ == 0)
			{
				dis = (float)java.lang.JMath.Sqrt(player.pos_.x_ * player.pos_.x_ + (player.pos_.z_ - 900) * (player.pos_.z_ - 900));
			}
			else
			{
				dis = (float)java.lang.JMath.Sqrt(player.pos_.x_ * player.pos_.x_ + (player.pos_.z_ - -900) * (player.pos_.z_ - -900));
			}

			//ゴールに近ければヘディングシュート
			if (dis < HEADING_H_MAX * 9)
			{
				//シュート
				SetShoot(player, 1);

				//エフェクト呼び出し
				apdat_.AddEffectShoot((player.screen_pos_[0] + screen_pos_[0]) / 2, (player.screen_pos_[1] + screen_pos_[1]) / 2);
			}
			else
			{
				// Uses the squared speed divided by 3, capped at 15: v = (3,4,0) gives 25/3 ≈ 8.3.
				float s_head = java.lang.JMath.Abs(v_.x_ * v_.x_ + v_.y_ * v_.y_ + v_.z_ * v_.z_) / 3;
				if (s_head > 15.0f)
					s_head = 15;

				a_.y_ = PASS_GRAVITY_NORMAL;

				// Random horizontal angle 50..129 and elevation 10..39; team 1 mirrors the
				// horizontal angle as 360 minus it.
				int a_heading_angle = GameUtil.Random(80) + 50;
				int b_heading_angle = GameUtil.Random(30) + 10;
				float tmp_s_head = s_head * GameUtil.Cos(b_heading_angle);

				if (player.team_id_ == 0)
				{
					v_.x_ = tmp_s_head * GameUtil.Cos(a_heading_angle);
					v_.y_ = s_head * GameUtil.Sin(b_heading_angle);
					v_.z_ = tmp_s_head * GameUtil.Sin(a_heading_angle);
				}
				else
				{
					a_heading_angle = -a_heading_angle + 360;
					v_.x_ = tmp_s_head * GameUtil.Cos(a_heading_angle);
					v_.y_ = s_head * GameUtil.Sin(b_heading_angle);
					v_.z_ = tmp_s_head * GameUtil.Sin(a_heading_angle);
				}

				SetSavePos(pos_, v_, a_);
			}

			// Set after the prediction in both branches; SetShoot has already set it for header
			// shots.
			flag_ = BitUtil.On(flag_, FLG_JAMP);

			if (SOUND_RANDOM == 1)
			{
				apdat_.PlaySe(SOUND_KICK[GameUtil.Random(SOUND_KICK.Length)]);
			}
			else
			{
				apdat_.PlaySe(SOUND_HEAD);
			}
		}

		public bool ChBallDirectHere(Player player)
		{
			// True only while airborne and moving toward negative z for team 0, or positive z for
			// team 1.
			if (player.team_id_ == 0)
			{
				if (pos_.y_ > 0 && v_.z_ < 0)
				{
					return true;
				}
			}
			else
			{
				if (pos_.y_ > 0 && v_.z_ > 0)
				{
					return true;
				}
			}
			return false;
		}

		//ゴールラインに到達する時刻
		public virtual int GetToGoalLineTime(Player player)
		{
			// Frames until z reaches the GOAL1 line for team 0 or the GOAL2 line for team 1,
			// truncated: 200 units at speed -8 gives 25. It is negative when moving away and -1
			// with no z motion.
			if (v_.z_ == 0.0f)
			{
				return -1;
			}

			if (player.team_id_ == 0)
			{
				return (int)((Map.GOAL1_GLOBAL_POS[0].z_ - pos_.z_) / v_.z_);
			}
			else
			{
				return (int)((Map.GOAL2_GLOBAL_POS[0].z_ - pos_.z_) / v_.z_);
			}
		}

		/// <summary>
		/// Simulates the coming flight from the given state into savePos_, and derives fallPos_,
		/// fallTime_, receiverPos_ and frameNum_. It resets savePosFrame_ so that Update's friction
		/// timing and savePos_ indexing restart from this frame.
		/// </summary>
		public void SetSavePos(Vector3D init_pos, Vector3D init_v, Vector3D init_a)
		{
			int cou = 0;

			savePos_[0].Set(init_pos);
			saveV_.Set(init_v);
			saveA_.y_ = init_a.y_;

			float simY = init_pos.y_;
			float simVy = init_v.y_;
			float simAy = init_a.y_;

			int simFrame = 0;
			// A vertical-only run finds the landing frame, capped at 300; with no gravity or no
			// vertical speed, 100 frames are assumed.
			if (init_a.y_ == 0 || saveV_.y_ == 0)
			{
				simFrame = 100;
			}
			else
			{
				while (simFrame < SAVENUM_MAX)
				{
					simFrame++;
					simVy += simAy;
					simY += simVy;

					if (simY < 0)
					{
						break;
					}
				}
			}

			int flightTime = 0;
			// A run that ends still high uses twice v/a; the int cast truncates the ratio before
			// doubling.
			if (simY >= 300)
			{
				flightTime = java.lang.JMath.Abs((int)(init_v.y_ / init_a.y_) * 2);
			}
			else
			{
				flightTime = simFrame;
			}

			// At 100 both percentages leave the flight time unchanged.
			int frictionTime = flightTime * FRICTION_AIR_F2TIME / 100;
			int frictionTimeLong = flightTime * FRICTION_AIR_F2TIME_LONG / 100;

			float rateX = 0;
			float rateZ = 0;

			bool isCentering = BitUtil.Check(flag_, FLG_CENTERING);

			int idx;
			// Steps each frame the same way Update does; cou always equals idx - 1.
			for (idx = 1; idx < savePos_.Length; idx++)
			{
				if (isCentering)
				{
					saveV_.x_ += init_a.x_;
					saveV_.y_ += init_a.y_;
					saveV_.z_ += init_a.z_;

					savePos_[idx].x_ = savePos_[idx - 1].x_ + saveV_.x_;
					savePos_[idx].y_ = savePos_[idx - 1].y_ + saveV_.y_;
					savePos_[idx].z_ = savePos_[idx - 1].z_ + saveV_.z_;
				}
				else
				{
					// This branch re-checks saveV_.y_ each frame, so it leaves ground friction
					// once gravity gives the ball vertical speed.
					if (init_a.y_ == 0 || saveV_.y_ == 0)
					{
						rateX = GameUtil.RateConvert(idx, 0, CLEAR_DISY, FRICTION_START_VX, FRICTION_END_VX, true);
						rateZ = GameUtil.RateConvert(idx, 0, CLEAR_DISY, FRICTION_START_VZ, FRICTION_END_VZ, true);
						saveV_.x_ = saveV_.x_ * rateX;
						saveV_.z_ = saveV_.z_ * rateZ;
					}
					else
					{
						if (init_a.y_ == PASS_GRAVITY_LONG ||
							init_a.y_ == PASS_GRAVITY_LONG_PASS)
						{
							rateX = GameUtil.RateConvert(cou, 0, frictionTimeLong, FRICTION_AIR_VX, FRICTION_AIR_VX_LONG, true);
							rateZ = GameUtil.RateConvert(cou, 0, frictionTimeLong, FRICTION_AIR_VZ, FRICTION_AIR_VZ_LONG, true);
						}
						else
						{
							rateX = GameUtil.RateConvert(cou, 0, frictionTime, FRICTION_AIR_VX, FRICTION_AIR_VX2, true);
							rateZ = GameUtil.RateConvert(cou, 0, frictionTime, FRICTION_AIR_VZ, FRICTION_AIR_VZ2, true);
						}
						saveV_.x_ = saveV_.x_ * rateX;
						saveV_.y_ = saveV_.y_ * FRICTION_AIR_VY;
						saveV_.z_ = saveV_.z_ * rateZ;
					}
					saveV_.y_ += saveA_.y_;

					savePos_[idx].x_ = savePos_[idx - 1].x_ + saveV_.x_;
					savePos_[idx].y_ = savePos_[idx - 1].y_ + saveV_.y_;
					savePos_[idx].z_ = savePos_[idx - 1].z_ + saveV_.z_;
				}

				cou++;
				//着地判定
				if (savePos_[idx].y_ <= 0)
				{
					fallPos_.Set(savePos_[idx]);
					fallTime_ = idx;
					break;
				}
			}

			receiverPos_.x_ = fallPos_.x_;
			receiverPos_.z_ = fallPos_.z_;

			int headIdx = -1;
			// Scans back from landing to half the flight; headIdx ends at the first frame of the
			// last run at or below 40 before landing, and the scan stops when the ball rises above
			// it.
			for (int i = fallTime_ - 1; i >= fallTime_ / 2; i--)
			{
				if (savePos_[i].y_ <= HEADING_H_MAX)
				{
					headIdx = i;
				}
				else
				{
					if (headIdx != -1)
						break;
				}
			}

			if (headIdx != -1)
			{
				receiverPos_.Set(savePos_[headIdx]);
			}

			frameNum_ = cou;
			savePosFrame_ = 0;
		}

		public int GetHeadIndexFormSavePos2(int headingStartFrame, float headDisTop)
		{
			// Looks headingStartFrame frames ahead of the current progress: with savePosFrame_ 10
			// and start 6 it reads frame 16. It returns that index only when the predicted height
			// is within 5 below headDisTop, and -1 past the prediction or outside that band.
			int i = headingStartFrame + savePosFrame_;
			if (i >= frameNum_)
			{
				return -1;
			}

			if (savePos_[i].y_ >= headDisTop - 5.0f && savePos_[i].y_ <= headDisTop)
			{
				return i;
			}

			return -1;
		}

		/// <summary>
		/// Zeroes motion and clears the lofted, shot and centering flags and the target id; the
		/// position, owner and prediction are left as they are.
		/// </summary>
		public void SetStop()
		{
			v_.Set(0, 0, 0);
			a_.Set(0, 0, 0);

			flag_ = BitUtil.Off(flag_, FLG_JAMP | FLG_SHOOT | FLG_CENTERING);

			this.targetPId = TARGETPID_NONE;
		}
	}
}
