using System.Linq;
using data;
using form;
using game;
using main;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>The data tables as BootForm.Load reads them from the shipped files, and their parsing rules.</summary>
	public class DataTests
	{
		// Every event id the code runs or checks by number (ExecEvent, CheckAlreadyEvent, GameDefines.EI_*,
		// MessageData, 70 + formation type, 73 + player category).
		static readonly int[] EVENT_IDS = new[] { 1, 2, 10, 11, 12, 13, 14, 18, 19, 110, 112, 113, 114, 116, 117, 118, 119,
			120, 121, 122, 123, 124, 126, 127, 128, 132, 134, 135, 136, 137, 139, 140, 141, 143, 144, 145, 146, 147, 149, 150,
			151, 152, 154, 155, 158, 159, 160, 161, 162, 163, 164, 165, 167, 168, 169, 170, 171, 173, 174, 175, 176, 178, 179,
			180, 181, 182, 183, 189, 190 }.Concat(Enumerable.Range(70, 27)).ToArray();

		[Fact]
		public void BootLoadsEveryTableWithTheRowsTheCodeNeeds()
		{
			Title();
			Assert.Same(Ap.frmTitle_, Top);
			Assert.True(Ap.pData_.Length > 112);
			Assert.All(Ap.pData_, p => Assert.Same(p, Ap.pData_[p.id_]));
			Assert.True(Ap.pData_.Count(p => p.id_ > 0 && (p.flag_ & 1) != 0) >= 11);
			Assert.All(Ap.tData_, t => Assert.Same(t, Ap.tData_[t.id_]));
			Assert.All(Ap.formationData_, f => Assert.Equal(11, f.formation_.Length));
			Assert.All(Ap.leagueData_, l => Assert.True(l.matchEnemy_.Length % 2 == 0 && l.matchEnemy_.Contains(0)));
			Assert.True(Ap.stadiumData_.Length >= 3 && Ap.svisorData_.Length > 0 && Ap.trainingData_.Length > 0);
			Assert.All(Ap.tradeData_, t => Assert.Equal(PlayerData.CPU_OFF + t.id_, t.playerDataId_));
			Assert.All(EVENT_IDS, id => Assert.NotNull(Ap.eventData_[id]));
			// The talk, news and message ids in the scripts are entries of their tables.
			foreach (EventData e in Ap.eventData_.Where(e => e != null && e.execsScript_ != null))
			{
				foreach (int[] c in e.execsScript_)
				{
					Assert.True(c[0] != 2 || c[1] < AppData.talks_.Length);
					Assert.True(c[0] != 3 || c[1] < Ap.newsTexts_.Length);
					Assert.True(c[0] != 4 || c[1] < Ap.eventMsgs_.Length);
				}
			}
			// A '|' entry that ends in a newline would show a blank last line.
			string[] texts = AppData.talks_.Concat(Ap.manualTexts_).Concat(Ap.eventMsgs_).Concat(Ap.newsTexts_).ToArray();
			Assert.DoesNotContain(texts, s => s.EndsWith("\n"));
			Assert.Equal(UserData.GetInstance().TALK_SCHARA_NAME.Length, UserData.GetInstance().TALK_SCHARA_IMGINDEX.Length);
		}

		[Fact]
		public void ScriptCellsRunAsExecuteScriptReadsThem()
		{
			NewGame(2);
			Assert.Null(EventData.ReadScript("-"));
			// "$n" is argi[n]; a quoted text is a string-table index that a talk fills in with args.
			int[][] script = EventData.ReadScript("7,$1;2,8,\"A\",\"<0>\"");
			Ap.save_.ints[8] = 0;
			SubForm talk = Ap.ExecuteScript(script, true, "12", new[] { 0, 4 }, 0);
			Assert.Equal(4, Ap.save_.ints[8]);
			Assert.Same(talk, Top);
			Assert.Equal("Aの所属選手は12人です。", talk.textAry_[0]);
		}

		[Fact]
		public void AmpersandCellsFillTheArrays()
		{
			Title();
			FormationData f = new FormationData("5\tn\te\t4&8&1&7&3&7\t0");
			Assert.Equal(new[] { new[] { 4, 8 }, new[] { 1, 7 }, new[] { 3, 7 } }, f.formation_);
			LeagueData l = new LeagueData("3\tn\ts\t0\t1\t20\t30\t300\t0&4&2&5\t-\t-\t2,26\te\t0");
			Assert.Equal(new[] { 0, 4, 2, 5 }, l.matchEnemy_);
			Assert.Equal(l.matchEnemy_, l.matchEnemyNext_);
			TeamData t = new TeamData("7\tn\ts\t1\t1\t10\t0\t0\t150\t90\t90\t90\t11&12&13\t0");
			Assert.Equal(new[] { 11, 12, 13 }, t.memberFaceId_);
			Assert.Equal(3, t.goalScore_.Length);
		}

		[Fact]
		public void FlagsGiveTheStartStatesAndTheSpecialRows()
		{
			Title();
			QuestMatchData open = new QuestMatchData("4\tn\t0\t1\t0\t1\t10\t20\t100\t1\t-\t-\te\t1");
			QuestMatchData shut = new QuestMatchData("5\tn\t0\t1\t0\t1\t10\t20\t100\t1\t-\t-\te\t0");
			Assert.True(open.state_ == 1 && !open.IsNew() && shut.state_ == 0);
			shut.ChangeState(1);
			Assert.True(shut.IsNew());
			// Load2 finds the stadium, the training areas, the goods shop and the new-game builds by flag.
			Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { TenantData.TENANT_ID_STADIUM, TenantData.TENANT_ID_TRAININGAREA,
				TenantData.TENANT_ID_TRAININGAREA_SPRED, TenantData.TENANT_ID_GOODS });
			Assert.Equal(new[] { 3, -1 }, TenantData.INIT_TENANTID.Take(2));
			Assert.Equal(9, FanBonusData.FB_LEAGUE_AMA);
		}

		[Fact]
		public void AdjustDataListPutsEachEventAtItsId()
		{
			Title();
			EventData[] r = (EventData[])Ap.AdjustDataList(new BaseData[] { new EventData("3\ta\t2,1"), new EventData("1\tb\t-") }, 1);
			Assert.Equal(4, r.Length);
			Assert.True(r[3].id_ == 3 && r[1].id_ == 1 && r[0] == null && r[2] == null);
			Assert.All(Ap.eventData_.Where(e => e != null), e => Assert.Same(e, Ap.eventData_[e.id_]));
		}
	}
}
