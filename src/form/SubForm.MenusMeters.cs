/*
 * Handles a sub-form's menus and gauges: it moves a wrapping cursor, keeps a scroll window around
 * it, builds the menu list and draws each row with its icon, text, touch area, "new" mark and
 * cursor arrow. It also draws the bottom status panel, input values, meters and two static
 * overlays, one of players walking to a bus and one previewing a match. The instance code shares
 * select_, scrollValue_, menus_ and frame_. AddMenu must fill menus_ before DrawMenu or FrameMenu
 * index it. FrameMenu raises frame_ once per call, and DrawMenu uses frame_ to scale its rows open
 * and to hold back text until the opening is done.
 */
using game;
using java.lang;
using bririlin.unity.form;
using bririlin.unity.ui;
using main;
using surface;
using data;
namespace form
{
	public partial class SubForm:MyFormBase
	{
		/// <summary>
		/// Moves select_ one step on a repeated Up or Down key, wrapping at both ends, then scrolls
		/// so the new selection stays visible.
		/// </summary>
		private  void ScrollControl(int num, int showMax) 
		{
			// num is used as a modulo divisor below, so an empty list returns before any key is
			// read.
			if (num <= 0)
			{
				return;
			}
			if (canvas_.CheckKeyRepeat(bririlin.unity.ui.ActivityVRI.Prs_Up))
			{
				// Adding num keeps the left operand non-negative when select_ is 0, so the result
				// is a valid index. For example, with num=5 and select_=0, (0-1+5)%5 gives 4.
				select_ = (select_ - 1 + num) % num;
			}
			else if (canvas_.CheckKeyRepeat(bririlin.unity.ui.ActivityVRI.Prs_Down))
			{
				select_ = (select_ + 1) % num;
			}
			ScrollUpdate(num, showMax);
		}
		
		public  void ScrollUpdate(int num, int showMax) 
		{
			ScrollUpdate(num, showMax, select_);
		}
		
		/// <summary>
		/// Shifts scrollValue_ as little as needed so that value falls in the window
		/// scrollValue_..scrollValue_+showMax-1. For example, with showMax=4, scrollValue_=0 and
		/// value=5, the window moves to start at 2 and shows rows 2..5.
		/// </summary>
		public  void ScrollUpdate(int num, int showMax, int value) 
		{
			if (num <= 0)
			{
				return;
			}
			if (value >= scrollValue_ + showMax)
			{
				scrollValue_ = value - (showMax - 1);
			}
			// Runs after the downward check so that a value above the window pulls the window up
			// to start at that value.
			if (value < scrollValue_)
			{
				scrollValue_ = value;
			}
		}
		
		/// <summary>
		/// Grows menus_ by exactly one slot per call and appends a {menuId, state} pair at the end,
		/// so rows appear in the order they were added. Duplicate ids are not checked. Each call
		/// copies the whole array.
		/// </summary>
		private void  AddMenu(int menuId, int state) 
		{
			// A null list is treated as empty, so the first call produces a one-entry array.
			if (menus_ == null)
			{
				menus_ = new int[0][];
			}
			int[][] menus = new int[menus_.Length + 1][];
			if (menus_.Length > 0)
			{
				java.lang.JSystem.Arraycopy(menus_, 0, menus, 0, menus_.Length);
			}
			menus[menus.Length - 1] = new int[]{menuId, state};
			menus_ = menus;
		}
		
