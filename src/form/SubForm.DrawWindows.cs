/*
 * Draws one frame of a SubForm window, with the layout chosen by type_. The handled layouts are
 * the message and save dialogs with selectable buttons, the menu families, talk, event, manual,
 * news, system dialog, fades, team edit and the member information screen. Any other type except
 * TYPE_MEMBERINFO2 is passed on to _draw2. Most branches register touch regions through
 * GameView.AddTouch from the same coordinates they draw with, so the regions follow select_, page_
 * and scrollValue_. Animations come from frame_ (or anime_cnt on the manual's last page) taken
 * modulo a cycle length, and nothing here advances time. Early returns skip both drawing and touch
 * registration.
 */
using System;
using game;
using data;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using surface;
using bririlin.unity.form;
using bririlin.common.cfg;
using java.lang;

namespace form {
    public partial class SubForm : MyFormBase {
        #region _draw(g)
        /// <summary>
        /// ウィンドウオープンやダイアログが出るような演出の描画メソッド
        /// </summary>
        void _draw(Graphics g) {
            // err_method names this method, and err_line is set to numbered checkpoints below, so
            // these two fields record how far drawing got inside the dialog branch.
            err_method = "_draw()";
            // While untilActiveHide_ is set or wait_ is still positive, nothing is drawn and no
            // touch region is added for this frame.
            if (untilActiveHide_ || wait_ > 0) {
                return;
            }
            int sp = 0;
            int a, b, c;
            int barX = sp, barY = sp, lvY = sp, rowY = sp;
            var font = g.GetFont(null);
            var forceDraw = false;
            // When IsDrawWindow() is false, a non-menu form draws only while it is the top form. A
            // menu form that is not on top still draws, unless the top form has id 4 and is itself
            // a SubForm that is not a menu.
            if (!IsDrawWindow()) {
                if (!IsMenu() && !forceDraw && !apdat_.IsTopForm(this)) {
                    return;
                }
                if (IsMenu() && !apdat_.IsTopForm(this)) {
                    var topForm = formMan_.GetTopForm();
                    if (topForm.GetId() == 4 && !((SubForm)topForm).IsMenu()) {
                        return;
                    }
                }
            }
            // These three types share one message window: a fixed box, the optional text_ and a
            // centred row of buttons taken from selectButtons_.
            if (type_ == TYPE_DIALOG || type_ == TYPE_SAVE || type_ == TYPE_NO_MYMENU) {
                err_line = 205;
                apdat_.DrawWindow(g, DEF_WSIZE_W7, 110, 0, "メッセージ");
                apdat_.DrawBox(g, 26, 90, 213, 148);
                if (text_ != null) {
                    TextLayout.Draw(g, text_, 26, 115, 187, 32, SC_WINDOW_BLACK, 6, 34);
                }
                err_line = 206;
                // Because && binds tighter than ||, every type other than TYPE_SAVE enters this
                // block. A save dialog enters it only when saveState_ is 2 and both selectButtons_
                // and font are non-null.
                if (type_ != TYPE_SAVE || saveState_ == 2 && selectButtons_ != null && font != null) {
                    // maxW becomes the width of the widest non-null label plus 2, so every button
                    // highlight and touch region has the same width.
                    float maxW = 0f;
                    err_line = 2061;
                    int idx;
                    float siz;
                    for (idx = 0; idx < selectButtons_.Length; idx++) {
                        if (selectButtons_[idx] == null) continue;
                        siz = font.StringWidthF(selectButtons_[idx]);
                        if (maxW < siz) {
                            maxW = siz;
                        }
                    }
                    maxW += 2;
                    err_line = 2062;
                    int spe_w = 72;
                    int boxW = 200, boxH = 200;
                    for (int i = 0; i < selectButtons_.Length; i++) {
                        if (selectButtons_[i] == null) continue;
                        // Buttons sit 72 pixels apart, centred on x 120. With two buttons the
                        // offset is 1*72/2 = 36, giving x 84 and 156. With three it is 72, giving
                        // 48, 120 and 192.
                        int btnX = 120 - (selectButtons_.Length - 1) * spe_w / 2 + i * spe_w;
                        // Only the button at index select_ gets the highlight bar, which is maxW +
                        // 10 wide and centred on btnX.
                        if (i == select_) {
                            g.SetColor(SC_WINDOW_SELECT);
                            g.FillRect(btnX - maxW / 2 - 5, 164, maxW + 10, 17);
                        }
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString(selectButtons_[i],
                            (float)btnX, 167f, 2);
                        // The touch region is the highlight bar grown by boxW (200) in width and
                        // by boxH (200) in height around the same centre, so vertically it spans y
                        // 64 to 281. The identifier ORs the button index into 131072 (bit 17),
                        // leaving the index in the low bits.
                        GameView.AddTouch(g, 3,
                            (int)(btnX - maxW / 2 - 5 - boxW / 2), 164 - boxH / 2,
                            (int)(maxW + 10 + boxW), 17 + boxH,
                            131072 | i);
                    }
                }
                err_line = 207;
            } else if (type_ == TYPE_MAIN_MENU) {
                // The main menu draws its bottom info strip before the menu; the soccer main menu
                // skips the strip. Both pass 0 to DrawMenu, while every other menu type below
                // passes 1. Each menu type registers the same AddTouch(4, 22, ...) region.
                DrawMenu_btmInfo(g);
                DrawMenu(g, 0);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_MAIN_MENU_SOCCER) {
                DrawMenu(g, 0);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_SETTING_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_GAME_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_CLUB_MANAGE) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_TEAM_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_ACTION_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_LIST_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_INFO_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_SYSTEM_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_SAVE_MENU) {
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            } else if (type_ == TYPE_TALK) {
                // The talk window draws the text layout inside the box, and humanCharaType_ picks
                // the source of the portrait drawn at (193, 189) and of the speaker name near y
                // 174.
                apdat_.DrawWindow(g, 202, 122, 0, "会話ウィンドウ");
                apdat_.DrawBox(g, 27, 82, 214, 159);
                g.SetColor(SC_WINDOW_BLACK);
                textLay_.Draw(g, 37, 100);

                // Type 0 always shows the fixed character with HISHOKO_NAME. Types 1 to 4 read
                // from pData_, sponsorData_, svisorData_ or the TALK_SCHARA tables at
                // humanCharaIndex_, and draw nothing when that index is -1.
                if (humanCharaType_ == 0) {
                    Draw_chara(g, 172, 0, 1, frame_, 193, 189);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(HISHOKO_NAME, 84, 174);
                } else if (humanCharaType_ == 1) {
                    if (humanCharaIndex_ != -1) {
                        PlayerData pd = apdat_.pData_[humanCharaIndex_];
                        udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.faceImg_, 0, 2);
                        udat_.DrawDispPlayer(g, 193, 189);
                        g.SetColor(SC_WINDOW_BLACK);
                        // The name parts are joined without a space when Jp() is true and with a
                        // space otherwise.
                        if (Jp()) {
                            g.DrawString(pd.name_ + pd.name2_, 84, 174);
                        } else {
                            g.DrawString(pd.name_ + " " + pd.name2_, 84, 174);
                        }
                    }
                } else if (humanCharaType_ == 2) {
                    if (humanCharaIndex_ != -1) {
                        SponsorData spd = apdat_.sponsorData_[humanCharaIndex_];
                        SponsorData.Draw_sponsorChara(g, spd.charaIndex_, 193, 189);
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString(spd.name_ + "", 84, 174);
                    }
                } else if (humanCharaType_ == 3) {
                    if (humanCharaIndex_ != -1) {
                        SupervisorData svd = apdat_.svisorData_[humanCharaIndex_];
                        g.SetColor(SC_WINDOW_BLACK);
                        // The supervisor label starts at x 60 rather than 84, which leaves room
                        // for the title appended after the two name parts.
                        string svName = LT(svd.name_), svName2 = LT(svd.name2_), svTitle = LT("監督");
                        if (Jp()) {
                            g.DrawString(svName + svName2 + svTitle, 60, 174);
                        } else {
                            g.DrawString(svName + " " + svName2 + svTitle, 60, 174);
                        }
                        // The supervisor passes its own body and head images to SetDispPlayerData,
                        // where a player passes the selected uniform and its face image.
                        udat_.SetDispPlayerData(0, svd.bodyImg_, svd.headImg_, 0, 2);
                        udat_.DrawDispPlayer(g, 193, 189);
                    }
                } else if (humanCharaType_ == 4) {
                    if (humanCharaIndex_ != -1) {
                        SponsorData.Draw_sponsorChara(g, udat_.TALK_SCHARA_IMGINDEX[humanCharaIndex_], 193, 189);
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString(udat_.TALK_SCHARA_NAME[humanCharaIndex_] + "", 84, 174);
                    }
                }
                GameView.AddTouch(2);
            } else if (type_ == TYPE_EVENT) {
                // eventIds_[page_] picks the event variant. Value 0 shows image 0, the jumping
                // balloons and the EVENT_HAPPY_ANIME_OY figures. Any other value shows image 1 and
                // the swaying balloons, and the figure pair is drawn only for 0 or 1.
                int eve = eventIds_[page_];
                apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                apdat_.DrawBox(g, 15, 139, 224, 202);
                b = 67;
                if (eve == 0) {
                    g.DrawImage(apdat_.resEvent_.img[0], 15 + 15, b);
                } else {
                    g.DrawImage(apdat_.resEvent_.img[1], 15 + 15, b);
                }
                b = 93;
                g.DrawImage(apdat_.resEvent_.img[2], 15 + 15, b);

                // テキスト
                // クリップ
                b = 159;
                // The text clip height comes from frame_ through RateConvert, with source bounds 5
                // and 60 and target bounds 0 and 48. The top edge stays at y 159, so the page text
                // is uncovered downward as frames pass. PopClip then restores the previous clip.
                int clip_H = GameUtil.RateConvert(frame_, 5, 60, 0, 48, true);
                g.ClipRect(0, b, 240, clip_H, true);
                if (Jp()) {
                    TextLayout.Draw(g, eventTexts_[page_], 15 + 13, b, 182, 49, SC_WINDOW_BLACK, 6, 2);
                } else {
                    TextLayout.Draw(g, eventTexts_[page_], 15 + 13, b, 182, 46, SC_WINDOW_BLACK, 6, 34);
                }
                g.PopClip();

                // サッカーバルーン
                int len = 30, waitT = 16, intT = 6;
                // One balloon cycle lasts 16 + 6*3 + 30 + 16 = 80 frames, and sceneFr is frame_
                // modulo 80.
                int scene = waitT + intT * 3 + len + waitT;
                int offy = 0;
                int fr = 0;
                float v_stop = GameUtil.SetVStop(-6f, len / 2);
                float a_stop = GameUtil.SetAStop(-6f, len / 2);
                g.ClipRect(30, 67, 180, 58, true);
                int sceneFr = frame_ % scene;
                // The four balloons sit at x 56, 98, 140 and 182, with a base y of 129 and a clip
                // of 180x58 from (30, 67).
                for (int idx = 0; idx < 4; idx++) {
                    c = 56 + 42 * idx;
                    offy = 13 + 116;
                    if (eve == 0) {
                        // Balloon idx jumps during the 30 frames after its start at 16 + 6*idx, so
                        // the jumps begin at 16, 22, 28 and 34. While jumping, its y moves by
                        // v_stop*n + a_stop*n(n+1)/2 and is passed through ClampMax with 129,
                        // using sprite frame 1. Outside the jump it uses frame 0 at the base
                        // height.
                        int n = sceneFr - (waitT + intT * idx);
                        if (n >= 0 && n < len) {
                            fr = 1;
                            offy += (int)(v_stop * n + a_stop * n * (n + 1) / 2);
                            offy = main.AppData.ClampMax(offy, 129);
                        } else {
                            fr = 0;
                        }
                        apdat_.DrawSeb(g, c, offy, apdat_.resEvent_.seb[2], apdat_.resEvent_.img[5], fr);
                    } else {
                        offy = 125;
                        // fr flips between 0 and 1 every 22 frames and is also added to x, giving
                        // a one-pixel sway.
                        fr = frame_ % 44 / 22;
                        apdat_.DrawSeb(g, c + fr, offy, apdat_.resEvent_.seb[3], apdat_.resEvent_.img[6], fr);
                    }
                }
                g.PopClip();

                // 幸せ or 悲しい
                b = 67;
                g.ClipRect(0, b, 240, 79, true);
                // clip_x advances one step every two frames and is held at the last index, so the
                // offset table plays once and then stays on its final value; 148 is added as the
                // base y.
                int clip_x = frame_ / 2;
                if (eve == 0) {
                    if (clip_x > EVENT_HAPPY_ANIME_OY.Length - 1) { clip_x = EVENT_HAPPY_ANIME_OY.Length - 1; }
                    fr = EVENT_HAPPY_ANIME_OY[clip_x] + 148;
                    apdat_.DrawSeb(g, 95, fr, apdat_.resEvent_.seb[0], apdat_.resEvent_.img[3], 0);
                    apdat_.DrawSeb(g, 143, fr, apdat_.resEvent_.seb[0], apdat_.resEvent_.img[3], 1);
                } else if (eve == 1) {
                    if (clip_x > EVENT_SAD_ANIME_OY.Length - 1) { clip_x = EVENT_SAD_ANIME_OY.Length - 1; }
                    // The sad variant uses its own table, sits 3 pixels higher and places its
                    // second figure at x 142 instead of 143.
                    fr = EVENT_SAD_ANIME_OY[clip_x] + 148 - 3;
                    apdat_.DrawSeb(g, 95, fr, apdat_.resEvent_.seb[1], apdat_.resEvent_.img[4], 0);
                    apdat_.DrawSeb(g, 142, fr, apdat_.resEvent_.seb[1], apdat_.resEvent_.img[4], 1);
                }
                g.PopClip();

                GameView.AddTouch(2);
            } else if (type_ == TYPE_CONFIG) {
                // 各種設定
                bool jpLayout = Jp();
                // Any language code other than ja-JP and en-US that does not start with "*" uses
                // the DrawConfig_jp layout. Otherwise Jp() or En() decides, and if neither is true
                // no config is drawn.
                if (Language.GetLanguageCode() != "ja-JP" && Language.GetLanguageCode() != "en-US" &&
                    !Language.GetLanguageCode().StartsWith("*")) {
                    jpLayout = true;
                }
                if (jpLayout) {
                    DrawConfig_jp(g);
                } else if (En()) {
                    DrawConfig_en(g);
                }
            } else if (type_ == TYPE_MANUAL) {
                int spe_x = 0;
                // When Jp() is false the window widens by spe_x (40), and the arrows and the box
                // each move outward by half of that, 20 pixels per side.
                if (!Jp()) {
                    spe_x = 40;
                }
                if (Jp()) {
                    // The title shows the page as page_ + 1 over manualTexts_.Length, for example
                    // "3/8" for page_ 2 of eight texts.
                    apdat_.DrawWindow(g, 180 + spe_x, 166, 0, "遊び方 " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
                } else if (En()) {
                    apdat_.DrawWindow(g, 180 + spe_x, 166, 0, LT("遊び方") + " " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
                }
                // カーソル
                int px_ = 0;
                // px_ cycles through 0, 1, 2 and 3, holding each value for 5 frames. This moves
                // the left arrow left and the right arrow right, so both bob outward together.
                px_ = frame_ % 20 / 5;
                GameView.AddTouch(g, 1, 44 - px_ - spe_x / 2, 56, apdat_.resCom2_.seb[24], 0, 16);
                px_ = frame_ % 20 / 5;
                GameView.AddTouch(g, 1, 191 + 2 + px_ + spe_x / 2, 56, apdat_.resCom2_.seb[24], 1, 18);
                apdat_.DrawBox(g, 37 - spe_x / 2, 60, 203 + spe_x / 2, 195 + 2);
                // The last manual page shows the about text and a looping kick animation instead
                // of textLay_.
                if (page_ == apdat_.manualTexts_.Length - 1) {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("このゲームについて", 120, 80, 2);
                    if (!Config.TRIAL_VERSION) {
                        g.DrawString("サッカークラブ物語", 120, 166, 2);
                    } else {
                        g.DrawString(LT("サッカークラブ物語") + "Lite", 120, 166, 2);
                    }
                    g.DrawString("for ミライランド", 120, 166 + 16, 2);
                    // あにめコーナー
                    a = 43;
                    b = 101;
                    int animW = 154, animH = 56;
                    g.DrawImage(apdat_.resCom2_.img[162], a, b, 13, 18, animW, animH);
                    g.SetColor(Graphics.GetColorOfRGB(43, 116, 190));
                    g.DrawRect(a, b, animW - 1, animH - 1);
                    g.ClipRect(a, b, animW, animH, true);
                    // The animation repeats every 56 counts of anime_cnt. The left player,
                    // pData_[112], takes the kick pose for animFr 0 to 5, and the right player,
                    // pData_[111], for animFr 28 to 33.
                    int animFr = anime_cnt % 56;
                    PlayerData player1 = apdat_.pData_[111];
                    PlayerData player2 = apdat_.pData_[112];
                    int spe = 0, frame = 0;
                    if (animFr < 6) {
                        spe = 1;
                        frame = 1;
                    } else {
                        spe = 0;
                        frame = 0;
                    }
                    udat_.SetDispPlayerData(spe, 2, player2.faceImg_, frame, 1);
                    udat_.DrawDispPlayer(g, 73, ANIME_Y);
                    if (animFr >= 28 && animFr < 34) {
                        spe = 1;
                        frame = 1;
                    } else {
                        spe = 0;
                        frame = 0;
                    }
                    udat_.SetDispPlayerData(spe, 1, player1.faceImg_, frame, 2);
                    udat_.DrawDispPlayer(g, ANIME_RIGHT_X, ANIME_Y);
                    // 球
                    int fr = GameUtil.RateConvert(java.lang.JMath.Abs(animFr - 28), 28, 0, 80, 161, true);
                    b = ANIME_Y;
                    int ballY = b;
                    // With anime_mode 1 the ball follows an arc built from the same distance n.
                    // ballY is held at ANIME_Y whenever the arc would put it lower on screen.
                    if (anime_mode == 1) {
                        float v_stop = GameUtil.SetVStop(anime_ballY, 14);
                        float a_stop = GameUtil.SetAStop(anime_ballY, 14);
                        int n = java.lang.JMath.Abs(animFr - 28);
                        ballY = (int)(v_stop * n + a_stop * n * (n + 1) / 2) + b;
                        if (ballY > b) {
                            ballY = b;
                        }
                    }
                    int cycleFr = animFr % 28;
                    // The ball sprite frame steps through 0 to 3, changing every 3 frames within a
                    // 12-frame cycle. It is reversed (3 - spe) while animFr is below 28, so the
                    // frame order runs backwards in the first half of the loop.
                    spe = cycleFr % 12 / 3;
                    if (animFr < 28) {
                        // 端→中央
                        spe = 3 - spe;
                    }
                    apdat_.DrawSeb(g, fr, ballY, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], spe);
                    g.PopClip();
                } else {
                    textLay_.Draw(g, 48 - spe_x / 2, 80);
                }
                // The manual, news and clear-point screens all register the same AddTouch(2, ...)
                // region with option 2.
                GameView.AddTouch(2, TouchOption.Create(2));
            } else if (type_ == TYPE_NEWS) {
                if (Jp()) {
                    // The news title shows page_ + 1 over pagesNum_. The page arrows are drawn and
                    // registered only when there is more than one page.
                    apdat_.DrawWindow(g, 194, 186, 0, "開幕ｷｯｸｵﾌ通信 " + (page_ + 1) + "/" + pagesNum_ + "");
                } else if (En()) {
                    apdat_.DrawWindow(g, 194, 186, 0, LT("開幕ｷｯｸｵﾌ通信 ") + " " + (page_ + 1) + "/" + pagesNum_ + "");
                }
                g.DrawImage(apdat_.resCom2_.img[133], 29, 62);
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString(name_, 120, 69, 2);

                if (pagesNum_ > 1) {
                    // カーソル
                    int px_ = frame_ % 20 / 5;
                    GameView.AddTouch(g, 1, 44 - px_, 46, apdat_.resCom2_.seb[24], 0, 16);
                    px_ = frame_ % 20 / 5;
                    GameView.AddTouch(g, 1, 191 + 2 + px_, 46, apdat_.resCom2_.seb[24], 1, 18);
                }
                apdat_.DrawBox(g, 31, 82, 210, 209);
                // The same textLay_ is drawn for every page, with page_ * 18 * 6 = 108 per page as
                // the third argument: 0 for the first page, 108 for the second.
                textLay_.Draw(g, 41, 106, page_ * 18 * 6);
                GameView.AddTouch(2, TouchOption.Create(2));
            } else if (type_ == TYPE_DIALOG_CHARA || type_ == TYPE_WAIT || type_ == TYPE_ENDING) {
                // 描画なし
            } else if (type_ == TYPE_CLEARPOINT) {
                Draw_clearPoint(g);
                GameView.AddTouch(2, TouchOption.Create(2));
            } else if (type_ == TYPE_DIALOG_SYSTEM) {
                // The window width opens from 6 to 232 over frames 1 to 3. The height follows the
                // text plus a 15-pixel margin but never goes below 59. The
                // window is centred on (120, 120).
                int winW = GameUtil.RateConvert(frame_, 1, 3, 6, 232, true);
                int winH = textLay_.GetHeight() + 7 + 8;
                if (winH < 59) {
                    winH = 59;
                }
                // ウィンドウフレーム
                a = 4;
                // Both corners come from the centre (120, 120). For example, winH 59 gives b = 120
                // - 29 = 91, and the full width 232 gives a = 4.
                b = 120 - winH / 2;
                a = 120 - winW / 2;

                // The frame is layered as a dark outline with an extra line along the bottom, then
                // two lighter inset rectangles, then a dark fill 3 pixels in.
                g.SetColor(Graphics.GetColorOfRGB(43, 37, 32));
                g.DrawRect(a, b, (int)winW - 1, (int)winH - 1);
                g.DrawLine(a, b + winH - 2, a + winW - 1, b + winH - 2, 1);

                g.SetColor(Graphics.GetColorOfRGB(199, 184, 175));
                g.DrawRect(a + 1, b + 1, (int)winW - 3, (int)winH - 4);
                g.SetColor(Graphics.GetColorOfRGB(163, 150, 141));
                g.DrawRect(a + 2, b + 2, (int)winW - 5, (int)winH - 6);
                g.SetColor(Graphics.GetColorOfRGB(72, 61, 55));
                g.FillRect(a + 3, b + 3, (int)winW - 6, (int)winH - 7);
                // 警告
                if (frame_ >= 3) {
                    g.SetColor(Graphics.GetColorOfRGB(241, 241, 241));
                    g.SetColor(SC_WINDOW_WHITE);
                    textLay_.Draw(g, 120, 120 - textLay_.GetHeight() / 2);
                    if (frame_ % 50 < 30) {
                        apdat_.DrawSeb(g, 223, 120 + winH / 2 - 8, apdat_.resCom2_.seb[63], apdat_.resCom2_.img[72], 0);
                    }
                }
            } else if (type_ == TYPE_FADEIN) {
                // Both fades draw a white rectangle over the SoccerForm view area. The alpha comes
                // from RateConvert over frames 0 to FADE_TIME_V: 0 to 255 for fade-in, 255 to 0
                // for fade-out. A zero alpha skips drawing, and render mode 0 is set again
                // afterwards so later drawing is not blended.
                int alpha = GameUtil.RateConvert(frame_, 0, FADE_TIME_V, 0, 255, true);
                if (alpha > 0) {
                    g.SetRenderMode(2, alpha, 255);
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.FillRect(0, SoccerForm.VIEW_Y, 240, SoccerForm.VIEW_H);
                    g.SetRenderMode(0, 255, 0);
                }
            } else if (type_ == TYPE_FADEOUT) {
                int alpha = GameUtil.RateConvert(frame_, 0, FADE_TIME_V, 255, 0, true);
                if (alpha > 0) {
                    g.SetRenderMode(2, alpha, 255);
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.FillRect(0, SoccerForm.VIEW_Y, 240, SoccerForm.VIEW_H);
                    g.SetRenderMode(0, 255, 0);
                }
            } else if (type_ == TYPE_TEAMEDIT) {
                // Team edit draws only while this form is on top, even when IsDrawWindow() let a
                // covered form reach this point.
                if (apdat_.IsTopForm(this)) {
                    udat_.Draw_edit(g, false);
                    udat_.Draw_edit2(g, false);
                }
            } else if (type_ == TYPE_MEMBERINFO || type_ == TYPE_MEMBERINFO_BENCH || type_ == TYPE_FAN_TRAINING_P || type_ == TYPE_MEMBERINFO_DISMISSAL) {
                // ウィンドウフレーム サイズ230x200
                if (type_ == TYPE_FAN_TRAINING_P) {
                    apdat_.DrawWindow(g, 230, 200, 0, "選手選択");
                } else if (type_ == TYPE_MEMBERINFO_DISMISSAL) {
                    apdat_.DrawWindow(g, 230, 200, 0, "選手解雇");
                } else {
                    apdat_.DrawWindow(g, 230, 200, 0, "選手情報");
                }
                // The list shows up to 8 entries of ary1, starting at scrollValue_. A player whose
                // position in memberPDataist_ is below 11 counts as a starter and gets a yellow
                // row with its role_ icon. Any other player gets a grey row with icon frame 4.
                bool isStarter = false;
                a = 11;
                b = 67;
                int btn_w = 63, btn_h = 18;
                int rowSp = 0;
                int j = 0;
                for (j = scrollValue_; j < ary1.Size(); j++) {
                    int row = j - scrollValue_;
                    if (row >= 8) {
                        break;
                    }
                    isStarter = false;
                    PlayerData pd = (PlayerData)ary1.ElementAt(j);
                    int i = udat_.memberPDataist_.IndexOf(pd);
                    if (i < 11) {
                        isStarter = true;
                    }
                    c = a;
                    // Rows are 18 pixels tall with no gap, so row 0 sits at y 67 and row 7 at y
                    // 193.
                    rowY = b + (btn_h + rowSp) * row;
                    // 背景色
                    if (isStarter) {
                        g.SetColor(Graphics.GetColorOfRGB(255, 230, 81));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(197, 197, 197));
                    }
                    g.FillRect(c, rowY, btn_w, btn_h);
                    g.SetColor(Graphics.GetColorOfRGB(180, 221, 210));
                    g.DrawRect(c, rowY, btn_w - 1, btn_h - 1);
                    // The identifier carries the list index j, not the visible row, ORed into
                    // 131072, so it names the ary1 entry whatever the scroll offset.
                    GameView.AddTouch(g, 11,
                            c, rowY,
                            btn_w, btn_h, 131072 | j, bririlin.unity.surface.TouchOption.Create(16).Margin(30, 0, 0, 0));
                    // ポジション
                    g.SetColor(Graphics.GetColorOfRGB(212, 255, 243));
                    g.FillRect(c + 1, rowY + 1, 20, btn_h - 2);
                    g.SetColor(Graphics.GetColorOfRGB(180, 221, 210));
                    g.DrawLine(c + 14 + 7, rowY, c + 14 + 7, rowY + btn_h - 1, 1);
                    g.SetColor(SC_WINDOW_BLACK);
                    if (isStarter) {
                        apdat_.DrawSeb(g, c + 1, rowY + 3,
                            apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51],
                            pd.role_);
                    } else {
                        apdat_.DrawSeb(g, c + 1, rowY + 3,
                            apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51],
                            4);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    // Font size 9 is set only for the name and reset right after, so later text
                    // keeps the default size.
                    SetFontSize(g, 9);
                    if (Jp()) {
                        g.DrawString(pd.name_, c + btn_w / 2 + 10, rowY + 4, 2);
                    } else {
                        g.DrawString(pd.name_, c + btn_w / 2 + 11, rowY + 4, 2);
                    }
                    ResetFontSize(g);
                    // newマーク
                    if (pd.IsNew()) {
                        Draw_newMark(g, c, rowY + 3, frame_);
                    }
                    // カーソル
                    if (j == select_) {
                        apdat_.resCom2_.seb[60].Draw(g, c - 4 + 5, rowY + 9, apdat_.resCom2_.img, -1);
                    }
                }
                // The up arrow sits 13 pixels above the first row, at y 54. The down arrow sits at
                // 67 + 18*7 + 13 = 206, and both are centred on the row buttons. The scroll bar at
                // x 77 is 145 pixels tall and receives scrollValue_, the last index ary1.Size() -
                // 1 and the visible row count 8.
                bririlin.unity.surface.TouchOption opUp, opDown;
                opUp = bririlin.unity.surface.TouchOption.Create(2);
                opDown = bririlin.unity.surface.TouchOption.Create(2);
                // カーソル
                GameView.AddTouch(g, 24,
                       a + btn_w / 2, b - 13,
                       apdat_.resCom2_.seb[24], 0,
                       17,
                       opUp.Margin(30, 30, 60, 5));
                // カーソル2
                GameView.AddTouch(g, 24,
                        a + btn_w / 2, b + btn_h * 7 + 13,
                        apdat_.resCom2_.seb[24], 1,
                        19,
                        opDown.Margin(30, 30, 5, 60));
                // スクロールバー
                apdat_.DrawVerticalScroll2(g, a + 56 + 7 + 1 + 2, b, 3, 145, scrollValue_, ary1.Size() - 1, 8);
                // 右
                // 人物画像
                PlayerData selPd = (PlayerData)ary1.ElementAt(select_);
                // The right panel describes ary1.ElementAt(select_), so select_ is expected to be
                // a valid index into ary1. The starter test repeats the one used for the rows.
                isStarter = false;
                int vIndex = udat_.memberPDataist_.IndexOf(selPd);
                if (vIndex < 11) {
                    isStarter = true;
                }
                a = 81;
                b = 47;
                apdat_.DrawBox(g, a, b, a + 148, b + 61);
                a = 89;
                b = 44;
                g.DrawImage(apdat_.resCom2_.img[125], a + 5, b + 17);
                // A new player shows the new mark instead of the starter badge.
                if (selPd.IsNew()) {
                    Draw_newMark(g, a + 6 + 3, b + 8, frame_);
                } else if (isStarter) {
                    g.DrawImage(apdat_.resCom2_.img[124], a + 6, b + 8);
                }
                // The portrait cycles through four animation frames, each held for 4 frames of
                // frame_.
                int animFrame = frame_ % 16 / 4;
                udat_.SetDispPlayerData(0, udat_.selectUniform_, selPd.faceImg_, animFrame, 1);
                udat_.DrawDispPlayer(g, a + 22, b + 44);
                barX = a + 31;
                barY = b + 46;
                g.SetColor(Graphics.GetColorOfRGB(29, 108, 1));
                g.DrawLine(barX, barY, barX, barY - 16, 1);
                g.DrawLine(barX + 3, barY, barX + 3, barY - 16, 1);
                // The aura gauge maps auraPoint_ from 0..10000 onto a 0..17 pixel height. The
                // yellow part grows up from barY, and the dark part fills the rest of the 17-pixel
                // column above it, so 5000 points fills about half the column.
                int auraH = GameUtil.RateConvert(selPd.auraPoint_, 0, 10000, 0, 17, true);
                g.SetColor(Graphics.GetColorOfRGB(244, 216, 93));
                g.FillRect(barX + 1, barY - (auraH - 1), 2, auraH);
                g.SetColor(Graphics.GetColorOfRGB(60, 42, 16));
                g.FillRect(barX + 1, barY - 16, 2, 17 - auraH);

