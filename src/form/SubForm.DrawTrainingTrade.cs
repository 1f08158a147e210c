/*
 * Draws one frame of a sub-form, picking the layout by type_: sponsor negotiation, the
 * special-training menu, the training list, the training result animation, supervisor details or
 * change, the supervisor contract renewal prompt, or the player trade list. Types it does not
 * handle, other than TYPE_FAN_TRAINING_EF2, go to _draw5. Each branch reads form state that other
 * members advance (frame_, select_, page_, scrollValue_, ary1, training_cnt). Each branch also
 * registers touch areas through surface.GameView.AddTouch while it draws, so hit areas follow the
 * layout of the frame just drawn. Animated parts take their progress from frame_ or training_cnt,
 * measured against the FormConst timing tables.
 */
using bririlin.unity.ui;
using bririlin.unity.surface;
using main;
using System;
using game;

namespace form
{
	/// <summary>
	/// サブフォーム.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// 描画処理
		/// </summary>
		private void _draw4(bririlin.unity.ui.Graphics g)
		{
			//-------------------

			int _px = 0;
			int _py = 0;
			int _x = 0;
			int _y = 0;

			bool _b = false;
			string _str = string.Empty;
			Font font1 = g.GetFont(null);

			//------------------
			//提携フォーム
			if (this.type_ == FormConst.TYPE_FAN_SPONSOR_EF2)
			{
				// The sponsor view is timed by SP_ANIME_TIME. Indices 0 to 1 span the negotiation,
				// during which the balloons, the feeling value and the gauge advance. Indices 2 to
				// 3 span the reveal of the result line. Each helper below gets frame_ minus
				// SP_ANIME_TIME[0] and the window length, so all of them see the same elapsed
				// time.
				this.apdat_.DrawWindow(g, 228, 176, 0, "スポンサー交渉");
				this.apdat_.DrawBox(g, 12, 136, 227, 205);
				data.SponsorData _d = sponsorData_;

				//描画
				_px = 30;
				_py = 64;
				g.DrawImage(this.apdat_.resEvent_.img[7], _px, _py);
				{
					_px = 16;
					_py = 70;
					g.DrawImage(this.apdat_.resEvent_.img[8], _px, _py);
					//話しかけるキャラ
					this.Draw_chara(g, 172, 0, 0, this.frame_, _px + 26, _py + 63);
					this.Draw_chara(g, 171, 0, 0, this.frame_, _px + 44, _py + 63);

					// Element 0 of the result is a flag, and only a value of 1 shows a balloon.
					// Elements 1 and 2 then index the row and the column of EF_FEELPT_COMMENT_.
					int[] _iary = game.UserData.GetFeelPtEfCommentParam(this.frame_ - FormConst.SP_ANIME_TIME[0],
																									FormConst.SP_ANIME_TIME[1] - FormConst.SP_ANIME_TIME[0]);
					if (_iary[0] == 1)
					{
						_str = game.UserData.EF_FEELPT_COMMENT_[_iary[1]][_iary[2]];
						apdat_.DrawFukidashiBalloon(g, _str, _px + 33, _py + 24, FormConst.SC_WINDOW_BLUE);
					}
					_px = 155;
					_py = 70;
					g.DrawImage(this.apdat_.resEvent_.img[8], _px, _py);
					// The sponsor's own character is drawn on the right panel, whose top-left
					// corner is (155, 70).
					data.SponsorData.Draw_sponsorChara(g, _d.charaIndex_, _px + 35, _py + 63);
					//交渉吹き出し
					int _kimochi = game.UserData.GetFeelPtEf(this.frame_ - FormConst.SP_ANIME_TIME[0],
																									FormConst.SP_ANIME_TIME[1] - FormConst.SP_ANIME_TIME[0]);
					// _kimochi is the feeling value for the current elapsed time, handed to the
					// balloon at (189, 94).
					this.apdat_.DrawFukidashiKimochi(g, 189, 94, _kimochi, 78);
					//気持ちが上がる　白い文字で映る
					int[] _iup = game.UserData.GetAddFeelPtEf(this.frame_ - FormConst.SP_ANIME_TIME[0],
																										FormConst.SP_ANIME_TIME[1] - FormConst.SP_ANIME_TIME[0]);
					int _yshake = 0;
					int _ax;
					int _ay;
					int _sprW;
					// Element 0 of _iup selects the gain display. A value of 0 hides it, 1 shows
					// it with sprite indices 78 and 105, and 2 switches to 35 and 103 and adds a
					// shake. Element 1 is the number shown.
					if (_iup[0] >= 1)
					{
						_yshake = 0;
						_ax = 78;
						_ay = 105;
						//シェイク
						if (_iup[0] == 2)
						{
							// The shake alternates every four frames. For frame_ % 8 of 0 to 3 the
							// offset is 0; for 4 to 7 it is 4 / 4 = 1, times -2. The text
							// therefore jumps 2 pixels up and back.
							_yshake = this.frame_ % 8 / 4 * -2;
							_ax = 35;
							_ay = 103;
						}

						// _sprW is the gap from the number's anchor at x 208 back to the label
						// sprite. For a GetFig result of 3 it is 3 * 8 + 8 + 2 = 34, which puts
						// the label at x 174.
						_sprW = main.AppData.GetFig(_iup[1]) * 8 + 8 + 2;
						_y = 76;
						_x = 208;
						// The number and the label share _y + _yshake, so both move together
						// during the shake.
						this.apdat_.DrawNumImage(g, _ax, _iup[1], _x, _y + _yshake, 0, 4);
						this.apdat_.DrawSeb(g, _x - _sprW,
																			 _y + _yshake,
																		   this.apdat_.resCom2_.seb[_ax],
																	     this.apdat_.resCom2_.img[_ay],
																	     14);
					}

					//判定結果表示
					_py = 153;
					int _h;
					//交渉中
					if (this.frame_ < FormConst.SP_ANIME_TIME[1])
					{
						// Until SP_ANIME_TIME[1] this line shows the sponsor's name; after that
						// the result text replaces it.
						g.SetColor(FormConst.SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.LT("<0>と交渉中", _d.name_), 120.0f, _py, 2);
					}
					else
					{
						// _h is the clip height for the result text. It comes from frame_ between
						// SP_ANIME_TIME[2] and [3], mapped onto 0 to 14, so the 14-pixel line is
						// uncovered from its top edge down as the reveal runs.
						_h = game.GameUtil.RateConvert(this.frame_, FormConst.SP_ANIME_TIME[2], FormConst.SP_ANIME_TIME[3], 0, 14, true);
						g.ClipRect(0, _py, 240, _h, true);
						_str = game.UserData.GetFeelPtEfRetStr(game.UserData.NEGOTIATE_RESULT_DISPVALUE[3]);
						// The fourth entry of NEGOTIATE_RESULT_DISPVALUE chooses both the text and
						// its colour; a value of 100 or more switches from black to blue.
						if (game.UserData.NEGOTIATE_RESULT_DISPVALUE[3] < 100)
						{
							g.SetColor(FormConst.SC_WINDOW_BLACK);
						}
						else
						{
							g.SetColor(FormConst.SC_WINDOW_BLUE);
						}

						g.DrawString(_str, 120.0f, _py, 2);
						// This PopClip pairs with the ClipRect above. Without it, later drawing in
						// this frame would stay clipped to the text row.
						g.PopClip();
					}

					//左端からの距離　上端からの距離　横幅　縦幅
					//交渉係数ゲージ
					_x = 41;
					_y = 169;
					// The gauge fill follows the negotiation window: frame_ between
					// SP_ANIME_TIME[0] and [1] maps onto 0 to 156 pixels. That fits inside the
					// 158-pixel black bed at x 41, leaving one pixel of border on each side.
					_h = game.GameUtil.RateConvert(this.frame_, FormConst.SP_ANIME_TIME[0], FormConst.SP_ANIME_TIME[1], 0, 156, true);
					//黒塗りつぶし
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.FillRect(_x, _y + 1, 158, 10);
					//枠線
					g.SetColor(Graphics.GetColorOfRGB(115, 175, 188));
					g.DrawRect(_x, _y + 1, 157, 9);
					//係数表示
					g.SetColor(Graphics.GetColorOfRGB(0, 254, 0));
					g.FillRect(_x + 1, _y + 2, _h, 8);
					//交渉判定
					_y = 206;
					// The clip is a 20-pixel band ending at y 206. Threshold markers that slide in
					// from above stay hidden until they enter this band.
					g.ClipRect(0, _y - 20, 240, 20, true);
					for (int i = 0; i < game.UserData.NEGOTIATE_RESULT_TH.Length; i++)
					{
						// Markers are spaced 50 pixels apart starting at x 70, one for each
						// NEGOTIATE_RESULT_TH entry.
						_x = 70 + 50 * i;
						int _draw = 0;
						int _val = game.UserData.NEGOTIATE_RESULT_TH[i];
						// _time is the frame at which marker i starts to drop. WAIT_TIME[i] is a
						// percentage of the negotiation window, offset from SP_ANIME_TIME[0] and
						// moved 5 frames earlier. With a 100-frame window starting at 30 and a
						// WAIT_TIME of 50, the marker starts at 50 + 30 - 5 = 75.
						int _time = (FormConst.SP_ANIME_TIME[1] - FormConst.SP_ANIME_TIME[0]) * game.UserData.WAIT_TIME[i] / 100 + FormConst.SP_ANIME_TIME[0] - 5;
						// The 10 frames after _time map onto offsets from -20 to 0, which lowers
						// the marker 20 pixels into place. Any offset of -20 or less skips the
						// marker for this frame.
						_draw = game.GameUtil.RateConvert(this.frame_ - _time, 0, 10, -20, 0, true);
						if (_draw <= -20)
						{
							continue;
						}

						this.apdat_.DrawSeb(g, _x, _y + _draw,
																	 this.apdat_.resCom2_.seb[97],
															     this.apdat_.resCom2_.img[175],
															     _val);
					}

					// This ends the marker clip opened before the loop.
					g.PopClip();
				}
				//ここまで
				surface.GameView.AddTouch(2);
				//------------------
			}
			else
			{
				//トレーニングメニュー
				if (this.type_ == FormConst.TYPE_FAN_TRAINING_TOP)
				{
					// In the training menu, select_ covers five areas: 0 to 2 are the player
					// slots, 3 is the training row and 4 is the execute button. The touch ids
					// below follow the same numbering as 131072 plus the area, so rows 3 and 4 use
					// 131075 and 131076.
					this.apdat_.DrawWindow(g, 228, 191, 0, "特別な練習");
					this.apdat_.DrawBox(g, 12, 136 - 7, 227, 205 + 8);
					_px = 14 + 16;
					_py = 57;
					g.DrawImage(this.apdat_.resEvent_.img[11], _px, _py);

					_y = 126;
					// There is one slot for each TRA_PLAYER entry. An entry of -1 marks an empty
					// slot, drawn with frame 1 of the slot sprite and no player.
					for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
					{
						// Slots are 54 pixels apart from x 66, so the first three land at 66, 120
						// and 174.
						_x = 66 + 54 * i;
						if (data.TrainingData.TRA_PLAYER[i] == -1)
						{
							this.apdat_.DrawSeb(g, _x, _y, this.apdat_.resCom2_.seb[92],
																				 this.apdat_.resCom2_.img[167], 1);
						}
						else
						{
							data.PlayerData _d = this.apdat_.pData_[data.TrainingData.TRA_PLAYER[i]];
							this.apdat_.DrawSeb(g, _x, _y, this.apdat_.resCom2_.seb[92],
																				 this.apdat_.resCom2_.img[167], 0);
							// _w4 steps through 0, 1, 2 and 3, changing every five frames over a
							// 20-frame cycle. It is passed as the animation argument of
							// SetDispPlayerData.
							int _w4 = this.frame_ % 20 / 5;

							udat_.SetDispPlayerData(0, udat_.selectUniform_, _d.faceImg_, _w4, 1);
							udat_.DrawDispPlayer(g, _x, _y - 4);
							//待機中か判定
							_b = false;
							// Players among the first 11 entries of memberPDataist_ get their role
							// badge; everyone else gets badge frame 4. IndexOf gives -1 for a
							// player who is not in the list, and -1 also passes this test.
							if (udat_.memberPDataist_.IndexOf(_d) < 11)
							{
								_b = true;
							}

							if (_b)
							{
								this.apdat_.DrawSeb(g, _x - 10, _y - 1, this.apdat_.resCom2_.seb[47],
																					 this.apdat_.resCom2_.img[51], _d.role_);
							}
							else
							{
								this.apdat_.DrawSeb(g, _x - 10, _y - 1, this.apdat_.resCom2_.seb[47],
																					 this.apdat_.resCom2_.img[51], 4);
							}
						}

						// The coloured frame marks the slot whose index matches select_.
						if (select_ == i)
						{
							udat_.Draw_colorRect(g, _x - 16, _y - 32, frame_, 31, 31);
						}

						// The slot's touch area is 92 by 62 pixels and reaches 30 pixels left of
						// and 15 pixels above the highlight frame. Its id is 131072 with the slot
						// index in the low bits.
						surface.GameView.AddTouch(g, 3, _x - 16 - 30, _y - 32 - 15, 92, 62, 131072 | i);
					}

					g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
					g.DrawLine(14, 170, 224, 170, 1.0f);
					g.DrawLine(14, 195, 224, 195, 1.0f);
					_y = 148;
					for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
					{
						_x = 66 + 54 * i;
						//選択中描画
						if (select_ == i)
						{
							// The selected name cell is 40 pixels wide and centred on the slot,
							// with arrows 25 pixels to either side of the centre.
							g.SetColor(FormConst.SC_WINDOW_SELECT);
							g.FillRect(_x - 20, _y, 40, 17);
							this.apdat_.DrawSeb(g, _x - 20 - 5, _y + 8, this.apdat_.resCom2_.seb[24],
																			 this.apdat_.resCom2_.img[27], 0);
							this.apdat_.DrawSeb(g, _x + 20 + 5, _y + 8, this.apdat_.resCom2_.seb[24],
																			 this.apdat_.resCom2_.img[27], 1);
						}

						// The name cell registers the same id as the slot area above, so both
						// areas carry slot i.
						surface.GameView.AddTouch(g, 3, _x - 20, _y - 3, 40, 23, 131072 | i);
						g.SetColor(FormConst.SC_WINDOW_BLACK);
						if (data.TrainingData.TRA_PLAYER[i] == -1)
						{
							g.DrawString("---", _x, _y + 2, 2);
						}
						else
						{
							data.PlayerData _tmpd = this.apdat_.pData_[data.TrainingData.TRA_PLAYER[i]];
							// Names use font size 10. The ResetFontSize that follows is needed so
							// later text keeps the default size.
							SetFontSize(g, 10);
							if (En())
							{
								g.DrawString(_tmpd.name_, _x, _y + 2 + 1, 2);
							}
							else
							{
								g.DrawString(_tmpd.name_, _x, _y + 2, 2);
							}

							ResetFontSize(g);
						}
					}

					//トレーニング一覧
					_py = 175;
					// The highlight for the training row starts at x 63. It is 93 pixels wide when
					// En() returns true and 85 otherwise.
					if (select_ == 3)
					{
						g.SetColor(FormConst.SC_WINDOW_SELECT);
						if ((En()))
						{
							g.FillRect(63, _py, 93, 16);
						}
						else
						{
							g.FillRect(63, _py, 85, 16);
						}
					}

					// The id 131075 is 131072 plus 3, matching the training row's select_ value.
					surface.GameView.AddTouch(g, 2, 40, _py, 160, 16, 131075, TouchOption.Create().Margin(32, 32, 0, 8));

					//表示用トレーニング
					data.TrainingData _d2 = this.apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];
					// The training shown is the trainingData_ entry at TRA_SELECT_TRA, read just
					// above.
					g.SetColor(FormConst.SC_WINDOW_BLUE);
					SetFontSize(g, 10);
					g.DrawString("ﾄﾚｰﾆﾝｸﾞ", 20, 177);
					ResetFontSize(g);
					g.SetColor(FormConst.SC_WINDOW_BLACK);
					if (En())
					{
						g.DrawString(_d2.name_, 110, 177, 2);
					}
					else
					{
						g.DrawString(_d2.name_, 110 - 4, 177, 2);
					}

					// The cost sprite sits at x 152, or at 159 when En() returns true; the number
					// and the label below are placed relative to it.
					_x = 152;
					if (En())
					{
						_x += 7;
					}

					_y = 175;
					this.apdat_.DrawSeb(g, _x, _y, this.apdat_.resCom2_.seb[83],
																	 this.apdat_.resCom2_.img[94], _d2.costType_);
					//cost表示
					if (this.udat_.ChResearchPoin(_d2.costType_, _d2.cost_))
					{
						// ChResearchPoin picks the number's sprite set: 35 when it returns true
						// for this cost type and cost, 91 otherwise. The training list below uses
						// the same rule.
						this.apdat_.DrawNumImage(g, 35, _d2.cost_, _x + 41, _y + 3, 0, 4);
					}
					else
					{
						this.apdat_.DrawNumImage(g, 91, _d2.cost_, _x + 41, _y + 3, 0, 4);
					}

					g.SetColor(Graphics.GetColorOfRGB(151, 151, 152));
					SetFontSize(g, 10);
					if (En())
					{
						g.DrawString("消費", _x + 43, 179);
					}
					else
					{
						g.DrawString("消費", _x + 43, 177);
					}

					ResetFontSize(g);
					//実行ボタン
					_py = 200;
					if (select_ == 4)
					{
						g.SetColor(FormConst.SC_WINDOW_SELECT);
						// The highlight spans x 90 to 150: 60 pixels centred on the button text at
						// x 120.
						g.FillRect(10 + 20 + 70 - 10, _py, 60, 16);
					}

					// The id 131076 is 131072 plus 4, matching select_ 4.
					surface.GameView.AddTouch(g, 2, 40, _py, 160, 16, 131076, TouchOption.Create().Margin(32, 32, 0, 12));

					g.SetColor(FormConst.SC_WINDOW_BLACK);
					g.DrawString("実行する", 120, _py + 2, 2);
					if (select_ == 4)
					{
						this.apdat_.resCom2_.seb[60].Draw(g, 10 + 20 + 70 - 14, _py + 9,
																							this.apdat_.resCom2_.img, -1);
					}
					//---------------------
					//一覧
				}
				else
				{
					if (this.type_ == FormConst.TYPE_FAN_TRAINING_T)
					{
						// The title shows page_ + 1 over a page count of (ary1.Size() - 1) / 5 +
						// 1, at five entries a page. Twelve entries give 11 / 5 + 1 = 3 pages. An
						// empty list still gives 1, because -1 / 5 truncates to 0.
						this.apdat_.DrawWindow(g, DEF_WSIZE_W6, 182, 0, MyFormBase.LT("練習リスト") + " " + (this.page_ + 1) + "/" + ((ary1.Size() - 1) / 5 + 1));

						//左ボタン
						if (this.page_ > 0)
						{
							// The left arrow appears only after the first page, and it moves up to
							// 3 pixels left over a 20-frame cycle.
							surface.GameView.AddTouch(g, 1, 44 - this.frame_ % 20 / 5, 47, apdat_.resCom2_.seb[24], 0, 16);
						}

						//右ボタン
						if (this.page_ < (ary1.Size() - 1) / 5)
						{
							// The right arrow appears while a later page exists. With 12 entries,
							// (12 - 1) / 5 = 2, so it shows on pages 0 and 1.
							surface.GameView.AddTouch(g, 1,
						193 + frame_ % 20 / 5, 47, apdat_.resCom2_.seb[24], 1, 18);
						}
						//---------------------
						_py = 53 + 7;
						g.SetColor(FormConst.SC_WINDOW_BLUE);
						g.DrawString("名前", 52, _py);
						g.DrawString("消費ﾎﾟｲﾝﾄ", 230 - 22, _py, 4);
						//5個
						_py = 56 + 7;
						this.apdat_.DrawBox(g, 14, _py, 222, _py + 87 + 5);
						g.SetColor(FormConst.SC_WINDOW_BLACK);
						_x = 23;
						// The loop starts at the page's first entry and stops after five rows or
						// at the end of the list, whichever comes first.
						for (int i = 5 * this.page_; i < ary1.Size(); i++)
						{
							int _i = i - 5 * this.page_;
							if (_i >= 5)
							{
								break;
							}

							data.TrainingData _d = (data.TrainingData)ary1.ElementAt(i);
							// _i is the row within the page, so rows step down 17 pixels from _py
							// + 15.
							_y = _py + 15 + _i * 17;
							//--------------------
							//トレーニングアイコン
							this.Draw_trainingIcon(g, _d.icon_, _x, _y);

							// Here select_ is relative to the page, so the selected absolute index
							// is select_ + page_ * 5. With page_ 1 and select_ 2, that is entry 7.
							if (i == (select_ + this.page_ * 5))
							{
								g.SetColor(Graphics.GetColorOfRGB(247, 203, 125));
								g.FillRect(_x + 16 + 2, _y, 176, 16);
							}

							// The touch id carries the row within the page, which matches the
							// page-relative select_.
							surface.GameView.AddTouch(g, 11, _x + 16 - 16, _y, 192, 16, 131072 | _i, TouchOption.Create(16).Margin(30, 0, 0, 0));
							g.SetColor(FormConst.SC_WINDOW_BLACK);
							g.DrawString(_d.name_, _x + 16 + 2, _y + 2);
							this.apdat_.DrawSeb(g, _x + 138, _y + 1, this.apdat_.resCom2_.seb[83],
																			 this.apdat_.resCom2_.img[94], _d.costType_);
							//cost表示
							if (this.udat_.ChResearchPoin(_d.costType_, _d.cost_))
							{
								this.apdat_.DrawNumImage(g, 35, _d.cost_, _x + 138 + 46, _y + 4, 0, 4);
							}
							else
							{
								this.apdat_.DrawNumImage(g, 91, _d.cost_, _x + 138 + 46, _y + 4, 0, 4);
							}

							// When IsNew() is true, a new-entry mark is drawn to the left of the
							// icon.
							if (_d.IsNew())
							{
								Draw_newMark(g, _x - 5, _y + 2, frame_);
							}

							if (i == (this.select_ + this.page_ * 5))
							{
								this.apdat_.resCom2_.seb[60].Draw(g, _x - 6, _y + 9, this.apdat_.resCom2_.img, -1);
							}
						}

						//------------------
						_py = 159;
						this.apdat_.DrawBox(g, 14, _py, 222, _py + 45);
						// The detail panel reads the selected entry, so select_ + page_ * 5 must
						// stay below ary1.Size(). On a last page with fewer than five entries,
						// select_ must therefore stay below the number of rows shown.
						data.TrainingData _tmpd2 = (data.TrainingData)ary1.ElementAt(this.select_ + this.page_ * 5);
						for (int i = 0; i < 5; i++)
						{
							// The five ability cells form a two-row grid, filled column by column.
							// i / 2 picks the column, 67 pixels apart, and i % 2 picks the row, 21
							// pixels apart. So i 0 and 1 sit at x 49, 2 and 3 at x 116, and 4 at x
							// 183 on the top row.
							_x = 49 + 67 * (i / 2);
							_y = _py + 14 + 21 * (i % 2);
							g.SetColor(Graphics.GetColorOfRGB(197, 255, 183));
							g.FillRect(_x, _y, 34, 18);
							//星
							int _pos2 = (_tmpd2.eff_[i][0] + _tmpd2.eff_[i][1]) / 2;
							// _pos2 is the mean of the two eff_ values for ability i, using
							// integer division. Only a positive mean draws up marks, and their
							// count comes from GetTrainingAddParamNum.
							if (_pos2 > 0)
							{
								int _cnt = data.TrainingData.GetTrainingAddParamNum(_pos2);
								this.Draw_up(g, _x + 4, _y + 5, _cnt, 1);
							}

							//必要能力
							this.apdat_.DrawSeb(g, _x - 28, _y + 3, this.apdat_.resCom2_.seb[75],
																			 this.apdat_.resCom2_.img[122], i);
						}

						//---------------------
						//練習演出フォーム
					}
					else
					{
						if (this.type_ == FormConst.TYPE_FAN_TRAINING_EF2)
						{
						}
						else
						{
							if (this.type_ == FormConst.TYPE_FAN_TRAINING_EF3)
							{
								// The training result is timed by training_cnt against
								// TRA_ANIME_TIME2. Indices 0 to 1 span the per-ability gain
								// display and the progress gauge, and the completion image appears
								// from index 1 on. Index 2 ends the character animation, and
								// indices 3 to 4 span the change of the stat bars.
								this.apdat_.DrawWindow(g, 228, 176, 0, "特別な練習");
								this.apdat_.DrawBox(g, 12, 136, 227, 205);

								//-----------------------
								data.TrainingData _tmpd1 = this.apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];
								// _iary holds one x offset per ability label, subtracted from the
								// label position. When IsLanguageJpBase(false) is true, every
								// label uses 12 instead.
								int[] _iary = new int[] {8, 11, 13, 9, 11};

								_px = 30;
								_py = 64;
								g.DrawImage(this.apdat_.resEvent_.img[11], _px, _py);
								int _w6 = 0;
								// Empty slots (-1) are skipped entirely, so no portrait and no
								// gain text is drawn for them.
								for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
								{
									_x = 66 + 54 * i;
									_y = 133;
									if (data.TrainingData.TRA_PLAYER[i] == -1)
									{
										continue;
									}

									data.PlayerData _d = null;
									int _w4 = 0;
									int _w3 = 0;
									int _w2 = 0;
									_d = this.apdat_.pData_[data.TrainingData.TRA_PLAYER[i]];
									// Before TRA_ANIME_TIME2[2], SetWinCharaTraining fills WIN_CHA
									// from training_cnt and the training's tMode_. Its entries 0
									// and 2 become the first and fourth arguments of
									// SetDispPlayerData, and entry 1 becomes the vertical offset.
									// Afterwards both arguments are 0 and the offset stays 0.
									if (training_cnt < FormConst.TRA_ANIME_TIME2[2])
									{
										this.SetWinCharaTraining(training_cnt, _tmpd1.tMode_);
										_w3 = WIN_CHA[0];
										_w4 = WIN_CHA[2];
										_w2 = WIN_CHA[1];
									}
									else
									{
										_w3 = 0;
										_w4 = 0;
									}

									this.apdat_.DrawSeb(g, _x, _y - 4 + 1, this.apdat_.resCom2_.seb[0],
																						 this.apdat_.resCom2_.img[2], 4);
									udat_.SetDispPlayerData(_w3, udat_.selectUniform_, _d.faceImg_, _w4, 1);
									udat_.DrawDispPlayer(g, _x, _y - 4 + _w2);

									//上昇能力値
									//アニメーション開始
									if ((training_cnt >= FormConst.TRA_ANIME_TIME2[0]) &&
											(training_cnt < FormConst.TRA_ANIME_TIME2[1]))
									{
										// _it counts the frames since the gain display began, and
										// each ability gets a 25-frame step. _it2 is therefore the
										// ability index and _it3 the phase inside its step: at an
										// _it of 60, _it2 is 2 and _it3 is 10.
										int _it = training_cnt - FormConst.TRA_ANIME_TIME2[0];
										int _it2 = _it / (25);
										int _it3 = _it % (25);
										int _ex = _x - 13;
										int _ey = 88 - 1;
										//アニメーション中盤でテキスト消し
										if (_it3 >= FormConst.TRA_AT2[0])
										{
											//x位置　y位置 横幅 縦幅
											g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
											// Once _it3 reaches TRA_AT2[0], a 30 by 12 box with
											// the current ability's label is drawn at y 87,
											// starting 13 pixels left of the slot centre.
											g.DrawRect(_ex, _ey, 30, 12);
											g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
											g.FillRect(_ex + 1, _ey + 1, 29, 11);
											// _it2 indexes the five-entry _iary. This branch
											// therefore relies on TRA_ANIME_TIME2[1] - [0] staying
											// within five steps, that is 125 frames.
											int _iy = _iary[_it2];
											if (main.AppData.IsLanguageJpBase(false))
											{
												_iy = 12;
											}

											this.apdat_.DrawSeb(g, _ex + 15 - _iy, _ey - 1, this.apdat_.resCom2_.seb[75],
																						 this.apdat_.resCom2_.img[122], _it2);
										}

										_w6 = data.TrainingData.TRA_UPPARAM_DISP[i][_it2];
										// _py goes from 12 to 0 as _it3 goes from TRA_AT[0] to
										// TRA_AT[1]. The clip below is 12 pixels tall, so the gain
										// number rises into view from the bottom of its box.
										_py = game.GameUtil.RateConvert(_it3, FormConst.TRA_AT[0], FormConst.TRA_AT[1], 12, 0, true);
										g.ClipRect(_ex, _ey + 15, 51, 12, true);
										// Gains below 10 use sprite set 78, and larger gains use
										// 35.
										if ((_w6 < 10))
										{
											Draw_upParam(g, 78, _ex + 6, _ey + 15 + _py, _w6, 1);
										}
										else
										{
											Draw_upParam(g, 35, _ex + 6, _ey + 15 + _py, _w6, 1);
										}

										g.PopClip();
									}
								}

								//------------------
								//トレーニングゲージ
								_x = 94;
								// The gauge width _w maps training_cnt between TRA_ANIME_TIME2[0]
								// and [1] onto 0 to 50 pixels, inside a 52-pixel bed whose top is
								// at y 133.
								_y = 132;
								//左端からの距離　上端からの距離　横幅　縦幅
								int _w = game.GameUtil.RateConvert(training_cnt, FormConst.TRA_ANIME_TIME2[0],
																									FormConst.TRA_ANIME_TIME2[1], 0, 50, true);
								//黒塗りつぶし
								g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
								g.FillRect(_x, _y + 1, 52, 10);
								//枠線
								g.SetColor(Graphics.GetColorOfRGB(115, 175, 188));
								g.DrawRect(_x, _y + 1, 51, 9);
								//係数表示
								g.SetColor(Graphics.GetColorOfRGB(0, 254, 0));
								g.FillRect(_x + 1, _y + 2, _w, 8);
								//上達判定
								if (training_cnt >= FormConst.TRA_ANIME_TIME2[1])
								{
									//丸判定
									if ((En()))
									{
										// Once the gauge window ends, the completion image
										// appears. It sits 6 pixels further left when En() returns
										// true.
										g.DrawImage(this.apdat_.resCom2_.img[188], 101, 131);
									}
									else
									{
										g.DrawImage(this.apdat_.resCom2_.img[188], 107, 131);
									}
								}

								//能力画面
								_px = 20;
								_py = 149;
								//能力欄
								g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
								// The stat table has one row per PARAM_NAME entry, 13 pixels apart
								// from y 149. Each row has a 30-pixel label column followed by one
								// 52-pixel column per player slot.
								g.DrawRect(_px, _py, 29 + 1, 56 + 0);
								for (int i = 0; i < data.PlayerData.PARAM_NAME.Length; i++)
								{
									_y = _py + 13 * i;
									// Rows are 12 pixels tall except the last, which is 13.
									int _w5 = 12;
									if (i == data.PlayerData.PARAM_NAME.Length - 1)
									{
										_w5 = 13;
									}

									g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
									g.DrawRect(_px, _y, 30, _w5 - 1);
									g.DrawLine(_px, _y + _w5, _px + 186 - 1, _y + _w5, 1.0f);
									g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
									g.FillRect(_px + 1, _y + 1, 29, _w5 - 2);

									// _w is reused here as the label offset; it no longer holds
									// the gauge width.
									_w = _iary[i];
									if (main.AppData.IsLanguageJpBase(false))
									{
										_w = 12;
									}

									this.apdat_.DrawSeb(g, _px + 15 - _w, _y - 1, this.apdat_.resCom2_.seb[75],
																					 this.apdat_.resCom2_.img[122], i);
									//for文ここから
									for (int j = 0; j < data.TrainingData.TRA_PLAYER.Length; j++)
									{
										//バーの終点
										_x = _px + 30 + 52 * j;
										// The cell outline is drawn before the empty-slot check,
										// so empty slots still show an empty cell.
										g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
										g.DrawRect(_x, _y, 51, _w5 - 1);
										if (data.TrainingData.TRA_PLAYER[j] == -1)
										{
											continue;
										}

										data.PlayerData _tmpd3 = this.apdat_.pData_[data.TrainingData.TRA_PLAYER[j]];
										int _value = 0;
										//能力値の上昇の演出　アニメーションで数値を変化させる
										//数値が実行前と実行後で違うか
										_value = game.GameUtil.RateConvert(training_cnt, FormConst.TRA_ANIME_TIME2[3],
																											FormConst.TRA_ANIME_TIME2[4], _tmpd3.paramPhysical_[i], data.TrainingData.TRA_UPPARAM[j][i], true);
										// _value moves from the stored paramPhysical_ value to
										// TRA_UPPARAM[j][i] between TRA_ANIME_TIME2[3] and [4].
										// While the two differ, the number uses sprite set 104
										// instead of 89.
										int _nx = 89;
										//数値が上昇していたら色を変える
										if (_tmpd3.paramPhysical_[i] != _value)
										{
											_nx = 104;
										}

										//バーの暗い白
										g.SetColor(Graphics.GetColorOfRGB(57, 57, 70));
										g.FillRect(_x + 1, _y + 1, 50, _w5 - 2);
										// GetPhyParamBarW turns the animated value into a bar
										// width within 50 pixels. The colour chosen next depends
										// only on the row i.
										int _gw = data.PlayerData.GetPhyParamBarW(_value, 50);
										if (i == 0)
										{
											g.SetColor(Graphics.GetColorOfRGB(252, 54, 0));
										}
										else if (i == 1)
										{
											//水色
											g.SetColor(Graphics.GetColorOfRGB(84, 188, 255));
										}
										else if (i == 2)
										{
											//緑色
											g.SetColor(Graphics.GetColorOfRGB(103, 255, 121));
										}
										else if (i == 3)
										{
											//白
											g.SetColor(Graphics.GetColorOfRGB(248, 248, 248));
										}
										else if (i == 4)
										{
											//黄色
											g.SetColor(Graphics.GetColorOfRGB(255, 251, 0));
										}

										g.FillRect(_x + 1, _y + 1, _gw, _w5 - 2);
										// The number is drawn over the bar, anchored 26 pixels
										// into the 51-pixel cell.
										this.apdat_.DrawNumImage(g, _nx, _value, _x + 26, _y + 2, 0, 2);
									}

									//-----------------------------
								}

								surface.GameView.AddTouch(2, TouchOption.Create(2));
							}
							//--------------------------
							//監督情報
							else
							{
								// Both supervisor views share one layout. TYPE_SUPERVISOR_DATA
								// shows the supervisor at udat_.selectSupervisorId_ with a policy
								// selector. TYPE_SUPERVISOR_CHANGE shows the ary1 entry at
								// select_, with arrows and a description.
								if ((this.type_ == TYPE_SUPERVISOR_DATA) 
										|| (this.type_ == FormConst.TYPE_SUPERVISOR_CHANGE))
								{
									if (this.type_ == TYPE_SUPERVISOR_DATA)
									{
										this.apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "監督");
									}
									else
									{
										if (this.type_ == FormConst.TYPE_SUPERVISOR_CHANGE)
										{
											// In the change view select_ indexes ary1 directly.
											// The title therefore passes select_ + 1 and the list
											// size to LT as two tab-separated values.
											this.apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, LT("監督 <0>/<1>", (this.select_ + 1) + "\t" + this.ary1.Size()));

											//左ボタン
											surface.GameView.AddTouch(g, 1,
																											44 - this.frame_ % 20 / 5, 37, this.apdat_.resCom2_.seb[24], 0, 16);

											//右ボタン
											surface.GameView.AddTouch(g, 1,
																											193 + this.frame_ % 20 / 5, 37, this.apdat_.resCom2_.seb[24], 1, 18);
										}
									}

									this.apdat_.DrawBox(g, 18, 44, 223, 203);
									// The enclosing condition admits only these two types, and
									// each of them has an assignment below, so _d1 is always set
									// before use.
									data.SupervisorData _d1 = null;
									if (this.type_ == TYPE_SUPERVISOR_DATA)
									{
										_d1 = this.apdat_.svisorData_[udat_.selectSupervisorId_];
									}
									else
									{
										if (this.type_ == FormConst.TYPE_SUPERVISOR_CHANGE)
										{
											_d1 = (data.SupervisorData)ary1.ElementAt(select_);
										}
									}

									_px = 23;
									_py = 62;
									g.DrawImage(this.apdat_.resCom2_.img[125], _px, _py);
									// _pos2 steps from 0 to 3, changing every four frames over a
									// 16-frame cycle, and is passed as the portrait's animation
									// argument.
									int _pos2 = this.frame_ % 16 / 4;
									this.udat_.SetDispPlayerData(0, _d1.bodyImg_, _d1.headImg_, _pos2, 1);
									this.udat_.DrawDispPlayer(g, _px + 12 + 5, _py + 27);
									//名前
									g.SetColor(FormConst.SC_WINDOW_BLACK);
									// The two name parts are joined with a tab and passed to LT
									// with a two-slot pattern.
									g.DrawString(LT("<0> <1>", _d1.name_ + "\t" + _d1.name2_), _px + 38 - 2, _py + 3);
									g.DrawImage(this.apdat_.resCom2_.img[126], _px + 10 + 38, _py + 3 + 18);
									this.apdat_.DrawNumImage(g, 79, (long)_d1.lv_, _px + 40 + 38, _py + 18, 0, 2);
									_px = 138;
									_py = 63;
									//指導力
									int _i;
									// The four research values form a 2 by 2 grid, 38 pixels apart
									// across and 18 down. Each has its type icon, with the number
									// 32 pixels to its right.
									for (_i = 0; _i < 4; _i++)
									{
										int _pt = _px + 38 * (_i % 2);
										int _pt2 = _py + 18 * (_i / 2);
										this.apdat_.DrawSeb(g, _pt, _pt2, this.apdat_.resCom2_.seb[83],
																						 this.apdat_.resCom2_.img[94], _i);
										this.apdat_.DrawNumImage(g, 35, _d1.paramResearch_[_i], _pt + 32, _pt2 + 3, 0, 4);
									}

									//------------------------
									_px = 70;
									_py = 151;
									this.apdat_.DrawBox(g, _px - 45, _py - 63, _px - 45 + 94, _py - 63 + 84);
									g.SetColor(FormConst.SC_WINDOW_BLUE);
									g.DrawString("指導", _px - 29, _py - 46);
									this.apdat_.DrawSeb(g, _px + 24, _py - 35, this.apdat_.resCom2_.seb[65],
																					 this.apdat_.resCom2_.img[75], _d1.rankPhysical_);
									//線
									g.SetColor(Graphics.GetColorOfRGB(204, 224, 255));
									g.DrawLine(_px - 41, _py - 33, _px + 46, _py - 33, 1.0f);
									_x = 71;
									_y = 151;
									this.udat_.DrawGraph_menuElement(g, _x, _y, this.udat_.playerParam1, this.udat_.playerParam2, 100);
									// GRAPH_POS gives each ability label's offset from the graph
									// origin at (71, 151).
									for (int i = 0; i < game.UserData.GRAPH_POS.Length; i++)
									{
										this.apdat_.DrawSeb(g, _x + game.UserData.GRAPH_POS[i][0],
																						 _y + game.UserData.GRAPH_POS[i][1],
																						 this.apdat_.resCom2_.seb[75],
																						 this.apdat_.resCom2_.img[122],
																						 i);
									}

									//-----------------
									//フォメ
									_px = 141;
									_py = 122;
									this.apdat_.DrawBox(g, _px - 18, _py - 34, _px - 18 + 94, _py - 34 + 84);
									// The supervisor's formation_ indexes formationData_, whose
									// own formation_ rows hold two values per player position.
									data.FormationData _d2 = this.apdat_.formationData_[_d1.formation_];
									g.SetColor(FormConst.SC_WINDOW_BLUE);
									g.DrawString("ﾌｫｰﾒｰｼｮﾝ", _px + 2, _py - 18);
									g.SetColor(FormConst.SC_WINDOW_BLACK);
									g.DrawString(_d2.name_, _px + 29, _py + 4, 2);
									//線
									g.SetColor(Graphics.GetColorOfRGB(204, 224, 255));
									g.DrawLine(_px - 16, _py - 4, _px + 73, _py - 4, 1.0f);
									//フォーメーション
									int _pitch = 75;
									int _size = 34;
									_x = _px - 8;
									_y = _py + 20;
									g.SetColor(Graphics.GetColorOfRGB(179, 255, 77));
									g.FillRect(_x, _y, _pitch, _size);
									g.SetColor(Graphics.GetColorOfRGB(142, 215, 45));
									g.DrawRect(_x, _y, _pitch - 1, _size - 1);
									int _pos3, _pos4;
									_pos3 = _pos4 = 0;
									for (int i = 0; i < _d2.formation_.Length; i++)
									{
										// Each position's second value, from 0 to 8, maps onto x
										// running from the right (_x + 65) to the left (_x + 10).
										// Its first value maps onto y inside the 34-pixel box.
										// With _x at 133, a second value of 0 lands at x 198 and 8
										// lands at x 143.
										_pos3 = game.GameUtil.RateConvert(_d2.formation_[i][1], 0, 8, _x + _pitch - 10, _x + 10, true);
										_pos4 = game.GameUtil.RateConvert(_d2.formation_[i][0], 0, 8, _y + 1 + 1, _y + _size - 1 - 2, true);
										// The first entry is pinned to _x + 3, at the left edge,
										// and drawn in its own colour.
										if (i == 0)
										{
											_pos3 = _x + 3;
											g.SetColor(Graphics.GetColorOfRGB(18, 211, 86));
										}
										else
										{
											g.SetColor(Graphics.GetColorOfRGB(6, 166, 254));
										}

										// Each dot is 3 by 3 pixels, centred on the mapped point.
										g.FillRect(_pos3 - 1, _pos4 - 1, 3, 3);
									}

									//フォーメーション対応
									if (_d2.state_ == 1)
									{
										// A state_ of 1 adds the extra image at (150, 171).
										g.DrawImage(this.apdat_.resCom2_.img[179], 150, 171);
									}

									//-------------
									_px = 24;
									_py = 176 + 11;
									this.apdat_.DrawBox(g, _px, _py - 11, _px + 193, _py - 11 + 22);
									//メッセージウィンドウ
									if (this.type_ == TYPE_SUPERVISOR_DATA)
									{
										g.SetColor(FormConst.SC_WINDOW_BLUE);
										SetFontSize(g, 10);
										if (!En())
										{
											g.DrawString("方針", 36, 193);
										}
										else
										{
											g.DrawString("方針", 36, 192);
										}

										ResetFontSize(g);
										_x = 140;
										if (En())
										{
											_x += 6;
										}

										_y = 190;
										// The policy selector is 124 pixels wide, or 108 when En()
										// returns true. With _x at 140, the fill starts at 140 -
										// 62 + 3 = 81 and is 122 wide. The arrow touches sit 5
										// pixels outside each end.
										int _w = 124;
										if (En())
										{
											_w -= 16;
										}

										g.SetColor(FormConst.SC_WINDOW_SELECT);
										g.FillRect(_x - _w / 2 + 3, _y, _w - 2, 16);
										surface.GameView.AddTouch(g, 18, _x - _w / 2 - 5, _y + 8, apdat_.resCom2_.seb[24], 0, 16, TouchOption.Create().Margin(60, 5, 20, 20));
										surface.GameView.AddTouch(g, 18, _x + _w / 2 + 5, _y + 8, apdat_.resCom2_.seb[24], 1, 18, TouchOption.Create().Margin(5, 50, 20, 20));
										// The centre touch carries 131072 with select_ in the low
										// bits. select_ also indexes TRAINING_POLICY_STR for the
										// text, so in this view it must stay within that array.
										surface.GameView.AddTouch(g, 2, _x - _w / 2 + 20, _y - 10, _w - 40, 36, 131072 | select_);

										g.SetColor(FormConst.SC_WINDOW_BLACK);
										g.DrawString(data.SupervisorData.TRAINING_POLICY_STR[this.select_], _x, _y + 2, 2);
									}
									else
									{
										if (this.type_ == FormConst.TYPE_SUPERVISOR_CHANGE)
										{
											// The clip keeps only a 20 by 19 pixel window of the
											// portrait drawn at (36, 211), so just its upper part
											// shows beside the description.
											g.ClipRect(21 + 4, 188 - 0, 20, 1 + 18, true);
											udat_.SetDispPlayerData(0, _d1.bodyImg_, _d1.headImg_, 0, 1);
											udat_.DrawDispPlayer(g, 36, 211);
											g.PopClip();
											g.SetColor(FormConst.SC_WINDOW_BLACK);
											g.DrawString2(_d1.explain_, _px + 21 + 4, _py + 6);
										}
									}

									//月給
									if (this.type_ == TYPE_SUPERVISOR_DATA)
									{
										SetFontSize(g, 10);
										g.SetColor(FormConst.SC_WINDOW_BLUE);
										g.DrawString("月給", 28, 218);
										if ((En()))
										{
											g.DrawString("就任", 116, 218);
										}
										else
										{
											g.DrawString("就任", 133, 218);
										}

										g.SetColor(FormConst.SC_WINDOW_BLACK);
										// Both views show the salary from GetSallay at x 105. Only
										// the data view adds the term from workMonth_.
										g.DrawString(MyFormBase.YEN("万", (long)_d1.GetSallay()), 105, 218, 4);
										if ((En()))
										{
											g.DrawString(LT("<0>ヵ月", main.AppData.CommaSeparate(_d1.workMonth_)), 214, 218, 4);
										}
										else
										{
											g.DrawString(LT("<0>ヵ月", main.AppData.CommaSeparate(_d1.workMonth_)), 212, 218, 4);
										}

										ResetFontSize(g);
									}
									else
									{
										if (this.type_ == FormConst.TYPE_SUPERVISOR_CHANGE)
										{
											SetFontSize(g, 10);
											g.SetColor(FormConst.SC_WINDOW_BLUE);
											g.DrawString("月給", 28, 218);
											g.SetColor(FormConst.SC_WINDOW_BLACK);
											g.DrawString(MyFormBase.YEN("万", (long)_d1.GetSallay()), 105, 218, 4);
											g.SetColor(FormConst.SC_WINDOW_BLUE);
											g.DrawString("タッチで決定", 139, 218);
											ResetFontSize(g);
										}
									}

									if (this.type_ == FormConst.TYPE_SUPERVISOR_CHANGE)
									{
										surface.GameView.AddTouch(2, TouchOption.Create(2));
									}
								}
								else
								{
									//監督年度末フォーム
									if ((this.type_ == FormConst.TYPE_SUPERVISOR_YEAREND))
									{
										// The year-end view asks about extending the supervisor at
										// udat_.selectSupervisorId_. A select_ of 0 highlights the
										// replace button, and 1 highlights the extend button.
										this.apdat_.DrawWindow(g, 228, 176, 0, "監督");
										this.apdat_.DrawBox(g, 12, 53, 227, 134);
										this.apdat_.DrawBox(g, 12, 136, 227, 205);
										data.SupervisorData _d = this.apdat_.svisorData_[udat_.selectSupervisorId_];
										_px = 25;
										_py = 77;
										g.DrawImage(this.apdat_.resCom2_.img[125], _px, _py);
										int _w4 = this.frame_ % 16 / 4;
										this.udat_.SetDispPlayerData(0, _d.bodyImg_, _d.headImg_, _w4, 1);
										this.udat_.DrawDispPlayer(g, _px + 12 + 5, _py + 27);
										//名前
										g.SetColor(FormConst.SC_WINDOW_BLACK);
										g.DrawString(LT("<0> <1>", _d.name_ + "\t" + _d.name2_), (_px + 38 - 2), _py + 3);
										g.DrawImage(this.apdat_.resCom2_.img[126], _px + 10 + 38, _py + 3 + 18);
										this.apdat_.DrawNumImage(g, 79, (long)_d.lv_, _px + 40 + 38, _py + 18, 0, 2);
										//---------------------
										_px = 140;
										_py = 68;
										g.SetColor(Graphics.GetColorOfRGB(221, 251, 219));
										g.FillRect(_px, _py, 80, 52);
										g.DrawImage(this.apdat_.resCom2_.img[176], _px + 12, _py + 3);
										//指導力
										_px = 143;
										_py = 83;
										int _i;
										// This uses the same 2 by 2 research grid as the detail
										// view, here starting at (143, 83).
										for (_i = 0; _i < 4; _i++)
										{
											int _px2 = _px + 38 * (_i % 2);
											int _py2 = _py + 18 * (_i / 2);
											this.apdat_.DrawSeb(g, _px2, _py2, this.apdat_.resCom2_.seb[83],
																							 this.apdat_.resCom2_.img[94], _i);
											this.apdat_.DrawNumImage(g, 35, _d.paramResearch_[_i], _px2 + 32, _py2 + 3, 0, 4);
										}

										//-------------------
										//線
										g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
										g.DrawLine(14, 123, 224, 123, 1.0f);
										//---------------------
										_px = 24 + 4;
										_py = 128;
										g.SetColor(FormConst.SC_WINDOW_BLUE);
										g.DrawString("指導", _px, _py);
										this.apdat_.DrawSeb(g, _px + 53, _py + 12, this.apdat_.resCom2_.seb[65],
																						 this.apdat_.resCom2_.img[75], _d.rankPhysical_);
										_px = 115;
										_py = 127;
										data.FormationData _d2 = this.apdat_.formationData_[_d.formation_];
										g.SetColor(FormConst.SC_WINDOW_BLUE);
										SetFontSize(g, 10);
										if (!En())
										{
											g.DrawString("ﾌｫｰﾒｰｼｮﾝ", _px, _py);
										}
										else
										{
											g.DrawString("ﾌｫｰﾒｰｼｮﾝ", _px, _py + 1);
										}

										ResetFontSize(g);
										g.SetColor(FormConst.SC_WINDOW_BLACK);
										g.DrawString(_d2.name_, _px + 80, _py, 2);
										g.SetColor(FormConst.SC_WINDOW_BLACK);
										g.DrawString(LT("<0>さんと契約延長しますか", _d.name_), 120, 157, 2);
										g.DrawString2(LT("<co=4B8FFF>月給</co> <0>", MyFormBase.YEN("万", (long)_d.GetSallay())), 120, 177, 2);
										_y = 185 + 10;
										_py = 193;
										// _d071 is half the spacing of the two buttons, which puts
										// their centres at x 80 and 160.
										int _d071 = 40;
										if (select_ == 0)
										{
											//入れ替え
											Draw_btmMsg(g, "入替え", 120 - _d071, _py, true, true);
											Draw_btmMsg(g, "延長する", 120 + _d071, _py, false, false);
										}
										else if (select_ == 1)
										{
											//入れ替え
											Draw_btmMsg(g, "入替え", 120 - _d071, _py, false, false);
											Draw_btmMsg(g, "延長する", 120 + _d071, _py, true, true);
										}

										// The touch rectangles use larger figures. With _d071 at
										// 58, _size2 at 100 and _m2 at 160, the first starts at x
										// 75 - 29 - 50 = -4 and y 195 - 2 - 80 = 113, and is 168
										// by 176. The second is the same size, shifted 90 pixels
										// right. Their ids, 131072 and 131073, carry select_ 0 and
										// 1.
										_d071 = 58;
										int _size2 = 100;
										int _m2 = 160;
										surface.GameView.AddTouch(g, 3, 75 - (_d071 / 2) - (_size2 / 2), _y - 2 - (_m2 / 2), 68 + _size2, 16 + _m2, 131072);
										surface.GameView.AddTouch(g, 3, 75 - (_d071 / 2) + 90 - (_size2 / 2), _y - 2 - (_m2 / 2), 68 + _size2, 16 + _m2, 131073);
									}
									else
									{
										//選手メニュー
										if (this.type_ == FormConst.TYPE_TRADELIST)
										{
											// The trade list scrolls by scrollValue_ and shows
											// five rows starting at that index. Unlike the
											// training list, select_ here is an absolute index
											// into ary1.
											this.apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "選手の獲得");
											int _pos2 = 0;
											if ((Jp()))
											{
												_py = 50;
											}
											else
											{
												_py = 51;
											}

											SetFontSize(g, 10);
											g.SetColor(FormConst.SC_WINDOW_BLACK);
											g.DrawString("名前", 44, _py);
											if ((En()))
											{
												g.DrawString("交渉費用", 142, _py);
											}
											else
											{
												g.DrawString("交渉費用", 162, _py);
											}

											ResetFontSize(g);
											_py = 69;
											this.apdat_.DrawBox(g, 14 + 2, _py - 16, 223, _py - 16 + 84 + 11);
											g.SetColor(FormConst.SC_WINDOW_BLACK);
											for (int i = this.scrollValue_; i < ary1.Size(); i++)
											{
												//５個
												int _i = i - this.scrollValue_;
												// _i is the visible row, so each row sits 17 pixels
												// below the previous one, starting at y 69.
												if (_i >= 5)
												{
													break;
												}

												// Each TradeData points to a player through
												// playerDataId_, an index into pData_.
												data.TradeData _d = (data.TradeData)ary1.ElementAt(i);
												data.PlayerData _pdata = this.apdat_.pData_[_d.playerDataId_];
												_x = 26;
												_y = _py + _i * 17;
												g.SetColor(Graphics.GetColorOfRGB(196, 236, 169));
												g.FillRect(_x, _y, 16, 16);
												g.SetColor(Graphics.GetColorOfRGB(204, 204, 204));
												g.DrawRect(_x, _y, 15, 15);
												if (i == this.select_)
												{
													g.SetColor(FormConst.SC_WINDOW_SELECT);
													g.FillRect(_x + 16, _y, 175, 16);
												}

												// The touch id carries the absolute list index i,
												// matching the select_ comparison above.
												surface.GameView.AddTouch(g, 11, _x + 16 - 16, _y, 191, 16, 131072 | i, TouchOption.Create(16).Margin(30, 0, 0, 0));
												// The 13 by 16 clip crops the face drawn at (_x + 8,
												// _y + 21) to the icon box.
												g.ClipRect(_x, _y, 13 + 0, 16 + 0, true);
												udat_.SetDispPlayerData(0, udat_.selectUniform_, _pdata.faceImg_, 0, 1);
												udat_.DrawDispPlayer(g, _x + 13 - 5, _y + 16 + 5);
												g.PopClip();
												g.SetColor(FormConst.SC_WINDOW_BLACK);
												g.DrawString(LT("<0> <1>", _pdata.name_ + "\t" + _pdata.name2_), _x + 18, _y + 2);
												// The cost is drawn in red when ChPayMoney returns
												// false for it.
												if (apdat_.ChPayMoney(_d.cost_))
												{
													g.SetColor(FormConst.SC_WINDOW_BLACK);
												}
												else
												{
													g.SetColor(FormConst.SC_WINDOW_RED);
												}

												g.DrawString(MyFormBase.YEN("万", (long)_d.cost_), 214, _y + 2, 4);
												_x = 142;
												if ((En()))
												{
													_x += -10;
												}

												_y += 1;
												// The badge shows the position that
												// GetMostEvaPosition derives from the player's
												// physical params.
												_pos2 = data.PlayerData.GetMostEvaPosition(_pdata.paramPhysical_);
												this.apdat_.DrawSeb(g, _x, _y + 1, this.apdat_.resCom2_.seb[47],
																								 this.apdat_.resCom2_.img[51], _pos2);
												// _x and _y are reset to the row origin because the
												// badge step above moved them.
												_x = 26;
												_y = _py + _i * 17;
												if (_d.IsNew())
												{
													Draw_newMark(g, _x - 20, _y + 2, frame_);
												}

												if (i == this.select_)
												{
													this.apdat_.resCom2_.seb[60].Draw(g, _x - 8, _y + 9, this.apdat_.resCom2_.img, -1);
												}
												//----------------------------
											}

											// The scroll bar gets the last index, ary1.Size() - 1,
											// and a visible count of 5.
											this.apdat_.DrawVerticalScroll2(g, 225, 64, 3, 96, this.scrollValue_, ary1.Size() - 1, 5);
											//-------------------
											_px = 29;
											_py = 168;
											this.apdat_.DrawBox(g, 16, _py - 16, 223, _py - 16 + 66);
											// The detail panel reads ary1 at select_, so select_
											// must be a valid index wherever the list is scrolled.
											data.TradeData _d2 = (data.TradeData)ary1.ElementAt(select_);
											data.PlayerData _d1 = this.apdat_.pData_[_d2.playerDataId_];
											g.SetColor(Graphics.GetColorOfRGB(223, 248, 200));
											g.FillRect(20, 170, 111, 16);
											g.DrawImage(this.apdat_.resCom2_.img[126], _px - 2, _py + 6);
											this.apdat_.DrawNumImage(g, 79, _d1.lv_, _px + 25, _py + 4, 0, 2);
											_x = 80;
											if ((En()))
											{
												_x = 72;
											}

											g.SetColor(FormConst.SC_WINDOW_BLUE);
											SetFontSize(g, 10);
											if ((En()))
											{
												g.DrawString("人気", _x, _py + 5 + 1);
											}
											else
											{
												g.DrawString("人気", _x, _py + 5);
											}

											ResetFontSize(g);
											g.SetColor(FormConst.SC_WINDOW_BLACK);
											if ((En()))
											{
												g.DrawString(_d1.popularP_.ToString(), _x + 57, _py + 5, 4);
											}
											else
											{
												g.DrawString(_d1.popularP_.ToString(), _x + 45, _py + 5, 4);
											}

											_x = 39;
											if ((En()))
											{
												_x = 33;
											}

											g.SetColor(FormConst.SC_WINDOW_BLUE);
											g.DrawString("気持", _x, _py + 22);
											_x = 89;
											if ((En()))
											{
												_x = 106;
											}

											// A feeling of exactly 100 uses number sprite set 35;
											// any other value uses 78.
											_pos2 = _d2.feelPt_;
											//気持
											if (_pos2 == 100)
											{
												this.apdat_.DrawNumImage(g, 35, _pos2, _x, _py + 23, 0, 4);
											}
											else
											{
												this.apdat_.DrawNumImage(g, 78, _pos2, _x, _py + 23, 0, 4);
											}

											this.apdat_.DrawSeb(g, _x + 2, _py + 23, this.apdat_.resCom2_.seb[90],
																							 this.apdat_.resCom2_.img[131], 1);
											g.SetColor(Graphics.GetColorOfRGB(223, 248, 200));
											g.FillRect(20, 206, 111, 16);
											_x = _px + 9;
											if ((En()))
											{
												_x += -6;
											}

											// The category icon and its label share the x chosen
											// above. category_ also indexes CATEGORY_STR.
											Draw_categoryIcon(g, _d1.category_, _x, _py + 39);

											g.SetColor(FormConst.SC_WINDOW_BLACK);
											g.DrawString(data.PlayerData.CATEGORY_STR[_d1.category_], _x + 20, _py + 39 + 2);
											//--------------------
											_px = 134;
											_py = 168;
											g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
											g.DrawRect(_px, _py, 83, 56);
											int[] _iary = new int[5] {8, 11, 13, 9, 11};
											for (int i = 0; i < data.PlayerData.PARAM_NAME.Length; i++)
											{
												// Rows here are 11 pixels apart, unlike the 13 used
												// in the training result. The last row is 13 tall,
												// and each gauge is up to 50 pixels wide inside a
												// 51-pixel frame.
												_y = _py + 11 * i;
												int _w5 = 12;
												if (i == data.PlayerData.PARAM_NAME.Length - 1)
												{
													_w5 = 13;
												}

												g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
												g.DrawRect(_px, _y, 30, _w5 - 1);
												g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
												g.FillRect(_px + 1, _y + 1, 29, _w5 - 2);
												int _w = _iary[i];
												if (main.AppData.IsLanguageJpBase(false))
												{
													_w = 12;
												}

												this.apdat_.DrawSeb(g, _px + 15 - _w, _y - 1, this.apdat_.resCom2_.seb[75],
																								 this.apdat_.resCom2_.img[122], i);
												//能力ゲージ枠
												g.SetColor(Graphics.GetColorOfRGB(108, 94, 86));
												g.DrawRect(_px + 31, _y + 1, 51, 10);
												g.SetColor(Graphics.GetColorOfRGB(57, 57, 70));
												g.FillRect(_px + 31 + 1, _y + 1 + 1, 50, 9);
												//能力ゲージ
												int _gw = data.PlayerData.GetPhyParamBarW(_d1.paramPhysical_[i], 50);
												if (i == 0)
												{
													g.SetColor(Graphics.GetColorOfRGB(252, 54, 0));
												}
												else if (i == 1)
												{
													//水色
													g.SetColor(Graphics.GetColorOfRGB(84, 188, 255));
												}
												else if (i == 2)
												{
													//緑色
													g.SetColor(Graphics.GetColorOfRGB(103, 255, 121));
												}
												else if (i == 3)
												{
													//白
													g.SetColor(Graphics.GetColorOfRGB(248, 248, 248));
												}
												else if (i == 4)
												{
													//黄色
													g.SetColor(Graphics.GetColorOfRGB(255, 251, 0));
												}

												g.FillRect(_px + 32, _y + 2, _gw, 9);
											}

											//スクロールボタン
											if (udArrowCnt > 0)
											{
												// udArrowCnt counts down once per drawn frame, and
												// the drawing itself changes it. When it reaches 0,
												// the touches below switch from arrows to the large
												// areas.
												udArrowCnt--;
											}

											_px = 120;
											_py = 70;
											// While udArrowCnt is 0, two 70 by 30 areas above and
											// below the list share one id. While it is still
											// counting, two arrow touches take their place.
											if (udArrowCnt == 0)
											{
												//上
												surface.GameView.AddTouch(g, 2, _px - 25 - 5, _py - 50, 70, 30, 1376456, TouchOption.Create(2));
												//下
												surface.GameView.AddTouch(g, 2, _px - 25 - 5, _py + 100, 70, 30, 1376456, TouchOption.Create(2));
											}
											else
											{
												surface.GameView.AddTouch(g, 24, _px, _py - 13, apdat_.resCom2_.seb[24], 0, 17, TouchOption.Create(2).Margin(40, 40, 45, 0));
												surface.GameView.AddTouch(g, 24, _px, _py + 64 + 13, apdat_.resCom2_.seb[24], 1, 19, TouchOption.Create(2).Margin(40, 40, -15, 60));
											}
										}
										else
										{
											this._draw5(g);
										}
									}
								}
							}
						}
					}
				}
			}
			//-------------------
		}
	}
}
