using System;
using form;
using surface;

namespace main
{
	/// <summary>The start: the boot form as the current form, then the frame loop of the window.</summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			AppData.GetInstance();
			FormManager fm = FormManager.GetInstance();
			GameView view = GameView.GetInstance();
			BootForm boot = new BootForm();
			// The boot form starts with the first frame, so that its loading screen shows.
			Func<bool> update = () => {
				if (boot != null)
				{
					fm.ChangeCurrentForm(boot, false);
					boot = null;
				}
				return fm.Update();
			};
			engine.GameWindow.Run(view.GetGameWidth(), view.GetGameHeight(), update, fm.Draw,
				() => fm.GetTopForm() == null ? new string[2] : new string[] { fm.GetTopForm().GetLeftSoftLabel(), fm.GetTopForm().GetRightSoftLabel() });
			// The boot worker and other background threads must not keep the process alive.
			Environment.Exit(0);
		}
	}
}