		/// <summary>
		/// Draws every entry of menus_ as a 29-pixel row. type (0..2) picks the row width from
		/// WIDTH and the text offset from the three-entry TEXT_OFFSET_X, so a value outside 0..2
		/// throws.
		/// </summary>
		private void  DrawMenu(Graphics g, int type) 
		{
			
			int MAX_FRAME = 3;
			
			int MENUITEM_H = 29;
			
			// For example, four entries give 29*4+5 = 121 pixels.
			int WINDOW_H = MENUITEM_H * menus_.Length + 5;
			
			// The shared WIDTH array is overwritten on each draw, taking row 0 of WIDTH_DATA for
			// Japanese and row 1 otherwise.
			if (MyFormBase.Jp())
			{
				{
					for (int idx_ = 0; idx_ < WIDTH.Length; idx_++)
					{
						WIDTH[idx_] = WIDTH_DATA[0][idx_];
					}
				}
			}
			else
			{
				for (int idx_ = 0; idx_ < WIDTH.Length; idx_++)
				{
					WIDTH[idx_] = WIDTH_DATA[1][idx_];
				}
			}
			int[] TEXT_OFFSET_X = new int[]{20, 6, 0};
			int width = WIDTH[type];
			int to_x = TEXT_OFFSET_X[type];
			if (MyFormBase.Jp())
			{
				to_x = 0;
			}
			surface.GameView vw = GameView.GetInstance();
			int x = 0;
			int y = 0;
			
			// Pulls the window left or up so it fits inside the game area. x and y are offsets
			// from the graphics origin. For example, with origin x 200, width 100 and game width
			// 240, x becomes 240-100-200 = -60.
			if (g.GetOriginX() + width > vw.GetGameWidth())
			{
				x = vw.GetGameWidth() - width - g.GetOriginX();
			}
			if (g.GetOriginY() + WINDOW_H > vw.GetGameHeight())
			{
				y = vw.GetGameHeight() - WINDOW_H - g.GetOriginY();
			}
			for (int i = 0; i < menus_.Length; i++)
			{
				int[] menu = menus_[i];
				// Opening scale in thousandths: frame_ 0..3 gives 0, 333, 666 and 1000 through
				// integer division. In Japanese mode it is passed as both scale factors.
				int ratio = 1000 * frame_ / MAX_FRAME;
				// Each type owns two animation cells: the selected row uses the even cell type*2
				// and the other rows use type*2+1.
				int anime = type * 2 + 1;
				if (i == select_)
				{
					anime--;
				}
				int menu_x;
				int menu_y;
				int menu_dx;
				int menu_width;
				int menu_flame_width;
				if (MyFormBase.Jp())
				{
					apdat_.DrawSeb(g, x + 1, y + 1 + MENUITEM_H * i, apdat_.resCom2_.seb[22], apdat_.resCom2_.img, anime, ratio, ratio);
				}
				else
				{
					menu_x = x + 1;
					menu_y = y + 1 + MENUITEM_H * i;
					menu_dx = 0;
					// Builds the row from four slices of image 25 whose widths add up to width
					// (24+72+(width-106)+10). The third slice stretches a strip starting at source
					// x 24 to fill the gap. Unselected rows read from 30 pixels lower in the
					// source.
					if (type == 0)
					{
						if (i != select_)
						{
							menu_dx += 30;
						}
						menu_width = width - 34 - 72;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 0, menu_dx, 24, 30);
						menu_x += 24;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 24, menu_dx, 72, 30);
						menu_x += 72;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 24, menu_dx, menu_width, 30);
						menu_x += menu_width;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 96, menu_dx, 10, 30);
					}
					else
					{
						if (i != select_)
						{
							menu_dx += 30;
						}
						// The other types use the same scheme with slices 4+70+(width-85)+11, also
						// totalling width.
						menu_flame_width = width - 15 - 70;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 106, menu_dx, 4, 30);
						menu_x += 4;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 110, menu_dx, 70, 30);
						menu_x += 70;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 110, menu_dx, menu_flame_width, 30);
						menu_x += menu_flame_width;
						g.DrawImage(apdat_.resCom2_.img[25], menu_x, menu_y, 180, menu_dx, 11, 30);
					}
				}
				int x2 = x + 10;
				if (type == 0)
				{
					x2 += 10;
				}
				int y2 = y + 7 + MENUITEM_H * i;
				int x3 = x2;
				int y3 = y2;
				// The main menu maps ids to icon cells, with ids 2 and 3 swapped (3 draws cell 2
				// and 2 draws cell 3). Any id not listed falls back to cell 0.
				if (type_ == TYPE_MAIN_MENU)
				{
					int seq = 0;
					int menu_id = menu[0];
					if (menu_id == 0)
					{
						seq = 0;
					}
					if (menu_id == 1)
					{
						seq = 1;
					}
					if (menu_id == 3)
					{
						seq = 2;
					}
					if (menu_id == 2)
					{
						seq = 3;
					}
					if (menu_id == 4)
					{
						seq = 4;
					}
					if (menu_id == 5)
					{
						seq = 5;
					}
					apdat_.resCom2_.DrawSeb(g, x2 - 17, y2 - 2, 93, seq);
					x2 += 42 + to_x / 2;
					// The touch area covers the whole row, and its code is Prs_Up combined by
					// bitwise OR with the row index i.
					GameView.AddTouch(g, 8, x, y + MENUITEM_H * i, width, MENUITEM_H, bririlin.unity.ui.ActivityVRI.Prs_Up | i);
				}
				else if (type_ == TYPE_MAIN_MENU_SOCCER)
				{
					// Soccer main menu: id 21 uses icon cell 4, id 22 uses cell 5, and any other
					// id uses cell 0.
					int seq2 = 0;
					int menu_id2 = menu[0];
					if (menu_id2 == 21)
					{
						seq2 = 4;
					}
					if (menu_id2 == 22)
					{
						seq2 = 5;
					}
					apdat_.resCom2_.DrawSeb(g, x2 - 17, y2 - 2, 93, seq2);
					x2 += 42 + to_x / 2;
					GameView.AddTouch(g, 8, x, y + MENUITEM_H * i, width, MENUITEM_H, bririlin.unity.ui.ActivityVRI.Prs_Up | i);
				}
				else
				{
					// Menus without an icon indent the text by 34 and register a touch area of
					// kind 9 instead of 8.
					x2 += 34 + to_x / 2;
					GameView.AddTouch(g, 9, x, y + MENUITEM_H * i, width, MENUITEM_H, bririlin.unity.ui.ActivityVRI.Prs_Up | i);
				}
				if (i == select_)
				{
					g.SetColor(SC_MAINMENU_SELECT);
				}
				else
				{
					g.SetColor(SC_MAINMENU_NOTSELECT);
				}
				// Text, "new" marks and the cursor arrow appear only once the opening animation
				// has reached MAX_FRAME. Before that, continue skips the rest of the row.
				if (frame_ >= MAX_FRAME)
				{
					g.DrawString(MENU_STR[menu[0]], x2, y3 + 2, 2);
				}
				if (frame_ < MAX_FRAME)
				{
					continue;
				}
				// On the main menu a "new" mark sits next to an entry when any data group behind
				// it reports something new. For example, id 2 checks trade, fan activity, tenant
				// and sponsor data.
				if (type_ == TYPE_MAIN_MENU)
				{
					int id = menu[0];
					if (id == 0)
					{
						if (LeagueData.IsExistNew() || QuestMatchData.IsExistNew())
						{
							Draw_newMark(g, x3 - 18, y2 - 5, frame2_);
						}
					}
					else if (id == 1)
					{
						if (data.TrainingData.IsExistNew())
						{
							Draw_newMark(g, x3 - 18, y2 - 5, frame2_);
						}
					}
					else if (id == 2)
					{
						if (TradeData.IsExistNew() || FanActData.IsExistNew() || TenantData.IsExistNew() || SponsorData.IsExistNew())
						{
							Draw_newMark(g, x3 - 18, y2 - 5, frame2_);
						}
					}
					else if (id == 3)
					{
						if (FormationData.IsExistNew() || PlayerData.IsExistNew())
						{
							Draw_newMark(g, x3 - 18, y2 - 5, frame2_);
						}
					}
				}
				else if (type_ == TYPE_GAME_MENU)
				{
					// In the game menu and club management menus the mark is moved 19 pixels left
					// of the text start (-7 and -12).
					int x_ofs = - 12;
					
					int id2 = menu[0];
					if (id2 == 6)
					{
						if (LeagueData.IsExistNew())
						{
							Draw_newMark(g, x3 - 7 + x_ofs, y2 - 5, frame2_);
						}
					}
					else if (id2 == 8)
					{
						if (QuestMatchData.IsExistNew())
						{
							Draw_newMark(g, x3 - 7 + x_ofs, y2 - 5, frame2_);
						}
					}
				}
				else if (type_ == TYPE_CLUB_MANAGE)
				{
					int x_ofs2 = - 12;
					
					int id3 = menu[0];
					if (id3 == 12)
					{
						if (TradeData.IsExistNew())
						{
							Draw_newMark(g, x3 - 7 + x_ofs2, y2 - 5, frame2_);
						}
					}
					else if (id3 == 14)
					{
						if (FanActData.IsExistNew())
						{
							Draw_newMark(g, x3 - 7 + x_ofs2, y2 - 5, frame2_);
						}
					}
					else if (id3 == 15)
					{
						if (TenantData.IsExistNew())
						{
							Draw_newMark(g, x3 - 7 + x_ofs2, y2 - 5, frame2_);
						}
					}
					else if (id3 == 16)
					{
						if (SponsorData.IsExistNew())
						{
							Draw_newMark(g, x3 - 7 + x_ofs2, y2 - 5, frame2_);
						}
					}
				}
				// The arrow is drawn only for the selected row and only while this form is on top.
				// A window whose x is below 120 gets sprite 61 past its right edge; otherwise
				// sprite 60 is drawn just left of it.
				if (i == select_ && apdat_.IsTopForm(this))
				{
					int plus_x = 0;
					if (type == 2)
					{
						plus_x = 3;
					}
					if (x < 120)
					{
						apdat_.resCom2_.seb[61].Draw(g, x + width + plus_x + 2, y + 5 + MENUITEM_H * i + 8, apdat_.resCom2_.img, - 1);
					}
					else
					{
						apdat_.resCom2_.seb[60].Draw(g, x - 2, y + 5 + MENUITEM_H * i + 8, apdat_.resCom2_.img, - 1);
					}
				}
			}
		}
		
		/// <summary>
		/// Draws the bottom status area. join from GetMatchInfoJoin decides the next-match frame: 2
		/// hides it, 0 shows the league name and rank, 1 shows the quest match name. Any other
		/// value draws the frame with only the next-match date, using leftWeek 0. The rank, rank
		/// name, team rating and three fan rows are drawn in every case.
		/// </summary>
		public void  DrawMenu_btmInfo(Graphics g) 
		{
			int INFOFRAME_X;
			int INFOFRAME_Y;
			INFOFRAME_X = INFOFRAME_Y = 0;
			int CONDITION_POS_X;
			int CONDITION_POS_Y;
			CONDITION_POS_X = CONDITION_POS_Y = 0;
			data.TeamData team = apdat_.tData_[0];
			GameView vw = GameView.GetInstance();
			int join = udat_.GetMatchInfoJoin();
			int leftWeek;
			if (join != 2)
			{
				INFOFRAME_X = vw.GetSideSoftWidth() + 1;
				INFOFRAME_Y = vw.GetGameHeight() - 43 - 25;
				
				g.SetColor(Graphics.GetColorOfRGB(46, 209, 80));
				g.DrawRect(INFOFRAME_X, INFOFRAME_Y, 111f, 41f);
				g.SetColor(Graphics.GetColorOfRGB(34, 154, 59));
				g.DrawRect(INFOFRAME_X + 1, INFOFRAME_Y + 1, 109f, 19f);
				
				g.DrawRect(INFOFRAME_X + 1, INFOFRAME_Y + 1 + 20, 109f, 19f);
				g.SetColor(Graphics.GetColorOfRGB(22, 96, 37));
				g.FillRect(INFOFRAME_X + 2, INFOFRAME_Y + 2, 108f, 18f);
				g.FillRect(INFOFRAME_X + 2, INFOFRAME_Y + 2 + 20, 108f, 18f);
				SetFontSize(g, 10);
				leftWeek = 0;
				if (join == 0)
				{
					LeagueData league = apdat_.leagueData_[udat_.selectLeagueId_];
					g.SetColor(Graphics.GetColorOfRGB(255, 236, 238));
					g.DrawString(league.name_, INFOFRAME_X + 5, INFOFRAME_Y + 5);
					int[] sum = udat_.GetLeagueData(0);
					g.DrawString(LT("<0>位", sum[7]), INFOFRAME_X + 105, INFOFRAME_Y + 5, 4);
					
					// leftWeek counts the weeks from matchInfoWeek_ to the schedule value; the
					// date below is pushed forward by it.
					leftWeek = league.schedule_ - udat_.matchInfoWeek_;
				}
				else if (join == 1)
				{
					QuestMatchData qm = apdat_.qmData_[udat_.selectQmId_];
					g.SetColor(Graphics.GetColorOfRGB(255, 236, 238));
					g.DrawString(qm.name_, INFOFRAME_X + 5, INFOFRAME_Y + 5);
					leftWeek = qm.schedule_ - udat_.matchInfoWeek_;
				}
				g.DrawString("次の試合", INFOFRAME_X + 5, INFOFRAME_Y + 5 + 20);
				// The date assumes four weeks per month, with save ints[2] used as a zero-based
				// month and ints[3] as a zero-based week. For example, ints[2]=10, ints[3]=2 and
				// leftWeek=5 give 7 weeks, so month (10+1)%12+1 = 12 and week 7%4+1 = 4.
				int month = (apdat_.save_.ints[2] + (apdat_.save_.ints[3] + leftWeek) / 4) % 12 + 1;
				int week = (apdat_.save_.ints[3] + leftWeek) % 4 + 1;
				g.DrawString(LT("<0>月<1>週", java.lang.JString.ValueOf(month) + "\t" + week), INFOFRAME_X + 105, INFOFRAME_Y + 5 + 20, 4);
				
				ResetFontSize(g);
			}
			CONDITION_POS_X = vw.GetGameWidth() - 123 - vw.GetSideSoftWidth();
			CONDITION_POS_Y = vw.GetGameHeight() - 106;
			g.DrawImage(apdat_.resCom2_.img[134], CONDITION_POS_X, CONDITION_POS_Y);
			
			CONDITION_POS_X = vw.GetGameWidth() - 91 - vw.GetSideSoftWidth();
			CONDITION_POS_Y = vw.GetGameHeight() - 99;
			int rank = udat_.GetRankIndex();
			// English text gets a 6-pixel shift for the rank digits and a 2-pixel lower baseline
			// for the rank name.
			if (FormBase.En())
			{
				apdat_.DrawNumImage(g, 35, rank + 1, CONDITION_POS_X + 6, CONDITION_POS_Y, 0, 2);
			}
			else
			{
				apdat_.DrawNumImage(g, 35, rank + 1, CONDITION_POS_X, CONDITION_POS_Y, 0, 2);
			}
			g.SetColor(SC_WINDOW_BLACK);
			SetFontSize(g, 10);
			if (FormBase.En())
			{
				g.DrawString(UserData.RANK_NAME[rank], CONDITION_POS_X + 51, CONDITION_POS_Y, 2);
			}
			else
			{
				g.DrawString(UserData.RANK_NAME[rank], CONDITION_POS_X + 51, CONDITION_POS_Y - 2, 2);
			}
			ResetFontSize(g);
			CONDITION_POS_X = vw.GetGameWidth() - 2 - vw.GetSideSoftWidth();
			CONDITION_POS_Y = vw.GetGameHeight() - 84;
			apdat_.DrawNumImageComma(g, 78, team.warPotential_, CONDITION_POS_X - 14, CONDITION_POS_Y, 0, 0, 4);
			INFOFRAME_Y = vw.GetGameHeight() - 70;
			// Three fan rows spaced 14 pixels apart: row 0 is a comma-grouped number, row 1 a bar,
			// and row 2 a plain number.
			for (int i = 0; i < 3; i++)
			{
				CONDITION_POS_X = vw.GetGameWidth() - 2 - vw.GetSideSoftWidth();
				CONDITION_POS_Y = INFOFRAME_Y + 14 * i;
				int idx = FanActData.GetFanEva(i);
				int param = FanActData.GetFanDispParam(idx, i);
				if (i == 0)
				{
					apdat_.DrawNumImageComma(g, 78, param, CONDITION_POS_X - 14, CONDITION_POS_Y, 0, 0, 4);
				}
				else if (i == 1)
				{
					int w = 52;
					int rate_w = 0;
					// The bar converts param over 0..100 into a width of 0..50 pixels (w-2), which
					// then crops image 129.
					rate_w = GameUtil.RateConvert(param, 0, 100, 0, w - 2, true);
					
					g.DrawImage(apdat_.resCom2_.img[129], CONDITION_POS_X - 52 + 1 - 13, CONDITION_POS_Y + 2, 1, 10, rate_w, 8);
				}
				else if (i == 2)
				{
					apdat_.DrawNumImage(g, 78, param, CONDITION_POS_X - 14, CONDITION_POS_Y + 1, 0, 4);
				}
			}
		}
		
		private int[] FrameMenu()
		{
			// -1 is the result stored when the menu is cancelled without an explicit back value.
			return FrameMenu(-1);
		}
		
		/// <summary>
		/// Per-frame menu step. menus_ must hold at least one entry, because its Length is used as
		/// a divisor. It returns the chosen {id, state} pair, or null while nothing has been chosen
		/// or after the form is cancelled.
		/// </summary>
		private int[] FrameMenu(int backResult) 
		{
			
			int MAX_FRAME = 3;
			
			// frame_ stops at MAX_FRAME, which DrawMenu takes to mean the opening is complete.
			frame_++;
			if (frame_ > MAX_FRAME)
			{
				frame_ = MAX_FRAME;
			}
			formMan_.DrawAllForms();
			// Up and Down are tested separately rather than with else, so pressing both in one
			// frame leaves select_ where it was.
			if (canvas_.CheckKeyRepeat(bririlin.unity.ui.ActivityVRI.Prs_Up))
			{
				select_ = (select_ + menus_.Length - 1) % menus_.Length;
			}
			if (canvas_.CheckKeyRepeat(bririlin.unity.ui.ActivityVRI.Prs_Down))
			{
				select_ = (select_ + 1) % menus_.Length;
			}
			// OK always confirms. Because && binds tighter than ||, Right confirms only for the
			// listed menu types, and the save menu is not among them.
			if (canvas_.CheckKeyPulse(bririlin.unity.ui.ActivityVRI.Prs_OK) || (type_ == TYPE_MAIN_MENU || type_ == TYPE_MAIN_MENU_SOCCER || type_ == TYPE_GAME_MENU || type_ == TYPE_TEAM_MENU || type_ == TYPE_CLUB_MANAGE || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_INFO_MENU || type_ == TYPE_ACTION_MENU || type_ == TYPE_LIST_MENU || type_ == TYPE_SETTING_MENU) && canvas_.CheckKeyPulse(bririlin.unity.ui.ActivityVRI.Prs_Right))
			{
				// Forcing the final frame and redrawing shows the fully opened menu before the
				// choice is returned. The array returned is the stored entry itself.
				frame_ = MAX_FRAME;
				formMan_.DrawAllForms();
				return menus_[select_];
			}
			// Soft label 2 cancels for any type, and Left cancels only for the listed types.
			// result_ is set before Pop so the value is in place when the form is removed.
			if (apdat_.IsPushSoftLabel(2) || (type_ == TYPE_MAIN_MENU || type_ == TYPE_MAIN_MENU_SOCCER || type_ == TYPE_GAME_MENU || type_ == TYPE_TEAM_MENU || type_ == TYPE_CLUB_MANAGE || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_INFO_MENU || type_ == TYPE_ACTION_MENU || type_ == TYPE_LIST_MENU || type_ == TYPE_SETTING_MENU) && canvas_.CheckKeyPulse(bririlin.unity.ui.ActivityVRI.Prs_Left))
			{
				result_ = backResult;
				formMan_.Pop();
			}
			return null;
		}
		
		private void  SetEvent(int index)
		{
			int event_ = eventIds_[index];
		}
		
		/// <summary>
		/// Draws value right-aligned at right in a colour. In an active field without input mode, a
		/// highlight spans all fig digits, 6 pixels each plus 2. In input mode, a 6-pixel cursor
		/// cell sits at digit inputFig_, counted from the right. For example, inputFig_=0 places it
		/// at right-7.
		/// </summary>
		public void  DrawInputValue(Graphics g, int right, int top, int value, bool inputMode, bool active, int color, int fig)
		{
			g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
			int width = 6 * fig + 2;
			
			if (active)
			{
				if (!inputMode)
				{
					g.FillRect(right - width - 1, top - 1, width + 2, 14f);
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(205, 235, 111));
					g.FillRect(right - 6 - inputFig_ * 6 - 1, top, 6f, 12f);
					if (apdat_.IsTopForm(this))
					{
					}
				}
			}
			g.SetColor(color);
			g.DrawString(java.lang.JString.ValueOf(value), right, top, 4);
			
		}
		
		/// <summary>
		/// Includes TYPE_SAVE_MENU, which FrameMenu leaves out of its Right/Left key handling.
		/// </summary>
		public  bool IsMenu()
		{
			return type_ == TYPE_MAIN_MENU || type_ == TYPE_MAIN_MENU_SOCCER || type_ == TYPE_GAME_MENU || type_ == TYPE_TEAM_MENU || type_ == TYPE_CLUB_MANAGE || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_SAVE_MENU || type_ == TYPE_INFO_MENU || type_ == TYPE_SETTING_MENU || type_ == TYPE_ACTION_MENU || type_ == TYPE_LIST_MENU;
		}
		
		public  bool IsDrawWindow()
		{
			return type_ == TYPE_TEAMEDIT || type_ == TYPE_FADE_OUT;
		}
		/// <summary>
		/// A box header sits 16 pixels above the box top.
		/// </summary>
		public static int GetBoxHeaderY(int boxTop)
		{
			return boxTop - 16;
		}
		
		/// <summary>
		/// A box footer sits 4 pixels below the box bottom.
		/// </summary>
		public static int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + 4;
		}
		
		public void  DrawCommand(Graphics g, string str, int x, int y, bool active, bool cursor) 
		{
			DrawCommand(g, str, x, y, 0, active, 1, cursor);
		}
		
		public void  DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, bool cursor) 
		{
			DrawCommand(g, str, x, y, anchor, active, 1, cursor);
		}
		
		/// <summary>
		/// The two shorter overloads fill in anchor 0 and margin 1. All of them pass this form and
		/// loopCounter_ on to the shared drawing routine.
		/// </summary>
		public void  DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor) 
		{
			apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, this, loopCounter_);
		}
		
		private void  DrawMeter(Graphics g, int x, int y, int value, int max) 
		{
			DrawMeter(g, x, y, value, max, 40, false);
		}
		
		private void  DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum) 
		{
			DrawMeter(g, x, y, value, max, scaleNum, false);
		}
		
		/// <summary>
		/// Draws scaleNum one-pixel ticks two pixels apart inside a dark frame. Each tick stands
		/// for max/scaleNum units and fills up to 4 pixels from the bottom. max must be at least
		/// scaleNum, or per becomes 0 and is used as a divisor. With rev set, filling starts from
		/// the right.
		/// </summary>
		private void  DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool rev) 
		{
			value = AppData.Clamp(value, 0, max);
			// The -28 and -2 are cancelled by the offsets below, so the frame's top-left is the x
			// and y passed in.
			x -= 28;
			y -= 2;
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(x + 28, y + 2, scaleNum * 2 + 3, 8f);
			g.SetColor(Graphics.GetColorOfRGB(64, 64, 64));
			g.FillRect(x + 29, y + 3, scaleNum * 2 + 1, 6f);
			int per = max / scaleNum;
			int num = value;
			int dx = x + 30;
			if (rev)
			{
				dx += (scaleNum - 1) * 2;
			}
			for (int i = 0; i < scaleNum; i++)
			{
				
				int barHeight = 4;
				g.SetColor(Graphics.GetColorOfRGB(32, 32, 32));
				g.FillRect(dx, y + 4, 1f, barHeight);
				// For example, with max=100, scaleNum=40 (per=2) and value=5, the first ticks get
				// 4, 4 and 2 pixels. The fourth gets -2 and is skipped because num is already
				// spent.
				int rate = AppData.ClampMax(num * barHeight / per, barHeight);
				if (rate > 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(64, 255, 128));
					g.FillRect(dx, y + 4 + barHeight - rate, 1f, rate);
				}
				num -= per;
				
				
				if (rev)
				{
					dx -= 2;
				}
				else
				{
					dx += 2;
				}
			}
		}
		
		/// <summary>
		/// Bus-boarding overlay. It darkens the whole screen, draws a titled window over a
		/// scrolling strip, and moves each member across from the left as frame grows.
		/// </summary>
		public static void  Draw_moveToBus(Graphics g, int frame)
		{
			
			int WINDOW_W = 190;
			
			int WINDOW_H = 106;
			
			GameView vw = GameView.GetInstance();
			// The dim alpha rises with frame, from 0 to 180 as frame goes from 0 to 100.
			int rate_h = GameUtil.RateConvert(frame, 0, 100, 0, 180, true);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, rate_h));
			int bx = g.GetOriginX();
			int by = g.GetOriginY();
			// The origin is reset to 0,0 so the dim rectangle covers the full game area, then
			// restored for the drawing that follows.
			g.SetOrigin(0, 0);
			g.FillRect(0f, 0f, vw.GetGameWidth(), vw.GetGameHeight());
			g.SetOrigin(bx, by);
			AppData app = AppData.GetInstance();
			UserData usrData = UserData.GetInstance();
			int shift_y = 4;
			app.DrawWindow(g, WINDOW_W, WINDOW_H, -15, "バスに乗り込み中", 3 + shift_y);
			app.DrawBox(g, 30, 80 + shift_y, 209, 80 + shift_y + 71);
			int DISP_X = 32;
			int DISP_Y = 91;
			int CLIP_W = 176;
			g.ClipRect(32f, 91f, 175f, 72f, true);
			DISP_Y = 93 + shift_y;
			{
				for (int idx_ = 0; idx_ < 3; idx_++)
				{
					g.DrawImage(app.resCom2_.img[184], 0 + 80 * idx_, DISP_Y);
				}
			}
			g.PopClip();
			int BALL_OFS_X = 0;
			int ofs_y = 158 + shift_y;
			// Walking pose cycles through 0..3, changing every 4 frames.
			int ball_frame = frame % 16 / 4;
			app.DrawSeb(g, MOVETOBUS_END, ofs_y - 4, app.resCom2_.seb[46], app.resCom2_.img[50], 1);
			g.ClipRect(32f, 70 + shift_y, 179f, 126f, true);
			for (int idx = 0; idx < usrData.memberPDataist_.Size(); idx++)
			{
				data.PlayerData plData = (data.PlayerData)usrData.memberPDataist_.ElementAt(idx);
				// Members start 15 pixels apart and move 2 pixels per frame. For example, at frame
				// 10 member 1 is at 25-15+20 = 30 and is drawn, because only positions from 25 to
				// MOVETOBUS_END are shown.
				BALL_OFS_X = 25 - idx * 15 + 2 * frame;
				if (BALL_OFS_X >= 25 && BALL_OFS_X <= MOVETOBUS_END)
				{
					usrData.SetDispPlayerData(0, usrData.selectUniform_, plData.faceImg_, ball_frame, 1);
					usrData.DrawDispPlayer(g, BALL_OFS_X, ofs_y);
				}
			}
			g.PopClip();
		}
		
		/// <summary>
		/// Pre-match overlay for the teams in usrData.gm_. It draws a header that depends on join,
		/// a name bar with uniforms and home/away markers, the stadium, three players per side, and
		/// a stats panel for each team.
		/// </summary>
		public static void  Draw_battlePic(Graphics g, int frame) 
		{
			GameView vw = GameView.GetInstance();
			
			int bx = g.GetOriginX();
			int by = g.GetOriginY();
			g.SetOrigin(0, 0);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, 180));
			g.FillRect(GameForm.VIEW_X, 0f, GameForm.VIEW_W, vw.GetGameHeight());
			g.SetOrigin(bx, by);
			AppData app = AppData.GetInstance();
			UserData usrData = UserData.GetInstance();
			int MATCHINFO_FRAME_X = 0;
			int WINDOW_OFS_X = 0;
			int win_dy;
			int ofs_y;
			int window_x;
			int y;

			data.TeamData teamHome = app.tData_[usrData.gm_.teamId_[0]];
			data.TeamData teamAway = app.tData_[usrData.gm_.teamId_[1]];
			int join = usrData.GetMatchInfoJoin();
			if (join == 0)
			{
				win_dy = 25;
				app.frmGame_.Draw_stadiumName(g, win_dy, 120);
			}
			else if (join == 1)
			{
				QuestMatchData qd = app.qmData_[usrData.selectQmId_];
				win_dy = 9;
				usrData.gm_.Draw_timeMessageWindow(g, win_dy, 222, 1, 120);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				// battleQmIndex_ is zero-based, so 1 is added to show the round number.
				g.DrawString(LT("<0>  <1>回戦", qd.name_ + "\t" + (usrData.battleQmIndex_ + 1)), 120, win_dy + 3, 2);
				win_dy = 32;
				app.frmGame_.Draw_stadiumName(g, win_dy, 120);
			}
			MATCHINFO_FRAME_X = GameUtil.RateConvert(frame, 10, 18, 120, 0, true);
			MATCHINFO_FRAME_X = 0;
			ofs_y = 4;
			g.SetColor(Graphics.GetColorOfRGB(0, 162, 35));
			g.FillRect(ofs_y, 61, 232f, 17f);
			g.SetColor(Graphics.GetColorOfRGB(3, 59, 63));
			g.DrawLine(ofs_y - 1, 61, ofs_y - 1, 61 + 16, 1f);
			g.DrawLine(ofs_y + 232, 61, ofs_y + 232, 61 + 16, 1f);
			g.DrawLine(ofs_y - 1, 61 - 1, ofs_y + 232, 61 - 1, 1f);
			app.DrawSeb(g, 7, 61 + 4, app.resCom2_.seb[28], app.resCom2_.img[33], teamHome.uniform_);
			app.DrawSeb(g, 221 + MATCHINFO_FRAME_X, 61 + 4, app.resCom2_.seb[28], app.resCom2_.img[33], teamAway.uniform_);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(teamHome.name_, 65, 61 + 3, 2);
			g.DrawString(teamAway.name_, 177 + MATCHINFO_FRAME_X, 61 + 3, 2);
			g.DrawImage(app.resCom2_.img[58], 112, 65);
			int plus = 0;
			// plus is 1 when homeAway_ is 1. The left marker uses plus and the right uses 1-plus,
			// so the two markers always show different cells.
			if (usrData.gm_.homeAway_ == 1)
			{
				plus = 1;
			}
			
			app.DrawSeb(g, 2, 61 - 10, app.resCom2_.seb[51], app.resCom2_.img[60], plus);
			app.DrawSeb(g, 215, 61 - 10, app.resCom2_.seb[51], app.resCom2_.img[60], 1 - plus);
			ofs_y = 93;
			{
				for (int idx_ = 0; idx_ < 3; idx_++)
				{
					g.DrawImage(app.resCom2_.img[184], 0 + 80 * idx_, ofs_y);
				}
			}
			int home_stadiumSeq = 0;
			int stadiumSeq = 0;
			// stadiumSeq is the stadium sprite's x position (57 for a home game, 183 otherwise).
			// home_stadiumSeq picks the sprite and image of the home or away team's stadium.
			if (usrData.gm_.homeAway_ == 0)
			{
				stadiumSeq = 57;
				home_stadiumSeq = teamHome.stadium_;
			}
			else
			{
				stadiumSeq = 183;
				home_stadiumSeq = teamAway.stadium_;
			}
			app.DrawSeb(g, stadiumSeq, 147, app.resCom2_.seb[101 + home_stadiumSeq], app.resCom2_.img[185 + home_stadiumSeq], 0);
			// The pose alternates every 5 frames: in phase 0 players use pose 0, otherwise pose 4.
			// The last argument of SetDispPlayerData is 1 for the home side and 2 for the away
			// side.
			int ball_frame = frame % 10 / 5;
			{
				for (int idx_ = 0; idx_ < 3; idx_++)
				{
					if (ball_frame == 0)
					{
						usrData.SetDispPlayerData(0, teamHome.bodyImg_, teamHome.memberFaceId_[idx_], ball_frame, 1);
					}
					else
					{
						usrData.SetDispPlayerData(4, teamHome.bodyImg_, teamHome.memberFaceId_[idx_], 0, 1);
					}
					usrData.DrawDispPlayer(g, 37 + idx_ * 20, ofs_y + 63);
				}
			}
			{
				for (int idx_ = 0; idx_ < 3; idx_++)
				{
					if (ball_frame == 0)
					{
						usrData.SetDispPlayerData(0, teamAway.bodyImg_, teamAway.memberFaceId_[idx_], ball_frame, 2);
					}
					else
					{
						usrData.SetDispPlayerData(4, teamAway.bodyImg_, teamAway.memberFaceId_[idx_], 0, 2);
					}
					usrData.DrawDispPlayer(g, 163 + idx_ * 20, ofs_y + 63);
				}
			}
			ofs_y = 4;
			y = 174;
			// Panel 0 shows the home team at x 4 and panel 1 the away team at x 129. Each has
			// three 17-pixel rows.
			for (int i = 0; i < 2; i++)
			{
				ofs_y = 4;
				y = 174;
				if (i == 1)
				{
					ofs_y = 129;
				}
				data.TeamData teamWork = null;
				if (i == 0)
				{
					teamWork = teamHome;
				}
				else if (i == 1)
				{
					teamWork = teamAway;
				}
				g.SetColor(Graphics.GetColorOfRGB(0, 124, 27));
				g.FillRect(ofs_y, y, 107f, 17f);
				g.SetColor(Graphics.GetColorOfRGB(0, 162, 35));
				g.FillRect(ofs_y, y + 17, 107f, 17f);
				g.SetColor(Graphics.GetColorOfRGB(0, 124, 27));
				g.FillRect(ofs_y, y + 34, 107f, 17f);
				g.SetColor(Graphics.GetColorOfRGB(3, 59, 63));
				g.DrawLine(ofs_y - 1, y, ofs_y - 1, y + 51, 1f);
				g.DrawLine(ofs_y + 107, y, ofs_y + 107, y + 51, 1f);
				g.DrawLine(ofs_y - 1, y + 51, ofs_y + 107, y + 51, 1f);
				// League matches (join 0) show the team's league rank from sum[7]; other matches
				// show its rating warPotential_ instead.
				if (join == 0)
				{
					int[] sum = usrData.GetLeagueData(teamWork.id_);
					if (Jp())
					{
						WINDOW_OFS_X = 0;
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString("ﾘｰｸﾞ", ofs_y + 19 + WINDOW_OFS_X, y + 3);
						app.DrawNumImage(g, 30, sum[7], ofs_y + 77 + WINDOW_OFS_X, y + 3, 0, 4);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
						g.DrawString("位", ofs_y + 79 + WINDOW_OFS_X, y + 3);
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString("ﾘｰｸﾞ", ofs_y + 9, y + 3);
						int ofs;
						ofs = 77;
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
						SetFontSize(g, 10);
						g.DrawString("位", ofs_y + ofs - 30 + 6, y + 3 + 2);
						ResetFontSize(g);
						app.DrawNumImage(g, 30, sum[7], ofs_y + ofs + 9 + 3, y + 3, 0, 2);
					}
				}
				else
				{
					int warP = teamWork.warPotential_;
					WINDOW_OFS_X = 0;
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					SetFontSize(g, 10);
					if (Jp())
					{
						g.DrawString("ﾁｰﾑ評価", ofs_y + 19 + WINDOW_OFS_X, y + 3);
					}
					else
					{
						g.DrawString("ﾁｰﾑ評価", ofs_y + 19 + WINDOW_OFS_X - 6, y + 3 + 1);
					}
					ResetFontSize(g);
					if (Jp())
					{
						app.DrawNumImage(g, 30, warP, ofs_y + 77 + WINDOW_OFS_X + 8 - 8 + 2, y + 3, 0, 2);
					}
					else
					{
						app.DrawNumImage(g, 30, warP, ofs_y + 77 + WINDOW_OFS_X + 8 - 8 + 2 + 1, y + 3, 0, 2);
					}
				}
				WINDOW_OFS_X = 0;
				g.DrawImage(app.resCom2_.img[57], ofs_y + 37 + WINDOW_OFS_X, y + 17 + 4);
				// The rank index comes from the team's own warPotential_ and is shown plus one,
				// with its name underneath.
				int ri = usrData.GetRankIndex(teamWork.warPotential_);
				app.DrawNumImage(g, 35, ri + 1, ofs_y + 53 + WINDOW_OFS_X + 2, y + 17 + 4 + 1, 0, 1);
				WINDOW_OFS_X = 0;
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(UserData.RANK_NAME[ri], ofs_y + 53 + WINDOW_OFS_X, y + 34 + 3, 2);
			}
		}
		
		/// <summary>
		/// Forwards with 4 as the last argument.
		/// </summary>
		public static void  Draw_upParam(Graphics g, int seb, int dx, int dy, int cnt)
		{
			Draw_upParam(g, seb, dx, dy, cnt, 4);
		}

	}
}
