/*
 * Draws one frame of the sub-form chosen by type_, using a chain of branches. The branches cover
 * tenant level-up results, tenant details, tenant removal confirmation, team details, ticket price
 * editing, three tiled screen wipes, new team registration, player dismissal confirmation, income
 * records, black fades, a fan bonus history list and two scene animations. Each branch reads
 * shared form state such as frame_, page_, select_, scrollValue_, tenantDataId_ and value1_, along
 * with data held by apdat_ and udat_. It draws through the Graphics g and registers touch regions
 * with surface.GameView.AddTouch. Every ClipRect a branch pushes is popped with PopClip before
 * that branch ends.
 */
using bririlin.unity.surface;
using bririlin.unity.ui;
namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Renders the current frame for whichever type_ is active. Most branches position
        /// everything with literal coordinates, and many shift them by a few pixels when Jp() or
        /// En() is true so each language's text lines up. frame_ drives every animation here, so
        /// the same call with a larger frame_ advances reveals, staggered meters, blinking and
        /// wipes.
        /// </summary>
        private void _draw6(Graphics g)
        {
            // x0, y0, x1 and y1 are scratch coordinates shared by all branches. Each branch
            // assigns them before use, so the starting value of 0 only matters until the first
            // assignment.
            int x = 0;
            int x0, y0, x1, y1;
            y0 = y1 = x0 = x;
            x1 = x0;
            // Fetched once for the whole method but only read in the team info branch, to measure
            // the width of the rank suffix in the non-Japanese layout.
            Font font = g.GetFont(null);
            if (type_ == TYPE_TENANT_LVUP)
            {
                apdat_.DrawWindow(g, 228, 176, 0, "施設のLVUP");
                apdat_.DrawBox(g, 12, 136, 227, 205);
                // tenantDataId_ indexes apdat_.tenantData_ directly here, with no check for -1 as
                // the info branches make.
                data.TenantData tenant = apdat_.tenantData_[tenantDataId_];
                x0 = 60;
                y0 = 112;
                // Draws a one-pixel outline of 121x75, then fills the 120x74 interior one pixel
                // in. The following ClipRect of 122x76 keeps the map chips inside this panel until
                // PopClip.
                g.SetColor(Graphics.GetColorOfRGB(181, 219, 166));
                g.DrawRect(x0, y0, 121, 75);
                g.SetColor(Graphics.GetColorOfRGB(219, 249, 207));
                g.FillRect(x0 + 1, y0 + 1, 120, 74);
                g.ClipRect(x0, y0, 122, 76, true);
                // Moves the anchor to the top tile of a 2x2 diamond of map chips drawn by the loop
                // below.
                x0 += 11;
                y0 += 16;
                // Places the four chips in an isometric diamond. i=0 sits at (x0, y0), i=1 at
                // (x0-30, y0+15), i=2 at (x0+30, y0+15) and i=3 at (x0, y0+30). The x term adds 30
                // per i/2 and subtracts 30 per i%2, while the y term adds 15 for each.
                for (int i = 0; i < 4; i++)
                {
                    x1 = x0 + i / 2 * 30 - (i % 2) * 30;
                    y1 = y0 + i / 2 * 15 + (i % 2) * 15;
                    data.MapchipMain map = null;
                    if (tenant != null)
                    {
                        // A tenant supplies its own four chip ids through img_[0..3]. Without one,
                        // the vacant lot's id_ plus i selects four consecutive entries of
                        // mapchipMain_.
                        map = apdat_.mapchipMain_[tenant.img_[i]];
                    }
                    else
                    {
                        map = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
                    }
                    // The chip record then indexes the shared main map chip resource twice, once
                    // for its sprite layout (seb_) and once for its image (img_).
                    apdat_.DrawSeb(g, x1, y1, apdat_.resMapChipMain_.seb[map.seb_], apdat_.resMapChipMain_.img[map.img_], 0);
                }
                g.PopClip();
                // Page 0 shows the level-up message with price and upkeep meters. Any other page
                // shows the four research point meters.
                if (page_ == 0)
                {
                    y0 = 156;
                    // RateConvert turns frame_, taken between TLUP_ANIME_TIME[0] and
                    // TLUP_ANIME_TIME[1], into a clip height from 0 to 12. The message line is
                    // then revealed downward from y 156 as frames advance.
                    int s1 = game.GameUtil.RateConvert(frame_, TLUP_ANIME_TIME[0], TLUP_ANIME_TIME[1], 0, 12, true);
                    g.ClipRect(0, y0, 240, s1, true);
                    g.SetColor(SC_WINDOW_BLACK);
                    // Both values for the <0> and <1> placeholders are passed as one string joined
                    // by a tab. The level shown is lv_ + 1, so a stored lv_ of 2 is displayed as
                    // 3.
                    g.DrawString(LT("<0>のレベルが<1>になった!", tenant.name_ + "\t" + (tenant.lv_ + 1)), 120, y0, 2);
                    g.PopClip();
                    int miss = 0;
                    int c_miss = 0;
                    // English text needs more room, so the labels move 10 pixels left (miss) and
                    // the meters move 10 pixels right (c_miss).
                    if (En())
                    {
                        miss = -10;
                        c_miss = 10;
                    }
                    x0 = 21;
                    y0 = 178;
                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString("商品価格", x0 + miss, y0);
                    g.DrawString("維持費/月", x0 + miss, y0 + 16);
                    // Meter parameters 0 and 1 feed the two rows. Element [1] is the amount
                    // printed as money and element [6] is the value handed to Draw_upParam.
                    int[] meter0 = GetMeterParam(0);
                    int[] meter1 = GetMeterParam(1);
                    int price = meter0[1];
                    int keepCost = meter1[1];
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(YEN("万", price), x0 + 105, y0, 4);
                    g.DrawString(YEN("万", keepCost), x0 + 105, y0 + 16, 4);
                    y0 = 178;
                    int delay = 0;
                    int anim = 0;
                    // Each meter row starts its jump 6 frames after the previous one. For example,
                    // at frame_ = TLUP_ANIME_TIME[2] + 8, row 0 gets anim 8 and row 1 gets anim 2.
                    // At frame_ = TLUP_ANIME_TIME[2] + 3, row 1 is still negative and is skipped.
                    for (int j = 0; j < 2; j++)
                    {
                        x1 = 35;
                        y1 = y0 + 16 * j;
                        delay = j * 6;
                        anim = frame_ - TLUP_ANIME_TIME[2] - delay;
                        if (0 > anim)
                        {
                            continue;
                        }
                        anim = main.AppData.ClampMax(anim, 12);
                        // SetWinCharaJamp is called immediately before WIN_CHA[1] is read as the y
                        // offset below. The offset used therefore corresponds to this row's anim
                        // step.
                        SetWinCharaJamp(anim, 0, -6, 12);
                        int meter = 0;
                        if (j == 0)
                        {
                            meter = meter0[6];
                        }
                        else
                        {
                            meter = meter1[6];
                        }
                        // The x passed is 35, plus 10 in the English layout. The first argument,
                        // 35, is passed unchanged in both pages.
                        Draw_upParam(g, 35, x1 + c_miss, y1 + WIN_CHA[1], meter);
                    }
                    // Once the animation has reached TLUP_ANIME_TIME[5], a prompt sprite blinks.
                    // frame_ % 40 above 20 makes it visible on 19 of every 40 frames.
                    if (frame_ >= TLUP_ANIME_TIME[5])
                    {
                        if ((frame_ % 40) > 20)
                        {
                            apdat_.DrawSeb(g, 215, 207, apdat_.resCom2_.seb[63], apdat_.resCom2_.img[110], 0);
                        }
                    }
                }
                else
                {
                    y0 = 156;
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("入手可能ﾎﾟｲﾝﾄ", 120, y0, 2);
                    x0 = 31;
                    y0 = 175;
                    int miss = 0;
                    int anim = 0;
                    // Lays the four research meters out in two columns and two rows. j=0 is at
                    // (31,175), j=1 at (31,193), j=2 at (77,175) and j=3 at (77,193).
                    for (int j = 0; j < 4; j++)
                    {
                        x1 = x0 + 46 * (j / 2);
                        y1 = y0 + 18 * (j % 2);
                        // Meter parameters 2 to 5 belong to the four research kinds. Sprite frame
                        // j picks the matching icon on the next line.
                        int[] param = GetMeterParam(j + 2);
                        int points = param[1];
                        apdat_.DrawSeb(g, x1, y1, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], j);
                        apdat_.DrawNumImage(g, 30, points, x1 + 26, y1 + 3, 0, 2);
                        // The meter sits 31 pixels right of and 3 pixels below the icon. The icon
                        // and number are drawn every frame, but each meter waits for its own start
                        // time.
                        x1 += 31;
                        y1 += 3;
                        miss = j * 6;
                        // The same 6-frame stagger as page 0 is used, counted from
                        // TLUP_ANIME_TIME2[0]. For example, meter 3 starts 18 frames after meter
                        // 0.
                        anim = frame_ - TLUP_ANIME_TIME2[0] - miss;
                        if (0 > anim)
                        {
                            continue;
                        }
                        anim = main.AppData.ClampMax(anim, 12);
                        SetWinCharaJamp(anim, 0, -6, 12);
                        int meter = param[6];
                        Draw_upParam(g, 35, x1, y1 + WIN_CHA[1], meter);
                    }
                    // The blinking prompt on this page appears after TLUP_ANIME_TIME2[3] and has
                    // the same 21-to-39 visibility window within each 40 frames.
                    if (frame_ >= TLUP_ANIME_TIME2[3])
                    {
                        if ((frame_ % 40) > 20)
                        {
                            apdat_.DrawSeb(g, 215, 207, apdat_.resCom2_.seb[63], apdat_.resCom2_.img[110], 0);
                        }
                    }
                }
                // Registers touch id 2 with no rectangle, unlike the button touches elsewhere that
                // pass explicit bounds.
                surface.GameView.AddTouch(2);
            }
            else if (type_ == TYPE_TENANT_INFO)
            {
                // DrawWindow2 draws the frame and returns an array of layout values. Only win[7]
                // is read afterwards, in this branch.
                int[] win = DrawWindow2(g, 228, 176, "施設情報", 5, 20, 20, 0, 4, 12);
                data.TenantData tenant = null;
                // A tenantDataId_ of -1 leaves tenant null, which selects the vacant lot chips and
                // the vacant label text below.
                if (tenantDataId_ != -1)
                {
                    tenant = apdat_.tenantData_[tenantDataId_];
                }
                x0 = 137;
                y0 = 136;
                g.DrawImage(apdat_.resCom2_.img[126], x0, y0 + 2);
                apdat_.DrawNumImage(g, 79, tenant.lv_, x0 + 20, y0, 0, 1);
                x0 = 121;
                y0 = 136;
                g.SetColor(SC_WINDOW_BLACK);
                if (tenant != null)
                {
                    g.DrawString(tenant.name_, x0, y0);
                }
                else
                {
                    g.DrawString("空き地", x0, y0);
                }
                x0 = 21;
                y0 = 164;
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                // In English the small-font label drops one pixel and the value shifts three
                // pixels right. The same adjustment is repeated for the upkeep row below.
                if (En())
                {
                    g.DrawString("商品価格", x0, y0 + 1);
                }
                else
                {
                    g.DrawString("商品価格", x0, y0);
                }
                ResetFontSize(g);
                g.SetColor(SC_WINDOW_BLACK);
                if (En())
                {
                    g.DrawString(YEN("万", tenant.paramUsePrice_), x0 + 106 + 3, y0, 4);
                }
                else
                {
                    g.DrawString(YEN("万", tenant.paramUsePrice_), x0 + 106, y0, 4);
                }
                x0 = 21;
                y0 = 180;
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                if (En())
                {
                    g.DrawString("維持費/月", x0, y0 + 1);
                }
                else
                {
                    g.DrawString("維持費/月", x0, y0);
                }
                ResetFontSize(g);
                g.SetColor(SC_WINDOW_BLACK);
                if (En())
                {
                    g.DrawString(YEN("万", tenant.paramKeepCost_), x0 + 106 + 3, y0, 4);
                }
                else
                {
                    g.DrawString(YEN("万", tenant.paramKeepCost_), x0 + 106, y0, 4);
                }
                // This panel repeats the level-up branch's chip preview at (14, 83), with the
                // diamond anchor at (31, 99).
                x0 = 14;
                y0 = 83;
                g.SetColor(Graphics.GetColorOfRGB(181, 219, 166));
                g.DrawRect(x0, y0, 121, 75);
                g.SetColor(Graphics.GetColorOfRGB(219, 249, 207));
                g.FillRect(x0 + 1, y0 + 1, 120, 74);
                g.ClipRect(x0, y0, 122, 76, true);
                x0 = 31;
                y0 = 99;
                for (int i = 0; i < 4; i++)
                {
                    x1 = x0 + i / 2 * 30 - (i % 2) * 30;
                    y1 = y0 + i / 2 * 15 + (i % 2) * 15;
                    data.MapchipMain map = null;
                    if (tenant != null)
                    {
                        map = apdat_.mapchipMain_[tenant.img_[i]];
                    }
                    else
                    {
                        map = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
                    }
                    apdat_.DrawSeb(g, x1, y1, apdat_.resMapChipMain_.seb[map.seb_], apdat_.resMapChipMain_.img[map.img_], 0);
                }
                g.PopClip();
                // A second panel at (138, 83) holds the tenant's effect on players as text plus a
                // bar.
                x0 = 138;
                y0 = 83;
                g.SetColor(Graphics.GetColorOfRGB(255, 229, 149));
                g.DrawRect(x0, y0, 86, 47);
                g.SetColor(Graphics.GetColorOfRGB(253, 252, 202));
                g.FillRect(x0 + 1, y0 + 1, 85, 46);
                g.SetColor(SC_WINDOW_BLACK);
                SetFontSize(g, 10);
                if (En())
                {
                    g.DrawString("選手への影響", x0 + 2 + 28, y0 + 5 + 1, 2);
                }
                else
                {
                    g.DrawString("選手への影響", x0 + 2 + 28, y0 + 5, 2);
                }
                ResetFontSize(g);
                g.SetColor(SC_WINDOW_BLUE);
                // GetFanToEf turns paramEfToFan_ into an index into EFTOFAN_STR, which supplies
                // the descriptive text.
                int ef = data.TenantData.GetFanToEf(tenant.paramEfToFan_);
                g.DrawString(data.TenantData.EFTOFAN_STR[ef], x0 + 31, y0 + 20, 2);
                // RateConvert maps paramEfToFan_ from the range 0 to 10 onto a bar width of 0 to
                // 70 pixels.
                int per = game.GameUtil.RateConvert(tenant.paramEfToFan_, 0, 10, 0, 70, true);
                // Both calls draw regions of the same image. The full 82x10 frame comes from its
                // top strip. The fill is taken from y 10, cut to per pixels wide and 8 high, and
                // placed one pixel inside the frame.
                g.DrawImage(apdat_.resCom2_.img[132], x0 + 3, y0 + 35, 0, 0, 82, 10);
                g.DrawImage(apdat_.resCom2_.img[132], (x0 + 3) + 1, (y0 + 35) + 1, 1, 10, per, 8);
                x0 = 138;
                y0 = 132;
                g.SetColor(Graphics.GetColorOfRGB(255, 229, 149));
                g.DrawRect(x0, y0, 86, 61);
                g.SetColor(Graphics.GetColorOfRGB(253, 252, 202));
                g.FillRect(x0 + 1, y0 + 1, 85, 60);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("入手可能ﾎﾟｲﾝﾄ", x0 + 4, y0 + 6);
                // The research points use the same two-by-two grid as the level-up page. Entry i
                // is offset by 46 pixels per column (i / 2) and 18 per row (i % 2), and the values
                // come from paramResearch_[0..3].
                x0 = 145;
                y0 = 156;
                for (int i = 0; i < 4; i++)
                {
                    x1 = x0 + 46 * (i / 2);
                    y1 = y0 + 18 * (i % 2);
                    apdat_.DrawSeb(g, x1, y1, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], i);
                    apdat_.DrawNumImage(g, 30, tenant.paramResearch_[i], x1 + 26, y1 + 3, 0, 2);
                }
                x0 = win[7] + 5;
                // English text sits 5 pixels higher (203 rather than 208), with the explanation
                // centred at x 120.
                if (En())
                {
                    y0 = 203;
                }
                else
                {
                    y0 = 208;
                }
                g.SetColor(SC_WINDOW_BLACK);
                if (tenant != null)
                {
                    g.DrawString2(tenant.explain_, 120, y0, 2);
                }
                else
                {
                    g.DrawString("空き地です", 120, y0, 2);
                }
            }
            else if (type_ == TYPE_TENANT_DESTRUCT)
            {
                // Removal confirmation reuses the info window but moves the level and name to the
                // left, the upkeep to the right, and the chip panel to x 140.
                int[] win = DrawWindow2(g, 228, 176, "施設情報", 5, 20, 20, 0, 4, 12);
                data.TenantData tenant = null;
                if (tenantDataId_ != -1)
                {
                    tenant = apdat_.tenantData_[tenantDataId_];
                }
                x0 = 17;
                y0 = 136;
                g.DrawImage(apdat_.resCom2_.img[126], x0, y0 + 2);
                apdat_.DrawNumImage(g, 79, tenant.lv_, x0 + 19, y0, 0, 1);
                x0 = 51;
                y0 = 136;
                g.SetColor(SC_WINDOW_BLACK);
                if (tenant != null)
                {
                    g.DrawString(tenant.name_, x0, y0);
                }
                else
                {
                    g.DrawString("空き地", x0, y0);
                }
                x0 = 149;
                y0 = 136;
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                if (En())
                {
                    g.DrawString("維持費", x0, y0 + 1);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(YEN("万", tenant.paramKeepCost_), x0 + 55, y0 + 1, 4);
                }
                else
                {
                    g.DrawString("維持費", x0, y0);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(YEN("万", tenant.paramKeepCost_), x0 + 55, y0, 4);
                }
                ResetFontSize(g);
                x0 = 19 + 121;
                y0 = 83;
                g.SetColor(Graphics.GetColorOfRGB(181, 219, 166));
                g.DrawRect(x0, y0, 121, 75);
                g.SetColor(Graphics.GetColorOfRGB(219, 249, 207));
                g.FillRect(x0 + 1, y0 + 1, 120, 74);
                g.ClipRect(x0, y0, 122, 76, true);
                x0 = 90;
                y0 = 99;
                for (int i = 0; i < 4; i++)
                {
                    x1 = x0 + i / 2 * 30 - (i % 2) * 30;
                    y1 = y0 + i / 2 * 15 + (i % 2) * 15;
                    data.MapchipMain map = null;
                    if (tenant != null)
                    {
                        map = apdat_.mapchipMain_[tenant.img_[i]];
                    }
                    else
                    {
                        map = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
                    }
                    apdat_.DrawSeb(g, x1, y1, apdat_.resMapChipMain_.seb[map.seb_], apdat_.resMapChipMain_.img[map.img_], 0);
                }
                g.PopClip();
                g.SetColor(SC_WINDOW_BLACK);
                // The tenant name fills the single <0> placeholder of the confirmation line,
                // centred at x 120.
                g.DrawString(LT("<0>を撤去しますか", tenant.name_), 120, 172, 2);
                y0 = 202;
                y1 = y0 - 2;
                int dist = 60;
                // The two buttons sit 60 pixels either side of x 120. select_ 0 highlights the
                // first, select_ 1 highlights the second, and any other value draws both
                // unhighlighted.
                if (select_ == 0)
                {
                    Draw_btmMsg(g, "撤去する", 120 - dist, y1, true, true);
                    Draw_btmMsg(g, "やめておく", 120 + dist, y1, false, false);
                }
                else if (select_ == 1)
                {
                    Draw_btmMsg(g, "撤去する", 120 - dist, y1, false, false);
                    Draw_btmMsg(g, "やめておく", 120 + dist, y1, true, true);
                }
                // dist is reused with a new value to size the touch areas. The first area spans x
                // 25 to 125 and the second x 115 to 215, both 16 pixels high from y 200. The low
                // bits carry the choice index, ORed with 131072, which is bit 17.
                dist = 90;
                surface.GameView.AddTouch(g, 2, (120 - (dist / 2)) - 50, y0 - 2, 100, 16, 131072 | 0);
                surface.GameView.AddTouch(g, 2, ((120 - (dist / 2)) - 50) + 90, y0 - 2, 100, 16, 131072 | 1);
            }
            else if (type_ == TYPE_TEAM_INFO)
            {
                // Entry 0 of tData_ is the team whose name titles the window and whose
                // warPotential_ is shown further down.
                data.TeamData team = apdat_.tData_[0];
                apdat_.DrawWindow(g, 228, 176, 0, team.name_);
                apdat_.DrawBox(g, 12, 136, 230, 205);
                // leaData comes from GetLeagueData(0). Only element [7] is read, as the league
                // position in the league branch.
                int[] leaData = udat_.GetLeagueData(0);
                x0 = 21;
                y0 = 60;
                g.DrawImage(apdat_.resCom2_.img[26], x0, y0);
                // i1 is used twice, shown one-based as a number and used zero-based as the index
                // into RANK_NAME.
                int i1 = udat_.GetRankIndex();
                if (Jp())
                {
                    apdat_.DrawNumImage(g, 35, i1 + 1, x0 + 16, y0, 0, 1);
                }
                else
                {
                    apdat_.DrawNumImage(g, 35, i1 + 1, x0 + 16 + 3, y0, 0, 1);
                }
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(game.UserData.RANK_NAME[i1], 120, y0, 2);
                // save_.ints[1] is zero-based and is shown plus one with the year suffix.
                g.DrawString(LT("<0>年目", (apdat_.save_.ints[1] + 1)), 210, y0, 4);
                data.SupervisorData sv = apdat_.svisorData_[udat_.selectSupervisorId_];
                x0 = 12;
                y0 = 79;
                g.SetColor(Graphics.GetColorOfRGB(255, 251, 207));
                g.FillRect(16, 79, 99, 42);
                g.SetColor(Graphics.GetColorOfRGB(228, 255, 207));
                g.FillRect(16, 151, 99, 47);
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                g.DrawString("監督", x0 + 7, y0 + 5);
                g.DrawString("選手数", x0 + 7, y0 + 5 + 19);
                g.SetColor(SC_WINDOW_BLACK);
                // The Japanese layout passes both name parts to one template joined by a tab.
                // Other languages localise each part separately, join them with a space and move
                // the text 7 pixels left.
                if (Jp())
                {
                    g.DrawString(LT("<0><1>", sv.name_ + "\t" + sv.name2_), x0 + 100 + 3, y0 + 5, 4);
                }
                else
                {
                    string svname = string.Empty;
                    svname += (LT(sv.name_));
                    svname += " ";
                    svname += (LT(sv.name2_));
                    g.DrawString(svname, x0 + 100 + 3 - 7, y0 + 5, 4);
                }                
                // The member count's number image ends 14 pixels before the right edge. That gap
                // is filled by the Japanese counter character only when Jp() is true.
                apdat_.DrawNumImage(g, 35, udat_.memberPDataist_.Size(), x0 + 100 - 12 - 2, y0 + 5 + 21, 0, 4);
                if (Jp())
                {
                    g.DrawString("人", x0 + 100, y0 + 5 + 21, 4);
                }
                ResetFontSize(g);
                SetFontSize(g, 10);
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("ｽﾎﾟﾝｻｰ", x0 + 8, y0 + 5 + 40);
                if (Jp())
                {
                    g.DrawString(LT("<0>人", sponsor_num_), x0 + 50 + 10, y0 + 5 + 40);
                }
                else
                {
                    g.DrawString(LT("<0> Sponsors", sponsor_num_), x0 + 50 + 10 + 30, y0 + 5 + 40, 4);
                }                
                // Japanese shows the sponsor income as a comma number followed by currency sprite
                // frame 17. Other languages use DrawMoney at the same anchor, and both are
                // followed by the per-match label.
                if (Jp())
                {
                    apdat_.DrawNumImageComma(g, 35, sponsor_income_, x0 + 50 + 40, y0 + 5 + 40, 0, 0, 4);
                    apdat_.DrawSeb(g, x0 + 60, y0 + 5 + 40 + 2, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 17);
                }
                else
                {
                    apdat_.DrawMoney(g, 35, sponsor_income_, x0 + 50 + 40, y0 + 5 + 40, 0, 0, 4);
                }
                g.DrawString("/試合", x0 + 50 + 40 + 36, y0 + 5 + 40 + 1);
                ResetFontSize(g);
                x0 = 17;
                y0 = 153;
                // eval fixes the display order of the three fan elements as element 2, then 0,
                // then 1, on rows at y 153, 169 and 185.
                int[] eval = { 2, 0, 1 };
                int i;
                for (i = 0; i < 3; i++)
                {
                    int elm = eval[i];
                    y1 = y0 + 16 * i;
                    x1 = x0;
                    g.SetColor(SC_WINDOW_BLUE);
                    SetFontSize(g, 10);
                    g.DrawString(data.FanActData.element_name[elm], x1 - 2 + 4, y1);
                    ResetFontSize(g);
                    // The element's rank from GetFanEva is turned into the displayed value by
                    // GetFanDispParam. How that value is shown depends on the element.
                    int rank = data.FanActData.GetFanEva(elm);
                    int disp = data.FanActData.GetFanDispParam(rank, elm);
                    x1 = 112;
                    // Element 0 is a comma-separated count, element 1 a bar and element 2 a plain
                    // number. All three are anchored near x 112.
                    if (elm == 0)
                    {
                        apdat_.DrawNumImageComma(g, 35, disp, x1 - 14, y1 + 2, 0, 0, 4);
                        g.SetColor(SC_WINDOW_BLACK);
                        if (Jp())
                        {
                            g.DrawString("人", x1, y1 - 2 + 4, 4);
                        }
                    }
                    else if (elm == 1)
                    {
                        int w1 = 80;
                        int w2 = 0;
                        // The bar fill width comes from RateConvert, mapping disp from 0 to 100
                        // onto 0 to w1 - 2 (78) pixels. The frame image drawn next is w1 / 2 (40)
                        // pixels wide, starting at x 72.
                        w2 = game.GameUtil.RateConvert(disp, 0, 100, 0, w1 - 2, true);
                        g.DrawImage(apdat_.resCom2_.img[129], x1 - w1 / 2, y1 + 1, 0, 0, w1 / 2, 10);
                        g.DrawImage(apdat_.resCom2_.img[129], (x1 - w1 / 2) + 1, y1 + 2, 1, 10, w2, 8);
                    }
                    else if (elm == 2)
                    {
                        apdat_.DrawNumImage(g, 35, disp, x1 - (0 + 14), y1 + 1, 0, 4);
                    }
                }
                // GetMatchInfoJoin selects which competition block is shown. 0 gives the league
                // name and position and 1 gives the quest match name and round. Other values draw
                // neither.
                int cMode = udat_.GetMatchInfoJoin();
                if (cMode == 0)
                {
                    data.LeagueData leagueData1 = apdat_.leagueData_[udat_.selectLeagueId_];
                    x0 = 120;
                    y0 = 79;
                    g.SetColor(SC_WINDOW_BLUE);
                    if (Jp())
                    {
                        g.DrawString("所属", x0 + 3, y0 + 5);
                        g.DrawString("リーグ", x0 + 3, y0 + 5 + 19);
                    }
                    else
                    {
                        g.DrawString("所属", x0 + 3 - 3, y0 + 5);
                        g.DrawString("リーグ", x0 + 3 - 3, y0 + 5 + 19);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    SetFontSize(g, 10);
                    if (Jp())
                    {
                        g.DrawString(leagueData1.name_, x0 + 73, y0 + 5, 2);
                    }
                    else
                    {
                        g.DrawString(leagueData1.name_, x0 + 73 - 6, y0 + 6, 2);
                    }
                    ResetFontSize(g);
                    if (Jp())
                    {
                        // Japanese centres the position number by its digit count. If GetFig
                        // returns 2 for a position of 12, st0 is 30 and the number's right edge
                        // lands at x 194, with the suffix at x 196.
                        int st0 = 14 + main.AppData.GetFig(leaData[7]) * 8;
                        apdat_.DrawNumImageComma(g, 35, leaData[7], x0 + 73 + (st0 / 2) - 14, y0 + 1 + 5 + 19, 0, 0, 4);
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString("位", x0 + 73 + (st0 / 2) - 12, y0 + 5 + 19);
                    }
                    else
                    {
                        // Other languages put the suffix first at x0 + 30. The number is
                        // right-anchored beyond it by st1, which is 8 pixels per digit plus 4 plus
                        // the suffix width measured with font.
                        int st0 = 30;
                        int st1 = main.AppData.GetFig(leaData[7]) * 8 + 4 + font.StringWidth("位");
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString("位", x0 + st0, y0 + 5 + 19);
                        apdat_.DrawNumImageComma(g, 35, leaData[7], x0 + st0 + st1, y0 + 1 + 5 + 19, 0, 0, 4);
                    }
                }
                else if (cMode == 1)
                {
                    data.QuestMatchData q1 = apdat_.qmData_[udat_.selectQmId_];
                    x0 = 171;
                    y0 = 79;
                    g.SetColor(SC_WINDOW_BLUE);
                    if (Jp())
                    {
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString("回戦", x0 - 7, y0 + 5 + 19);
                        // battleQmIndex_ is zero-based, so the first round is shown as 1.
                        apdat_.DrawNumImageComma(g, 35, udat_.battleQmIndex_ + 1, x0 - 9, y0 + 1 + 5 + 19, 0, 0, 4);
                    }
                    else
                    {
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString("回戦", x0 - 7 - 23, y0 + 5 + 19);
                        apdat_.DrawNumImageComma(g, 35, udat_.battleQmIndex_ + 1, x0 - 9 + 28, y0 + 1 + 5 + 19, 0, 0, 4);
                    }
                    SetFontSize(g, 10);
                    if (Jp())
                    {
                        g.DrawString(q1.name_, x0, y0 + 5, 2);
                    }
                    else
                    {
                        g.DrawString(q1.name_, x0, y0 + 6, 2);
                    }
                    ResetFontSize(g);
                }
                x0 = 119;
                y0 = 125;
                g.SetColor(Graphics.GetColorOfRGB(255, 251, 207));
                g.FillRect(x0, y0, 107, 54);
                x0 = 174;
                y0 = 154;
                // Draws the team's parameter chart centred at (174, 154) from playerParam1 and
                // playerParam2 with scale 100. The loop then places one label sprite per GRAPH_POS
                // entry, using frame i, at that entry's offset.
                udat_.DrawGraph_menuElement(g, x0, y0, udat_.playerParam1, udat_.playerParam2, 100);
                for (i = 0; i < game.UserData.GRAPH_POS.Length; i++)
                {
                    apdat_.DrawSeb(g, x0 + game.UserData.GRAPH_POS[i][0], y0 + game.UserData.GRAPH_POS[i][1], apdat_.resCom2_.seb[65], apdat_.resCom2_.img[122], i);
                }
                x0 = 119;
                y0 = 181;
                g.SetColor(Graphics.GetColorOfRGB(255, 251, 207));
                g.FillRect(x0, y0, 107, 20);
                x0 = 133;
                y0 = 203;
                g.SetColor(SC_WINDOW_BLUE);
                SetFontSize(g, 10);
                if (Jp())
                {
                    g.DrawString("ﾁｰﾑ評価", x0, y0);
                }
                else
                {
                    g.DrawString("ﾁｰﾑ評価", x0 - 4, y0 + 1);
                }
                ResetFontSize(g);
                if (Jp())
                {
                    apdat_.DrawNumImage(g, 30, team.warPotential_, x0 + 39, y0, 0, 4);
                }
                else
                {
                    apdat_.DrawNumImage(g, 30, team.warPotential_, (x0 + 39) + 2, y0, 0, 4);
                }
                y0 = 208;
                // matchResult_ holds wins at [0], draws at [1] and losses at [2], judging by the
                // labels drawn below. The total is their sum, so 5 wins, 3 draws and 2 losses show
                // 10 matches.
                int dataallsize = udat_.matchResult_[0] + udat_.matchResult_[1] + udat_.matchResult_[2];
                g.SetColor(SC_WINDOW_BLACK);
                SetFontSize(g, 10);
                // English spreads the four tallies wider (right edges 76, 123, 174 and 217) than
                // the Japanese layout (91, 123, 155 and 187).
                if (En())
                {
                    g.DrawString(LT("<0>戦", dataallsize), 76, y0, 4);
                    g.DrawString(LT("<0>勝", udat_.matchResult_[0]), 123, y0, 4);
                    g.DrawString(LT("<0>敗", udat_.matchResult_[2]), 174, y0, 4);
                    g.DrawString(LT("<0>分", udat_.matchResult_[1]), 217, y0, 4);
                }
                else
                {
                    g.DrawString(LT("<0>戦", dataallsize), 91, y0, 4);
                    g.DrawString(LT("<0>勝", udat_.matchResult_[0]), 123, y0, 4);
                    g.DrawString(LT("<0>敗", udat_.matchResult_[2]), 155, y0, 4);
                    g.DrawString(LT("<0>分", udat_.matchResult_[1]), 187, y0, 4);
                }
                ResetFontSize(g);
                surface.GameView.AddTouch(2);
            }
            else if (type_ == TYPE_TICKET_PRICE)
            {
                // Ticket price editor: a price readout, two conditional arrows, a message box and
                // a confirm button.
                int[] win = DrawWindow(g, 170, 110, "ﾁｹｯﾄ代の変更", 5, 5, 20, 0, 4);
                if (En())
                {
                    x0 = 123;
                    y0 = 103;
                    // English shows ticketPrice_ divided by 100 through DrawMoney, so 4500 shows
                    // as 45. Other layouts show the full value with commas and currency sprite
                    // frame 12.
                    apdat_.DrawMoney(g, 35, udat_.ticketPrice_ / 100, 120, y0, 0, 0, 2, false);
                }
                else
                {
                    x0 = 145;
                    y0 = 101;
                    apdat_.DrawNumImageComma(g, 35, udat_.ticketPrice_, x0, y0, 4, 0, 4);
                    apdat_.DrawSeb(g, x0 + 2, y0 + 2, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 12);
                }
                x0 = 120;
                y0 = 101;
                int maxPrice = 1000;
                // minPrice grows by 2000 per teamEvaRank_ from a base of 3000 and is limited by
                // ClampMax to 20000. It is then reduced to a multiple of 1000. For example, rank 3
                // gives 9000.
                int minPrice = ((udat_.teamEvaRank_ * 2000) + 3000);
                minPrice = main.AppData.ClampMax(minPrice, 20000);
                minPrice -= (minPrice % 1000);
                // The left arrow (frame 0, id 16) is registered only while ticketPrice_ is below
                // minPrice. The right arrow (frame 1, id 18) only while it is above maxPrice,
                // 1000. Each arrow disappears once its bound is reached. Their wide outer margins,
                // 60 pixels, enlarge the touch area away from the price.
                if (udat_.ticketPrice_ < minPrice)
                {
                    surface.GameView.AddTouch(g, 18, (x0 - 13) - 5, (y0 + 6), apdat_.resCom2_.seb[24], 0, 16, TouchOption.Create().Margin(60, 5, 30, 30));
                }
                if (udat_.ticketPrice_ > maxPrice)
                {
                    surface.GameView.AddTouch(g, 18, (x0 + 13) + 7, (y0 + 6), apdat_.resCom2_.seb[24], 1, 18, TouchOption.Create().Margin(5, 60, 30, 30));
                }
                x0 = 29 + 26;
                y0 = 128;
                // A 167x22 box with an icon on its left holds ticketPriceMessage, drawn with
                // DrawString2 23 pixels right of the icon.
                apdat_.DrawBox(g, x0, y0 - 11, x0 + 167, (y0 - 11) + 22);
                g.DrawImage(apdat_.resCom2_.img[172], x0, y0, 0, 0, 16, 21);
                g.SetColor(SC_WINDOW_BLACK);
                SetFontSize(g, 10);
                if (En())
                {
                    g.DrawString2(ticketPriceMessage, x0 + 23, y0 + 6 + 1);
                }
                else
                {
                    g.DrawString2(ticketPriceMessage, x0 + 23, y0 + 6);
                }
                ResetFontSize(g);
                y0 = 157;
                Draw_btmMsg(g, "決定", y0);
                int dist = 50;
                // The single confirm button's touch area is 50 pixels wide, centred at x 120,
                // spanning y 155 to 171, with choice index 0.
                surface.GameView.AddTouch(g, 2, 120 - (dist / 2), y0 - 2, dist, 16, 131072 | 0);
            }
            else if (type_ == TYPE_FADE_OUT)
            {
                int w, h;
                w = h = 0;
                // The wipe covers the whole game area, so the origin is saved, set to 0,0 for
                // drawing and restored at the end of the branch.
                surface.GameView gv = surface.GameView.GetInstance();
                int gw = gv.GetGameWidth();
                int gh = gv.GetGameHeight();
                int _ox = g.GetOriginX();
                int _oy = g.GetOriginY();
                g.SetOrigin(0, 0);
                // value1_ picks the wipe pattern. 0 drops rows of tiles, 1 slides columns in
                // within 40-pixel bands, and 2 grows square cells diagonally.
                if (value1_ == 0)
                {
                    // In pattern 0, x1 counts rows and y1 counts columns despite their names. Each
                    // row starts SCENE_CHANGE_WAIT[0] frames after the one above, and its tiles
                    // grow to gh / SCENE_IMG_DIV_Y[0] pixels high over SCENE_CHANGE_ONE[0] frames.
                    w = gw / SCENE_IMG_DIV_X[0];
                    for (x1 = 0; x1 < SCENE_IMG_DIV_Y[0]; x1++)
                    {
                        y0 = 0 + gh * x1 / SCENE_IMG_DIV_Y[0];
                        h = game.GameUtil.RateConvert(frame_ - x1 * SCENE_CHANGE_WAIT[0], 0, SCENE_CHANGE_ONE[0], 0, gh / SCENE_IMG_DIV_Y[0], true);
                        for (y1 = 0; y1 < SCENE_IMG_DIV_X[0]; y1++)
                        {
                            x0 = 0 + gw * y1 / SCENE_IMG_DIV_X[0];
                            // The source x is x0 % 120, so the texture repeats every 120 pixels.
                            // If gw were 240 with 4 columns, the columns at 0, 60, 120 and 180
                            // would take source x 0, 60, 0 and 60.
                            g.DrawImage(apdat_.resCom2_.img[89], x0, y0, x0 % 120, 0, w, h);
                        }
                    }
                }
                if (value1_ == 1)
                {
                    h = 40;
                    // k bands of 40 pixels are enough to reach the bottom, with one extra for the
                    // remainder. For example, gh 300 gives k = 8, and the last band starts at y
                    // 280.
                    int k = gh / h + 1;
                    for (y1 = 0; y1 < k; y1++)
                    {
                        y0 = 0 + h * y1;
                        // m is derived by ClampMax from the band height and the space left below
                        // y0, for the last band in the example above.
                        int m = main.AppData.ClampMax(h, gh - y0);
                        for (x1 = 0; x1 < SCENE_IMG_DIV_X[1]; x1++)
                        {
                            x0 = 0 + gw * x1 / SCENE_IMG_DIV_X[1];
                            // Each column's width grows over SCENE_CHANGE_ONE[1] frames to gw /
                            // SCENE_IMG_DIV_X[1], starting SCENE_CHANGE_WAIT[1] frames after the
                            // column to its left.
                            w = game.GameUtil.RateConvert(frame_ - x1 * SCENE_CHANGE_WAIT[1], 0, SCENE_CHANGE_ONE[1], 0, gw / SCENE_IMG_DIV_X[1], true);
                            g.DrawImage(apdat_.resCom2_.img[89], x0, y0, x0 % 120, 0, w, m);
                        }
                    }
                }
                if (value1_ == 2)
                {
                    w = 20;
                    h = 20;
                    // Pattern 2 uses 20x20 cells, one extra per axis to cover a partial edge. For
                    // example, a width of 240 gives 13 columns.
                    int i = (gv.GetGameWidth() / w) + 1;
                    int j = (gv.GetGameHeight() / h) + 1;
                    for (y1 = 0; y1 < j; y1++)
                    {
                        y0 = h * y1;
                        for (x1 = 0; x1 < i; x1++)
                        {
                            x0 = w * x1;
                            // A cell's delay is (x1 + y1) * SCENE_CHANGE_WAIT[2], so the wipe
                            // sweeps diagonally from the top-left. Cell (2,3) starts 5 waits after
                            // cell (0,0), and cells on the same diagonal grow together.
                            int dx = game.GameUtil.RateConvert(frame_ - (y1 * SCENE_CHANGE_WAIT[2] + x1 * SCENE_CHANGE_WAIT[2]), 0, SCENE_CHANGE_ONE[2], 0, w, true);
                            int dy = game.GameUtil.RateConvert(frame_ - (y1 * SCENE_CHANGE_WAIT[2] + x1 * SCENE_CHANGE_WAIT[2]), 0, SCENE_CHANGE_ONE[2], 0, h, true);
                            // The source offsets x0 % 120 and y0 % 40 tile a 120x40 region of the
                            // image across the screen.
                            g.DrawImage(apdat_.resCom2_.img[89], x0, y0, x0 % 120, y0 % 40, dx, dy);
                        }
                    }
                }
                g.SetOrigin(_ox, _oy);
            }
            else if (type_ == TYPE_NEWGAME)
            {
                // New team registration: three editable rows (name, short name and uniform), a
                // preview strip, and an apply row selected as select_ 3.
                apdat_.DrawWindow(g, 228, 176, 0, "新チーム情報登録");
                apdat_.DrawBox(g, 12, 137, 227, 199);
                data.TeamData team = apdat_.tData_[0];
                int nameBoxW = 122;
                int nameBoxH = 16;
                x0 = 22;
                y0 = 73;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("チームの名前", x0, y0);
                g.DrawString("短縮名(4文字)", x0, y0 + 20);
                g.DrawString("ﾕﾆﾌｫｰﾑｶﾗｰ", x0, y0 + 40);
                g.SetColor(SC_WINDOW_SELECT);
                // The name highlights for select_ 0 and 1 match the measured text width and are
                // centred at x 169, with one pixel of slack on the left. The uniform row uses a
                // fixed 122-pixel box.
                int p1 = g.GetFont(null).StringWidth(team.name_);
                int p2 = g.GetFont(null).StringWidth(team.name2_);
                if (select_ == 0)
                {
                    g.FillRect(((120 + 49) - (p1 / 2)) - 1, 72 + (20 * select_), p1 + 1, nameBoxH);
                }
                else if (select_ == 1)
                {
                    g.FillRect(((120 + 49) - (p2 / 2)) - 1, 72 + (20 * select_), p2 + 1, nameBoxH);
                }
                else if (select_ == 2)
                {
                    g.FillRect(120 + 15, 72 + (20 * select_), nameBoxW, nameBoxH);
                }
                // Each of the three row touch areas starts at x 125 and is 142 pixels wide. They
                // sit 20 pixels apart from y 72, with choice indices 0 to 2 ORed with 131072.
                surface.GameView.AddTouch(g, 11, (120 + 4) + 1, 72 + (20 * 0), nameBoxW + 20, nameBoxH, 131072 | 0);
                surface.GameView.AddTouch(g, 11, (120 + 4) + 1, 72 + (20 * 1), nameBoxW + 20, nameBoxH, 131072 | 1);
                surface.GameView.AddTouch(g, 11, (120 + 4) + 1, 72 + (20 * 2), nameBoxW + 20, nameBoxH, 131072 | 2);
                x0 = 169;
                // The two arrows sit either side of x 169 at y0 + 26 and use the same frames and
                // ids (0/16 and 1/18) as the ticket price arrows.
                surface.GameView.AddTouch(g, 18, (x0 - 13) - 5, (y0 + 6) + 20, apdat_.resCom2_.seb[24], 0, 16, TouchOption.Create().Margin(30, 5, 20, 20));
                surface.GameView.AddTouch(g, 18, (x0 + 13) + 7, (y0 + 6) + 20, apdat_.resCom2_.seb[24], 1, 18, TouchOption.Create().Margin(5, 20, 20, 20));
                // The cursor sprite is placed 8 pixels left of the highlight's left edge, so it
                // follows the measured text width.
                if (select_ == 0)
                {
                    apdat_.resCom2_.seb[60].Draw(g, (120 + 49) - (p1 / 2) - 1 - 8, y0 + 9 + (20 * select_), apdat_.resCom2_.img, -1);
                }
                else if (select_ == 1)
                {
                    apdat_.resCom2_.seb[60].Draw(g, (120 + 49) - (p2 / 2) - 1 - 8, y0 + 9 + (20 * select_), apdat_.resCom2_.img, -1);
                }
                else if (select_ == 2)
                {
                    apdat_.resCom2_.seb[60].Draw(g, 120 + 11, y0 + 9 + (20 * select_), apdat_.resCom2_.img, -1);
                }
                g.SetColor(SC_WINDOW_BLACK);
                x0 = 169;
                g.DrawString(team.name_, x0, y0, 2);
                g.DrawString(team.name2_, x0, y0 + 20, 2);
                // The uniform icon and name are centred at 169 as a unit, with p3 as the icon's 15
                // pixels plus the text width. A 40-pixel name gives p3 55, the icon at x 142 and
                // the name at x 157.
                int p3 = 15 + g.GetFont(null).StringWidth(UNIFORM_NAME[udat_.selectUniform_]);
                apdat_.DrawSeb(g, x0 - p3 / 2, y0 + 40 + 1, apdat_.resCom2_.seb[28], apdat_.resCom2_.img[105], udat_.selectUniform_);
                g.DrawString(UNIFORM_NAME[udat_.selectUniform_], (x0 - p3 / 2) + 15, y0 + 40);
                y0 = 134;
                // Four background sprites are drawn clipped to a 211x60 area. The two-pixel border
                // drawn afterwards covers the clip edges.
                g.ClipRect(14, y0, 211, 60, true);
                apdat_.DrawSeb(g, 0, y0, apdat_.resCom2_.seb[70], apdat_.resCom2_.img[60], 0);
                apdat_.DrawSeb(g, 120, y0, apdat_.resCom2_.seb[70], apdat_.resCom2_.img[60], 0);
                apdat_.DrawSeb(g, 0, y0 + 27, apdat_.resCom2_.seb[26], apdat_.resCom2_.img[35], 0);
                apdat_.DrawSeb(g, 120, y0 + 27, apdat_.resCom2_.seb[26], apdat_.resCom2_.img[35], 0);
                g.PopClip();
                x0 = 14;
                y0 = 134;
                g.SetColor(Graphics.GetColorOfRGB(213, 232, 220));
                g.DrawRect(x0, y0, 210, 59);
                g.DrawRect(x0 + 1, y0 + 1, 208, 57);
                y0 = 184;
                // Five sample players from pData_[22] to pData_[26] stand 19 pixels apart (x 82 to
                // 158) wearing the selected uniform. frame_ % 20 / 5 cycles their pose through 0
                // to 3, changing every 5 frames.
                for (int i = 0; i < 5; i++)
                {
                    x0 = 82 + 19 * i;
                    data.PlayerData p = apdat_.pData_[i + 22];
                    apdat_.DrawSeb(g, x0 - 1, y0 + 1, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 4);
                    if (i == 0)
                    {
                        // Only the first sample player gets the three extra arguments (0, -1), so
                        // its display settings differ from the other four.
                        udat_.SetDispPlayerData(0, udat_.selectUniform_, p.faceImg_, frame_ % 20 / 5, 1, 0, -1);
                    }
                    else
                    {
                        udat_.SetDispPlayerData(0, udat_.selectUniform_, p.faceImg_, frame_ % 20 / 5, 1);
                    }
                    udat_.DrawDispPlayer(g, x0, y0);
                }
                y0 = 200;
                if (select_ == 3)
                {
                    g.SetColor(SC_WINDOW_SELECT);
                    g.FillRect(78, y0, 84, 16);
                }
                // The apply row's touch area spans x 69 to 173 at y 200, with choice index 3,
                // matching select_ 3.
                surface.GameView.AddTouch(g, 11, (120 - 52) + 1, 200, 104, 16, 131072 | 3);
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("加盟申請する", 120, y0 + 2, 2);
                if (select_ == 3)
                {
                    apdat_.resCom2_.seb[60].Draw(g, 74, y0 + 9, apdat_.resCom2_.img, -1);
                }
                // The two characters are clipped to the strip from y 198 to 218, so only their
                // upper part shows above the window bottom.
                g.ClipRect(0, 198, 240, 20, true);
                Draw_chara(g, 172, 0, 0, frame_, 26, 226);
                Draw_chara(g, 171, 0, 1, frame_, 212, 226);
                g.PopClip();
            }
            else if (type_ == TYPE_HUMANR_PLAYER)
            {
                apdat_.DrawWindow(g, 206, 110, 0, "選手の解雇");
                apdat_.DrawBox(g, 26, 90, 213, 148);
                g.SetColor(SC_WINDOW_BLACK);
                y0 = 116;
                g.DrawString("選手を解雇しますか", 120, y0, 2);
                y0 = 132;
                g.DrawString(LT("現在  <0> /30名", udat_.memberPDataist_.Size()), 120, y0, 2);
                y0 = 164;
                // select_ 0 highlights the left answer, and any other value highlights the right
                // one.
                if (select_ == 0)
                {
                    g.SetColor(SC_WINDOW_SELECT);
                    g.FillRect(54, y0 - 2, 58, 16);
                    apdat_.resCom2_.seb[60].Draw(g, 50, y0 + 7, apdat_.resCom2_.img, -1);
                }
                else
                {
                    g.SetColor(SC_WINDOW_SELECT);
                    g.FillRect(127, y0 - 2, 58, 16);
                    apdat_.resCom2_.seb[60].Draw(g, 123, y0 + 7, apdat_.resCom2_.img, -1);
                }
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("はい", 71, y0);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("いいえ", 138, y0);
                // The touch areas are padded by a1 = 100 horizontally and a2 = 160 vertically. The
                // first covers x 25 to 215 and y 82 to 258, with the second shifted 90 pixels
                // right. Both carry their choice index ORed with 131072.
                int stsW = 90;
                int a1 = 100;
                int a2 = 160;
                surface.GameView.AddTouch(g, 3, (120 - (stsW / 2)) - (a1 / 2), (y0 - 2) - (a2 / 2), 90 + a1, 16 + a2, 131072 | 0);
                surface.GameView.AddTouch(g, 3, ((120 - (stsW / 2)) + 90) - (a1 / 2), (y0 - 2) - (a2 / 2), 90 + a1, 16 + a2, 131072 | 1);
            }
            else if (type_ == TYPE_INCOME)
            {
                // page_ 0 shows the current month and page 1 shows the year. The title shows page_
                // + 1 out of 2.
                apdat_.DrawWindow(g, 228, 176, 0, LT("収支情報 <0>/2", page_ + 1));
                apdat_.DrawBox(g, 12, 116, 227, 190);
                // The page arrows bob outward by frame_ % 20 / 5, 0 to 3 pixels. The left arrow
                // moves left and the right arrow moves right.
                surface.GameView.AddTouch(g, 1, 189 - (frame_ % 20 / 5), 124, apdat_.resCom2_.seb[24], 0, 16);
                surface.GameView.AddTouch(g, 1, 193 + (frame_ % 20 / 5), 124, apdat_.resCom2_.seb[24], 1, 18);
                y0 = 136;
                g.SetColor(SC_WINDOW_BLACK);
                if (page_ == 0)
                {
                    g.DrawString("月間", 28, y0);
                }
                else
                {
                    g.DrawString("年間", 28, y0);
                }
                g.SetColor(SC_WINDOW_GRAY);
                if (En())
                {
                    g.DrawString("収入", 102, y0);
                    g.DrawString("支出", 168, y0);
                }
                else
                {
                    g.DrawString("収入", 121, y0);
                    g.DrawString("支出", 194, y0);
                }
                x0 = 22;
                y0 = 90;
                int sumInc = 0;
                int sumOut = 0;
                int income = 0;
                int i;
                // One row is drawn per RECORD_NAME entry, 18 pixels apart from y 90. Every row
                // except index 4 gets a divider line under it.
                for (i = 0; i < game.UserData.RECORD_NAME.Length; i++)
                {
                    y1 = y0 + 18 * i;
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(game.UserData.RECORD_NAME[i], x0, y1);
                    if (i != 4)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                        g.DrawLine(x0, y1 + 14, x0 + 210 - 12, y1 + 14, 1);
                    }
                    g.SetColor(SC_WINDOW_BLUE);
                    // records_ is indexed by month slot, then row, then column, with column 0 as
                    // income and column 1 as expense. The monthly page reads the slot in
                    // save_.ints[2], and the yearly page sums slots 0 to 11.
                    if (page_ == 0)
                    {
                        income = udat_.records_[apdat_.save_.ints[2]][i][0];
                    }
                    else
                    {
                        income = 0;
                        for (int j = 0; j < 12; j++)
                        {
                            income += udat_.records_[j][i][0];
                        }
                    }
                    g.DrawString(YEN("万", income), x0 + 108 + 13, y1, 4);
                    g.SetColor(SC_WINDOW_RED);
                    if (page_ == 0)
                    {
                        sumOut = udat_.records_[apdat_.save_.ints[2]][i][1];
                    }
                    else
                    {
                        sumOut = 0;
                        for (int j = 0; j < 12; j++)
                        {
                            sumOut += udat_.records_[j][i][1];
                        }
                    }
                    g.DrawString(YEN("万", sumOut), x0 + 108 + 86, y1, 4);
                    // Profit accumulates income minus expense across rows. Rows of 50/30 and 10/40
                    // give 20 + -30 = -10, which the colour choice below draws in red.
                    sumInc += income - sumOut;
                }
                g.SetColor(Graphics.GetColorOfRGB(146, 184, 247));
                g.DrawLine(22, 180, 220, 180, 1);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("利益", x0, 184);
                if (sumInc >= 0)
                {
                    g.SetColor(SC_WINDOW_BLUE);
                }
                else
                {
                    g.SetColor(SC_WINDOW_RED);
                }
                g.DrawString(YEN("万", sumInc), x0 + 108 + 86, 184, 4);
                y0 = 201;
                // The two characters are clipped to a 17-pixel strip at y 201 and drawn 28 pixels
                // lower, so only their top shows.
                g.ClipRect(0, y0, 240, 17, true);
                Draw_chara(g, 172, 0, 0, frame_, 30, y0 + 28);
                Draw_chara(g, 171, 0, 1, frame_, 209, y0 + 28);
                g.PopClip();
                y0 = 201 + 2;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("観客数", 55, 204);
                int sumCus = 0;
                // Spectators come from the current month's slot of customer_month_, or from the
                // sum of every entry on the yearly page.
                if (page_ == 0)
                {
                    sumCus = udat_.customer_month_[apdat_.save_.ints[2]];
                }
                else
                {
                    sumCus = 0;
                    for (i = 0; i < udat_.customer_month_.Length; i++)
                    {
                        sumCus += udat_.customer_month_[i];
                    }
                }
                apdat_.DrawNumImageComma(g, 30, sumCus, 179, y0 + 1, 0, 0, 4);
                apdat_.DrawSeb(g, 180 + 1, y0 + 2, apdat_.resCom2_.seb[30], apdat_.resCom2_.img[105], 18);
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_FADE_OUT2 || type_ == TYPE_FADE_IN2)
            {
                int v = 0;
                if (type_ == TYPE_FADE_OUT2)
                {
                    // Fade-out maps frame_ from 0 to FADE_TIME_V onto alpha 0 to 255, and fade-in
                    // maps it onto alpha 255 to 0.
                    v = game.GameUtil.RateConvert(frame_, 0, FADE_TIME_V, 0, 255, true);
                }
                else if (type_ == TYPE_FADE_IN2)
                {
                    v = game.GameUtil.RateConvert(frame_, 0, FADE_TIME_V, 255, 0, true);
                }
                // Nothing is drawn at alpha 0. Opaque black is restored afterwards so later
                // drawing does not inherit the translucent colour.
                if (v > 0)
                {
                    surface.GameView gv = surface.GameView.GetInstance();
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, v));
                    g.FillRect(0, 0, gv.GetGameWidth(), gv.GetGameHeight());
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                }
            }
            else if (type_ == TYPE_FANBONUS_HISTORY)
            {
                apdat_.DrawWindow(g, 228, 176, 0, "クラブの歴史");
                apdat_.DrawBox(g, 12, 125, 227, 205);
                x0 = 14;
                y0 = 68 + 10;
                // Shows at most 9 history rows starting at scrollValue_. For example, scrollValue_
                // 3 with 20 entries draws entries 3 to 11 at y 78 to 206. select_ and each touch
                // index are absolute entry indices, not row positions.
                for (int i = scrollValue_; i < ary1.Size(); i++)
                {
                    int j = i - scrollValue_;
                    if (j >= 9)
                    {
                        break;
                    }
                    x1 = x0;
                    y1 = y0 + 16 * j;
                    data.FanBonusData af = (data.FanBonusData)ary1.ElementAt(i);
                    g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
                    g.DrawLine(x1, y1, x1 + 211 - 1, y1, 1);
                    g.DrawLine(x1, y1 + 16, x1 + 211 - 1, y1 + 16, 1);
                    if (i == select_)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(x1 + 1, y1 + 1, 209, 15);
                    }
                    // Each row registers a touch with its absolute index ORed with 131072, plus 30
                    // pixels of extra margin on the left.
                    surface.GameView.AddTouch(g, 11, x1, y1, 209, 15, 131072 | i, TouchOption.Create(16).Margin(30, 0, 0, 0));
                    // state_ 1 marks an achieved entry, shown with an icon, date and name. Every
                    // other state shows a grey placeholder date and name.
                    if (af.state_ == 1)
                    {
                        g.DrawImage(apdat_.resCom2_.img[178], x1 + 2, y1 + 1);
                        string date = string.Empty;
                        if (Jp())
                        {
                            // achiveDay_ holds zero-based year, month and day, each shown plus
                            // one. Japanese puts the localised year suffix after the year number,
                            // and other languages put it before.
                            date = (af.achiveDay_[0] + 1) + LT("年") + (af.achiveDay_[1] + 1) + "/" + (af.achiveDay_[2] + 1);
                        }
                        else
                        {
                            date = LT("年") + (af.achiveDay_[0] + 1) + "/" + (af.achiveDay_[1] + 1) + "/" + (af.achiveDay_[2] + 1);
                        }
                        g.SetColor(SC_WINDOW_BLUE);
                        g.DrawString(date, x1 + 30 + 5, y1 + 3, 4);
                        g.SetColor(SC_WINDOW_BLACK);
                        SetFontSize(g, 10);
                        if (En())
                        {
                            g.DrawString(af.info_name_, x1 + 84 - 4, y1 + 4);
                        }
                        else
                        {
                            g.DrawString(af.info_name_, x1 + 84 - 4, y1 + 3);
                        }
                        ResetFontSize(g);
                        if (Jp())
                        {
                            g.SetColor(SC_WINDOW_BLUE);
                            g.DrawString("達成", x1 + 190, y1 + 3, 2);
                        }
                    }
                    else
                    {
                        g.SetColor(SC_WINDOW_GRAY);
                        g.DrawString("--年--/-", x1 + 30 + 5, y1 + 3, 4);
                        g.DrawString("？？？？", x1 + 84, y1 + 3);
                        SetFontSize(g, 10);
                        if (En())
                        {
                        }
                        else
                        {
                            g.DrawString("未達成", x1 + 190 - 2, y1 + 3, 2);
                        }
                        ResetFontSize(g);
                    }
                    if (i == select_)
                    {
                        apdat_.resCom2_.seb[60].Draw(g, x1 - 4 + 5, y1 + 9, apdat_.resCom2_.img, -1);
                    }
                }
                g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
                g.DrawLine(90, 68, 90, 210, 1);
                // The scrollbar receives the scroll position, the last index (ary1.Size() - 1) and
                // the visible row count of 9.
                apdat_.DrawVerticalScroll2(g, x0 + 214, y0 - 5, 3, 154, scrollValue_, ary1.Size() - 1, 9);
            }
            else if (type_ == TYPE_GAME_BUS)
            {
                // The bus animation and its timing are handled entirely by Draw_moveToBus. This
                // branch only adds the touch.
                Draw_moveToBus(g, frame_);
                surface.GameView.AddTouch(2);
            }
            else if (type_ == TYPE_GAME_TOMATCH)
            {
                // The match-start picture is handled by Draw_battlePic with the current frame,
                // followed by the same id-only touch registration.
                Draw_battlePic(g, frame_);
                surface.GameView.AddTouch(2);
            }
        }
    }
}
