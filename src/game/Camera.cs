/*
 * Keeps one camera that tracks a point in isometric screen space, and converts between four
 * coordinate systems: global ground coordinates (x across, z along, y height), screen coordinates,
 * drawing coordinates relative to the camera, and map cell addresses. Update_pos runs once per
 * frame and decides where pos goes from the game state and mode_. In free mode it moves a cursor
 * from keys or touch inertia, clamps the camera and the cursor, and hit-tests the cursor against
 * players and tenants. Most state is static and shared, so GetInstance must run before any static
 * converter that reads pos.
 */
namespace game
{
	using Vector3D = bririlin.unity.m3d4.util3d.Vector3D;
	using Canvas = bririlin.unity.ui.Canvas;
	using Graphics = bririlin.unity.ui.Graphics;
	using FormManager = form.FormManager;
	using FormBase = bririlin.unity.form.FormBase;
	using BitUtil = bririlin.unity.util.BitUtil;
	using FastVector = bririlin.unity.util.FastVector;
	using InputStream = java.io.InputStream;
	using OutputStream = java.io.OutputStream;
	using GameForm = form.GameForm;
	using SoccerForm = form.SoccerForm;
	using AppData = main.AppData;
	using GameView = surface.GameView;
	using JMath = java.lang.JMath;
	using JTool = java.util.JTool;

	/// <summary>
	/// The camera is a point which shown on the center of the screen.
	/// </summary>
	public class Camera
	{
		/// <summary>
		/// The camera mode free. </summary>
		public const int CAMERA_MODE_FREE = 0;

		/// <summary>
		/// The camera mode ball. </summary>
		public const int CAMERA_MODE_BALL = 1;

		/// <summary>
		/// The camera mode auto. </summary>
		public const int CAMERA_MODE_AUTO = 2;

		/// <summary>
		/// Following settings are absolute with Global and Mapmainnn.
		/// The camera limit. false:Unlimited, true:Restriction </summary>
		public static bool CAMERA_LIMIT = true;

		/// <summary>
		/// Values of four corners at which limit camera. </summary>
		public static readonly Vector3D[] CAMERALIMIT_GPOS = new Vector3D[]{new Vector3D(-405, 0, 810), new Vector3D(405, 0, 810), new Vector3D(405, 0, -810), new Vector3D(-405, 0, -810)};

		public const float MAP_GLOBAL_W = 900; // Stage size
		public const float MAP_GLOBAL_H = 1800; // Stage size

		/// <summary>
		/// The edges follow from the stage size: left -450, right 450, top 900 and bottom -900,
		/// where top is the largest z.
		/// </summary>
		public const float MAP_GLOBAL_LEFT = -MAP_GLOBAL_W / 2;
		public const float MAP_GLOBAL_RIGHT = MAP_GLOBAL_W / 2;
		public const float MAP_GLOBAL_TOP = MAP_GLOBAL_H / 2;
		public const float MAP_GLOBAL_BOTTOM = -MAP_GLOBAL_H / 2;
		/// <summary>
		/// Camera horizontal size. </summary>
		public static int MAP_SCREEN_W1 = 480;
		public static int MAP_SCREEN_W2 = 240;
		/// <summary>
		/// Static initializers run in textual order, so these sums use the values just above,
		/// giving 720 by 360. SetScreenData later overwrites all of them from the map's cell
		/// counts.
		/// </summary>
		public static int MAP_SCREEN_W = MAP_SCREEN_W1 + MAP_SCREEN_W2; // Camera horizontal size

		/// <summary>
		/// Camera height size. </summary>
		public static int MAP_SCREEN_H1 = 240;
		public static int MAP_SCREEN_H2 = 120;
		public static int MAP_SCREEN_H = MAP_SCREEN_H1 + MAP_SCREEN_H2; // Camera height size

		/// <summary>
		/// These bounds are centered on zero. With 720 by 360 they are -360..360 across and
		/// 180..-180 down. SetScreenData and SetMapPosData recompute them.
		/// </summary>
		public static int MAP_SCREEN_LEFT = -MAP_SCREEN_W / 2;
		public static int MAP_SCREEN_RIGHT = MAP_SCREEN_LEFT + MAP_SCREEN_W;
		public static int MAP_SCREEN_TOP = MAP_SCREEN_H / 2;
		public static int MAP_SCREEN_BOTTOM = MAP_SCREEN_TOP - MAP_SCREEN_H;
		/// <summary>
		/// SetScreenData fills this with the screen position of the global origin.
		/// </summary>
		public static int[] MAP_SCREEN_BASE_POS = new int[2];

		/// <summary>
		/// The base of character Address coordinate. </summary>
		public static Vector3D CAMERA_BASE_GPOS = new Vector3D();
		/// <summary>
		/// Holds the camera's global offset from CAMERA_BASE_GPOS. Update_pos and Collision
		/// recompute it before they convert it to an address.
		/// </summary>
		public static Vector3D CAMERA_ADS_GPOS = new Vector3D();

		/// <summary>
		/// SetDrawCenter sets these. ConvertScreenToCamera adds the center, then flips y against
		/// DRAW_VIEW_Y + DRAW_VIEW_H.
		/// </summary>
		public static int DRAW_CENTER_X = 0;
		public static int DRAW_CENTER_Y = 0;

		public static int DRAW_VIEW_X = 0;
		public static int DRAW_VIEW_Y = 0;
		public static int DRAW_VIEW_W = 0;
		public static int DRAW_VIEW_H = 0;

		/// <summary>
		/// Screen positions of the four CAMERALIMIT_GPOS corners, kept in the same order.
		/// Consecutive rows, wrapping from 3 back to 0, form the edges that auto mode tests
		/// against.
		/// </summary>
		public int[][] cameraLimitSPos;
		/// <summary>
		/// A screen-space rectangle stored as {left, top} and {right, bottom}. SetCameraRect keeps
		/// pos 120 inside it and keeps the cursor within it.
		/// </summary>
		internal int[][] CAMERA_RECT = new int[][]{new int[]{300, 200}, new int[]{1200, -350}};
		public static int CAMERA_R_W = 6;
		public static int FLG_DISPHITRECT = 0;

