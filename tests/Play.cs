using System;
using System.IO;
using System.Reflection;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>
	/// Plays the program as Program.cs joins it, with no window: each frame latches the keys,
	/// presses the given ones, updates the form stack and draws every form into a 240x240 screen.
	/// Saves go to a fresh folder of this test run.
	/// </summary>
	public static class Play
	{
		public const int LEFT = 1 << 16, UP = 1 << 17, RIGHT = 1 << 18, DOWN = 1 << 19, SELECT = 1 << 20, SOFT1 = 1 << 21, SOFT2 = 1 << 22;
		public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		static readonly Graphics screen_;
		static bool booted_;

		static Play()
		{
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
			screen_ = new Graphics(new Image(240, 240));
		}

		public static AppData Ap { get { return AppData.GetInstance(); } }
		public static FormManager Fm { get { return FormManager.GetInstance(); } }
		public static FormBase Top { get { return Fm.GetTopForm(); } }

		/// <summary>One frame with keys held down; false once the form stack is empty.</summary>
		public static bool Frame(int keys = 0)
		{
			Canvas.GetInstance().BeginFrame();
			if (keys != 0)
			{
				Canvas.GetInstance().PressKey(keys);
			}
			bool alive = Fm.Update();
			Fm.Draw(screen_);
			return alive;
		}

		/// <summary>A pointer event as the window hands it to Canvas (Pointer: action, x, y; Pinch: x, y, step), then a frame.</summary>
		public static void Touch(string kind, params int[] args)
		{
			MethodInfo m = typeof(Canvas).GetMethod(kind, BindingFlags.NonPublic | BindingFlags.Instance);
			m.Invoke(Canvas.GetInstance(), Array.ConvertAll(args, a => (object)a));
			Frame();
		}

		/// <summary>Empty frames until done() holds; fails after max frames.</summary>
		public static void Until(Func<bool> done, int max = 3000)
		{
			for (int i = 0; !done(); i++)
			{
				Assert.True(i < max, "not reached in " + max + " frames; top form: " + Top);
				Frame();
			}
		}

		/// <summary>Presses a key for one frame, then lets a frame pass with no key.</summary>
		public static void Press(int key, int times = 1)
		{
			for (int i = 0; i < times; i++)
			{
				Frame(key);
				Frame();
			}
		}

		/// <summary>Boots once per test run (the boot form loads the shipped data), then shows the title.</summary>
		public static void Title()
		{
			if (!booted_)
			{
				AppData.GetInstance();
				Fm.ChangeCurrentForm(new BootForm(), false);
				Until(() => Top == Ap.frmTitle_);
				booted_ = true;
			}
			Fm.ChangeCurrentForm(Ap.frmTitle_, false);
			Frame();
		}

		/// <summary>From the title, a new game in an empty slot, to the club map.</summary>
		public static void NewGame(int slot = 0)
		{
			Title();
			if (Ap.PeekGame(slot) != null)
			{
				Ap.DeleteGame(slot);
				Title();
			}
			// The title's cursor stays on the slot picked last.
			Press(DOWN, (slot - Ap.frmTitle_.selectSave_ + TitleForm.SLOT_NUM) % TitleForm.SLOT_NUM);
			Press(SELECT);
			Assert.IsType<SubForm>(Top);
			Press(DOWN, 3);
			Press(SELECT);
			Until(() => Top == Ap.frmGame_);
		}
	}
}
