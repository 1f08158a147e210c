/*
 * Plays the club map with the same key presses, touches and frames a player gives, through the
 * shared Play helpers, and checks the results in the UserData singleton, the Ap tables and the
 * save arrays. The helpers build on each other: Menu opens a main-menu row and item and closes
 * talks with Talks, while Cursor and PickLot move the map cursor onto a screen point or a lot and
 * select it. Type reads which SubForm is on top, so each step can assert where the navigation
 * landed. Trainee and Alone pick a trainee with no other trainee nearby, so a selection at its
 * position can hit only that one.
 */
using bririlin.unity.surface;
using data;
using form;
using game;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>The club map and its screens: time, camera, training, fan activities, facilities, club info.</summary>
	public class ClubTests
	{
		static UserData U { get { return UserData.GetInstance(); } }
		/// <summary>
		/// Gives -1 when the top form is not a SubForm, for example the club map itself.
		/// </summary>
		static int Type { get { SubForm s = Top as SubForm; return s == null ? -1 : s.type_; } }

		/// <summary>Closes the talks on top.</summary>
		static void Talks()
		{
			// Capped at ten presses, so a chain of talks that does not close cannot loop forever.
			for (int i = 0; i < 10 && Type == SubForm.TYPE_TALK; i++) Press(SELECT);
		}

		/// <summary>Main menu row (0 game, 1 training, 2 manage, 3 team, 4 info), then its item.</summary>
		static void Menu(int row, int item = -1)
		{
			Press(SOFT2);
			Press(DOWN, row);
			Press(SELECT);
			Talks();
			if (row == 2 && Top == Ap.frmGame_)
			{
				// The first visit runs the club-management event, which opens the menu's items.
				Press(SOFT2);
				Press(DOWN, row);
				Press(SELECT);
			}
			// With item left at -1, the row's submenu stays open for the caller.
			if (item >= 0)
			{
				Press(DOWN, item);
				Press(SELECT);
				Talks();
			}
		}

		/// <summary>Moves the map cursor onto a screen position with a key, as the player does.</summary>
		static void Cursor(int sx, int sy)
		{
			// The cursor starts three to the right of the target with the camera on it, and one
			// frame with LEFT held lets the game's own key handling move it.
			Camera.cursor_pos.Set(sx + 3, sy, 0);
			Camera.pos.Set(Camera.cursor_pos);
			Frame(LEFT);
		}

		static void PickLot(int lot)
		{
			int[] sp = new int[2];
			// GetTenantScreenPos fills sp with the lot's screen x and y.
			MapMain.GetTenantScreenPos(U.tenants_[lot], sp);
			Cursor(sp[0], sp[1]);
			Press(SELECT);
		}

		static int[] Chips(Tenant t)
		{
			int[][] m = Ap.mapMain_.mapchip_;
			int x = t.address_[0], y = t.address_[1];
			// These are the lot's four chips: its address cell, the cell above, the cell to the
			// right and the cell above that. The address is [x, y], while mapchip_ is indexed
			// [y][x].
			return new int[] { m[y][x], m[y - 1][x], m[y][x + 1], m[y - 1][x + 1] };
		}

		[Fact]
		public void AMonthOnTheMapPaysFacilitiesUpkeepAndTheCoach()
		{
			NewGame(3);
			TenantData goods = Ap.tenantData_[U.tenants_[0].tenantDataId_];
			SupervisorData coach = Ap.svisorData_[U.selectSupervisorId_];
			long sum = 0;
			int income = U.records_[0][1][0];
			// Waits up to 1200 frames until save_.ints[2] becomes 1, which the test treats as the
			// end of the first month.
			Until(() => Ap.save_.ints[2] == 1, 1200);
			Assert.Equal(0, Ap.save_.ints[3]);
			Assert.True(U.records_[0][1][0] > income, "no facility takings in the first month");
			Assert.Equal(goods.paramKeepCost_, U.records_[1][1][1]);
			Assert.Equal(coach.GetSallay(), U.records_[1][3][1]);
			Assert.Equal(1, coach.workMonth_);
			// records_ is [month][row][0 income, 1 spending]. The balance must be the starting
			// 1000 plus the net of rows 0 to 4 over both months. For example, a net of 50 - 30
			// gives 1020.
			for (int m = 0; m < 2; m++) for (int r = 0; r < 5; r++) sum += U.records_[m][r][0] - U.records_[m][r][1];
			Assert.Equal(1000 + sum, Ap.save_.lngs[0]);
		}

		[Fact]
		public void CustomersPayAtAFacility()
		{
			NewGame(3);
			TenantData goods = Ap.tenantData_[U.tenants_[0].tenantDataId_];
			int[] rp = (int[])U.researchPoint_.Clone();
			int income = U.records_[0][1][0];
			// First waits for a customer to be using the facility, then for the money to rise
			// above 1000.
			Until(() => U.tenants_[0].useTPlayers_.Size() > 0, 600);
			Until(() => Ap.save_.lngs[0] > 1000, 600);
			// Users who leave in the same frame pay together.
			long n = (Ap.save_.lngs[0] - 1000) / goods.paramUsePrice_;
			// This holds only if the rise is a whole number of payments. For example, a price of
			// 30 and a balance of 1090 give n = 3.
			Assert.Equal(1000 + n * goods.paramUsePrice_, Ap.save_.lngs[0]);
			Assert.Equal(n * goods.paramUsePrice_, U.records_[0][1][0] - income);
			// Each payment also adds the facility's research points for each type.
			for (int i = 0; i < rp.Length; i++) Assert.Equal(rp[i] + n * goods.paramResearch_[i], U.researchPoint_[i]);
		}

		[Fact]
		public void TheCameraScrollsZoomsAndPicksTheCoachAndTrainees()
		{
			NewGame(3);
			Until(() => U.tAreas_.Length > 0, 400);
			float x = Camera.pos.x_;
			Frame(RIGHT);
			Assert.True(Camera.pos.x_ > x);
			// A drag event with dx -30 moves the camera toward +x, the same way the RIGHT key
			// does.
			TouchEvent e = new TouchEvent { type = 1, dx = -30 };
			e.component.id = 17;
			x = Camera.pos.x_;
			Ap.frmGame_.OnTouchEvent(e);
			Frame();
			Assert.True(Camera.pos.x_ > x);
			// A pinch (the window's wheel) over the map zooms; past either end it stops at the limit.
			Touch("Pinch", 120, 130, 1000);
			Assert.Equal(200, Ap.frmGame_.scale_);
			Touch("Pinch", 120, 130, -2000);
			Assert.Equal(60, Ap.frmGame_.scale_);

			TPlayer coach = U.tp_svisor_;
			// Waits until the coach stands apart, so the selection below can only hit the coach.
			// The +14 on y aims below the stored screen position.
			Until(() => Alone(coach), 600);
			Cursor(coach.screen_pos_[0], coach.screen_pos_[1] + 14);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_SUPERVISOR_DATA, Type);
			// SOFT2 closes the coach screen before a trainee is picked.
			Press(SOFT2);
			TPlayer tp = null;
			Until(() => (tp = Trainee()) != null, 600);
			Cursor(tp.screen_pos_[0], tp.screen_pos_[1] + 14);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_MEMBERINFO_MINI, Type);
			Assert.Same(Ap.pData_[tp.pData_id_], ((SubForm)Top).playerData_);
		}

		/// <summary>A trainee on a pitch with no other one close by, or null.</summary>
		static TPlayer Trainee()
		{
			foreach (TArea[] areas in U.tAreas_)
				foreach (TArea a in areas)
					foreach (TGroupArea g in a.tGroupAreas_)
						for (int i = 0; i < g.tPlayerList_.Size(); i++)
						{
							TPlayer tp = (TPlayer)g.tPlayerList_.ElementAt(i);
							// A player with bit 0 of flag_ set is skipped, both here and in Alone.
							if ((tp.flag_ & 1) == 0 && Alone(tp)) return tp;
						}
			return null;
		}

		/// <summary>No other trainee on the pitches stands near who on the screen.</summary>
		static bool Alone(TPlayer who)
		{
			foreach (TArea[] areas in U.tAreas_)
				foreach (TArea a in areas)
					foreach (TGroupArea g in a.tGroupAreas_)
						for (int i = 0; i < g.tPlayerList_.Size(); i++)
						{
							TPlayer tp = (TPlayer)g.tPlayerList_.ElementAt(i);
							// Another trainee counts as near when it is within 20 on screen x and
							// within 40 on screen y.
							if (tp != who && (tp.flag_ & 1) == 0 && System.Math.Abs(tp.screen_pos_[0] - who.screen_pos_[0]) < 20
								&& System.Math.Abs(tp.screen_pos_[1] - who.screen_pos_[1]) < 40) return false;
						}
			return true;
		}

		[Fact]
		public void TraineesOnThePitchesGainExperience()
		{
			NewGame(3);
			Until(() => U.tAreas_.Length > 0, 400);
			int before = 0;
			// Sums exp_ over all members; the wait below passes once that sum grows.
			for (int i = 0; i < U.memberPDataist_.Size(); i++) before += ((PlayerData)U.memberPDataist_.ElementAt(i)).exp_;
			Until(() =>
			{
				int now = 0;
				for (int i = 0; i < U.memberPDataist_.Size(); i++) now += ((PlayerData)U.memberPDataist_.ElementAt(i)).exp_;
				return now > before;
			}, 1000);
		}

		[Fact]
		public void AnEasyTeamTrainingPolicySendsMostTraineesToRest()
		{
			NewGame(3);
			Until(() => U.tAreas_.Length > 0, 400);
			Menu(4, 1);
			Assert.Equal(SubForm.TYPE_SUPERVISOR_DATA, Type);
			// LEFT then SELECT on the coach screen changes the policy to 2.
			Press(LEFT);
			Press(SELECT);
			Assert.Equal(2, U.selectTrainingPolicy_);
			int drilling = 0;
			foreach (TArea a in U.tAreas_[0])
				if (a.tMode_ < 4)
					foreach (TGroupArea g in a.tGroupAreas_) drilling += g.tPlayerList_.Size();
			// Areas with tMode_ below 4 count as drilling. At most 20 percent of the members may
			// be there, using integer division: 18 members allow 3.
			Assert.InRange(drilling, 0, U.memberPDataist_.Size() * 20 / 100);
		}

		[Fact]
		public void PersonalTrainingRaisesTheTraineesAndWantsResearchPoints()
		{
			NewGame(3);
			Menu(1);
			Assert.Equal(SubForm.TYPE_FAN_TRAINING_TOP, Type);
			TrainingData tr = Ap.trainingData_[TrainingData.TRA_SELECT_TRA];
			PlayerData pd = Ap.pData_[TrainingData.TRA_PLAYER[0]];
			int[] phys = (int[])pd.paramPhysical_.Clone();
			// Set to exactly one training's cost, so the first training spends the points down to
			// zero and the second SELECT is refused.
			U.researchPoint_[tr.costType_] = tr.cost_;
			Press(DOWN, 2);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_FAN_TRAINING_EF3, Type);
			Assert.Equal(0, U.researchPoint_[tr.costType_]);
			// Presses through the training screens, at most 60 times.
			for (int i = 0; i < 60 && Type == SubForm.TYPE_FAN_TRAINING_EF3; i++) Press(SELECT);
			Assert.Equal(SubForm.TYPE_FAN_TRAINING_TOP, Type);
			int gain = 0;
			for (int i = 0; i < phys.Length; i++) gain += pd.paramPhysical_[i] - phys[i];
			Assert.True(gain > 0);
			// No research points left: the code's own message, and no training.
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TALK, Type);
		}

		[Fact]
		public void AFanActivityRunsOnTheMapRanksUpAndWantsResearchPoints()
		{
			NewGame(3);
			FanActData fa = Ap.fanActData_[0];
			// One step below the next rank.
			fa.rankPoint_ = 99;
			// With no points, the first try is refused with a talk but still marks the activity as
			// found.
			U.researchPoint_[fa.costType_] = 0;
			Menu(2, 1);
			Assert.Equal(SubForm.TYPE_FAN_FANACT, Type);
			Press(SELECT);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TALK, Type);
			Assert.Equal(FanActData.STATE_FOUND, fa.state_);
			Talks();
			U.researchPoint_[fa.costType_] = fa.cost_[0];
			int fans = U.fanParam_[0];
			Press(SELECT);
			// A tap on the drawn いざ実行 button, near its bottom edge.
			Touch("Pointer", 0, 80, 207);
			Touch("Pointer", 2, 80, 207);
			Assert.Equal(FanActData.STATE_ACTIVE, fa.state_);
			Assert.Equal(0, U.researchPoint_[fa.costType_]);
			Talks();
			// Waits for the activity's run time plus a 50-frame margin.
			Until(() => Type == SubForm.TYPE_FAN_FANACT_EF2, FanActData.FANACT_ACTIVE_TIME + 50);
			for (int i = 0; i < 10 && Type == SubForm.TYPE_FAN_FANACT_EF2; i++) Press(SELECT);
			// The rank-up script shows its event and adds fans.
			Assert.Equal(1, fa.rank_);
			Assert.Equal(SubForm.TYPE_EVENT, Type);
			Assert.True(U.fanParam_[0] > fans);
		}

		[Fact]
		public void TheTicketPriceIsSetFromItsFanActivity()
		{
			NewGame(3);
			Menu(2, 1);
			Press(RIGHT);
			Press(SELECT);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TICKET_PRICE, Type);
			Press(LEFT);
			// LEFT raises the price to 2000, but SOFT2 leaves without keeping it. The second round
			// confirms with SELECT and keeps 2000.
			Assert.Equal(2000, U.ticketPrice_);
			Press(SOFT2);
			Assert.Equal(1000, U.ticketPrice_);
			Press(SELECT);
			Press(SELECT);
			Press(LEFT);
			Press(SELECT);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TALK, Type);
			Assert.Equal(2000, U.ticketPrice_);
		}

		[Fact]
		public void AFacilityBuiltOnAnEmptyLotChangesTheMapChipsAndIsPulledDown()
		{
			NewGame(3);
			Tenant lot = U.tenants_[1];
			int[] empty = Chips(lot);
			// With no money the first build is refused with a talk; 1000 is then set for the build
			// that succeeds.
			Ap.save_.lngs[0] = 0;
			PickLot(1);
			Assert.Equal(SubForm.TYPE_TENANT_VAC, Type);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TALK, Type);
			Talks();
			Press(SOFT2);
			Ap.save_.lngs[0] = 1000;
			PickLot(1);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TENANT_VAC2, Type);
			Press(SELECT);
			TenantData td = Ap.tenantData_[lot.tenantDataId_];
			Assert.Same(Ap.frmGame_, Top);
			// Building costs buildCost_ and swaps in the facility's img_ chips. Pulling the
			// facility down with SOFT1 and SELECT sets tenantDataId_ to -1 and restores the empty
			// chips.
			Assert.Equal(1000 - td.buildCost_, Ap.save_.lngs[0]);
			Assert.Equal(td.img_, Chips(lot));
			PickLot(1);
			Assert.Equal(SubForm.TYPE_TENANT_INFO, Type);
			Press(SOFT1);
			Press(SELECT);
			Assert.Equal(-1, lot.tenantDataId_);
			Assert.Equal(empty, Chips(lot));
		}

		[Fact]
		public void AStrengthenedFacilityLevelsUp()
		{
			NewGame(3);
			Menu(2, 2);
			Assert.Equal(SubForm.TYPE_TENANT_STRENGTH, Type);
			TenantData goods = Ap.tenantData_[TenantData.TENANT_ID_GOODS];
			Press(DOWN, 3);
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TENANT_STRENGTH2, Type);
			long money = Ap.save_.lngs[0];
			Press(SELECT);
			// Paying takes paramStrengthCost_ and puts the shop in state_ 2. The level-up screen
			// is awaited for STRENGTH_TIME plus a 50-frame margin.
			Assert.Equal(money - goods.paramStrengthCost_, Ap.save_.lngs[0]);
			Assert.Equal(2, goods.state_);
			Until(() => Type == SubForm.TYPE_TENANT_LVUP, TenantData.STRENGTH_TIME + 50);
			for (int i = 0; i < 100 && Type == SubForm.TYPE_TENANT_LVUP; i++) Press(SELECT);
			Assert.Equal(2, goods.lv_);
		}

		[Fact]
		public void ClubInfoIncomeAndFanBonusHistoryOpen()
		{
			NewGame(3);
			Menu(4, 0);
			Assert.Equal(SubForm.TYPE_TEAM_INFO, Type);
			Press(SELECT);
			Menu(4, 3);
			Assert.Equal(SubForm.TYPE_INCOME, Type);
			Press(RIGHT);
			// RIGHT turns to the income screen's second page, page_ 1.
			Assert.Equal(1, ((SubForm)Top).page_);
			Press(SOFT2);
			Menu(4, 2);
			Assert.Equal(SubForm.TYPE_FANBONUS_HISTORY, Type);
			// A bonus not reached yet answers with its message.
			Press(SELECT);
			Assert.Equal(SubForm.TYPE_TALK, Type);
			Talks();
			Press(SOFT2);
			Assert.Same(Ap.frmGame_, Top);
		}

		[Fact]
		public void TheFirstLeagueBringsTheNews()
		{
			NewGame(3);
			// The first Menu(0) opens the competitions row, and the second Menu(0, 0) goes on to
			// its first item.
			Menu(0);
			Menu(0, 0);
			Press(SELECT);
			Press(SELECT);
			Talks();
			Assert.Equal(SubForm.TYPE_NEWS, Type);
			Press(SELECT);
		}
	}
}