                // 名前
                a = 138;
                b = 65;
                string fullName = selPd.name_ + " " + selPd.name2_;
                // The highlight behind the name is the text width plus 6 pixels, measured on the
                // same string drawn below. The name's touch region, by contrast, is placed from
                // the view centre rather than from a and b.
                int nameW = (font.StringWidth(fullName) + 6);
                g.SetColor(SC_WINDOW_SELECT);
                g.FillRect(a - 3, b - 1, nameW, 14);
                // 名前
                GameView.AddTouch(g, 4,
                    view_.GetGameWidth() / 2 + 18 - 20,
                    view_.GetGameHeight() / 2 - 55 - 10,
                    110, 70, 20, bririlin.unity.surface.TouchOption.Create(2));
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(selPd.name_ + " " + selPd.name2_, a, b);
                // ポジション
                a = 142;
                b = 79;
                // When Jp() is false, the category icon shifts 4 pixels left and the label uses
                // font size 10, which is restored afterwards.
                if (Jp()) {
                    Draw_categoryIcon(g, selPd.category_, a, b);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(PlayerData.CATEGORY_STR[selPd.category_],
                         a + 20, b + 2);
                } else {
                    Draw_categoryIcon(g, selPd.category_, a - 4, b);
                    g.SetColor(SC_WINDOW_BLACK);
                    SetFontSize(g, 10);
                    g.DrawString(PlayerData.CATEGORY_STR[selPd.category_],
                         a - 4 + 20 - 2, b + 2 + 1);
                    ResetFontSize(g);
                }
                // レベル
                c = 85;
                lvY = 96;
                g.SetColor(Graphics.GetColorOfRGB(221, 251, 219));
                g.FillRect(c, lvY, 54, 20 + 1);
                g.DrawImage(apdat_.resCom2_.img[126], c + 10, lvY + 3);
                apdat_.DrawNumImage(g, 79, (long)selPd.lv_, c + 38, lvY + 1, 0, 2);

