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
			int[] array = DrawWindow(g, DEF_WSIZE_W7, DEF_WSIZE_W7, MyFormBase.LT("設定"), 4, 4, 39, 80, 4);
			int num = array[7] + 10;
			int num2 = array[4] + 10;
			int num3 = 24;
			int num4 = num + SubForm.TYPE_TENANT_INFO;
			int num5 = array[5] - 15;
			// Draws six rows, one per setting, each num3 (24) pixels apart; num7 is the highlight
			// width used in Japanese.
			for (int num6 = 0; num6 < 6; num6++)
			{
				int num7 = 36;
				if (num6 == CONFIG_EN_BGM || num6 == CONFIG_EN_SE)
				{
					num7 = 54;
				}
				else if (num6 == CONFIG_EN_CURRENCY || num6 == CONFIG_EN_ORIENTATION)
				{
					num7 = 48;
				}
				if (this.select_ == num6)
				{
					g.SetColor(159, 189, 255);
					if (MyFormBase.Jp())
					{
						g.FillRect((float)(num - 1), (float)(num2 - 1), (float)(num7 + 2), 14f);
					}
					else
					{
						g.FillRect((float)(num - 1), (float)(num2 - 1), 56f, 14f);
					}
				}
				int num8 = num + 30;
				// Row-wide touch area whose value carries the row index in its low bits, with
				// 131072 marking it as a settings row.
				surface.GameView.AddTouch(g, 6, -120, num2 - 6, 120 + num8, num3, 131072 | num6);
				g.SetColor(30, 30, 30);
				g.DrawString(SubForm.CONFIG_EN_NAMES[num6], (float)num, (float)num2);
				int num9 = this.GetTouchValue(CONFIG_EN_VALUES[num6], 0);
				if (CONFIG_EN_VALUE_REVERSE[num6])
				{
					// Reverse-flagged settings keep their two states swapped, so 0 and 1 flip here
					// to match the order of the display names; for example a stored 1 shows as
					// choice 0.
					num9 = (num9 + 1) % 2;
				}
				if (num6 == CONFIG_EN_BGM || num6 == CONFIG_EN_SE)
				{
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString((long)num9, (float)(num4 - 12), (float)num2, 4);
					surface.GameView.AddTouch(g, 21, num8, num2 - 6, num4 + 20 - num8, num3, 131072 | num6, TouchOption.Create().ExtendValues(65552));
					surface.GameView.AddTouch(g, 20, num5 - 20, num2 - 6, 240, num3, 131072 | num6, TouchOption.Create().ExtendValues(65554));
					// Drag area spanning the space between the two step touches; its value is the
					// volume setting, and the row tag is passed as an extra value.
					surface.GameView.AddTouch(g, 19, num4 + 25, num2 - 6, num5 - num4 - 50, num3, CONFIG_EN_VALUES[num6], TouchOption.Drag(num4 + 25, 0, num5 - num4 - 50, 0, 6, 0).Flag(4).ExtendValues(131072 | num6));
				}
				else
				{
					for (int i = 0; i < SubForm.CONFIG_EN_VALUE_NAMES[num6].Length; i++)
					{
						// Splits the span from num4 to num5 into two equal parts, and i picks the
						// cell, so these rows lay out two choices each.
						int[] evenlyDivisionArea = apdat_.GetEvenlyDivisionArea(num4, num5, 2, i, 2);
						bool flag = false;
						if (num6 == CONFIG_EN_ORIENTATION)
						{
							// Orientation has only two choices: -1 selects the first, and any
							// other stored value counts as the second, whatever orientation number
							// it holds.
							if (i == 0 && num9 == -1)
							{
								flag = true;
							}
							if (i == 1 && num9 != -1)
							{
								flag = true;
							}
						}
						else if (num9 == i)
						{
							flag = true;
						}
						if (flag)
						{
							g.SetColor(159, 189, 255);
							// Highlight is 54 wide, centred on the cell: it starts 26 left of the
							// midpoint, with one extra pixel of margin.
							g.FillRect((float)(evenlyDivisionArea[0] + (evenlyDivisionArea[1] - evenlyDivisionArea[0]) / 2 - 26 - 1), (float)(num2 - 1), 54f, 14f);
						}
						g.SetColor(30, 30, 30);
						// The first speed choice is grayed out and gets no touch area while
						// sysSave_.ints[9] is 0.
						if (num6 == CONFIG_EN_SPEED && i == 0 && apdat_.sysSave_.ints[9] == 0)
						{
							g.SetColor(128, 128, 128);
						}
						g.DrawString(SubForm.CONFIG_EN_VALUE_NAMES[num6][i], (float)(evenlyDivisionArea[0] + (evenlyDivisionArea[1] - evenlyDivisionArea[0]) / 2), (float)num2, 2);
						// Skips the touch area for the first speed choice while it is locked, so
						// it cannot be selected.
						if (!(num6 == CONFIG_EN_SPEED) || i != 0 || apdat_.sysSave_.ints[9] != 0)
						{
							int value;
							if (num6 == CONFIG_EN_ORIENTATION)
							{
								if (i == 0)
								{
									value = -1;
								}
								else
								{
									// The second orientation choice stores the app's current
									// orientation rather than a fixed index.
									value = app_.GetOrientation();
								}
							}
							else
							{
								value = i;
								if (CONFIG_EN_VALUE_REVERSE[num6])
								{
									// Applies the same flip as above, so the touch stores the raw
									// value that reads back as choice i.
									value = (value + 1) % 2;
								}
							}
							if (i == 0)
							{
								surface.GameView.AddTouch(g, 6, num8, num2 - 6, evenlyDivisionArea[1] + 2 - num8, num3, this.Tv(CONFIG_EN_VALUES[num6], value), TouchOption.Create().ExtendValues(131072 | num6));
							}
							else
							{
								surface.GameView.AddTouch(g, 6, evenlyDivisionArea[0] - 2, num2 - 6, 240, num3, this.Tv(CONFIG_EN_VALUES[num6], value), TouchOption.Create().ExtendValues(131072 | num6));
							}
						}
					}
				}
				num2 += num3;
			}
			// Help text for the selected row; rows without a case below show none.
			num2 = GetBoxFooterY(array[6]);
			if (this.select_ == CONFIG_EN_QUALITY)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("速度優先にすると一部の演出や", (float)(array[7] + 15), (float)num2, 17);
				g.DrawString("表示が削除されます", (float)(array[7] + 15), (float)(num2 + 18), 17);
				return;
			}
			if (this.select_ == CONFIG_EN_SPEED)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("ゲームの動作速度を変更します", (float)(array[7] + 15), (float)num2, 17);
				g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
				g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", (float)(array[7] + 15), (float)(num2 + 18));
				return;
			}
			if (this.select_ == CONFIG_EN_BGM || this.select_ == CONFIG_EN_SE)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("ゲーム中のボリュームを", (float)(array[7] + 15), (float)num2, 17);
				g.DrawString("設定します", (float)(array[7] + 15), (float)(num2 + 18), 17);
				return;
			}
			if (this.select_ == CONFIG_EN_CURRENCY)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString("お金の表記を変更できます", (float)(array[7] + 15), (float)num2, 17);
				g.DrawString("\\100 = $1というレートです", (float)(array[7] + 15), (float)(num2 + 18), 17);
				return;
			}
		}

		/// <summary>
		/// Saves the current font size in a single static field before changing it, so each call
		/// must be paired with ResetFontSize before the next SetFontSize, or the first saved size
		/// is lost. Does nothing unless the language is English.
		/// </summary>
		public static void SetFontSize(Graphics g, int size)
		{
			if (!SubForm.En())
			{
				return;
			}
			Font font = g.GetFont(null);
			SubForm.fontSize = font.GetSize();
			font.SetSize(size, true);
			g.SetFont(font);
		}

		/// <summary>
		/// Restores the size saved by SetFontSize; without an earlier call it applies whatever
		/// fontSize already holds.
		/// </summary>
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

		public static void Draw_btmMsg(Graphics g, string str, int dy, bool flgSelect, bool flgCursor)
		{
			// The highlight box is the text width plus 8 on each side, centred on x 120; the
			// cursor sits 4 pixels left of the box.
			int num = g.GetFont(null).StringWidth(str);
			AppData instance = AppData.GetInstance();
			if (flgSelect)
			{
				g.SetColor(SubForm.SC_WINDOW_SELECT);
				g.FillRect((float)(120 - (num + 16) / 2), (float)dy, (float)(num + 16), 16f);
			}
			g.SetColor(SubForm.SC_WINDOW_BLACK);
			g.DrawString(str, 120f, (float)(dy + 2), 2);
			if (flgCursor)
			{
				instance.resCom2_.seb[60].Draw(g, (float)(120 - (num + 16) / 2 - 4), (float)(dy + 9), instance.resCom2_.img, -1);
			}
		}

		public static void Draw_btmMsg(Graphics g, string str, int dx, int dy)
		{
			SubForm.Draw_btmMsg(g, str, dx, dy, true, true);
		}

		public static void Draw_btmMsg(Graphics g, string str, int dx, int dy, bool flgSelect, bool flgCursor)
		{
			// Same as above, but centred on dx.
			int num = g.GetFont(null).StringWidth(str);
			AppData instance = AppData.GetInstance();
			if (flgSelect)
			{
				g.SetColor(SubForm.SC_WINDOW_SELECT);
				g.FillRect((float)(dx - (num + 16) / 2), (float)dy, (float)(num + 16), 16f);
			}
			g.SetColor(SubForm.SC_WINDOW_BLACK);
			g.DrawString(str, (float)dx, (float)(dy + 2), 2);
			if (flgCursor)
			{
				instance.resCom2_.seb[60].Draw(g, (float)(dx - (num + 16) / 2 - 4), (float)(dy + 9), instance.resCom2_.img, -1);
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Counts printable ASCII and halfwidth katakana (U+FF61 to U+FF9F) as width 1 and every
		/// other character as 2; for example "aア" gives 3.
		/// </summary>
		public static int GetStringLength(string s)
		{
			int num = 0;
			for (int i = 0; i < StringEx.Length(s); i++)
			{
				if (SubForm.IsSimpleChara(StringEx.CharAt(s, i)))
				{
					num++;
				}
				else
				{
					num += 2;
				}
			}
			return num;
		}

		private static bool IsSimpleChara(char c)
		{
			return (c < '\u007f' && c >= ' ') || (c > '\uff60' && c <= '\uff9f');
		}
	}
}
