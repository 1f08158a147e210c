/*
 * Draws the team edit screen for one frame into g, inside a window sized for either the soccer
 * form or the game form. The value of phase_ decides which of four sections appear: the top menu,
 * the one-line help bar, the formation grid and the member grid. Transition phases draw two
 * sections at once while phaseCnt_ slides their positions. Cursor values in et_cur, the scroll row
 * in scrollValue_ and the lists editTest_formation, editTest_team, editTest_category and
 * memberPDataist_ are only read here. One clip rectangle is pushed at the start and popped at the
 * end, with short nested clips around each face portrait.
 */
using java.util;

namespace game
{
	public partial class UserData
	{
		/// <summary>
		/// App-wide data this method draws through: team table tData_, the window, box, number and
		/// sprite helpers, and the shared image and sprite resources in resCom2_.
		/// </summary>
		private main.AppData apdat_;

		public void Draw_edit(bririlin.unity.ui.Graphics g, bool isSoccerForm)
		{
			data.TeamData teamData = this.apdat_.tData_[this.gm_.teamId_[0]];
			int x0;
			int y0;
			int x;
			// All four coordinates start at zero; each section below sets x0 and y0 itself before
			// using them.
			int y = y0 = (x = (x0 = 0));
			int viewY = 0;
			// The soccer form gets a window 4 pixels taller than the game form for the same
			// VIEW_Y, and each form uses its own VIEW_Y as the top of the drawing area.
			if (isSoccerForm)
			{
				viewY = form.SoccerForm.VIEW_Y;
				this.apdat_.DrawWindow2(g, 240, 240 - form.SoccerForm.VIEW_Y + 2 + 2, 9, viewY);
			}
			else
			{
				viewY = form.GameForm.VIEW_Y;
				this.apdat_.DrawWindow2(g, 240, 240 - form.GameForm.VIEW_Y, 11, viewY);
			}
			// Everything after this is clipped to x 4..236 and from viewY down to y 236. The
			// matching PopClip is the last statement, so any early return added later must pop
			// this clip as well.
			g.ClipRect(4f, viewY, 232f, 236 - viewY, true);
			// Top menu section. Phases 9–16 are transitions that still show the menu while it
			// slides away or back in.
			if (this.phase_ == 0 || this.phase_ == 9 || this.phase_ == 10 || this.phase_ == 11 || this.phase_ == 12 || this.phase_ == 13 || this.phase_ == 14 || this.phase_ == 15 || this.phase_ == 16)
			{
				int btnW = 64;
				int gapX = 8;
				int btnH = 20;
				int gapY = 2;
				// Game form lays MENU_STR out in rows of three; each button steps 72 pixels across
				// (64 + 8) and 22 down (20 + 2).
				if (!isSoccerForm)
				{
					x0 = UserData.EDIT_POS_MENU[0][0];
					y0 = UserData.EDIT_POS_MENU[0][1];
					// Phases 9/10 slide the menu from row [0] to row [1] of EDIT_POS_MENU while
					// phaseCnt_ goes 0→4. Phases 11–13 slide it back over counts 4→8, after the
					// other grid has left during 0→4.
					if (this.phase_ == 9 || this.phase_ == 10)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_MENU[0][1], UserData.EDIT_POS_MENU[1][1], true);
					}
					else if (this.phase_ == 11 || this.phase_ == 12 || this.phase_ == 13)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 4, 8, UserData.EDIT_POS_MENU[1][1], UserData.EDIT_POS_MENU[0][1], true);
					}
					for (int j = 0; j < this.MENU_STR.Length; j++)
					{
						// Index j maps to column j % 3 and row j / 3; for example j = 4 gives x0 +
						// 72, y0 + 22.
						x = x0 + (btnW + gapX) * (j % 3);
						y = y0 + (btnH + gapY) * (j / 3);
						if (j == this.et_cur[0])
						{
							this.Draw_editButton(g, x, y, btnW, btnH, true, 0, j, true, false);
						}
						else
						{
							this.Draw_editButton(g, x, y, btnW, btnH, false, 0, j, true, false);
						}
						g.SetColor(form.SubForm.SC_WINDOW_BLACK);
						form.SubForm.SetFontSize(g, 10);
						// English labels sit one pixel lower than the other languages.
						if (bririlin.unity.util.Language.English())
						{
							g.DrawString(this.MENU_STR[j], x + btnW / 2, y + 4 + 1, 2);
						}
						else
						{
							g.DrawString(this.MENU_STR[j], x + btnW / 2, y + 4, 2);
						}
						form.SubForm.ResetFontSize(g);
						// Entry 0 gets the new-item mark when any formation is new, entry 2 when
						// any player is new.
						if (j == 0 && data.FormationData.IsExistNew())
						{
							form.SubForm.Draw_newMark(g, x + 20, y - 5, this.phaseCnt_);
						}
						else if (j == 2 && data.PlayerData.IsExistNew())
						{
							form.SubForm.Draw_newMark(g, x + 20, y - 5, this.phaseCnt_);
						}
						if (j == this.et_cur[0])
						{
							this.apdat_.resCom2_.seb[60].Draw(g, x - 1, y + 10, this.apdat_.resCom2_.img, -1);
						}
					}
				}
				else
				{
					// The soccer form draws three rows: the opponent row for cursor 0, a kickoff
					// button for cursor 1, and three buttons for cursor values 2–4.
					x0 = UserData.EDIT_POS_MENU_SOC[0][0];
					y0 = UserData.EDIT_POS_MENU_SOC[0][1];
					if (this.phase_ == 9 || this.phase_ == 10)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_MENU_SOC[0][1], UserData.EDIT_POS_MENU_SOC[1][1], true);
					}
					else if (this.phase_ == 11 || this.phase_ == 12 || this.phase_ == 13)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 4, 8, UserData.EDIT_POS_MENU_SOC[1][1], UserData.EDIT_POS_MENU_SOC[0][1], true);
					}
					else if (this.phase_ == 14)
					{
						x0 = UserData.EDIT_POS_MENU_ENE[1][0];
					}
					else if (this.phase_ == 15)
					{
						x0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_MENU_ENE[0][0], UserData.EDIT_POS_MENU_ENE[1][0], true);
					}
					else if (this.phase_ == 16)
					{
						x0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_MENU_ENE[1][0], UserData.EDIT_POS_MENU_ENE[0][0], true);
					}
					x = x0 + 26;
					y = y0;
					if (this.et_cur[0] == 0)
					{
						g.SetColor(form.SubForm.SC_WINDOW_SELECT);
						g.FillRect(x, y + 2, 164f, 17f);
						this.apdat_.resCom2_.seb[60].Draw(g, x - 1, y + 10, this.apdat_.resCom2_.img, -1);
					}
					// The opponent comes from teamId_[1], the player's own team from teamId_[0].
					data.TeamData oppTeam = this.apdat_.tData_[this.gm_.teamId_[1]];
					g.SetColor(form.SubForm.SC_WINDOW_BLACK);
					g.DrawString(oppTeam.name_, x + 81, y + 4, 2);
					// The arrow touch target is only added in phase 0. Its x offset is 0 for
					// phaseCnt_ 0–7 and 4 for 8–15, repeating every 16 counts, so the arrow bobs.
					if (this.phase_ == 0)
					{
						// With the kickoff row selected, the arrow registers a different touch
						// code and option set than it does for any other cursor value.
						if (this.et_cur[0] == 1)
						{
							surface.GameView.AddTouch(g, 1, x + 171 + this.phaseCnt_ % 16 / 8 * 4, y + 10 + 26, this.apdat_.resCom2_.seb[24], 1, 18);
						}
						else
						{
							surface.GameView.AddTouch(g, 26, x + 171 + this.phaseCnt_ % 16 / 8 * 4, y + 10 + 26, this.apdat_.resCom2_.seb[24], 1, 786433, bririlin.unity.surface.TouchOption.Create().ExtendValues(65554));
						}
					}
					x = x0 + 26;
					y = y0 + 26;
					if (this.et_cur[0] == 1)
					{
						this.Draw_editButton(g, x, y, 164, 21, true, 0, 1, true, false);
						this.apdat_.resCom2_.seb[60].Draw(g, x - 1, y + 10, this.apdat_.resCom2_.img, -1);
					}
					else
					{
						this.Draw_editButton(g, x, y, 164, 21, false, 0, 1, true, false);
					}
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 60, 183));
					// The label depends on gm_.halfTime, so the same button starts either half.
					if (!this.gm_.halfTime)
					{
						g.DrawString("前半キックオフ", x + 81, y + 4, 2);
					}
					else
					{
						g.DrawString("後半キックオフ", x + 81, y + 4, 2);
					}
					this.apdat_.DrawSeb(g, x + 19, y + 16, this.apdat_.resCom2_.seb[0], this.apdat_.resCom2_.img[2], 0);
					this.apdat_.DrawSeb(g, x + 144, y + 16, this.apdat_.resCom2_.seb[0], this.apdat_.resCom2_.img[2], 0);
					y = y0 + 52;
					// The three bottom buttons reuse MENU_STR[0..2] and the same new-mark rules,
					// but their cursor value is k + 2 because rows 0 and 1 come first.
					for (int k = 0; k < 3; k++)
					{
						x = x0 + (btnW + gapX) * (k % 3);
						if (k + 2 == this.et_cur[0])
						{
							this.Draw_editButton(g, x, y, btnW, btnH, true, 0, k + 2, true, false);
						}
						else
						{
							this.Draw_editButton(g, x, y, btnW, btnH, false, 0, k + 2, true, false);
						}
						g.SetColor(form.SubForm.SC_WINDOW_BLACK);
						form.SubForm.SetFontSize(g, 10);
						if (bririlin.unity.util.Language.English())
						{
							g.DrawString(this.MENU_STR[k], x + btnW / 2, y + 4 + 1, 2);
						}
						else
						{
							g.DrawString(this.MENU_STR[k], x + btnW / 2, y + 4, 2);
						}
						form.SubForm.ResetFontSize(g);
						if (k == 0 && data.FormationData.IsExistNew())
						{
							form.SubForm.Draw_newMark(g, x + 20, y - 5, this.phaseCnt_);
						}
						else if (k == 2 && data.PlayerData.IsExistNew())
						{
							form.SubForm.Draw_newMark(g, x + 20, y - 5, this.phaseCnt_);
						}
						if (k + 2 == this.et_cur[0])
						{
							this.apdat_.resCom2_.seb[60].Draw(g, x - 1, y + 10, this.apdat_.resCom2_.img, -1);
						}
					}
				}
				// Phase 14 registers touch code 2 with its own option, separate from the button
				// touches above.
				if (this.phase_ == 14)
				{
					surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
				}
			}
			// Help bar section: present in every phase except 6, 7 and 8, where the member grid is
			// used directly.
			if (this.phase_ == 0 || this.phase_ == 1 || this.phase_ == 9 || this.phase_ == 10 || this.phase_ == 11 || this.phase_ == 12 || this.phase_ == 13 || this.phase_ == 2 || this.phase_ == 3 || this.phase_ == 4 || this.phase_ == 5 || this.phase_ == 14 || this.phase_ == 16 || this.phase_ == 15)
			{
				if (!isSoccerForm)
				{
					x0 = UserData.EDIT_POS_TOPHELP_F[0][0];
					y0 = UserData.EDIT_POS_TOPHELP_F[0][1];
					// On the game form the bar moves to row [1] of EDIT_POS_TOPHELP_F while the
					// formation grid is open (phases 1–5). Phases 9/11/12 slide it between rows
					// over counts 0→4, and phases 10/13 slide it along EDIT_POS_TOPHELP_M for the
					// member grid.
					if (this.phase_ == 1 || this.phase_ == 2 || this.phase_ == 3 || this.phase_ == 4 || this.phase_ == 5)
					{
						x0 = UserData.EDIT_POS_TOPHELP_F[1][0];
						y0 = UserData.EDIT_POS_TOPHELP_F[1][1];
					}
					else if (this.phase_ == 9)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_TOPHELP_F[0][1], UserData.EDIT_POS_TOPHELP_F[1][1], true);
					}
					else if (this.phase_ == 11 || this.phase_ == 12)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_TOPHELP_F[1][1], UserData.EDIT_POS_TOPHELP_F[0][1], true);
					}
					else if (this.phase_ == 10)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_TOPHELP_M[0][1], UserData.EDIT_POS_TOPHELP_M[1][1], true);
					}
					else if (this.phase_ == 13)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_TOPHELP_M[1][1], UserData.EDIT_POS_TOPHELP_M[0][1], true);
					}
				}
				else
				{
					// On the soccer form the bar stays at row [1]; only the member-grid
					// transitions 10 and 13 move it.
					x0 = UserData.EDIT_POS_TOPHELP_F[1][0];
					y0 = UserData.EDIT_POS_TOPHELP_F[1][1];
					if (this.phase_ == 10)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_TOPHELP_F[1][1], UserData.EDIT_POS_TOPHELP_M[1][1], true);
					}
					else if (this.phase_ == 13)
					{
						y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_TOPHELP_M[1][1], UserData.EDIT_POS_TOPHELP_F[1][1], true);
					}
				}
				// The box spans from (x0 − 2, y0 − 11) to (x0 + 211, y0 + 11), 213 by 22 pixels.
				// The icon sits at x0 + 5 and the text starts at x0 + 28, past it.
				this.apdat_.DrawBox(g, x0 - 2, y0 - 11, x0 - 2 + 213, y0 - 11 + 22);
				g.DrawImage(this.apdat_.resCom2_.img[172], x0 + 5, y0, 0, 0, 16, 21);
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				// Formation phases and phase 12 show text tied to the current formation step
				// rather than to the top menu.
				if (this.phase_ == 1 || this.phase_ == 2 || this.phase_ == 3 || this.phase_ == 4 || this.phase_ == 5 || this.phase_ == 12)
				{
					if (this.phase_ == 5 || this.phase_ == 12)
					{
						string help;
						// Cursor 4 picks one of three texts; any value other than 0 or 1 falls to
						// the third.
						if (this.et_cur[4] == 0)
						{
							help = "ﾊﾞﾗﾝｽ重視で試合に臨みます。";
						}
						else if (this.et_cur[4] == 1)
						{
							help = "攻める意識がやや高くなります。";
						}
						else
						{
							help = "下がり目でﾃﾞｨﾌｪﾝｽします。";
						}
						g.DrawString2(help, x0 + 28, y0 + 6);
					}
					else if (this.phase_ == 1)
					{
						// et_cur[1] must be a valid index into editTest_formation. A formation
						// with flag 2 set on flag_ shows a fixed hint instead of its own explain_
						// text.
						data.FormationData formationData = (data.FormationData)this.editTest_formation.ElementAt(this.et_cur[1]);
						if (bririlin.unity.util.BitUtil.Check(formationData.flag_, 2))
						{
							g.DrawString2("左ｿﾌﾄｷｰで編集できます。", x0 + 28, y0 + 6);
						}
						else
						{
							g.DrawString2(formationData.explain_, x0 + 28, y0 + 6);
						}
					}
					else if (this.phase_ == 2)
					{
						g.DrawString2("移動元を選択してください。", x0 + 28, y0 + 6);
					}
					else
					{
						g.DrawString2("移動先を選択してください。", x0 + 28, y0 + 6);
					}
				}
				else if (!isSoccerForm)
				{
					// On the game form the help text is indexed directly by the top-menu cursor.
					g.DrawString2(this.HELP_STR[this.et_cur[0]], x0 + 28, y0 + 6);
				}
				else if (this.phase_ == 14 || this.phase_ == 16 || this.phase_ == 15)
				{
					g.DrawString2("相手ﾁｰﾑの情報です。", x0 + 28, y0 + 6);
				}
				else if (this.et_cur[0] == 0)
				{
					g.DrawString2("相手ﾁｰﾑの情報です。", x0 + 28, y0 + 6);
				}
				else if (this.et_cur[0] == 1)
				{
					if (!this.gm_.halfTime)
					{
						g.DrawString2("試合開始です!", x0 + 28, y0 + 6);
					}
					else
					{
						g.DrawString2("後半キックオフです!", x0 + 28, y0 + 6);
					}
				}
				else
				{
					// Soccer buttons carry cursor values 2–4, so 2 is subtracted to reach the same
					// HELP_STR entries the game form uses.
					g.DrawString2(this.HELP_STR[this.et_cur[0] - 2], x0 + 28, y0 + 6);
				}
			}
			// Formation grid section: shown in formation phases 1–5 and in the transitions 9, 11
			// and 12.
			if (this.phase_ == 1 || this.phase_ == 9 || this.phase_ == 11 || this.phase_ == 12 || this.phase_ == 2 || this.phase_ == 3 || this.phase_ == 4 || this.phase_ == 5)
			{
				int btnW = 60;
				int gapX = 4;
				int btnH = 18;
				int gapY = 2;
				x0 = UserData.EDIT_POS_MENU_F[0][0];
				y0 = UserData.EDIT_POS_MENU_F[0][1];
				// Phase 9 slides the grid in over counts 4→8, after the top menu has left. Phases
				// 11/12 slide it out over 0→4.
				if (this.phase_ == 9)
				{
					y0 = GameUtil.RateConvert(this.phaseCnt_, 4, 8, UserData.EDIT_POS_MENU_F[1][1], UserData.EDIT_POS_MENU_F[0][1], true);
				}
				else if (this.phase_ == 11 || this.phase_ == 12)
				{
					y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_MENU_F[0][1], UserData.EDIT_POS_MENU_F[1][1], true);
				}
				// Buttons accept touches only in phase 1; in phases 2–5 the grid is displayed but
				// not touchable.
				bool touch = false;
				if (this.phase_ == 1)
				{
					touch = true;
				}
				// The grid shows at most three rows of three starting at row scrollValue_. With
				// scrollValue_ = 2 and 14 formations, items 6–13 fill cells 0–7, and the loop
				// stops at the end of the list before reaching cell 9.
				int item = this.scrollValue_ * 3;
				while (item < this.editTest_formation.Size())
				{
					int cell = item - this.scrollValue_ * 3;
					if (cell / 3 >= 3)
					{
						break;
					}
					data.FormationData formation = (data.FormationData)this.editTest_formation.ElementAt(item);
					x = x0 + (btnW + gapX) * (cell % 3);
					y = y0 + (btnH + gapY) * (cell / 3);
					if (item == this.et_cur[1])
					{
						this.Draw_editButton(g, x, y, btnW, btnH, true, 1, item, touch, true);
					}
					else
					{
						this.Draw_editButton(g, x, y, btnW, btnH, false, 1, item, touch, true);
					}
					g.SetColor(form.SubForm.SC_WINDOW_BLACK);
					g.DrawString(formation.name_, x + btnW / 2, y + 4, 2);
					if (formation.IsNew())
					{
						form.SubForm.Draw_newMark(g, x + 20, y - 5, this.phaseCnt_);
					}
					if (item == this.et_cur[1])
					{
						// During phases 2–5 the cursor marker is drawn with img[70] through
						// DrawSeb instead of the default image set.
						if (this.phase_ == 2 || this.phase_ == 3 || this.phase_ == 4 || this.phase_ == 5)
						{
							this.apdat_.DrawSeb(g, x - 4, y + 9, this.apdat_.resCom2_.seb[60], this.apdat_.resCom2_.img[70], 0);
						}
						else
						{
							this.apdat_.resCom2_.seb[60].Draw(g, x - 4, y + 9, this.apdat_.resCom2_.img, -1);
						}
					}
					item++;
				}
				if (this.phase_ == 1)
				{
					// The scroll bar's row count rounds up: 14 formations give (14 + 2) / 3 = 5
					// rows, of which 3 are visible.
					this.apdat_.DrawVerticalScroll3(g, 221, y0, 3, 59, this.scrollValue_, (this.editTest_formation.Size() + 2) / 3, 3);
				}
			}
			// Member grid section: one column per entry of editTest_team, shown in member phases
			// 6–8 and in the transitions 10 and 13, which slide it out or in along
			// EDIT_POS_MENU_M.
			if (this.phase_ == 6 || this.phase_ == 7 || this.phase_ == 8 || this.phase_ == 10 || this.phase_ == 13)
			{
				x0 = UserData.EDIT_POS_MENU_M[0][0];
				y0 = UserData.EDIT_POS_MENU_M[0][1];
				if (this.phase_ == 10)
				{
					y0 = GameUtil.RateConvert(this.phaseCnt_, 4, 8, UserData.EDIT_POS_MENU_M[1][1], UserData.EDIT_POS_MENU_M[0][1], true);
				}
				else if (this.phase_ == 13)
				{
					y0 = GameUtil.RateConvert(this.phaseCnt_, 0, 4, UserData.EDIT_POS_MENU_M[0][1], UserData.EDIT_POS_MENU_M[1][1], true);
				}
				int cellH = 18;
				int rowGap = 0;
				int category = 0;
				int barW = 0;
				for (int l = 0; l < this.editTest_team.Length; l++)
				{
					// This is the centre x of column l, spread evenly between x0+106/n and
					// x0+212-106/n. With 4 columns that is x0+26 to x0+186, so the centres fall at
					// x0+26, x0+79, x0+132 and x0+186 after integer rounding.
					int colX = GameUtil.RateConvert(l, 0, this.editTest_team.Length - 1, x0 + 106 / this.editTest_team.Length, x0 + 212 - 106 / this.editTest_team.Length, true);
					Vector vector = this.editTest_team[l];
					// Each column's category sets its header sprite frame. The last value assigned
					// is also used by the position status and rank in display mode 2.
					category = ((java.lang.JInteger)this.editTest_category.ElementAt(l)).IntValue();
					this.apdat_.DrawSeb(g, colX - 12, y0 + 3, this.apdat_.resCom2_.seb[47], this.apdat_.resCom2_.img[51], category);
					// Cell width is 212 / n − 2. Four columns give 51, matching the 51-pixel-wide
					// slices of img[127]; five columns give 40, matching the 40-pixel slices used
					// when there are not four columns.
					int cellW = 212 / this.editTest_team.Length - 2;
					for (int j = 0; j < vector.Size(); j++)
					{
						int[] slot = (int[])vector.ElementAt(j);
						x = colX - cellW / 2;
						// Rows start under the header: row 0 is at y0 + 16 and each further row is
						// 18 pixels lower.
						y = y0 + (cellH + rowGap) * (j + 1) - 2;
						// A slot whose player value is −1 is empty. Its cell draws nothing except
						// the cursor marks further down.
						if (slot[2] != -1)
						{
							int playerIndex = slot[2];
							// Phase 8 previews a swap. The cells named by et_cur[5] and et_cur[6]
							// (column * 10 + row, so 23 is column 2, row 3) show each other's
							// player. Only the drawing is swapped; editTest_team itself is not
							// touched here.
							if (this.phase_ == 8)
							{
								int[] source = (int[])this.editTest_team[this.et_cur[5] / 10].ElementAt(this.et_cur[5] % 10);
								int[] target = (int[])this.editTest_team[this.et_cur[6] / 10].ElementAt(this.et_cur[6] % 10);
								if (playerIndex == source[2])
								{
									playerIndex = target[2];
								}
								else if (playerIndex == target[2])
								{
									playerIndex = source[2];
								}
							}
							// The value at slot[2] indexes memberPDataist_, so it must be a valid
							// member index or -1.
							data.PlayerData playerData = (data.PlayerData)this.memberPDataist_.ElementAt(playerIndex);
							bool turn = false;
							// Display mode 0 draws name buttons. The selected cell is et_cur[5] in
							// phase 6 and et_cur[6] in phase 7, and the button kind, 5 or 6,
							// follows the phase. The l * 10 + j encoding assumes fewer than 10
							// rows per column.
							if (this.editMemDispMode == 0)
							{
								if (this.phase_ == 6 && l == this.et_cur[5] / 10 && j == this.et_cur[5] % 10)
								{
									this.Draw_editButton(g, x, y, cellW, cellH, true, 5, l * 10 + j, true, turn);
								}
								else if (this.phase_ == 7 && l == this.et_cur[6] / 10 && j == this.et_cur[6] % 10)
								{
									this.Draw_editButton(g, x, y, cellW, cellH, true, 6, l * 10 + j, true, turn);
								}
								else
								{
									int kind = 5;
									if (this.phase_ == 7)
									{
										kind = 6;
									}
									this.Draw_editButton(g, x, y, cellW, cellH, false, kind, l * 10 + j, true, turn);
								}
								g.SetColor(form.SubForm.SC_WINDOW_BLACK);
								if (bririlin.unity.util.Language.Japanese())
								{
									g.DrawString(playerData.name_, x + cellW / 2, y + 3, 2);
								}
								else
								{
									// Languages other than Japanese shrink names to size 10 with
									// four columns and size 8 otherwise, nudging them down to stay
									// centred.
									if (this.editTest_team.Length == 4)
									{
										form.SubForm.SetFontSize(g, 10);
										g.DrawString(playerData.name_, x + cellW / 2, y + 3 + 1, 2);
									}
									else
									{
										form.SubForm.SetFontSize(g, 8);
										g.DrawString(playerData.name_, x + cellW / 2, y + 3 + 1 + 1, 2);
									}
									form.SubForm.ResetFontSize(g);
								}
							}
							else if (this.editMemDispMode == 1)
							{
								if (this.editTest_team.Length == 4)
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 0, 0, 51, 18);
								}
								else
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 51, 0, 40, 18);
								}
								// Each portrait is clipped to a 13 × 17 area at the cell's left;
								// the pop right after restores the outer clip.
								g.ClipRect(x, y, 13f, 17f, true);
								this.SetDispPlayerData(0, this.selectUniform_, (char)playerData.faceImg_, (char)0, 1, (char)playerData.role_, (char)0);
								this.DrawDispPlayer(g, x + 7, y + 16 + 5);
								g.PopClip();
								// Member index 0 gets a single 6-pixel bar from paramPhysical_[4].
								// Every other member gets four 4-pixel bars from
								// paramPhysical_[0..3], stacked at y + 1, 5, 9 and 13. Bar width
								// is scaled to at most cellW − 11.
								if (playerIndex == 0)
								{
									barW = data.PlayerData.GetPhyParamBarW(playerData.paramPhysical_[4], cellW - 11);
									if (this.editTest_team.Length == 4)
									{
										g.DrawImage(this.apdat_.resCom2_.img[127], x + 13, y + 1 + 5, 13, 52, barW, 6);
									}
									else
									{
										g.DrawImage(this.apdat_.resCom2_.img[127], x + 13, y + 1 + 5, 64, 52, barW, 6);
									}
								}
								else
								{
									barW = 0;
									for (int k = 0; k < 4; k++)
									{
										barW = data.PlayerData.GetPhyParamBarW(playerData.paramPhysical_[k], cellW - 11);
										if (this.editTest_team.Length == 4)
										{
											g.DrawImage(this.apdat_.resCom2_.img[127], x + 13, y + 1 + k * 4, 13, 36 + k * 4, barW, 4);
										}
										else
										{
											g.DrawImage(this.apdat_.resCom2_.img[127], x + 13, y + 1 + k * 4, 64, 36 + k * 4, barW, 4);
										}
									}
								}
							}
							else if (this.editMemDispMode == 2)
							{
								if (this.editTest_team.Length == 4)
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 0, 18, 51, 18);
								}
								else if (bririlin.unity.util.Language.English())
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 51, 18, 40, 18);
								}
								else
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 51, 18, 51, 18);
								}
								g.ClipRect(x, y, 13f, 17f, true);
								this.SetDispPlayerData(0, this.selectUniform_, (char)playerData.faceImg_, (char)0, 1, (char)playerData.role_, (char)0);
								this.DrawDispPlayer(g, x + 7, y + 16 + 5);
								g.PopClip();
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(208, 237, 246));
								this.apdat_.DrawPositionStatus(g, category, -1, x + 13 + 2, y + 3);
								// The rank is for this column's category, so the same player can
								// rank differently in another column.
								int positionRank = data.PlayerData.GetPositionRank(category, playerData);
								if (this.editTest_team.Length == 4)
								{
									this.apdat_.DrawSeb(g, x + cellW - 8 - 6, y + 15, this.apdat_.resCom2_.seb[65], this.apdat_.resCom2_.img[75], positionRank);
								}
								else
								{
									this.apdat_.DrawSeb(g, x + cellW - 8, y + 15, this.apdat_.resCom2_.seb[65], this.apdat_.resCom2_.img[75], positionRank);
								}
							}
							else if (this.editMemDispMode == 3)
							{
								if (this.editTest_team.Length == 4)
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 0, 18, 51, 18);
								}
								else if (bririlin.unity.util.Language.English())
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 51, 18, 40, 18);
								}
								else
								{
									g.DrawImage(this.apdat_.resCom2_.img[127], x, y, 51, 18, 51, 18);
								}
								g.ClipRect(x, y, 13f, 17f, true);
								this.SetDispPlayerData(0, this.selectUniform_, (char)playerData.faceImg_, (char)0, 1, (char)playerData.role_, (char)0);
								this.DrawDispPlayer(g, x + 7, y + 16 + 5);
								g.PopClip();
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(208, 237, 246));
								if (this.editTest_team.Length == 4)
								{
									this.apdat_.DrawLv(g, form.MyFormBase.LT("Lv"), x + 13 + 2 + 2, y + 3);
									g.DrawString(playerData.lv_ + string.Empty, x + cellW - 1 - 3, y + 3, 4);
								}
								else
								{
									// For English the "Lv" label is drawn 2 pixels further left in
									// narrow cells.
									this.apdat_.DrawLv(g, form.MyFormBase.LT("Lv"), x + 15 - ((!bririlin.unity.util.Language.English()) ? 0 : 2), y + 3);
									g.DrawString(playerData.lv_ + string.Empty, x + cellW - 1, y + 3, 4);
								}
							}
							else if (this.editMemDispMode == 4)
							{
								this.Draw_editButton(g, x, y, cellW, cellH, false, 0, j, false, false);
								// Salary layout depends on language and on sysSave_.ints[14]. When
								// that value is not 1, amounts of 1000 or more take a separate
								// path (DrawMoney3 in wide cells, a larger left shift in narrow
								// ones), and in wide cells the whole amount moves 1 pixel right.
								int sallay = playerData.GetSallay();
								if (this.editTest_team.Length == 4)
								{
									if (bririlin.unity.util.Language.Japanese())
									{
										this.apdat_.DrawNumImage(g, 78, (long)sallay, x + cellW - 2 - 9 - 2, y + 4, 0, 4);
										this.apdat_.DrawSeb(g, x + cellW - 2 - 9 + 1 - 2, y + 4, this.apdat_.resCom2_.seb[78], this.apdat_.resCom2_.img[105], 17);
									}
									else if (main.AppData.IsLanguageOther())
									{
										this.apdat_.DrawMoney(g, 78, (long)sallay, x + cellW - 2 - 9 - 2 + 10, y + 4, 0, 0, 4);
									}
									else
									{
										bool dollar = main.AppData.GetInstance().sysSave_.ints[14] == 1;
										int dx = 0;
										if (!dollar)
										{
											dx = 1;
										}
										if (sallay >= 1000 && !dollar)
										{
											this.apdat_.DrawMoney3(g, 78, sallay, x + cellW - 2 - 9 - 2 + 10 + dx, y + 4, 0, 0, 4);
										}
										else
										{
											this.apdat_.DrawMoney(g, 78, (long)sallay, x + cellW - 2 - 9 - 2 + 10 + dx, y + 4, 0, 0, 4);
										}
									}
								}
								else if (bririlin.unity.util.Language.Japanese())
								{
									this.apdat_.DrawNumImage(g, 78, (long)sallay, x + cellW - 2 - 2, y + 4, 0, 4);
								}
								else if (main.AppData.IsLanguageOther())
								{
									this.apdat_.DrawMoney2(g, 78, sallay, x + cellW - 2 - 2, y + 4, -1, 0, 4);
								}
								else
								{
									bool dollar = main.AppData.GetInstance().sysSave_.ints[14] == 1;
									if (dollar)
									{
										this.apdat_.DrawMoney2(g, 78, sallay, x + cellW - 2 - 2 + 2, y + 4, 0, 0, 4);
									}
									else if (sallay >= 1000)
									{
										this.apdat_.DrawMoney2(g, 78, sallay, x + cellW - 2 - 2 - 8 + 5, y + 4, -1, 0, 4);
									}
									else
									{
										this.apdat_.DrawMoney2(g, 78, sallay, x + cellW - 2 - 2 - 8 + 3, y + 4, -1, 0, 4);
									}
								}
							}
							// Modes 1–4 draw no touch button, so the whole cell is registered here
							// with code touchBase | (l * 10 + j); phase 7 uses a different base so
							// its touches are told apart from phase 6.
							if (this.editMemDispMode == 1 || this.editMemDispMode == 2 || this.editMemDispMode == 3 || this.editMemDispMode == 4)
							{
								int touchBase = 1114112;
								if (this.phase_ == 7)
								{
									touchBase = 1179648;
								}
								if (turn)
								{
									surface.GameView.AddTouch(g, 23, x, y, cellW, cellH, touchBase | l * 10 + j, bririlin.unity.surface.TouchOption.Create(16).Margin(5, 5, 5, 5));
								}
								else
								{
									surface.GameView.AddTouch(g, 23, x, y, cellW, cellH, touchBase | l * 10 + j);
								}
							}
						}
						// These marks are drawn even for empty slots, so a move can target an
						// empty position. In phase 7 the highlighted source (et_cur[5]) stays
						// tinted while the arrow follows the target (et_cur[6]).
						if (this.phase_ == 7 && l == this.et_cur[5] / 10 && j == this.et_cur[5] % 10)
						{
							this.Draw_colorRect(g, x, y, this.phaseCnt_, cellW - 1, cellH - 1);
						}
						if (this.phase_ == 6 && l == this.et_cur[5] / 10 && j == this.et_cur[5] % 10)
						{
							this.apdat_.resCom2_.seb[60].Draw(g, x - 3, y + 9, this.apdat_.resCom2_.img, -1);
						}
						else if (this.phase_ == 7 && l == this.et_cur[6] / 10 && j == this.et_cur[6] % 10)
						{
							this.apdat_.resCom2_.seb[60].Draw(g, x - 3, y + 9, this.apdat_.resCom2_.img, -1);
						}
					}
				}
			}
			// Pops the clip pushed at the start of the method.
			g.PopClip();
		}
	}
}
