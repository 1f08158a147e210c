using System;
using System.Linq;
using bririlin.unity.form;
using data;
using form;
using game;
using main;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>Leagues, league and cup matches, withdrawal, and the match rules under them.</summary>
	public class MatchTests
	{
		static UserData U { get { return UserData.GetInstance(); } }
		static GameManager Gm { get { return U.gm_; } }
		static SoccerForm Sf { get { return Ap.frmSoccer_; } }
		static int Type { get { return Top is SubForm s ? s.type_ : -1; } }

		/// <summary>Presses OK on the talks, news and dialogs on top until form is on top again.</summary>
		static void CloseTo(FormBase form)
		{
			for (int i = 0; Top != form; i++)
			{
				Assert.True(i < 40, "still open: " + Top + " " + Type);
				Press(SELECT);
			}
		}

		/// <summary>Main menu, 試合: the competitions menu (the first time a talk opens the league and the cup).</summary>
		static void Competitions()
		{
			Press(SOFT2);
			Press(SELECT);
			if (Type == SubForm.TYPE_TALK)
			{
				CloseTo(Ap.frmGame_);
				Press(SOFT2);
				Press(SELECT);
			}
			Assert.Equal(SubForm.TYPE_GAME_MENU, Type);
		}

		/// <summary>Competitions, リーグ戦, the first league shown, 参戦する.</summary>
		static void JoinLeague()
		{
			Competitions();
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_LEAGUESELECT2, Type);
			Press(SELECT);
			Press(SELECT);
			CloseTo(Ap.frmGame_);
		}

		/// <summary>
		/// Frames as a player plays them until done: OK on the talks, the bus, the way to the
		/// match, the kick-off edit, the result and bonus screens; max frames at most.
		/// </summary>
		static void PlayUntil(Func<bool> done, int max = 20000)
		{
			for (int i = 0; !done(); i++)
			{
				Assert.True(i < max, "not reached; top form: " + Top + " " + Type);
				int t = Type;
				bool ok = t == SubForm.TYPE_TALK || t == SubForm.TYPE_DIALOG || t == SubForm.TYPE_NEWS || t == SubForm.TYPE_GAME_TOMATCH
					|| t == SubForm.TYPE_MATCHEND || t == SubForm.TYPE_MATCH_VICTORY || t == SubForm.TYPE_LEAGUEINFO
					|| Top == Sf && (Sf.state_ == SoccerForm.STATE_EDIT || Sf.state_ >= SoccerForm.STATE_BONUS_FAN);
				Frame(ok && i % 8 == 0 ? SELECT : 0);
			}
		}

		/// <summary>From the club map to the kick-off of the joined league's next match, in play.</summary>
		static void KickOff()
		{
			Ap.save_.ints[13] = 0;
			PlayUntil(() => Top == Sf && Sf.state_ == SoccerForm.STATE_MAIN && Gm.state_ == GameManager.STATE_PLAY, 2000);
		}

		/// <summary>The ball, last touched by a player of side, free at (x, y, z) with speed vz; one frame.</summary>
		static void PutBall(int side, float x, float y, float z, float vz)
		{
			Ball b = U.ball_;
			if (b.owner_ != null)
			{
				b.ReleaseBall(b.owner_);
			}
			b.lastOwner_ = U.teams_[side].players_[9];
			b.pos_.Set(x, y, z);
			b.v_.Set(0, 0, vz);
			b.a_.Set(0, 0, 0);
			Frame();
		}

		// Choose and join a league (refused without the fee), then its standings.
		[Fact]
		public void JoiningALeaguePaysTheFeeAndShowsTheStandings()
		{
			NewGame(2);
			Competitions();
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_LEAGUESELECT2, Type);
			Press(SELECT);
			FormBase join = Top;
			Assert.Equal(SubForm.TYPE_LEAGUESELECT3, Type);
			Ap.save_.lngs[0] = 10;
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TALK, Type);
			Assert.True(U.GetMatchInfoJoin() == 2 && Ap.save_.lngs[0] == 10);
			CloseTo(join);
			Ap.save_.lngs[0] = 1000;
			Press(SELECT);
			CloseTo(Ap.frmGame_);
			Assert.True(U.GetMatchInfoJoin() == 0 && U.selectLeagueId_ == 0 && U.league_setu_ == 0);
			Assert.Equal(1000 - Ap.leagueData_[0].joinCost_, Ap.save_.lngs[0]);
			Competitions();
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_LEAGUEINFO, Type);
			Assert.Equal(Ap.leagueData_[0].matchEnemyNext_, U.league_dispOlder_.Select(r => r[0]));
			Press(DOWN, 2);
			Press(SOFT2);
			Assert.Same(Ap.frmGame_, Top);
		}

		// The match runs frame by frame: full time is STATE_MATCHEND with the goals as
		// the score; the result and bonus screens lead back to the club map with the table updated.
		[Fact]
		public void ALeagueMatchPlaysToFullTimeAndUpdatesTheTable()
		{
			NewGame(2);
			JoinLeague();
			Ap.save_.ints[13] = 1;
			int played = U.matchResult_.Sum();
			PlayUntil(() => Top == Sf, 2000);
			Assert.Equal(Ap.leagueData_[0].matchEnemy_[U.GetNextBattleLeagueIndex(0)[0]], Gm.teamId_[1]);
			int goals = 0, last = -1;
			PlayUntil(() =>
			{
				goals += Gm.state_ == GameManager.STATE_GOAL && last != GameManager.STATE_GOAL ? 1 : 0;
				last = Gm.state_;
				return Gm.state_ == GameManager.STATE_FULLTIME;
			});
			// At normal speed the whistle's last frame shows STATE_MATCHEND.
			Ap.save_.ints[13] = 0;
			PlayUntil(() => Sf.state_ == SoccerForm.STATE_MATCHEND, GameManager.WAIT_WHISTLE[0] + 1);
			Assert.True(Gm.halfTime && Gm.gameTime_ >= GameManager.HALFTIME * 2);
			Assert.Equal(goals, Gm.score_[0] + Gm.score_[1]);
			PlayUntil(() => Top == Ap.frmGame_, 3000);
			Assert.Equal(1, U.league_setu_);
			int[] row = U.GetLeagueData(0);
			int win = Gm.score_[0] > Gm.score_[1] ? 1 : 0, draw = Gm.score_[0] == Gm.score_[1] ? 1 : 0;
			Assert.Equal(new[] { win * 3 + draw, win, draw, 1 - win - draw, Gm.score_[0], Gm.score_[1] }, row.Take(6));
			Assert.Equal(played + 1, U.matchResult_.Sum());
			Assert.Equal(U.league_dispOlder_.Select(r => r[0]).ToList().IndexOf(0) + 1, row[7]);
		}

		// A cup match is refused without the fee, paid with it, played, and ends the cup.
		[Fact]
		public void ACupMatchPaysItsCostAndEndsTheCup()
		{
			NewGame(2);
			Competitions();
			Press(DOWN);
			Press(SELECT);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_GAME_QUESTMATCH_LIST2, Type);
			FormBase join = Top;
			QuestMatchData cup = Ap.qmData_[0];
			Ap.save_.lngs[0] = cup.joinCost_ - 1;
			Press(SELECT);
			Assert.True(Type == SubForm.TYPE_TALK && U.GetMatchInfoJoin() == 2 && Ap.save_.lngs[0] == cup.joinCost_ - 1);
			CloseTo(join);
			Ap.save_.lngs[0] = 1000;
			Press(SELECT);
			CloseTo(Ap.frmGame_);
			Assert.True(U.GetMatchInfoJoin() == 1 && U.selectQmId_ == 0 && Ap.save_.lngs[0] == 1000 - cup.joinCost_);
			Ap.save_.ints[13] = 1;
			PlayUntil(() => Top == Sf, 2000);
			Assert.Equal(cup.matchEnemy_[0], Gm.teamId_[1]);
			PlayUntil(() => Top == Ap.frmGame_);
			// The cup has one match: a win takes it, anything else is out.
			Assert.Equal(2, U.GetMatchInfoJoin());
			Assert.Equal(Gm.score_[0] > Gm.score_[1] ? 4 : 1, cup.trophy_);
		}

		// Withdrawing asks first; いいえ keeps the league, はい leaves it.
		[Fact]
		public void WithdrawingLeavesTheLeagueOnlyWhenConfirmed()
		{
			NewGame(2);
			JoinLeague();
			Competitions();
			Press(UP);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_DIALOG, Type);
			Press(SELECT);
			Assert.True(Type == SubForm.TYPE_GAME_MENU && U.GetMatchInfoJoin() == 0);
			Press(SELECT);
			Press(UP);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_MAIN_MENU, Type);
			Assert.True(U.GetMatchInfoJoin() == 2 && Ap.leagueData_[0].trophy_ == 1);
			// The last entry is the cup now: there is nothing to withdraw from.
			Press(SELECT);
			Press(UP);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_GAME_QUESTMATCH_LIST, Type);
		}

		// The user's club attacks +z in the first half and -z in the second.
		[Fact]
		public void AGoalCountsForTheClubOnThatSideInEachHalf()
		{
			NewGame(2);
			JoinLeague();
			KickOff();
			PutBall(0, 0, 5, 895, 10);
			Assert.Equal(GameManager.STATE_GOAL, Gm.state_);
			Assert.Equal(new[] { 1, 0 }, Gm.score_);
			// The side that conceded kicks off.
			Assert.Equal(1, Gm.gameState_);
			// Half time as the match menu's skip sets the clock, through the edit screen.
			PlayUntil(() => Gm.state_ == GameManager.STATE_PLAY, 400);
			Gm.gameTime_ = GameManager.HALFTIME;
			PlayUntil(() => Gm.halfTime && Sf.state_ == SoccerForm.STATE_MAIN && Gm.state_ == GameManager.STATE_PLAY, 400);
			// The club's aura, started on side 1, runs down.
			PlayerData pd = Ap.pData_[U.teams_[1].players_[5].pData_id_];
			pd.Start_aura(U.teams_[1].players_[5]);
			Frame();
			Assert.True(pd.auraCnt_ < PlayerData.AURA_TIME);
			PutBall(1, 0, 5, -895, -10);
			Assert.Equal(new[] { 2, 0 }, Gm.score_);
			PlayUntil(() => Gm.state_ == GameManager.STATE_PLAY, 400);
			PutBall(0, 0, 5, 895, 10);
			Assert.Equal(new[] { 2, 1 }, Gm.score_);
		}

		// Side 0 attacks +z: over the side line the other side throws in; over an end line the
		// defenders' keeper takes a goal kick, or the attackers a corner kick.
		[Fact]
		public void TheBallOverALineStartsTheRightRestartAndACardStopsTheClock()
		{
			NewGame(2);
			JoinLeague();
			KickOff();
			var cases = new[]
			{
				new { side = 0, x = 460f, z = 300f, state = GameManager.STATE_THROWIN, taker = 1 },
				new { side = 1, x = -460f, z = -300f, state = GameManager.STATE_THROWIN, taker = 0 },
				new { side = 0, x = 300f, z = 910f, state = GameManager.STATE_GOALKICK, taker = 1 },
				new { side = 1, x = 300f, z = 910f, state = GameManager.STATE_CORNERKICK, taker = 0 },
				new { side = 1, x = -300f, z = -910f, state = GameManager.STATE_GOALKICK, taker = 0 },
				new { side = 0, x = -300f, z = -910f, state = GameManager.STATE_CORNERKICK, taker = 1 },
			};
			foreach (var c in cases)
			{
				PlayUntil(() => Gm.state_ == GameManager.STATE_PLAY, 400);
				PutBall(c.side, c.x, 0, c.z, 0);
				Assert.Equal(c.state, Gm.state_);
				Assert.Equal(c.taker, Gm.gameState_);
				Assert.Equal(c.taker, Gm.restartPlayer_.team_id_);
				Assert.True(c.state != GameManager.STATE_GOALKICK || Gm.restartPlayer_ == U.teams_[c.taker].players_[0]);
				// The taker puts the ball back into play from the line.
				PlayUntil(() => Gm.state_ != c.state, 100);
				Assert.Equal(GameManager.STATE_PLAY, Gm.state_);
				Assert.True(Math.Abs(U.ball_.pos_.x_) <= 450 && Math.Abs(U.ball_.pos_.z_) <= 900);
			}
			// A foul's card stops the play and the clock while it shows.
			PlayUntil(() => Gm.state_ == GameManager.STATE_PLAY, 400);
			Sf.AddCommandCard(1, 1, 4);
			Frame();
			float clock = Gm.gameTime_;
			Assert.True(Gm.state_ == GameManager.STATE_CARD && Gm.time_card == 1 && Gm.time_team == 1 && Gm.time_pId == 4);
			PlayUntil(() => Gm.state_ != GameManager.STATE_CARD, GameManager.WAIT_CARD[1]);
			Assert.Equal(GameManager.STATE_PLAY, Gm.state_);
			Assert.True(Gm.gameTime_ - clock <= GameManager.GAMETIME_ADD);
		}

		[Fact]
		public void RateConvertMapsReversedRangesClampsAndTakesAnEmptyRange()
		{
			Assert.Equal(75, GameUtil.RateConvert(25, 0, 100, 100, 0, true));
			Assert.Equal(75, GameUtil.RateConvert(25, 100, 0, 0, 100, true));
			Assert.Equal(100, GameUtil.RateConvert(150, 0, 100, 0, 100, true));
			Assert.Equal(150, GameUtil.RateConvert(150, 0, 100, 0, 100, false));
			Assert.Equal(100, GameUtil.RateConvert(-5, 0, 100, 100, 0, true));
			Assert.Equal(7, GameUtil.RateConvert(2, 3, 3, 7, 9, true));
			Assert.Equal(9, GameUtil.RateConvert(3, 3, 3, 7, 9, true));
			Assert.Equal(2.5f, GameUtil.RateConvert(5f, 10f, 0f, 0f, 5f, true));
			Assert.Equal(9f, GameUtil.RateConvert(4f, 3f, 3f, 7f, 9f, true));
		}

		// Five wins: first place, the table in order, the trophy, the next season's order, and
		// the higher league opened; the club joins it.
		[Fact]
		public void AWonLeagueRanksTheTableAndOpensTheHigherLeague()
		{
			NewGame(2);
			JoinLeague();
			LeagueData ld = Ap.leagueData_[0];
			Assert.Equal(0, Ap.leagueData_[1].state_);
			// Each match day as the standings' own debug keys settle it.
			for (int day = 0; day < ld.matchEnemy_.Length - 1; day++)
			{
				Gm.score_[0] = 3;
				Gm.score_[1] = 0;
				Assert.Equal(day == ld.matchEnemy_.Length - 2, U.League_update());
			}
			Assert.Equal(new[] { 15, 5, 0, 0, 15, 0, 15, 1, 0 }, U.GetLeagueData(0));
			foreach (int[] r in U.league_data_)
			{
				Assert.True(r[1] + r[2] + r[3] == 5 && r[0] == r[1] * 3 + r[2] && r[6] == r[4] - r[5]);
			}
			int[][] order = U.league_dispOlder_;
			for (int i = 1; i < order.Length; i++)
			{
				Assert.True(order[i - 1][1] > order[i][1] || order[i - 1][1] == order[i][1] && order[i - 1][2] >= order[i][2]);
				Assert.Equal(i + 1, U.GetLeagueData(order[i][0])[7]);
			}
			Assert.Equal(order.Select(r => r[0]), ld.matchEnemyNext_);
			Assert.True(ld.userPriOlder_ == 1 && ld.trophy_ == 4 && U.GetMatchInfoJoin() == 2);
			Assert.Equal(1, Ap.leagueData_[1].state_);
			CloseTo(Ap.frmGame_);
			JoinLeague();
			Assert.True(U.selectLeagueId_ == 1 && U.league_teamNum_ == 4 && U.league_setu_ == 0);
		}
	}
}