		// Character coordinate :camera positioning
		public static Vector3D ch_global_pos = new Vector3D();
		public static int[] ch_screen_pos = new int[2];
		/// <summary>
		/// ADDRESSTable of Vector3D
		/// </summary>
		public static Vector3D COATADDRESS_POS = new Vector3D();


		/// <summary>
		/// Per-edge cursor offsets used by SetCameraRect: index 0 is top, 1 bottom, 2 left and 3
		/// right. The right edge is pulled in by 5 and the bottom edge is raised by 5.
		/// </summary>
		private int[] CURSOR_LIMIT_OFF = new int[]{0, 5, 0, -5};
		public bool flg_disp = true;


		private static int[] temp_c = new int[2];
		/// <summary>
		/// Scratch buffers shared by every caller of the static converters; the next call
		/// overwrites their contents.
		/// </summary>
		private static int[] temp_s = new int[2];
		private static int[] temp_screen_pos = new int[2];
		private int[] temp_cpos = new int[2];
		/// <summary>
		/// The number of frames the cursor stays visible after the last direction key. Update_pos
		/// counts cursorCnt_ up to this cap, and DrawCursor hides the cursor once the cap is
		/// reached.
		/// </summary>
		public const int CURSOR_MAX = 80;
		public int cursorCnt_ = 0; // Curosr control

		/// <summary>
		/// The number of frames a hovered player stays selected. Update_pos counts subCursorCnt_
		/// while subPlayer_ is set and clears the selection when it reaches this value.
		/// </summary>
		public const int SUBCURSOR_MAX = 100;
		public int subCursorCnt_ = 0;

		/// <summary>
		/// Collision sets these when the cursor box overlaps a player or the supervisor. Any
		/// direction key, or the SUBCURSOR_MAX timeout, clears them.
		/// </summary>
		public TPlayer subPlayer_ = null;
		public TPlayer subSvisor_ = null;
		public Tenant subTenant_ = null;

		public TPlayer old_subPlayer_ = null;
		public TPlayer old_subSvisor_ = null;
		public Tenant old_subTenant_ = null;

		public static Vector3D camera_goalGPos;

		// Camera auto focus:calculation temp
		private static int[] temp_cursorSPos = new int[2];
		/// <summary>
		/// Scratch used by DrawCursor and Collision; these are static, so every call shares them.
		/// </summary>
		private static int[] temp_spos = new int[2];
		private static Vector3D temp_gpos = new Vector3D();
		private static int[] temp_address = new int[2];

		public Vector3D limit_pos_lt = new Vector3D();
		public Vector3D limit_pos_rb = new Vector3D();
		public Vector3D limit_pos_base = new Vector3D();

		public int TIME_AUTOFOCUS = 12; // Camera automatically moves timr.

		public int cnt_autoFocus = 0;

		public Vector3D camera_pos1 = new Vector3D();

		public AppData apdat_;

		/// <summary>
		/// Canvas for key input. 
		/// </summary>
		public Canvas canvas_;
		public UserData udat_;

		public static float CONVERT_SG_A;
		public static float CONVERT_SG_B;
		public static float CONVERT_SG_C;
		public static float CONVERT_SG_D;

		public static float UPX_FROMX;
		public static float UPX_FROMZ;

		public static float UPZ_FROMX;
		public static float UPZ_FROMZ;

		public static float OFF_SX;
		public static float OFF_SY;

		private static Camera instance;
		
		public int mode_; // Camera mode
		/// <summary>
		/// Four scratch points for the auto-mode edge test. Points 0 and 1 hold the camera's step
		/// and points 2 and 3 hold one limit edge. Screen y is stored in z_ because the GameUtil
		/// line helpers read x_ and z_.
		/// </summary>
		public Vector3D[] chPos;
		/// <summary>
		/// Screen position of the view center, kept in x_ and y_, with y growing upward. It is
		/// static and the constructor creates it, so it stays null until GetInstance first runs.
		/// </summary>
		public static Vector3D pos; // Camera Vector3D(Z 3D Y)
		public Vector3D v; // Camera Vector3D
		public Vector3D a; // Camera Vector3D
		public static Vector3D old_pos; // Camera Vector3D(monitor)
		public static Vector3D save_pos; // Camera for saving Vector3D(The move to after battle.)
		public static Vector3D save_cursorPos; // cursor for saving Vector3D(The move to after battle.)
		/// <summary>
		/// Cursor screen position. In free mode the camera follows it, and SetCameraRect keeps it
		/// near pos.
		/// </summary>
		public static Vector3D cursor_pos; // Curosr coordinates(Z 3D Y)

		/// <summary>
		/// Each free-mode frame derives these from the cursor, not from pos. Auto mode also reuses
		/// camera_spos and camera_gpos as scratch.
		/// </summary>
		public static int[] camera_spos; // Camera coordinate(screen)
		public static Vector3D camera_gpos; // Camera coordinate(global)
		public static int[] camera_address; // Camera coordinate(Map address)

		/// <summary>
		/// Counts the frames that a direction key or a touch glide has kept the cursor moving.
		/// Update_normal uses it to pick a speed tier and resets it when nothing moves.
		/// </summary>
		public int cursorPressCnt_; // Continuous clicks field

		/// <returns> instance </returns>
		public static Camera GetInstance()
		{
			// The camera is created lazily on the first call; later calls return the same object.
			if (instance == null)
			{
				instance = new Camera();
			}
			return instance;
		}

		/// <summary>
		/// Allocates the static vectors and arrays that the static converters read, so those
		/// converters need GetInstance to have run first. The AppData, Canvas and UserData
		/// singletons must already be obtainable at that point.
		/// </summary>
		private Camera()
		{
			// Initialization procedure
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			udat_ = UserData.GetInstance();

			// Initialize the camera
			pos = new Vector3D();
			old_pos = new Vector3D();
			save_pos = new Vector3D();
			save_cursorPos = new Vector3D();
			cursor_pos = new Vector3D();

			v = new Vector3D();
			a = new Vector3D();

			camera_spos = new int[2];
			camera_gpos = new Vector3D();
			camera_address = new int[2];
			camera_goalGPos = new Vector3D();

			// The limit corners are converted before SetScreenData runs, so cameraLimitSPos uses
			// the screen sizes from the field initializers, not the sizes SetScreenData derives.
			cameraLimitSPos = JTool.MakeArray<int[][]>(new int[]{4, 2});

			for (int i = 0;i < cameraLimitSPos.Length;i++)
			{
				ConvertGlobalToScreen(CAMERALIMIT_GPOS[i],cameraLimitSPos[i]);
			}

			SetScreenData();
		    // Position adjustment

		    pos.Set(0, 0, 0);
		    SetCameraLimitData();
		    mode_ = CAMERA_MODE_FREE;

		    int[] c = new int[2];
		    // Screen (0,0) inverts to global x -450 and z 900 (the left and top edges) whatever
		    // the screen sizes are, because both linear terms are zero. y is not written.
		    ConvertScreenToGlobal(c, CAMERA_BASE_GPOS);

		    chPos = new Vector3D[4];
		    for (int i = 0; i < chPos.Length; i++)
		    {
			    chPos[i] = new Vector3D();
		    }
		}

