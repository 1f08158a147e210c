/*
 * Builds SubForm instances and prepares each one's state according to its type before it is shown.
 * MakeNews is a static factory that fills in a news form, lays out its text and derives a page
 * count from the laid-out height. Init first runs base.Init and sets the soft-key labels for
 * type_. It then branches on type_ to add menu entries, fill list vectors from AppData and
 * UserData tables, build text layouts, set up meter animations, or place players for the victory
 * scene. Some branches find nothing to show, push a dialog or another form, and return Pop()'s
 * result instead of true; types with no branch are passed to Init2.
 */
using game;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using data;
using java.util;

namespace form
{
    public partial class SubForm : MyFormBase
    {

        /// <summary>
        /// Static factory for a news form. The news text comes from newsTexts_[id] with arg
        /// substituted by StringUtil.Replace, and the title comes from newsTitles_[id]. The text is
        /// laid out once here, so the page count is fixed when the form is created.
        /// </summary>
        public static SubForm MakeNews(int id, string arg)
        {
            AppData apdat_ = AppData.GetInstance();
            // A null arg falls back to the first saved string, so the replacement always gets a
            // value from save data.
            if (arg == null) {
                arg = apdat_.save_.strs[0];
            }
            string text_ = StringUtil.Replace(apdat_.newsTexts_[id], arg);
            SubForm subForm = new SubForm();
            // The type is set with the literal 17 rather than a named constant.
            subForm.type_ = 17;
            subForm.x_ = 0;
            subForm.y_ = 0;
            subForm.select_ = 0;
            subForm.name_ = apdat_.newsTitles_[id];
            subForm.text_ = text_;
            // The layout is sized and given its line spacing before SetText and Flush. That way
            // the height read on the page-count line below reflects these settings.
            subForm.textLay_ = new TextLayout(false, true);
            subForm.textLay_.SetSize(((float) 159), ((float) 106));
            subForm.textLay_.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
            subForm.textLay_.SetLineSpace(6);
            subForm.textLay_.SetText(text_);
            subForm.textLay_.Flush();
            subForm.page_ = 0;
            // Each 18 units of height (plus 6) counts as one line, and lines are then grouped six
            // per page, rounding up. For example, a height of 102 gives 108/18 = 6 lines and
            // (6+5)/6 = 1 page. A height of 210 gives 216/18 = 12 lines and 17/6 = 2 pages.
            subForm.pagesNum_ = ((subForm.textLay_.GetHeight() + 6) / 18 + 5) / 6;
            return subForm;
        }
        
