using System;
using System.Diagnostics;
using System.IO;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using data;
using form;
using game;
using main;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>The main menu and its screens: team edit, trades, sponsors, coach, manual, ranking, site link, debug.</summary>
	public class MenuTests
	{
		static UserData U { get { return Ap.udat_; } }

		static int TypeOf(object f)
		{
			SubForm sf = f as SubForm;
			return sf == null ? -1 : sf.type_;
		}

		static string Text()
		{
			return string.Join(" ", ((SubForm)Top).textAry_);
		}

		/// <summary>Reads the talks and event messages on top away.</summary>
		static void Talks()
		{
			for (int i = 0; i < 30 && (TypeOf(Top) == SubForm.TYPE_TALK || TypeOf(Top) == SubForm.TYPE_EVENT); i++)
			{
				Press(SELECT);
			}
		}

		/// <summary>From the club map: the main menu, its item, OK.</summary>
		static void Menu(int item)
		{
			Press(SOFT2);
			Press(DOWN, item);
			Press(SELECT);
		}

		/// <summary>A new game with the club-management items open (their first visit runs event 175).</summary>
		static void NewClub(int slot)
		{
			NewGame(slot);
			Menu(2);
			Talks();
			for (int i = 0; i < 2 && Top != Ap.frmGame_; i++)
			{
				Press(SOFT2);
			}
		}

		static void Tap(int x, int y)
		{
			Touch("Pointer", 0, x, y);
			Touch("Pointer", 2, x, y);
		}

		/// <summary>Presses OK until the form on top is no longer of the type.</summary>
		static void PassWhile(int type)
		{
			for (int i = 0; i < 200 && TypeOf(Top) == type; i++)
			{
				Press(SELECT);
			}
		}

		[Fact]
		public void MainMenuAndSubMenusOpenAndCloseByKeysAndTouch()
		{
			NewClub(0);
			Menu(0);
			Talks();
			// 0 competitions, 2 club management, 4 info, 5 system; back by soft key, or OK/back by RIGHT/LEFT.
			int[][] subs = { new[] { 0, 5 }, new[] { 2, 7 }, new[] { 4, 11 }, new[] { 5, 12 } };
			foreach (int[] s in subs)
			{
				Menu(s[0]);
				Assert.Equal(s[1], TypeOf(Top));
				Assert.Equal(3, TypeOf(Fm.GetForm(1)));
				Press(SOFT2);
				Assert.Equal(3, TypeOf(Top));
				Press(RIGHT);
				Assert.Equal(s[1], TypeOf(Top));
				Press(LEFT);
				Press(LEFT);
				Assert.Same(Ap.frmGame_, Top);
			}
			// Touch: a tap picks a row, a second tap opens it, a tap beside the menu goes back.
			Press(SOFT2);
			Tap(40, 24 + 29 * 4 + 14);
			Assert.Equal(4, ((SubForm)Top).select_);
			Tap(40, 24 + 29 * 4 + 14);
			Assert.Equal(SubForm.TYPE_INFO_MENU, TypeOf(Top));
			Tap(20, 230);
			Assert.Equal(SubForm.TYPE_MAIN_MENU, TypeOf(Top));
			Tap(20, 230);
			Assert.Same(Ap.frmGame_, Top);
		}

		[Fact]
		public void TeamEditSetsFormationLineUpBenchAndPositions()
		{
			NewGame(1);
			Array.Clear(U.et_cur, 0, U.et_cur.Length);
			Menu(3);
			Talks();
			Assert.Equal(SubForm.TYPE_TEAMEDIT, TypeOf(Top));
			// Formation: the second one, the second style.
			Press(SELECT);
			Talks();
			Until(() => U.phase_ == 1);
			Press(RIGHT);
			Press(SELECT);
			Press(DOWN);
			Press(SELECT);
			Talks();
			FormationData fd = (FormationData)U.editTest_formation.ElementAt(1);
			Assert.Equal(fd.id_, U.selectFormationId_);
			Assert.Equal(1, U.selectFormationType_);
			Until(() => U.phase_ == 0);
			// Line-up: the keeper swaps places with the first defender.
			Press(RIGHT);
			Press(SELECT);
			Talks();
			Until(() => U.phase_ == 6);
			PlayerData keeper = (PlayerData)U.memberPDataist_.ElementAt(0);
			Press(SELECT);
			Press(RIGHT);
			Press(SELECT);
			Until(() => U.phase_ == 6);
			Assert.NotSame(keeper, U.memberPDataist_.ElementAt(0));
			Assert.InRange(U.memberPDataist_.IndexOf(keeper), 1, 10);
			// Bench: the cursor followed the keeper; the last substitute comes in for him.
			int k = U.memberPDataist_.IndexOf(keeper);
			PlayerData sub = (PlayerData)U.memberPDataist_.ElementAt(U.memberPDataist_.Size() - 1);
			Press(SELECT);
			Press(SOFT1);
			Assert.Equal(SubForm.TYPE_MEMBERINFO_BENCH, TypeOf(Top));
			Press(LEFT);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TEAMEDIT, TypeOf(Top));
			Assert.Same(sub, U.memberPDataist_.ElementAt(k));
			Assert.Same(keeper, U.memberPDataist_.ElementAt(U.memberPDataist_.Size() - 1));
			Press(SOFT2);
			Until(() => U.phase_ == 0);
			// Positions: in the formation list the left soft key edits the first formation; a
			// defender (column 1, row 7) moves a row up the pitch.
			Press(LEFT);
			Press(SELECT);
			Until(() => U.phase_ == 1);
			Press(LEFT);
			Press(SOFT1);
			Assert.Equal(2, U.phase_);
			int[][] pos = ((FormationData)U.editTest_formation.ElementAt(0)).formation_;
			int df = Array.FindIndex(pos, p => p[0] == 1 && p[1] == 7);
			Press(DOWN);
			Press(LEFT, 7);
			Press(SELECT);
			Press(RIGHT);
			Press(SELECT);
			Until(() => U.phase_ == 2);
			Assert.Equal(new[] { 1, 6 }, pos[df]);
			Press(SOFT2);
			Press(SOFT2);
			Until(() => U.phase_ == 0);
			// Member info, its detail page, and back to the map.
			Press(RIGHT, 2);
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_MEMBERINFO, TypeOf(Top));
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_MEMBERINFO_MINI, TypeOf(Top));
			Press(SOFT2);
			Press(SOFT2);
			Press(SOFT2);
			Until(() => Top == Ap.frmGame_);
		}

		[Fact]
		public void TeamEditButtonSelectsOnTheFirstTapAndOpensOnTheSecond()
		{
			NewGame(1);
			Menu(3);
			Talks();
			Until(() => U.phase_ == 0);
			// 監督, the first button of the second row.
			Tap(48, 64);
			Assert.Equal(3, U.et_cur[0]);
			Assert.Equal(SubForm.TYPE_TEAMEDIT, TypeOf(Top));
			Tap(48, 64);
			Assert.Equal(SubForm.TYPE_SUPERVISOR_DATA, TypeOf(Top));
		}

		/// <summary>From the club map to the trade list (its guide, then the number of offers).</summary>
		static void OpenTrades()
		{
			Menu(2);
			Press(SELECT);
			if (TypeOf(Top) == SubForm.TYPE_TALK && !Ap.CheckAlreadyEvent(173))
			{
				// The events show in the order the code runs them: the guide first.
				Assert.Contains("他のクラブの選手", Text());
				FormBase guide = Top;
				while (Top == guide)
				{
					Press(SELECT);
				}
				Assert.Contains("1人の選手と交渉", Text());
			}
			Talks();
			Assert.Equal(SubForm.TYPE_TRADELIST, TypeOf(Top));
		}

		/// <summary>In the list, OK on the offer, then go (pays the cost).</summary>
		static void Negotiate()
		{
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_TRADELIST_CHECK, TypeOf(Top));
			Press(SELECT);
		}

		[Fact]
		public void TradeSignsThePlayerForItsCost()
		{
			NewClub(2);
			TradeData td = Ap.tradeData_[0];
			PlayerData pd = Ap.pData_[td.playerDataId_];
			int difficult = td.difficult_;
			td.feelPt_ = 100;
			td.difficult_ = 0;
			long money = Ap.save_.lngs[0];
			OpenTrades();
			Negotiate();
			Assert.Equal(money - td.cost_, Ap.save_.lngs[0]);
			PassWhile(SubForm.TYPE_TRADELIST_EF);
			Talks();
			Assert.Equal(SubForm.TYPE_TRADELIST_SUCCESS, TypeOf(Top));
			PassWhile(SubForm.TYPE_TRADELIST_SUCCESS);
			Talks();
			Until(() => Top == Ap.frmGame_, 5);
			Assert.True(U.memberPDataist_.IndexOf(pd) >= 0);
			Assert.Equal(TradeData.STATE_MINE, td.state_);
			td.difficult_ = difficult;
		}

		[Fact]
		public void TradeFailsOrIsRefusedAsTheCodeDecides()
		{
			NewClub(2);
			TradeData td = Ap.tradeData_[0];
			PlayerData pd = Ap.pData_[td.playerDataId_];
			int difficult = td.difficult_;
			// A failed negotiation: the cost stays paid, the player stays out, the list stays open.
			td.feelPt_ = 0;
			td.difficult_ = 100;
			long money = Ap.save_.lngs[0];
			OpenTrades();
			Negotiate();
			PassWhile(SubForm.TYPE_TRADELIST_EF);
			Assert.Contains("交渉はまとまりません", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_TRADELIST, TypeOf(Top));
			Assert.Equal(money - td.cost_, Ap.save_.lngs[0]);
			Assert.Equal(-1, U.memberPDataist_.IndexOf(pd));
			Assert.Equal(UserData.NEGOTIATE_RESULT_DISPVALUE[3], td.feelPt_);
			td.difficult_ = difficult;
			// Not enough money: the code's message, nothing paid, no negotiation.
			Ap.save_.lngs[0] = td.cost_ - 1;
			Negotiate();
			Assert.Contains("お金が足りません", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_TRADELIST, TypeOf(Top));
			Assert.Equal(td.cost_ - 1, Ap.save_.lngs[0]);
			Press(SOFT2);
			// A full squad (30): the menu answers so and opens no list.
			for (int i = 0; U.memberPDataist_.Size() < 30; i++)
			{
				if (U.memberPDataist_.IndexOf(Ap.pData_[i]) < 0)
				{
					U.memberPDataist_.AddElement(Ap.pData_[i]);
				}
			}
			Menu(2);
			Press(SELECT);
			Assert.Contains("これ以上は加えられません", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_CLUB_MANAGE, TypeOf(Top));
			Assert.Null(Fm.GetForm(3));
		}

		/// <summary>From the club map to the sponsor list, OK on the first sponsor, negotiate.</summary>
		static void NegotiateSponsor()
		{
			Menu(2);
			Press(DOWN, 3);
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_FAN_SPONSOR, TypeOf(Top));
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_FAN_SPONSOR2, TypeOf(Top));
			Press(SELECT);
		}

		[Fact]
		public void SponsorSignsAndPaysAfterTheMatch()
		{
			NewClub(3);
			SponsorData sp = Ap.sponsorData_[0];
			int difficult = sp.difficult_;
			sp.feelPt_ = 100;
			sp.difficult_ = 0;
			int points = U.researchPoint_[sp.costType_];
			NegotiateSponsor();
			Assert.Equal(points - sp.cost_, U.researchPoint_[sp.costType_]);
			PassWhile(SubForm.TYPE_FAN_SPONSOR_EF2);
			Assert.Contains("スポンサー契約", Text());
			Talks();
			Assert.Equal(2, sp.state_);
			sp.difficult_ = difficult;
			Press(SOFT2);
			// The income part of the match bonus pays the sponsor's income into its record row.
			int month = Ap.save_.ints[2];
			int before = U.records_[month][2][0];
			Fm.ChangeCurrentForm(Ap.frmSoccer_, false);
			for (int i = 0; i < 400 && Ap.frmSoccer_.state_ != SoccerForm.STATE_MAIN; i++)
			{
				Frame(i % 2 == 0 ? SELECT : 0);
			}
			Ap.frmSoccer_.ChangeState(SoccerForm.STATE_BONUS_INCOME);
			Until(() => Ap.frmSoccer_.state_ == SoccerForm.STATE_BONUS_INCOME2, 300);
			Assert.Equal(before + sp.GetIncome(), U.records_[month][2][0]);
		}

		[Fact]
		public void SponsorRefusesOrCannotBeAskedAsTheCodeDecides()
		{
			NewClub(3);
			SponsorData sp = Ap.sponsorData_[0];
			int difficult = sp.difficult_;
			sp.feelPt_ = 0;
			sp.difficult_ = 100;
			NegotiateSponsor();
			PassWhile(SubForm.TYPE_FAN_SPONSOR_EF2);
			Assert.Contains("交渉はまとまりません", Text());
			Talks();
			Assert.Equal(1, sp.state_);
			Assert.Equal(UserData.NEGOTIATE_RESULT_DISPVALUE[3], sp.feelPt_);
			sp.difficult_ = difficult;
			Press(SOFT2);
			// Too few research points: the code's message and no negotiation.
			U.researchPoint_[sp.costType_] = sp.cost_ - 1;
			NegotiateSponsor();
			Assert.Contains("研究ポイントが足りません", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_FAN_SPONSOR, TypeOf(Top));
			Assert.Equal(sp.cost_ - 1, U.researchPoint_[sp.costType_]);
		}

		/// <summary>Runs the club's clock into the new year: the year-end meeting starts with the squad talk.</summary>
		static void YearEnd()
		{
			Ap.save_.ints[2] = 11;
			Ap.save_.ints[3] = 3;
			Ap.save_.ints[9] = GameForm.WEEK_HOUR - 1;
			Until(() => TypeOf(Top) == SubForm.TYPE_TALK, 50);
			Assert.Equal(1, Ap.save_.ints[1]);
			Assert.Contains(U.memberPDataist_.Size() + "人", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_SUPERVISOR_YEAREND, TypeOf(Top));
		}

		[Fact]
		public void CoachPolicyAndTheYearEndChangeOfCoach()
		{
			NewGame(0);
			// Coach info: another training policy.
			Menu(4);
			Press(DOWN);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_SUPERVISOR_DATA, TypeOf(Top));
			Press(RIGHT);
			Press(SELECT);
			Talks();
			Assert.Equal(1, U.selectTrainingPolicy_);
			Assert.Same(Ap.frmGame_, Top);
			// The year end: change the coach, then keep every player.
			int coach = U.selectSupervisorId_;
			YearEnd();
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_SUPERVISOR_CHANGE, TypeOf(Top));
			Press(RIGHT);
			Press(SELECT);
			Talks();
			Assert.NotEqual(coach, U.selectSupervisorId_);
			Assert.Equal(SubForm.TYPE_HUMANR_PLAYER, TypeOf(Top));
			Press(RIGHT);
			Press(SELECT);
			Talks();
			Assert.Same(Ap.frmGame_, Top);
		}

		[Fact]
		public void YearEndReleasesAPlayerOnlyAboveEleven()
		{
			NewGame(1);
			YearEnd();
			Press(RIGHT);
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_HUMANR_PLAYER, TypeOf(Top));
			// Yes: pick the last member and confirm in the dialog.
			int members = U.memberPDataist_.Size();
			PlayerData last = (PlayerData)U.memberPDataist_.ElementAt(members - 1);
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_MEMBERINFO_DISMISSAL, TypeOf(Top));
			Press(LEFT);
			Press(SELECT);
			Press(UP);
			Press(SELECT);
			Talks();
			Assert.Equal(members - 1, U.memberPDataist_.Size());
			Assert.Equal(-1, U.memberPDataist_.IndexOf(last));
			// The keeper, a starter of the club's own: the one moving up into his slot keeps goal.
			Press(SELECT);
			Talks();
			Press(SELECT);
			Press(UP);
			Press(SELECT);
			Talks();
			Assert.Equal(members - 2, U.memberPDataist_.Size());
			Assert.Equal(PlayerData.POSITIONID_GK, ((PlayerData)U.memberPDataist_.ElementAt(0)).role_);
			// Eleven left: no one more can go.
			while (U.memberPDataist_.Size() > 11)
			{
				U.memberPDataist_.RemoveElementAt(11);
			}
			Press(SELECT);
			Assert.Contains("解雇できません", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_HUMANR_PLAYER, TypeOf(Top));
			Assert.Equal(11, U.memberPDataist_.Size());
		}

		[Fact]
		public void ManualPagesTurnAndClose()
		{
			NewGame(2);
			Menu(5);
			Press(DOWN, 2);
			Press(SELECT);
			SubForm manual = (SubForm)Top;
			Assert.Equal(SubForm.TYPE_MANUAL, manual.type_);
			Press(DOWN);
			Assert.Equal(1, manual.page_);
			// The last page is the about page, so the second text needs a page before it.
			Assert.True(manual.page_ < Ap.manualTexts_.Length - 1);
			Press(UP);
			Assert.Equal(0, manual.page_);
			Press(SELECT);
			Assert.Same(Ap.frmGame_, Top);
		}

		[Fact]
		public void RankingAnswersThatItIsForTheFullVersion()
		{
			NewGame(2);
			Menu(5);
			Press(DOWN, 3);
			Press(SELECT);
			Assert.Contains("正式版", Text());
			Talks();
			Assert.Equal(SubForm.TYPE_SYSTEM_MENU, TypeOf(Top));
			for (int i = 0; Fm.GetForm(i) != null; i++)
			{
				Assert.IsNotType<RankForm>(Fm.GetForm(i));
			}
		}

		[Fact]
		public void ClearPointKeepsABeatenHighScore()
		{
			NewGame(3);
			Ap.sysSave_.lngs[0] = 0;
			int wins = U.matchResult_[0];
			U.matchResult_[0] = 5;
			Ap.Push(new SubForm(SubForm.TYPE_CLEARPOINT));
			PassWhile(SubForm.TYPE_CLEARPOINT);
			Assert.Equal(U.clearPoint_, Ap.GetHighScore());
			Assert.True(U.clearPoint_ >= 1500);
			Assert.Same(Ap.frmGame_, Top);
			U.matchResult_[0] = wins;
		}

		[Fact]
		public void SiteLinkGoesToTheHostBrowser()
		{
			string dir = Path.Combine(SaveDir, "bin");
			Directory.CreateDirectory(dir);
			string url = Path.Combine(dir, "url");
			File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + url + "\n");
			Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
			try
			{
				NewGame(0);
				Press(SOFT2);
				Press(SOFT1);
				for (int i = 0; i < 100 && !File.Exists(url); i++)
				{
					System.Threading.Thread.Sleep(20);
				}
				System.Threading.Thread.Sleep(50);
				Assert.Equal(GameDefines.URL_SITE, File.ReadAllText(url).Trim());
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		[Fact]
		public void DebugScreenOpensFromTheMatchWithDebugOn()
		{
			NewGame(0);
			Fm.ChangeCurrentForm(Ap.frmSoccer_, false);
			Frame();
			Press(1);
			Assert.Same(Ap.frmSoccer_, Top);
			Config.DEBUG_CMD = true;
			try
			{
				Press(1);
				DebugForm debug = Assert.IsType<DebugForm>(Top);
				Press(SOFT1);
				Assert.Equal(1, debug.mode);
				Press(RIGHT);
				Assert.Equal(1, debug.state_);
				Press(SOFT2);
				Assert.Same(Ap.frmSoccer_, Top);
			}
			finally
			{
				Config.DEBUG_CMD = false;
			}
		}
	}
}