		/// <summary>
		/// Return the camera to the last pause position.
		/// </summary>
		public void SetMapMainBasePos()
		{
			// Restores only x and y of the camera and the cursor, then syncs old_pos to the
			// restored camera.
			pos.x_ = save_pos.x_;
			pos.y_ = save_pos.y_;

			cursor_pos.x_ = save_cursorPos.x_;
			cursor_pos.y_ = save_cursorPos.y_;

			old_pos.Set(pos);
		}

		/// <summary>
		/// Save the last camera pauses position.
		/// </summary>
		public void SaveMapMainBasePos()
		{
			// Saves only x and y; z of the saved vectors is left as it was.
			save_pos.x_ = pos.x_;
			save_pos.y_ = pos.y_;

			save_cursorPos.x_ = cursor_pos.x_;
			save_cursorPos.y_ = cursor_pos.y_;
		}

		public static void SetScreenData()
		{
			// Each cell count adds 30 to the screen width and 15 to the height, so the screen
			// diamond keeps a 2:1 shape.
			MAP_SCREEN_W1 = 30 * Map.MAPCHIP_COAT_HNUM;
			MAP_SCREEN_W2 = 30 * Map.MAPCHIP_COAT_WNUM;
			MAP_SCREEN_W = MAP_SCREEN_W1 + MAP_SCREEN_W2; // Camera horizontal size

			MAP_SCREEN_H1 = 15 * Map.MAPCHIP_COAT_HNUM;
			MAP_SCREEN_H2 = 15 * Map.MAPCHIP_COAT_WNUM;
			MAP_SCREEN_H = MAP_SCREEN_H1 + MAP_SCREEN_H2; // Camera height size

			MAP_SCREEN_LEFT = -MAP_SCREEN_W / 2;
			MAP_SCREEN_RIGHT = MAP_SCREEN_LEFT + MAP_SCREEN_W;
			MAP_SCREEN_TOP = MAP_SCREEN_H / 2;
			MAP_SCREEN_BOTTOM = MAP_SCREEN_TOP - MAP_SCREEN_H;

			// With the initial sizes 480, 240, 240 and 120, the global origin lands at screen
			// (-120, -180).
			ConvertGlobalToScreen(new Vector3D(), MAP_SCREEN_BASE_POS);
		}

