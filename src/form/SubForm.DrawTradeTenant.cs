/*
 * Draws one of several SubForm screens chosen by type_: trade confirmation, the animated trade
 * negotiation, trade success, a text dump of formation values, the quest-match list and detail
 * pages, and the tenant build or upgrade lists with their confirmations. Every other type is
 * passed to _draw6. Each branch reads state prepared elsewhere (tradeData_, qmData_, ary1 with
 * scrollValue_ and select_, tenantDataId_, page_) and lays things out at fixed coordinates
 * centered on x = 120. Animated branches derive fill widths, clip heights and offsets from frame_
 * measured against SP_ANIME_TIME. Touch areas are registered with surface.GameView.AddTouch while
 * drawing, so hit areas match what was drawn in the same call, and every ClipRect a branch pushes
 * is popped before that branch ends.
 */
namespace form {
public partial class SubForm : MyFormBase {
		void _draw5(bririlin.unity.ui.Graphics g){
			// The scratch coordinates vx, vy, vx2, vy2 and the index i are shared by all branches,
			// so each branch assigns them before reading them instead of relying on earlier
			// values.
			int i, vx = 0, vy = 0, vx2 = 0, vy2 = 0;
			// The font is used only to measure the quest name width on the
			// TYPE_GAME_QUESTMATCH_LIST2 details page.
			bririlin.unity.ui.Font	font	= g.GetFont(null);
			// Exactly one branch runs per call, and the final else hands any type not handled here
			// to _draw6.
			if(type_==TYPE_TRADELIST_CHECK){
				apdat_.DrawWindow(g , 228 , 176 , 0 , "選手の獲得");
				apdat_.DrawBox(g , 12 , 136 , 227 , 205);
				apdat_.DrawBox(g , 97 , 53 , 227 , 134);
				data.TradeData tData = tradeData_;
				// The player is looked up through the trade's playerDataId_, so tradeData_ must be
				// set and that id must be a valid index into pData_ before this screen is drawn.
				data.PlayerData pl = apdat_.pData_[tData.playerDataId_];
				g.DrawImage(apdat_.resEvent_.img[8], 19, 73);
				udat_.SetDispPlayerData(0 , 0 , pl.faceImg_ , 0 , 1);
				udat_.DrawDispPlayer(g, 55, 128);
				vx = 53; vy=95;
				int val = tData.feelPt_;
				// The feeling bubble gets 78 as its last argument, or 35 when feelPt_ is exactly
				// 100.
				apdat_.DrawFukidashiKimochi(g, vx, vy, val, val != 100 ? 78 : 35);
				vx = 31; vy = 133;
				g.DrawImage(apdat_.resCom2_.img[126],vx , vy);
				apdat_.DrawNumImage(g, 79, (long)pl.lv_, vx + 28, vy - 2, 0, 2);

				// Salary row: an 83x16 frame with an 82x15 fill one pixel inside it, the label
				// near the left edge and the salary value placed at vx + 80; when En() is true the
				// label drops one pixel.
				vx = 11; vy = 66;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(197, 220, 224));
				g.DrawRect(vx, vy, 83, 16);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(253, 255, 255));
				g.FillRect(vx+1, vy+1, 82, 15);
				g.SetColor(MyFormBase.SC_WINDOW_BLUE);
				// Each SetFontSize here is paired with a ResetFontSize before other text is drawn,
				// so later strings go back to the default size.
				SetFontSize(g, 10);
				if (En()) g.DrawString("給料", vx+4, vy+3+1);
			  else g.DrawString("給料", vx + 4, vy + 3);
				ResetFontSize(g);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(YEN("万", pl.GetSallay()), vx+80, vy+3, 4);

				vx = 100; vy = 66;
				// Four position icons sit 31 px apart from x = 100 (100, 131, 162, 193), and each
				// shows the rank GetPositionRank returns for position i.
				for (i = 0; i < 4; i++){
					g.DrawImage(apdat_.resCom2_.img[123], vx + 31 * i, vy);
					g.SetColor(MyFormBase.SC_WINDOW_BLACK);
					int rank = data.PlayerData.GetPositionRank(i, pl);
					apdat_.DrawPositionStatus(g, i, rank, vx + 31 * i + 4, vy + 4);
				}