        /// <summary>
        /// Per-type setup, run after the base form's Init. It returns true when the form is ready.
        /// Otherwise it returns the result of Pop() from branches that abandon this form early, or
        /// the result of Init2 for types not handled here.
        /// </summary>
        public override bool Init()
        {  
            base.Init();
            err_method = "init()";
            udat_ = UserData.GetInstance();
            // These reset to a known starting value every time the form is initialised, because
            // the same instance may be initialised again.
            jingle_ = -1;
            frame_ = 0;
            // softLabels_[type_] holds a pair of indices into AppData.softLabels_, giving the two
            // labels shown for this form type.
            int i = softLabels_[type_][0];
            int j = softLabels_[type_][1];
            SetSoftLabel(AppData.softLabels_[i], AppData.softLabels_[j], null, null);
            if (type_ == TYPE_MAIN_MENU) {
                // Only the two main-menu branches clear menus_ before adding entries. The other
                // menu branches append to whatever menus_ already holds.
                menus_ = null;
                AddMenu(0, 1);
                AddMenu(1, 1);
                AddMenu(2, 1);
                AddMenu(3, 1);
                AddMenu(4, 1);
                AddMenu(5, 1);
            }  else if (type_ == TYPE_MAIN_MENU_SOCCER) {
                menus_ = null;
                AddMenu(21, 1);
                AddMenu(22, 1);
                // Menu entry 25 is added only when the debug command setting is on.
                if (Config.DEBUG_CMD) {
                    AddMenu(25, 1);
                }
            }  else if (type_ == TYPE_GAME_MENU) {
                // For the game menu, entries 6 and 8 depend on event flags. Entry 9 is added for
                // every join type except 2.
                int joinType = udat_.GetMatchInfoJoin();
                if (udat_.ChEventFlg(1)) {
                    AddMenu(6, 1);
                }
                if (udat_.ChEventFlg(8)) {
                    AddMenu(8, 1);
                }
                if (joinType != 2) {
                    AddMenu(9, 1);
                }
            } else
            if (type_ == TYPE_TEAM_MENU)
            {
            } else
            if (type_ == TYPE_CLUB_MANAGE)
            {
                // Each club-management entry appears only when its event flag is set, so this menu
                // can end up empty.
                if (udat_.ChEventFlg(16))
                {
                    AddMenu(12, 1);
                }
                if (udat_.ChEventFlg(2))
                {
                    AddMenu(14, 1);
                }
                if (udat_.ChEventFlg(4))
                {
                    AddMenu(15, 1);
                }
                if (udat_.ChEventFlg(32))
                {
                    AddMenu(16, 1);
                }
            } else
            if (type_ == TYPE_INFO_MENU)
            {
                AddMenu(17, 1);
                AddMenu(13, 1);
                AddMenu(18, 1);
                AddMenu(19, 1);
            } else
            if (type_ == TYPE_SYSTEM_MENU)
            {
                AddMenu(20, 1);
                AddMenu(21, 1);
                AddMenu(22, 1);
                AddMenu(23, 1);
                AddMenu(29, 1);
                AddMenu(24, 1);
            } else
            if (type_ == TYPE_MANUAL)
            {
                textLay_ = new TextLayout(false, true);
                // The Japanese layout is narrower with tighter line spacing. Other languages get a
                // wider box, more spacing and a font size of 10.
                if (MyFormBase.Jp())
                {
                    textLay_.SetSize(146f, 124f);
                    textLay_.SetLineSpace(6);
                } else
                {
                    textLay_.SetSize(186f, 124f);
                    textLay_.SetLineSpace(8);
                    textLay_.SetFontSize(10);
                }
                textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                // page_ selects which manual text is laid out. It must be a valid index into
                // manualTexts_.
                textLay_.SetText(apdat_.manualTexts_[page_]);
                textLay_.Flush();
            } else
            if (type_ == TYPE_SAVE)
            {
                InitDialog("ゲームセーブ中", string.Empty);
            } else
            if (type_ == TYPE_NEWS)
            {
            } else
            if (type_ == TYPE_CLEARPOINT)
            {
                apdat_.PlayBgm(4);
                // The stored high score is read before SetClearPoint runs, so it holds the value
                // from before this clear.
                clearPoint_highScore = apdat_.GetHighScore();
                udat_.SetClearPoint();
            } else
            if (type_ == TYPE_EVENT)
            {
            } else
            if (type_ == TYPE_CONFIG)
            {
                // Saved int slot 12 becomes the initial value shown by the config form.
                value1_ = apdat_.save_.ints[12];
            } else
            if (type_ == TYPE_SAVE_MENU)
            {
                AddMenu(26, 1);
                AddMenu(27, 1);
                AddMenu(28, 1);
            }
            else if (type_ == TYPE_DIALOG_SYSTEM)
            {
            }
            else if (type_ == TYPE_FADEIN || type_ == TYPE_FADEOUT)
            {
            }
            else if (type_ == TYPE_TEAMEDIT)
            {
                // The list of selectable formations is rebuilt from scratch on every Init. Only
                // formations whose state_ is 1 are included, kept in table order.
                if (udat_.editTest_formation.Size() > 0)
                {
                    udat_.editTest_formation.RemoveAllElements();
                }
                for (int n = 0; n < apdat_.formationData_.Length; n++)
                {
                    FormationData formation = apdat_.formationData_[n];
                    if (formation.state_ == 1)
                    {
                        udat_.editTest_formation.AddElement(apdat_.formationData_[n]);
                    }
                }
                // The cursor is moved to the currently selected formation's position in the
                // filtered list. If that formation was filtered out, IndexOf returns -1 and
                // et_cur[1] keeps its previous value.
                FormationData selected = apdat_.formationData_[udat_.selectFormationId_];
                int index = udat_.editTest_formation.IndexOf(selected);
                if (index != -1)
                {
                    udat_.et_cur[1] = index;
                }
                udat_.SetEditForPos(false);
            }
            else if (type_ == TYPE_MEMBERINFO || type_ == TYPE_MEMBERINFO_BENCH || type_ == TYPE_MEMBERINFO2 || type_ == TYPE_MEMBERINFO_DISMISSAL)
            {
                // ary1 starts as a copy of the whole member list, in the member list's order.
                ary1 = new Vector();
                for (int n = 0; n < udat_.memberPDataist_.Size(); n++)
                {
                    PlayerData member = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    ary1.AddElement(member);
                }
                // For the bench view, a player must be chosen first; without one the form is
                // popped at once.
                if (type_ == TYPE_MEMBERINFO_BENCH)
                {
                    if (playerData_ == null)
                    {
                        return Pop();
                    }
                    int playerId = playerData_.id_;
                    // Removes the first 11 members, apart from the chosen player, from the copy.
                    // What remains is the chosen player, if among those 11, plus every member from
                    // index 11 on. This assumes the member list has at least 11 entries.
                    for (int n = 0; n < 11; n++)
                    {
                        PlayerData member = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                        if (member.id_ == playerId)
                        {
                            continue;
                        }
                        ary1.RemoveElement(member);
                    }
                    // If nothing remains, event 11 runs and the form is popped instead of showing
                    // an empty list.
                    if (ary1.Size() == 0)
                    {
                        apdat_.ExecEvent(11, null, null);
                        return Pop();
                    }
                }
            } 
            else if (type_ == TYPE_MEMBERINFO_MINI)
            { 
            }
            else if (type_ == TYPE_MEMBERINFO_EXPLAIN_P)
            {
            }
            else if (type_ == TYPE_LEAGUEINFO)
            {
                // Join type 1 runs event 19 with the selected quest match's name. Join type 2 goes
                // straight to league selection. Both pop this form.
                int joinType = udat_.GetMatchInfoJoin();
                if (joinType == 1)
                {
                    QuestMatchData questMatch = apdat_.qmData_[udat_.selectQmId_];
                    apdat_.ExecEvent(19, questMatch.name_, null);
                    return Pop();
                }
                if (joinType == 2)
                {
                    formMan_.Push(new SubForm(TYPE_LEAGUESELECT2));
                    return Pop();
                }
                LeagueData league = apdat_.leagueData_[udat_.selectLeagueId_];
                // When league_setu_ is the last index of matchEnemy_, the form opens league
                // selection instead of the ranking. With 10 enemies, that happens at league_setu_
                // 9.
                if (udat_.league_setu_ == league.matchEnemy_.Length - 1)
                {
                    formMan_.Push(new SubForm(TYPE_LEAGUESELECT2));
                    return Pop();
                }
                ary1 = new Vector();
                ary2 = new Vector();
                // ary1 and ary2 are created empty just before this call, and SetScoreRanking
                // receives the league together with both vectors.
                TeamData.SetScoreRanking(league, ary1, ary2);
            }
            else if (type_ == TYPE_LEAGUESELECT2)
            {
                ary1 = new Vector();
                // Walking the table backwards puts the highest-indexed open league (state_ 1)
                // first in ary1. That first league is the one whose explanation is laid out below.
                for (int n = apdat_.leagueData_.Length - 1; n >= 0; n--)
                {
                    LeagueData league = apdat_.leagueData_[n];
                    if (league.state_ == 1)
                    {
                        ary1.AddElement(league);
                    }
                }
                // With no open leagues, a dialog is pushed and this form is popped. This happens
                // before ElementAt(0) below could be reached on an empty list.
                if (ary1.Size() == 0)
                {
                    Push(MakeDialog("リーグが存在しません"));
                    return Pop();
                }
                // Leagues with ids 1 to 4 each trigger their own event (167 to 170) the first time
                // they appear here. CheckAlreadyEvent stops each one from running twice.
                for (int n = 0; n < ary1.Size(); n++)
                {
                    LeagueData league = (LeagueData) ary1.ElementAt(n);
                    if (league.id_ == 1)
                    {
                        if (!apdat_.CheckAlreadyEvent(167))
                        {
                            apdat_.ExecEvent(167, null, null);
                        }
                    }
                    else if (league.id_ == 2)
                    {
                        if (!apdat_.CheckAlreadyEvent(168))
                        {
                            apdat_.ExecEvent(168, null, null);
                        }
                    }
                    else if (league.id_ == 3)
                    {
                        if (!apdat_.CheckAlreadyEvent(169))
                        {
                            apdat_.ExecEvent(169, null, null);
                        }
                    }
                    else if (league.id_ == 4 && !apdat_.CheckAlreadyEvent(170))
                    {
                        apdat_.ExecEvent(170, null, null);
                    }
                }
                LeagueData firstLeague = (LeagueData) ary1.ElementAt(0);
                textLay_ = new TextLayout(false, true);
                firstLeague.SetLeagueInfoExplain(textLay_);
            }
            else if (type_ == TYPE_LEAGUESELECT3)
            {
            }
            else if (type_ == TYPE_MATCHNEXT)
            {
                // Join type 0 prepares the next battle unless the league is on its last round.
                // Join type 1 always prepares it. Every other join type shows a dialog instead.
                // All three paths pop this form.
                int joinType = udat_.GetMatchInfoJoin();
                if (joinType == 0)
                {
                    LeagueData league1 = apdat_.leagueData_[udat_.selectLeagueId_];
                    if (udat_.league_setu_ == league1.matchEnemy_.Length - 1)
                    {
                    }
                    else
                    {
                        // state_ is set to 2 before SetBattleData is called, so the game form's
                        // state is already updated when the battle data is built.
                        apdat_.frmGame_.state_ = 2;
                        apdat_.frmGame_.SetBattleData();
                    }
                    return Pop();
                }
                if (joinType == 1)
                {
                    apdat_.frmGame_.state_ = 2;
                    apdat_.frmGame_.SetBattleData();
                    return Pop();
                }
                formMan_.Push(MakeDialog("種目を決定してください"));
                return Pop();
            }
            else if (type_ == TYPE_MATCHEND)
            {
            }
            else if (type_ == TYPE_MATCH_VICTORY)
            {
                // Players are spread over a 3 by 3 grid. It spans x 40 to 200 and z 170 to 210,
                // giving cells 160/3 = 53 wide and 40/3 = 13 deep.
                int left = 40;
                int right = 200;
                int back = 170;
                int front = 210;
                int cellW = (right - left) / 3;
                int cellD = (front - back) / 3;
                int count = udat_.memberPDataist_.Size();
                zsort_mhobj = JTool.MakeArray<int[][]>(new int[]{count, 2});
                w_vic_pos = new Vector3D[count];
                w_vic_data = JTool.MakeArray<int[][]>(new int[]{count, 2});
                for (int n = 0; n < w_vic_pos.Length; n++)
                {
                    // n % 9 wraps members after the ninth back onto the same cells, with the
                    // column from % 3 and the row from / 3. For n = 4: column 1 gives cellX 53+40
                    // = 93, and row 1 gives cellZ 210-13 = 197.
                    int cellX = n % 9 % 3 * cellW + left;
                    int cellZ = front - n % 9 / 3 * cellD;
                    Vector3D pos = w_vic_pos[n] = new Vector3D();
                    // Each coordinate is found by passing a roll below 100, with the range 0 to 99
                    // and the cell's two edges, to RateConvert. This jitters each player inside
                    // its cell.
                    pos.x_ = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, cellX, cellX + cellW, true);
                    pos.z_ = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, cellZ, cellZ - cellD, true);

                    PlayerData member = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    w_vic_data[n][0] = member.id_;
                    // Each entry records the member's id and a random value from 5 to 24.
                    w_vic_data[n][1] = GameUtil.Random(20) + 5;
                }
                // Each row pairs a member index with its z position truncated to an int. This is
                // the key the sort below uses.
                for (int n = 0; n < w_vic_pos.Length; n++)
                {
                    zsort_mhobj[n][0] = n;
                    zsort_mhobj[n][1] = (int) w_vic_pos[n].z_;
                }