		/// <summary>
		/// Update the camera position.
		/// </summary>
		public void Update_pos()
		{
			// key3 moves up (+z, or +screen y), key4 down, key5 left and key6 right, as the
			// branches below apply them.
			bool key3 = canvas_.CheckKeyState(131072);
			bool key4 = canvas_.CheckKeyState(524288);
			bool key5 = canvas_.CheckKeyState(65536);
			bool key6 = canvas_.CheckKeyState(262144);

			// In debug mode, player 0 of team 0 moves directly by 35 global units per frame and
			// the camera centers on it. When keys conflict, the later check wins, so right beats
			// left and down beats up, and direct_ takes the last matching key.
			if (SoccerForm.DEBUG_PLAYER_NOTACT == 1)
			{
				Player player = udat_.GetPlayer(0, 0);
				player.v_.Set(0, 0, 0);
				if (key3)
				{
					player.v_.z_ = 35;
					player.direct_ = 0;
				}
				if (key4)
				{
					player.v_.z_ = -35;
					player.direct_ = 2;
				}
				if (key5)
				{
					player.v_.x_ = -35;
					player.direct_ = 3;
				}
				if (key6)
				{
					player.v_.x_ = +35;
					player.direct_ = 1;
				}
				player.pos_.x_ += player.v_.x_;
				player.pos_.z_ += player.v_.z_;
				ConvertGlobalToScreen(player.pos_, player.screen_pos_);
				pos.x_ = player.screen_pos_[0];
				pos.y_ = player.screen_pos_[1];
			}
			else
			{
				// In game state 3, once the state counter reaches any one of the three wait
				// thresholds, the camera centers on the ball's shadow, clamped to the
				// CAMERALIMIT_GPOS box. The mode logic is then skipped for this frame.
				if (udat_.gm_.state_ == 3)
				{
					if (udat_.gm_.stateCnt_ >= GameManager.WAIT_THROWIN[0] || udat_.gm_.stateCnt_ >= GameManager.WAIT_GK[0] || udat_.gm_.stateCnt_ >= GameManager.WAIT_CK[0])
					{
						camera_gpos.x_ = (int)udat_.ball_.shadowPos_.x_;
						camera_gpos.z_ = (int)udat_.ball_.shadowPos_.z_;

						// Corner 1 gives the maximum x, corner 0 the minimum x and maximum z, and
						// corner 2 the minimum z. For example, a shadow at x 500 is held at 405.
						if (camera_gpos.x_ > CAMERALIMIT_GPOS[1].x_)
						{
							camera_gpos.x_ = CAMERALIMIT_GPOS[1].x_;
						}
						if (camera_gpos.x_ < CAMERALIMIT_GPOS[0].x_)
						{
							camera_gpos.x_ = CAMERALIMIT_GPOS[0].x_;
						}
						if (camera_gpos.z_ > CAMERALIMIT_GPOS[0].z_)
						{
							camera_gpos.z_ = CAMERALIMIT_GPOS[0].z_;
						}
						if (camera_gpos.z_ < CAMERALIMIT_GPOS[2].z_)
						{
							camera_gpos.z_ = CAMERALIMIT_GPOS[2].z_;
						}

						ConvertGlobalToScreen(camera_gpos,camera_spos);
						pos.x_ = camera_spos[0];
						pos.y_ = camera_spos[1];
						return;
					}
				}

				if (mode_ == CAMERA_MODE_FREE)
				{
					int type = 0;

					if (type == 0)
					{
						// The order matters. Update_normal moves the cursor and pos. SetCameraRect
						// then clamps pos first and the cursor around it. Only after that are the
						// global position and address derived from the clamped cursor.
						Update_normal();

						SetCameraRect();
						camera_spos[0] = (int)cursor_pos.x_;
						camera_spos[1] = (int)cursor_pos.y_;
						ConvertScreenToGlobal(camera_spos,camera_gpos);
						// Subtracting the base measures the position from the global left and top
						// edges, which is the input ConvertGlobalToAddressMain expects; z offsets
						// on the field come out zero or negative.
						CAMERA_ADS_GPOS.Set(camera_gpos.x_ - CAMERA_BASE_GPOS.x_, 0, camera_gpos.z_ - CAMERA_BASE_GPOS.z_);
						ConvertGlobalToAddressMain(CAMERA_ADS_GPOS,camera_address);

						if (cursorCnt_ < CURSOR_MAX)
						{
							cursorCnt_++;
						}

						// Any direction key restarts the cursor's visible period and drops the
						// hovered player and supervisor.
						if (key3 || key4 || key5 || key6)
						{
							subPlayer_ = null;
							subSvisor_ = null;
							cursorCnt_ = 0;
						}

						if (subCursorCnt_ < SUBCURSOR_MAX && subPlayer_ != null)
						{
							subCursorCnt_++;
						}

						if (subCursorCnt_ >= SUBCURSOR_MAX)
						{
							subCursorCnt_ = 0;
							subPlayer_ = null;
							subSvisor_ = null;
						}

						// flg_disp is false while touch inertia glides the camera, so the cursor
						// stays hidden and no hover selection is made.
						if (!flg_disp)
						{
							return;
						}

						// Collision method is called, camera display, and sub-window.
						Collision((int)cursor_pos.x_,(int)cursor_pos.y_);
					}
					else if (type == 1) // pad
					{

						if (key3)
						{
							ch_global_pos.z_ += 10;
						}
						if (key4)
						{
							ch_global_pos.z_ -= 10;
						}
						if (key5)
						{
							ch_global_pos.x_ -= 10;
						}
						if (key6)
						{
							ch_global_pos.x_ += 10;
						}
						ConvertGlobalToScreen(ch_global_pos,ch_screen_pos);
						pos.x_ = ch_screen_pos[0];
						pos.y_ = ch_screen_pos[1];
					}
				}
				else if (mode_ == CAMERA_MODE_BALL) // ball
				{
					// Snaps to the ball's shadow every frame, with no smoothing and no limit
					// clamp.
					pos.x_ = udat_.ball_.screen_shadowPos_[0];
					pos.y_ = udat_.ball_.screen_shadowPos_[1];
				}
				else if (mode_ == CAMERA_MODE_AUTO) // auto
				{
					// While the soccer form is in state 8, the camera stays frozen.
					if (apdat_.frmSoccer_.state_ == 8) // In the event of a goal
					{
						return;
					}

					int dist_x = 0;
					int dist_y = 0;

					int move_x = 0;
					int move_y = 0;

					// After the goal wait, the camera drifts toward the last kicker of the team at
					// index 1 - chInGoal_. If chInGoal_ is 2, or that team has no recorded kicker,
					// the step stays zero and the camera holds still.
					if (udat_.gm_.state_ == 8 && udat_.gm_.stateCnt_ >= GameManager.WAIT_GOAL[0])
					{
						if (udat_.ball_.chInGoal_ != 2)
						{
							Team goal = udat_.teams_[1 - udat_.ball_.chInGoal_];
							if (goal.lastKickeer_ != -1)
							{
								Player kicker = goal.players_[goal.lastKickeer_];

								dist_x = (int)JMath.Abs(kicker.screen_pos_[0]-pos.x_);
								dist_y = (int)JMath.Abs(kicker.screen_pos_[1]-pos.y_);

								// RateConvert turns the absolute distance into a step magnitude.
								// The sign is then set from the side the target lies on.
								move_x = GameUtil.RateConvert(dist_x, 20, 90, 0, 10, true);
								if (kicker.screen_pos_[0] < pos.x_)
								{
									move_x *= -1;
								}

								move_y = GameUtil.RateConvert(dist_y, 20, 90, 0, 10, true);
								if (kicker.screen_pos_[1] < pos.y_)
								{
									move_y *= -1;
								}
							}
						}
					}
					else
					{
						Ball ball = udat_.ball_;
						if (ball != null)
						{
							dist_x = (int)JMath.Abs(ball.screen_shadowPos_[0]-pos.x_);
							dist_y = (int)JMath.Abs(ball.screen_shadowPos_[1]-pos.y_);

							// This branch follows the ball and passes 13 where the kicker branch
							// passes 10.
							move_x = GameUtil.RateConvert(dist_x, 20, 90, 0, 13, true);
							if (ball.screen_shadowPos_[0] < pos.x_)
							{
								move_x *= -1;
							}

							move_y = GameUtil.RateConvert(dist_y, 20, 90, 0, 13, true);
							if (ball.screen_shadowPos_[1] < pos.y_)
							{
								move_y *= -1;
							}
						}
					}

					if (udat_.gm_.state_ == 8 && udat_.gm_.stateCnt_ >= GameManager.WAIT_GOAL[0])
					{
						pos.x_ += move_x;
						pos.y_ += move_y;
					}
					else
					{
						// The step from pos to pos + move is checked against each screen-space
						// limit edge in turn. On the first crossing, pos becomes the point
						// GameUtil.GetCrossPoint returns for that edge and the target, and later
						// edges are not tested.
						chPos[0].x_ = pos.x_;
						chPos[0].z_ = pos.y_;
						chPos[1].x_ = pos.x_ + move_x;
						chPos[1].z_ = pos.y_ + move_y;

						camera_spos[0] = (int)pos.x_ + move_x;
						camera_spos[1] = (int)pos.y_ + move_y;
						ConvertScreenToGlobal(camera_spos,camera_gpos);
						bool hit = false;

						for (int i = 0; i < 4; i++)
						{
							chPos[2].x_ = cameraLimitSPos[i][0];
							chPos[2].z_ = cameraLimitSPos[i][1];
							chPos[3].x_ = cameraLimitSPos[(i + 1) % 4][0];
							chPos[3].z_ = cameraLimitSPos[(i + 1) % 4][1];

							bool isCross = GameUtil.ChCrossLine(chPos[0], chPos[1], chPos[2], chPos[3]);
							if (isCross)
							{
								Vector3D crossPos = GameUtil.GetCrossPoint(chPos[2], chPos[3], chPos[1], true);
								pos.x_ = crossPos.x_;
								pos.y_ = crossPos.z_;
								hit = true;
								break;
							}
						}

						// If no edge is crossed, the full step is applied.
						if (!hit)
						{
							pos.x_ += move_x;
							pos.y_ += move_y;
						}
					}
				}
			}
		}