				// vx is still 100 from the position row, so the parameter table starts at x = 120,
				// and its outer frame of 83x56 spans y 85 to 141.
				vx += 20; vy = 85;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
				g.DrawRect(vx, vy, 83, 56);
				int xsmall, xh;
				int[] xl = { 8, 11, 13, 9, 11 };
				// One row per parameter name, 11 px apart. The xl offsets and the color branches
				// cover indices 0 to 4, so this loop relies on PARAM_NAME.Length being at most 5.
				for (i = 0; i < data.PlayerData.PARAM_NAME.Length; i++){
					vy2 = vy + 11 * i;
					xh = 12;
					// The last row is 13 px tall instead of 12 so that it meets the outer frame:
					// with five names, row 4 starts at 85 + 44 = 129, and 129 + 12 = 141.
					if (i == data.PlayerData.PARAM_NAME.Length - 1)
						xh = 13;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
					g.DrawRect(vx, vy2, 30, xh - 1);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 223));
					g.FillRect(vx + 1, vy2 + 1, 29, xh - 2);
					// The label x is vx + 15 - idx with the per-row offset from xl; for example,
					// row 2 outside Japanese-based languages lands at 120 + 15 - 13 = 122. When
					// IsLanguageJpBase(false) is true, every row uses 12.
					int idx = xl[i];
					if (main.AppData.IsLanguageJpBase(false)) idx = 12;
					apdat_.DrawSeb(g , vx + 15 - idx, vy2 - 1 , apdat_.resCom2_.seb[75], apdat_.resCom2_.img [122] , i);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(108, 94, 86));
					g.DrawRect(vx + 31, vy2 + 1, 51, 10);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(57, 57, 70));
					g.FillRect(vx + 31 + 1, vy2 + 1 + 1, 50, 9);
					// The bar width comes from GetPhyParamBarW with a 50 px maximum, matching the
					// 50x9 dark trough drawn just before it; the fill starts one pixel inside that
					// trough.
					xsmall = data.PlayerData.GetPhyParamBarW(pl.paramPhysical_[i], 50);
					if (i == 0) g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(252, 54, 0));
					else if (i == 1) g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(84, 188, 255));
					else if (i == 2) g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(103, 255, 121));
					else if (i == 3) g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(248, 248, 248));
					else if (i == 4) g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 251, 0));
					g.FillRect(vx + 32, vy2 + 2, xsmall, 9);
				}
				g.SetColor(MyFormBase.SC_WINDOW_BLACK);
				// Both variants pass the two name parts joined by a tab to the LT template, and
				// the non-Jp variant also inserts a space after the tab.
				if (Jp())
					g.DrawString(LT("<0><1>さんの交渉に向かいます", pl.name_ + "\t" + pl.name2_), 120, 157, 2);
				else g.DrawString(LT("<0><1>さんの交渉に向かいます", pl.name_ + "\t" + " " + pl.name2_), 120, 157, 2);
				// The cost is wrapped in a color tag when ChPayMoney returns false, which is why
				// it is drawn with DrawString2, the call used for tagged strings in this method.
				string str = YEN("万", tData.cost_);
				if (!apdat_.ChPayMoney(tData.cost_)) str = "<co=FF6419>" + str + "</co>";
				g.DrawString2(LT("",str), 120, 177, 2);

				vy2 = 195;
				vy = 193;
				int b = 40;

				//yesno
				if (select_ == 0){
					Draw_btmMsg(g, "いざ出陣", 120 - b, vy, true, true);
					Draw_btmMsg(g, "考え直す", 120 + b, vy, false, false);
				}
				else if (select_ == 1){
					Draw_btmMsg(g, "いざ出陣", 120 - b, vy, false, false);
					Draw_btmMsg(g, "考え直す", 120 + b, vy, true, true);
				}

				// Button touch areas start at vx = 75 - 29 + 90 * ij, giving 46 and 136, and are
				// then shifted by the DLGSEL_TRECT[ij] offsets. The value passed combines the
				// button index with 131072, so the two areas get different values.
				int wi0 = 58;
				for (int ij = 0; ij < 2; ij++){
					vx = 75 - wi0 / 2 + (90) * ij;
					surface.GameView.AddTouch(g, 3,vx + DLGSEL_TRECT[ij][0], vy2 - 2 + DLGSEL_TRECT[ij][1], wi0 + DLGSEL_TRECT[ij][2], 16 +  DLGSEL_TRECT[ij][3], 131072|  ij);
				}
			}
			else if (type_ == TYPE_TRADELIST_EF){
				apdat_.DrawWindow(g , 228 , 176 , 0 , "選手獲得交渉");
				apdat_.DrawBox(g , 12 , 136 , 227 , 205);
				data.TradeData tde = tradeData_;
				data.PlayerData plde = apdat_.pData_[tde.playerDataId_];
				int i2;
				vx = 30; vy = 64;
				g.DrawImage(apdat_.resEvent_.img[7], vx, vy);
				vx = 16; vy = 70;
				g.DrawImage(apdat_.resEvent_.img[8], vx, vy);
				Draw_chara(g, 172, 0, 0, frame_, vx + 9 + 17, vy + 63);
				Draw_chara(g, 171, 0, 0, frame_, vx + 44, vy + 63);
				// The animation helpers receive the frames elapsed since SP_ANIME_TIME[0] and the
				// span up to SP_ANIME_TIME[1]. A comment balloon appears only while ff[0] is 1,
				// and ff[1] and ff[2] pick its entry in EF_FEELPT_COMMENT_.
				int[] ff = game.UserData.GetFeelPtEfCommentParam(frame_ - SP_ANIME_TIME[0], SP_ANIME_TIME[1] - SP_ANIME_TIME[0]);
				if (ff[0] == 1){
					string ze = game.UserData.EF_FEELPT_COMMENT_[ff[1]][ff[2]];
					apdat_.DrawFukidashiBalloon(g, ze, vx + 33, vy + 24, MyFormBase.SC_WINDOW_BLUE);
				}
				vx = 155; vy = 70;
				g.DrawImage(apdat_.resEvent_.img[8],vx, vy);
				udat_.SetDispPlayerData(0 , 0 , plde.faceImg_ , 0 , 2);
				udat_.DrawDispPlayer(g, vx + 35, vy + 63);
				// The feeling value in the player's bubble comes from GetFeelPtEf for the same
				// elapsed time, so it changes as frame_ advances.
				int zo = game.UserData.GetFeelPtEf(frame_ - SP_ANIME_TIME[0], SP_ANIME_TIME[1] - SP_ANIME_TIME[0]);
				apdat_.DrawFukidashiKimochi(g, 189, 94, zo, 78);
				int[] zw = game.UserData.GetAddFeelPtEf(frame_ - SP_ANIME_TIME[0], SP_ANIME_TIME[1] - SP_ANIME_TIME[0]);
				int zi, fwt, zu, whw;
				// When zw[0] is 1 or more, the gained amount is drawn at x = 208. A value of 2
				// switches to the 35/103 images and makes the amount bob: (frame_ % 8) / 4 * -2 is
				// 0 for frames 0 to 3 and -2 for frames 4 to 7 of every eight.
				if (zw[0] >= 1){
					zi = 0;
					fwt = 78;
					zu = 105;
					if (zw[0] == 2){
						zi = (frame_ % 8) / 4 * -2;
						fwt = 35;
						zu = 103;
					}
					// whw places the sign image to the left of the number: GetFig(zw[1]) times 8,
					// plus 10. For example, a GetFig result of 3 gives 34, which puts the sign at
					// 208 - 34 = 174.
					whw = main.AppData.GetFig(zw[1]) * 8 + 8 + 2;
					i2 = 208;
					vy2 = 76;
					apdat_.DrawNumImage(g, fwt, (long)zw[1] , i2, vy2 + zi, 0, 4);
					apdat_.DrawSeb(g, i2 - whw, vy2 + zi, apdat_.resCom2_.seb[fwt], apdat_.resCom2_.img[zu], 14);
				}
				vy2 = 153;
				// Until SP_ANIME_TIME[1] the in-progress text is shown. After that, the result
				// text is revealed through a clip whose height RateConvert derives from frame_
				// between SP_ANIME_TIME[2] and [3] into 0 to 14. NEGOTIATE_RESULT_DISPVALUE[3]
				// picks both the text and its color: black below 100, blue otherwise.
				if (frame_ < SP_ANIME_TIME[1]){
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(LT("<0>と交渉中", plde.name_), 120, vy2, 2);
				}
				else{
					i2 = game.GameUtil.RateConvert(frame_, SP_ANIME_TIME[2], SP_ANIME_TIME[3]
						, 0, 14, true);
					g.ClipRect(0, vy2, 240, i2, true);
					string r0 = game.UserData.GetFeelPtEfRetStr(game.UserData.NEGOTIATE_RESULT_DISPVALUE[3]);
					if (game.UserData.NEGOTIATE_RESULT_DISPVALUE[3] < 100)
						g.SetColor(SC_WINDOW_BLACK);
					else g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(r0, 120, vy2, 2);
					g.PopClip();
				}

				// Progress bar: a 158x10 black trough at (41, 170) with a frame, filled from x =
				// 42 by a width RateConvert maps from 0 to 156 over SP_ANIME_TIME[0] to [1].
				vx = 41;
				vy = 169;
				i2 = game.GameUtil.RateConvert(frame_, SP_ANIME_TIME[0], SP_ANIME_TIME[1]
					, 0, 156, true);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect(vx, vy + 1, 158, 10);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(115, 175, 188));
				g.DrawRect(vx, vy + 1, 157, 9);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 254, 0));
				g.FillRect(vx + 1, vy + 2, i2, 8);

				vy = 206;
				// The clip confines the result markers to y 186 to 206 while each one slides from
				// vy - 20 to vy.
				g.ClipRect(0, vy - 20, 240, 20, true);
				for (int i4 = 0; i4 < game.UserData.NEGOTIATE_RESULT_TH.Length; i4++){
					vx = 70 + 50 * i4;
					int dy = 0;
					int rhr = game.UserData.NEGOTIATE_RESULT_TH[i4];
					// Each marker's start frame le lies WAIT_TIME[i4] percent of the way through
					// SP_ANIME_TIME[0] to [1], minus 5 frames. For example, with times 10 and 110
					// and a WAIT_TIME of 50, le = 100 * 50 / 100 + 10 - 5 = 55. RateConvert maps
					// the frames since le over 0 to 10 into a dy of -20 to 0, and a marker is
					// skipped while dy is still -20 or less.
					int le = (SP_ANIME_TIME[1] - SP_ANIME_TIME[0]) * game.UserData.WAIT_TIME[i4] / 100 + SP_ANIME_TIME[0] - 5;
					dy = game.GameUtil.RateConvert(frame_ - le, 0, 10, -20, 0, true);
					if (dy <= -20) continue;
					apdat_.DrawSeb(g, vx, vy + dy, apdat_.resCom2_.seb[97], apdat_.resCom2_.img[175], rhr);
				}
				g.PopClip();
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TRADELIST_SUCCESS){
				apdat_.DrawWindow(g, 228, 176, 0, "イベント");
				apdat_.DrawBox(g, 12, 136, 227, 205);
				data.TradeData tData2 = tradeData_;
				data.PlayerData pl2 = apdat_.pData_[tData2.playerDataId_];
				g.DrawImage(apdat_.resEvent_.img[9], 30, 64);
				udat_.SetDispPlayerData(15 , udat_.selectUniform_ , pl2.faceImg_ , 0 , 1);
				udat_.DrawDispPlayer(g, 30 + 90, 123);
				g.DrawImage(apdat_.resEvent_.img[9], 111, 120, 81, 56, 20, 7);
				// Both announcement lines, at y 166 and 187, sit under a clip that starts at y 157
				// and whose height RateConvert derives from frame_ 0 to 50 into 0 to 50.
				int i2 = game.GameUtil.RateConvert(frame_, 0, 50, 0, 50, true);
				g.ClipRect(0, 157, 240, i2, true);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 114, 255));
				if (Jp())
					g.DrawString(LT("<0><1>さんの獲得を発表!!", pl2.name_ + "\t" + pl2.name2_), 120, 166, 2);
				else g.DrawString(LT("<0><1>さんの獲得を発表!!", pl2.name_ + "\t" + " " + pl2.name2_), 120, 166, 2);
				g.SetColor(MyFormBase.SC_WINDOW_BLACK);
				g.DrawString(LT("知名度が<0>ｱｯﾌﾟしました!", tData2.getNameValue_), 120, 166 + 10 + 10 + 1, 2);
				g.PopClip();
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_EDITFORMATION_PRINT){
				// The 60x192 black strip is centered on (120, 120): vw serves as the height and vh
				// as the width, so vy = 120 - 96 = 24 and vx = 120 - 30 = 90.
				int vw = 192;
				vy = 120 - vw / 2; int vh = 60;
				vx = 120 - vh / 2;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect(vx, vy, vh, vw);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
				int[][] wi = null;
				// Prints the first two values of each entry in the formation chosen by
				// udat_.et_cur[1], one row every 17 px starting at y 29.
				wi = apdat_.formationData_[udat_.et_cur[1]].formation_;
				for (int n2 = 0; n2 < wi.Length; n2++){
					vy = 120 - vw / 2 + 5 + 17 * n2;
					g.DrawString("" + wi[n2][0] + ", " + wi[n2][1], 120, vy, 2);
				}
			}
			else if (type_ == TYPE_GAME_QUESTMATCH_LIST){
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "カップ戦");
				apdat_.DrawBox(g, 15, 55, 225, 201);
				int H = 23;
				vx = 20;
				vy = 54 + 9;
				vy2 = vy - 12;
				g.SetColor(MyFormBase.SC_WINDOW_BLUE);
				g.DrawString("大会の名前", vx + 16, vy2);
				if (En()) g.DrawString("ﾗﾝｸ", 135, vy2);
			  else g.DrawString("ﾗﾝｸ", 133, vy2);
				if (En()) g.DrawString("費用", 177 + 10, vy2);
				else g.DrawString("費用", 177 + 6, vy2);

				// Shows at most six rows starting at scrollValue_, 23 px apart from y = 69.
				// select_ is compared with the absolute index i, so it indexes ary1, not the
				// visible row.
				for (i = scrollValue_; i < ary1.Size(); i++){
					int disp_idx = i - scrollValue_;
					if (disp_idx >= 6) break;
					data.QuestMatchData qmData = (data.QuestMatchData) ary1.ElementAt(i);
					vx = 20;
					vy = 69 + H * disp_idx;
					int trophy = qmData.trophy_;
					apdat_.DrawSeb(g, vx - 3, vy + 3
						, apdat_.resCom2_.seb[95], apdat_.resCom2_.img[96 + 1], trophy);
					if (i == select_){
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(vx + 14, vy + 4, 188, 16);
						apdat_.resCom2_.seb[60].Draw(g , vx - 7 , vy + 4 + 9, apdat_.resCom2_.img , - 1);
					}
					// Each visible row registers its own touch area, with the absolute list index
					// combined into the value.
					surface.GameView.AddTouch(g, 11, vx + 14 - 24, vy + 4, 236, 16, 131072| i);
					g.SetColor(MyFormBase.SC_WINDOW_BLACK);
					SetFontSize(g, 10);
					g.DrawString(qmData.name_, vx + 16, vy + 6);
					ResetFontSize(g);
					if(En()) apdat_.DrawSeb(g, vx + 122 + 5 - 1, vy + 18, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], qmData.rank_);
					else apdat_.DrawSeb(g, vx + 122, vy + 18, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], qmData.rank_);
					int wo = 198;
					// A cost of zero always uses the same images as an affordable one, whatever
					// ChPayMoney returns; otherwise an unpayable cost switches from the 78/105
					// images to the 91/109 images.
					if (apdat_.ChPayMoney(qmData.joinCost_) || qmData.joinCost_ == 0){
						if (Jp()){
							apdat_.DrawNumImageComma(g , 78 , qmData.joinCost_, vx + 195 - 16- 1, vy + 7, 0,0,4);
							apdat_.DrawSeb(g , vx + 195 - 16 , vy + 7	, apdat_.resCom2_.seb[78] , apdat_.resCom2_.img[105] , 13);
						}
						else{
							apdat_.DrawMoney(g, 78, qmData.joinCost_, vx + wo, vy + 7, 0,0,4);
						}
					}
					else{
						if (Jp()){
							apdat_.DrawNumImageComma(g , 91 , qmData.joinCost_, vx + 195 - 16- 1, vy + 7, 0,0,4);
							apdat_.DrawSeb(g , vx + 195 - 16 , vy + 7	, apdat_.resCom2_.seb[91] , apdat_.resCom2_.img[109] , 13);
						}
						else{
							apdat_.DrawMoney(g, 91, qmData.joinCost_, vx + wo, vy + 7, 0, 0, 4);
						}
					}
				}
				vx = (240 - 0) / 2 - 3 + 3;
				vy = 216;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("参加する大会を選んでください", vx, vy, 2);
				// The scroll bar gets a maximum of ary1.Size() - 1 and six visible rows, matching
				// the row cap of the loop above.
				apdat_.DrawVerticalScroll2(g, 20 + 207, 54 + 9 + 3, 3, 146, scrollValue_, ary1.Size() - 1, 6);
			}
			else if (type_ == TYPE_GAME_QUESTMATCH_LIST2){
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "カップ戦");
				apdat_.DrawBox(g, 15, 55, 225, 201);
				vx = 20;
				vy = 54 + 9;
				data.QuestMatchData qmData = qmData_;
				// scrollValue_ works as a page number here: 0 shows the details page and any other
				// value shows the team list. The scroll bar at the end is given a maximum of 1 and
				// one visible row.
				if (scrollValue_ == 0){
					data.QuestMatchData vd = qmData_;
					if (Jp()){
						vx = 60; vy = 47;
						apdat_.DrawSeb(g, vx, vy, apdat_.resCom2_.seb[95], apdat_.resCom2_.img[96 + 1], vd.trophy_);
						vx = 120; vy = 51;
						g.SetColor(MyFormBase.SC_WINDOW_BLUE);
						g.DrawString(vd.name_, vx, vy, 2);
						apdat_.DrawSeb(g, vx + 96 / 2 - 3 + 7, 63, apdat_.resCom2_.seb[65] , apdat_.resCom2_.img[75] , vd.rank_);
					}
					else{
						// Outside Jp(), the trophy, name and rank are centered as a group using
						// the measured name width: re = 26 + width + 15. For example, a width of
						// 60 gives re = 101, the trophy at 120 - 50 = 70 and the rank at 120 + 50
						// - 10 = 160.
						int re = 26 + font.StringWidth(vd.name_) + 5 + 10;
						vx = 120 - re / 2; vy = 47;
						apdat_.DrawSeb(g, vx, vy, apdat_.resCom2_.seb[95], apdat_.resCom2_.img[96 + 1], vd.trophy_);
						vx = 120; vy = 51;
						g.SetColor(MyFormBase.SC_WINDOW_BLUE);
						g.DrawString(vd.name_, vx, vy, 2);
						vx = 120 + re / 2 - 10;
						apdat_.DrawSeb(g, vx, 63, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], vd.rank_);
					}
				}
				else{
					vy = 51;
					g.SetColor(MyFormBase.SC_WINDOW_BLUE);
					g.DrawString("参戦チーム一覧", 120, vy, 2);
				}
				if (scrollValue_ == 0){
					vx = 20;
					vy = 138;
					apdat_.DrawBox(g, vx, vy, 221, 180);
					int wi = 57;
					if (En()) wi += -10;
					vy = 82;
					g.SetColor(MyFormBase.SC_WINDOW_BLUE);
					g.DrawString("優勝賞金", wi, vy);
					if (Jp()){
						apdat_.DrawNumImageComma(g, 35 , qmData.victoryPrize_, 172, vy + 1, 0,0,4);
						apdat_.DrawSeb(g , 173 , vy + 1	, apdat_.resCom2_.seb[35] , apdat_.resCom2_.img[103] , 13);
					}
					else{
						apdat_.DrawMoney(g, 35, qmData.victoryPrize_, 194, vy + 1, 0,0,4);
					}

					vx = 24; vy = 108;
					string[] xael = { "難度", "費用", "対戦", "日程" };
					// Four info cells in a 2x2 grid: iw / 2 picks the column (x 24 or 121) and iw
					// % 2 picks the row (y 108 or 127), so cells 0 and 1 are on the left and cells
					// 2 and 3 on the right.
					for (int iw = 0; iw < 4; iw++){
						int wge = vx + iw / 2 * 97;
						int hb = vy + (iw % 2) * 19;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(222, 234, 225));
						g.DrawRect(wge, hb, 96, 19);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(151, 151, 151));
						SetFontSize(g, 10);
						if (En()) g.DrawString(xael[iw], wge + 8 - 4, hb + 5 + 1);
					else g.DrawString(xael[iw], wge + 8, hb + 5);
						ResetFontSize(g);
						if (iw == 0){
							if (En()) apdat_.DrawSeb(g, wge + 75, hb + 17 , apdat_.resCom2_.seb[65] , apdat_.resCom2_.img[75] , qmData.rank_);
							else apdat_.DrawSeb(g, wge + 62, hb + 17 , apdat_.resCom2_.seb[65] , apdat_.resCom2_.img[75] , qmData.rank_);
						}
						else if (iw == 1){
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(YEN("万", qmData.joinCost_), wge + 88 + 5, hb + 5, 4);
						}
						else if (iw == 2){
							g.SetColor(SC_WINDOW_BLACK);
							if (main.AppData.IsLanguageJpBase(true)){
								g.DrawString("全", wge + 38 + 10, hb + 4, 4);
								g.DrawString("試合", wge + 68, hb + 4);
								// The match count shown is the length of matchEnemy_.
								apdat_.DrawNumImage(g, 35, qmData.matchEnemy_.Length, wge + 66 , hb + 5, 0, 4);
							}
							else{
								SetFontSize(g, 6);
								g.DrawString("全", wge + 38 - 5, hb + 4 + 6);
								ResetFontSize(g);
								apdat_.DrawNumImage(g, 35, qmData.matchEnemy_.Length, wge + 64 - 5 + 28 , hb + 5, 0, 4);
							}
						}
						else if (iw == 3){
							g.SetColor(SC_WINDOW_BLACK);
							if (main.AppData.IsLanguageJpBase(true)){
								g.DrawString("週後", wge + 68, hb + 5);
								apdat_.DrawNumImage(g, 35, qmData.schedule_, wge + 66 , hb + 6, 0, 4);
							}
							else{
								SetFontSize(g, 10);
								g.DrawString("週後", wge + 68 - 12 - 6, hb + 5 + 6 - 4);
								ResetFontSize(g);
								apdat_.DrawNumImage(g, 35, qmData.schedule_, wge + 66 + 6 , hb + 6, 0, 4);
							}
						}
					}

					textLay_.Draw(g, 24, 155, 0);
					Draw_chara(g, 172, 0,0, frame_, 32, 209);
					Draw_chara(g, 171, 0,1, frame_, 209, 209);
					vy = 195;
					// A trophy_ value of 4 selects the blue label, and every other value gets the
					// gray one.
					if (qmData.trophy_ == 4){
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString("制覇済み", 120, vy, 2);
					}
					else{
						g.SetColor(SC_WINDOW_GRAY);
						g.DrawString("未制覇", 120, vy, 2);
					}
				}
				else{
					vx = 19;
					vy = 74;
					// Sixteen slots in two columns 101 px apart and eight rows 16 px tall from y =
					// 74. Every slot frame is drawn, slots past matchEnemy_.Length stay empty, and
					// opponents beyond the sixteenth are not shown.
					for (i = 0; i < 16; i++){
						int wge = vx + (i % 2) * (101);
						int hb = vy + (i / 2) * 16;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(199, 223, 148));
						g.DrawRect(wge, hb, 74, 16);
						g.DrawRect(wge + 75, hb, 26, 16);
						if (i >= qmData.matchEnemy_.Length)
							continue;
						// Opponent ids index tData_, and the rank from GetRankIndex is shown
						// one-based.
						data.TeamData td = apdat_.tData_[qmData.matchEnemy_[i]];
						g.SetColor(MyFormBase.SC_WINDOW_BLACK);
						SetFontSize(g, 11);
						if (Jp()) g.DrawString(LT(td.name2_), wge + 8, hb + 3);
						else g.DrawString(LT(td.name2_), wge + 7, hb + 3);
						ResetFontSize(g);
						apdat_.DrawNumImage(g, 35, udat_.GetRankIndex(td.warPotential_) + 1, wge + 68 + 20 + 1, hb + 4, 0, 2);
					}
					g.DrawImage(apdat_.resCom2_.img[57], 201 - 101, 49 + 16);
					g.DrawImage(apdat_.resCom2_.img[57], 201, 49 + 16);
				}
				vy2 = 216;
				vy = 214;
				//yesno
				int b = 40;
				// This screen highlights its buttons from page_ rather than select_, using the
				// same left and right positions as the trade confirmation.
				if (page_ == 0){
					Draw_btmMsg(g, "参戦する", 120 - b, vy, true, true);
					Draw_btmMsg(g, "考え直す", 120 + b, vy, false, false);
				}
				else if (page_ == 1){
					Draw_btmMsg(g, "参戦する", 120 - b, vy, false, false);
					Draw_btmMsg(g, "考え直す", 120 + b, vy, true, true);
				}
				int wi0 = 58;
				for (int ij = 0; ij < 2; ij++){
					vx = 75 - wi0 / 2 + (90) * ij;
					surface.GameView.AddTouch(g, 3, vx + DLGSEL_TRECT[ij][0], vy2 - 2 + DLGSEL_TRECT[ij][1], wi0 + DLGSEL_TRECT[ij][2], 16 + DLGSEL_TRECT[ij][3], 1310720| ij);
				}
				apdat_.DrawVerticalScroll2(g, 228, 66, 3, 147, scrollValue_, 2 - 1, 1);
			}

			else if (type_ == TYPE_TENANT_STRENGTH || type_ == TYPE_TENANT_VAC){
				// Both tenant list types share this layout; type_ changes only the title, the cost
				// header, and whether rows show upgrade or build costs.
				if (type_ == TYPE_TENANT_STRENGTH) apdat_.DrawWindow(g , 228 , DEF_WSIZE_H1 , 0 , "施設の強化");
				else apdat_.DrawWindow(g , 228 , DEF_WSIZE_H1 , 0 , "施設の建設");

				vy = 50;
				if (En()) vy += 1;
				SetFontSize(g, 10);
				g.SetColor(MyFormBase.SC_WINDOW_BLUE);
				g.SetColor(MyFormBase.SC_WINDOW_BLUE);
				g.DrawString("建設できる建物", 21, vy);
				if (type_ == TYPE_TENANT_STRENGTH)
					g.DrawString("強化費用", 220, vy, 4);
				else g.DrawString("建設費用", 220, vy, 4);
				ResetFontSize(g);
				g.DrawImage(apdat_.resCom2_.img[126], 131, vy + 1);
				vy = 53;
				apdat_.DrawBox(g, 15, vy, 224, vy + 109);
				g.SetColor(MyFormBase.SC_WINDOW_BLACK);
				int iw0 = 24;
				// Up to six tenant rows starting at scrollValue_, 17 px apart from y = 68. The
				// highlight and the pointer compare the absolute index i with select_.
				for (i = scrollValue_; i < ary1.Size(); i++){
					int disp_idx = i - scrollValue_;
					if (disp_idx >= 6)
						break;
					vy2 = vy + 15 + disp_idx * 17;
					data.TenantData tena = (data.TenantData)ary1.ElementAt(i);
					Draw_tenantBuildIcon(g, tena.icon_, iw0, vy2);
					if (i == select_){
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(iw0 + 16 + 1, vy2, 179, 16);
					}
					surface.GameView.AddTouch(g, 11, iw0 + 16 + 1 - 16 , vy2, 196, 16 ,131072| i, bririlin.unity.surface.TouchOption.Create(16).Margin(30, 0, 0, 0));

					if (tena.IsNew())
						Draw_newMark(g, iw0 - 7, vy2 + 2, frame_);
					g.SetColor(MyFormBase.SC_WINDOW_BLACK);
					g.DrawString(tena.name_, iw0 + 18, vy2 + 2);
					if (type_ == TYPE_TENANT_STRENGTH){
							
						// When state_ is 2, a percentage is shown instead of the level and cost,
						// with RateConvert mapping stateCnt_ 0 to 200 onto 0 to 100. Otherwise the
						// level is shown, and the cost appears only when IsMaxLv() is false.
						if (tena.state_ == 2){
							g.SetColor(MyFormBase.SC_WINDOW_BLACK);
							SetFontSize(g, 10);
							if (En()) g.DrawString("強化中", 139, vy2 + 2 + 1);
						else g.DrawString("強化中", 139, vy2 + 2);
							ResetFontSize(g);
							int i2 = game.GameUtil.RateConvert(tena.stateCnt_,
							0, 200, 0, 100, true);
							if (En()){
								apdat_.DrawNumImage(g, 35 , i2, iw0 + 175+8, vy2 + 3, 0, 4);
								apdat_.DrawSeb(g, iw0 + 175 + 1+8, vy2 + 3, apdat_.resCom2_.seb[90], apdat_.resCom2_.img[131], 1);
							} else{
								apdat_.DrawNumImage(g,35 , i2, iw0 + 175, vy2 + 3, 0, 4);
								apdat_.DrawSeb(g, iw0 + 175 + 1, vy2 + 3, apdat_.resCom2_.seb[90], apdat_.resCom2_.img[131], 1);
							}
						}
						else{
							apdat_.DrawNumImage(g, 79 , tena.lv_, iw0 + 93+22, vy2 + 4 - 2, 0, 2);
							if (!tena.IsMaxLv()){
								if (apdat_.ChPayMoney(tena.paramStrengthCost_)){
									if (Jp()){
										apdat_.DrawNumImageComma(g , 78 , tena.paramStrengthCost_, iw0 + 195 - 12- 1, vy2 + 3, 0,0,4);
										apdat_.DrawSeb(g , iw0 + 195 - 12 , vy2 + 3	, apdat_.resCom2_.seb[78] , apdat_.resCom2_.img[105] , 17);
									}
									else{
										apdat_.DrawMoney(g , 78 , tena.paramStrengthCost_, iw0 + 192, vy2 + 3, 0, 0, 4);
									}
								}
								else{
									if (Jp()){
										apdat_.DrawNumImageComma(g , 91 , tena.paramStrengthCost_, iw0 + 195 - 12- 1, vy2 + 3, 0,0,4);
										apdat_.DrawSeb(g , iw0 + 195 - 12 , vy2 + 3	, apdat_.resCom2_.seb[91] , apdat_.resCom2_.img[109] , 17);
									}
									else{
										apdat_.DrawMoney(g , 91 , tena.paramStrengthCost_, iw0 + 192, vy2 + 3, 0, 0, 4);
									}
								}
							}
							
						}
					} else{
						// Build rows always show buildCost_, with the same switch between
						// affordable and unaffordable images as the upgrade rows.
						apdat_.DrawNumImage(g, 79, tena.lv_, iw0 + 93+22, vy2 + 4 - 2, 0, 2);
						if (apdat_.ChPayMoney(tena.buildCost_)){
							if (Jp()){
								apdat_.DrawNumImageComma(g , 78 , tena.buildCost_, iw0 + 195 - 12- 1, vy2 + 3, 0,0,4);
								apdat_.DrawSeb(g , iw0 + 195 - 12 , vy2 + 3	, apdat_.resCom2_.seb[78] , apdat_.resCom2_.img[105] , 17);
							}
							else{
								apdat_.DrawMoney(g , 78, tena.buildCost_, iw0 + 192, vy2 + 3, 0, 0, 4);
							}
						}
						else{
							if (Jp()){
								apdat_.DrawNumImageComma(g , 91 , tena.buildCost_, iw0 + 195 - 12- 1, vy2 + 3, 0,0,4);
								apdat_.DrawSeb(g , iw0 + 195 - 12 , vy2 + 3	, apdat_.resCom2_.seb[91] , apdat_.resCom2_.img[109] , 17);
							}
							else{
								apdat_.DrawMoney(g, 91, tena.buildCost_, iw0 + 192, vy2 + 3, 0, 0, 4);
							}
						}
					}

					// The selection pointer is drawn after the row's text, so it appears on top of
					// it.
					if (i == select_){
						apdat_.resCom2_.seb[60].Draw(g , iw0 - 6 , vy2 + 9, apdat_.resCom2_.img , - 1);
					}
				}
				
				apdat_.DrawVerticalScroll2(g, 240 - 14, 64, 3, 218 - 108, scrollValue_, ary1.Size() - 1, 6);

				vx = 33; vy = 168;
				apdat_.DrawBox(g, 15, vy, 224, vy + 46);
				// The detail panel reads the selected tenant, so ary1 must hold an element at
				// select_ whenever this screen is drawn.
				data.TenantData te = (data.TenantData)ary1.ElementAt(select_);
				if(!te.IsTAreaOrStadiumTenant()){
					int wi = 24;
					int hi = 190; g.SetColor(SC_WINDOW_BLUE);
					SetFontSize(g, 10);
					if (En()){
						g.DrawString("選手への影響", wi, hi + 1);
						g.DrawString("一回の使用料", wi, hi + 16 + 1);
					}
					else{
						g.DrawString("選手への影響", wi, hi);
						g.DrawString("一回の使用料", wi, hi + 16);
					}
					ResetFontSize(g);
					g.SetColor(SC_WINDOW_BLACK);
					// The effect text index comes from GetFanToEf applied to efToFan_[1].
					int ae = data.TenantData.GetFanToEf(te.efToFan_[1]);
					if (En()){
						g.DrawString(data.TenantData.EFTOFAN_STR[ae], wi + 112, hi, 4);
						g.DrawString(YEN("万", te.paramUsePrice_), wi + 112, hi + 16, 4);
					} else{
						g.DrawString(data.TenantData.EFTOFAN_STR[ae], wi + 112 - 16, hi, 2);
						g.DrawString(YEN("万", te.paramUsePrice_), wi + 112 - 4, hi + 16, 4);
					}
					vx = 141; vy = 182;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 229, 149));
					g.DrawRect(vx, vy, 79, 39);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(253, 252, 202));
					g.FillRect(vx + 1, vy + 1, 78, 38);
					g.DrawImage(apdat_.resCom2_.img[170], 153, 174);
					vx += 5;
					vy += 4;
					// Four research values in a 2x2 grid from (146, 186): i2r / 2 moves 37 px to
					// the right and i2r % 2 moves 18 px down.
					for (int i2r = 0; i2r < 4; i2r++){
						int ydf = vx + 37 * (i2r / 2);
						int xdf = vy + 18 * (i2r % 2);
						apdat_.DrawSeb(g, ydf, xdf, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], i2r);
						apdat_.DrawNumImage(g, 78 , te.paramResearch_[i2r], ydf + 26, xdf + 3, 0, 2);
					}
				} else{
					textLay_.Draw(g, 25, 185, 0);
				}

				// udArrowCnt counts down once per draw. At zero, the up and down targets are plain
				// 70x30 rectangles at y 20 and 184 starting at x 90. While it is positive, they
				// are registered on the seb[24] arrow sprite with margins instead.
				if (udArrowCnt > 0)
					udArrowCnt--;
				vx = 120;
				vy = 70;
				if (udArrowCnt == 0){
					surface.GameView.AddTouch(g, 2, vx - 25 - 5 , vy - 50, 70, 30, 1376456, bririlin.unity.surface.TouchOption.Create(2));
					surface.GameView.AddTouch(g, 2, vx - 25 - 5, vy + 114, 70, 30, 1376456, bririlin.unity.surface.TouchOption.Create(2));
				} else {
					bririlin.unity.surface.TouchOption op = bririlin.unity.surface.TouchOption.Create(2);
					bririlin.unity.surface.TouchOption opx = bririlin.unity.surface.TouchOption.Create(2);
					surface.GameView.AddTouch(g, 24, vx, vy - 13, apdat_.resCom2_.seb[24], 0, 17, op.Margin(40, 40, 45, 0));
					surface.GameView.AddTouch(g, 24, vx, vy + 78 + 13 , apdat_.resCom2_.seb[24], 1, 19,
						opx.Margin(40, 40, -15, 60));

				}
			}

			else if (type_ == TYPE_TENANT_VAC2 || type_ == TYPE_TENANT_STRENGTH2){
				apdat_.DrawWindow(g, 228, 176, 0, "確認");
				apdat_.DrawBox(g, 12, 69, 230, 188);
				// The tenant is read by tenantDataId_, which must be a valid index into
				// tenantData_.
				data.TenantData tena = apdat_.tenantData_[tenantDataId_];
				vx = 17;
				vy = 66;
				g.DrawImage(apdat_.resCom2_.img[126], vx, vy);
				apdat_.DrawNumImage(g, 79, tena.lv_, vx + 24, vy - 2, 0, 2);
				vx = 52;
				vy = 65;
				g.SetColor(MyFormBase.SC_WINDOW_BLACK);
				g.DrawString(tena.name_, vx, vy);

				if (!tena.IsTAreaOrStadiumTenant()){
					g.SetColor(MyFormBase.SC_WINDOW_BLUE);
					SetFontSize(g, 10);
					if (En()) g.DrawString("維持費", 149, vy + 1);
				else	g.DrawString("維持費", 149, vy);
					ResetFontSize(g);
					g.SetColor(MyFormBase.SC_WINDOW_BLACK);
					g.DrawString(YEN("万", tena.paramKeepCost_), 225, vy, 4);
				}

				vx = 59;
				vy = 83;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(181, 219, 166));
				g.DrawRect(vx, vy, 121, 75);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(219, 249, 207));
				g.FillRect(vx + 1, vy + 1, 121 - 1, 74);
				// The clip keeps the tenant picture inside the 122x76 frame at (59, 83).
				g.ClipRect(vx, vy, 122, 76, true);
				vx += 31;
				vy += 16;
				if (!tena.IsTAreaOrStadiumTenant()){
					for (i = 0; i < 4; i++){
						// Four map chips form a diamond: i = 0 at (90, 99), 1 at (60, 114), 2 at
						// (120, 114) and 3 at (90, 129), each taken from the tenant's img_
						// entries.
						vx2 = vx + (i / 2) * 30 - (i % 2) * 30;
						vy2 = vy + (i / 2) * 15 + (i % 2) * 15;
						data.MapchipMain mp = null;
						if(tena!=null){
							mp = apdat_.mapchipMain_[tena.img_[i]];
						}
						else mp = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
						apdat_.DrawSeb(g, vx2, vy2, apdat_.resMapChipMain_.seb[mp.seb_], apdat_.resMapChipMain_.img[mp.img_], 0);
					}
				} else if (tena.id_ == data.TenantData.TENANT_ID_STADIUM){
					vx2 = 120; vy2 = 140;
					int al = 0;
					data.TeamData td = apdat_.tData_[0];
					// A stadium_ value of 1 selects images 101/185, and any other value selects
					// 103/187.
					if (td.stadium_ == 1) al = 0;
					else if (td.stadium_ == 0) al = 2;
					else al = 2;
					apdat_.DrawSeb(g, vx2, vy2, apdat_.resCom2_.seb[101 + al],
						apdat_.resCom2_.img[185 + al],
						0);
				} else if(tena.id_ == data.TenantData.TENANT_ID_TRAININGAREA||
					tena.id_ == data.TenantData.TENANT_ID_TRAININGAREA_SPRED
					){
					vx2 = 59; vy2 = 89;
					g.DrawImage(apdat_.resCom2_.img[162], vx2, vy2, 0, 16, 122, 64);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(144, 165, 163));
					g.DrawRect(vx2, vy2, 121, 63);
				}
				g.PopClip();

				if (type_ == TYPE_TENANT_VAC2){
					int num = 0;
					// Counts the placed tenants whose tenantDataId_ matches this tenant's id. Zero
					// shows the not-yet-present message; otherwise the count is passed to LT.
					for (int k = 0; k < udat_.tenants_.Length; k++){
						game.Tenant te = udat_.tenants_[k];
						if (te.tenantDataId_ == tena.id_)
							num++;
					}
					if (num == 0){
						g.SetColor(MyFormBase.SC_WINDOW_BLUE);
						g.DrawString("敷地内にまだありません", 120, 131 + 33, 2);
					}else {
						g.SetColor(MyFormBase.SC_WINDOW_GRAY);
						g.DrawString(LT("", num), 120, 131 + 33, 2);
					}
					g.SetColor(SC_WINDOW_BLACK);
					string str = YEN("万円", tena.buildCost_);
					if (!apdat_.ChPayMoney(tena.buildCost_)) str = "<co=FF6419>" + str + "</co>";
					g.DrawString2(LT("", str), 120, 131 + 51, 2);

				}else if (!tena.IsMaxLv()){
					vx = 71;
					vy = 165;
					g.DrawImage(apdat_.resCom2_.img[126], vx, vy);
					apdat_.DrawNumImage(g, 79, tena.lv_, vx + 24, vy - 2, 0, 2);
					vx = 110;
					vy = 169;
					apdat_.DrawSeb(g, vx, vy, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[27], 1);
					apdat_.DrawSeb(g, vx + 9, vy, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[27], 1);
					apdat_.DrawSeb(g, vx + 18, vy, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[27], 1);
					vx = 120 + 18;
					vy = 165;
					g.DrawImage(apdat_.resCom2_.img[126], vx, vy);
					apdat_.DrawNumImage(g, 79, tena.lv_ + 1, vx + 24, vy - 2, 0, 2);
					g.SetColor(SC_WINDOW_BLACK);
					string str = YEN("万円", tena.paramStrengthCost_);
					if (!apdat_.ChPayMoney(tena.paramStrengthCost_)) str = "<co=FF6419>" + str + "</co>";
					g.DrawString2(LT("", str), 120, 131 + 51, 2);

				} else{
					vx = 105;
					vy = 165;
					g.DrawImage(apdat_.resCom2_.img[126], vx, vy);
					apdat_.DrawNumImage(g, 79, tena.lv_, vx + 24, vy - 2, 0, 2);
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("最大LVです", 120, 131 + 51, 2);
				}

				vy2 = 203;
				// At max level, for both confirmation types, a single highlighted button is drawn
				// over x 100 to 140, and AddTouch(2) is used instead of the two button areas.
				if (!tena.IsMaxLv()){
					string ea = string.Empty;
					if (type_ == TYPE_TENANT_VAC2){
						ea = "建設する";
					}
					else{
						ea = "投資する";
					}
					vy = 201;
					int by = 40;
					//yesno
					if (select_ == 0){
						Draw_btmMsg(g, ea, 120 - by, vy, true, true);
						Draw_btmMsg(g, "やめておく", 120 + by, vy, false, false);
					}
					else if (select_ == 1){
						Draw_btmMsg(g, ea, 120 - by, vy, false, false);
						Draw_btmMsg(g, "やめておく", 120 + by, vy, true, true);
					}
					by = 58;
					for (int ij = 0; ij < 2; ij++){
						vx = 75 - by / 2 + (90) * ij;
						surface.GameView.AddTouch(g, 3, vx + DLGSEL_TRECT[ij][0], vy2 - 2 + DLGSEL_TRECT[ij][1], by + DLGSEL_TRECT[ij][2], 16 + DLGSEL_TRECT[ij][3], 131072| ij);
					}
				}
				else{
					vx = 100;
					vy = vy2 - 2;
					g.SetColor(MyFormBase.SC_WINDOW_SELECT);
					g.FillRect(vx, vy, 40, 16);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("了解", 120, vy + 2, 2);
					apdat_.resCom2_.seb[60].Draw(g , 96 , vy + 9, apdat_.resCom2_.img , - 1);
					surface.GameView.AddTouch(2);
				}
			}
			else{
				// Any type_ not matched above is drawn by _draw6.
				_draw6(g);
			}

		}

		
	}
}
