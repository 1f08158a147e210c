/*
 * Draws several sub-window screens of one form, chosen by type_: a compact player card, a two-page
 * help page on player parameters and position ratings, a three-page league table with a scorer
 * ranking, a league selection page, and a confirmation for joining a league. Each branch draws its
 * window and frame, lays out content with the apdat_ sprite, number and box helpers, registers
 * touch areas through GameView.AddTouch, and returns, so only one screen is drawn per call.
 * Branches read shared form state (page_, select_, scrollValue_, frame_, value1_, ary1, ary2) and
 * user data in udat_. A type handled by no branch goes on to _draw3 unless it is TYPE_MATCHNEXT.
 */
using System;
using System.Linq;
using game;
using surface;
using data;
using main;
using bririlin.unity.ui;
using Font = bririlin.unity.ui.Font;
using bririlin.unity.surface;


namespace form
{
    public partial class SubForm:MyFormBase
	{
        #region フォーム描画-Draw

        /// <summary>
        /// Chain of type_ checks in which each matching branch ends with return. A new screen type
        /// must be added before the final _draw3 hand-off, or it will also be passed to _draw3.
        /// Text colour and font size are Graphics state, so each block sets its colour before
        /// drawing, and every SetFontSize is undone with ResetFontSize.
        /// </summary>
        private void _draw2(Graphics g)
        {
            // cx and cy act as a drawing cursor that each block resets before use. cx0 and cy0
            // hold a block's base origin when rows or cells are laid out from a fixed start.
            int cx = 0;
            int cy = 0, cx0 = 0, cy0 = 0;

            #region 選手情報
            // Compact player card for playerData_: name, role badge, portrait and walking sprite,
            // condition gauge, category, salary, popularity, level and experience, the four
            // position ratings, the physical parameter bars and the match count.
            if (type_ == TYPE_MEMBERINFO_MINI) {
                // ウィンドウ
                apdat_.DrawWindow(
                    g, 228, 176, 0,
                    "選手情報");
                // 背景枠
                apdat_.DrawBox(g,
                    12, 69,
                    227, 178 + 12
                    );

                // cy1 is the top of the name row. The name is drawn 2 pixels lower, at y=65, and
                // the role badge shares that y.
                int cy1 = 63;

                data.PlayerData pData = playerData_;

                cy = cy1 + 2;
                // The combined name is built once, so the string that is drawn is the same one
                // measured for badge placement.
                string name = pData.name_ + " " + pData.name2_;
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(name,
                    120, cy, Graphics.TOP | Graphics.HCENTER);

                // ポジション
                int namew = g.GetFont().StringWidth(name);
                // The name is centred on x=120, so its left edge is 120 - namew/2, and the badge
                // sits 27 pixels left of that. For example, namew=60 gives x = 120 - 30 - 27 = 63.
                // The badge frame is chosen by pData.role_.
                apdat_.DrawSeb(g, 120 - namew / 2 - 27 ,
                    cy, apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51], pData.role_);

                //選手画像
                g.DrawImage(apdat_.resCom2_.img[162], 16, 85, 0, 16, 122, 64);
                // Thin border around the 122x64 portrait region copied just above. A width of 121
                // and height of 63 lands the outline on the image's edge pixels.
                g.SetColor(Graphics.GetColorOfRGB(144, 165, 163));
                g.DrawRect(16, 85, 121, 63);

                //出場メンバー
                cx = 16;
                cy = 83;
                // The img[124] marker is drawn only for players whose index in memberPDataist_ is
                // below 11, that is, the first eleven entries of the list.
                int idx = udat_.memberPDataist_.IndexOf(pData);
                if (idx < 11)
                {
                    g.DrawImage(apdat_.resCom2_.img[124], cx, cy);
                }
                cx = 77;
                cy = 87 + 38;
                // The facing cycles 0..3, changing every 4 frames and repeating every 16. For
                // example, frame_=21 gives 21 % 16 = 5, and 5 / 4 = 1.
                int dir = (frame_ % 16) / 4;// 0=下,1=右,2=左,3=上

                // SetDispPlayerData loads uniform, face and facing into display slot 0, and
                // DrawDispPlayer then draws that slot. The set call must come first, or the sprite
                // keeps whatever was last loaded.
                udat_.SetDispPlayerData(0, udat_.selectUniform_,
                    pData.faceImg_, dir, 1);
                udat_.DrawDispPlayer(g, cx, cy);

                // 調子
                cx = 86;
                cy = 124;
                // Condition gauge: two green lines at x=86 and x=89 run 16 pixels up from y=124,
                // and the space between them is split into a yellow part (the level) and a dark
                // part (the remainder).
                g.SetColor(Graphics.GetColorOfRGB(29, 108, 1));
                g.DrawLine(cx, cy, cx, cy - 16, 1f);
                g.DrawLine(cx + 3, cy, cx + 3, cy - 16, 1f);
                // RateConvert maps auraPoint_ from the range 0..10000 onto a height of 0..17
                // pixels.
                int dekiH = game.GameUtil.RateConvert(pData.auraPoint_, 0, 10000, 0, 17, true);
                g.SetColor(Graphics.GetColorOfRGB(244, 216, 93));
                // The yellow fill covers the bottom dekiH rows and the dark fill covers the top 17
                // - dekiH rows, so together they fill y=108..124. For example, dekiH=8 gives
                // yellow on 117..124 and dark on 108..116.
                g.FillRect(cx + 1, cy - (dekiH - 1), 2, dekiH);
                g.SetColor(Graphics.GetColorOfRGB(60, 42, 16));
                g.FillRect(cx + 1, cy - 16, 2, 17 - dekiH);

                //主状態
                cx = 149;
                cy = 85;
                // The Japanese layout right-aligns the category text at cx+72. Other languages
                // move the icon 3 pixels left and draw the text in size-10 font just after the
                // icon.
                if (Jp())
                {
                    Draw_categoryIcon(g, pData.category_, cx, cy);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(data.PlayerData.CATEGORY_STR[pData.category_] ,
                        cx + 72, cy + 2, 4);
                }
                else
                {
                    Draw_categoryIcon(g, pData.category_, cx - 3, cy);
                    g.SetColor(SC_WINDOW_BLACK);
                    SetFontSize(g, 10);
                    g.DrawString(data.PlayerData.CATEGORY_STR[pData.category_],
                        (cx - 3) + 16, (cy + 2) + 1, 1);
                    // Restores the default font, so the salary label's own size change starts from
                    // a known size.
                    ResetFontSize(g);
                }

                //給料
                cx = 143;
                cy = 105;
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                g.DrawString("給料", cx, cy);
                ResetFontSize(g);
                g.SetColor(SC_WINDOW_BLACK);
                // YEN formats the value from GetSallay with the 万 unit. Alignment value 4 is used
                // for every right-hand value in this column.
                g.DrawString(YEN("万", pData.GetSallay()),
                    cx + 78, cy, 4);

                //人気
                cx = 143;
                cy = 123;
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                g.DrawString("人気", cx, cy);
                ResetFontSize(g);
                g.SetColor(SC_WINDOW_BLACK);
                // English places popularity at cx+78, in line with salary. Other languages draw it
                // 12 pixels further left.
                if (En()) {
                    g.DrawString(pData.popularP_ + "",
                        cx + 78, cy, 4);
                }
                else
                {
                    g.DrawString(pData.popularP_ + "",
                        cx + 78 - 12, cy, 4);
                }

                //レベル
                cx = 16;
                cy = 155;
                g.SetColor(Graphics.GetColorOfRGB(221, 251, 219));
                // Level panel: a light 124x23 background, then the level caption and a two-digit
                // level number from number set 79.
                g.FillRect(cx, cy, 124, 23);
                g.DrawImage(apdat_.resCom2_.img[126], cx + 15, cy + 5);
                apdat_.DrawNumImage(g, 79, pData.lv_, cx + 43, cy + 2, 0, 2);
                //経験値バー
                g.DrawImage(apdat_.resCom2_.img[118],
                    cx + 6, cy + 17, 1, 0, 52, 5);
                // rate is the low end of the experience range fed to RateConvert, so the bar runs
                // from zero experience up to the next level-up threshold.
                int rate = 0;
                int nextExp = data.PlayerData.GetNextLvUpExp(pData.lv_);

                // Maps exp_ within 0..nextExp onto 0..50 pixels. For example, exp_=30 with
                // nextExp=120 is a quarter of the way, about 12 pixels. The 52-pixel frame drawn
                // just above leaves a one-pixel margin on each side.
                int dekiW = game.GameUtil.RateConvert(pData.exp_, rate, nextExp, 0, 50, true);
                // The fill is a slice of the same img[118] sheet, offset by one pixel into the
                // frame and clipped to dekiW pixels wide.
                g.DrawImage(apdat_.resCom2_.img[118], cx + 6 + 1, cy + 17 + 1, 2, 5, dekiW, 3);
                // 経験値
                if (En()) {
                    // English shifts the experience caption 4 pixels right. The
                    // remaining-experience digits below stay at the same spot in every language.
                    g.DrawImage(apdat_.resCom2_.img[115], cx + 87 + 4, cy + 2);
                }
                else
                {
                    g.DrawImage(apdat_.resCom2_.img[115], cx + 87, cy + 2);
                }
                apdat_.DrawExp(g, cx + 69, cy + 2);
                // Shows the experience still needed, nextExp - exp_. With nextExp=120 and exp_=30
                // this draws 90.
                apdat_.DrawNumImage(g, 78, (nextExp - pData.exp_), cx + 110, cy + 11, 0, 4);

                //ポジション
                cx = 15;
                cy = 180;
                // Four position slots, one badge each, spaced 31 pixels
                // apart. The slot index i is passed both to GetPositionRank and to
                // DrawPositionStatus as the position id.
                for (int i = 0; i < 4; i++)
                {
                    g.DrawImage(apdat_.resCom2_.img[123], cx + 31 * i, cy);
                    g.SetColor(SC_WINDOW_BLACK);
                    int pRank = data.PlayerData.GetPositionRank(i, pData);
                    apdat_.DrawPositionStatus(g, i, pRank, cx + 31 * i + 4, cy + 4);
                }
                //能力
                const int PARAM_W = 50;
                const int PARAM_H = 12;

                cx = 141;
                cy = 140;
                g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
                // Outer frame for the parameter table: 30 for the label cell, PARAM_W for the bar
                // and 3 for padding, which gives a width of 83. Its height of 56 ends at y=196.
                g.DrawRect(cx, cy, 30 + PARAM_W + 3, 56);

                // Per-row horizontal offsets for the label sprite, one for each of five
                // parameters. Indexing by i means PARAM_NAME must not have more than five entries.
                int[] strW = new int[] { 8, 11, 13, 9, 11 };

                for (int i = 0; i < data.PlayerData.PARAM_NAME.Length; i++)
                {
                    // Rows start at y=140 and step 11 pixels. For example, row 4 starts at 140 +
                    // 44 = 184.
                    cy = 140 + (PARAM_H - 1) * i;

                    int h = PARAM_H;
                    // The last label cell is one pixel taller. For row 4, DrawRect with height h -
                    // 1 = 12 ends at 184 + 12 = 196, which meets the outer frame's bottom edge
                    // (140 + 56).
                    if (i == data.PlayerData.PARAM_NAME.Length - 1)
                    {
                        h = 13;// １つ足りなかったので
                    }
                    g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
                    g.DrawRect(cx, cy, 30, h - 1);
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
                    g.FillRect(cx + 1, cy + 1, 29, h - 2);

                    int diff = strW[i];
                    // Japanese-based languages ignore strW and use the same offset of 12 for every
                    // label.
                    if (main.AppData.IsLanguageJpBase())
                    {
                        diff = 12;// 日本語版だとずれるので。
                    }

                    apdat_.DrawSeb(g, cx + 15 - diff, cy - 1, apdat_.resCom2_.seb[75], apdat_.resCom2_.img[122], i);
                    g.SetColor(Graphics.GetColorOfRGB(108, 94, 86));
                    // Bar frame at cx+31, 51 pixels wide, over a dark trough. The coloured fill is
                    // then drawn one pixel inside the trough.
                    g.DrawRect(cx + 31, cy + 1, PARAM_W + 1, 9 + 1);
                    g.SetColor(Graphics.GetColorOfRGB(57, 57, 70));
                    g.FillRect(cx + 31 + 1, cy + 1 + 1, PARAM_W + 2 - 2, 9 + 2 - 2);

                    // GetPhyParamBarW turns the raw physical parameter value into a width on the
                    // PARAM_W scale.
                    int barW = data.PlayerData.GetPhyParamBarW(pData.paramPhysical_[i], PARAM_W);
                    // Each parameter index has its own bar colour. Index 4 is yellow, per the
                    // existing note on that branch.
                    if (i == 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(252, 54, 0));
                    }
                    else if (i == 1)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(84, 188, 255));
                    }
                    else if (i == 2)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(103, 255, 121));
                    }
                    else if (i == 3)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(248, 248, 248));
                    }
                    else if (i == 4)
                    { // 知識
                        g.SetColor(Graphics.GetColorOfRGB(255, 251, 0));
                    }
                    g.FillRect(cx + 32, cy + 1 + 1, barW, 9);
                }

                // 出場試合数表示
                cy = 204;
                g.SetColor(SC_WINDOW_BLACK);
                // LT fills placeholder <0> with matchNum_ in the translated match-count text.
                g.DrawString(LT("出場　<0>試合", pData.matchNum_),
                    120, cy, Graphics.TOP | Graphics.HCENTER);

                // Registers touch option 2 for the card. The return stops the later screen checks
                // and the _draw3 hand-off.
                surface.GameView.AddTouch(2);
                return;
            }

            #endregion

            #region 選手説明
            // Two-page help screen. select_ is the page (0 = parameters, 1 = position ratings) and
            // the title shows select_ + 1 of 2.
            if (type_ == TYPE_MEMBERINFO_EXPLAIN_P) {

                // ウィンドウ
                apdat_.DrawWindow(
                    g, 228, 176, 0,
                    LT("説明 <0>/2", (select_ + 1)));
                // 背景枠
                apdat_.DrawBox(g,
                    12, 69,
                    227, 178 + 12
                    );

                // Animated page arrows: (frame_ % 20) / 5 runs 0..3, changing every 5 frames, so
                // the left arrow drifts left and the right arrow drifts right. For example,
                // frame_=47 gives 1, which puts the arrows at x=43 and x=194. Touch codes 16 and
                // 18 identify left and right.
                surface.GameView.AddTouch(g, 1, 44 - (frame_ % 20) / 5, 51, apdat_.resCom2_.seb[24], 0, 16);
                surface.GameView.AddTouch(g, 1, 193 + (frame_ % 20) / 5, 51, apdat_.resCom2_.seb[24], 1, 18);

                cy0 = 64;

                g.SetColor(SC_WINDOW_BLACK);
                if (select_ == 0) {
                    g.DrawString("選手のパラメータについて",
                        120, cy0, Graphics.TOP | Graphics.HCENTER);
                }
                else if (select_ == 1) {
                    g.DrawString("ポジション評価について",
                        120, cy0, Graphics.TOP | Graphics.HCENTER);
                }

                if (select_ == 0) {
                    cx = 16;
                    cy0 = 84;// 開始YPos
                    for (int i = 0; i < PARAM_EXPLAIN1.Length; i++)
                    {
                        cy = cy0 + 24 * i;
                        apdat_.DrawSeb(g, cx, cy, apdat_.resCom2_.seb[74], apdat_.resCom2_.img[121], i);
                        apdat_.DrawSeb(g, cx + 16, cy, apdat_.resCom2_.seb[75], apdat_.resCom2_.img[122], i);
                        g.SetColor(SC_WINDOW_BLACK);
                        SetFontSize(g, 10);
                        if (En()) {
                            // Text starts at x=66, after the 16-pixel icon and the label sprite.
                            // English draws it one pixel lower.
                            g.DrawString(PARAM_EXPLAIN1[i], 16 + (16 + 17) + 17, cy + 2 + 1);
                        }
                        else
                        {
                            g.DrawString(PARAM_EXPLAIN1[i], 16 + (16 + 17) + 17, cy + 2);
                        }
                        ResetFontSize(g);
                        if (i != PARAM_EXPLAIN1.Length - 1)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
                            g.DrawLine(cx - 3, cy + 20, 227 - 14, cy + 20, 1f);
                        }
                    }
                }
                else {

                    cx = 57;
                    cy = 88;
                    // Fixed sample ranks for the four position badges on the help page, drawn
                    // through the same badge routine as the player card.
                    int[] rankIdxs = { 9, 4, 1, 0 };
                    for (int i = 0; i < 4; i++)
                    {
                        g.DrawImage(apdat_.resCom2_.img[123], cx + 31 * i, cy);
                        g.SetColor(SC_WINDOW_BLACK);
                        int rank = rankIdxs[i];
                        apdat_.DrawPositionStatus(g, i, rank, cx + 31 * i + 4, cy + 4);
                    }
                    cx = 16 + 3;
                    cy0 = 114;
                    // Five PARAM_EXPLAIN2 lines, 16 pixels apart from y=114. Japanese draws them
                    // left-aligned at x=19 and English centres them on x=120. Languages that are
                    // neither draw no lines here.
                    for (int i = 0; i < 5; i++)
                    {
                        cy = cy0 + 16 * i;
                        g.SetColor(SC_WINDOW_BLACK);
                        if (Jp())
                        {
                            g.DrawString2(PARAM_EXPLAIN2[i], cx, cy);
                        }
                        else if (En()) {
                            g.DrawString2(PARAM_EXPLAIN2[i], 120, cy, 18);
                        }
                    }
                }


                // Close button: a highlighted 48x16 box centred on x=120 with its caption, then a
                // seb[60] sprite 28 pixels left of centre.
                cy = 202;
                g.SetColor(SC_WINDOW_SELECT);
                g.FillRect(96, cy, 48, 16);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("閉じる", 120, cy + 2, Graphics.TOP | Graphics.HCENTER);
                apdat_.resCom2_.seb[60].Draw(g,
                    120 - 28, cy + 7 + 2, apdat_.resCom2_.img, -1);
                // The close button's touch width tw also sets its x offset, so the touch area
                // stays centred on x=120.
                int tw = 68;
                // The touch area runs from y=194 and is 36 pixels tall, so it covers the button
                // plus a margin above and below.
                surface.GameView.AddTouch(g, 2,
                    120 - tw / 2,
                    cy + 2 - 10,
                    tw, 36, 131072);

                return;
            }
            #endregion

            #region リーグ(LeagueInfoForm)
            // League screen for the selected league. Page 0 shows standings with a record, page 1
            // shows goals for, goals against and difference, and page 2 shows the scorer ranking.
            // page_ is expected to be 0..2, since the title shows page_ + 1 of 3.
            if (type_ == TYPE_LEAGUEINFO) {
                // The league shown is the entry of apdat_.leagueData_ at udat_.selectLeagueId_.
                data.LeagueData league = apdat_.leagueData_[udat_.selectLeagueId_];

                // The round shown is league_setu_ offset by value1_. The label reads round
                // kekka_setu + 1, and it switches to the final-round text when that equals
                // matchEnemy_.Length. For example, a length of 8 with league_setu_=6 and value1_=1
                // gives 7 + 1 = 8, the final round.
                int kekka_setu = udat_.league_setu_ + value1_;
                if (page_ == 0 || page_ == 1)
                {
                    // ウィンドウ
                    if (Jp())
                    {
                        // Both placeholders are passed to LT as one tab-joined string: the
                        // translated league name, then the page number.
                        apdat_.DrawWindow(
                            g, 228, DEF_WSIZE_H1, 0,
                            LT("<0> <1>/3", LT(league.name2_) + "\t" + (page_ + 1)));
                    }
                    else
                    {
                        apdat_.DrawWindow(
                            g, 228, DEF_WSIZE_H1, 0,
                            LT("<0> <1>/3", LT(league.name2_) + "\t" + (page_ + 1)));
                    }
                }
                else {
                    // ウィンドウ
                    apdat_.DrawWindow(
                        g, 228, DEF_WSIZE_H1, 0,
                        LT("得点ﾗﾝｷﾝｸﾞ <0>/3", (page_ + 1)));
                }
                // 背景枠
                apdat_.DrawBox(g,
                    15, 55,
                    225, 178 + 23
                    );

                // Page arrows like those on the help screen, but at y=37 to match this taller
                // window.
                surface.GameView.AddTouch(g, 1, 44 - (frame_ % 20) / 5, 37, apdat_.resCom2_.seb[24], 0, 16);
                surface.GameView.AddTouch(g, 1, 193 + (frame_ % 20) / 5, 37, apdat_.resCom2_.seb[24], 1, 18);

                cx0 = 20;
                cy0 = 63;
                // Header row sits 12 pixels above cy0, at y=51, above the clipped list area.
                cy = cy0 - 12;
                if (page_ == 0)
                {
                    g.SetColor(Graphics.GetColorOfRGB(152, 152, 152));

                    // 結果
                    if (kekka_setu + 1 == league.matchEnemy_.Length)
                    {
                        g.DrawString("終節",
                            12 + 16 + 1, cy + 1);
                    }
                    else
                    {
                        g.DrawString(LT("<0>試合目", (kekka_setu + 1)),
                            12 + 16 + 1, cy + 1);
                    }

                    // Column header sprites from seb[36]. The x positions 142, 182, 194 and 206
                    // sit over the columns drawn in page 0's rows.
                    apdat_.DrawSeb(
                        g, 142,
                        cy,
                        apdat_.resCom2_.seb[36],
                        apdat_.resCom2_.img[38], 6);
                    apdat_.DrawSeb(
                        g, 182,
                        cy,
                        apdat_.resCom2_.seb[36],
                        apdat_.resCom2_.img[38], 0);
                    apdat_.DrawSeb(
                        g, 194,
                        cy,
                        apdat_.resCom2_.seb[36],
                        apdat_.resCom2_.img[38], 2);
                    apdat_.DrawSeb(
                        g, 206,
                        cy,
                        apdat_.resCom2_.seb[36],
                        apdat_.resCom2_.img[38], 1);
                }
                else if (page_ == 1)
                {
                    g.SetColor(Graphics.GetColorOfRGB(152, 152, 152));

                    // 結果
                    if (kekka_setu + 1 == league.matchEnemy_.Length)
                    {
                        g.DrawString("終節",
                            12 + 16 + 1, cy + 1);
                    }
                    else
                    {
                        g.DrawString(LT("<0>試合目", (kekka_setu + 1)),
                            12 + 16 + 1, cy + 1);
                    }
                    // Page 1 headers use the smallest font. English moves each header 5 pixels
                    // down and, for goals for and against, also shifts it horizontally.
                    SetFontSize(g, 6);
                    g.SetColor(SC_WINDOW_BLACK);

                    if (En()) {
                        g.DrawString("得点", 37 + 12 + 6 + 82, cy + 5,
                            1);
                    }
                    else
                    {
                        g.DrawString("得点", 139, cy,
                            1);
                    }

                    if (En()) {
                        g.DrawString("失点", 172, cy + 5,
                            1);
                    }
                    else
                    {
                        g.DrawString("失点", 37 + 69 + 64, cy,
                            1);
                    }
                    if (En())
                    {
                        g.DrawString("差", 205, cy + 5, 1);
                    }
                    else
                    {
                        g.DrawString("差", 205, cy, 1);
                    }
                    ResetFontSize(g);
                }
                else if (page_ == 2) {
                    SetFontSize(g, 8);
                    g.SetColor(SC_WINDOW_BLACK);
                    if (En()) {
                        g.DrawString(
                            "得点者",
                            68, cy + 2);
                    }
                    else
                    {
                        g.DrawString(
                            "得点者",
                            68, cy);
                    }
                    if (En())
                    {
                        g.DrawString(
                            "ﾁｰﾑ名",
                            127, cy + 2);
                    }
                    else
                    {
                        g.DrawString(
                            "ﾁｰﾑ名",
                            127, cy);
                    }
                    if (En()) {
                        g.DrawString(
                            "得点",
                            181, cy + 2);
                    }
                    else
                    {
                        g.DrawString(
                            "得点",
                            190, cy);
                    }
                    ResetFontSize(g);
                }
                // sox is a running x offset inside a row in the Japanese layout: first the rank
                // column at 19, then the name column 20 pixels further right.
                int sox = 0;
                // 閉じる
                int d = 23;
                int ww = 200;

                // クリップ領域設定
                g.ClipRect(20, 68, 201, 141 + 0, true);

                if (page_ == 0 || page_ == 1)
                {
                    // Draws at most seven rows (j = 0..6), starting at scrollValue_. For example,
                    // with scrollValue_=3 and ten teams, i runs 3..9. Row j is at y = 69 + 23j, so
                    // row 6 starts at 207 and mostly falls outside the clip.
                    for (int i = scrollValue_; i < udat_.league_dispOlder_.Length; i++)
                    {
                        int j = i - scrollValue_;
                        if (j > 6)
                        {
                            break;
                        }
                        // league_dispOlder_ gives the display order, and each entry's element 0 is
                        // passed to GetLeagueData. In the returned array, element 8 indexes
                        // apdat_.tData_, elements 0 to 3 feed page 0, and elements 4 to 6 feed
                        // page 1.
                        int[] leagueData = udat_.GetLeagueData(udat_.league_dispOlder_[i][0]);
                        data.TeamData tData = apdat_.tData_[leagueData[8]];

                        cx = 20;
                        cy = 69 + j * d;

                        g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                        g.DrawRect(cx, cy, ww, d);
                        // The team with id_ 0 gets a light green row and a blue name. That is the
                        // same value the entrant list below treats as the own team.
                        if (tData.id_ == 0)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(210, 255, 158));
                            g.FillRect(cx + 2, cy + 3, 197, 18);
                        }
                        if (Jp())
                        {
                            g.SetColor(Graphics.GetColorOfRGB(139, 139, 139));
                            // 位
                            sox = 19;
                            // Before any round is counted (kekka_setu == 0), a seb[78] sprite
                            // replaces the rank number. Otherwise the rank is i + 1, the position
                            // in display order, not in the visible window. The first place uses
                            // number set 35 and the others use 78.
                            if (kekka_setu == 0)
                            {
                                apdat_.DrawSeb(
                                    g,
                                    cx + sox - 8, cy + 7,
                                    apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105],
                                    15);
                            }
                            else if (i == 0)
                            {
                                apdat_.DrawNumImage(g, 35, (i + 1), cx + sox, cy + 7, 0, 4);
                            }
                            else
                            {
                                apdat_.DrawNumImage(g, 78, (i + 1), cx + sox, cy + 7, 0, 4);
                            }
                            SetFontSize(g, 8);
                            if (En()) {
                                g.DrawString("位", cx + sox + 2, cy + 6 + 2);
                            }
                            else
                            {
                                g.DrawString("位", cx + sox + 2, cy + 6);
                            }
                            ResetFontSize(g);
                            sox += 20;
                            if (tData.id_ == 0)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(67, 72, 255));
                            }
                            else
                            {
                                g.SetColor(SC_WINDOW_BLACK);
                            }
                            if (En()) {
                                g.DrawString(
                                    LT(tData.name2_),
                                    cx + sox + 3, cy + 6);
                            }
                            else
                            {
                                g.DrawString(
                                    LT(tData.name2_),
                                    cx + sox, cy + 6);
                            }
                        }
                        else
                        {
                            // Languages other than Japanese draw the rank label first and the
                            // number after it, so the two are swapped compared with the Japanese
                            // layout.
                            g.SetColor(Graphics.GetColorOfRGB(139, 139, 139));
                            // 位
                            SetFontSize(g, 8);
                            if (En()) {
                                g.DrawString("位", cx + 21 - 16, cy + 6 + 2);
                            }
                            else
                            {
                                g.DrawString("位", cx + 21 - 16, cy + 6);
                            }
                            ResetFontSize(g);
                            if (kekka_setu == 0)
                            {
                                apdat_.DrawSeb(
                                    g,
                                    cx + 11 + 21, cy + 7,
                                    apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105],
                                    15);
                            }
                            else if (i == 0)
                            {
                                apdat_.DrawNumImage(g, 35, (i + 1), cx + 19 + 21, cy + 7, 0, 4);
                            }
                            else
                            {
                                apdat_.DrawNumImage(g, 78, (i + 1), cx + 19 + 21, cy + 7, 0, 4);
                            }
                            if (tData.id_ == 0)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(67, 72, 255));
                            }
                            else
                            {
                                g.SetColor(SC_WINDOW_BLACK);
                            }
                            if (En()) {
                                g.DrawString(
                                    LT(tData.name2_),
                                    cx + 39 + 8, cy + 6);
                            }
                            else
                            {
                                g.DrawString(
                                    LT(tData.name2_),
                                    cx + 39, cy + 6);
                            }
                        }
                        g.SetColor(SC_WINDOW_BLACK);

                        // 成績の表示
                        if (page_ == 0)
                        {
                            // Element 0 is drawn as a two-digit image number. Elements 1, 2 and 3
                            // are drawn as a dash-joined string right-aligned at the row end; for
                            // example, 3, 1 and 2 become "3-1-2".
                            apdat_.DrawNumImage(g, 35, leagueData[0], cx + 20 + 69 + 44, cy + 7, 0, 2);
                            // 球団名
                            if (tData.id_ == 0)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(67, 72, 255));
                            }
                            else
                            {
                                g.SetColor(SC_WINDOW_BLACK);
                            }
                            g.DrawString(
                                "" + leagueData[1] + "-" + leagueData[2] + "-" + leagueData[3],
                                cx + 196, cy + 6, 4);
                        }
                        else
                        {
                            // 得点
                            g.DrawString(
                                "" + leagueData[4],
                                cx + 135, cy + 6,
                                4);
                            // 失点
                            g.DrawString(
                                "" + leagueData[5],
                                cx + 165, cy + 6,
                                4);
                            // 差
                            g.DrawString(
                                "" + leagueData[6],
                                cx + ww - 5, cy + 6,
                                4);
                        }
                    }
                }
                else if (page_ == 2) {
                    // Page 2 reads two parallel lists at the same index: ary1 holds the player
                    // name string and ary2 holds an int array with goals at element 0 and a team
                    // index at element 1. ary2 must have at least as many entries as ary1.
                    for (int i = scrollValue_; i < ary1.Size(); i++)
                    {
                        int j = i - scrollValue_;
                        if (j > 6)
                        {
                            break;
                        }
                        string playerName = (string)ary1.ElementAt(i);
                        int[] tIdIdxGoal = (int[])ary2.ElementAt(i);
                        // The team index from element 1 picks the team, which sets the row
                        // highlight and the team name column.
                        data.TeamData tData = apdat_.tData_[tIdIdxGoal[1]];

                        cx = 20;
                        cy = 69 + j * d;

                        g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                        g.DrawRect(cx, cy, ww, d);
                        if (tData.id_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(210, 255, 158));
                            g.FillRect(cx + 2, cy + 3, 197, 18);
                        }
                        g.SetColor(SC_WINDOW_BLACK);
                        // 位
                        if (Jp()) {
                            // Rank i + 1 uses number set 35 for first place and 78 below that,
                            // drawn at fixed x=39 (Japanese) or x=63 (other languages).
                            if (i == 0)
                            {
                                apdat_.DrawNumImage(g, 35, (i + 1), 39,
                                cy + 7, 0, 4);
                            }
                            else
                            {
                                apdat_.DrawNumImage(g, 78, (i + 1), 39,
                                cy + 7, 0, 4);
                            }
                            g.SetColor(Graphics.GetColorOfRGB(139, 139, 139));
                            SetFontSize(g, 8);
                            if (En()) {
                                g.DrawString("位",
                                    cx + 21, cy + 6 + 2);
                            }
                            else
                            {
                                g.DrawString("位",
                                    cx + 21, cy + 6);
                            }
                            ResetFontSize(g);
                        }
                        else {
                            g.SetColor(Graphics.GetColorOfRGB(139, 139, 139));
                            SetFontSize(g, 8);
                            if (En()) {
                                g.DrawString("位",
                                    cx + 21 - 16, cy + 6 + 2);
                            }
                            else
                            {
                                g.DrawString("位",
                                    cx + 21 - 16, cy + 6);
                            }
                            ResetFontSize(g);
                            if (i == 0)
                            {
                                apdat_.DrawNumImage(g, 35, (i + 1), 63, cy + 7, 0, 4);
                            }
                            else
                            {
                                apdat_.DrawNumImage(g, 78, (i + 1), 63, cy + 7, 0, 4);
                            }
                        }
                        // 人物
                        if (tData.id_ == 0)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(92, 51, 31));
                        }
                        else
                        {
                            g.SetColor(Graphics.GetColorOfRGB(146, 146, 146));
                        }
                        
                        if (En()) {
                            g.DrawString(
                                playerName,
                                cx + 51 - 3, cy + 6);
                        }
                        else
                        {
                            g.DrawString(
                                playerName,
                                cx + 51, cy + 6);
                        }
                        // チーム名
                        if (tData.id_ == 0)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(92, 51, 31));
                        }
                        else
                        {
                            g.SetColor(Graphics.GetColorOfRGB(146, 146, 146));
                        }
                        SetFontSize(g, 10);
                        if (En()) {
                            g.DrawString(
                                tData.name2_,
                                cx + 108, cy + 6 + 1);
                        }
                        else
                        {
                            g.DrawString(
                                tData.name2_,
                                cx + 108, cy + 6);
                        }
                        ResetFontSize(g);
                        g.SetColor(SC_WINDOW_BLUE);
                        // The goal count is right-aligned at the row end in blue, using the
                        // translated points format.
                        g.DrawString(
                            LT("<0>点", tIdIdxGoal[0]),
                            cx + ww - 5, cy + 6, 4);
                    }
                }

                // クリップ領域解除
                g.PopClip();

                // ボトムメッセージ
                cy = 215;
                // With value1_ at 0, the footer shows the next opponent, or the final-round text
                // when GetNextBattleLeagueIndex returns null. Otherwise it shows a next button
                // that is highlighted while select_ is 0.
                if (value1_ == 0)
                {
                    int[] kekkaIdx = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
                    if (kekkaIdx != null)
                    {
                        apdat_.DrawSeb(g, 24, 226, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 0);
                        g.SetColor(Graphics.GetColorOfRGB(68, 58, 234));
                        g.DrawString("次の対戦チーム",
                            120 + 34 - 120, cy);
                        g.SetColor(SC_WINDOW_BLACK);
                        // Element 0 of the returned index picks the opponent's entry in
                        // matchEnemy_, which in turn indexes apdat_.tData_.
                        data.TeamData tData = apdat_.tData_[league.matchEnemy_[kekkaIdx[0]]];
                        g.DrawString(tData.name2_,
                            120 + 34 + 22, cy, Graphics.TOP | Graphics.HCENTER);
                    }
                    else {
                        apdat_.DrawSeb(g, 93, 226, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 0);
                        apdat_.DrawSeb(g, 147, 226, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 0);
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString("終節",
                            120, cy, Graphics.TOP | Graphics.HCENTER);
                    }
                }
                else
                {
                    if (select_ == 0)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(120 - 20, cy - 2, 40, 16);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("次へ", 120, cy, Graphics.TOP | Graphics.HCENTER);
                    apdat_.resCom2_.seb[60].Draw(g,
                            120 - 24, cy + 7, apdat_.resCom2_.img, -1);
                }

                if (page_ == 0 || page_ == 1) {
                    // The scrollbar's maximum is the row count minus one, taken from whichever
                    // list the current page shows.
                    apdat_.DrawVerticalScroll2(g, cx0 + 207, cy0 + 3, 3,
                        146, scrollValue_, udat_.league_dispOlder_.Length - 1, 6);
                }
                else {
                    apdat_.DrawVerticalScroll2(g, cx0 + 207, cy0 + 3, 3,
                        146, scrollValue_, ary1.Size() - 1, 6);
                }

                surface.GameView.AddTouch(2,
                    bririlin.unity.surface.TouchOption.Create(2));
                return;
            }
            #endregion

            #region リーグ戦選択(LeagueSelect2Form)
            // League selection. ary1 holds LeagueData entries, and page_ picks the one shown. The
            // page count in the title and the page arrows appear only when there is more than one
            // league.
            if (type_ == TYPE_LEAGUESELECT2) {
                if (ary1.Size() > 1)
                {
                    // ウィンドウ
                    apdat_.DrawWindow(
                        g, 228, DEF_WSIZE_H1, 0,
                        LT("リーグ戦 <0>/<1>",
                            (page_ + 1) + "\t" +
                            ary1.Size()));
                }
                else {
                    // ウィンドウ
                    apdat_.DrawWindow(
                        g, 228, DEF_WSIZE_H1, 0,
                        "リーグ戦");
                }
                // 背景枠
                apdat_.DrawBox(g,
                    15, 55,
                    225, 178 + 23
                    );
                if (ary1.Size() > 1)
                {
                    surface.GameView.AddTouch(g, 1, 44 - (frame_ % 20) / 5, 37, apdat_.resCom2_.seb[24], 0, 16);
                    surface.GameView.AddTouch(g, 1, 193 + (frame_ % 20) / 5, 37, apdat_.resCom2_.seb[24], 1, 18);
                }

                cx0 = 20;
                cy0 = 63;

                // The cast from ElementAt(page_) requires page_ to be within ary1 and the element
                // to be LeagueData.
                data.LeagueData lg = (data.LeagueData)ary1.ElementAt(page_);
                // scrollValue_ 0 shows the league's details: trophy, name, previous placing,
                // prize, a 2x2 info grid, text and characters. Any other value shows the list of
                // entrant teams.
                if (scrollValue_ == 0)
                {
                    cx = 20;
                    cy = 47;
                    apdat_.DrawSeb(g, cx, cy,
                        apdat_.resCom2_.seb[95], apdat_.resCom2_.img[97],
                        lg.trophy_);
                    cx = 40;
                    cy = 51;

                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString(lg.name2_,
                        cx, cy);

                    cx = 94 + 70;
                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString("前回", cx, cy);
                    g.SetColor(SC_WINDOW_BLACK);
                    // A userPriOlder_ of -1 shows dashes in place of a previous placing.
                    if (lg.userPriOlder_ == -1)
                    {
                        g.DrawString("--位",
                            92 + 120 + 10, cy, 4);
                    }
                    else {
                        g.DrawString(LT("<0>位", lg.userPriOlder_),
                            92 + 120 + 10, cy, 4);
                    }
                }
                else {
                    cy = 51;
                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString("参戦チーム一覧", 120, cy, Graphics.TOP | Graphics.HCENTER);
                }

                if (scrollValue_ == 0)
                {
                    apdat_.DrawBox(g, 20, 138,
                        207 + 14, 180);

                    cx = 57;
                    if (En()) { cx += -10; }
                    cy = 32 + 18 + 32;
                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString("優勝賞金",
                        cx, cy);
                    // Japanese draws the prize as a comma-grouped image number followed by a unit
                    // sprite, and English uses DrawMoney. Other languages draw no prize amount.
                    if (Jp())
                    {
                        apdat_.DrawNumImageComma_en(
                            g, 35, lg.victoryPrize_,
                            180, cy + 1, 0, 0, 4);

                        apdat_.DrawSeb(g, 181, cy + 1, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 13);
                    }
                    else if (En()) {
                        apdat_.DrawMoney(g, 35, lg.victoryPrize_,
                            194, cy + 1, 0, 0, 4);
                    }

                    cx0 = 24;
                    cy0 = 108;
                    string[] labels = new string[] {
                        "難度","費用","対戦","日程" };
                    // 2x2 grid: column i / 2, row i % 2, with cells 96x19 and a column step of 97.
                    // For example, i=3 gives cx = 24 + 97 = 121 and cy = 108 + 19 = 127. The four
                    // labels fill cells in the order difficulty, cost, matches, schedule.
                    for (int i = 0; i < 4; i++)
                    {
                        cx = cx0 + (i / 2) * (76 + 20 + 1);
                        cy = cy0 + (i % 2) * 19;
                        g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
                        g.DrawRect(cx, cy, 76 + 20, 19);

                        g.SetColor(Graphics.GetColorOfRGB(151, 151, 151));
                        SetFontSize(g, 10);
                        if (En()) {
                            g.DrawString(labels[i],
                                cx + 8 - 4, cy + 5 + 1);
                        }
                        else
                        {
                            g.DrawString(labels[i],
                                cx + 8, cy + 5);
                        }
                        ResetFontSize(g);
                        // Difficulty is a seb[65] sprite frame chosen by lg.rank_.
                        if (i == 0)
                        {
                            if (En()) {
                                apdat_.DrawSeb(g, cx + 72 + 3, cy + 17,
                                    apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75],
                                    lg.rank_);
                            }
                            else
                            {
                                apdat_.DrawSeb(g, cx + 62, cy + 17,
                                    apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75],
                                    lg.rank_);
                            }
                        }
                        else if (i == 1)
                        {
                            g.SetColor(SC_WINDOW_BLACK);
                            g.DrawString(YEN("万", lg.joinCost_),
                                cx - 20 + 113, cy + 5, 4);
                        }
                        else if (i == 2)
                        {
                            SetFontSize(g, 6);
                            g.SetColor(SC_WINDOW_BLACK);
                            if (En()) {
                                g.DrawString(
                                    "全",
                                    cx + 38 - 5, cy + 4 + 6);
                            }
                            else
                            {
                                g.DrawString(
                                    "全",
                                    cx + 38, cy + 4);
                                g.DrawString(
                                    "試合",
                                    cx + 66, cy + 4);
                            }
                            ResetFontSize(g);

                            // The match count is matchEnemy_.Length - 1. That matches the entrant
                            // list, which skips the entry whose value is 0.
                            if (En()) {
                                apdat_.DrawNumImage(g, 35,
                                    lg.matchEnemy_.Length - 1, cx + 64 - 5 + 28, cy + 5, 0, 4);
                            }
                            else
                            {
                                apdat_.DrawNumImage(g, 35,
                                    lg.matchEnemy_.Length - 1, cx + 64, cy + 5, 0, 4);
                            }
                        }
                        else if (i == 3) {

                            SetFontSize(g, 10);
                            g.SetColor(SC_WINDOW_BLACK);
                            if (En()) {
                                g.DrawString(
                                    "週後",
                                    cx + 68 - 12 - 6, cy + 5 + 6 - 4);
                                apdat_.DrawNumImage(g, 35, lg.schedule_, cx + 66 + 6, cy + 6, 0, 4);
                            }
                            else
                            {
                                g.DrawString(
                                    "週後",
                                    cx + 68, cy + 5);
                                apdat_.DrawNumImage(g, 35, lg.schedule_, cx + 66, cy + 6, 0, 4);
                            }
                            ResetFontSize(g);
                        }
                    }
                    if (En()) {
                        // English centres textLay_ before it is drawn. Other languages draw it
                        // with its current anchor.
                        textLay_.SetAnchor(Graphics.TOP | Graphics.HCENTER);
                    }
                    textLay_.Draw(g,
                        22 + 1 + 1, 153 + 1 + 1, 0);

                    Draw_chara(g,
                        172, 0, 0,
                        frame_, 32, 209);
                    Draw_chara(g,
                        171, 0, 1,
                        frame_, 209, 209);
                    cy = 195;
                    // trophy_ equal to 4 shows the conquered message in blue. Any other value
                    // shows the not-conquered message in grey.
                    if (lg.trophy_ == 4)
                    {
                        g.SetColor(SC_WINDOW_BLUE);
                        g.DrawString("リーグ制覇済み",
                            120, cy, Graphics.TOP | Graphics.HCENTER);
                    }
                    else {
                        g.SetColor(SC_WINDOW_GRAY);
                        g.DrawString("リーグ未制覇",
                            120, cy, Graphics.TOP | Graphics.HCENTER);
                    }
                }
                else {
                    cx0 = 19;
                    cy0 = 74;
                    int ls = 0;
                    // Sixteen cells in two columns (101 pixels apart) and eight rows (16 pixels
                    // tall); every cell frame is drawn even when empty. ls walks matchEnemy_ and
                    // steps over a value of 0. For example, with {0, 5, 7}: cell 0 skips the 0 and
                    // shows team 5, cell 1 shows team 7, and cell 2 is left empty because i has
                    // reached the length.
                    for (int i = 0; i < 16; i++)
                    {
                        cx = cx0 + (i % 2) * 101;
                        cy = cy0 + (i / 2) * 16;

                        g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                        g.DrawRect(cx, cy, 74, 16);
                        g.DrawRect(cx + 75, cy, 26, 16);

                        if (i >= lg.matchEnemy_.Length)
                        {
                            continue;
                        }

                        data.TeamData tData = null;
                        if (ls < lg.matchEnemy_.Length)
                        {
                            if (lg.matchEnemy_[ls] == 0) //自チームだったら
                            {
                                ls++;
                            }
                            // The bounds check is repeated because skipping a 0 at the end of
                            // matchEnemy_ can move ls past the last entry.
                            if (ls < lg.matchEnemy_.Length)
                            {
                                tData = apdat_.tData_[lg.matchEnemy_[ls]];
                            }
                            ls++;
                        }

                        if (tData == null)
                        {
                            continue;
                        }
                        g.SetColor(SC_WINDOW_BLACK);
                        string name = LT(tData.name2_);
                        g.DrawString(name, cx + 8, cy + 3);

                        // The team's number is its rank from GetRankIndex on warPotential_, plus
                        // one for display.
                        apdat_.DrawNumImage(g, 35, (udat_.GetRankIndex(tData.warPotential_) + 1),
                            cx + 89, cy + 4, 0, 2);
                    }
                    g.DrawImage(apdat_.resCom2_.img[57], 100, 65);
                    g.DrawImage(apdat_.resCom2_.img[57], 201, 65);
                }

                // ボトムメッセージ
                cy = 214;
                g.SetColor(SC_WINDOW_SELECT);
                g.FillRect(120 - 30, cy, 60, 16);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("参加する", 120, cy + 2, Graphics.TOP | Graphics.HCENTER);
                apdat_.resCom2_.seb[60].Draw(g,
                        120 - 34, cy + 2 + 7, apdat_.resCom2_.img, -1);

                // The scrollbar position comes from select_, with a maximum of 1, unlike the
                // league screen, which uses scrollValue_.
                apdat_.DrawVerticalScroll2(g, 228, 66,
                    3, 97 + 50, select_, 1, 1);

                surface.GameView.AddTouch(2,
                    bririlin.unity.surface.TouchOption.Create(2));
                return;
            }

            #endregion

            #region  リーグ戦参戦の確認
            // Join confirmation for leagueData_: scenery, the first three squad members walking,
            // two characters, the question, and the join and reconsider buttons. memberPDataist_
            // must hold at least three players.
            if (type_ == TYPE_LEAGUESELECT3)
            {

                // ウィンドウ
                apdat_.DrawWindow(
                    g, 228, 176, 0,
                    "リーグ戦");
                // 背景枠
                apdat_.DrawBox(g,
                    12, 136,
                    227, 205
                    );

                data.LeagueData lg = leagueData_;
                g.DrawImage(apdat_.resCom2_.img[162], 30, 64);

                cy = 129;
                for (int i = 0; i < 3; i++)
                {
                    data.PlayerData pData =
                        (data.PlayerData)udat_.memberPDataist_.ElementAt(i);
                    // All three members share one facing, (frame_ % 20) / 5, which cycles 0..3
                    // every 20 frames. They are spaced 20 pixels apart from x=100.
                    udat_.SetDispPlayerData(0, udat_.selectUniform_,
                        pData.faceImg_, (frame_ % 20) / 5, 1);
                    udat_.DrawDispPlayer(g, 100 + i * 20, cy);
                }
                Draw_chara(g,
                    172, 0, 0,
                    frame_, 44, 140);

                Draw_chara(g,
                    171, 0, 1,
                    frame_, 196, 140);

                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(LT("<0>に参戦しますか", lg.name2_),
                    120, 164, Graphics.TOP | Graphics.HCENTER);

                cy = 195;

                // At first joinW is the half-spacing of the two captions, placing them at x=80 and
                // x=160. The button whose index matches select_ is drawn highlighted. A select_
                // other than 0 or 1 draws no buttons.
                int joinW = 40;
                if (select_ == 0)
                {
                    Draw_btmMsg(g, "参戦する", 120 - joinW, cy, true, true);
                    Draw_btmMsg(g, "考え直す", 120 + joinW, cy, false, false);
                }
                else if (select_ == 1)
                {
                    Draw_btmMsg(g, "参戦する", 120 - joinW, cy, false, false);
                    Draw_btmMsg(g, "考え直す", 120 + joinW, cy, true, true);
                }

                // joinW is reused as the touch width. The base x = 75 - 29 + 90i gives 46 and 136,
                // before the DLGSEL_TRECT adjustments for each button. OR-ing i into 131072 gives
                // each button its own touch code.
                joinW = 58;
                for (int i = 0; i < 2; i++)
                {
                    cx = 75 - joinW / 2 + 90 * i;
                    surface.GameView.AddTouch(g, 3,
                        cx + DLGSEL_TRECT[i][0],
                        cy - 2 + DLGSEL_TRECT[i][1],
                        joinW + DLGSEL_TRECT[i][2],
                        16 + DLGSEL_TRECT[i][3], 131072 | i);
                }


                return;
            }
            #endregion

            // Any type not handled above goes to _draw3, except TYPE_MATCHNEXT, for which this
            // method draws nothing.
            if (type_ != TYPE_MATCHNEXT)
            {
                _draw3(g);
            }
        }

        #endregion
	}
}
