/*
 * Draws one frame of whichever sub-screen type_ selects: the match result panel, the championship
 * celebration, the local activity list with its confirm and success screens, and the sponsor list
 * with its negotiation screen. Each screen is its own if-block that reads shared state, draws and
 * returns. That state is frame_ as the animation clock, select_ and scrollValue_ as cursors, ary1
 * for list rows, and fanActData_ or sponsorData_ for the chosen item. Timed effects only compare
 * frame_ with tables such as ANIME_MATCH_RESULT, VICTORY_ANIME_TIME and FA2_ANIME_TIME, while
 * udArrowCnt is counted down and fw_zsort is rebuilt on each call. Any type_ not handled here is
 * passed on to _draw4.
 */
using System;
using data;
using surface;
using bririlin.unity.ui;
using bririlin.unity.surface;
namespace form
{
    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Every handled branch ends in a return, so one call draws exactly one screen, and its
        /// touch regions are registered during the same pass.
        /// </summary>
        private void _draw3(Graphics g)
        {
            int j = 0;
            // x_, y_ and y_2 are scratch coordinates shared by every branch, and their names do
            // not fix an axis: x_ holds the y of the earnings row in the match result, and y_
            // holds the x anchor of the audience counts.
            int x_ = 0;
            int y_ = 0;
            int y_2 = 0;
            int i = 0;
            Font m_font = g.GetFont(null);

            //試合終了
            if (type_ == TYPE_MATCHEND)
            {
                // The match result panel is drawn over a darkened backdrop; leagueData is read
                // here but only used on the league path further down.
                Draw_backBlackAlpha(g);
                LeagueData leagueData = apdat_.leagueData_[udat_.selectLeagueId_];
                // The panel is four overlapping rectangles, all with alpha 128: an outer fill, a
                // border, an inner fill, then a lighter band from y 94 to 174 behind the earnings
                // row and the players.
                g.SetColor(Graphics.GetColorOfRGB(162,204,153,128));
                g.FillRect(5,34,231,199);
                g.SetColor(Graphics.GetColorOfRGB(106,129,78,128));
                g.DrawRect(7,36,226,194);
                g.SetColor(Graphics.GetColorOfRGB(108,158,107,128));
                g.FillRect(8,37,225,193);
                g.SetColor(Graphics.GetColorOfRGB(178,236,179,128));
                g.FillRect(10,94,220,80);
                // Three small windows per side: the left set starts at x 40 with the third
                // argument alternating 0,1,0, and the right set starts at x 176 with 1,0,1, so the
                // two sides mirror each other.
                for (int k = 0; k < 3; k++) {
                    udat_.gm_.Draw_timeMessageWindow(g, 40 + (k * 17), 222, k % 2, 120);
                }
                for (int k = 0; k < 3; k++) {
                    udat_.gm_.Draw_timeMessageWindow(g, 176 + (k * 17), 222, 1 - (k % 2), 120);
                }
                TeamData th = apdat_.tData_[udat_.gm_.teamId_[0]];
                TeamData ti = apdat_.tData_[udat_.gm_.teamId_[1]];
                // Only im[0] is used, as the outcome code: 0 when the team in teamId_[0] scored
                // more, 1 when it scored fewer, 2 on a draw. For example, 2-1 gives 0, 0-3 gives 1
                // and 1-1 gives 2.
                int[] im = {0,0};
                if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
                    im[0] = 0;
                } else if (udat_.gm_.score_[0] < udat_.gm_.score_[1]) {
                    im[0] = 1;
                } else {
                    im[0] = 2;
                }
                y_2 = 43;
                g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                g.DrawString("結果", 120, y_2, 2);
                y_2 += 17;
                // Names and scores share the x anchors 60 and 180 with alignment 2, so each score
                // sits under its team name and the separator sprite sits between them at x 116.
                g.DrawString(th.name_, 60, y_2, 2);
                g.DrawString(ti.name_, 180, y_2, 2);
                y_2 += 17;
                apdat_.DrawNumImage(g, 30, (long) udat_.gm_.score_[0], 60, y_2, 0, 2);
                apdat_.DrawNumImage(g, 30, (long) udat_.gm_.score_[1], 180, y_2, 0, 2);
                apdat_.DrawSeb(g, 116, y_2, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 15);
                x_ = 98;
                // The earnings value is asked for on every frame and drawn on the row at y 98,
                // which x_ holds here.
                int randEarn = apdat_.frmSoccer_.GetMatchPrice();
                if (im[0] == 0)
                {
                    // Fills WIN_CHA from the frames elapsed since ANIME_MATCH_RESULT[0]; the
                    // winning case below refreshes it with a capped count before reading
                    // WIN_CHA[1].
                    SetWinCharaJamp(frame_ - ANIME_MATCH_RESULT[0]);
                }
                apdat_.DrawSeb(g, 68, x_ - 1, apdat_.resCom2_.seb[36], apdat_.resCom2_.img[38], 7);
                if (Jp())
                {
                    apdat_.DrawSeb(g, 144, x_ - 1, apdat_.resCom2_.seb[36], apdat_.resCom2_.img[38], 8);
                }
                // On a win the earnings number appears only once frame_ reaches
                // ANIME_MATCH_RESULT[0] and then hops using WIN_CHA[1] as a y offset. On a loss or
                // a draw it slides in through a clip window instead.
                if (im[0] == 0) {
                    if (frame_ >= ANIME_MATCH_RESULT[0]) {
                        // The elapsed count is capped at 0x11 (17), so the hop ends on its final
                        // pose and stays there. For example, 30 frames after the start still
                        // passes 17.
                        int a = main.AppData.ClampMax(frame_ - ANIME_MATCH_RESULT[0],0x11);
                        SetWinCharaJamp(a);
                        // English text uses DrawMoney anchored at x 168. Other languages use the
                        // comma-separated number at x 142 plus the unit sprite at 144.
                        if (!En())
                        {
                            apdat_.DrawNumImageComma(g, 35, randEarn, 142, x_ + WIN_CHA[1], 0, 0, 4);
                            apdat_.DrawSeb(g, 144, x_ - 1, apdat_.resCom2_.seb[36], apdat_.resCom2_.img[38], 8);
                        }
                        else
                        {
                            apdat_.DrawMoney(g, 35, randEarn, 168, x_ + WIN_CHA[1], 0, 0, 4);
                        }
                    }
                } else {
                    // The clip covers only y 98 to 110. RateConvert maps frame_ over
                    // ANIME_MATCH_RESULT[0]..[1] onto an offset from -12 to 0, so the number
                    // starts one clip height above the row and settles onto it. PopClip must
                    // follow so later drawing is not clipped.
                    g.ClipRect(0f, 98f, 240f, 12f, true);
                    int u = game.GameUtil.RateConvert(frame_, ANIME_MATCH_RESULT[0], ANIME_MATCH_RESULT[1], -12, 0, true);
                    if (!En())
                    {
                        apdat_.DrawNumImageComma(g, 35, randEarn, 142, x_ + u, 0, 0, 4);
                        apdat_.DrawSeb(g, 144, x_ - 1, apdat_.resCom2_.seb[36], apdat_.resCom2_.img[38], 8);
                    }
                    else
                    {
                        apdat_.DrawMoney(g,35,randEarn,168,x_ + u,0,0,4);
                    }
                    g.PopClip();
                }
                int gameData = (frame_ % 10) / 5;
                int z2 = 0;
                int p = 0;
                int q = 0;
                // Draws six players: index / 3 picks the side, so 0..2 belong to team th and 3..5
                // to team ti. Before ANIME_MATCH_RESULT[1] everyone stands in pose 0. After it,
                // the winning side takes its pose and y offset from WIN_CHA and the losing side
                // uses pose 11 with its shadow raised 1 px.
                for (int yosoBattleLeagueIndexRandom = 0; yosoBattleLeagueIndexRandom < 6; yosoBattleLeagueIndexRandom++) {
                    int z3 = yosoBattleLeagueIndexRandom / 3;
                    p = 0;
                    q = 0;
                    if (frame_ < ANIME_MATCH_RESULT[1]) {
                        gameData = 0;
                        z2 = 0;
            	    } else if (im[0] == z3) {
                        SetWinCharaJamp(frame_ - ANIME_MATCH_RESULT[1]);
                        z2 = WIN_CHA[0];
                        p = WIN_CHA[1];
                        gameData = 0;
                    } else if (im[0] == 1 - z3) {
                        gameData = 0;
                        z2 = 11;
                        q = -1;
                    } else {
                        gameData = 0;
                        z2 = 0;
                    }
                    // The home players sit at x 44, 62 and 80 and the away players at 162, 180 and
                    // 198. Each shadow is drawn first, 1 px left and 1 px lower than its player,
                    // so the player covers it. The last SetDispPlayerData argument is 1 for the
                    // home side and 2 for the away side.
                    if (z3 == 0) {
                        apdat_.DrawSeb(g, 44 + (yosoBattleLeagueIndexRandom * 18) - 1, 163 + q, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 4);
                        udat_.SetDispPlayerData(z2, th.bodyImg_, th.memberFaceId_[yosoBattleLeagueIndexRandom], gameData, 1);
                        udat_.DrawDispPlayer(g, 44 + (yosoBattleLeagueIndexRandom * 18), 162 + p);
            	    } else {
                        apdat_.DrawSeb(g, 162 + ((yosoBattleLeagueIndexRandom - 3) * 18), 163 + q, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 4);
                        udat_.SetDispPlayerData(z2, ti.bodyImg_, ti.memberFaceId_[yosoBattleLeagueIndexRandom], gameData, 2);
                        udat_.DrawDispPlayer(g, 162 + ((yosoBattleLeagueIndexRandom - 3) * 18), 162 + p);
                    }
                }
                y_2 = 179;
                SetFontSize(g, 10);
                // A GetMatchInfoJoin result of 0 selects the league layout, which shows both
                // teams' ranks. Any other value shows each team's warPotential_ instead.
                int d2 = udat_.GetMatchInfoJoin();
                if (d2 == 0) {
                    // The opponent's league row is found through the first element returned for
                    // league_setu_, used as an index into leagueData.matchEnemy_. Own-side data
                    // comes from GetLeagueData(0), and entry 7 of each array is drawn as the rank.
                    int[] d = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
                    int[] yosoBattleLeagueIndex = udat_.GetLeagueData(0);
                    int[] m_memberJoinedSponsorIndex = udat_.GetLeagueData(leagueData.matchEnemy_[d[0]]);
                    // If either lookup yields null, the method returns at once. The rank, audience
                    // and message rows are then skipped, and AddTouch(2) is not registered for
                    // this frame.
                    if (yosoBattleLeagueIndex == null || m_memberJoinedSponsorIndex == null) {
                        return;
                    }
                    x_ = 174;
                    i = 4;
                    // The Japanese layout draws the number right-aligned just before the suffix.
                    // Other languages move the suffix left and put the number after it, 1 px
                    // lower. For the left column that gives the suffix at 4+85-30+3 = 62 and the
                    // number at 4+85+10 = 99; for the right column, 180 and 217.
                    if (Jp()) {
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾘｰｸﾞ", i + 14, x_ + 5);
                        apdat_.DrawNumImage(g, 30, (long) yosoBattleLeagueIndex[7], i + 85, x_ + 5, 0, 4);
                        g.SetColor(Graphics.GetColorOfRGB(255,255,0));
                        g.DrawString("位", i + 90, x_ + 5);
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾘｰｸﾞ", i + 14 + 3, x_ + 5 + 1);
                        int j2 = 85;
                        g.SetColor(Graphics.GetColorOfRGB(255,255,0));
                        g.DrawString("位", (i + j2) - 30 + 3, x_ + 5 + 1);
                        apdat_.DrawNumImage(g, 30, (long) yosoBattleLeagueIndex[7], i + j2 + 9 + 1, x_ + 5, 0, 2);
                    }
                    i = 129;
                    if (Jp()) {
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾘｰｸﾞ", i + 7, x_ + 5);
                        apdat_.DrawNumImage(g, 30, (long) m_memberJoinedSponsorIndex[7], i + 78, x_ + 5, 0, 4);
                        g.SetColor(Graphics.GetColorOfRGB(255,255,0));
                        g.DrawString("位", i + 83, x_ + 5);
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾘｰｸﾞ", i + 7 + 3, x_ + 5 + 1);
                        int k2 = 78;
                        g.SetColor(Graphics.GetColorOfRGB(255,255,0));
                        g.DrawString("位", (i + k2) - 30 + 3, x_ + 5 + 1);
                        apdat_.DrawNumImage(g, 30, (long) m_memberJoinedSponsorIndex[7], i + k2 + 9 + 1, x_ + 5, 0, 2);
                    }
                } else {
                    x_ = 174;
                    i = 4;
                    if (Jp()) {
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾁｰﾑ評価", i + 14, x_ + 5);
                        apdat_.DrawNumImage(g, 30, (long) th.warPotential_, i + 93, x_ + 5, 0, 4);
                        i = 129;
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾁｰﾑ評価", i + 7, x_ + 5);
                        apdat_.DrawNumImage(g, 30, (long) ti.warPotential_, i + 78, x_ + 5, 0, 4);
                    } else {
                        // Outside Japanese the label drops 2 px and the numbers move right by 6
                        // (left team) and 12 (right team).
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾁｰﾑ評価", i + 14, (x_ + 5) + 2);
                        apdat_.DrawNumImage(g, 30, (long) th.warPotential_, (i + 93) + 6, x_ + 5, 0, 4);
                        i = 129;
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                        g.DrawString("ﾁｰﾑ評価", i + 7, (x_ + 5) + 2);
                        apdat_.DrawNumImage(g, 30, (long) ti.warPotential_, (i + 78) + 12, x_ + 5, 0, 4);
                    }
                }
                // y_ here is an x anchor: 106 for the left count and 224 for the right, each 4
                // more in English. The label goes at y_-90, the count's right edge at y_-14 and
                // the Japanese unit at y_-12, so the left column spans roughly x 16 to 94.
                y_2 = 196;
                y_ = 106;
                if (En())
                {
                   y_ = 110;
                }
                g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                g.DrawString("観客", y_ - 90, y_2);
                apdat_.DrawNumImageComma(g, 35, apdat_.frmSoccer_.customerNum[0], (y_ - 12) - 2, y_2 + 1, 0, 0, 4);
                g.SetColor(Graphics.GetColorOfRGB(255,255,0));
                if (Jp()) {
                    g.DrawString("人", y_ - 12, y_2);
                }
                y_ = 224;
                if (En())
                {
                    y_ = 228;
                }
                g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                g.DrawString("観客", y_ - 90, y_2);
                apdat_.DrawNumImageComma(g, 35, apdat_.frmSoccer_.customerNum[1], (y_ - 12) - 2, y_2 + 1, 0, 0, 4);
                g.SetColor(Graphics.GetColorOfRGB(255,255,0));
                if (Jp()) {
                    g.DrawString("人", y_ - 12, y_2);
                }
                // The font size set to 10 before the rank rows stays in force until this reset, so
                // the audience rows use it too.
                ResetFontSize(g);
                x_ = 206;
                g.DrawImage(apdat_.resCom2_.img[172], 21f, x_, 0, 0, 16, 21);
                // The outcome line appears only from ANIME_MATCH_RESULT[1] on, the same frame the
                // players start to react. Its text is chosen by the same im[0] code.
                if (frame_ >= ANIME_MATCH_RESULT[1]) {
                    g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                    if (im[0] == 0) {
                        g.DrawString2("我々の勝利です!!", 120f, x_ + 7, 2);
                    } else if (im[0] == 1) {
                        g.DrawString2("惜しくも負けてしまいました", 120f, x_ + 7, 2);
                    } else {
                        g.DrawString2("引き分けでした", 120f, x_ + 7, 2);
                    }
                }
                GameView.AddTouch(2);
                return;
            }

