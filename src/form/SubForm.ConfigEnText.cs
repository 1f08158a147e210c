/*
 * Draws a six-row settings window with help text at the bottom, plus static helpers for switching
 * font size, drawing a centered bottom message with a highlight and cursor, and measuring string
 * width. DrawConfig_en reads each row's current value through GetTouchValue, draws the label and
 * the value or choices, and registers touch areas with GameView. The footer text then depends on
 * select_. SetFontSize saves the old size in the shared static fontSize and ResetFontSize restores
 * it, so the two calls must be paired in that order. Both do nothing unless En() is true.
 */
namespace form
{
	using java.lang;
	using java.util;
	using bririlin.unity.surface;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using main;
	using Language = bririlin.unity.util.Language;

	public partial class SubForm : MyFormBase
	{
		private void DrawConfig_en(Graphics g)
		{
			int[] win = DrawWindow(g, DEF_WSIZE_W7, DEF_WSIZE_W7, MyFormBase.LT("設定"), 4, 4, 39, 80, 4);
			// Labels start 10 pixels inside the origin values returned by DrawWindow. Values span
			// from valLeft (x0 + 65) to valRight (15 pixels in from win[5]).
			int x0 = win[7] + 10;
			int y0 = win[4] + 10;
			int rowH = 24;
			int valLeft = x0 + 65;
			int valRight = win[5] - 15;
			// Draws six rows, one per setting, each rowH (24) pixels apart; hlW is the highlight
			// width used in Japanese.
			for (int row = 0; row < 6; row++)
			{
				int hlW = 36;
				if (row == CONFIG_EN_BGM || row == CONFIG_EN_SE)
				{
					hlW = 54;
				}
				else if (row == CONFIG_EN_CURRENCY || row == CONFIG_EN_ORIENTATION)
				{
					hlW = 48;
				}
				if (this.select_ == row)
				{
					g.SetColor(159, 189, 255);
					if (MyFormBase.Jp())
					{
						g.FillRect(x0 - 1, y0 - 1, hlW + 2, 14f);
					}
					else
					{
						g.FillRect(x0 - 1, y0 - 1, 56f, 14f);
					}
				}
				int touchX = x0 + 30;
				// This touch area runs from x = -120 to touchX (x0 + 30), so it covers the label
				// column of the row.
				surface.GameView.AddTouch(g, 6, -120, y0 - 6, 120 + touchX, rowH, 131072 | row);
				g.SetColor(30, 30, 30);
				g.DrawString(SubForm.CONFIG_EN_NAMES[row], x0, y0);
				int cur = this.GetTouchValue(CONFIG_EN_VALUES[row], 0);
				// Reversed rows swap the stored value: 0 becomes 1 and 1 becomes 0. A value of -1
				// becomes 0.
				if (CONFIG_EN_VALUE_REVERSE[row])
				{
					cur = (cur + 1) % 2;
				}
				if (row == CONFIG_EN_BGM || row == CONFIG_EN_SE)
				{
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString((long)cur, valLeft - 12, y0, 4);
					// The volume rows get three touch areas: one left of the number, one from 20
					// pixels before valRight, and a drag strip between them from valLeft + 25 to
					// valRight - 25 that is tied to CONFIG_EN_VALUES[row].
					surface.GameView.AddTouch(g, 21, touchX, y0 - 6, valLeft + 20 - touchX, rowH, 131072 | row, TouchOption.Create().ExtendValues(65552));
					surface.GameView.AddTouch(g, 20, valRight - 20, y0 - 6, 240, rowH, 131072 | row, TouchOption.Create().ExtendValues(65554));
					surface.GameView.AddTouch(g, 19, valLeft + 25, y0 - 6, valRight - valLeft - 50, rowH, CONFIG_EN_VALUES[row], TouchOption.Drag(valLeft + 25, 0, valRight - valLeft - 50, 0, 6, 0).Flag(4).ExtendValues(131072 | row));
				}
				else
				{
					for (int i = 0; i < SubForm.CONFIG_EN_VALUE_NAMES[row].Length; i++)
					{
						// Splits the span from valLeft to valRight into two equal parts, and i picks the
						// cell, so these rows lay out two choices each.
						int[] evenlyDivisionArea = apdat_.GetEvenlyDivisionArea(valLeft, valRight, 2, i, 2);
						bool chosen = false;
						// The orientation row treats a stored -1 as the first choice and any other
						// stored value as the second.
						if (row == CONFIG_EN_ORIENTATION)
						{
							if (i == 0 && cur == -1)
							{
								chosen = true;
							}
							if (i == 1 && cur != -1)
							{
								chosen = true;
							}
						}
						else if (cur == i)
						{
							chosen = true;
						}
						if (chosen)
						{
							g.SetColor(159, 189, 255);
							// The highlight is 54 wide and centered on the cell. For a cell from
							// 100 to 180 the centre is 140, so the box covers 113 to 167.
							g.FillRect(evenlyDivisionArea[0] + (evenlyDivisionArea[1] - evenlyDivisionArea[0]) / 2 - 26 - 1, y0 - 1, 54f, 14f);
						}
						g.SetColor(30, 30, 30);
						// When sysSave_.ints[9] is 0, the first speed choice is drawn grey. The
						// check below then skips its touch area, so it cannot be picked.
						if (row == CONFIG_EN_SPEED && i == 0 && apdat_.sysSave_.ints[9] == 0)
						{
							g.SetColor(128, 128, 128);
						}
						g.DrawString(SubForm.CONFIG_EN_VALUE_NAMES[row][i], evenlyDivisionArea[0] + (evenlyDivisionArea[1] - evenlyDivisionArea[0]) / 2, y0, 2);
						if (!(row == CONFIG_EN_SPEED) || i != 0 || apdat_.sysSave_.ints[9] != 0)
						{
							int value;
							if (row == CONFIG_EN_ORIENTATION)
							{
								if (i == 0)
								{
									value = -1;
								}
								else
								{
									// Choosing the second orientation stores the app's current
									// orientation rather than a fixed number.
									value = app_.GetOrientation();
								}
							}
							else
							{
								value = i;
								if (CONFIG_EN_VALUE_REVERSE[row])
								{
									value = (value + 1) % 2;
								}
							}
							// The first cell's touch area reaches left to touchX and ends 2 pixels
							// past the cell. Later cells start 2 pixels before their cell and run
							// 240 wide, so the row has no gaps.
							if (i == 0)
							{
								surface.GameView.AddTouch(g, 6, touchX, y0 - 6, evenlyDivisionArea[1] + 2 - touchX, rowH, this.Tv(CONFIG_EN_VALUES[row], value), TouchOption.Create().ExtendValues(131072 | row));
							}
							else
							{
								surface.GameView.AddTouch(g, 6, evenlyDivisionArea[0] - 2, y0 - 6, 240, rowH, this.Tv(CONFIG_EN_VALUES[row], value), TouchOption.Create().ExtendValues(131072 | row));
							}
						}
					}
				}
				y0 += rowH;
			}
			// Each branch returns after drawing two lines; any other selected row shows no footer
			// text.
			y0 = GetBoxFooterY(win[6]);
			if (this.select_ == CONFIG_EN_QUALITY)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("速度優先にすると一部の演出や", win[7] + 15, y0, 17);
				g.DrawString("表示が削除されます", win[7] + 15, y0 + 18, 17);
				return;
			}
			if (this.select_ == CONFIG_EN_SPEED)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("ゲームの動作速度を変更します", win[7] + 15, y0, 17);
				g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
				g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", win[7] + 15, y0 + 18);
				return;
			}
			if (this.select_ == CONFIG_EN_BGM || this.select_ == CONFIG_EN_SE)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("ゲーム中のボリュームを", win[7] + 15, y0, 17);
				g.DrawString("設定します", win[7] + 15, y0 + 18, 17);
				return;
			}
			if (this.select_ == CONFIG_EN_CURRENCY)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("お金の表記を変更できます", win[7] + 15, y0, 17);
				g.DrawString("\\100 = $1というレートです", win[7] + 15, y0 + 18, 17);
				return;
			}
		}

		public static void SetFontSize(Graphics g, int size)
		{
			if (!SubForm.En())
			{
				return;
			}
			Font font = g.GetFont(null);
			// The saved size is shared by all callers. Calling this twice before ResetFontSize
			// overwrites it with the already-changed size.
			SubForm.fontSize = font.GetSize();
			font.SetSize(size, true);
			g.SetFont(font);
		}

		public static void ResetFontSize(Graphics g)
		{
			if (!SubForm.En())
			{
				return;
			}
			Font font = g.GetFont(null);
			font.SetSize(SubForm.fontSize, true);
			g.SetFont(font);
		}

		internal static bool En()
		{
			return Language.English();
		}

		public static void Draw_btmMsg(Graphics g, string str, int dy)
		{
			SubForm.Draw_btmMsg(g, str, dy, true, true);
		}

		/// <summary>
		/// The text is centered on x = 120, and the highlight box is 16 pixels wider than the text.
		/// With strW = 80 the box spans 72 to 168, and the cursor sprite sits at 68, dy + 9.
		/// </summary>
		public static void Draw_btmMsg(Graphics g, string str, int dy, bool flgSelect, bool flgCursor)
		{
			int strW = g.GetFont(null).StringWidth(str);
			AppData instance = AppData.GetInstance();
			if (flgSelect)
			{
				g.SetColor(SubForm.SC_WINDOW_SELECT);
				g.FillRect(120 - (strW + 16) / 2, dy, strW + 16, 16f);
			}
			g.SetColor(SubForm.SC_WINDOW_BLACK);
			g.DrawString(str, 120f, dy + 2, 2);
			if (flgCursor)
			{
				instance.resCom2_.seb[60].Draw(g, 120 - (strW + 16) / 2 - 4, dy + 9, instance.resCom2_.img, -1);
			}
		}

		public static void Draw_btmMsg(Graphics g, string str, int dx, int dy)
		{
			SubForm.Draw_btmMsg(g, str, dx, dy, true, true);
		}

		/// <summary>
		/// Same layout as the fixed-centre overload, but centered on dx.
		/// </summary>
		public static void Draw_btmMsg(Graphics g, string str, int dx, int dy, bool flgSelect, bool flgCursor)
		{
			int strW = g.GetFont(null).StringWidth(str);
			AppData instance = AppData.GetInstance();
			if (flgSelect)
			{
				g.SetColor(SubForm.SC_WINDOW_SELECT);
				g.FillRect(dx - (strW + 16) / 2, dy, strW + 16, 16f);
			}
			g.SetColor(SubForm.SC_WINDOW_BLACK);
			g.DrawString(str, dx, dy + 2, 2);
			if (flgCursor)
			{
				instance.resCom2_.seb[60].Draw(g, dx - (strW + 16) / 2 - 4, dy + 9, instance.resCom2_.img, -1);
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Each character counts as 1 if IsSimpleChara accepts it and 2 otherwise. For example,
		/// "ab" followed by one full-width character gives 4.
		/// </summary>
		public static int GetStringLength(string s)
		{
			int len = 0;
			for (int i = 0; i < StringEx.Length(s); i++)
			{
				if (SubForm.IsSimpleChara(StringEx.CharAt(s, i)))
				{
					len++;
				}
				else
				{
					len += 2;
				}
			}
			return len;
		}

		private static bool IsSimpleChara(char c)
		{
			// Simple characters are printable ASCII from space up to '~' and the halfwidth range
			// U+FF61 to U+FF9F.
			return (c < '\u007f' && c >= ' ') || (c > '\uff60' && c <= '\uff9f');
		}
	}
}
