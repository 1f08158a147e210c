/*
 * Drives the game shell through simulated key presses from the Play helpers (Press, Frame, Until,
 * Title, NewGame) and checks the top form, the save records and the system save after each step.
 * All tests share the global state in Ap and Fm, so tests that change stored data put it back
 * afterwards: they rename the file back, reset the countdown, options and club names. The private
 * helpers wrap common key sequences for booting, choosing a system menu row and picking a title
 * slot.
 */
using System;
using System.IO;
using System.Reflection;
using bririlin.unity.io;
using form;
using main;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>The shell: boot, registration, title, new game, save, continue, delete, options, back to title, quit.</summary>
	public class ShellTests
	{
		static string Text(SubForm f)
		{
			// Reads SubForm's private text_ field by reflection so a dialog's message can be
			// compared. If the field were renamed, GetField would return null and the call would
			// throw.
			return (string)typeof(SubForm).GetField("text_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		static void Boot()
		{
			Fm.ChangeCurrentForm(new BootForm(), false);
			// Runs frames until the boot form is gone. What is left on top is the title on
			// success, an error dialog on failure, or null once the program has ended.
			Until(() => !(Top is BootForm));
		}

		/// <summary>Opens the main menu on the club map, then row of the system menu.</summary>
		static void SystemMenu(int row)
		{
			Press(SOFT2);
			Press(DOWN, 5);
			Press(SELECT);
			// After the system entry is chosen, row DOWN presses pick the entry, so row 0 is the
			// first one.
			Press(DOWN, row);
			Press(SELECT);
		}

		static void TitleSlot(int slot)
		{
			Title();
			// Counts the forward presses from the current selection, wrapping around. Adding
			// SLOT_NUM keeps the value non-negative. For example, with 4 slots, selection 3 and
			// target 1, this gives (1-3+4)%4 = 2 presses.
			Press(DOWN, (slot - Ap.frmTitle_.selectSave_ + TitleForm.SLOT_NUM) % TitleForm.SLOT_NUM);
			Press(SELECT);
		}

		[Fact]
		public void BootCountsDownToRegistrationAndShowsTheTitle()
		{
			Title();
			int due = Ap.sysSave_.ints[5];
			Boot();
			Assert.Same(Ap.frmTitle_, Top);
			// Loading into a fresh SaveData makes the checks read what boot stored, not what is in
			// memory.
			Ap.sysSave_ = new SaveData();
			Assert.True(Ap.LoadSystem());
			Assert.Equal(due - 1, Ap.sysSave_.ints[5]);
			Assert.Equal(AppData.APPLI_VERSION, Ap.sysSave_.ints[0]);
		}

		[Fact]
		public void FailedLoadShowsTheBootErrorDialogAndEnds()
		{
			Title();
			string map = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store1", "2");
			// Moving record file store1/2 aside makes loading fail. The finally block moves it
			// back even if an assertion fails.
			File.Move(map, map + ".off");
			try
			{
				Boot();
				Assert.Equal("読み込みに失敗しました。", Text((SubForm)Top));
				Press(SELECT);
				Assert.Null(Top);
				// Frame returns false once no form is left.
				Assert.False(Frame());
			}
			finally
			{
				File.Move(map + ".off", map);
			}
			Boot();
			Assert.Same(Ap.frmTitle_, Top);
		}

		[Fact]
		public void RegistrationWhenDueFailsIntoTheBootError()
		{
			Title();
			object tables = Ap.pData_;
			GameServer.Start();
			// With the countdown at 1, this boot reaches its registration step.
			Ap.sysSave_.ints[5] = 1;
			Ap.SaveSystem();
			try
			{
				Boot();
				Assert.StartsWith("通信に失敗しました。(", Text((SubForm)Top));
				Press(SELECT);
				Assert.Null(Top);
				// The countdown stays due and the data is not loaded: the next boot registers again.
				Assert.Equal(0, Ap.sysSave_.ints[5]);
				Assert.Same(tables, Ap.pData_);
			}
			finally
			{
				// Sets the countdown back to a value that is not due, so later boots skip
				// registration.
				Ap.sysSave_.ints[5] = 30;
				Ap.SaveSystem();
			}
		}

		[Fact]
		public void NewGameTakesTheClubNameShortNameAndUniform()
		{
			Title();
			Ap.DeleteGame(0);
			TitleSlot(0);
			string name = Ap.tData_[0].name_, name2 = Ap.tData_[0].name2_;
			int uniform = Ap.udat_.selectUniform_;
			// A banned word is refused with a message and the name stays.
			panel.MainPanel.TestAnswer = "fuck";
			Press(SELECT);
			Assert.Equal("不可使用禁用词，请重试", Text((SubForm)Top));
			Assert.Equal(name, Ap.tData_[0].name_);
			Press(SELECT);
			// The short name is cut from the name, then typed.
			panel.MainPanel.TestAnswer = "テストクラブ";
			Press(SELECT);
			Assert.Equal("テス", Ap.tData_[0].name2_);
			Press(DOWN);
			panel.MainPanel.TestAnswer = "テスト";
			Press(SELECT);
			panel.MainPanel.TestAnswer = null;
			// Each RIGHT steps the uniform modulo 8, so uniform 6 pressed 3 times becomes 1.
			Press(RIGHT, 3);
			Press(DOWN);
			Press(SELECT);
			Assert.Same(Ap.frmGame_, Top);
			Assert.Equal("テストクラブ", Ap.save_.strs[0]);
			Assert.Equal("テスト", Ap.tData_[0].name2_);
			Assert.Equal((uniform + 3) % 8, Ap.tData_[0].uniform_);
			Ap.tData_[0].name_ = name;
			Ap.tData_[0].name2_ = name2;
		}

		[Fact]
		public void SaveThenContinueRestoresTheClub()
		{
			NewGame(1);
			for (int i = 0; i < 40; i++)
			{
				Frame();
			}
			SystemMenu(0);
			Until(() => Text((SubForm)Top) == "ゲームセーブ完了", 10);
			Press(SELECT);
			Assert.Same(Ap.frmGame_, Top);
			byte[] saved = RecordStore.ReadRecord(0, 3);
			long money = Ap.save_.lngs[0];
			Ap.save_.lngs[0] = 0;
			// Changing money and ticket price after saving shows that continuing reloads them from
			// record 3.
			Ap.udat_.ticketPrice_++;
			TitleSlot(1);
			Assert.Equal(SubForm.TYPE_SAVE_MENU, ((SubForm)Top).type_);
			Press(SELECT);
			Assert.Same(Ap.frmGame_, Top);
			Assert.Equal(money, Ap.save_.lngs[0]);
			// Saving the loaded game writes the same record: every part reads back what it wrote.
			Ap.SaveGame();
			Assert.Equal(saved, RecordStore.ReadRecord(0, 3));
		}

		[Fact]
		public void DeleteAsksFirstThenEmptiesTheSlot()
		{
			NewGame(3);
			Ap.SaveGame();
			TitleSlot(3);
			Press(DOWN, 2);
			Press(SELECT);
			// "No" is the default answer and keeps the save.
			Press(SELECT);
			Assert.NotNull(Ap.PeekGame(3));
			Assert.Equal(SubForm.TYPE_SAVE_MENU, ((SubForm)Top).type_);
			Press(SELECT);
			Press(UP);
			Press(SELECT);
			// One more frame is needed before the title is back on top.
			Frame();
			Assert.Same(Ap.frmTitle_, Top);
			Assert.Null(Ap.PeekGame(3));
		}

		[Fact]
		public void OptionsAreKeptInTheSystemSave()
		{
			NewGame(0);
			SystemMenu(1);
			int bgm = Ap.sysSave_.ints[3], se = Ap.sysSave_.ints[4];
			// Speed cannot be changed until it is unlocked.
			Press(RIGHT);
			Press(DOWN);
			Assert.Equal(0, Ap.save_.ints[13]);
			Press(RIGHT);
			Press(DOWN);
			Press(RIGHT);
			Press(UP);
			Press(RIGHT);
			Press(DOWN);
			Press(RIGHT);
			Press(DOWN);
			Assert.Equal(0, Ap.save_.ints[12]);
			Press(SOFT2);
			Assert.Same(Ap.frmGame_, Top);
			Ap.sysSave_ = new SaveData();
			Assert.True(Ap.LoadSystem());
			Assert.Equal(bgm + 1, Ap.sysSave_.ints[3]);
			Assert.Equal(se - 1, Ap.sysSave_.ints[4]);
			Assert.NotEqual(-1, Ap.sysSave_.ints[6]);
			Ap.sysSave_.ints[3] = bgm;
			Ap.sysSave_.ints[4] = se;
			Ap.sysSave_.ints[6] = -1;
			Ap.SaveSystem();
		}

		[Fact]
		public void BackToTitleThenQuitEndsTheProgram()
		{
			NewGame(0);
			SystemMenu(4);
			Assert.Same(Ap.frmTitle_, Top);
			// Going back to the title leaves the title as the bottom form.
			Assert.Same(Top, Fm.GetForm(0));
			NewGame(0);
			SystemMenu(5);
			// "No" keeps the game running.
			Press(SELECT);
			Assert.NotNull(Top);
			Press(SELECT);
			Press(UP);
			Press(SELECT);
			Assert.Null(Top);
			Assert.False(Frame());
		}

		[Fact]
		public void FormStackPopsTheCallingFormAndEndsWhenEmpty()
		{
			Title();
			SubForm a = SubForm.MakeDialog("a"), b = SubForm.MakeDialog("b");
			Ap.frmTitle_.Push(a);
			a.Push(b);
			Assert.Same(b, Top);
			// Popping a, which is not on top, takes it out from under b, so b moves down to index
			// 1.
			a.Pop();
			Assert.Same(b, Top);
			Assert.Same(b, Fm.GetForm(1));
			Press(SELECT);
			Assert.Same(Ap.frmTitle_, Top);
			Assert.Equal(0, b.result_);
			Ap.frmTitle_.Push(a);
			Fm.ChangeCurrentForm(Ap.frmGame_, false);
			// Changing the current form drops the forms stacked above it.
			Assert.Null(Fm.GetForm(1));
			Fm.RemoveAllForms();
			Assert.False(Frame());
		}
	}
}
