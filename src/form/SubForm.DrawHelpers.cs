namespace form
{
	using System;
	using bririlin.unity.surface;
	using bririlin.unity.ui;
	using data;
	using main;
	using surface;

	/// <summary>
	/// Window, meter, character and icon helpers of the sub forms, the Japanese config screen,
	/// the clear-point screen and the select and scroll touch values.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		// Image strips of the icons in resCom2_: category, fan activity picture, facility, training.
		private const int IMG_CATEGORY = 180;
		private const int IMG_FANACT = 181;
		private const int IMG_TENANT = 182;
		private const int IMG_TRAINING = 183;

		public override int GetTouchValue(int type, int index)
		{
			switch ((int)(type & 0xFFFF0000L))
			{
				case 0x20000: return select_;
				case 0x40000: return type_ == TYPE_TEAMEDIT ? udat_.scrollValue_ : scrollValue_;
			}
			return base.GetTouchValue(type, index);
		}

		public override void SetTouchValue(int type, int value)
		{
			switch ((int)(type & 0xFFFF0000L))
			{
				case 0x20000: select_ = value; break;
				case 0x40000:
					if (type_ == TYPE_TEAMEDIT) udat_.scrollValue_ = value;
					else scrollValue_ = value;
					break;
				default: base.SetTouchValue(type, value); break;
			}
		}

		//--- windows

		/// <summary>
		/// A window with its title. The box (WNDFLAG_BOX) is inset by boxTop under the title bar,
		/// boxBottom above the window's bottom and boxSide left and right (the fourth value is not
		/// used). The arrows (WNDFLAG_LEFT_ARW, WNDFLAG_RIGHT_ARW) sit on the sides and
		/// press LEFT and RIGHT. Returns the geometry by WNDRET_*; the array is reused.
		/// </summary>
		private int[] DrawWindow(Graphics g, int w, int h, string title, int flags, int boxTop, int boxBottom, int unused, int boxSide)
		{
			return DrawWindow2(g, w, h, title, flags, boxTop, boxBottom, unused, boxSide, -1);
		}

		/// <summary>As DrawWindow, with the box's left edge at boxX (-1: inset by boxSide).</summary>
		private int[] DrawWindow2(Graphics g, int w, int h, string title, int flags, int boxTop, int boxBottom, int unused, int boxSide, int boxX)
		{
			int[] r = drawWindow_tmp ?? (drawWindow_tmp = new int[WNDRET_BOX_END]);
			apdat_.DrawWindow(g, w, h, 0, title);
			r[WNDRET_LEFT] = (240 - w) / 2;
			r[WNDRET_TOP] = (240 - h) / 2 + SoccerForm.VIEW_Y / 2;
			r[WNDRET_RIGHT] = r[WNDRET_LEFT] + w;
			r[WNDRET_BOTTOM] = r[WNDRET_TOP] + h;
			r[WNDRET_BOX_LEFT] = boxX >= 0 ? boxX : r[WNDRET_LEFT] + boxSide;
			r[WNDRET_BOX_TOP] = r[WNDRET_TOP] + 2 + TITLE_HEIGHT + boxTop;
			r[WNDRET_BOX_RIGHT] = r[WNDRET_RIGHT] - boxSide;
			r[WNDRET_BOX_BOTTOM] = r[WNDRET_BOTTOM] - boxBottom;
			if ((flags & WNDFLAG_BOX) != 0)
			{
				g.SetColor(Graphics.GetColorOfRGB(172, 202, 179));
				g.DrawRect(r[WNDRET_BOX_LEFT], r[WNDRET_BOX_TOP], r[WNDRET_BOX_RIGHT] - r[WNDRET_BOX_LEFT] - 1, r[WNDRET_BOX_BOTTOM] - r[WNDRET_BOX_TOP] - 1);
			}
			int ay = r[WNDRET_TOP] + h / 2;
			Seb arrow = apdat_.resCom2_.seb[24];
			if ((flags & WNDFLAG_LEFT_ARW) != 0)
			{
				arrow.DrawFrame(g, r[WNDRET_LEFT] - 2 - (frame_ % 20) / 5, ay, apdat_.resCom2_.img, 0, -1);
				GameView.AddTouch(g, 1, r[WNDRET_LEFT] - 2, ay, arrow, 0, 16);
			}
			if ((flags & WNDFLAG_RIGHT_ARW) != 0)
			{
				arrow.DrawFrame(g, r[WNDRET_RIGHT] + 2 + (frame_ % 20) / 5, ay, apdat_.resCom2_.img, 1, -1);
				GameView.AddTouch(g, 1, r[WNDRET_RIGHT] + 2, ay, arrow, 1, 18);
			}
			return r;
		}

		public static void Draw_backBlackAlpha(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, 128));
			g.FillRect(0, 0, 240, 240);
		}

		public void SetTicketWindowBtmMsg(string msg)
		{
			ticketPriceMessage = msg;
		}

		//--- characters

		/// <summary>
		/// A character picture (resCom2_ image) standing on (x, y); pose is a CHARA_SEB_* value,
		/// reverse 1 for one facing left, frame the animation clock.
		/// </summary>
		public void Draw_chara(Graphics g, int img, int pose, int reverse, int frame, int x, int y)
		{
			Image im = apdat_.resCom2_.img[img];
			int bob = pose == CHARA_SEB_APPLAUSE ? (frame / 4) % 2 * 2 : (frame / 10) % 2;
			g.DrawImage(im, x - im.GetWidth() / 2, y - im.GetHeight() - bob);
		}

		/// <summary>Jumps of JAMP_TIME frames every JAMP_TIME + JAMP_WAIT frames into WIN_CHA.</summary>
		public static void SetWinCharaJamp(int t)
		{
			t = t < 0 ? JAMP_TIME : t % (JAMP_TIME + JAMP_WAIT);
			SetWinCharaJamp(Math.Min(t, JAMP_TIME), 0, -8, JAMP_TIME);
		}

		/// <summary>One jump from oy over time frames, height up; WIN_CHA[WC_OY] at frame t.</summary>
		public static void SetWinCharaJamp(int t, int oy, int up, int time)
		{
			t = Math.Max(0, Math.Min(t, time));
			WIN_CHA[WC_SEB] = 0;
			WIN_CHA[WC_F] = 0;
			WIN_CHA[WC_OY] = oy + up * 4 * t * (time - t) / (time * time);
		}

		/// <summary>A trainee at work: hops while stepping between the two frames of the pose.</summary>
		public void SetWinCharaTraining(int cnt, int mode)
		{
			SetWinCharaJamp(cnt);
			WIN_CHA[WC_F] = (cnt / 5) % 2;
		}

		//--- meters: {MP_TIME, MP_VALUE, MP_VALUEMAX, MP_RANK, MP_RANKMAX, MP_RANKUP, MP_ADD,
		//    MP_END_VALUE, MP_END_RANK, MP_DISP_ADD}, the value animated from start to end in time

		public int[] GetMeterParam(int i)
		{
			return meterParam[i];
		}

		public void SetMeterParam(int i, int time, int value, int valueMax, int add)
		{
			SetMeterParamRank(i, time, value, valueMax, 0, 0, add);
		}

		/// <summary>A meter whose value wraps at valueMax into the next rank, up to rankMax.</summary>
		public void SetMeterParamRank(int i, int time, int value, int valueMax, int rank, int rankMax, int add)
		{
			int[] m = meterParam[i];
			m[MP_TIME] = time;
			m[MP_VALUE] = value;
			m[MP_VALUEMAX] = valueMax;
			m[MP_RANK] = rank;
			m[MP_RANKMAX] = rankMax;
			m[MP_ADD] = add;
			m[MP_DISP_ADD] = add;
			m[MP_END_VALUE] = value + add;
			m[MP_END_RANK] = rank;
			while (m[MP_END_RANK] < rankMax && m[MP_END_VALUE] >= valueMax)
			{
				m[MP_END_VALUE] -= valueMax;
				m[MP_END_RANK]++;
			}
			m[MP_RANKUP] = m[MP_END_RANK] - rank;
		}

		/// <summary>The rise as shown: item 3 in points, a fan item in its display units.</summary>
		public void SetMeterParamDispAdd(int i, int itemId, int dispStart)
		{
			int[] m = meterParam[i];
			if (itemId != 3)
			{
				m[MP_DISP_ADD] = FanActData.GetFanDispParam(m[MP_END_VALUE], itemId) - dispStart;
			}
		}

		public void UpdateMeterParam(int t, int i)
		{
			int[] m = meterParam[i];
			long end = (long)m[MP_END_RANK] * m[MP_VALUEMAX] + m[MP_END_VALUE];
			long v = end - m[MP_ADD] + (long)m[MP_ADD] * Math.Min(t, m[MP_TIME]) / Math.Max(1, m[MP_TIME]);
			int rank = (int)Math.Min(Math.Max(v, 0) / m[MP_VALUEMAX], m[MP_RANKMAX]);
			m[MP_RANK] = rank;
			m[MP_VALUE] = (int)Math.Max(0, Math.Min(v - (long)rank * m[MP_VALUEMAX], m[MP_RANKMAX] > 0 ? long.MaxValue : m[MP_VALUEMAX]));
		}

		public void FinishMeterParam(int i)
		{
			UpdateMeterParam(meterParam[i][MP_TIME], i);
		}

		//--- marks and icons

		/// <summary>The blinking "NEW" mark.</summary>
		public static void Draw_newMark(Graphics g, int x, int y, long frame)
		{
			if (frame % 20 < 14)
			{
				g.SetColor(SC_WINDOW_RED);
				g.DrawString("NEW", x, y);
			}
		}

		/// <summary>cnt up-arrows in a row, the strength of a rise.</summary>
		public void Draw_up(Graphics g, int x, int y, int cnt, int step)
		{
			g.SetColor(SC_WINDOW_RED);
			for (int i = 0; i < cnt; i++)
			{
				g.DrawString("↑", x + i * 7 * step, y);
			}
		}

		/// <summary>A rise: the number in the number sprites seb, anchored as DrawNumImage.</summary>
		public static void Draw_upParam(Graphics g, int seb, int dx, int dy, int cnt, int anchor)
		{
			AppData.GetInstance().DrawNumImage(g, seb, cnt, dx, dy, 0, anchor);
		}

		/// <summary>"×" and the value in the number sprites seb.</summary>
		public static void Draw_multiParam(Graphics g, int seb, int x, int y, int value, int padding)
		{
			g.DrawString("×", x, y - 1);
			AppData.GetInstance().DrawNumImage(g, seb, value, x + 8, y, padding, 1);
		}

		public void Draw_categoryIcon(Graphics g, int category, int x, int y)
		{
			g.DrawImage(apdat_.resCom2_.img[IMG_CATEGORY], x, y, category * 16, 0, 16, 16);
		}

		public void Draw_fanActBack(Graphics g, int icon, int x, int y)
		{
			g.DrawImage(apdat_.resCom2_.img[IMG_FANACT], x, y, icon * 48, 0, 48, 32);
		}

		public void Draw_tenantBuildIcon(Graphics g, int icon, int x, int y)
		{
			g.DrawImage(apdat_.resCom2_.img[IMG_TENANT], x, y, icon * 16, 0, 16, 16);
		}

		public void Draw_trainingIcon(Graphics g, int icon, int x, int y)
		{
			g.DrawImage(apdat_.resCom2_.img[IMG_TRAINING], x, y, icon * 16, 0, 16, 16);
		}

		//--- the config screen in the Japanese layout (as DrawConfig_en, without the currency)

		private void DrawConfig_jp(Graphics g)
		{
			int[] win = DrawWindow(g, DEF_WSIZE_W7, DEF_WSIZE_W7, LT("設定"), WNDFLAG_BOX, 4, 39, 80, 4);
			int x = win[WNDRET_BOX_LEFT] + 10, y = win[WNDRET_BOX_TOP] + 10;
			int vx = x + 63, vr = win[WNDRET_BOX_RIGHT] - 15;
			for (int i = 0; i < CONFIG_NAMES.Length; i++, y += 24)
			{
				if (select_ == i)
				{
					g.SetColor(159, 189, 255);
					g.FillRect(x - 1, y - 1, 56, 14);
				}
				GameView.AddTouch(g, 6, x - 10, y - 6, vx - x + 10, 24, 0x20000 | i);
				g.SetColor(30, 30, 30);
				g.DrawString(CONFIG_NAMES[i], x, y);
				int v = GetTouchValue(CONFIG_VALUES[i], 0);
				if (CONFIG_VALUE_REVERSE[i]) v = (v + 1) % 2;
				if (CONFIG_VALUE_NAMES[i].Length == 0)
				{
					// Volume 0..5 as five cells; the row is a slider.
					for (int k = 0; k < 5; k++)
					{
						g.SetColor(k < v ? SC_WINDOW_BLUE : SC_WINDOW_GRAY);
						g.FillRect(vx + k * (vr - vx) / 5, y + 2, (vr - vx) / 5 - 2, 10);
					}
					GameView.AddTouch(g, 19, vx, y - 6, vr - vx, 24, CONFIG_VALUES[i], TouchOption.Drag(vx, 0, vr - vx, 0, 6, 0).Flag(4).ExtendValues(0x20000 | i));
					continue;
				}
				bool locked = i == CONFIG_SPEED && apdat_.sysSave_.ints[9] == 0;
				for (int j = 0; j < 2; j++)
				{
					int[] cell = apdat_.GetEvenlyDivisionArea(vx, vr, 2, j, 2);
					int cx = (cell[0] + cell[1]) / 2, cl = cell[0];
					bool on = i == CONFIG_ORIENTATION ? (j == 0) == (v == -1) : v == j;
					if (on)
					{
						g.SetColor(159, 189, 255);
						g.FillRect(cx - 27, y - 1, 54, 14);
					}
					g.SetColor(locked && j == 0 ? Graphics.GetColorOfRGB(128, 128, 128) : Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(CONFIG_VALUE_NAMES[i][j], cx, y, 2);
					if (!(locked && j == 0))
					{
						int value = i == CONFIG_ORIENTATION ? (j == 0 ? -1 : app_.GetOrientation()) : CONFIG_VALUE_REVERSE[i] ? (j + 1) % 2 : j;
						GameView.AddTouch(g, 6, cl - 2, y - 6, cell[1] - cl + 4, 24, Tv(CONFIG_VALUES[i], value), TouchOption.Create().ExtendValues(0x20000 | i));
					}
				}
			}
			y = GetBoxFooterY(win[WNDRET_BOX_BOTTOM]);
			string[] help = select_ == CONFIG_QUALITY ? new string[] { "速度優先にすると一部の演出や", "表示が削除されます" }
				: select_ == CONFIG_SPEED ? new string[] { "ゲームの動作速度を変更します", "ｹﾞｰﾑをｸﾘｱすると変更できます" }
				: select_ == CONFIG_BGM || select_ == CONFIG_SE ? new string[] { "ゲーム中のボリュームを", "設定します" } : new string[0];
			for (int k = 0; k < help.Length; k++)
			{
				g.SetColor(select_ == CONFIG_SPEED && k == 1 ? Graphics.GetColorOfRGB(200, 0, 0) : Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(help[k], win[WNDRET_BOX_LEFT] + 11, y + k * 18);
			}
		}

		//--- the clear-point screen: name, clear point, score and high score appear in turn

		public void Update_clearPoint()
		{
			clearPoint_cnt++;
			bool key = canvas_.CheckKeyPulse(Canvas.KY_ACTIVE);
			if (clearPoint_mode == CLEARPOINT_MODE_END)
			{
				if (key) Pop();
				return;
			}
			if (clearPoint_mode == CLEARPOINT_MODE_INIT)
			{
				clearPoint_score = udat_.clearPoint_;
			}
			if (key || clearPoint_cnt >= CLEARPOINT_ANIMETIME[clearPoint_mode])
			{
				clearPoint_cnt = 0;
				clearPoint_mode++;
				if (clearPoint_mode == CLEARPOINT_MODE_HIGHSCORE && clearPoint_score > clearPoint_highScore)
				{
					apdat_.sysSave_.lngs[0] = clearPoint_score;
					try
					{
						apdat_.SaveSystem();
					}
					catch (System.Exception e)
					{
						bririlin.unity.util.Log.Info(e);
					}
				}
			}
		}

		public void Draw_clearPoint(Graphics g)
		{
			Draw_backBlackAlpha(g);
			apdat_.DrawWindow(g, DEF_WSIZE_W7, 150, 0, "クリアポイント");
			int y = 75;
			g.SetColor(SC_WINDOW_BLACK);
			if (clearPoint_mode >= CLEARPOINT_MODE_NAME)
			{
				g.DrawString(apdat_.tData_[0].name_, 120, y, 2);
			}
			if (clearPoint_mode >= CLEARPOINT_MODE_CPOINT)
			{
				g.DrawString("クリアポイント", 30, y + 30);
				g.DrawString(AppData.CommaSeparate(clearPoint_score), 210, y + 30, 4);
			}
			if (clearPoint_mode >= CLEARPOINT_MODE_HIGHSCORE)
			{
				g.DrawString("ハイスコア", 30, y + 54);
				g.DrawString(AppData.CommaSeparate(Math.Max(clearPoint_score, clearPoint_highScore)), 210, y + 54, 4);
			}
			if (clearPoint_mode >= CLEARPOINT_MODE_RESULT && clearPoint_score > clearPoint_highScore && clearPoint_cnt % 20 < 14)
			{
				g.SetColor(SC_WINDOW_RED);
				g.DrawString("ハイスコア更新!!", 120, y + 84, 2);
			}
		}
	}
}