		/// <summary>
		/// Projects the ground plane into 2:1 isometric screen space: x raises screen x and lowers
		/// screen y, z raises both, and height y is added straight to screen y. With the initial
		/// sizes, the origin gives sx = 450*240/900 - 900*480/1800 = -120 and sy = -900*240/1800 -
		/// 450*120/900 = -180. The casts truncate toward zero.
		/// </summary>
		public static void ConvertGlobalToScreen(Vector3D global_pos,int[] screen_pos)
		{
			float sx = (global_pos.x_ - MAP_GLOBAL_LEFT) * MAP_SCREEN_W2 / MAP_GLOBAL_W + (global_pos.z_ - MAP_GLOBAL_TOP) * -MAP_SCREEN_W1 / -MAP_GLOBAL_H;
			float sy = (global_pos.z_ - MAP_GLOBAL_TOP) * -MAP_SCREEN_H1 / -MAP_GLOBAL_H + (global_pos.x_ - MAP_GLOBAL_LEFT) * -MAP_SCREEN_H2 / MAP_GLOBAL_W + global_pos.y_;
			screen_pos[0] = (int)sx;
			screen_pos[1] = (int)sy;
		}

		/// <summary>
		/// For the screen coordinates, and provides relative coordinates of the camera.
		/// </summary>
		public static void ConvertScreenToCamera(Vector3D screen_pos, Vector3D camera_pos)
		{
			// Offsets the point by the camera and the draw center, then flips y so that screen y,
			// which grows upward, becomes drawing y, which grows downward. After SetDrawCenter(0,
			// 0, 240, 320), a point 10 above pos gives y 170 before the flip and 150 after it.
			int x = (int)screen_pos.x_ + DRAW_CENTER_X - (int)pos.x_;
			int y = (int)screen_pos.y_ + DRAW_CENTER_Y - (int)pos.y_;
			y = DRAW_VIEW_Y + DRAW_VIEW_H - y;
			camera_pos.x_ = x;
			camera_pos.y_ = y;
		}
		/// <summary>
		/// Uses the same mapping as the Vector3D overload, but writes into an int array.
		/// </summary>
		public static void ConvertScreenToCamera(Vector3D screen_pos, int[] camera_pos)
		{
			int x = (int)screen_pos.x_ + DRAW_CENTER_X - (int)pos.x_;
			int y = (int)screen_pos.y_ + DRAW_CENTER_Y - (int)pos.y_;
			y = DRAW_VIEW_Y + DRAW_VIEW_H - y;

			camera_pos[0] = x;
			camera_pos[1] = y;
		}
		public static void ConvertScreenToCamera(int sx, int sy, int[] camera_pos)
		{
			int x = sx + DRAW_CENTER_X - (int)pos.x_;
			int y = sy + DRAW_CENTER_Y - (int)pos.y_;
			y = DRAW_VIEW_Y + DRAW_VIEW_H - y;

			camera_pos[0] = x;
			camera_pos[1] = y;
		}

		public static void ConvertScreenToCamera(int[] screen_pos, int[] camera_pos)
		{
			int x = screen_pos[0] + DRAW_CENTER_X - (int)pos.x_;
			int y = screen_pos[1] + DRAW_CENTER_Y - (int)pos.y_;
			y = DRAW_VIEW_Y + DRAW_VIEW_H - y;

			camera_pos[0] = x;
			camera_pos[1] = y;
		}

		/// <summary>
		/// Chains the two conversions through the shared temp_s buffer.
		/// </summary>
		public static void ConvertGlobalToCamera(Vector3D global_pos, int[] var_out)
		{
			ConvertGlobalToScreen(global_pos,temp_s);
			ConvertScreenToCamera(temp_s,var_out);
		}

		public static void ConvertAddressToScreen(int xi, int yi, int[] screen_pos)
		{
			// Each x step adds 30 to screen x and 30 to screen y; each y step adds 30 to screen x
			// and subtracts 15 from screen y. For example, address (2,1) with W1 480 and H1 240
			// gives (-390, -195).
			screen_pos[0] = xi * 60 / 2 + yi * 60 / 2 - MAP_SCREEN_W1;
			screen_pos[1] = xi * 60 / 2 - yi * 30 / 2 - MAP_SCREEN_H1;
		}

		public static void ConvertAddressToGlobal(int xi, int yi, Vector3D global_pos)
		{
			// Returns the cell center. Subtracting MAP_GLOBAL_RIGHT and MAP_GLOBAL_TOP is the same
			// as adding the left and bottom edges (-450 and -900), and half a cell is added on
			// top. With a 90-unit cell width, xi 0 gives x -405.
			global_pos.x_ = (xi) * (MAP_GLOBAL_W / Map.MAPCHIP_COAT_WNUM) + (MAP_GLOBAL_W / Map.MAPCHIP_COAT_WNUM/2f) - MAP_GLOBAL_RIGHT;
			global_pos.y_ = 0;
			global_pos.z_ = (yi) * (MAP_GLOBAL_H / Map.MAPCHIP_COAT_HNUM) + (MAP_GLOBAL_H / Map.MAPCHIP_COAT_HNUM / 2f) - MAP_GLOBAL_TOP;
		}