                g.DrawImage(apdat_.resCom2_.img[118], c + 1, lvY + 14,
                    1, 0, 52, 6 - 1);
                // The experience bar maps exp_ from 0 to GetNextLvUpExp(lv_) onto 0..50 pixels. It
                // is cut from the second strip of image 118 and drawn over the empty strip drawn
                // just before.
                int expMin = 0;
                int expMax = PlayerData.GetNextLvUpExp(selPd.lv_);
                int expW = GameUtil.RateConvert(selPd.exp_, expMin, expMax, 0, 50, true);
                g.DrawImage(apdat_.resCom2_.img[118], c + 1 + 1, lvY + 14 + 1,
                    2, 5, expW, 4 - 1);
                // 給料
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 8);
                if (Jp()) {
                    g.DrawString("給料", 146, 101);
                } else {
                    g.DrawString("給料", 141, 104);
                }
                ResetFontSize(g);
                // When Jp() is true the salary is drawn as a comma-separated number followed by a
                // unit sprite at x 213; otherwise DrawMoney draws it at x 223.
                if (Jp()) {
                    apdat_.DrawNumImageComma(g, 35, selPd.GetSallay(), 212, 102, 0, 0,
                        4);
                    apdat_.DrawSeb(g, 213, 102,
                                    apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103],
                                    17);
                } else {
                    apdat_.DrawMoney(g, 35, (long)selPd.GetSallay(), 223, 102, 0, 0,
                        4);
                }
                // ポジション能力
                a = 81;
                b = 110;
                apdat_.DrawBox(g, a, b, a + 148, b + 104);
                c = a + 11;
                rowY = b + 15;
                // Four position ranks are drawn, one per column 31 pixels apart, each taken from
                // GetPositionRank(j, selPd).
                for (j = 0; j < 4; j++) {
                    g.DrawImage(apdat_.resCom2_.img[123], c + 31 * j, rowY);
                    g.SetColor(SC_WINDOW_BLACK);
                    int rank = PlayerData.GetPositionRank(j, selPd);
                    apdat_.DrawPositionStatus(g, j, rank, c + 31 * j + 4, rowY + 4);
                }
                // バイオ
                b += 36;
                c = a + 11;
                // One row is drawn per PARAM_NAME entry, 15 pixels apart starting at y 146. Each
                // bar is cut from image 120 at source y 16 + 10*j, with a width from
                // GetPhyParamBarW against 80. The raw value is printed only when
                // DEBUG_MEMBERPARAM_DISP is 1.
                for (j = 0; j < PlayerData.PARAM_NAME.Length; j++) {
                    rowY = b + 15 * j;
                    apdat_.DrawSeb(g, c, rowY, apdat_.resCom2_.seb[74], apdat_.resCom2_.img[121], j);
                    apdat_.DrawSeb(g, c + 16, rowY, apdat_.resCom2_.seb[75], apdat_.resCom2_.img[122], j);
                    g.DrawImage(apdat_.resCom2_.img[120], c + 43, rowY, 0, 0, 82, 15);
                    int barW = PlayerData.GetPhyParamBarW(selPd.paramPhysical_[j],
                         80);
                    g.DrawImage(apdat_.resCom2_.img[120], c + 43 + 1, rowY + 3,
                             1, 16 + 10 * j, barW, 9);
                    #region 実数値
                    if (game.UserData.DEBUG_MEMBERPARAM_DISP == 1) {
                        apdat_.DrawNumImage(g, 89, (long)selPd.paramPhysical_[j],
                            c + 125 + 5,
                            rowY + 5, 0, 4);
                    }
                    #endregion
                }
            } else if (type_ != TYPE_MEMBERINFO2) {
                _draw2(g);
            }
        }
        #endregion
    }
}
