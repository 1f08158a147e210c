/*
 * Fills the screen black and prints the exception text in white, one trimmed line every 14 px from
 * the top left, until the active key pops the form.
 */
using bririlin.unity.ui;

namespace form
{
	/// <summary>Shows the exception caught at boot (BootForm pushes it while '#' is held).</summary>
	public class SpForm : MyFormBase
	{
		readonly string[] lines_;

		public SpForm(System.Exception e) : base(6)
		{
			// A null exception gives a single empty line.
			lines_ = (e == null ? "" : e.ToString()).Split('\n');
		}

		public override bool Update()
		{
			if (canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
			{
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			for (int i = 0; i < lines_.Length; i++)
			{
				g.DrawString(lines_[i].Trim(), 2, 2 + i * 14);
			}
		}
	}
}