		public static void ConvertGlobalToAddress(Vector3D global_pos, int[] out_address)
		{
			// Inverts ConvertAddressToGlobal, measuring from the left and bottom edges. The 1-unit
			// shift puts a point that lies exactly on a cell boundary into the lower cell, so x =
			// -450 + one cell width maps to 0. Truncation toward zero keeps small negatives in
			// cell 0 as well.
			out_address[0] = (int)((global_pos.x_ - 1 + MAP_GLOBAL_RIGHT) / (MAP_GLOBAL_W / Map.MAPCHIP_COAT_WNUM));
			out_address[1] = (int)((global_pos.z_ - 1 + MAP_GLOBAL_TOP) / (MAP_GLOBAL_H / Map.MAPCHIP_COAT_HNUM));
		}
		public static void ConvertGlobalToAddressMain(Vector3D global_pos,int[] out_address)
		{
			// Expects coordinates that are already offset from CAMERA_BASE_GPOS and divides by the
			// cell size with no edge shift. Negative values truncate toward zero.
			out_address[0] = (int)((global_pos.x_) / (MAP_GLOBAL_W / Map.MAPCHIP_COAT_WNUM));
			out_address[1] = (int)((global_pos.z_) / (MAP_GLOBAL_H / Map.MAPCHIP_COAT_HNUM));
		}

		/// <summary>
		/// Converts screen coordinates to global coordinates.
		/// </summary>
		public static void ConvertScreenToGlobal(int[] screen_pos, Vector3D var_out)
		{
			float sx = screen_pos[0] - 480;
			float sy = screen_pos[1] - 480;
			// These four factors are the coefficients of ConvertGlobalToScreen, read as a 2x2
			// linear map from (x - left, z - top) to screen space. The code inverts that map
			// through its reciprocal determinant, ignores height and does not write var_out.y_.
			// With the initial sizes, screen (-120, -180) gives a z offset of -64/0.0711 = -900
			// and an x offset of 450, which is global (0, 0).
			float worldW = MAP_SCREEN_W2 / MAP_GLOBAL_W;
			float worldH1 = -MAP_SCREEN_W1 / -MAP_GLOBAL_H;
			float worldH2 = -MAP_SCREEN_H1 / -MAP_GLOBAL_H;
			float worldW2 = -MAP_SCREEN_H2 / MAP_GLOBAL_W;

			float worldInvH = 1 / (worldW * worldH2 - worldH1 * worldW2);
			float worldGy = -worldW2 * worldInvH * screen_pos[0] + worldW * worldInvH * screen_pos[1];
			float worldGx = screen_pos[0] / worldW - worldH1 * worldGy / worldW;
			var_out.z_ = worldGy + MAP_GLOBAL_TOP;
			var_out.x_ = worldGx + MAP_GLOBAL_LEFT;
		}

		/// <summary>
		/// Callable to determine the rectangle.
		/// </summary>
		public static bool ChDisplayable(int c_x, int c_y, int w, int h)
		{
			// Treats (c_x, c_y) as a center with half-extents w and h in drawing coordinates. The
			// box is kept unless it lies wholly left of 0, wholly right of 240, or outside the
			// band from SoccerForm.VIEW_Y to VIEW_Y + VIEW_H. For example, c_x -10 with w 8 is
			// rejected.
			if (c_x + w < 0)
			{
				return false;
			}
			if (c_x - w > 240)
			{
				return false;
			}
			if (c_y + h < SoccerForm.VIEW_Y)
			{
				return false;
			}
			if (c_y - h > SoccerForm.VIEW_Y + SoccerForm.VIEW_H)
			{
				return false;
			}
		  return true;
		}

		public static void SetMapPosData()
		{
			// Recomputes the centered bounds from the current MAP_SCREEN_W and MAP_SCREEN_H, just
			// as the tail of SetScreenData does.
			MAP_SCREEN_LEFT = -MAP_SCREEN_W / 2;
			MAP_SCREEN_RIGHT = MAP_SCREEN_LEFT + MAP_SCREEN_W;
			MAP_SCREEN_TOP = MAP_SCREEN_H / 2;
			MAP_SCREEN_BOTTOM = MAP_SCREEN_TOP - MAP_SCREEN_H;
		}

		public void SetCameraLimitData()
		{
		}

		/// <summary>
		/// Serialization </summary>
		public void Serialize(OutputStream os)
		{
			// Writes five vectors in a fixed order, and Deserialize must read them back in that
			// same order. mode_, the counters and the selections are not part of the stream.
			bririlin.unity.util.StreamUtil.WriteVector3D(os, pos);
			bririlin.unity.util.StreamUtil.WriteVector3D(os, old_pos);
			bririlin.unity.util.StreamUtil.WriteVector3D(os, save_pos);
			bririlin.unity.util.StreamUtil.WriteVector3D(os, save_cursorPos);
			bririlin.unity.util.StreamUtil.WriteVector3D(os, cursor_pos);
		}

		public void Deserialize(InputStream stream)
		{
			// Replaces the static vector objects instead of copying into them, so references taken
			// earlier to pos and the others keep the old values.
			pos = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
			old_pos = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
			save_pos = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
			save_cursorPos = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
			cursor_pos = bririlin.unity.util.StreamUtil.ReadVector3D(stream);
		}

		public void ChangeMode(int next_mode)
		{
			// Any value other than the three mode constants leaves only the debug and game-state-3
			// paths of Update_pos able to move the camera.
			mode_ = next_mode;
		}

		public static Vector3D GetPosFromAddress(int xi,int yi)
		{
			// Gives the cell's left-bottom corner rather than its center. The result is written
			// into the shared COATADDRESS_POS, so each call overwrites the previous one.
			COATADDRESS_POS.x_ = MAP_GLOBAL_LEFT + xi * MAP_GLOBAL_W / Map.MAPCHIP_COAT_WNUM;
			COATADDRESS_POS.y_ = 0;
			COATADDRESS_POS.z_ = MAP_GLOBAL_BOTTOM + yi * MAP_GLOBAL_H / Map.MAPCHIP_COAT_HNUM;
			return COATADDRESS_POS;
		}


		/// <summary>
		/// test
		/// </summary>
		public void DrawTest(Graphics g)
		{

		}

