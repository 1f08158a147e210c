/*
 * Runs one update of input for a SubForm, branching on type_ to the behavior of many screens:
 * scrolling lists, two-choice confirms, timed effect animations and fades. Each screen reads keys
 * from canvas_ and soft-label presses from apdat_, and moves select_, page_ or scrollValue_. On
 * confirm it charges money or research points through apdat_ and udat_, runs numbered events, and
 * pushes a child SubForm or pops itself. Children get their data through fields set right after
 * construction, such as sponsorData_, tradeData_, tenantId_ and value1_. Some parents keep the
 * child in subForm_ or dialog_ and read its result_ on a later update.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.common.cfg;
using java.lang;
using main;
using data;
using game;

namespace form {
    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Runs once per update for the current form. Most branches return the value of Push or
        /// Pop, or true. Any type_ that no branch matches falls through to the final return true.
        /// </summary>
        private bool Update2() {
            if (type_ == TYPE_FAN_SPONSOR) {
                // ary1 holds the sponsor list. Its size bounds select_ both for the wrap and for
                // the ElementAt below.
                int count = ary1.Size();
                // Up and down wrap around the list. The + count keeps the left operand of %
                // non-negative when select_ is 0. An empty list would make count zero and throw on
                // the modulo.
                if (canvas_.CheckKeyRepeat(131072)) {
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyRepeat(524288)) {
                    select_ = (select_ + 1) % count;
                }
                // Keeps the selected row inside a six-row window that starts at scrollValue_.
                // Example: with scrollValue_ 0 and select_ moving to 7, 0 + 6 <= 7, so
                // scrollValue_ becomes 2 and rows 2 to 7 show. Moving back to 1 then sets
                // scrollValue_ to 1.
                int rows = 6;
                if (scrollValue_ > select_) {
                    scrollValue_ = select_;
                }
                if (scrollValue_ + rows <= select_) {
                    scrollValue_ = select_ - rows + 1;
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    // RemoveNew runs as soon as any sponsor is chosen and before the state check,
                    // so it happens whether the detail event or the next screen follows.
                    SponsorData.RemoveNew();
                    SponsorData sponsorData = (SponsorData)ary1.ElementAt(select_);
                    // A sponsor in state 2 only runs event 144, and the list stays open; the event
                    // gets the name, the income formatted by YEN and the satisfaction points,
                    // joined by tabs. Any other state opens the negotiation confirm screen with
                    // this sponsor attached.
                    if (sponsorData.state_ == 2) {
                        apdat_.ExecEvent(144, sponsorData.name_ + "\t" + YEN("万", sponsorData.GetIncome()) + "\t" + sponsorData.satisfactPoint_, null);
                    } else {
                        SubForm subForm = new SubForm(TYPE_FAN_SPONSOR2);
                        subForm.sponsorData_ = sponsorData;
                        return Push(subForm);
                    }
                } else if (apdat_.IsPushSoftLabel(2)) {
                    SponsorData.RemoveNew();
                    return Pop();
                }
            } else if (type_ == TYPE_FAN_SPONSOR2) {
                // There are only two choices, 0 and 1, and both keys wrap, so either key toggles
                // between them.
                if (canvas_.CheckKeyRepeat(65536)) {
                    select_ = (select_ - 1 + 2) % 2;
                }
                if (canvas_.CheckKeyRepeat(262144)) {
                    select_ = (select_ + 1) % 2;
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    SponsorData sponsorData = sponsorData_;
                    // Choice 0 checks the sponsor's research-point cost with ChResearchPoin before
                    // SubResearchPoint takes it, then pushes the negotiation effect screen.
                    // Without enough points, event 13 runs instead. Pop is called in both cases
                    // without using its value, so the method still ends at the final return true.
                    if (select_ == 0) {
                        if (udat_.ChResearchPoin(sponsorData.costType_, sponsorData.cost_)) {
                            udat_.SubResearchPoint(sponsorData.costType_, sponsorData.cost_);
                            SubForm subForm = new SubForm(TYPE_FAN_SPONSOR_EF2);
                            subForm.sponsorData_ = sponsorData_;
                            Push(subForm);
                        } else {
                            apdat_.ExecEvent(13, null, null);
                        }
                        Pop();
                    } else {
                        return Pop();
                    }
                } else if (apdat_.IsPushSoftLabel(2)) {
                    return Pop();
                }
            } else if (type_ == TYPE_FAN_SPONSOR_EF2) {
                // Plays sound 26 one frame after each stage frame whose NEGOTIATE_RESULT_TH entry
                // is 1. A stage frame lies WAIT_TIME[i] percent of the way from SP_ANIME_TIME[0]
                // to SP_ANIME_TIME[1], five frames early. Example: with those times at 10 and 110
                // and WAIT_TIME[i] at 50, it is 100 * 50 / 100 + 10 - 5 = 55, so the sound plays
                // when frame_ is 56.
                for (int i = 0; i < UserData.NEGOTIATE_RESULT_TH.Length; i++) {
                    int th = UserData.NEGOTIATE_RESULT_TH[i];
                    int stageFrame = (SP_ANIME_TIME[1] - SP_ANIME_TIME[0]) * UserData.WAIT_TIME[i] / 100 + SP_ANIME_TIME[0] - 5;
                    if (th == 1 && frame_ - stageFrame == 1) {
                        apdat_.PlaySe(26);
                    }
                }
                // When Config.DEBUG_CMD or Config.PTW is set, holding key 16 or 32 adds one more
                // step to frame_ per update.
                if (Config.DEBUG_CMD || Config.PTW) {
                    if (canvas_.CheckKeyState(16) || canvas_.CheckKeyState(32)) {
                        frame_++;
                    }
                }
                // With Config.DEBUG_CMD, holding key 64 counts as a confirm press on every update.
                if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
                    // GetFeelPtEf gets the frames elapsed since SP_ANIME_TIME[0] and the span up
                    // to SP_ANIME_TIME[1]. Only when it gives 100 or more does a press skip ahead.
                    // The skip moves frame_ to the first stage frame still ahead, computed with
                    // the formula above, and stops there.
                    int feelPtEf = UserData.GetFeelPtEf(frame_ - SP_ANIME_TIME[0], SP_ANIME_TIME[1] - SP_ANIME_TIME[0]);
                    if (feelPtEf >= 100) {
                        for (int j = 0; j < UserData.NEGOTIATE_RESULT_TH.Length; j++) {
                            int th = UserData.NEGOTIATE_RESULT_TH[j];
                            int stageFrame = (SP_ANIME_TIME[1] - SP_ANIME_TIME[0]) * UserData.WAIT_TIME[j] / 100 + SP_ANIME_TIME[0] - 5;
                            if (frame_ < stageFrame) {
                                frame_ = stageFrame;
                                break;
                            }
                            // This test is reached only when the loop did not break, that is when
                            // frame_ is already at or past every stage frame. It then lifts frame_
                            // to SP_ANIME_TIME[3] if it is still below that.
                            if (j == UserData.NEGOTIATE_RESULT_TH.Length - 1 && frame_ < SP_ANIME_TIME[3]) {
                                frame_ = SP_ANIME_TIME[3];
                            }
                        }
                    }
                    // The outcome is applied only once frame_ has reached SP_ANIME_TIME[4].
                    // Earlier presses only skip, and the result comes from a press on a later
                    // update.
                    if (frame_ >= SP_ANIME_TIME[4]) {
                        SponsorData sponsorData = sponsorData_;
                        // feelPt_ is taken from entry 3 of NEGOTIATE_RESULT_DISPVALUE. At 100 or
                        // more, the sponsor's script runs with the team name and income_[0], and
                        // the state becomes 2; the list above then runs event 144 for this sponsor
                        // instead of reopening negotiation.
                        sponsorData.feelPt_ = UserData.NEGOTIATE_RESULT_DISPVALUE[3];
                        if (sponsorData.feelPt_ >= 100) {
                            TeamData teamData = apdat_.tData_[0];
                            // The Japanese text appends the unit literal directly to income_[0].
                            // Other languages format the amount with YEN.
                            if (Jp()) {
                                apdat_.ExecuteScript(sponsorData.execsScript_, true, LT(teamData.name_) + "\t" + sponsorData.income_[0] + "万円", null, 0, 0, -1);
                            } else {
                                apdat_.ExecuteScript(sponsorData.execsScript_, true, LT(teamData.name_) + "\t" + YEN("万円", sponsorData.income_[0]), null, 0, 0, -1);
                            }
                            sponsorData.ChangeState(2);
                            apdat_.AddPopupMessage(27, sponsorData.name_);
                        } else {
                            // Below 100, event 92 runs and the form it returns gets the sponsor id
                            // as humanCharaIndex_.
                            SubForm subForm = apdat_.ExecEvent(92, null, null);
                            subForm.humanCharaIndex_ = sponsorData.id_;
                        }
                        // Both outcomes close this screen and call PlayBgm(0) after the Pop.
                        Pop();
                        apdat_.PlayBgm(0);
                    }
                }
            } else if (type_ == TYPE_FAN_TRAINING_TOP) {
                // select_ 0 to 2 are the three player slots, 3 and 4 are two entries below them,
                // and page_ remembers the last slot. Key 131072 moves a slot to 4, 3 to the
                // remembered slot, and 4 to 3. Key 524288 moves a slot to 3, 3 to 4, and 4 to the
                // slot. Example: from slot 1, 524288 gives 3, then 4, then slot 1 again.
                if (canvas_.CheckKeyRepeat(131072)) {
                    if (select_ <= 2) {
                        select_ = 4;
                    } else if (select_ == 3) {
                        select_ = page_;
                    } else if (select_ == 4) {
                        select_ = 3;
                    }
                } else if (canvas_.CheckKeyRepeat(524288)) {
                    if (select_ <= 2) {
                        select_ = 3;
                    } else if (select_ == 3) {
                        select_ = 4;
                    } else if (select_ == 4) {
                        select_ = page_;
                    }
                } else if (canvas_.CheckKeyRepeat(65536)) {
                    if (select_ == 0) {
                        select_ = 2;
                    } else if (select_ == 1 || select_ == 2) {
                        select_ = select_ - 1;
                    }
                } else if (canvas_.CheckKeyRepeat(262144)) {
                    if (select_ == 2) {
                        select_ = 0;
                    } else if (select_ == 0 || select_ == 1) {
                        select_ = select_ + 1;
                    }
                }
                // Whenever the cursor rests on a slot, page_ follows it. This is the value read
                // when the cursor returns from 3 or 4.
                if (select_ < 3) {
                    page_ = select_;
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    // Choosing a slot opens the player picker with the slot index in value1_. The
                    // picker uses it as the index into TRA_PLAYER.
                    if (select_ <= 2) {
                        SubForm subForm = new SubForm(TYPE_FAN_TRAINING_P);
                        subForm.value1_ = select_;
                        return Push(subForm);
                    }
                    if (select_ == 3) {
                        // select_ is moved to 4 before the training list opens, so the cursor sits
                        // on 4 when this screen comes back. Event 159 runs only while
                        // CheckAlreadyEvent(159) is false.
                        select_ = 4;
                        if (!apdat_.CheckAlreadyEvent(159)) {
                            apdat_.ExecEvent(159, null, null);
                        }
                        SubForm subForm = new SubForm(TYPE_FAN_TRAINING_T);
                        return Push(subForm);
                    }
                    // Choosing 4 needs at least one slot holding a player id other than -1; with
                    // none, event 10 runs. Otherwise the cost of the training in TRA_SELECT_TRA is
                    // checked and taken before the effect screen opens. If research points fall
                    // short, event 12 runs and the screen stays.
                    bool anyPlayer = false;
                    for (int i = 0; i < TrainingData.TRA_PLAYER.Length; i++) {
                        if (TrainingData.TRA_PLAYER[i] != -1) {
                            anyPlayer = true;
                            break;
                        }
                    }
                    if (anyPlayer) {
                        TrainingData trainingData = apdat_.trainingData_[TrainingData.TRA_SELECT_TRA];
                        if (udat_.ChResearchPoin(trainingData.costType_, trainingData.cost_)) {
                            udat_.SubResearchPoint(trainingData.costType_, trainingData.cost_);
                            SubForm subForm = new SubForm(TYPE_FAN_TRAINING_EF3);
                            return Push(subForm);
                        }
                        apdat_.ExecEvent(12, null, null);
                    } else {
                        apdat_.ExecEvent(10, null, null);
                    }
                    return true;
                } else {
                    if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    // Soft label 7 empties the slot under the cursor by writing -1. It is ignored
                    // while the cursor is on 3 or 4.
                    if (apdat_.IsPushSoftLabel(7) && select_ <= 2) {
                        TrainingData.TRA_PLAYER[select_] = -1;
                    }
                    return true;
                }
            } else if (type_ == TYPE_FAN_TRAINING_T) {
                // The list shows five items per page, and pageItems is the number on page_; the +1
                // after the modulo turns a full page into 5, not 0. Example, if ClampMax caps its
                // first argument at the second: with 12 items, pages 0 and 1 give (5 - 1) % 5 + 1
                // = 5, and page 2 gives ClampMax(15, 12) = 12, so (12 - 1) % 5 + 1 = 2.
                int pageItems = (main.AppData.ClampMax((page_ + 1) * 5, ary1.Size()) - 1) % 5 + 1;
                if (canvas_.CheckKeyRepeat(131072)) {
                    select_ = (select_ - 1 + pageItems) % pageItems;
                }
                if (canvas_.CheckKeyRepeat(524288)) {
                    select_ = (select_ + 1) % pageItems;
                }
                // maxPage is the last page index. Example: 12 items give (12 - 1) / 5 = 2.
                int maxPage = (ary1.Size() - 1) / 5;
                if (canvas_.CheckKeyRepeat(65536)) {
                    page_ = main.AppData.ClampMin(page_ - 1, 0);
                }
                if (canvas_.CheckKeyRepeat(262144)) {
                    page_ = main.AppData.ClampMax(page_ + 1, maxPage);
                }
                // A cursor past the end of the list is pulled back to the last item. Example: with
                // 12 items, page 2 and select_ 4, 4 + 10 >= 12, so select_ becomes 11 % 5 = 1,
                // which is item 11.
                if (select_ + page_ * 5 >= ary1.Size()) {
                    select_ = (ary1.Size() - 1) % 5;
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    TrainingData.RemoveNew();
                    // The chosen item is ary1 entry select_ + page_ * 5. Here affordability is
                    // only checked; the top screen takes the cost when training starts. On success
                    // the id goes into TRA_SELECT_TRA, which that screen uses to index
                    // apdat_.trainingData_.
                    TrainingData trainingData = (TrainingData)ary1.ElementAt(select_ + page_ * 5);
                    if (udat_.ChResearchPoin(trainingData.costType_, trainingData.cost_)) {
                        TrainingData.TRA_SELECT_TRA = trainingData.id_;
                        return Pop();
                    }
                    apdat_.ExecEvent(12, null, null);
                    return true;
                } else {
                    if (apdat_.IsPushSoftLabel(2)) {
                        TrainingData.RemoveNew();
                        return Pop();
                    }
                    return true;
                }
            } else if (type_ == TYPE_FAN_TRAINING_P) {
                int count = ary1.Size();
                if (canvas_.CheckKeyRepeat(131072)) {
                    select_ = (select_ - 1 + count) % count;
                }
                if (canvas_.CheckKeyRepeat(524288)) {
                    select_ = (select_ + 1) % count;
                }
                // The player picker uses an eight-row window with the same scroll rule as the
                // sponsor list.
                int rows = 8;
                if (scrollValue_ > select_) {
                    scrollValue_ = select_;
                }
                if (scrollValue_ + rows <= select_) {
                    scrollValue_ = select_ - rows + 1;
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    PlayerData playerData = (PlayerData)ary1.ElementAt(select_);
                    // Picking writes the player id into the TRA_PLAYER slot given by value1_ and
                    // closes the picker.
                    TrainingData.TRA_PLAYER[value1_] = playerData.id_;
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(2)) {
                    return Pop();
                }
            } else {
                if (type_ == TYPE_FAN_TRAINING_EF2) {
                    return true;
                }
                if (type_ == TYPE_FAN_TRAINING_EF3) {
                    // training_cnt counts the effect's updates. Between TRA_ANIME_TIME2[0] and
                    // [1], time runs in 25-frame cycles, and sound 26 plays at offset TRA_AT[0] of
                    // each cycle. Sound 22 plays once, one frame after TRA_ANIME_TIME2[3].
                    training_cnt++;
                    if (training_cnt >= TRA_ANIME_TIME2[0] && training_cnt < TRA_ANIME_TIME2[1]) {
                        int elapsed = training_cnt - TRA_ANIME_TIME2[0];
                        int offset = elapsed % 25;
                        if (offset == TRA_AT[0]) {
                            apdat_.PlaySe(26);
                        }
                    }
                    if (training_cnt == TRA_ANIME_TIME2[3] + 1) {
                        apdat_.PlaySe(22);
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        // A press inside the cycle window jumps to offset TRA_AT[1] of this cycle
                        // if that point is still ahead, or else of the next cycle, capped at
                        // TRA_ANIME_TIME2[1]. Example with TRA_ANIME_TIME2[0] at 100 and TRA_AT[1]
                        // at 10: training_cnt 137 gives elapsed 37, cycle 1 and offset 12. That is
                        // past 10, so training_cnt becomes 2 * 25 + 10 + 100 = 160.
                        if (training_cnt >= TRA_ANIME_TIME2[0] && training_cnt < TRA_ANIME_TIME2[1]) {
                            int elapsed = training_cnt - TRA_ANIME_TIME2[0];
                            int cycle = elapsed / 25;
                            int offset = elapsed % 25;
                            if (offset < TRA_AT[1]) {
                                training_cnt = cycle * 25 + TRA_AT[1] + TRA_ANIME_TIME2[0];
                            } else {
                                training_cnt = (cycle + 1) * 25 + TRA_AT[1] + TRA_ANIME_TIME2[0];
                            }
                            if (training_cnt >= TRA_ANIME_TIME2[1]) {
                                training_cnt = TRA_ANIME_TIME2[1];
                            }
                        }
                        // Gains apply only on a press at or after the last entry of
                        // TRA_ANIME_TIME2. Each filled slot k adds TRA_ADD[k] to its player's
                        // physical params, and slots holding -1 are skipped.
                        if (training_cnt >= TRA_ANIME_TIME2[TRA_ANIME_TIME2.Length - 1]) {
                            for (int k = 0; k < TrainingData.TRA_PLAYER.Length; k++) {
                                if (TrainingData.TRA_PLAYER[k] == -1) {
                                    continue;
                                }
                                PlayerData playerData = apdat_.pData_[TrainingData.TRA_PLAYER[k]];
                                playerData.AddPhysicalParam(TrainingData.TRA_ADD[k]);
                                // Event 189 is tried only while CheckAlreadyEvent(189) is false.
                                // For a player it names the first physical param at 1000 or more,
                                // with the player name and the param label joined by a tab, and
                                // the break stops at that param.
                                if (!apdat_.CheckAlreadyEvent(189)) {
                                    for (int l = 0; l < playerData.paramPhysical_.Length; l++) {
                                        if (playerData.paramPhysical_[l] >= 1000) {
                                            apdat_.ExecEvent(189, playerData.name_ + "\t" + LT(PlayerData.PARAM_NAME[l]), null);
                                            break;
                                        }
                                    }
                                }
                            }
                            return Pop();
                        }
                    }
                    return true;
                } else if (type_ == TYPE_SUPERVISOR_DATA) {
                    // The policy count comes from TRAINING_POLICY_STR, and keys 65536 and 262144
                    // wrap through it.
                    int count = SupervisorData.TRAINING_POLICY_STR.Length;
                    int prevSelect = select_;
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + count) % count;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % count;
                    }
                    // The second soft label is redrawn only when the cursor moves. It shows label
                    // 13 while the cursor is on a policy other than udat_.selectTrainingPolicy_,
                    // and label 2 when the cursor is back on that policy. Pressing label 13 also
                    // confirms below.
                    if (prevSelect != select_) {
                        if (select_ != udat_.selectTrainingPolicy_) {
                            SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[13], null, null);
                        } else {
                            SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
                        }
                    }
                    if (canvas_.CheckKeyPulse(1048576) || apdat_.IsPushSoftLabel(13)) {
                        // Confirming the current policy only closes the screen. A new policy is
                        // stored first, then event 149, 150 or 151 runs for policy 0, 1 or 2 with
                        // the current supervisor as the character. Any other policy runs no event,
                        // which the null check covers. ChangeTraining then runs and popup 37 is
                        // added.
                        if (select_ != udat_.selectTrainingPolicy_) {
                            udat_.selectTrainingPolicy_ = select_;
                            SubForm subForm = null;
                            if (udat_.selectTrainingPolicy_ == 0) {
                                subForm = apdat_.ExecEvent(149, null, null);
                            } else if (udat_.selectTrainingPolicy_ == 1) {
                                subForm = apdat_.ExecEvent(150, null, null);
                            } else if (udat_.selectTrainingPolicy_ == 2) {
                                subForm = apdat_.ExecEvent(151, null, null);
                            }
                            if (subForm != null) {
                                subForm.humanCharaIndex_ = udat_.selectSupervisorId_;
                            }
                            udat_.ChangeTraining();
                            apdat_.AddPopupMessage(37, null);
                            Log.Info("■SubForm.java update2() UserData.POPUPMEM_ID_CHANGE_POLICY = " + 37, null);
                        }
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_SUPERVISOR_CHANGE) {
                    int prevSelect = select_;
                    int count = ary1.Size();
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + count) % count;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % count;
                    }
                    // Each cursor move passes the highlighted supervisor's paramPhysical_ to
                    // udat_.SetPlayerParam.
                    if (prevSelect != select_) {
                        SupervisorData supervisorData = (SupervisorData)ary1.ElementAt(select_);
                        udat_.SetPlayerParam(supervisorData.paramPhysical_, supervisorData.paramPhysical_);
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        // Choosing a supervisor other than the current one calls
                        // ContractSupervisor with false as its second argument and runs event 113.
                        // Choosing the current one passes true and runs event 114. Both show the
                        // supervisor as character type 3. result_ 1 tells the year-end screen that
                        // a choice was made; soft label 2 leaves with 0.
                        int curId = udat_.selectSupervisorId_;
                        SupervisorData supervisorData = (SupervisorData)ary1.ElementAt(select_);
                        if (curId != supervisorData.id_) {
                            SupervisorData.ContractSupervisor(supervisorData.id_, false, true);
                            SubForm subForm = apdat_.ExecEvent(113, null, null);
                            subForm.humanCharaType_ = 3;
                            subForm.humanCharaIndex_ = supervisorData.id_;
                        } else {
                            SupervisorData.ContractSupervisor(supervisorData.id_, true, true);
                            SubForm subForm = apdat_.ExecEvent(114, null, null);
                            subForm.humanCharaType_ = 3;
                            subForm.humanCharaIndex_ = supervisorData.id_;
                        }
                        result_ = 1;
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        result_ = 0;
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_SUPERVISOR_YEAREND) {
                    // subForm_ holds the change list pushed below and is read on a later update.
                    // result_ 1 closes this screen too. Any other value clears subForm_ and offers
                    // the choice again.
                    if (subForm_ != null) {
                        if (subForm_.result_ == 1) {
                            subForm_ = null;
                            return Pop();
                        }
                        subForm_ = null;
                    }
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % 2;
                    }
                    // Choice 0 runs event 112 and opens the supervisor list. Choice 1 keeps the
                    // supervisor at udat_.selectSupervisorId_: it makes the same
                    // ContractSupervisor call with true and runs event 114, as picking the current
                    // one from the list does, then closes.
                    if (canvas_.CheckKeyPulse(1048576)) {
                        SupervisorData supervisorData = apdat_.svisorData_[udat_.selectSupervisorId_];
                        if (select_ == 0) {
                            apdat_.ExecEvent(112, null, null);
                            subForm_ = new SubForm(TYPE_SUPERVISOR_CHANGE);
                            return Push(subForm_);
                        }
                        SupervisorData.ContractSupervisor(supervisorData.id_, true, true);
                        SubForm subForm = apdat_.ExecEvent(114, null, null);
                        subForm.humanCharaType_ = 3;
                        subForm.humanCharaIndex_ = supervisorData.id_;
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TRADELIST) {
                    // subForm_ holds the check screen pushed below. When its result_ is 0, which
                    // the effect screen sets on success, this list closes as well. Otherwise the
                    // list stays open.
                    if (subForm_ != null) {
                        if (subForm_.result_ == 0) {
                            subForm_ = null;
                            return Pop();
                        }
                        subForm_ = null;
                    }
                    int prevSelect = select_;
                    int count = ary1.Size();
                    if (canvas_.CheckKeyRepeat(131072)) {
                        select_ = (select_ - 1 + count) % count;
                    }
                    if (canvas_.CheckKeyRepeat(524288)) {
                        select_ = (select_ + 1) % count;
                    }
                    // Uses a five-row window with the same scroll rule as the sponsor list.
                    int rows = 5;
                    if (scrollValue_ > select_) {
                        scrollValue_ = select_;
                    }
                    if (scrollValue_ + rows <= select_) {
                        scrollValue_ = select_ - rows + 1;
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        // Confirm and soft label 8 both run event 73 plus the traded player's
                        // category_, so the event number depends on the category. Confirm also
                        // opens the check screen with the trade attached. Soft label 8 only shows
                        // the event and stays.
                        TradeData.RemoveNew();
                        TradeData tradeData = (TradeData)ary1.ElementAt(select_);
                        PlayerData playerData = apdat_.pData_[tradeData.playerDataId_];
                        apdat_.ExecEvent(73 + playerData.category_, null, null);
                        subForm_ = new SubForm(TYPE_TRADELIST_CHECK);
                        subForm_.tradeData_ = tradeData;
                        return Push(subForm_);
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        TradeData.RemoveNew();
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(8)) {
                        TradeData.RemoveNew();
                        TradeData tradeData = (TradeData)ary1.ElementAt(select_);
                        PlayerData playerData = apdat_.pData_[tradeData.playerDataId_];
                        apdat_.ExecEvent(73 + playerData.category_, null, null);
                    }
                    return true;
                } else if (type_ == TYPE_TRADELIST_CHECK) {
                    // The effect screen's result_ is copied so that the list above can read it: 0
                    // on success, 1 on a failed negotiation. Then this screen closes.
                    if (subForm_ != null) {
                        result_ = subForm_.result_;
                        subForm_ = null;
                        return Pop();
                    }
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % 2;
                    }
                    // Choice 0 pays the trade cost only after ChPayMoney passes. It then pushes
                    // the effect screen through formMan_ and keeps it in subForm_, so this form
                    // waits until a later update reads it. Without enough money, event 14 runs and
                    // result_ 1 keeps the list open after this screen closes.
                    if (canvas_.CheckKeyPulse(1048576)) {
                        if (select_ == 0) {
                            TradeData tradeData = tradeData_;
                            if (apdat_.ChPayMoney(tradeData.cost_)) {
                                apdat_.SubMoney(tradeData.cost_, 4);
                                subForm_ = new SubForm(TYPE_TRADELIST_EF);
                                subForm_.tradeData_ = tradeData_;
                                formMan_.Push(subForm_);
                            } else {
                                apdat_.ExecEvent(14, null, null);
                                result_ = 1;
                                Pop();
                            }
                        } else {
                            return Pop();
                        }
                    } else if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TRADELIST_EF) {
                    // Uses the same stage sounds, debug stepping and skip rules as the sponsor
                    // negotiation above, on the same SP_ANIME_TIME and NEGOTIATE tables.
                    for (int m = 0; m < UserData.NEGOTIATE_RESULT_TH.Length; m++) {
                        int th = UserData.NEGOTIATE_RESULT_TH[m];
                        int stageFrame = (SP_ANIME_TIME[1] - SP_ANIME_TIME[0]) * UserData.WAIT_TIME[m] / 100 + SP_ANIME_TIME[0] - 5;
                        if (th == 1 && frame_ - stageFrame == 1) {
                            apdat_.PlaySe(26);
                        }
                    }
                    if (Config.DEBUG_CMD || Config.PTW) {
                        if (canvas_.CheckKeyState(16) || canvas_.CheckKeyState(32)) {
                            frame_++;
                        }
                    }
                    if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
                        int feelPtEf = UserData.GetFeelPtEf(frame_ - SP_ANIME_TIME[0], SP_ANIME_TIME[1] - SP_ANIME_TIME[0]);
                        if (feelPtEf >= 100) {
                            for (int n = 0; n < UserData.NEGOTIATE_RESULT_TH.Length; n++) {
                                int th = UserData.NEGOTIATE_RESULT_TH[n];
                                int stageFrame = (SP_ANIME_TIME[1] - SP_ANIME_TIME[0]) * UserData.WAIT_TIME[n] / 100 + SP_ANIME_TIME[0] - 5;
                                if (frame_ < stageFrame) {
                                    frame_ = stageFrame;
                                    break;
                                }
                                if (n == UserData.NEGOTIATE_RESULT_TH.Length - 1 && frame_ < SP_ANIME_TIME[3]) {
                                    frame_ = SP_ANIME_TIME[3];
                                }
                            }
                        }
                        if (frame_ >= SP_ANIME_TIME[4]) {
                            TradeData tradeData = tradeData_;
                            PlayerData playerData = apdat_.pData_[tradeData.playerDataId_];
                            // feelPt_ again comes from entry 3 of NEGOTIATE_RESULT_DISPVALUE. At
                            // 100 or more, event 145 runs, the success screen is pushed with the
                            // trade, and result_ is set to 0. Below 100, event 122 runs and
                            // result_ is set to 1. The check screen copies this value.
                            tradeData.feelPt_ = UserData.NEGOTIATE_RESULT_DISPVALUE[3];
                            if (tradeData.feelPt_ >= 100) {
                                apdat_.ExecEvent(145, null, null);
                                SubForm subForm = new SubForm(TYPE_TRADELIST_SUCCESS);
                                subForm.tradeData_ = tradeData_;
                                Push(subForm);
                                result_ = 0;
                            } else {
                                apdat_.ExecEvent(122, null, null);
                                result_ = 1;
                            }
                            Pop();
                            apdat_.PlayBgm(0);
                        }
                    }
                    return true;
                } else if (type_ == TYPE_TRADELIST_SUCCESS) {
                    formMan_.DrawAllForms();
                    // Jingle 17 plays when frame_ is 1. Presses are accepted only from frame 50
                    // on.
                    if (frame_ == 1) {
                        apdat_.PlayJingle(17);
                    }
                    if (frame_ >= 50 && canvas_.CheckKeyPulse(1048576)) {
                        TradeData tradeData = tradeData_;
                        PlayerData playerData = apdat_.pData_[tradeData.playerDataId_];
                        // Completing the trade adds fan params converted from getNameValue_ by
                        // GetDispParamToEva, with 2 passed to both calls. It employs the player
                        // and runs the trade script with the player id. Events 146 and 147 follow,
                        // then event 173 while CheckAlreadyEvent(173) is false.
                        int dispParamToEva = FanActData.GetDispParamToEva(tradeData.getNameValue_, 2);
                        FanActData.AddFanParam(dispParamToEva, 2);
                        PlayerData.Employ(playerData.id_);
                        apdat_.ExecuteScript(tradeData.execsScript_, true, null, null, 0, 1, playerData.id_);
                        apdat_.ExecEvent(146, null, null);
                        apdat_.ExecEvent(147, null, null);
                        if (!apdat_.CheckAlreadyEvent(173)) {
                            apdat_.ExecEvent(173, null, null);
                        }
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_EDITFORMATION_PRINT) {
                    if (canvas_.CheckKeyPulse(1048576)) {
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_GAME_QUESTMATCH_LIST) {
                    int count = ary1.Size();
                    if (canvas_.CheckKeyRepeat(131072)) {
                        select_ = (select_ - 1 + count) % count;
                    }
                    if (canvas_.CheckKeyRepeat(524288)) {
                        select_ = (select_ + 1) % count;
                    }
                    // Uses a six-row window as in the sponsor list. The picked match goes to the
                    // detail screen in qmData_. RemoveNew runs on both a pick and a cancel.
                    int rows = 6;
                    if (scrollValue_ > select_) {
                        scrollValue_ = select_;
                    }
                    if (scrollValue_ + rows <= select_) {
                        scrollValue_ = select_ - rows + 1;
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        SubForm subForm = new SubForm(TYPE_GAME_QUESTMATCH_LIST2);
                        subForm.qmData_ = (QuestMatchData)ary1.ElementAt(select_);
                        QuestMatchData.RemoveNew();
                        return Push(subForm);
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        QuestMatchData.RemoveNew();
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_GAME_QUESTMATCH_LIST2) {
                    // scrollValue_ stays between 0 and 1. page_ toggles between 0 and 1 and is the
                    // yes/no choice read on confirm.
                    if (canvas_.CheckKeyRepeat(131072)) {
                        scrollValue_ = main.AppData.ClampMin(scrollValue_ - 1, 0);
                    }
                    if (canvas_.CheckKeyRepeat(524288)) {
                        scrollValue_ = main.AppData.ClampMax(scrollValue_ + 1, 1);
                    }
                    if (canvas_.CheckKeyRepeat(65536)) {
                        page_ = (page_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        page_ = (page_ + 1) % 2;
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        if (page_ == 0) {
                            QuestMatchData questMatchData = qmData_;
                            // Joining goes ahead when ChPayMoney allows joinCost_ or the cost is
                            // 0, and SubMoney is then called even with 0. After RegistQuestMatch,
                            // control moves to the game form and event 132 gets the match name and
                            // schedule joined by a tab.
                            if (apdat_.ChPayMoney(questMatchData.joinCost_) || questMatchData.joinCost_ == 0) {
                                apdat_.SubMoney(questMatchData.joinCost_, 4);
                                QuestMatchData.RegistQuestMatch(qmData_.id_);
                                formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                                apdat_.ExecEvent(132, questMatchData.name_ + "\t" + questMatchData.schedule_, null);
                            } else {
                                apdat_.ExecEvent(14, null, null);
                            }
                        } else {
                            return Pop();
                        }
                    } else if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TENANT_STRENGTH || type_ == TYPE_TENANT_VAC) {
                    // Shared by the strengthen and vacancy tenant lists. When the cursor moves
                    // onto a tenant for which IsTAreaOrStadiumTenant holds, textLay_ is rebuilt
                    // with its explain_ text in a 192 by 33 box. Moving onto other tenants leaves
                    // the previous layout in place.
                    int prevSelect = select_;
                    int count = ary1.Size();
                    if (canvas_.CheckKeyRepeat(131072)) {
                        select_ = (select_ - 1 + count) % count;
                    }
                    if (canvas_.CheckKeyRepeat(524288)) {
                        select_ = (select_ + 1) % count;
                    }
                    int rows = 6;
                    if (scrollValue_ > select_) {
                        scrollValue_ = select_;
                    }
                    if (scrollValue_ + rows <= select_) {
                        scrollValue_ = select_ - rows + 1;
                    }
                    if (prevSelect != select_) {
                        TenantData tenantData = (TenantData)ary1.ElementAt(select_);
                        if (tenantData.IsTAreaOrStadiumTenant()) {
                            textLay_ = new TextLayout(false, true);
                            textLay_.SetSize(192f, 33f);
                            textLay_.SetColor(SC_WINDOW_BLACK);
                            textLay_.SetLineSpace(5);
                            textLay_.SetText(tenantData.explain_);
                            textLay_.Flush();
                        }
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        TenantData.RemoveNew();
                        TenantData tenantData = (TenantData)ary1.ElementAt(select_);
                        // In strengthen mode, a tenant in state 2 only runs event 126 with its
                        // name. Others open the strengthen confirm with the slot id tenantId_ and
                        // the tenant data id. In vacancy mode, the build cost is checked here with
                        // ChPayMoney and again in the confirm screen before paying, and a
                        // shortfall runs event 14.
                        if (type_ == TYPE_TENANT_STRENGTH) {
                            if (tenantData.state_ == 2) {
                                apdat_.ExecEvent(126, tenantData.name_, null);
                                return true;
                            }
                            SubForm subForm = new SubForm(TYPE_TENANT_STRENGTH2);
                            subForm.tenantId_ = tenantId_;
                            subForm.tenantDataId_ = tenantData.id_;
                            return Push(subForm);
                        } else if (type_ == TYPE_TENANT_VAC) {
                            if (apdat_.ChPayMoney(tenantData.buildCost_)) {
                                SubForm subForm = new SubForm(TYPE_TENANT_VAC2);
                                subForm.tenantId_ = tenantId_;
                                subForm.tenantDataId_ = tenantData.id_;
                                return Push(subForm);
                            }
                            apdat_.ExecEvent(14, null, null);
                        }
                        return true;
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        TenantData.RemoveNew();
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TENANT_VAC2) {
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % 2;
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        // Yes pays buildCost_ and builds the tenant into
                        // udat_.tenants_[tenantId_]. It then refreshes the map chips with
                        // UpdateTenantMapcip, returns to the game form and adds popup 31. If money
                        // fell short since the list check, event 14 runs and the screen closes.
                        if (select_ == 0) {
                            Tenant tenant = udat_.tenants_[tenantId_];
                            TenantData tenantData = apdat_.tenantData_[tenantDataId_];
                            if (apdat_.ChPayMoney(tenantData.buildCost_)) {
                                apdat_.SubMoney(tenantData.buildCost_, 1);
                                tenant.BuildTenant(tenantData.id_);
                                apdat_.mapMain_.UpdateTenantMapcip();
                                formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                                apdat_.AddPopupMessage(31, tenantData.name_);
                            } else {
                                apdat_.ExecEvent(14, null, null);
                                return Pop();
                            }
                        } else {
                            return Pop();
                        }
                    } else if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TENANT_STRENGTH2) {
                    TenantData tenantData = apdat_.tenantData_[tenantDataId_];
                    // At level 5 or above the keys no longer move select_, so confirm acts on
                    // whatever choice is current.
                    if (tenantData.lv_ < 5) {
                        if (canvas_.CheckKeyRepeat(65536)) {
                            select_ = (select_ - 1 + 2) % 2;
                        }
                        if (canvas_.CheckKeyRepeat(262144)) {
                            select_ = (select_ + 1) % 2;
                        }
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        // Choice 0 closes at once when IsStreangth is false. Otherwise the
                        // strengthen cost is paid first. Ordinary tenants get StrengthTenant and
                        // popup 32. Area or stadium tenants go through ProcStrenSpecialTenant
                        // after the switch to the game form, with popup 34 for TENANT_ID_STADIUM
                        // and 33 for the others.
                        if (select_ == 0) {
                            if (!tenantData.IsStreangth()) {
                                return Pop();
                            }
                            if (apdat_.ChPayMoney(tenantData.paramStrengthCost_)) {
                                apdat_.SubMoney(tenantData.paramStrengthCost_, 1);
                                if (!tenantData.IsTAreaOrStadiumTenant()) {
                                    tenantData.StrengthTenant();
                                    formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                                    apdat_.AddPopupMessage(32, tenantData.name_);
                                } else if (tenantData.IsStreangth()) {
                                    formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                                    TenantData.ProcStrenSpecialTenant(tenantData);
                                    if (tenantData.id_ == TenantData.TENANT_ID_STADIUM) {
                                        apdat_.AddPopupMessage(34, tenantData.name_);
                                    } else {
                                        apdat_.AddPopupMessage(33, tenantData.name_);
                                    }
                                } else {
                                    return Pop();
                                }
                            } else {
                                apdat_.ExecEvent(14, null, null);
                                return Pop();
                            }
                        } else {
                            return Pop();
                        }
                    } else if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TENANT_LVUP) {
                    // page_ 0 and 1 are two phases of the level-up display, and sound 25 plays at
                    // frame 3 of phase 0. In phase 0, meters 0 and 1 get the frames counted from
                    // TLUP_ANIME_TIME[4], up to TLUP_ANIME_TIME[5]. In phase 1, meters 2 to 5 get
                    // the frames counted from TLUP_ANIME_TIME2[2], up to TLUP_ANIME_TIME2[3].
                    if (frame_ == 3 && page_ == 0) {
                        apdat_.PlaySe(25);
                    }
                    if (page_ == 0) {
                        if (frame_ >= TLUP_ANIME_TIME[4] && frame_ <= TLUP_ANIME_TIME[5]) {
                            for (int meter = 0; meter < 2; meter++) {
                                UpdateMeterParam(frame_ - TLUP_ANIME_TIME[4], meter);
                            }
                        }
                    } else if (frame_ >= TLUP_ANIME_TIME2[2] && frame_ <= TLUP_ANIME_TIME2[3]) {
                        for (int meter = 0; meter < 4; meter++) {
                            UpdateMeterParam(frame_ - TLUP_ANIME_TIME2[2], meter + 2);
                        }
                    }
                    // Presses count only once the phase's meter window has ended. The first one
                    // moves to page 1 and resets frame_ to 0, so the second phase runs its own
                    // timing. The second one calls LvUp, and the popup shows the name with lv_ as
                    // read after LvUp.
                    if (canvas_.CheckKeyPulse(1048576)) {
                        if (page_ == 0) {
                            if (frame_ >= TLUP_ANIME_TIME[5]) {
                                page_ = 1;
                                frame_ = 0;
                            }
                        } else if (frame_ >= TLUP_ANIME_TIME2[3]) {
                            TenantData tenantData = apdat_.tenantData_[tenantDataId_];
                            tenantData.LvUp();
                            apdat_.AddPopupMessage(30, tenantData.name_ + "\t" + tenantData.lv_);
                            return Pop();
                        }
                    }
                    return true;
                } else if (type_ == TYPE_TENANT_INFO) {
                    if (canvas_.CheckKeyPulse(1048576)) {
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    // Soft label 10 closes the info screen and opens the demolish confirm with the
                    // same slot and data ids, pushed through formMan_.
                    if (apdat_.IsPushSoftLabel(10)) {
                        Pop();
                        SubForm subForm = new SubForm(TYPE_TENANT_DESTRUCT);
                        subForm.tenantId_ = tenantId_;
                        subForm.tenantDataId_ = tenantDataId_;
                        return formMan_.Push(subForm);
                    }
                    return true;
                } else if (type_ == TYPE_TENANT_DESTRUCT) {
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % 2;
                    }
                    // Confirm pops first. It then demolishes tenants_[tenantId_] only for choice 0
                    // and a slot id other than -1, so choice 1 just closes.
                    if (canvas_.CheckKeyPulse(1048576)) {
                        Pop();
                        if (select_ == 0 && tenantId_ != -1) {
                            Tenant tenant = udat_.tenants_[tenantId_];
                            tenant.DestructTenant();
                        }
                    } else if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TEAM_INFO) {
                    if (canvas_.CheckKeyPulse(1048576)) {
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_TICKET_PRICE) {
                    // dialog_ holds the yes/no dialog from the confirm below, and result_ 0 means
                    // yes. RateConvert scales the research-point cost by the fan action's rank,
                    // from cost_[0] to cost_[1] over ranks 0 to 6. Event 141 then runs and the
                    // screen closes. Any other result drops the dialog and keeps editing.
                    if (dialog_ != null) {
                        if (dialog_.result_ == 0) {
                            dialog_ = null;
                            int cost = GameUtil.RateConvert(fanActData_.rank_, 0, 6, fanActData_.cost_[0], fanActData_.cost_[1], true);
                            udat_.SubResearchPoint(fanActData_.costType_, cost);
                            apdat_.ExecEvent(141, null, null);
                            return Pop();
                        }
                        dialog_ = null;
                    }
                    // Prices move in steps of 1000, from 1000 up to teamEvaRank_ * 2000 + 3000.
                    // That cap is limited to 20000 and rounded down to a multiple of 1000.
                    // Example: rank 3 gives 9000, while rank 9 gives 21000, cut to 20000. Key
                    // 65536 raises the price and key 262144 lowers it.
                    int standartTicketPrice = udat_.GetStandartTicketPrice(apdat_.frmSoccer_.GetEvaCumstomer(false));
                    int minPrice = 1000;
                    int maxPrice = udat_.teamEvaRank_ * 2000 + 3000;
                    maxPrice = main.AppData.ClampMax(maxPrice, 20000);
                    maxPrice -= maxPrice % 1000;
                    int prevPrice = udat_.ticketPrice_;
                    if (canvas_.CheckKeyRepeat(65536)) {
                        udat_.ticketPrice_ = main.AppData.ClampMax(udat_.ticketPrice_ + 1000, maxPrice);
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        udat_.ticketPrice_ = main.AppData.ClampMin(udat_.ticketPrice_ - 1000, minPrice);
                    }
                    // The advice line is chosen from diff, the standard price minus the chosen
                    // one, in bands at 2400, 800, -800 and -2400. A larger diff means a cheaper
                    // price than the standard. Example: standard 5000 and price 3000 give 2000,
                    // which falls in the second band. The message is rebuilt only when the price
                    // changed.
                    if (prevPrice != udat_.ticketPrice_) {
                        int diff = standartTicketPrice - udat_.ticketPrice_;
                        if (diff >= 2400) {
                            SetTicketWindowBtmMsg("安すぎでないでしょうか。");
                        } else if (diff >= 800) {
                            SetTicketWindowBtmMsg("お買い得な値段ですね。");
                        } else if (diff >= -800) {
                            SetTicketWindowBtmMsg("適正価格だと思います。");
                        } else if (diff >= -2400) {
                            SetTicketWindowBtmMsg("少し高い気がします…。");
                        } else {
                            SetTicketWindowBtmMsg("高すぎです！");
                        }
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        // Confirm asks through a yes/no dialog with the price formatted by YEN.
                        // Its answer is read at the top of this branch on a later update.
                        dialog_ = MakeDialog(LT("チケットの価格は\n<0>でよろしいですか", YEN("円", udat_.ticketPrice_)), BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    if (apdat_.IsPushSoftLabel(2)) {
                        // Soft label 2 writes value1_ back into ticketPrice_ before closing,
                        // replacing the edited price.
                        udat_.ticketPrice_ = value1_;
                        return Pop();
                    }
                    return true;
                } else if (type_ == TYPE_FADE_OUT) {
                    // Waits until frame_ reaches SCENE_CHANGE_TIME[value1_], so value1_ must index
                    // that table. Then the game form goes to state 3.
                    if (frame_ >= SCENE_CHANGE_TIME[value1_]) {
                        apdat_.frmGame_.ChangeState(3);
                        return Pop();
                    }
                    return true;
                } else {
                    if (type_ == TYPE_FADE_IN) {
                        // The fade-in acts on its first update: it sets the game form to state 0,
                        // calls SetAllDraw and closes.
                        apdat_.frmGame_.ChangeState(0);
                        apdat_.frmGame_.SetAllDraw();
                        return Pop();
                    }
                    panel.MainPanel mainPanel;
                    if (type_ == TYPE_NEWGAME) {
                        // select_ 0 to 3 stand for team name, short name, uniform and start. The
                        // uniform keys wrap selectUniform_ through 0 to 7 and put the cursor on 2.
                        if (canvas_.CheckKeyRepeat(131072)) {
                            select_ = (select_ - 1 + 4) % 4;
                        }
                        if (canvas_.CheckKeyRepeat(524288)) {
                            select_ = (select_ + 1) % 4;
                        }
                        if (canvas_.CheckKeyRepeat(65536)) {
                            udat_.selectUniform_ = (udat_.selectUniform_ - 1 + 8) % 8;
                            select_ = 2;
                        }
                        if (canvas_.CheckKeyRepeat(262144)) {
                            udat_.selectUniform_ = (udat_.selectUniform_ + 1) % 8;
                            select_ = 2;
                        }
                        if (canvas_.CheckKeyPulse(1048576)) {
                            TeamData t_data = apdat_.tData_[0];
                            if (select_ == 0) {
                                try {
                                    // MainPanel gets a label, the current name and 14 as its
                                    // limit. The callback ignores a null name. A name with a
                                    // banned word pushes a message and is not stored. The finally
                                    // block redraws all forms whenever this branch exits,
                                    // including through return true.
                                    mainPanel = new panel.MainPanel("チーム名(全角７文字)", t_data.name_, 14);
                                    mainPanel.Show(canvas_, (string temp_name) => {
                                        if (temp_name != null) {
                                            StreamingData streamingData = StreamingData.GetInstance();
                                            if (streamingData.CheckIfHaveBanWord(temp_name)) {
                                                Push("不可使用禁用词，请重试");
                                                return;
                                            }
                                            t_data.name_ = temp_name;
                                            apdat_.frmTitle_.newGameName_ = temp_name;
                                            // The short name is cut from the new full name by a
                                            // byte budget set by its first character. In Japanese
                                            // the budget is 5 when that character is one byte and
                                            // 4 otherwise; in other languages it is 8. Characters
                                            // are added until the running total would pass the
                                            // budget. Example in Japanese with two-byte
                                            // characters: totals of 2, then 4, then 6 > 4 stop the
                                            // loop, leaving two characters.
                                            string shortName = string.Empty;
                                            int bytes = 0;
                                            int budget = 0;
                                            for (int l = 0; l < StringEx.Length(temp_name); l++) {
                                                char ch = temp_name[l];
                                                int stringLengthBytes = GetStringLength(System.Convert.ToString(ch));
                                                if (l == 0) {
                                                    if (MyFormBase.Jp()) {
                                                        if (stringLengthBytes == 1) {
                                                            budget = 5;
                                                        } else {
                                                            budget = 4;
                                                        }
                                                    }
                                                    else {
                                                        budget = 8;
                                                    }
                                                }
                                                bytes += stringLengthBytes;
                                                if (bytes > budget) {
                                                    break;
                                                }
                                                shortName += ch;
                                            }
                                            t_data.name2_ = shortName;
                                        }
                                    });
                                    return true;
                                }
                                finally {
                                    formMan_.DrawAllForms();
                                }
                            } else if (select_ == 1) {
                                try {
                                    // Short-name entry uses a limit of 8 and the same null and
                                    // banned-word handling. The result is stored directly in
                                    // name2_ without cutting.
                                    mainPanel = new panel.MainPanel("短縮名(全角４文字)", t_data.name2_, 8);
                                    mainPanel.Show(canvas_, (string temp_name) => {
                                        if (temp_name != null) {
                                            StreamingData streamingData = StreamingData.GetInstance();
                                            if (streamingData.CheckIfHaveBanWord(temp_name)) {
                                                Push("不可使用禁用词，请重试");
                                                return;
                                            }
                                            t_data.name2_ = temp_name;
                                        }
                                    });
                                    return true;
                                }
                                finally {
                                    formMan_.DrawAllForms();
                                }
                            } else {
                                // Start calls NewGame with the title screen's save slot and name,
                                // then udat_.NewGame, then switches to the game form. An exception
                                // from any of these clears apdat_.save_, is logged only with
                                // Config.PRINT, and pushes a failure dialog. Choice 2 does nothing
                                // on confirm.
                                if (select_ == 3) {
                                    try {
                                        apdat_.NewGame(apdat_.frmTitle_.selectSave_, apdat_.frmTitle_.newGameName_);
                                        udat_.NewGame();
                                        formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                                    } catch (System.Exception ex) {
                                        apdat_.save_ = null;
                                        if (Config.PRINT) {
                                            Log.Info(ex);
                                        }
                                        apdat_.save_ = null;
                                        Push(MakeDialog("ゲーム開始に失敗しました"));
                                    }
                                }
                            }
                            return true;
                        }
                        if (apdat_.IsPushSoftLabel(2)) {
                            return Pop();
                        }
                        return true;
                    } else if (type_ == TYPE_HUMANR_PLAYER) {
                        formMan_.DrawAllForms();
                        if (canvas_.CheckKeyRepeat(65536)) {
                            select_ = (select_ - 1 + 2) % 2;
                        }
                        if (canvas_.CheckKeyRepeat(262144)) {
                            select_ = (select_ + 1) % 2;
                        }
                        if (canvas_.CheckKeyPulse(1048576)) {
                            if (select_ == 0) {
                                // Yes with more than 11 members runs event 117 and opens the
                                // dismissal screen. With 11 or fewer it runs event 121 and stays.
                                // No runs event 116 and closes.
                                if (udat_.memberPDataist_.Size() > 11) {
                                    apdat_.ExecEvent(117, null, null);
                                    return Push(new SubForm(TYPE_MEMBERINFO_DISMISSAL));
                                }
                                apdat_.ExecEvent(121, null, null);
                            } else {
                                apdat_.ExecEvent(116, null, null);
                                return Pop();
                            }
                        } else if (apdat_.IsPushSoftLabel(2)) {
                            return Pop();
                        }
                        return true;
                    } else {
                        if (type_ == TYPE_TRAINING_INIT) {
                            // Training and bus data are initialised in a single update, and then
                            // the form closes.
                            udat_.Training_init();
                            udat_.Init_bus();
                            return Pop();
                        }
                        if (type_ == TYPE_INCOME) {
                            // page_ toggles between 0 and 1. Confirm or soft label 2 closes the
                            // screen.
                            if (canvas_.CheckKeyRepeat(65536)) {
                                page_ = (page_ - 1 + 2) % 2;
                            }
                            if (canvas_.CheckKeyRepeat(262144)) {
                                page_ = (page_ + 1) % 2;
                            }
                            if (canvas_.CheckKeyPulse(1048576)) {
                                return Pop();
                            }
                            if (apdat_.IsPushSoftLabel(2)) {
                                return Pop();
                            }
                            return true;
                        } else {
                            if (type_ == TYPE_FADE_OUT2 || type_ == TYPE_FADE_IN2) {
                                // Both fade types just close once frame_ reaches FADE_TIME_V.
                                if (frame_ >= FADE_TIME_V) {
                                    return Pop();
                                }
                                return true;
                            } else if (type_ == TYPE_FANBONUS_HISTORY) {
                                int count = ary1.Size();
                                if (canvas_.CheckKeyRepeat(131072)) {
                                    select_ = (select_ - 1 + count) % count;
                                }
                                if (canvas_.CheckKeyRepeat(524288)) {
                                    select_ = (select_ + 1) % count;
                                }
                                // Uses a nine-row window. An entry in state 0 runs event 190 on
                                // confirm and stays, while any other state closes the screen.
                                int rows = 9;
                                if (scrollValue_ > select_) {
                                    scrollValue_ = select_;
                                }
                                if (scrollValue_ + rows <= select_) {
                                    scrollValue_ = select_ - rows + 1;
                                }
                                if (canvas_.CheckKeyPulse(1048576)) {
                                    FanBonusData fanBonusData = (FanBonusData)ary1.ElementAt(select_);
                                    if (fanBonusData.state_ == 0) {
                                        apdat_.ExecEvent(190, null, null);
                                    } else {
                                        return Pop();
                                    }
                                } else if (apdat_.IsPushSoftLabel(2)) {
                                    return Pop();
                                }
                                return true;
                            } else if (type_ == TYPE_GAME_BUS) {
                                formMan_.DrawAllForms();
                                // seb[60] is advanced on every update. The scene ends after
                                // memberPDataist_.Size() * 12 + 20 frames or on confirm; 16
                                // members give 212 frames. Battle data is set, and event 176 runs
                                // once when GetMatchInfoJoin is 0. The to-match form is pushed
                                // before this one pops.
                                apdat_.resCom2_.seb[60].Frame();
                                if (frame_ >= udat_.memberPDataist_.Size() * 12 + 20 || canvas_.CheckKeyPulse(1048576)) {
                                    apdat_.frmGame_.SetBattleData();
                                    int matchInfoJoin = udat_.GetMatchInfoJoin();
                                    if (matchInfoJoin == 0 && !apdat_.CheckAlreadyEvent(176)) {
                                        apdat_.ExecEvent(176, null, null);
                                    }
                                    Push(new SubForm(TYPE_GAME_TOMATCH));
                                    Pop();
                                }
                                return true;
                            } else if (type_ == TYPE_GAME_TOMATCH) {
                                formMan_.DrawAllForms();
                                // Confirm is ignored until frame 5. After that, the map camera
                                // base is saved and the soccer form takes over.
                                if (canvas_.CheckKeyPulse(1048576) && frame_ >= 5) {
                                    apdat_.camera.SaveMapMainBasePos();
                                    formMan_.ChangeCurrentForm(apdat_.frmSoccer_, false);
                                }
                                return true;
                            } else if (type_ == TYPE_GAME_CHANGESTATE) {
                                // Sets the game form's state to value1_ in a single update and
                                // closes.
                                apdat_.frmGame_.ChangeState(value1_);
                                Pop();
                                return true;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