                // Exchange sort on the z key, ascending. Equal keys are never swapped. For
                // example, keys 200, 180, 190 become 190, 180, 200 and then 180, 190, 200 on the
                // first outer pass. Afterwards, column 0 lists member indices from smallest z to
                // largest.
                for (int outer = 0; outer < zsort_mhobj.Length - 1; outer++)
                {
                    for (int inner = zsort_mhobj.Length - 1; inner > outer; inner--)
                    {
                        if (zsort_mhobj[outer][1] <= zsort_mhobj[inner][1])
                            continue;
                        int tmp = zsort_mhobj[inner][1];
                        zsort_mhobj[inner][1] = zsort_mhobj[outer][1];
                        zsort_mhobj[outer][1] = tmp;
                        tmp = zsort_mhobj[inner][0];
                        zsort_mhobj[inner][0] = zsort_mhobj[outer][0];
                        zsort_mhobj[outer][0] = tmp;
                    }

                }
                // Five fireworks slots are set up. The outer two get a rate of 0 and the middle
                // three get 200, and the shared wait is 5.
                fw_goRate = new int[]{0, 200, 200, 200, 0};
                fw_cnt = new int[5];
                fw_pos = JTool.MakeArray<int[][]>(new int[]{5, 2});
                fw_zsort = JTool.MakeArray<int[][]>(new int[]{5, 2});
                fw_commonWait = 5;
            } else
            if (type_ == TYPE_FAN_FANACT)
            {
                ary1 = new Vector();
                // Only fan activities whose state_ is non-zero are listed, in table order. An
                // empty list shows a dialog and pops the form.
                for (int n = 0; n < apdat_.fanActData_.Length; n++)
                {
                    FanActData fanAct = apdat_.fanActData_[n];
                    if (fanAct.state_ == 0)
                    {
                        continue;
                    }
                    ary1.AddElement(fanAct);
                }
                
                if (ary1.Size() == 0)
                {
                    Push(MakeDialog("項目がありません。"));
                    return Pop();
                }
            } else
            if (type_ == TYPE_FAN_FANACT2)
            {
                // fanActData_ must already be set when this type is initialised, because its
                // explain_ text is laid out directly.
                FanActData fanAct = fanActData_;
                textLay_ = new TextLayout(false, true);
                textLay_.SetSize(124f, 47f);
                textLay_.SetColor(SC_WINDOW_BLACK);
                textLay_.SetLineSpace(5);
                textLay_.SetText(fanAct.explain_);
                textLay_.Flush();
            } else
            if (type_ == TYPE_FAN_FANACT_EF2)
            {
                FanActData fanAct = fanActData_;
                // FARESULT_RATE holds rising thresholds whose last entry is the total. The roll is
                // below that total, and the result is the first index whose threshold exceeds the
                // roll. With thresholds 30, 80, 100, a roll of 45 gives result 1.
                int roll = GameUtil.Random(FanActData.FARESULT_RATE[FanActData.FARESULT_RATE.Length - 1]);
                for (int n = 0; n < FanActData.FARESULT_RATE.Length; n++)
                {
                    if (roll >= FanActData.FARESULT_RATE[n])
                    {
                        continue;
                    }
                    FanActData.fa_result = n;
                    break;
                }

                // Fixes the order of the meter slots. Slot 0 shows item 3, and slots 1 to 3 show
                // items 0, 1 and 2.
                FanActData.fa_id[0] = 3;
                FanActData.fa_id[1] = 0;
                FanActData.fa_id[2] = 1;
                FanActData.fa_id[3] = 2;
                
                // The cap on gains grows with rank from 0 to 6, between the two effLimit_ bounds.
                int effLimit = GameUtil.RateConvert(fanAct.rank_, 0, 6, fanAct.effLimit_[0],
                fanAct.effLimit_[1], true);
                for (int n = 0; n < FanActData.fa_id.Length; n++)
                {
                    int itemId = FanActData.fa_id[n];
                    
                    if (itemId == 3)
                    {// 経験
                        int difficulty = fanAct.difficult_;
                        // At the top rank of 6, difficulty 0 is used for the rank meter.
                        if (fanAct.rank_ == 6) difficulty = 0;
                        SetMeterParamRank(n, FA2_ANIME_TIME[6] - FA2_ANIME_TIME[5],
                                          fanAct.rankPoint_, 100, fanAct.rank_, 6,
                                          difficulty);

                        SetMeterParamDispAdd(n, itemId, fanAct.rankPoint_);
                    }
                    else
                    {
                        // Each remaining item gets a rank-based gain from its eff_ range. Items
                        // other than 1 then have that gain passed through GetAddEvaLimitOver with
                        // the current value and the cap. The meter runs on a scale of 10000.
                        int eva = FanActData.GetFanEva(FanActData.fa_id[n]);
                        int add = GameUtil.RateConvert(fanAct.rank_, 0, 6, fanAct.eff_[itemId][0], fanAct.eff_[itemId][1], true);
                        if (FanActData.fa_id[n] != 1)
                        {
                            add = FanActData.GetAddEvaLimitOver(
                                FanActData.fa_id[n], eva, add, effLimit);
                        }
                        SetMeterParam(n, FA2_ANIME_TIME[6] - FA2_ANIME_TIME[5],
                                      eva, 10000, add);

                        SetMeterParamDispAdd(n, itemId, FanActData.GetFanDispParam(eva, itemId));
                    }
                }
                
                
                // Takes the first 11 members, which again requires at least 11, and reorders them
                // randomly. Each position is swapped with a random index anywhere in the list.
                ary1 = new Vector();
                for (int n = 0; n < 11; n++)
                {
                    ary1.AddElement(udat_.memberPDataist_.ElementAt(n));
                }

                for (int n = 0; n < ary1.Size(); n++)
                {
                    PlayerData member = (PlayerData) ary1.ElementAt(n);
                    int swapIndex = GameUtil.Random(ary1.Size());
                    if (swapIndex == n)
                    {
                        continue;
                    }
                    ary1.SetElementAt(ary1.ElementAt(swapIndex), n);
                    ary1.SetElementAt(member, swapIndex);
                }
            }
            else if (type_ == TYPE_FAN_SPONSOR)
            {
                // Sponsors with state_ 1 are listed first and those with state_ 2 after them, each
                // group in table order. Sponsors in any other state are left out.
                ary1 = new Vector();
                for (int n = 0; n < apdat_.sponsorData_.Length; n++)
                {
                    SponsorData sponsor = apdat_.sponsorData_[n];
                    if (sponsor.state_ == 0)
                    {
                        continue;
                    }
                    if (sponsor.state_ == 1)
                    {
                        ary1.AddElement(apdat_.sponsorData_[n]);
                    }
                }
                for (int n = 0; n < apdat_.sponsorData_.Length; n++)
                {
                    SponsorData sponsor = apdat_.sponsorData_[n];
                    if (sponsor.state_ == 0)
                    {
                        continue;
                    }
                    if (sponsor.state_ == 2)
                    {
                        ary1.AddElement(apdat_.sponsorData_[n]);
                    }
                }
            }
            else if (type_ == TYPE_FAN_SPONSOR2)
            {
                SponsorData sponsor = sponsorData_;
                textLay_ = new TextLayout(false, true);
                textLay_.SetSize(124f, 47f);
                textLay_.SetColor(SC_WINDOW_BLACK);
                textLay_.SetLineSpace(5);
                textLay_.SetText(sponsor.explain_);
                textLay_.Flush();
            }
            else if (type_ == TYPE_FAN_SPONSOR_EF2)
            {
                SponsorData sponsor = sponsorData_;
                // The chosen sponsor's feelPt_ and difficult_ go to SetNegotiateResult before the
                // music starts.
                udat_.SetNegotiateResult(sponsor.feelPt_, sponsor.difficult_);
                apdat_.PlayBgm(4);
            }
            else if (type_ == TYPE_TENANT_STRENGTH || type_ == TYPE_TENANT_VAC)
            {
                ary1 = new Vector();
                for (int n = 0; n < apdat_.tenantData_.Length; n++)
                {
                    TenantData tenant1 = apdat_.tenantData_[n];
                    // The vacancy view excludes the stadium and both training-area tenant ids.
                    // Both views skip tenants whose state_ is 0.
                    if (type_ == TYPE_TENANT_VAC)
                    {
                        if (tenant1.id_ == TenantData.TENANT_ID_STADIUM) continue;
                        if (tenant1.id_ == TenantData.TENANT_ID_TRAININGAREA) continue;
                        if (tenant1.id_ == TenantData.TENANT_ID_TRAININGAREA_SPRED) continue;
                    }
                    if (tenant1.state_ == 0)
                    {
                        continue;
                    }
                    ary1.AddElement(tenant1);
                }
                // With no tenants left, a dialog is pushed and the form popped, so ElementAt(0)
                // below only runs on a non-empty list.
                if (ary1.Size() == 0)
                {
                    Push(MakeDialog("施設がありません。"));
                    return Pop();
                }
                TenantData tenant0 = (TenantData)ary1.ElementAt(0);
                // An explanation layout is built only when the first listed tenant is a
                // training-area or stadium tenant.
                if (tenant0.IsTAreaOrStadiumTenant())
                {
                    textLay_ = new TextLayout(false, true);
                    textLay_.SetSize(192f, 33f);
                    textLay_.SetColor(SC_WINDOW_BLACK);
                    textLay_.SetLineSpace(5);
                    textLay_.SetText(tenant0.explain_);
                    textLay_.Flush();
                }
            }
            else if (type_ == TYPE_TENANT_VAC2)
            {
            }
            else if (type_ == TYPE_TENANT_STRENGTH2)
            {
            }
            else if (type_ == TYPE_TENANT_LVUP)
            {
                // Meters 0 and 1 animate the use price and keep cost, and meters 2 onward animate
                // the research parameters. Each gets the matching entry of GetLvUpAddParam. The
                // cap of int.MaxValue means no practical limit, and the research meters use the
                // second timing table.
                TenantData tenant3 = apdat_.tenantData_[tenantDataId_];
                int[] addParams = tenant3.GetLvUpAddParam();
                SetMeterParam(0, TLUP_ANIME_TIME[5] - TLUP_ANIME_TIME[4],
                              tenant3.paramUsePrice_, int.MaxValue, addParams[0]);
                SetMeterParam(1, TLUP_ANIME_TIME[5] - TLUP_ANIME_TIME[4],
                              tenant3.paramKeepCost_, int.MaxValue, addParams[1]);

                for (int n = 0; n < tenant3.paramResearch_.Length; n++)
                {
                    SetMeterParam(2 + n,
                                  TLUP_ANIME_TIME2[3] - TLUP_ANIME_TIME2[2],
                                  tenant3.paramResearch_[n], int.MaxValue, addParams[2 + n]);
                }
            } else
            {
                // Any type not handled above is initialised by Init2, and its result becomes this
                // method's result.
                return Init2();
            }
            return true;
        }
    }
}