            //優勝シークエンス
            if (this.type_ == TYPE_MATCH_VICTORY)
            {
                // The victory scene uses the full view size from GameView instead of the fixed
                // 240-wide layout, so the origin is reset first.
                g.SetOrigin(0, 0);
                GameView gameView = GameView.GetInstance();
                int gameWidth = gameView.GetGameWidth();
            	int gameHeight = gameView.GetGameHeight();
        	    // slideY runs from VICTORY_ANIME_TIME[0]*3 at frame 0 down to 0 at frame
        	    // VICTORY_ANIME_TIME[0], and is added to every y below, so the whole scene rises
        	    // into place. With a table value of 20, the scene would start 60 px low.
        	    int slideY = game.GameUtil.RateConvert(this.frame_, 0, VICTORY_ANIME_TIME[0], VICTORY_ANIME_TIME[0] * 3, 0, true);
        	    g.SetColor(Graphics.GetColorOfRGB(23,32,58));
        	    g.FillRect(0f, 0f, gameWidth, gameHeight);
                int lineHeight = 2;
                // The sky is bands 2 px tall from the top down to gameHeight-100. Each colour
                // channel is interpolated over lineY 0..140 from (23,32,58) to (75,123,168), and
                // bands past 140 keep the end colour. The solid fill above shows through wherever
                // the shifted bands leave gaps.
                for (int lineY = 0; lineY < gameHeight - 100; lineY += lineHeight) {
                    int red = game.GameUtil.RateConvert(lineY, 0, 140, 23, 75, true);
                    int green = game.GameUtil.RateConvert(lineY, 0, 140, 32, 123, true);
                    int blue = game.GameUtil.RateConvert(lineY, 0, 140, 58, 168, true);
                    g.SetColor(Graphics.GetColorOfRGB(red, green, blue));
                    g.FillRect(0f, lineY + slideY, gameWidth, lineHeight);
    	        }
                // The ground image is 240 wide. On wider views, extra copies flush to the left and
                // right edges cover the sides, and the centred copy is always drawn.
                if (gameWidth > 240)
                {
                    g.DrawImage(apdat_.resCom2_.img[84], 0f, (gameHeight - 130) + slideY);
                    g.DrawImage(apdat_.resCom2_.img[84], gameWidth - 240, (gameHeight - 130) + slideY);
                }
                g.DrawImage(apdat_.resCom2_.img[84], (gameWidth / 2) - 120, (gameHeight - 130) + slideY);
                g.DrawImage(apdat_.resCom2_.img[192], ((gameWidth / 2) - 120) - 40, (gameHeight - 44) + slideY);
                g.DrawImage(apdat_.resCom2_.img[192], ((gameWidth / 2) + 120) - 40, (gameHeight - 44) + slideY);
                g.DrawImage(apdat_.resCom2_.img[191], (gameWidth / 2) - 96, (gameHeight - 31) + slideY);
                // v_first centres the 240-wide player layout horizontally. v_second places the
                // w_vic_pos z_ values inside the bottom 240 px of the view.
                int v_first = (gameWidth / 2) - 120;
                int v_second = gameHeight - 240;
                int jumpTime = 14;
                int jumpInterval = 10;
                int jumpFrame = 0;
                int pose = 15;
                // zsort_mhobj gives the drawing order, so players drawn later overlap earlier
                // ones. Each entry's first value indexes w_vic_pos for position and w_vic_data for
                // the player id and jump delay.
                for (int order = 0; order < zsort_mhobj.Length; order++) {
                    int objIndex = zsort_mhobj[order][0];
                    j = ((int) w_vic_pos[objIndex].x_) + v_first;
                    y_2 = (((int) w_vic_pos[objIndex].z_) + slideY) + v_second;
                    int jumpval = y_2;
                    jumpFrame = 0;
                    pose = 15;
                    if (frame_ >= VICTORY_ANIME_TIME[2]) {
                        int elapsed = frame_ - VICTORY_ANIME_TIME[2];
                        // Each player jumps on a 24-frame cycle (jumpTime 14 + jumpInterval 10),
                        // offset by its own delay w_vic_data[objIndex][1], and minus 5 so the
                        // first 5 frames stay grounded. For example, elapsed 10 with delay 3 gives
                        // 7 % 24 - 5 = 2, the third frame of the arc. Before the delay has passed,
                        // C# % keeps the negative sign, so the value stays below 0 and the player
                        // stands.
                        int wait_time_left = (elapsed - w_vic_data[objIndex][1]) % (jumpTime + jumpInterval);
                        wait_time_left -= jumpInterval / 2;
                        if (wait_time_left >= 0) {
                            float speed = game.GameUtil.SetVStop(-6f, jumpTime / 2);
                            float jampa = game.GameUtil.SetAStop(-6f, jumpTime / 2);
                            // Height follows y + v*t + a*t*(t+1)/2 from the two GameUtil values.
                            // Results below ground (larger y) are clamped back to y_2, and
                            // jumpFrame switches to 1 only while the player is above ground.
                            jumpval = (int) (((float) y_2) + (speed * ((float) wait_time_left)) + (((jampa * ((float) wait_time_left)) * ((float) (wait_time_left + 1))) / (2f)));
                            if (jumpval > y_2) {
                                jumpval = y_2;
                            }
                            if (jumpval < y_2) {
                                jumpFrame = 1;
                            } else {
                                jumpFrame = 0;
                            }
                        }
                    }
                    // The shadow stays at the ground line y_2 while the player is drawn at
                    // jumpval, so it does not rise with the jump.
                    apdat_.DrawSeb(g, j, y_2, apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 4);
                    PlayerData player = apdat_.pData_[w_vic_data[objIndex][0]];
                    // Every player uses pose 15 with the chosen uniform; the face comes from the
                    // player record that w_vic_data maps to.
                    udat_.SetDispPlayerData(pose, udat_.selectUniform_, player.faceImg_, jumpFrame, 1);
                    udat_.DrawDispPlayer(g, j, jumpval);
                }
                if (frame_ >= VICTORY_ANIME_TIME[2])
                {
                    // The banner block is centred on a 0x168 (360) px span. ClampMin keeps its
                    // left edge at 0 or more on narrower views, and its two columns are 180 apart
                    // with three rows 40 apart.
                    j = (gameWidth - 0x168) / 2;
                    j = main.AppData.ClampMin(j,0);
                    y_2 = 0;
                    // (frame_ % 20) / 10 is 0 for frames 0..9 of each 20 and 1 for 10..19, so
                    // every banner flips sprite frame every 10 frames in step.
                    int temp = (frame_ % 20) / 10;
                    apdat_.DrawSeb(g, j, y_2 + slideY, apdat_.resCom2_.seb[72], apdat_.resCom2_.img[88], temp);
                    apdat_.DrawSeb(g, j + 180, y_2 + slideY, apdat_.resCom2_.seb[72], apdat_.resCom2_.img[88], temp);
                    apdat_.DrawSeb(g, j, (y_2 + slideY) + 40, apdat_.resCom2_.seb[72], apdat_.resCom2_.img[88], temp);
                    apdat_.DrawSeb(g, j + 180, (y_2 + slideY) + 40, apdat_.resCom2_.seb[72], apdat_.resCom2_.img[88], temp);
                    apdat_.DrawSeb(g, j, (y_2 + slideY) + 80, apdat_.resCom2_.seb[72], apdat_.resCom2_.img[88], temp);
                    apdat_.DrawSeb(g, j + 180, (y_2 + slideY) + 80, apdat_.resCom2_.seb[72], apdat_.resCom2_.img[88], temp);
                }
                if (frame_ >= VICTORY_ANIME_TIME[2]) {
                    // fw_zsort is rebuilt from fw_cnt on every frame, pairing each firework index
                    // with its current count.
                    for (int k = 0; k < fw_zsort.Length; k++) {
                        fw_zsort[k][0] = k;
                        fw_zsort[k][1] = fw_cnt[k];
                    }
                    // An exchange sort in descending order of count swaps the count and index
                    // columns together so each pair stays intact. For example, counts [0,5,3] give
                    // the index order 1,2,0.
                    for (int k = 0; k < fw_zsort.Length - 1; k++) {
                        for (int proceedingsState = fw_zsort.Length - 1; proceedingsState > k; proceedingsState--) {
                            if (fw_zsort[k][1] < fw_zsort[proceedingsState][1]) {
                                int swap = fw_zsort[proceedingsState][1];
                                fw_zsort[proceedingsState][1] = fw_zsort[k][1];
                                fw_zsort[k][1] = swap;
                                swap = fw_zsort[proceedingsState][0];
                                fw_zsort[proceedingsState][0] = fw_zsort[k][0];
                                fw_zsort[k][0] = swap;
                            }
                        }
                    }
                    int currentBuffer = (gameWidth / 2) - 120;
                    // The fireworks use render mode 1, and mode 0 is restored right after the loop
                    // so later drawing is not affected.
                    g.SetRenderMode(1, 255, 255);
                    for (int fireFlag = 0; fireFlag < fw_zsort.Length; fireFlag++)
                    {
                        // Fireworks with a count of 0 are skipped. For the rest, FW_ANIME[3] -
                        // fw_cnt grows as the count falls and is compared with FW_ANIME[0..2] to
                        // choose sprite frames 0 to 3.
                        if (fw_zsort[fireFlag][1] != 0) {
                            int fwIndex = fw_zsort[fireFlag][0];
                            int XSpeed = FW_ANIME[3] - fw_cnt[fwIndex];
                            int m_iSeqCount = 0;
                            if (XSpeed < FW_ANIME[0])
                            {
                                m_iSeqCount = 0;
                            }
                            else if (XSpeed < FW_ANIME[1])
                            {
                                m_iSeqCount = 1;
                            }
                            else if (XSpeed < FW_ANIME[2])
                            {
                                m_iSeqCount = 2;
                            }
                            else
                            {
                                m_iSeqCount = 3;
                            }
                            apdat_.DrawSeb(g, fw_pos[fwIndex][0] + currentBuffer, ((int) fw_pos[fwIndex][1]) + slideY, apdat_.resCom2_.seb[69], apdat_.resCom2_.img[82], m_iSeqCount);
                        }
                    }
                    g.SetRenderMode(0, 255, 0);
                }
                // The title plate appears from VICTORY_ANIME_TIME[1]; in English the plate and
                // team name sit 10 px lower. The name shown is always tData_[0].
                if (frame_ >= VICTORY_ANIME_TIME[1]) {
                    if (En())
                    {
                        g.DrawImage(apdat_.resCom2_.img[85], (gameWidth / 2) - 109, ((gameHeight - 169) + 10) + slideY);
                    }
                    else
                    {
                        g.DrawImage(apdat_.resCom2_.img[85], (gameWidth / 2) - 109, (gameHeight - 169) + slideY);
                    }
                    TeamData teamData = apdat_.tData_[0];
                    g.SetColor(SC_WINDOW_WHITE);
                    if (En())
                    {
                        g.DrawString(teamData.name_, gameWidth / 2, ((gameHeight - 169) + 10) + 7 + slideY, 2);
                    }
                    else
                    {
                        g.DrawString(teamData.name_, gameWidth / 2, ((gameHeight - 169) + 7) + slideY, 2);
                    }
                    // The img[87] heading is drawn only for Japanese or English, each with its own
                    // x and y, and for no other language.
                    if (Jp())
                    {
                        g.DrawImage(apdat_.resCom2_.img[87], (gameWidth / 2) - 48, (gameHeight - 223) + slideY);
                    }
                    else if (En())
                    {
                        g.DrawImage(apdat_.resCom2_.img[87], (gameWidth / 2) - 94, ((gameHeight - 223) - 7) + slideY);
                    }
                    y_2 = gameHeight - 25;
                    g.SetColor(SC_WINDOW_BLACK);
                    // The competition name comes from the league table when the join value is 0
                    // and from the quest match table when it is 1. Any other value leaves the line
                    // empty.
                    int join = udat_.GetMatchInfoJoin();
                    if (join == 0)
                    {
                        LeagueData leagueData = apdat_.leagueData_[udat_.selectLeagueId_];
                        g.DrawString(leagueData.name_, gameWidth / 2, y_2, 2);
                    }
                    else if (join == 1)
                    {
                        QuestMatchData qmData = apdat_.qmData_[udat_.selectQmId_];
                        g.DrawString(qmData.name_, gameWidth / 2, y_2, 2);
                    }
                }
                GameView.AddTouch(2);
                return;
            }

