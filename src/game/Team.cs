/*
 * Runs one side's eleven during a match. Init builds the players and allocates the court grids, so
 * it must run before Update. Each Update recomputes the grids every tenth frame, moves the attack
 * line forward while the side holds the ball, and sizes the formation rectangle. It then places
 * each outfield player and picks the chaser and receiver, and only after that lets every player
 * update. Update_coatEva reads both entries of the shared teams_ array and the static default
 * grids, so both teams and those grids must exist first.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using java.util;
using java.lang;
using main;

namespace game
{
	/// <summary>
	/// One side of a match. Side 0 attacks +z (goal 2), side 1 attacks -z; players_[0] is the
	/// keeper.
	/// </summary>
	public class Team
	{
		//	攻撃モード（通常・ドリブル中心・ロングパス中心）ごとの押し上げ距離
		public static int[] AMEFTO_PZ = new int[]{ 150, 100, 300 };
		//	押し上げ1回の時間（フレーム）
		public static int AMEFTO_ONECHARGETIME_PLAYER = 60;
		//	フォーメーションタイプごとの縦幅補正（千分率）
		public static int[] FORMATION_TYPE_RATE = new int[]{ 0, 200, -200 };
		//	守備時にボールから下がる距離
		public static int FORMATION_RATE_DEFFECNE = 100;
		//	コート評価の要素のオン・オフ（基本値・相手の位置・ボールの位置）
		public static int[] ch_ceva = new int[]{ 1, 1, 1 };
		//	ゴール2を攻める側の基本評価（Map.SetDefaultCoatEva が作る）
		public static int[][] DEAFULT_FORMATION_EVA;
		/// <summary>
		/// Read with the same turned address as the base grid, divided by 10, and not switched off
		/// by ch_ceva.
		/// </summary>
		public static int[][] DEAFULT_FORMATION_EVA_PENALTYAREA;

		/// <summary>
		/// Always 11 entries after Init; the formation and chaser loops start at index 1, so the
		/// keeper is left out of both.
		/// </summary>
		public Player[] players_;
		/// <summary>
		/// Cleared and refilled on every Update; it ends up holding either the pass target or the
		/// chaser of a loose ball, or nothing.
		/// </summary>
		public Vector players_receive_ = new Vector();
		public int lastKickeer_ = -1;
		public int team_id_;
		public int[] receiverPIdBox_ = new int[2];
		/// <summary>
		/// Set once in Init from AMEFTO_PZ; CPU sides always take entry 0.
		/// </summary>
		public int amefto_pz;
		public int amefto_oneChargeTime;
		/// <summary>
		/// Only element 0's z_ is ever written or read.
		/// </summary>
		public Vector3D[] amefto_goalPos_ = new Vector3D[]{ new Vector3D() };
		//	陣形の範囲: 中心x, 中心z, x幅, z幅
		public float[] fPos_ = new float[4];
		/// <summary>
		/// Left null unless the state is 0, no pass target exists and this side does not hold the
		/// ball.
		/// </summary>
		public Player chaser_;
		public int formationType_;

		/// <summary>
		/// Every grid is indexed [row z][column x] in absolute court order; only the default-grid
		/// lookup is turned for side 1.
		/// </summary>
		public int[][] coatEva_new_offence;
		public int[][] coatEva_new_deffence;
		public int[][] coatEva_new_offence_passer;
		public int[][] coatEva_passer2;
		public int[][] coatEva_freeRun2;
		public int[][] coatEva_defence;
		public int[][] coatEva_looseBall;
		public int[][] coatEva_passer;
		public int[][] coatEva_freeRun;

		/// <summary>
		/// Counts Update calls; the grids are rebuilt when it is a multiple of 10.
		/// </summary>
		private int frame_;
		/// <summary>
		/// Counts down the frames to the next push; Amefto_start and each push reload it.
		/// </summary>
		private int amefto_cnt_;
		private UserData udat_;

		public Team()
		{
		}

		/// <summary>
		/// Builds the eleven of a club on a side: the user's first 11 members and formation when
		/// real, otherwise the club's TeamData with CPU players.
		/// </summary>
		public void Init(int side, int club, bool real)
		{
			AppData apdat = AppData.GetInstance();
			udat_ = UserData.GetInstance();
			team_id_ = side;
			int tDataId = udat_.gm_.teamId_[club];
			data.TeamData td = apdat.tData_[tDataId];
			bool user = club == 0 && real;
			int[][] form = apdat.formationData_[user ? udat_.selectFormationId_ : td.formation_].formation_;
			data.PlayerData[] pool = udat_.cpuPlayerDatas_[club];
			int poolNum = 0;
			// Counts the leading non-null pool entries; players then cycle through them, so with 7
			// entries player 8 reuses entry 1 (8 % 7).
			while (!user && poolNum < pool.Length && pool[poolNum] != null)
			{
				poolNum++;
			}
			players_ = new Player[11];
			for (int i = 0; i < players_.Length; i++)
			{
				data.PlayerData pd;
				if (user)
				{
					pd = (data.PlayerData)udat_.memberPDataist_.ElementAt(i);
				}
				else
				{
					pd = pool[i % poolNum];
					// Writes over the pooled data in place, so entries shared by several players
					// get the same team values.
					JSystem.Arraycopy(td.warP_paramPhysical_, 0, pd.paramPhysical_, 0, pd.paramPhysical_.Length);
					pd.faceImg_ = td.memberFaceId_[i % td.memberFaceId_.Length];
				}
				// Runs after the copy above, so CPU game parameters come from the team's physical
				// values.
				pd.SetGameParamData(pd.paramPhysical_);
				players_[i] = new Player(0);
				players_[i].Init_match(side, i, pd.id_, form[i], i == 0 ? td.keeperImg_ : td.bodyImg_, tDataId);
			}
			formationType_ = user ? udat_.selectFormationType_ : 0;
			amefto_pz = AMEFTO_PZ[user ? apdat.frmSoccer_.statusAmeftoMode_ : 0];
			amefto_oneChargeTime = AMEFTO_ONECHARGETIME_PLAYER;
			lastKickeer_ = -1;
			// Grids are reallocated on every Init, so earlier contents are dropped.
			Init_coatEva();
		}

		public void Init_coatEva()
		{
			int[] size = new int[]{ Map.MAPCHIP_COAT_HNUM, Map.MAPCHIP_COAT_WNUM };
			coatEva_new_offence = JTool.MakeArray<int[][]>(size);
			coatEva_new_deffence = JTool.MakeArray<int[][]>(size);
			coatEva_new_offence_passer = JTool.MakeArray<int[][]>(size);
			coatEva_passer2 = JTool.MakeArray<int[][]>(size);
			coatEva_freeRun2 = JTool.MakeArray<int[][]>(size);
			coatEva_defence = JTool.MakeArray<int[][]>(size);
			coatEva_looseBall = JTool.MakeArray<int[][]>(size);
			coatEva_passer = JTool.MakeArray<int[][]>(size);
			coatEva_freeRun = JTool.MakeArray<int[][]>(size);
		}

		/// <summary>
		/// Recomputes the court evaluation grids ([z address][x address], about 0..100) from the
		/// default grid turned to this side, the players and the ball.
		/// </summary>
		public void Update_coatEva()
		{
			Team opp = udat_.teams_[1 - team_id_];
			Ball ball = udat_.ball_;
			Player passer = GetPasser();
			int hn = Map.MAPCHIP_COAT_HNUM;
			int wn = Map.MAPCHIP_COAT_WNUM;
			for (int r = 0; r < hn; r++)
			{
				for (int c = 0; c < wn; c++)
				{
					//	攻める側から見たアドレス
					int ar = team_id_ == 0 ? r : hn - 1 - r;
					int ac = team_id_ == 0 ? c : wn - 1 - c;
					int atk = ch_ceva[0] == 1 ? DEAFULT_FORMATION_EVA[ar][ac] : 50;
					// Reads the point-mirrored cell, which gives the opponent's attacking value
					// for the same square.
					int def = ch_ceva[0] == 1 ? DEAFULT_FORMATION_EVA[hn - 1 - ar][wn - 1 - ac] : 50;
					int pen = DEAFULT_FORMATION_EVA_PENALTYAREA[ar][ac] / 10;
					int near = 0;
					int mate = 0;
					if (ch_ceva[1] == 1)
					{
						for (int i = 0; i < opp.players_.Length; i++)
						{
							// Capping the distance at 2 makes each player add 40 on the cell, 20
							// one cell away and 0 beyond; opponents at distances 0 and 1 give near
							// = 60.
							near += 40 - 20 * AppData.ClampMax(Distance(opp.players_[i].address_, c, r), 2);
						}
						for (int i = 0; i < players_.Length; i++)
						{
							mate += 40 - 20 * AppData.ClampMax(Distance(players_[i].address_, c, r), 2);
						}
					}
					int loose = 0;
					if (ch_ceva[2] == 1)
					{
						// 100 on the ball's cell, falling 20 per cell, and 0 from five cells away.
						loose = AppData.ClampMin(100 - 20 * Distance(ball.address_, c, r), 0);
					}
					int pas = passer == null ? 0 : AppData.ClampMin(50 - 10 * Distance(passer.address_, c, r), 0);
					// For side 0 these are rows at or past the ball's row; side 1 mirrors this.
					bool ahead = team_id_ == 0 ? r >= ball.address_[1] : r <= ball.address_[1];
					// Example: atk 70 with near 60 gives 10.
					int off = AppData.Clamp(atk - near, 0, 100);
					coatEva_new_offence[r][c] = off;
					coatEva_new_deffence[r][c] = AppData.Clamp(def + loose / 2, 0, 100);
					coatEva_new_offence_passer[r][c] = AppData.Clamp(off + pas, 0, 100);
					coatEva_passer2[r][c] = AppData.Clamp(off + pen / 2 + pas, 0, 100);
					coatEva_freeRun2[r][c] = ahead ? off : 0;
					coatEva_defence[r][c] = AppData.Clamp(def + near / 2, 0, 100);
					coatEva_looseBall[r][c] = loose;
					coatEva_passer[r][c] = AppData.Clamp(pen, 0, 100);
					coatEva_freeRun[r][c] = AppData.Clamp(off - mate, 0, 100);
				}
			}
		}

		/// <summary>
		/// Chebyshev distance, in which diagonal steps count as one; address (3,5) to c=5, r=4
		/// gives 2.
		/// </summary>
		private static int Distance(int[] address, int c, int r)
		{
			int dx = java.lang.JMath.Abs(address[0] - c);
			int dz = java.lang.JMath.Abs(address[1] - r);
			return dx > dz ? dx : dz;
		}

		/// <summary>The team's ball holder, or null.</summary>
		public Player GetPasser()
		{
			// Scans from the keeper upward and returns the first player with the flag.
			for (int i = 0; i < players_.Length; i++)
			{
				if (BitUtil.Check(players_[i].flag_, Ball.FLG_HAVEBALL))
				{
					return players_[i];
				}
			}
			return null;
		}

		/// <summary>The team-mate a pass in flight is meant for, or null.</summary>
		public Player GetReceiver()
		{
			Ball ball = udat_.ball_;
			// Only a loose ball last touched by this side counts; targetPId indexes this side's
			// players_.
			if (ball.owner_ == null && ball.targetPId >= 0 && ball.lastOwner_ != null && ball.lastOwner_.team_id_ == team_id_)
			{
				return players_[ball.targetPId];
			}
			return null;
		}

		/// <summary>
		/// Possession gained: the attack line is set amefto_pz ahead of the ball and pushed again
		/// every amefto_oneChargeTime frames.
		/// </summary>
		public void Amefto_start()
		{
			int dir = team_id_ == 0 ? 1 : -1;
			amefto_goalPos_[0].z_ = Player.Clamp(udat_.ball_.pos_.z_ + dir * amefto_pz, 900);
			amefto_cnt_ = amefto_oneChargeTime;
		}

		public void Update()
		{
			GameManager gm = udat_.gm_;
			Ball ball = udat_.ball_;
			int dir = team_id_ == 0 ? 1 : -1;
			frame_++;
			if (frame_ % 10 == 0)
			{
				Update_coatEva();
			}
			// Falling back to the last owner keeps a pass in flight counted as attack.
			Player owner = ball.owner_ != null ? ball.owner_ : ball.lastOwner_;
			bool attack = owner != null && owner.team_id_ == team_id_;
			// Because && short-circuits, the countdown only runs while the ball is held in state
			// 0, and it pauses otherwise.
			if (gm.state_ == 0 && attack && ball.owner_ != null && --amefto_cnt_ <= 0)
			{
				amefto_goalPos_[0].z_ = Player.Clamp(amefto_goalPos_[0].z_ + dir * amefto_pz, 900);
				amefto_cnt_ = amefto_oneChargeTime;
			}

			//	陣形の範囲
			fPos_[2] = 640;
			// Example: type 1 while attacking gives 900 × 1200 / 1000 = 1080; type 2 while
			// defending gives 512.
			fPos_[3] = (attack ? 900 : 640) * (1000 + FORMATION_TYPE_RATE[formationType_]) / 1000f;
			fPos_[0] = ball.pos_.x_ * 0.4f;
			if (attack)
			{
				// Example: line at 500 with depth 900 on side 0 gives a centre of 275.
				fPos_[1] = amefto_goalPos_[0].z_ - dir * fPos_[3] / 4;
			}
			else
			{
				fPos_[1] = ball.pos_.z_ - dir * (fPos_[3] / 4 + FORMATION_RATE_DEFFECNE);
			}
			// The limit is 900 minus half the depth, not below 0; a depth of 900 gives 450.
			fPos_[1] = Player.Clamp(fPos_[1], AppData.ClampMin((int)(900 - fPos_[3] / 2), 0));

			if (gm.state_ == 0 || gm.state_ == 3 || gm.state_ == 4 || gm.state_ == 5)
			{
				int[][] eva = attack ? coatEva_new_offence : coatEva_new_deffence;
				for (int i = 1; i < players_.Length; i++)
				{
					Player p = players_[i];
					// The restart player is skipped, so its target is left as it was.
					if (p == gm.restartPlayer_)
					{
						continue;
					}
					// Column 4 is the centre; with width 640, column 6 on side 0 sits 160 to the
					// side, and dir mirrors this for side 1.
					float x = fPos_[0] + (p.formation_[0] - 4) * fPos_[2] / 8 * dir;
					// Lower formation_[1] is further forward; row 2 with depth 900 sits 225 ahead
					// of the centre for side 0.
					float z = fPos_[1] + (4 - p.formation_[1]) * fPos_[3] / 8 * dir;
					p.formationGo_.Set(Player.Clamp(x, 430), 0, Player.Clamp(z, 870));
					SetArea(p, eva);
					if (attack)
					{
						// This runs after SetArea has used the formation target, so the target is
						// then replaced by the best cell's position.
						Camera.ConvertAddressToGlobal(p.mostEvaAddres_[0], p.mostEvaAddres_[1], p.formationGo_);
					}
				}
			}

			//	ボールに向かう選手と受け手
			chaser_ = null;
			players_receive_.RemoveAllElements();
			Player receiver = GetReceiver();
			if (receiver != null)
			{
				players_receive_.AddElement(receiver);
			}
			else if (gm.state_ == 0 && !(ball.owner_ != null && ball.owner_.team_id_ == team_id_))
			{
				float nearLen = float.MaxValue;
				for (int i = 1; i < players_.Length; i++)
				{
					// Strict < keeps the lower index on ties.
					float len = Player.Length(players_[i].pos_, ball.pos_);
					if (len < nearLen)
					{
						nearLen = len;
						chaser_ = players_[i];
					}
				}
				if (ball.owner_ == null)
				{
					// The chaser is listed as a receiver only when the ball is loose, not when an
					// opponent holds it.
					players_receive_.AddElement(chaser_);
				}
			}

			for (int i = 0; i < players_.Length; i++)
			{
				// Runs after every target, chaser and receiver has been set this frame.
				players_[i].Update_match();
			}
		}

		/// <summary>
		/// The player's area is the cells round its formation target; mostEvaAddres_ is the best
		/// cell of eva inside it.
		/// </summary>
		private void SetArea(Player p, int[][] eva)
		{
			int[] ad = new int[2];
			Camera.ConvertGlobalToAddress(p.formationGo_, ad);
			// A 3×3 block round the target, clipped at the court edges, so it can shrink to 2×2 at
			// a corner.
			int x0 = AppData.Clamp(ad[0] - 1, 0, Map.MAPCHIP_COAT_WNUM - 1);
			int x1 = AppData.Clamp(ad[0] + 1, 0, Map.MAPCHIP_COAT_WNUM - 1);
			int z0 = AppData.Clamp(ad[1] - 1, 0, Map.MAPCHIP_COAT_HNUM - 1);
			int z1 = AppData.Clamp(ad[1] + 1, 0, Map.MAPCHIP_COAT_HNUM - 1);
			int[][] a = p.formation_address_;
			// Four corners going round the block, then the centre in slot 4.
			a[0][0] = x0; a[0][1] = z1;
			a[1][0] = x1; a[1][1] = z1;
			a[2][0] = x1; a[2][1] = z0;
			a[3][0] = x0; a[3][1] = z0;
			a[4][0] = ad[0]; a[4][1] = ad[1];
			// The grids are clamped to 0..100, so starting at -1 always picks a cell; strict >
			// keeps the first maximum in z-then-x order.
			int best = -1;
			for (int z = z0; z <= z1; z++)
			{
				for (int x = x0; x <= x1; x++)
				{
					if (eva[z][x] > best)
					{
						best = eva[z][x];
						p.mostEvaAddres_[0] = x;
						p.mostEvaAddres_[1] = z;
					}
				}
			}
		}

		public void Draw(Graphics g, bool offscreen)
		{
			// Draws in index order, starting with the keeper.
			for (int i = 0; i < players_.Length; i++)
			{
				players_[i].Draw_match(g);
			}
		}
	}
}
