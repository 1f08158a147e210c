using main;
using bririlin.unity.ui;

namespace form
{
	/// <summary>
	/// The high scores: this phone's best clear point and the two scores kept from the ranking
	/// server in the system save (lngs[0..1] and lngs[2..3], labels strs[0..1]).
	/// </summary>
	public class RankForm : MyFormBase
	{
		public RankForm() : base(3)
		{
		}

		public override bool Init()
		{
			base.Init();
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[2], null, null);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || apdat_.IsPushSoftLabel(2))
			{
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			SaveData s = apdat_.sysSave_;
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
			apdat_.DrawWindow(g, 220, 180, 0, "ハイスコア");
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString("ハイスコア", 30, 60);
			g.SetColor(SC_WINDOW_BLUE);
			g.DrawString(AppData.CommaSeparate(apdat_.GetHighScore()), 210, 60, 4);
			for (int i = 0; i < 2; i++)
			{
				int y = 100 + i * 44;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("ランキング<0>", i + 1), 30, y);
				g.SetColor(SC_WINDOW_GRAY);
				g.DrawString(s.strs[i], 210, y, 4);
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(AppData.CommaSeparate(s.lngs[i * 2]), 210, y + 18, 4);
			}
			surface.GameView.AddTouch(2);
			g.SetOrigin(0, 0);
		}
	}
}
