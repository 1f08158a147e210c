using bririlin.unity.io;
using data;
using form;
using game;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>Several games in one session: back to the title, then a new game or a saved one.</summary>
	public class SessionTests
	{
		static UserData U { get { return Ap.udat_; } }

		static void Talks()
		{
			for (int i = 0; i < 30 && Top is SubForm && (((SubForm)Top).type_ == SubForm.TYPE_TALK || ((SubForm)Top).type_ == SubForm.TYPE_EVENT); i++)
			{
				Press(SELECT);
			}
		}

		/// <summary>Plays on: the club-management event opens its menus, the team-edit cursor moves, a month passes.</summary>
		static void PlayAMonth()
		{
			Press(SOFT2);
			Press(DOWN, 2);
			Press(SELECT);
			Talks();
			Until(() => Top == Ap.frmGame_, 5);
			Assert.NotEqual(0, U.eventActFlg_);
			Press(SOFT2);
			Press(DOWN, 3);
			Press(SELECT);
			Talks();
			Press(RIGHT);
			Assert.NotEqual(0, U.et_cur[0]);
			Press(SOFT2);
			Until(() => Top == Ap.frmGame_, 5);
			Until(() => Ap.save_.ints[2] == 1, 1200);
		}

		/// <summary>The system menu's "to the title".</summary>
		static void BackToTitle()
		{
			Press(SOFT2);
			Press(DOWN, 5);
			Press(SELECT);
			Press(DOWN, 4);
			Press(SELECT);
			Assert.Same(Ap.frmTitle_, Top);
		}

		[Fact]
		public void ANewGameAfterBackToTitleStartsFresh()
		{
			NewGame(2);
			PlayAMonth();
			Assert.NotEmpty(U.tPlayers_);
			PlayerData p = (PlayerData)U.memberPDataist_.ElementAt(1);
			int popular = p.popularP_, war = Ap.tData_[0].warPotential_;
			Ap.tData_[0].AddTeamEva(50);
			p.exp_ += 100;
			p.AddPopular(-5);
			Ap.fanActData_[0].rank_ = 2;
			Ap.fanActData_[0].rankPoint_ = 50;
			TrainingData.TRA_PLAYER[0] = p.id_;
			// A won match as the match screen books it.
			U.matchResult_[0]++;
			U.AddTestPlayerParam(1, 1);
			U.AddTPlayBattleRecode(1, 2, 0);
			U.RecordAddCustomerNum(500);
			BackToTitle();
			NewGame(1);
			Assert.Equal(new[] { 10, 10, 10, 10 }, U.researchPoint_);
			Assert.Equal(0, U.eventActFlg_);
			Assert.Equal(new int[7], U.et_cur);
			Assert.Empty(U.tPlayers_);
			Assert.All(U.records_, m => Assert.All(m, r => Assert.Equal(new int[2], r)));
			Assert.Equal(new int[12], U.customer_month_);
			Assert.Equal(new int[3], U.matchResult_);
			Assert.Equal(0, U.tpplay_stock[0][1] + U.tpplay_battleRecode.Size() + U.record_customer.Size());
			Assert.Equal(0, Ap.fanActData_[0].rank_ + Ap.fanActData_[0].rankPoint_);
			Assert.Equal(-1, TrainingData.TRA_PLAYER[0]);
			Assert.Equal(0, p.exp_);
			Assert.Equal(p.initLv_, p.lv_);
			Assert.Equal(popular, p.popularP_);
			Assert.Equal(war, Ap.tData_[0].warPotential_);
		}

		[Fact]
		public void ContinuingASaveAfterAnotherGameGivesTheSavedStateOnly()
		{
			NewGame(1);
			Ap.SaveGame();
			byte[] saved = RecordStore.ReadRecord(0, 3);
			NewGame(2);
			PlayAMonth();
			BackToTitle();
			Press(UP);
			Press(SELECT);
			Press(SELECT);
			Assert.Same(Ap.frmGame_, Top);
			Assert.Equal(0, U.eventActFlg_);
			// What the save does not hold starts as in a fresh session.
			Assert.Equal(new int[7], U.et_cur);
			Ap.SaveGame();
			Assert.Equal(saved, RecordStore.ReadRecord(0, 3));
		}
	}
}