            //ファン活動
            if (type_ == TYPE_FAN_FANACT)
            {
                // The activity list shows at most five rows of ary1 starting at scrollValue_,
                // followed by a detail box for the item at select_.
                apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "地域の活動");
                y_2 = 49;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("活動の内容", 25, y_2);
                g.DrawString("ﾗﾝｸ", 131, y_2);
                g.DrawString("費用", 187, y_2);
                y_2 = 53;
                apdat_.DrawBox(g, 15, y_2, 224, y_2 + 92);
                g.SetColor(SC_WINDOW_BLACK);
                x_ = 24;
                // Rows are 17 px apart and start at y 68. For example, scrollValue_ 3 shows items
                // 3 to 7 in rows 0 to 4, and the loop stops early if ary1 runs out.
                for (i = scrollValue_; i < ary1.Size(); i++) {
                    j = i - scrollValue_;
                    if (j >= 5)
                    {
                        break;
                    }
                    FanActData fanAct = (FanActData)ary1.ElementAt(i);
                    int rowY = (y_2 + 15) + (j * 17);
                    if (i == select_) {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(x_ + 1, rowY, 194f, 16f);
                    }
                    // Each visible row registers a touch box matching its highlight, with id
                    // 0x20000 | i so the handler can recover the item index. A Margin of 0x1e
                    // extends the box on one side.
                    GameView.AddTouch(g, 11, x_ + 1, rowY, 194, 16, 0x20000 | i, TouchOption.Create(0x10).Margin(0x1e, 0, 0, 0));
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(fanAct.name_, x_ + 3, rowY + 2);
                    // A state_ of 2 replaces the rank icon with the in-progress label and a
                    // percentage. stateCnt_ 0..200 is converted to 0..100, so 100 gives 50.
                    // Otherwise type_ 0 shows icon frame 9 and other types show their rank_ frame.
                    if (fanAct.state_ == 2) {
                        int enOffset = 0;
                        if (En())
                        {
                           enOffset = 3;
                        }
                        g.SetColor(SC_WINDOW_BLACK);
                        SetFontSize(g, 8);
                        if (En())
                        {
                            g.DrawString("活動中", 139 - enOffset, (rowY + 2) + 2);
                        }
                        else
                        {
                            g.DrawString("活動中", 139 - enOffset, rowY + 2);
                        }
                        ResetFontSize(g);
                        int progress = game.GameUtil.RateConvert(fanAct.stateCnt_, 0, 200, 0, 100, true);
                        apdat_.DrawNumImage(g, 35, (long) progress, x_ + 175 + enOffset, rowY + 3, 0, 4);
                        apdat_.DrawSeb(g, x_ + 175 + 1 + enOffset, rowY + 3, apdat_.resCom2_.seb[90], apdat_.resCom2_.img[131], 1);
                    } else if (fanAct.type_ == 0) {
                        apdat_.DrawSeb(g, (x_ + 114) + 2, rowY + 14, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], 9);
                    } else {
                        apdat_.DrawSeb(g, (x_ + 114) + 2, rowY + 14, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], fanAct.rank_);
                    }
                    if (fanAct.state_ != 2) {
                        // The cost is interpolated by rank_ over 0..6 between cost_[0] and
                        // cost_[1]; with cost_ {10,70} and rank 3 it is 40. The digits use style
                        // 35 when ChResearchPoin returns true and style 91 when it does not.
                        int cost = game.GameUtil.RateConvert(fanAct.rank_, 0, 6, fanAct.cost_[0], fanAct.cost_[1], true);
                        apdat_.DrawSeb(g, x_ + 150, rowY + 1, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], fanAct.costType_);
                        if (udat_.ChResearchPoin(fanAct.costType_, cost)) {
                            apdat_.DrawNumImage(g, 35, (long) cost, x_ + 192, rowY + 3, 0, 4);
                        } else {
                            apdat_.DrawNumImage(g, 91, (long) cost, x_ + 192, rowY + 3, 0, 4);
                        }
                    }
                    if (fanAct.IsNew()) {
                        Draw_newMark(g, x_ + 79, rowY + 2, (long) frame_);
                    }
                    if (i == select_) {
                        apdat_.resCom2_.seb[60].Draw(g, x_ - 6, rowY + 9, apdat_.resCom2_.img, -1);
                    }
                }
                apdat_.DrawVerticalScroll2(g, 226, 64, 3, 93, scrollValue_, ary1.Size() - 1, 5);
                // ElementAt(select_) runs after the loop without a bounds check, so this screen
                // expects ary1 to be non-empty and select_ to be within it.
                FanActData selectedAct = (FanActData)ary1.ElementAt(select_);
                y_2 = 151;
                apdat_.DrawBox(g, 15, y_2, 224, y_2 + 63);
                Draw_fanActBack(g, selectedAct.icon_, 18, 166);
                x_ = 59;
                y_2 = 165;
                // Three effect rows, 20 px apart, each show the current value from GetFanEva and
                // GetFanDispParam. The gain shown is the selected action's eff_ range interpolated
                // by its rank_.
                for (j = 0; j < 3; j++) {
                    int boxX = x_;
                    int boxY = y_2 + (j * 20);
                    g.SetColor(Graphics.GetColorOfRGB(207,245,229));
                    g.FillRect(boxX, boxY, 106f, 18f);
                    g.SetColor(Graphics.GetColorOfRGB(232,249,227));
                    g.FillRect(boxX + 107, boxY, 54f, 18f);
                    g.SetColor(SC_WINDOW_BLUE);
                    SetFontSize(g, 0xa);
                    if (En())
                    {
                        g.DrawString(FanActData.element_name[j], boxX + 6, boxY + 4 + 1);
                    }
                    else
                    {
                        g.DrawString(FanActData.element_name[j], boxX + 6, boxY + 4);
                    }
                    ResetFontSize(g);
                    int eff = FanActData.GetFanEva(j);
                    int dispValue = FanActData.GetFanDispParam(eff, j);
                    if (j == 0) {
                        apdat_.DrawNumImageComma(g, 78, dispValue, boxX + 88, boxY + 5, 0, 0, 4);
                        apdat_.DrawSeb(g, boxX + 90, boxY + 6, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
                    } else if (j == 1) {
                        int barMax = 52;
                        int barWidth = 0;
                        // The gauge maps dispValue 0..100 to a width of 0..50. The inner strip is
                        // drawn 1 px inside the 52-wide frame, so a full value leaves a 1 px
                        // border.
                        barWidth = game.GameUtil.RateConvert(dispValue, 0, 100, 0, barMax - 2, true);
                        g.DrawImage(apdat_.resCom2_.img[129], boxX + 48, boxY + 4, 0, 0, 52, 10);
                        g.DrawImage(apdat_.resCom2_.img[129], boxX + 48 + 1, boxY + 5, 1, 10, barWidth, 8);
                    } else if (j == 2) {
                        apdat_.DrawNumImage(g, 78, (long) dispValue, boxX + 88, boxY + 5, 0, 4);
                    }
                    int addNum = FanActData.GetFanAddParamNum(game.GameUtil.RateConvert(selectedAct.rank_, 0, 6, selectedAct.eff_[j][0], selectedAct.eff_[j][1], true), j);
                    Draw_up(g, boxX + 122, boxY + 4, addNum, 1);
                }
                // udArrowCnt counts down once per drawn frame. While it is above 0, touches for
                // the up and down arrow sprites are registered; when it reaches 0, two wide boxes
                // with id 1376456 are registered above and below the list instead.
                if (this.udArrowCnt > 0) {
                    this.udArrowCnt--;
                }
                x_ = 120;
                y_2 = 70;
                if (this.udArrowCnt == 0) {
                    GameView.AddTouch(g, 2, (x_ - 25) - 5, y_2 - 50, 70, 30, 1376456, TouchOption.Create(2));
                    GameView.AddTouch(g, 2, (x_ - 25) - 5, y_2 + 97, 70, 30, 1376456, TouchOption.Create(2));
                    return;
                }
                TouchOption touchOption = TouchOption.Create(2);
                TouchOption touchOption2 = TouchOption.Create(2);
                // Frames 0 and 1 of seb[24] are the up and down arrows. The margins enlarge each
                // hit area well beyond the sprite, mostly away from the list.
                GameView.AddTouch(g, 24, x_, y_2 - 13, apdat_.resCom2_.seb[24], 0, 17, touchOption.Margin(40, 40, 45, 0));
                GameView.AddTouch(g, 24, x_, (y_2 + 61) + 13, apdat_.resCom2_.seb[24], 1, 19, touchOption2.Margin(40, 40, -15, 60));
                return;
            }

            //ファン活動選択
            if (type_ == TYPE_FAN_FANACT2)
            {
                // The confirm screen for fanActData_ shows its picture, name, description, three
                // gains, cost and two buttons.
                apdat_.DrawWindow(g, 228, 176, 0, "地域の活動");
                apdat_.DrawBox(g, 83, 52, 227, 134);
                apdat_.DrawBox(g, 12, 136, 227, 205);
                FanActData fanActData = this.fanActData_;
                int imageX = 30;
                int imageY = 74;
                Draw_fanActBack(g, fanActData.icon_, imageX, imageY);
                // A type_ of 0 has no rank icon, so the name is centred at x 155. Other types draw
                // the rank icon and start the name at x 132 to clear it.
                if (fanActData.type_ == 0) {
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(fanActData.name_, 155f, 71f, 2);
                } else {
                    apdat_.DrawSeb(g, 116, 83, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], fanActData.rank_);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(fanActData.name_, 132f, 71f);
                }
                // textLay_ is drawn as already laid out; nothing in this method sets it.
                textLay_.Draw(g, 95f, 88f, 0);
                x_ = 15;
                y_2 = 150;
                // Three gain cells sit 70 px apart at x 15, 85 and 155, each with a 42 px label
                // part and a 28 px value part.
                for (int col = 0; col < 3; col++) {
                    int cellX = x_ + (70 * col);
                    int cellY = y_2;
                    g.SetColor(Graphics.GetColorOfRGB(207,245,229));
                    g.FillRect(cellX, cellY, 42f, 17f);
                    g.SetColor(Graphics.GetColorOfRGB(232,249,227));
                    g.FillRect(cellX + 42, cellY, 28f, 17f);
                    g.SetColor(SC_WINDOW_BLUE);
                    SetFontSize(g, 10);
                    if (En())
                    {
                        g.DrawString(FanActData.element_name[col], cellX + 3, cellY + 2 + 1);
                    }
                    else
                    {
                        g.DrawString(FanActData.element_name[col], cellX + 3, cellY + 2);
                    }
                    ResetFontSize(g);
                    int addNum = FanActData.GetFanAddParamNum(game.GameUtil.RateConvert(fanActData.rank_, 0, 6, fanActData.eff_[col][0], fanActData.eff_[col][1], true), col);
                    Draw_up(g, cellX + 43, cellY + 3, addNum, 1);
                }
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString2("<co=4B8FFF>費用</co>", 80f, 175f, 1);
                x_ = -25;
                y_2 = 173;
                // This uses the same rank interpolation and ChResearchPoin colour rule as the
                // list, and is right-anchored at x 144.
                int cost = game.GameUtil.RateConvert(fanActData.rank_, 0, 6, fanActData.cost_[0], fanActData.cost_[1], true);
                apdat_.DrawSeb(g, x_ + 150, y_2, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], fanActData.costType_);
                if (udat_.ChResearchPoin(fanActData.costType_, cost)) {
                    apdat_.DrawNumImage(g, 35, (long) cost, x_ + 169, y_2 + 3, 0, 1);
                } else {
                    apdat_.DrawNumImage(g, 91, (long) cost, x_ + 169, y_2 + 3, 0, 1);
                }
                imageY = 192;
                int buttonSpan = 40;
                // select_ 0 highlights the execute button and 1 the cancel button. Any other value
                // draws neither, although both touch boxes are still registered.
                if (select_ == 0)
                {
                    Draw_btmMsg(g, "いざ実行", 120 - buttonSpan, imageY, true, true);
                    Draw_btmMsg(g, "考え直す", 120 + buttonSpan, imageY, false, false);
                }
                else if (select_ == 1)
                {
                    Draw_btmMsg(g, "いざ実行", 120 - buttonSpan, imageY, false, false);
                    Draw_btmMsg(g, "考え直す", 120 + buttonSpan, imageY, true, true);
                }
                buttonSpan = 58;
                for (int button = 0; button < 2; button++) {
                    // -buttonSpan / 2 is -29, so the boxes start at x 46 and 136 before the
                    // DLGSEL_TRECT adjustments, and the ids 0x20000 | button give 0 or 1.
                    x_ = 75 + (-buttonSpan / 2) + (90 * button);
                    GameView.AddTouch(g, 3, x_ + DLGSEL_TRECT[button][0], imageY - 2 + DLGSEL_TRECT[button][1], buttonSpan + DLGSEL_TRECT[button][2], 16 + DLGSEL_TRECT[button][3], 0x20000 | button);
                }
                return;
            }

            //ファン活動成功
            if (type_ == TYPE_FAN_FANACT_EF2)
            {
                // The success screen shows the activity picture over a backdrop, with six members
                // in front.
                apdat_.DrawWindow(g, 228, 176, 0, "地域の活動");
                apdat_.DrawBox(g, 12, 136, 227, 205);
                FanActData fanActData2 = this.fanActData_;
                x_ = 30;
                y_2 = 64;
                g.DrawImage(apdat_.resEvent_.img[10], x_, y_2);
                x_ = 85;
                y_2 = 70;
                g.DrawImage(apdat_.resEvent_.img[8], x_, y_2);
                x_ = 100;
                y_2 = 78;
                Draw_fanActBack(g, fanActData2.icon_, x_, y_2);
                // Each of the first six ary1 entries is cast to PlayerData, so ary1 must hold at
                // least six players here. Members 0 to 2 stand at x 41, 58 and 75, members 3 to 5
                // at 165, 182 and 199, and the last argument is 1 or 2 by group.
                for (int member = 0; member < 6; member++) {
                    PlayerData playerData = (PlayerData)ary1.ElementAt(member);
                    int charaX = 41 + (member * 17);
                    if (member / 3 == 1) {
                        charaX = 165 + ((member - 3) * 17);
                    }
                    int charaY = 142;
                    udat_.SetDispPlayerData(0, udat_.selectUniform_, playerData.faceImg_, 0, (member / 3) + 1);
                    udat_.DrawDispPlayer(g, charaX, charaY);
                }
                // Before FA2_ANIME_TIME[3] the name line shows, and the completion text is
                // revealed top-down by a clip whose height grows from 0 to 12 between
                // FA2_ANIME_TIME[2] and FA2_ANIME_TIME[3]-30.
                if (frame_ < FA2_ANIME_TIME[3]) {
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(LT("<0> の", fanActData2.name_), 120f, 163f, 2);
                    y_2 = 186;
                    int clipHeight = game.GameUtil.RateConvert(frame_, FA2_ANIME_TIME[2], FA2_ANIME_TIME[3] - 30, 0, 12, true);
                    g.ClipRect(0f, y_2, 240f, clipHeight, true);
                    g.SetColor(Graphics.GetColorOfRGB(0,84,255));
                    g.DrawString("活動完了！", 120f, y_2, 2);
                    g.PopClip();
                } else {
                    x_ = 35;
                    y_2 = 148;
                    // From FA2_ANIME_TIME[3] on, one row per FanActData.fa_id entry, 16 px apart,
                    // shows that element's meter. The element id chooses the widget, and
                    // GetMeterParam(row) supplies the values.
                    for (int row = 0; row < FanActData.fa_id.Length; row++) {
                        int paramX = x_ + 7;
                        int paramY = y_2 + (16 * row);
                        int element = FanActData.fa_id[row];
                        int[] meter = GetMeterParam(row);
                        g.SetColor(SC_WINDOW_BLUE);
                        SetFontSize(g, 10);
                        if (En())
                        {
                           g.DrawString(FanActData.element_name[element], ((paramX + 6) - 21) - 3, (paramY + 4) + 1);
                        }
                        else
                        {
                           g.DrawString(FanActData.element_name[element], (paramX + 6) - 21, paramY + 4);
                        }

                        ResetFontSize(g);
                        int eff = FanActData.GetFanEva(element);
                        int dispValue = FanActData.GetFanDispParam(meter[1], element);
                        // For element 3, meter[3] picks the rank icon frame, and the green fill
                        // takes meter[1] 0..100 to 0..64 px. The black remainder fills the rest,
                        // so the two always total 64. A meter[3] of 6 forces the fill to empty.
                        if (element == 3) {
                            apdat_.DrawSeb(g, paramX + 37 + 93, paramY + 16, apdat_.resCom2_.seb[65], apdat_.resCom2_.img[75], meter[3]);
                            int barWidth = 0;
                            barWidth = game.GameUtil.RateConvert(meter[1], 0, 100, 0, 64, true);
                            if (meter[3] == 6) {
                                barWidth = 0;
                            }
                            g.SetColor(Graphics.GetColorOfRGB(160,160,160));
                            g.DrawRect(paramX + 56, paramY + 5, 65f, 9f);
                            g.SetColor(Graphics.GetColorOfRGB(0,254,0));
                            g.FillRect(paramX + 56 + 1, (paramY + 5) + 1, barWidth, 8f);
                            g.SetColor(Graphics.GetColorOfRGB(0,0,0));
                            g.FillRect(((paramX + 56) + 1) + barWidth, (paramY + 5) + 1, 64 - barWidth, 8f);
                        } else if (element == 0) {
                            apdat_.DrawNumImageComma(g, 78, dispValue, (paramX + 100) + 10, paramY + 5, 0, 0, 4);
                            apdat_.DrawSeb(g, (paramX + 102) + 10, paramY + 6, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
                        } else if (element == 1) {
                            int gaugeWidth = 0;
                            // Element 1 uses the same img[129] gauge as the list but 10 px further
                            // right, with its value drawn beside it.
                            gaugeWidth = game.GameUtil.RateConvert(dispValue, 0, 100, 0, 50, true);
                            g.DrawImage(apdat_.resCom2_.img[129], (paramX + 49) + 10, paramY + 4, 0, 0, 52, 10);
                            g.DrawImage(apdat_.resCom2_.img[129], ((paramX + 49) + 1) + 10, paramY + 5, 1, 10, gaugeWidth, 8);
                            apdat_.DrawNumImageComma(g, 78, dispValue, (paramX + 102) + 10, paramY + 4, 0, 0, 1);
                        } else if (element == 2) {
                            apdat_.DrawNumImage(g, 78, (long) dispValue, (paramX + 100) + 10, paramY + 5, 0, 4);
                        }
                    }
                    y_2 = 153;
                    int delay = 0;
                    int elapsed = 0;
                    // Gains pop in row by row, 6 frames apart, starting at FA2_ANIME_TIME[4], so
                    // row 2 starts 12 frames later. Each row's elapsed count is capped at 0xc
                    // (12), the hop offset comes from WIN_CHA[1], and meter[9] is drawn at x 214.
                    for (int row = 0; row < FanActData.fa_id.Length; row++) {
                        x_ = 214;
                        int rowY = y_2 + (16 * row);
                        int[] meter = GetMeterParam(row);
                        delay = row * 6;
                        elapsed = (frame_ - FA2_ANIME_TIME[4]) - delay;
                        if (elapsed >= 0) {
                            elapsed = main.AppData.ClampMax(elapsed,0xc);
                            SetWinCharaJamp(elapsed,0,-6,0xc);
                            int upValue = meter[9];
                            Draw_upParam(g, 35, x_, WIN_CHA[1] + rowY, upValue);
                        }
                    }
                }
                GameView.AddTouch(2);
                return;
            }

            //スポンサー一覧
            if (type_ == TYPE_FAN_SPONSOR)
            {
                // The sponsor list works like the activity list, but with six visible rows, a 109
                // px box and its own header positions in English.
                apdat_.DrawWindow(g, 228, DEF_WSIZE_H4, 0, "スポンサー");
                y_2 = 59;
                SetFontSize(g, 10);
                g.SetColor(SC_WINDOW_BLUE);
                if (En())
                {
                    g.DrawString("契約できる会社", 25, y_2);
                    g.DrawString("満足", 134, y_2);
                    g.DrawString("費用", 197, y_2);
                }
                else
                {
                    g.DrawString("契約できる会社", 25, y_2);
                    g.DrawString("満足", 141, y_2);
                    g.DrawString("費用", 187, y_2);
                }
                ResetFontSize(g);
                y_2 = 62;
                apdat_.DrawBox(g, 15, y_2, 224, y_2 + 109);
                g.SetColor(SC_WINDOW_BLACK);
                x_ = 24;
                for (i = scrollValue_; i < ary1.Size(); i++) {
                    j = i - scrollValue_;
                    if (j >= 6) {
                        break;
                    }
                    SponsorData sponsorData = (SponsorData)ary1.ElementAt(i);
                    int rowY = (y_2 + 15) + (j * 17);
                    if (i == select_) {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(24f, rowY, 195f, 16f);
                    }
                    GameView.AddTouch(g, 11, 24, rowY, 195, 16, 0x20000 | i, TouchOption.Create(0x10).Margin(0x1e, 0, 0, 0));
                    // A state_ of 2 marks a sponsor as contracted: it gets a badge, a greyed name,
                    // its satisfaction percentage and a label in place of the cost. Other sponsors
                    // show cost in the same ChResearchPoin colouring as the activities.
                    if (sponsorData.state_ == 2) {
                        g.DrawImage(apdat_.resCom2_.img[178], x_ - 3, rowY);
                    }
                    // The new mark is drawn before the name at x_-8, so it sits left of the name,
                    // which starts at x_+15.
                    if (sponsorData.IsNew()) {
                        Draw_newMark(g, x_ - 8, rowY + 2, (long) frame_);
                    }
                    if (sponsorData.state_ == 2) {
                        g.SetColor(Graphics.GetColorOfRGB(183,165,156));
                    } else {
                        g.SetColor(SC_WINDOW_BLACK);
                    }
                    SetFontSize(g, 10);
                    if (En())
                    {
                        g.DrawString(sponsorData.name_, x_ + 15, (rowY + 2) + 1);
                    }
                    else
                    {
                        g.DrawString(sponsorData.name_, x_ + 15, rowY + 2);
                    }
                    ResetFontSize(g);
                    if (sponsorData.state_ == 2) {
                        apdat_.DrawNumImage(g, 78, (long) sponsorData.satisfactPoint_, x_ + 132, rowY + 3, 0, 4);
                        apdat_.DrawSeb(g, x_ + 132 + 1, rowY + 3, apdat_.resCom2_.seb[90], apdat_.resCom2_.img[131], 1);
                    }
                    if (sponsorData.state_ == 2) {
                        SetFontSize(g, 8);
                        g.SetColor(Graphics.GetColorOfRGB(183,165,156));
                        if (En())
                        {
                            g.DrawString("契約中", 173f, (rowY + 2) + 2 + 1);
                        }
                        else
                        {
                            g.DrawString("契約中", 177f, rowY + 2);
                        }
                        ResetFontSize(g);
                    } else {
                        apdat_.DrawSeb(g, x_ + 150, rowY + 1, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], sponsorData.costType_);
                        if (udat_.ChResearchPoin(sponsorData.costType_, sponsorData.cost_)) {
                            apdat_.DrawNumImage(g, 35, (long) sponsorData.cost_, x_ + 192, rowY + 3, 0, 4);
                        } else {
                            apdat_.DrawNumImage(g, 91, (long) sponsorData.cost_, x_ + 192, rowY + 3, 0, 4);
                        }
                    }
                    if (i == select_) {
                        apdat_.resCom2_.seb[60].Draw(g, x_ - 6, rowY + 9, apdat_.resCom2_.img, -1);
                    }
                }
                apdat_.DrawVerticalScroll2(g, 226, 70, 3, 109, scrollValue_, ary1.Size() - 1, 6);
                x_ = 33;
                if (En())
                {
                    x_ = x_ + -4;
                }
                y_2 = 171;
                apdat_.DrawBox(g, 15, y_2 + 3, 224, ((y_2 + 3) + 40) - 3);
                // The detail box describes the sponsor at select_, which needs the same non-empty
                // list. privilegeType_ indexes element_name and also picks the gain icon, which is
                // computed from privilegeValue_.
                SponsorData sponsorData2 = (SponsorData)ary1.ElementAt(select_);
                g.SetColor(SC_WINDOW_BLUE);
                if (En())
                {
                    g.DrawString("特典", (x_ + 15) - 5, y_2 + 18);
                }
                else
                {
                    g.DrawString("特典", x_ + 15, y_2 + 18);
                }

                g.SetColor(SC_WINDOW_BLACK);
                if (En())
                {
                     g.DrawString("毎試合", (x_ + 38) + 20, y_2 + 18, 1);
                     g.DrawString(FanActData.element_name[sponsorData2.privilegeType_], (x_ + 38) + 20, (y_2 + 18) + 16, 1);
                }
                else
                {
                    g.DrawString("毎試合", 111f, y_2 + 18, 2);
                    g.DrawString(FanActData.element_name[sponsorData2.privilegeType_], 111f, (y_2 + 18) + 16, 2);
                }

                g.SetColor(SC_WINDOW_BLACK);
                int income = sponsorData2.GetIncome();
                if (En())
                {
                    // The income is shown as a plus sign followed by YEN formatting; English
                    // right-anchors it at x_+171 and other languages at x_+184.
                    g.DrawString("+" + YEN("万円", (long) income), (x_ + 151) + 20, y_2 + 18, 4);
                }
                else
                {
                    g.DrawString("+" + YEN("万円", (long) income), x_ + 184, y_2 + 18, 4);
                }
                int addNum = FanActData.GetFanAddParamNum(sponsorData2.privilegeValue_, sponsorData2.privilegeType_);
                if (En())
                {
                    Draw_up(g, (x_ + 115) + 20, (y_2 + 18) + 16, addNum, 1);
                }
                else
                {
                    Draw_up(g, x_ + 148, (y_2 + 18) + 16, addNum, 1);
                }

                // This is the same udArrowCnt countdown and arrow touch switch as the activity
                // list, with y anchors moved to fit the taller six-row box.
                if (this.udArrowCnt > 0) {
                    this.udArrowCnt--;
                }
                x_ = 120;
                y_2 = 80;
                if (this.udArrowCnt == 0) {
                    GameView.AddTouch(g, 2, (x_ - 25) - 5, y_2 - 51, 70, 30, 1376456, TouchOption.Create(2));
                    GameView.AddTouch(g, 2, (x_ - 25) - 5, y_2 + 113, 70, 30, 1376456, TouchOption.Create(2));
                    return;
                }
                TouchOption touchOption = TouchOption.Create(2);
                TouchOption touchOption2 = TouchOption.Create(2);
                GameView.AddTouch(g, 24, x_, (y_2 - 13) - 1, apdat_.resCom2_.seb[24], 0, 17, touchOption.Margin(40, 40, 45, 0));
                GameView.AddTouch(g, 24, x_, (y_2 + 77) + 13, apdat_.resCom2_.seb[24], 1, 19, touchOption2.Margin(40, 40, -15, 60));
                return;
            }

            // ファン活動スポンサー契約
            if (type_ == TYPE_FAN_SPONSOR2)
            {
                // The negotiation screen for sponsorData_ shows its character, mood bubble,
                // description, cost, difficulty and two buttons.
                apdat_.DrawWindow(g, 228, 176, 0, "スポンサー");
                apdat_.DrawBox(g, 83, 52, 227, 134);
                apdat_.DrawBox(g, 12, 136, 227, 205);
                SponsorData sponsorData3 = this.sponsorData_;
                x_ = 11;
                y_2 = 73;
                g.DrawImage(apdat_.resEvent_.img[8], x_, y_2);
                SponsorData.Draw_sponsorChara(g, sponsorData3.charaIndex_, x_ + 36, y_2 + 63);
                // feelPt_ is passed to the speech bubble at 45,95, next to the sponsor character
                // drawn above.
                apdat_.DrawFukidashiKimochi(g, 45, 95, sponsorData3.feelPt_, 78);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(sponsorData3.name_, 155f, 71f, 2);
                textLay_.Draw(g, 95f, 88f, 0);
                g.SetColor(SC_WINDOW_BLACK);
                SetFontSize(g, 10);
                if (En())
                {
                    g.DrawString(LT("<0>と交渉に向かいます", sponsorData3.name_), 120f, 157 + 1 , 2);
                }
                else
                {
                    g.DrawString(LT("<0>と交渉に向かいます", sponsorData3.name_), 120f, 157, 2);
                }
                ResetFontSize(g);
                x_ = 37;
                y_2 = 177;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("費用", x_, y_2);
                x_ = 69;
                y_2 = 175;
                apdat_.DrawSeb(g, x_, y_2, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], sponsorData3.costType_);
                if (udat_.ChResearchPoin(sponsorData3.costType_, sponsorData3.cost_)) {
                    apdat_.DrawNumImage(g, 35, (long) sponsorData3.cost_, x_ + 30, y_2 + 3, 0, 2);
                } else {
                    apdat_.DrawNumImage(g, 91, (long) sponsorData3.cost_, x_ + 30, y_2 + 3, 0, 2);
                }
                g.SetColor(SC_WINDOW_BLACK);
                String[] work = {"簡単", "普通", "難しい"};
                String work2 = string.Empty;
                // difficult_ below 50 picks the first word, below 100 the second, and anything
                // else the third. For example, 75 gives the second and 100 gives the third; the
                // chosen word is localised by LT.
                if (sponsorData3.difficult_ < 50) {
                    work2 = work[0];
                } else if (sponsorData3.difficult_ < 100) {
                    work2 = work[1];
                } else {
                    work2 = work[2];
                }
                String str = LT(work2);
                g.DrawString2(LT("<co=FFB000>難易度:</co><0>", str), 170f, 177f, 2);
                y_2 = 195;
                // x_ is used here as the buttons' y (193), and the touch boxes use y_2-2, which is
                // the same 193.
                x_ = 193;
                int buttonSpan = 40;
                if (select_ == 0)
                {
                    Draw_btmMsg(g, "いざ出陣", 120 - buttonSpan, x_, true, true);
                    Draw_btmMsg(g, "考え直す", 120 + buttonSpan, x_, false, false);
                }
                else if (select_ == 1)
                {
                    Draw_btmMsg(g, "いざ出陣", 120 - buttonSpan, x_, false, false);
                    Draw_btmMsg(g, "考え直す", 120 + buttonSpan, x_, true, true);
                }
                buttonSpan = 58;
                // The touch boxes use the same x 46 and 136 layout and 0x20000 | button ids as the
                // activity confirm screen.
                for (int button = 0; button < 2; button++) {
                    int buttonX = 75 + (-buttonSpan / 2) + (90 * button);
                    GameView.AddTouch(g, 3, buttonX + DLGSEL_TRECT[button][0], y_2 - 2 + DLGSEL_TRECT[button][1], buttonSpan + DLGSEL_TRECT[button][2], 16 + DLGSEL_TRECT[button][3], 0x20000 | button);
                }
                // The two characters are drawn at y 222 but clipped to the strip from y 194 to
                // 214, so only their upper parts show beside the buttons. PopClip restores full
                // drawing.
                g.ClipRect(0f, 194f, 240f, 20f, true);
                Draw_chara(g, 172, 0, 0, frame_, 26, 222);
                Draw_chara(g, 171, 0, 1, frame_, 212, 222);
                g.PopClip();
                return;
            }
            // type_ values not handled above are drawn by _draw4 with the same Graphics.
            _draw4 ( g );
        }
	}
}
