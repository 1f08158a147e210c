/*
 * Steps a match as a state machine. Update runs once a frame: it advances the clock in play and
 * moves each restart, goal and whistle state on at its WAIT_* frame counts, while ChangeState does
 * each state's setup on entry (taker, score, clean sheets). Collision settles player-ball contact,
 * but only in play. Draw turns state_ and stateCnt_ into captions. The calls go SetBattleTeamId,
 * then StartSoccerMatch, then StartSoccerForm for each half. Teams and ball live in the static
 * udat_, which this class never assigns.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using java.util;
using java.lang;
using main;
using form;
using data;

namespace game
{
	/// <summary>
	/// Runs one match: clock, kick-off, restarts, goals, cards, half time and full time.
	/// teams_ is indexed by side (side 0 attacks +z); score_ and teamId_ by club (0 = the
	/// user). The clubs change sides at half time.
	/// </summary>
	public class GameManager
	{
		/// <summary>
		/// Shared by every method; it must be set from outside before StartSoccerMatch.
		/// </summary>
		public static UserData udat_;
		private static GameManager instance_;

		//	前半終了の時計（秒）、後半はその2倍で終了
		public static int HALFTIME = 45 * 60;
		//	1フレームで進む試合時間（秒）
		public const float GAMETIME_ADD = 0.9f;
		//	リスタートの区切り: [0] ボールと蹴る人を置く, [最後] 再開
		public static int[] WAIT_THROWIN = new int[]{ 20, 45 };
		/// <summary>
		/// Restart timings: at frame [0] the taker and ball are placed, at the last entry the kick
		/// is taken. Update reads only the first and last entries.
		/// </summary>
		public static int[] WAIT_GK = new int[]{ 20, 55 };
		public static int[] WAIT_CK = new int[]{ 20, 60 };
		//	[0] カメラが得点者を追う, [最後] キックオフへ
		public static int[] WAIT_GOAL = new int[]{ 30, 120 };
		//	[0] カードが入ってくる, [最後] 表示の長さ
		public static int[] WAIT_CARD = new int[]{ 12, 60 };
		/// <summary>
		/// [0] counts from entering STATE_KICKOFF and [1] from entering STATE_KICKOFF2, because
		/// ChangeState resets stateCnt_; the kick comes 40 + 55 = 95 frames after the line-up.
		/// </summary>
		public static int[] WAIT_KICKOFF = new int[]{ 40, 55 };
		/// <summary>
		/// Frames of the half-time or full-time state before the soccer form is switched.
		/// </summary>
		public static int[] WAIT_WHISTLE = new int[]{ 70 };
		//	スライディングがファウルになる確率（%）
		public static int FOUL_RATE = 8;

		public const int STATE_PLAY = 0;
		public const int STATE_KICKOFF = 1;
		public const int STATE_KICKOFF2 = 2;
		public const int STATE_THROWIN = 3;
		public const int STATE_GOALKICK = 4;
		public const int STATE_CORNERKICK = 5;
		public const int STATE_HALFTIME = 6;
		public const int STATE_FULLTIME = 7;
		public const int STATE_GOAL = 8;
		/// <summary>
		/// Update has no branch for STATE_CARD; in this class only Draw reads it, together with the
		/// time_* fields.
		/// </summary>
		public const int STATE_CARD = 10;

		public int state_;
		/// <summary>
		/// Frames since the last ChangeState. Update adds 1 before it checks, so the first check
		/// sees 1; the modulo wraps it to 0 instead of overflowing.
		/// </summary>
		public int stateCnt_;
		//	ボールを持つ（キックオフする）側、2 は誰も持っていない
		public int gameState_;
		public int homeAway_;
		/// <summary>
		/// In seconds, not reset at half time. At 0.9 s a frame each half lasts about 3000 play
		/// frames, and the second half runs on to HALFTIME * 2.
		/// </summary>
		public float gameTime_;
		//	後半なら true
		public bool halfTime;
		public int[] score_ = new int[2];
		public int[] teamId_ = new int[2];
		/// <summary>
		/// Each club's war potential, clamped to 0..1000 at match start.
		/// </summary>
		public int[] team_potential_ = new int[2];
		/// <summary>
		/// One boxed player-data id per goal of the user's club, so a player who scores twice
		/// appears twice.
		/// </summary>
		public Vector scorerListUserTeam = new Vector();
		/// <summary>
		/// 0 draws a yellow card, any other value red; time_team is a side index into teams_,
		/// time_pId an index into that team's players_, and the parity of time_animePattern picks
		/// the side the card slides in from.
		/// </summary>
		public int time_card;
		public int time_team;
		public int time_pId;
		public int time_animePattern;
		//	リスタートで蹴る人
		public Player restartPlayer_;

		/// <summary>
		/// Copied from halfTime only in StartSoccerForm. Between the half-time whistle and the next
		/// StartSoccerForm, halfTime is true while this stays false.
		/// </summary>
		private bool secondHalf_;
		/// <summary>
		/// A side, not a club. SetKickoffPos reads it, and it is set at the start of each half and
		/// after each goal.
		/// </summary>
		private int kickSide_;
		private Player kickPartner_;
		/// <summary>
		/// Reused for every restart; its values are copied into formationGo_ and pos_ with Set.
		/// </summary>
		private Vector3D restartPos_ = new Vector3D();

		public GameManager()
		{
		}

		public static GameManager GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new GameManager();
			}
			return instance_;
		}

		/// <summary>
		/// A negative id keeps the club already stored for that slot.
		/// </summary>
		public void SetBattleTeamId(int teamId0, int teamId1, int homeAway)
		{
			if (teamId0 >= 0)
			{
				teamId_[0] = teamId0;
			}
			if (teamId1 >= 0)
			{
				teamId_[1] = teamId1;
			}
			homeAway_ = homeAway;
		}

		/// <summary>
		/// Any negative side becomes 2, meaning no one holds the ball.
		/// </summary>
		public void SetBallTeam(int side)
		{
			gameState_ = side >= 0 ? side : 2;
		}

		/// <summary>A new match: score, clock, the players' match scores and the ball.</summary>
		public void StartSoccerMatch()
		{
			AppData apdat = AppData.GetInstance();
			score_[0] = 0;
			score_[1] = 0;
			scorerListUserTeam.RemoveAllElements();
			gameTime_ = 0;
			halfTime = false;
			secondHalf_ = false;
			state_ = STATE_KICKOFF;
			stateCnt_ = 0;
			gameState_ = 0;
			for (int i = 0; i < 2; i++)
			{
				// Reads tData_ through teamId_, so SetBattleTeamId has to come first.
				team_potential_[i] = AppData.Clamp(apdat.tData_[teamId_[i]].warPotential_, 0, 1000);
			}
			for (int i = 0; i < apdat.pData_.Length; i++)
			{
				// Clears the match scores of every player in pData_, not only those of the two
				// clubs.
				System.Array.Clear(apdat.pData_[i].actscoreNum_, 0, apdat.pData_[i].actscoreNum_.Length);
				apdat.pData_[i].actscoreSum_ = 0;
			}
			udat_.ball_ = new Ball();
			udat_.ball_.Init();
			// The sides are there from the start: the debug screen can start a match past its kick-off.
			udat_.ProcCommonMethod();
			// Built with side s as club s. state_ is set directly to STATE_KICKOFF without
			// ChangeState, so the line-up waits for StartSoccerForm.
			udat_.teams_ = new Team[2];
			for (int s = 0; s < 2; s++)
			{
				udat_.teams_[s] = new Team();
				udat_.teams_[s].Init(s, s, true);
			}
		}

		/// <summary>
		/// Builds both sides for the current half (the user's club on side 0 in the first half,
		/// on side 1 in the second) and lines them up for the kick-off.
		/// </summary>
		public void StartSoccerForm(bool real)
		{
			// After the half-time whistle halfTime is true, so the second call swaps clubs between
			// sides and moves the clock check to full time.
			secondHalf_ = halfTime;
			udat_.ProcCommonMethod();
			udat_.ball_.Init();
			udat_.teams_ = new Team[2];
			for (int s = 0; s < 2; s++)
			{
				udat_.teams_[s] = new Team();
				udat_.teams_[s].Init(s, secondHalf_ ? 1 - s : s, real);
			}
			for (int s = 0; s < 2; s++)
			{
				// A separate loop, so it runs only once both sides exist.
				udat_.teams_[s].Update_coatEva();
			}
			//	キックオフはどちらの半分もユーザーのクラブ
			kickSide_ = secondHalf_ ? 1 : 0;
			// ChangeState sets every formationGo_ through SetKickoffPos, and SetAllPlayersToGo
			// then moves players there at once. In the other order they would be placed at stale
			// targets.
			ChangeState(STATE_KICKOFF);
			SetAllPlayersToGo();
		}

		public void ChangeState(int state)
		{
			state_ = state;
			stateCnt_ = 0;
			Ball ball = udat_.ball_;
			if (state == STATE_PLAY)
			{
				// Clearing the taker lets GetNearest consider every outfielder again.
				restartPlayer_ = null;
			}
			else if (state == STATE_KICKOFF)
			{
				SetKickoffPos();
			}
			else if (state == STATE_THROWIN || state == STATE_GOALKICK || state == STATE_CORNERKICK)
			{
				// The holder lets go first so the restart can hand the ball over cleanly.
				if (ball.owner_ != null)
				{
					ball.ReleaseBall(ball.owner_);
				}
				ball.SetStop();
				Vector3D o = ball.lineOutPos_;
				int side;
				if (state == STATE_THROWIN)
				{
					// The side that did not touch the ball last throws in; with no last toucher,
					// side 0 does. The thrower stands on the touchline the ball crossed (x ±449).
					side = ball.lastOwner_ != null ? 1 - ball.lastOwner_.team_id_ : 0;
					restartPos_.Set(o.x_ > 0 ? 449 : -449, 0, Player.Clamp(o.z_, 880));
					restartPlayer_ = GetNearest(side, restartPos_);
				}
				else if (state == STATE_GOALKICK)
				{
					// Side 0 attacks +z, so a ball out at the +z end is side 1's goal kick, taken
					// by that side's players_[0].
					side = o.z_ > 0 ? 1 : 0;
					restartPos_.Set(o.x_ > 0 ? 60 : -60, 0, o.z_ > 0 ? 840 : -840);
					restartPlayer_ = udat_.teams_[side].players_[0];
				}
				else
				{
					// The reverse of a goal kick: out at +z gives side 0 the corner, taken from
					// the nearest corner flag.
					side = o.z_ > 0 ? 0 : 1;
					restartPos_.Set(o.x_ > 0 ? 449 : -449, 0, o.z_ > 0 ? 899 : -899);
					restartPlayer_ = GetNearest(side, restartPos_);
				}
				gameState_ = side;
				// Only the target is set here; Update places the taker and ball at frame wait[0].
				restartPlayer_.ResetAction();
				restartPlayer_.formationGo_.Set(restartPos_);
			}
			else if (state == STATE_GOAL)
			{
				//	chInGoal_ 0 はゴール1（-z）なので、得点したのはサイド1
				int side = 1 - ball.chInGoal_;
				// Example: in the second half the ball in goal 0 means side 1 scored; side 1 is
				// club 0 then, so the user's score rises.
				int club = secondHalf_ ? 1 - side : side;
				score_[club]++;
				Player kicker = ball.lastOwner_;
				// Own goals count for the score, but only a last toucher on the scoring side is
				// credited.
				if (kicker != null && kicker.team_id_ == side)
				{
					PlayerData pd = AppData.GetInstance().pData_[kicker.pData_id_];
					pd.SetActScore(PlayerData.ACTSCORE_SHOOT_SCCESS);
					if (club == 0)
					{
						scorerListUserTeam.AddElement(new JInteger(pd.id_));
					}
				}
				// The side that conceded kicks off next.
				kickSide_ = 1 - side;
				gameState_ = kickSide_;
				for (int s = 0; s < 2; s++)
				{
					for (int i = 0; i < udat_.teams_[s].players_.Length; i++)
					{
						udat_.teams_[s].players_[i].GoalAction(s == side);
					}
				}
			}
			else if (state == STATE_FULLTIME)
			{
				//	無失点のキーパー
				for (int s = 0; s < 2; s++)
				{
					// Credits the keeper now in a side's players_[0] when the other club scored
					// nothing.
					int club = secondHalf_ ? 1 - s : s;
					if (score_[1 - club] == 0)
					{
						Player gk = udat_.teams_[s].players_[0];
						AppData.GetInstance().pData_[gk.pData_id_].SetActScore(PlayerData.ACTSCORE_GK_SCORE0);
					}
				}
			}
		}

		/// <summary>Kick-off line-up: everyone in the own half, kicker and partner at the centre.</summary>
		private void SetKickoffPos()
		{
			gameState_ = kickSide_;
			for (int s = 0; s < 2; s++)
			{
				Team team = udat_.teams_[s];
				// Side 0 attacks +z, so its own half is -z; dir flips every offset for side 1.
				int dir = s == 0 ? 1 : -1;
				for (int i = 0; i < team.players_.Length; i++)
				{
					Player p = team.players_[i];
					p.ResetAction();
					if (i == 0)
					{
						p.formationGo_.Set(0, 0, -dir * 860);
					}
					else
					{
						// formation_[0] over 0..8 sets x across -360..360, and formation_[1] over
						// 0..8 sets the depth 100..700 inside the own half.
						p.formationGo_.Set(GameUtil.RateConvert(p.formation_[0], 0, 8, -360f, 360f, true) * dir, 0,
							-dir * GameUtil.RateConvert(p.formation_[1], 0, 8, 100f, 700f, true));
					}
				}
			}
			Team kt = udat_.teams_[kickSide_];
			int kdir = kickSide_ == 0 ? 1 : -1;
			restartPlayer_ = null;
			kickPartner_ = null;
			// Keeps the two outfielders with the smallest formation_[1]. Example: values 3, 1, 2
			// give kicker 1, partner 3 then 2, so the kicker holds 1 and the partner 2. On a tie
			// the earlier player stays.
			for (int i = 1; i < kt.players_.Length; i++)
			{
				Player p = kt.players_[i];
				if (restartPlayer_ == null || p.formation_[1] < restartPlayer_.formation_[1])
				{
					kickPartner_ = restartPlayer_;
					restartPlayer_ = p;
				}
				else if (kickPartner_ == null || p.formation_[1] < kickPartner_.formation_[1])
				{
					kickPartner_ = p;
				}
			}
			// The kicker stands just behind the centre, where Update later puts the ball; the
			// partner is the pass target.
			restartPlayer_.formationGo_.Set(0, 0, -kdir * 12);
			kickPartner_.formationGo_.Set(kdir * 40, 0, -kdir * 150);
		}

		private void SetAllPlayersToGo()
		{
			for (int s = 0; s < 2; s++)
			{
				for (int i = 0; i < udat_.teams_[s].players_.Length; i++)
				{
					Player p = udat_.teams_[s].players_[i];
					p.pos_.Set(p.formationGo_);
					// Side 0 gets 0 and side 1 gets 2, the same codes Update gives restart takers
					// at the -z and +z ends.
					p.direct_ = s == 0 ? 0 : 2;
				}
			}
		}

		/// <summary>
		/// Searches outfielders only and skips the current restartPlayer_. Returns null when no one
		/// qualifies.
		/// </summary>
		private Player GetNearest(int side, Vector3D pos)
		{
			Team team = udat_.teams_[side];
			Player near = null;
			float nearLen = float.MaxValue;
			for (int i = 1; i < team.players_.Length; i++)
			{
				float len = Player.Length(team.players_[i].pos_, pos);
				if (len < nearLen && team.players_[i] != restartPlayer_)
				{
					nearLen = len;
					near = team.players_[i];
				}
			}
			return near;
		}

		public void Update()
		{
			stateCnt_ = (stateCnt_ + 1) % int.MaxValue;
			AppData apdat = AppData.GetInstance();
			Ball ball = udat_.ball_;
			if (state_ == STATE_PLAY)
			{
				gameTime_ += GAMETIME_ADD;
				// The second-half flag keeps the first-half check from firing again, because
				// gameTime_ is not reset.
				if (!secondHalf_ && gameTime_ >= HALFTIME)
				{
					halfTime = true;
					// The clock only advances in STATE_PLAY, so it stops here until play resumes.
					ChangeState(STATE_HALFTIME);
				}
				else if (gameTime_ >= HALFTIME * 2)
				{
					ChangeState(STATE_FULLTIME);
				}
			}
			else if (state_ == STATE_KICKOFF)
			{
				// Players walk toward their line-up for 40 frames, are then snapped into place,
				// and the ball goes to the kicker at the centre.
				if (stateCnt_ >= WAIT_KICKOFF[0])
				{
					SetAllPlayersToGo();
					ball.SetStop();
					ball.pos_.Set(0, 0, 0);
					ball.ReceiveBall(restartPlayer_, true);
					ChangeState(STATE_KICKOFF2);
				}
			}
			else if (state_ == STATE_KICKOFF2)
			{
				if (stateCnt_ >= WAIT_KICKOFF[1])
				{
					restartPlayer_.Kick(Ball.PASSMODE_ALLY, kickPartner_.p_id_, false, PlayerData.ACTSCORE_PASS);
					ChangeState(STATE_PLAY);
				}
			}
			else if (state_ == STATE_THROWIN || state_ == STATE_GOALKICK || state_ == STATE_CORNERKICK)
			{
				int[] wait = state_ == STATE_THROWIN ? WAIT_THROWIN : state_ == STATE_GOALKICK ? WAIT_GK : WAIT_CK;
				Player p = restartPlayer_;
				// Equality makes the placement happen on exactly one frame.
				if (stateCnt_ == wait[0])
				{
					p.ResetAction();
					p.pos_.Set(restartPos_);
					ball.SetStop();
					ball.pos_.Set(restartPos_);
					ball.ReceiveBall(p, true);
					if (state_ == STATE_THROWIN)
					{
						// Faces the thrower inward from whichever touchline.
						p.direct_ = restartPos_.x_ > 0 ? 3 : 1;
					}
					else
					{
						p.direct_ = restartPos_.z_ > 0 ? 2 : 0;
					}
				}
				else if (stateCnt_ >= wait[wait.Length - 1])
				{
					if (state_ == STATE_THROWIN)
					{
						// The thrower is restartPlayer_, so GetNearest leaves them out and picks
						// the closest teammate.
						Player target = GetNearest(p.team_id_, p.pos_);
						p.Kick(Ball.PASSMODE_THROWIN, target.p_id_, true, PlayerData.ACTSCORE_PASS);
					}
					else if (state_ == STATE_GOALKICK)
					{
						p.Kick(Ball.PASSMODE_CLEAR, 0, true, PlayerData.ACTSCORE_CLEAR);
					}
					else
					{
						p.Kick(Ball.PASSMODE_CENTERING, 0, true, PlayerData.ACTSCORE_CENTERING);
					}
					ChangeState(STATE_PLAY);
				}
			}
			else if (state_ == STATE_HALFTIME)
			{
				if (stateCnt_ >= WAIT_WHISTLE[0])
				{
					apdat.frmSoccer_.ChangeState(SoccerForm.STATE_EDIT);
				}
			}
			else if (state_ == STATE_FULLTIME)
			{
				if (stateCnt_ >= WAIT_WHISTLE[0])
				{
					apdat.frmSoccer_.ChangeState(SoccerForm.STATE_MATCHEND);
				}
			}
			else if (state_ == STATE_GOAL)
			{
				// Goes back to kick-off, whose SetKickoffPos uses the kickSide_ chosen at the
				// goal.
				if (stateCnt_ >= WAIT_GOAL[WAIT_GOAL.Length - 1])
				{
					ChangeState(STATE_KICKOFF);
				}
			}
		}

		/// <summary>
		/// Player-ball contact in open play: traps, headers and keeper saves on a free ball,
		/// tackles on the holder.
		/// </summary>
		public void Collision()
		{
			// Restarts, goals and whistles place the ball themselves, so no contacts are checked
			// outside play.
			if (state_ != STATE_PLAY)
			{
				return;
			}
			Ball ball = udat_.ball_;
			if (ball.owner_ == null)
			{
				CollisionBall(ball);
			}
			else
			{
				CollisionCharge(ball);
			}
		}

		private void CollisionBall(Ball ball)
		{
			if (!BitUtil.Check(ball.flag_, Ball.FLG_RECEIVABLE))
			{
				return;
			}
			int[] cb = udat_.GetCollisionData(1, 1);
			// High balls can only be headed, unless the ball is a pass to its intended receiver
			// and not a cross.
			bool high = ball.pos_.y_ > Ball.TRAP_ABLE_H;
			bool centering = BitUtil.Check(ball.flag_, Ball.FLG_CENTERING);
			Player hit = null;
			Player block = null;
			int hitAct = 0;
			float hitLen = float.MaxValue;
			for (int s = 0; s < 2; s++)
			{
				Team team = udat_.teams_[s];
				Player receiver = team.GetReceiver();
				for (int i = 0; i < team.players_.Length; i++)
				{
					Player p = team.players_[i];
					if (p.seb_ == 6)
					{
						continue;
					}
					//	相手のボールに対するキーパーはセーブ用の広い範囲
					bool save = i == 0 && ball.lastOwner_ != null && ball.lastOwner_.team_id_ != s;
					// Collision box kind: 2 for a keeper facing the other side's ball, 4 for a
					// high ball, 0 otherwise.
					int[] cp = udat_.GetCollisionData(0, save ? 2 : high ? 4 : 0);
					// The rectangles are tested on the ground plane (x, z); height is judged
					// separately through the able checks.
					if (!GameUtil.ChRectHitRect(p.pos_.x_ + cp[0], p.pos_.z_ + cp[1], cp[2], cp[3],
							ball.pos_.x_ + cb[0], ball.pos_.z_ + cb[1], cb[2], cb[3], true))
					{
						continue;
					}
					//	0 セーブ, 1 トラップ, 2 ヘディング
					int act;
					bool able;
					if (save)
					{
						act = 0;
						// A save needs the ball no more than 35 above the keeper.
						able = ball.pos_.y_ <= p.pos_.y_ + 35;
					}
					else if (!high || (p == receiver && !centering))
					{
						act = 1;
						// A trap needs the ball at or below HEADING_H_MAX, and either the intended
						// receiver or a ball no faster than the player's GetTrapBallV.
						able = ball.pos_.y_ <= Ball.HEADING_H_MAX && (p == receiver || ball.v_len_ <= PlayerData.GetTrapBallV(p));
					}
					else
					{
						act = 2;
						able = i != 0 && ball.pos_.y_ <= Ball.HEADING_H_MAX && p.script_.Size() == 0;
					}
					// A player on a low ball who cannot trap it may still block it. If several
					// qualify, the last one in loop order is kept.
					if (!able && act == 1 && !high && p.script_.Size() == 0)
					{
						block = p;
					}
					float len = Player.Length(p.pos_, ball.pos_);
					// The closest able player on either team wins; on equal distance the one
					// checked first keeps it.
					if (able && len < hitLen)
					{
						hit = p;
						hitAct = act;
						hitLen = len;
					}
				}
			}
			if (hit == null)
			{
				//	速すぎて止められないボールは時々体に当たって跳ね返る
				if (block != null && GameUtil.Random(100) < 30)
				{
					Block(block, ball);
				}
				return;
			}
			if (hitAct == 0)
			{
				Save(hit, ball);
			}
			else if (hitAct == 1)
			{
				ball.ReceiveBall(hit);
			}
			else
			{
				hit.Head(ball);
			}
		}

		/// <summary>A ball too fast to trap glances off the player.</summary>
		private void Block(Player p, Ball ball)
		{
			// Speed and angle are read before ReceiveBall, so they come from the incoming ball:
			// 40% of its speed, turned by at least 120 degrees from its heading.
			float speed = ball.v_len_ * 0.4f;
			int ang = (int)(System.Math.Atan2(ball.v_.z_, ball.v_.x_) * 180 / System.Math.PI) + 120 + GameUtil.Random(120);
			ball.ReceiveBall(p);
			// ReceiveBall may not give the player the ball; if it does not, nothing else happens.
			if (!BitUtil.Check(p.flag_, Ball.FLG_HAVEBALL))
			{
				return;
			}
			ball.ReleaseBall(p);
			ball.v_.Set(speed * GameUtil.Cos(ang), GameUtil.SetVStop(6, 6), speed * GameUtil.Sin(ang));
			ball.a_.Set(0, GameUtil.SetAStop(6, 6), 0);
			ball.SetSavePos(ball.pos_, ball.v_, ball.a_);
		}

		/// <summary>Keeper contact: catch, or parry (away from the goal, or tipped over the line).</summary>
		private void Save(Player gk, Ball ball)
		{
			bool front = !BitUtil.Check(gk.flag_, 8);
			// Judged from the incoming speed before ReceiveBall takes the ball.
			int result = PlayerData.GetCatchProc(gk, ball.v_len_, front);
			ball.ReceiveBall(gk);
			if (!BitUtil.Check(gk.flag_, Ball.FLG_HAVEBALL))
			{
				return;
			}
			AppData.GetInstance().pData_[gk.pData_id_].SetActScore(PlayerData.ACTSCORE_GK_SAVE);
			if (result == 0)
			{
				ball.ReleaseBall(gk);
				float speed = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, 4f, 9f, true);
				if (GameUtil.Random(2) == 0)
				{
					// Side 0 gets 0..179 degrees (sine not negative, toward +z) and side 1 gets
					// 180..359 (toward -z), so the parry goes away from the keeper's own goal.
					int ang = GameUtil.Random(180) + gk.team_id_ * 180;
					ball.v_.Set(speed * GameUtil.Cos(ang), GameUtil.SetVStop(12, 8), speed * GameUtil.Sin(ang));
					ball.a_.Set(0, GameUtil.SetAStop(12, 8), 0);
				}
				else
				{
					//	バーの上へ
					int back = gk.team_id_ == 0 ? -1 : 1;
					ball.v_.Set(ball.pos_.x_ < gk.pos_.x_ ? -2 : 2, GameUtil.SetVStop(30, 8), back * speed / 2);
					ball.a_.Set(0, GameUtil.SetAStop(30, 8), 0);
				}
				ball.SetSavePos(ball.pos_, ball.v_, ball.a_);
			}
			else
			{
				ball.v_.Set(0, 0, 0);
				gk.seb_ = 14;
			}
		}

		/// <summary>
		/// An opponent reaching the holder tries a tackle (sometimes sliding): the ball changes
		/// hands unless the holder shakes it off (PlayerData.GetBallShedRate); a sliding tackle
		/// can be a foul and a card.
		/// </summary>
		private void CollisionCharge(Ball ball)
		{
			Player owner = ball.owner_;
			// A holder with p_id_ 0 is never challenged.
			if (owner.p_id_ == 0)
			{
				return;
			}
			int[] co = udat_.GetCollisionData(0, 0);
			int[] ct = udat_.GetCollisionData(1, 3);
			Team opp = udat_.teams_[1 - owner.team_id_];
			// Index 0 is skipped, so the keepers never tackle.
			for (int i = 1; i < opp.players_.Length; i++)
			{
				Player p = opp.players_[i];
				if (p.coliState_ > 0 || p.script_.Size() > 0)
				{
					continue;
				}
				if (!GameUtil.ChRectHitRect(owner.pos_.x_ + co[0], owner.pos_.z_ + co[1], co[2], co[3],
						p.pos_.x_ + ct[0], p.pos_.z_ + ct[1], ct[2], ct[3], true))
				{
					continue;
				}
				// Set before the tackle so this defender skips the next checks while it stays
				// above 0. Only the first defender that hits tackles in a frame.
				p.coliState_ = 20;
				// A slide happens when the draw is at least the sliding rate: a rate of 900 out of
				// 1000 gives about a 10% chance of a slide.
				Tackle(ball, owner, p, GameUtil.Random(1000) >= PlayerData.GetSlidingRate(p));
				return;
			}
		}

		private void Tackle(Ball ball, Player owner, Player p, bool sliding)
		{
			AppData apdat = AppData.GetInstance();
			PlayerData pdo = apdat.pData_[owner.pData_id_];
			PlayerData pdp = apdat.pData_[p.pData_id_];
			if (sliding)
			{
				p.Sliding(owner.pos_);
				// A foul ends the challenge: a card command goes to the soccer form, the holder
				// goes down, and the ball stays where it is.
				if (GameUtil.Random(100) < FOUL_RATE)
				{
					apdat.frmSoccer_.AddCommandCard(0, p.team_id_, p.p_id_);
					owner.Down((int)PlayerData.AuraUpdate(owner, 20, PlayerData.AURAID_DOWNTIME));
					return;
				}
			}
			int damage = PlayerData.GetChargeDamage(p, sliding);
			// Scaled first by the tackler's offence aura, then by the holder's defence aura.
			damage = (int)PlayerData.AuraUpdate(owner, PlayerData.AuraUpdate(p, damage, PlayerData.AURAID_PHY_OFF), PlayerData.AURAID_PHY_DEF);
			owner.physical_hp_ = AppData.ClampMin(owner.physical_hp_ - damage, 0);
			apdat.AddEffectCharge(owner.screen_pos_[0], owner.screen_pos_[1]);
			// Example: a shed rate of 70 leaves a 30% base chance of losing the ball, before the
			// hit-rate auras.
			float lose = 100 - PlayerData.GetBallShedRate(owner, p);
			lose = PlayerData.AuraUpdate(owner, PlayerData.AuraUpdate(p, lose, PlayerData.AURAID_PHY_OFF_HITRATE), PlayerData.AURAID_PHY_DEF_HITRATE);
			if (GameUtil.Random(100) < lose)
			{
				ball.ReleaseBall(owner);
				ball.ReceiveBall(p);
				pdp.SetActScore(sliding ? PlayerData.ACTSCORE_TACLE_SLD : PlayerData.ACTSCORE_TACLE);
				pdp.SetActScore(PlayerData.ACTSCORE_BALL_GET);
				pdo.SetActScore(PlayerData.ACTSCORE_BALL_RELEASE);
				// Keeps the old holder out of CollisionCharge as a tackler while it stays above 0.
				owner.coliState_ = 30;
				if (sliding)
				{
					owner.Down((int)PlayerData.AuraUpdate(owner, 20, PlayerData.AURAID_DOWNTIME));
				}
			}
			else
			{
				pdo.SetActScore(sliding ? PlayerData.ACTSCORE_RE_TACLE_SLD : PlayerData.ACTSCORE_RE_TACLE);
			}
		}

		/// <summary>Captions of the restarts, goal, whistles and the card cut-in.</summary>
		public void Draw(Graphics g)
		{
			int cx = surface.GameView.GetInstance().GetGameWidth() / 2;
			string msg = null;
			if (state_ == STATE_KICKOFF || state_ == STATE_KICKOFF2)
			{
				msg = "キックオフ";
			}
			else if (state_ == STATE_THROWIN)
			{
				msg = "スローイン";
			}
			else if (state_ == STATE_GOALKICK)
			{
				msg = "ゴールキック";
			}
			else if (state_ == STATE_CORNERKICK)
			{
				msg = "コーナーキック";
			}
			else if (state_ == STATE_HALFTIME)
			{
				msg = "前半終了";
			}
			else if (state_ == STATE_FULLTIME)
			{
				msg = "試合終了";
			}
			else if (state_ == STATE_GOAL)
			{
				msg = "ゴール!!";
			}
			if (msg != null)
			{
				DrawBand(g, cx, 110, 222, 0, 0xc0);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(MyFormBase.LT(msg), cx, 113, 2);
			}
			else if (state_ == STATE_CARD)
			{
				//	左右どちらかから滑り込むカード
				int sx = GameUtil.RateConvert(stateCnt_, 0, WAIT_CARD[0], time_animePattern % 2 == 0 ? -120 : 120, 0, true);
				DrawBand(g, cx, 102, 222, 1, 0xc0);
				DrawBand(g, cx, 119, 222, 0, 0xc0);
				if (time_card == 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 230, 0));
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(230, 0, 0));
				}
				g.FillRect(cx - 100 + sx, 104, 20, 28);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(MyFormBase.LT(time_card == 0 ? "イエローカード" : "レッドカード"), cx + 10 + sx, 105, 2);
				// time_team is a side index here, not a club.
				Player p = udat_.teams_[time_team].players_[time_pId];
				g.DrawString(AppData.GetInstance().pData_[p.pData_id_].name_, cx + 10 + sx, 122, 2);
			}
		}

		/// <summary>One band about 17 px high, w wide, centred on the 240 layout.</summary>
		public void Draw_timeMessageWindow(Graphics g, int y, int w, int type, int alpha)
		{
			DrawBand(g, 120, y, w, type, alpha);
		}

		/// <summary>
		/// Type 0 draws the darker green, any other type the lighter one. The band is always 17 px
		/// high and centred on cx.
		/// </summary>
		private static void DrawBand(Graphics g, int cx, int y, int w, int type, int alpha)
		{
			if (type == 0)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 72, 40, alpha));
			}
			else
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 104, 58, alpha));
			}
			g.FillRect(cx - w / 2, y, w, 17);
		}
	}
}