		/// <summary>
		/// Draw the cursor.
		/// </summary>
		public void DrawCursor(Graphics g)
		{
			// The cursor stays hidden during touch inertia, and also once cursorCnt_ reaches
			// CURSOR_MAX.
			if (!flg_disp)
			{
				return;
			}

			if (cursorCnt_ >= CURSOR_MAX)
			{
				return;
			}

			GameView gameView = GameView.GetInstance();
			int scale = apdat_.frmGame_.scale_;
			// Scales the cursor's offset from the camera by the game form's percentage scale. For
			// example, camera x 100, cursor x 140 and scale 50 give 120.
			temp_cursorSPos[0] = (int)(pos.x_ + (cursor_pos.x_ - pos.x_) * scale / 100f);
			temp_cursorSPos[1] = (int)(pos.y_ + (cursor_pos.y_ - pos.y_) * scale / 100f);

			ConvertScreenToCamera(temp_cursorSPos,temp_cpos);
			g.DrawImage(apdat_.resCom2_.img[CURSOR_MAX],temp_cpos[0],temp_cpos[1]);
		}

		public void SetCameraRect()
		{
			if (!CAMERA_LIMIT)
			{
				return;
			}

			// With CAMERA_RECT as it is, these checks keep the camera within x 420..1080 and y
			// -230..80.
			if (pos.x_ < CAMERA_RECT[0][0] + 120)
			{
				pos.x_ = CAMERA_RECT[0][0] + 120;
			}
			if (pos.x_ > CAMERA_RECT[1][0] - 120)
			{
				pos.x_ = CAMERA_RECT[1][0] - 120;
			}
			if (pos.y_ < CAMERA_RECT[1][1] + 120)
			{
				pos.y_ = CAMERA_RECT[1][1] + 120;
			}
			if (pos.y_ > CAMERA_RECT[0][1] - 120)
			{
				pos.y_ = CAMERA_RECT[0][1] - 120;
			}
			GameView gameView = GameView.GetInstance();
			int viewW = gameView.GetGameWidth();
			int viewH = gameView.GetGameHeight();

			// Next, the cursor is kept within half a view of the already clamped camera. The top
			// limit is lowered by GameForm.VIEW_Y.
			if (cursor_pos.x_ < pos.x_ - (viewW / 2))
			{
				cursor_pos.x_ = pos.x_ - (viewW / 2);
			}
			if (cursor_pos.x_ > pos.x_ + (viewW / 2))
			{
				cursor_pos.x_ = pos.x_ + (viewW / 2);
			}

			if (cursor_pos.y_ < pos.y_ - (viewH / 2))
			{
				cursor_pos.y_ = pos.y_ - (viewH / 2);
			}
			if (cursor_pos.y_ > pos.y_ + (viewH / 2 - GameForm.VIEW_Y))
			{
				cursor_pos.y_ = pos.y_ + (viewH / 2 - GameForm.VIEW_Y);
			}

			// Last, the cursor is held inside CAMERA_RECT itself using CURSOR_LIMIT_OFF, which
			// gives x 300..1195 and y from -345 up to 200 - VIEW_Y. These limits win over the
			// view-based ones.
			if (cursor_pos.x_ < CAMERA_RECT[0][0] + CURSOR_LIMIT_OFF[2])
			{
				cursor_pos.x_ = CAMERA_RECT[0][0] + CURSOR_LIMIT_OFF[2];
			}
			if (cursor_pos.x_ > CAMERA_RECT[1][0] + CURSOR_LIMIT_OFF[3])
			{
				cursor_pos.x_ = CAMERA_RECT[1][0] + CURSOR_LIMIT_OFF[3];
			}
			if (cursor_pos.y_ < CAMERA_RECT[1][1] + CURSOR_LIMIT_OFF[1])
			{
				cursor_pos.y_ = CAMERA_RECT[1][1] + CURSOR_LIMIT_OFF[1];
			}
			if (cursor_pos.y_ > CAMERA_RECT[0][1] + CURSOR_LIMIT_OFF[0] - GameForm.VIEW_Y)
			{
				cursor_pos.y_ = CAMERA_RECT[0][1] + CURSOR_LIMIT_OFF[0] - GameForm.VIEW_Y;
			}
		}


		/// <summary>
		/// Camera angle moves calculation processing
		/// </summary>
		public void Update_normal()
		{
			v.Set(0, 0, 0);
			int move_x = 0;
			int move_y = 0;

			int SPEED_X;
			int SPEED_Y;

			// The speed tier depends on how long movement has gone on: up to 6 frames gives (3,4),
			// up to 20 frames gives (6,8), and after that (8,10).
			if (this.cursorPressCnt_ <= 6)
			{
				SPEED_X = 3;
				SPEED_Y = 4;
			}
			else if (this.cursorPressCnt_ <= 20)
			{
				SPEED_X = 6;
				SPEED_Y = 8;
			}
			else
			{
				SPEED_X = 8;
				SPEED_Y = 10;
			}

			bool key3 = canvas_.CheckKeyState(131072);
			bool key4 = canvas_.CheckKeyState(524288);
			bool key5 = canvas_.CheckKeyState(65536);
			bool key6 = canvas_.CheckKeyState(262144);

			// Diagonals are checked first. They move SPEED_Y across and half of it vertically to
			// match the 2:1 diamond, for example (4,2) in the first tier. When keys oppose each
			// other, right and up take precedence.
			if (key6 && key3 != false)
			{
				move_x = SPEED_Y;
				move_y = SPEED_Y / 2;
			}
			else if (key6 && key4 != false)
			{
				move_x = SPEED_Y;
				move_y = -SPEED_Y / 2;
			}
			else if (key5 && key3 != false)
			{
				move_x = -SPEED_Y;
				move_y = SPEED_Y / 2;
			}
			else if (key5 && key4 != false)
			{
				move_x = -SPEED_Y;
				move_y = -SPEED_Y / 2;
			}
			else if (key3)
			{
				move_y = SPEED_X;
			}
			else if (key4)
			{
				move_y = -SPEED_X;
			}
			else if (key6)
			{
				move_x = SPEED_X;
			}
			else if (key5)
			{
				move_x = -SPEED_X;
			}

			v.Set(move_x,move_y, 0);

			cursor_pos.Add(v);

			if (move_x == 0 && move_y == 0)
			{
				cursorPressCnt_ = 0;

				Vector3D touchCameraSpeed_ = this.apdat_.frmGame_.touchCameraSpeed_;
				Vector3D touchCameraDecimal_ = this.apdat_.frmGame_.touchCameraDecimal_;
				FastVector touchCameraPoint_ = this.apdat_.frmGame_.touchCameraPoint_;
				bool touchDragCamera_ = this.apdat_.frmGame_.touchDragCamera_;
				bool touchBuildDrag_ = this.apdat_.frmGame_.touchBuildDrag_;

				// This is touch inertia, used when no key moves the cursor. The speed is added to
				// a fractional accumulator, and the integer part moves the cursor, with z mapped
				// to screen y and its sign flipped. The speed then decays by 1.75 per frame, and
				// each component is zeroed once it falls under 0.5. For example, speed x 3.5 with
				// a zero remainder moves 3, keeps 0.5 and decays to 2.0.
				if (touchCameraSpeed_.x_ != 0 || touchCameraSpeed_.z_ != 0)
				{
					touchCameraDecimal_.Add(touchCameraSpeed_);
					touchCameraSpeed_.Set(touchCameraSpeed_.x_ / 1.75f, touchCameraSpeed_.y_ / 1.75f, touchCameraSpeed_.z_ / 1.75f);
					if (JMath.Abs(touchCameraSpeed_.x_) < 0.5f)
					{
						touchCameraSpeed_.x_ = 0;
					}
					if (JMath.Abs(touchCameraSpeed_.z_) < 0.5f)
					{
						touchCameraSpeed_.z_ = 0;
					}
					move_x = (int)touchCameraDecimal_.x_;
					move_y = (int)touchCameraDecimal_.z_;

					touchCameraDecimal_.Add(-move_x, 0, -move_y);
					cursor_pos.Add(move_x, -move_y, 0);
					// Because of the reset above, the count stays at 1 while the camera glides.
					this.cursorPressCnt_++;
					flg_disp = false;
					pos.Set(cursor_pos);
				}
			}
			else
			{
				this.cursorPressCnt_++;
				flg_disp = true;
				pos.Set(cursor_pos);
			}
		}

		public static void SetDrawCenter(int viewX, int viewY, int viewW, int viewH)
		{
			// The center is (viewX + viewW) / 2 and (viewY + viewH) / 2, using integer division.
			// For example, (0, 40, 240, 280) gives (120, 160).
			DRAW_CENTER_X = (viewX + viewW) / 2;
			DRAW_CENTER_Y = (viewY + viewH) / 2;

			DRAW_VIEW_X = viewX;
			DRAW_VIEW_Y = viewY;
			DRAW_VIEW_W = viewW;
			DRAW_VIEW_H = viewH;
		}

		/// <summary>
		/// Collision handling
		/// </summary>
		/// <param name="cursor_sx"> cursor screen coordinate x </param>
		/// <param name="cursor_sy"> cursor screen coordinate y </param>
		public void Collision(int cursor_sx, int cursor_sy)		
		{
			// Maps the cursor to a cell address the same way Update_pos does, and keeps it in the
			// shared temp_address for the tenant test below.
			temp_spos[0] = cursor_sx;
			temp_spos[1] = cursor_sy;
			ConvertScreenToGlobal(temp_spos,temp_gpos);
			CAMERA_ADS_GPOS.Set(temp_gpos.x_ - CAMERA_BASE_GPOS.x_, 0, temp_gpos.z_ - CAMERA_BASE_GPOS.z_);
			ConvertGlobalToAddressMain(CAMERA_ADS_GPOS,temp_address);

			FormManager formManager = FormManager.GetInstance();
			FormBase currentForm = formManager.GetCurrentForm();

			// Hit testing runs only while the current form's id is 9.
			if (currentForm.GetId() == 9)
			{
				bool hitFlag = false;
				// Walks the synergy, team and group lists and stops at the first player whose box
				// overlaps the cursor. A miss leaves any earlier subPlayer_ in place.
				for (int synergy = 0;synergy < udat_.tAreas_.Length && !hitFlag;synergy++)
				{
					for (int team = 0;team < udat_.tAreas_[synergy].Length && !hitFlag;team++)
					{
						TArea tArea = udat_.tAreas_[synergy][team];
						for (int group = 0;group < tArea.tGroupAreas_.Length && !hitFlag;group++)
						{
							TGroupArea tGroupArea = tArea.tGroupAreas_[group];
							for (int i = 0;i < tGroupArea.tPlayerList_.Size();i++)
							{
								TPlayer tPlayer = (TPlayer)tGroupArea.tPlayerList_.ElementAt(i);
								// Players for which BitUtil.Check(flag_, 1) holds cannot be
								// selected.
								if (BitUtil.Check(tPlayer.flag_, 1))
								{
									continue;
								}
								// The cursor box is 8 by 8 around the cursor. The player box is 14
								// wide and 28 tall, starts 7 left of the player's screen x, and
								// has its y edge passed as screen y + 28.
								if (GameUtil.ChRectHitRect(cursor_sx - 4, cursor_sy + 4, 8, 8, tPlayer.screen_pos_[0] - 7, tPlayer.screen_pos_[1] + 28, 14, 28, true))
								{
									hitFlag = true;
									this.subPlayer_ = tPlayer;
									break;
								}
							}
						}
					}
					// The supervisor is tried after the players, once per synergy pass, as long as
					// nothing has been hit.
					if (!hitFlag && GameUtil.ChRectHitRect(cursor_sx - 4, cursor_sy + 4, 8, 8, udat_.tp_svisor_.screen_pos_[0] - 7, udat_.tp_svisor_.screen_pos_[1] + 28, 14, 28, true))
					{
						hitFlag = true;
						subSvisor_ = udat_.tp_svisor_;
					}
				}

				// Tenant selection is recomputed on every call. A tenant matches when the cursor
				// address has x in {ax, ax+1} and y in {ay, ay-1}, and when several match the last
				// one wins. For example, a tenant at (3,-5) matches cursor address (4,-6).
				subTenant_ = null;
				for (int i = 0;i < udat_.tenants_.Length;i++)
				{
					Tenant tenant = udat_.tenants_[i];
					// While tAreaRootNum_ is 1, tenants whose root_ is 1 are skipped.
					if (tenant.root_ == 1 && udat_.tAreaRootNum_ == 1)
					{
						continue;
					}
					if (temp_address[0] == tenant.address_[0] || temp_address[0] == tenant.address_[0] + 1)
					{
						if (temp_address[1] == tenant.address_[1] || temp_address[1] == tenant.address_[1] - 1)
						{
							this.subTenant_ = tenant;
						}
					}
				}
			}
		}
	}

}
