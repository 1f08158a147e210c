/*
 * Runs one frame of a sub-form's input and animation handling, and picks the behaviour from type_.
 * The types cover menus, dialogs, talk text, settings, manual pages, saving, member and league
 * lists, victory fireworks and fan activity screens. Shared work comes first: frame counters
 * advance, a pending wait_ can end the frame early, conflicting direction keys clear the key
 * buffer, a queued jingle plays once and some shared image animations step. Menu types read
 * FrameMenu's result array, while forms that open a confirmation keep it in dialog_ and read its
 * result_ on a later Update. Returning Push, Pop or RemoveAllMenuForms passes the stack change
 * back to the caller, and types not listed here go to Update2.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using game;
using data;
using main;

namespace form
{  
	/// <summary> サブフォーム。 </summary>
	public partial class SubForm : MyFormBase
	{  
        // フレーム処理
        public override bool Update()
        { err_method = "update()";
            // フレームカウントアップ
            frame_ = (frame_ + 1) % System.Int32.MaxValue;
            // frame_ and frame2_ wrap to 0 instead of overflowing: at Int32.MaxValue - 1, adding
            // one gives Int32.MaxValue, and the modulo turns it into 0. Branches below compare
            // frame_ with animation times, so they see it already counted for this frame.
            frame2_ = (frame2_ + 1) % System.Int32.MaxValue;
            
            // fm is the FormManager singleton; some branches pop through it, others through this
            // form's own Pop or through formMan_.
            FormManager fm = FormManager.GetInstance();

            // untilActiveHide_ is cleared at the start of every Update, and no branch in this
            // method sets it again.
            untilActiveHide_ = false;

            // While wait_ is positive, the form only redraws the whole stack and counts down,
            // skipping all input and type handling. With wait_ = 2, the first Update drops it to 1
            // and returns; the second drops it to 0 and goes on into the handling in that same
            // frame.
            if(wait_ > 0) {
                formMan_.DrawAllForms(); wait_--;
                if(wait_ > 0) return true;
            }

            // 上下左右のどれか２つ以上同時押しを認めない
            int pushKeys = 0;
            // pushKeys counts the held direction keys. Two or more, for example left and up
            // together, clear the key buffer before any branch reads direction input this frame.
            if(canvas_.CheckKeyState(Canvas.KY_LEFT))  pushKeys++;
            if(canvas_.CheckKeyState(Canvas.KY_RIGHT)) pushKeys++;
            if(canvas_.CheckKeyState(Canvas.KY_UP))    pushKeys++;
            if(canvas_.CheckKeyState(Canvas.KY_DOWN))  pushKeys++;
            if(pushKeys > 1) canvas_.ClearKeyBuffer();
            
            // ループのカウントアップ
            loopCounter_ = (loopCounter_ + 1) % System.Int32.MaxValue;

            // jingle_ is a one-shot request: a value other than -1 is played here and then reset
            // to -1, so the jingle starts once even though Update runs every frame.
            if(jingle_ != -1)
                apdat_.PlayJingle(jingle_);
            jingle_ = -1;

            // 一部画像のアニメーション用
            apdat_.resCom2_.seb[61].Frame();
            // These shared image animations are stepped on every frame whatever type_ is, so they
            // keep moving under any sub-form.
            apdat_.resCom2_.seb[60].Frame();
            apdat_.resCom2_.seb[62].Frame();

            // メニュー用の共通処理
            if(type_ == TYPE_DIALOG || type_ == TYPE_NO_MYMENU || type_ == TYPE_DIALOG_CHARA) {

                // DOWN
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) {
                    // Selection wraps: with three buttons, DOWN from index 2 gives (2 + 1) % 3 =
                    // 0.
                    select_ = (select_ + 1) % selectButtons_.Length;
                }
                // UP
                else if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) {
                    // Adding selectButtons_.Length before the modulo keeps the index non-negative:
                    // UP from 0 with three buttons gives (0 - 1 + 3) % 3 = 2, the last button.
                    select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
                }
                
                else if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
                    // result_ carries the chosen button index back to whoever opened the dialog,
                    // and it is written before the Pop changes the stack.
                    result_ = select_;
                    fm.Pop();
                    // 大会終了画面の時に「攻略サイト更新確認」だったら、サイトを開く
                    if(type_ == TYPE_NO_MYMENU && result_ == 0) {
						Canvas.OpenBrowser(AppData.SITE_URL);
                    }
                }
                else if(apdat_.IsPushSoftLabel(2)) {
                    // The soft key closes the dialog without writing result_, so result_ keeps
                    // whatever value it held before.
                    fm.Pop();
                }
                
            }
            // 試合画面のメニュー
            else if(type_ == TYPE_MAIN_MENU) {

                // In the trial build, a left soft label equal to softLabels_[3] is replaced by
                // softLabels_[5], with softLabels_[2] on the right. Later frames no longer match
                // the check, so the swap is not repeated.
                if(Config.TRIAL_VERSION 
                   && GetLeftSoftLabel() == AppData.softLabels_[3]) {
                    // 「進む」から「すすむ」に変える
                    SetSoftLabel(AppData.softLabels_[5], AppData.softLabels_[2], null, null);
                }
                
                
                // ダイアログの結果の処理
                int dresult;
                // dialog_ is set when this menu has pushed a confirmation. Its result_ is read
                // once and dialog_ is cleared, so the same answer is not handled twice. A result
                // of -1 removes every menu form and ends the frame.
                if(dialog_ != null) {
                    dresult = dialog_.result_;
                    dialog_ = null;
                    if(dresult == -1) return apdat_.RemoveAllMenuForms(); // 「いいえ」ならサブフォームを消して終了
                }
                
                
                // とりあえずこれで・・・
                int cx;
                // cx is the horizontal offset for submenus, 104 for Japanese and 124 otherwise.
                // Each submenu is placed at x_ + cx and y_ + cy * select_, so with cy = 29 and the
                // third row selected (select_ = 2), it opens 58 units below this menu's top.
                if(MyFormBase.Jp()) cx = 104;
                else                cx = 124;


                // メニューの処理
                int[] result = FrameMenu();
                // FrameMenu returns null until an item is chosen. It then returns an array whose
                // first element is the item id tested below.
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];
                    
                    int cy = 29;
                    
                    if(selId == 0) {
                        // The match menu opens only when ChEventFlg(8) is true. Otherwise event
                        // 152 runs and execution falls through to RemoveAllMenuForms at the end of
                        // this block.
                        if(!udat_.ChEventFlg(8)
                            && !udat_.ChEventFlg(8)) {
                            apdat_.ExecEvent(152);
                        }
                        else {
                            return Push(new SubForm(TYPE_GAME_MENU, x_ + cx, y_ + cy*select_));
                        }
                    }
                    else if(selId == 1) {
                        
                        // The event runs only when CheckAlreadyEvent reports it has not run yet,
                        // while the fan training form is pushed every time. Because the Push
                        // result is not returned, execution continues to the RemoveAllMenuForms
                        // call below.
                        if(!apdat_.CheckAlreadyEvent(158))
                            apdat_.ExecEvent(158);
                        
                        Push(new SubForm(TYPE_FAN_TRAINING_TOP));
                    }
                    else if(selId == 2) {
                        
                        // The club management submenu opens if any of the four event flags is set.
                        // With all four clear, event 175 runs and the menus close at the end of
                        // the block.
                        if(!udat_.ChEventFlg(2)
                            && !udat_.ChEventFlg(16)
                            && !udat_.ChEventFlg(4)
                            && !udat_.ChEventFlg(32)) {
                            apdat_.ExecEvent(175);
                        }
                        else
                            return Push(new SubForm(TYPE_CLUB_MANAGE, x_ + cx, y_ + cy*select_));
                    }
                    // 自チームメンバー編集
                    else if(selId == 3) {
                        // As with selId 1, this Push is not returned, so RemoveAllMenuForms below
                        // still runs in this frame.
                        Push(new SubForm(TYPE_TEAMEDIT));
                    }
                    else if(selId == 4) {
                        return Push(new SubForm(TYPE_INFO_MENU, x_ + cx, y_ + cy*select_));
                    }
                    else if(selId == 5) {
                        return Push(new SubForm(TYPE_SYSTEM_MENU, x_ + cx, y_ + cy*select_));
                    }
                    // Every item that did not return above, including unknown ids, ends here and
                    // removes all menu forms.
                    return apdat_.RemoveAllMenuForms();
                }
                else if(apdat_.IsPushSoftLabel(3)) {
                    // The save soft key pops this menu first and then pushes the save form, so the
                    // save form takes the menu's place on the stack.
                    fm.Pop();
                    return Push(new SubForm(TYPE_SAVE));
                }
                else if(apdat_.IsPushSoftLabel(5)) {
					// Soft key 5 opens the site address and leaves the menu running; the method
					// reaches the final return true.
					Canvas.OpenBrowser(GameDefines.URL_SITE);
                }
                
            }
            // シーズンオフ画面のメニュー
            else if(type_ == TYPE_MAIN_MENU_SOCCER) {
                // frame2_ was already advanced at the top, so on this screen it moves by two per
                // Update.
                frame2_ = (frame2_ + 1) % System.Int32.MaxValue;

                // ダイアログの結果の処理
                int dresult;
                // Same dialog handling as the match menu: a result of -1 clears all menu forms.
                if(dialog_ != null) {
                    dresult = dialog_.result_;
                    dialog_ = null;
                    // 「いいえ」ならサブフォームを消して終了
                    if(dresult == -1) return apdat_.RemoveAllMenuForms();
                }
                
                
                // とりあえずこれで・・・
                int cx = 104;
                //　メニューの処理
                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];
                    
                    int cy = 24;
                    
                    // オプション設定
                    if(selId == 21) {
                        Push(new SubForm(TYPE_CONFIG));
                    }
                    // ゲームマニュアル
                    else if(selId == 22) {
                        Push(new SubForm(TYPE_MANUAL));
                    }
                    else if(selId == 25) {
                        // Item 25 puts the running match at half time by setting both the clock
                        // value and the halfTime flag before the menus close.
                        udat_.gm_.gameTime_ = GameManager.HALFTIME;
                        udat_.gm_.halfTime = true;
                    }

                    return apdat_.RemoveAllMenuForms();
                }
                
            }
            else if(type_ == TYPE_SETTING_MENU) {

                // ダイアログの結果の処理
                if(dialog_ != null) {
                    // A result of 0 also pops this settings menu. Any answer clears dialog_ and
                    // returns false for this frame without reading the menu.
                    if(dialog_.result_ == 0)
                        fm.Pop();
                    dialog_ = null;
                    return false;
                }

                //　メニューの処理
                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];
                    // Any item chosen in this menu only closes all menus.
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // 大会メニュー
            else if(type_ == TYPE_GAME_MENU) {

                // ダイアログの結果の処理
                if(dialog_ != null) {
                    // 「はい」なら大会を棄権する
                    if(dialog_.result_ == 0) {
                        // Withdrawal clears dialog_ first. If GetMatchInfoJoin is 0, the league
                        // score is reset and SetGetTrophy(1) is recorded on the selected league.
                        // The join state then becomes 2 whatever it was before, and this menu
                        // pops.
                        dialog_ = null;
                        int join = udat_.GetMatchInfoJoin();
                        if(join == 0) {
                            udat_.League_resetScore();
                            LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
                            ld.SetGetTrophy(1);
                        }
                        udat_.SetMatchInfoJoin(2);
                        return Pop();
                    }
                    // Any other answer only discards the dialog, and the menu keeps running this
                    // frame.
                    dialog_ = null;
                }

                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];

                    if(selId == 6) {
                        Push(new SubForm(TYPE_LEAGUEINFO, 0));
                    }
                    else if(selId == 8) {
                        Push(new SubForm(TYPE_GAME_QUESTMATCH_LIST));
                    }
                    else if(selId == 9) {
                        // The dialog is kept in dialog_ so that the branch at the top of this type
                        // can read its answer when this menu updates again.
                        dialog_ = MakeDialog("参加中の大会を棄権します", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            else if(type_ == TYPE_TEAM_MENU) {
                // Only item 11 opens a form here, and every chosen item closes all menus
                // afterwards.
                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];

                    if(selId == 11) {
                        Push(new SubForm(TYPE_TEAMEDIT));
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            else if(type_ == TYPE_CLUB_MANAGE) {
                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];

                    // ファンアクト
                    if(selId == 14) {
                        // Event 165 runs on the first visit only, and the fan activity list is
                        // pushed every time.
                        if(!apdat_.CheckAlreadyEvent(165))
                            apdat_.ExecEvent(165);
                        Push(new SubForm(TYPE_FAN_FANACT));
                    }
                    // トレード
                    else if(selId == 12) {
                        // メンバーがいっぱい
                        if(udat_.memberPDataist_.Size() >= 30) {
                            apdat_.ExecEvent(143);
                            return true;
                        }
                        if(!apdat_.CheckAlreadyEvent(154))
                            apdat_.ExecEvent(154);

                        // tradeNum counts trade entries whose state_ is 1. None gives event 124
                        // and pops this menu. Otherwise event 123 receives the count as a string,
                        // for example "3", and the trade list opens.
                        int tradeNum = 0;
                        for(int i = 0; i < apdat_.tradeData_.Length; i++) {
                            TradeData td = apdat_.tradeData_[i];
                            if(td.state_ == 1) tradeNum++;
                        }
                        if(tradeNum == 0) {
                            apdat_.ExecEvent(124);
                            return Pop();
                        }
                        apdat_.ExecEvent(123, tradeNum + "");
                        Push(new SubForm(TYPE_TRADELIST));
                    }
                    else if(selId == 15) {
                        // The same first-visit event pattern as the fan activity item, here with
                        // event 164 before the pushed form.
                        if(!apdat_.CheckAlreadyEvent(164))
                            apdat_.ExecEvent(164);
                        Push(new SubForm(TYPE_TENANT_STRENGTH));
                    }
                    // スポンサー
                    else if(selId == 16) {
                        if(!apdat_.CheckAlreadyEvent(155))
                            apdat_.ExecEvent(155);
                        Push(new SubForm(TYPE_FAN_SPONSOR));
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            else if(type_ == TYPE_INFO_MENU) {
                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];

                    if(selId == 17) {
                        Push(new SubForm(TYPE_TEAM_INFO));
                    }
                    else if(selId == 13) {
                        Push(new SubForm(TYPE_SUPERVISOR_DATA));
                    }
                    else if(selId == 18) {
                        Push(new SubForm(TYPE_FANBONUS_HISTORY));
                    }
                    else if(selId == 19) {
                        Push(new SubForm(TYPE_INCOME));
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // 
            else if(type_ == TYPE_SYSTEM_MENU) {

                // ダイアログの結果の処理
                if(dialog_ != null) {
                    // A yes answer is told apart by dialogId_. A dialog with id 99 opens the site
                    // address and leaves the menu running. Any other dialog, such as the quit
                    // confirmation built below, removes every form through formMan_.
                    if(dialog_.result_ == 0) {
                        if(dialog_.dialogId_ == 99) {
                            dialog_ = null;
                            Canvas.OpenBrowser(AppData.SITE_URL);
                        } else {
                            return formMan_.RemoveAllForms(); // ライブラリを終了
                        }
                    }
                    dialog_ = null;
                }

                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];
                    
                    // [セーブ]
                    if(selId == 20) {
                        Push(new SubForm(TYPE_SAVE)); 
                    }
                    // [オプション設定]
                    else if(selId == 21) {
                        Push(new SubForm(TYPE_CONFIG));
                    }
                    // [ゲームマニュアル]
                    else if(selId == 22) {
                        Push(new SubForm(TYPE_MANUAL));
                    }
                    // [ハイスコア]
                    else if(selId == 23) {
                        // Trial builds show a talk form in place of the ranking screen.
                        if(!Config.TRIAL_VERSION)
                            Push(new RankForm());
                        else
                            return Push(MakeTalkForm(0,LT("ハイスコアは<br>正式版でご利用頂けます!!"),null));
                    }
                    // [ゲームを終了]
                    else if(selId == 24) {
                        // When GameDefines.B_NeedCallSDKQuit is set, quitting goes through the
                        // SDK's own quit call and Update returns false. Otherwise a yes/no dialog
                        // is pushed, and its answer is handled at the top of this branch.
                        if(GameDefines.B_NeedCallSDKQuit) {    
                            TalkingDataGA.DoSDKCallQuit();
                            return false;
                        }
                        else {
                            dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
                            return Push(dialog_);
                        }
                    }
                    // [タイトルへ]
                    else if(selId == 29) {
                        // Going to the title replaces the current form with frmTitle_ rather than
                        // pushing it.
                        return formMan_.ChangeCurrentForm(apdat_.frmTitle_);
                    }
                    //
                    return apdat_.RemoveAllMenuForms();
                } else if(apdat_.IsPushSoftLabel(5)) {
					Canvas.OpenBrowser(GameDefines.URL_SITE);
                }
            }
            // 
            else if(type_ == TYPE_SAVE_MENU) {
                // ダイアログの結果の処理
                if(dialog_ != null) {
                    // 「はい」なら決定
                    if(dialog_.result_ == 0) {
                        // A yes pops this menu with result_ still holding the value set when the
                        // dialog opened: 1 for overwrite, 2 for erase. The opener can therefore
                        // tell which action was confirmed.
                        return Pop();
                    }
                    dialog_ = null;
                }
                
                int[] result = FrameMenu();
                if(result != null) {
                    int selId  = result[0];
                    int selIdx = result[1];

                    // result_ codes are 0 for this item, which closes at once, 1 for overwrite and
                    // 2 for erase. Unlike the other menus, an unmatched id does nothing and the
                    // menu stays open.
                    if(selId == 26) {
                        result_ = 0;
                        return Pop();
                    }
                    // [上書き]するダイアログ
                    else if(selId == 27) {
                        result_ = 1;
                        dialog_ = MakeDialog("今のセーブデータに\n上書きされます", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    // [消去]するダイアログ
                    else if(selId == 28) {
                        result_ = 2;
                        dialog_ = MakeDialog("今のセーブデータは\n消えてしまいます", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    
                }
                
            } 
            // タイトル画面
            else if(type_ == TYPE_TALK) {
                // The whole stack is redrawn every frame, so the screen behind the talk window
                // stays visible.
                formMan_.DrawAllForms();
                
                textLay_.Frame();

                // Confirm either flushes the unfinished text or, once the current text has ended,
                // moves to the next entry in textAry_.
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
                    if(textLay_.IsEnd()) {
                        textIdx_++;
                        if(textIdx_ < textAry_.Length) {
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                        else {
                            // nextIndex_ of -1 means no talk follows, so the form pops.
                            if(nextIndex_ == -1) {
                                return fm.Pop();
                            }
                            else {
                                // The next talk entry is a tab-separated record. Field 1 is the
                                // index of the talk after it, and fields from 2 onward become
                                // textAry_. For "a\t-1\tL1\tL2", nextIndex_ becomes -1 and
                                // textAry_ becomes {"L1", "L2"}; field 0 is not used here.
                                // talkArg_ is substituted before splitting.
                                string talk = AppData.talks_[nextIndex_];
                                if(talkArg_ != null)
                                    talk = StringUtil.Replace(talk, talkArg_);
                                
                                string[] str = StringUtil.Split(talk, "\t");
                                nextIndex_ = JInteger.ParseInt(str[1]);
                                textAry_ = new String[str.Length-2];
                                System.Array.Copy(str, 2, textAry_, 0, str.Length-2);
                                textIdx_ = 0;
                                textLay_.SetText(textAry_[textIdx_]);
                            }
                        }
                    }
                    else {
                        // While the text is still running, confirm calls Flush instead of
                        // advancing.
                        textLay_.Flush();
                    }
                }
            }
            // イベント画面
            else if(type_ == TYPE_EVENT) {
                // eventIds_ is indexed by page_. Ids 0 and 1 start their jingle once, on the frame
                // where frame_ equals 1.
                int ei = eventIds_[page_];
                
                if(frame_ == 1) {
                    if(ei == 0)
                        apdat_.PlayJingle(GameDefines.JI_17_LV_UP);
                    else if(ei == 1)
                        apdat_.PlayJingle(GameDefines.JI_21_SUB);
                }
                
                // 何かキーを押した場合
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
                    // 出現待ち中は終了時間まで持っていく
                    if(frame_ < 60)
                        frame_ = 60;
                    // 出現待ち後は終了
                    else if(frame_ >= 60) {
                        // Pressed before frame_ reaches 60, confirm only moves the timer to 60.
                        // Pressed at or after 60, it closes the event.
                        fm.Pop();
                    }
                }
                //
                else if(apdat_.IsPushSoftLabel(2)) {
                    fm.Pop();
                }
            }
            // オプション設定画面
            else if(type_ == TYPE_CONFIG) {
                // frame_ was already incremented at the top and is incremented again here modulo
                // 20, so on this screen it stays within 0..19 and moves two steps per Update: 18
                // becomes 0, and 0 becomes 2.
                frame_ = (frame_ + 1) % 20;

                bool jp = Jp();
                // The language code can force the Japanese option table. The English table is used
                // only when Jp() is false and the code is ja-JP, en-US or starts with "*".
                if(Language.GetLanguageCode() != "ja-JP" && Language.GetLanguageCode() != "en-US" 
                    && !Language.GetLanguageCode().StartsWith("*")) {
                    jp = true;
                }
                
                
                if(jp) {
                    // LEFT
                    if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                        select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
                    }
                    // RIGHT
                    if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                        select_ = (select_ + 1) % CONFIG_NAMES.Length;
                    }
                    
                    // GetTouchValue reads the stored value of the selected option, with 0 passed
                    // as the default. Reversed options are flipped between 0 and 1 for display, so
                    // a stored 1 shows as 0.
                    int val = GetTouchValue(CONFIG_VALUES[select_], 0);
                    if(CONFIG_VALUE_REVERSE[select_]) val = (val + 1) % 2;

                    // Orientation is stored as -1 or as an orientation value. Here it is reduced
                    // to a 0/1 menu value: -1 becomes 0, and anything else becomes 1.
                    if(select_ == CONFIG_ORIENTATION) {
                        
                        if(val == -1) {
                            val = 0;
                        }
                        else {
                            val = 1;
                        }
                    }
                    // old_val keeps the displayed value so that the option is written back only
                    // when UP or DOWN actually changed it.
                    int old_val = val;

                    // The option at CONFIG_SPEED can change only while sysSave_.ints[9] is
                    // non-zero; every other option is always editable.
                    if(select_ != CONFIG_SPEED || (apdat_.sysSave_.ints[9] != 0)){
                        
                        // UP
                        if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                            // Values wrap within CONFIG_VALUE_MAX for the option: with a maximum
                            // of 3, UP from 0 gives (0 - 1 + 3) % 3 = 2, and DOWN from 2 gives 0.
                            val = (val - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
                        }
                        // DOWN
                        if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                            val = (val + 1) % CONFIG_VALUE_MAX[select_];
                        }
                    }
                    
                    if(old_val != val) {
                        // The display mapping is undone before storing. Reversed options are
                        // flipped back; orientation 0 is stored as -1, and 1 stores the current
                        // app_.GetOrientation() value.
                        if(CONFIG_VALUE_REVERSE[select_]) val = (val + 1) % 2;

                        if(select_ == CONFIG_ORIENTATION) {
                            
                            if(val == 0){
                                val = -1;
                            } else {
                                val = app_.GetOrientation();
                            }
                        }
                        
						// SetTouchValue stores the option at once; the system save file is written
						// only when soft key 2 is pressed below.
						SetTouchValue(CONFIG_VALUES[select_], val);
                    }
            
                    // 何かキーを押した場合
                    if(apdat_.IsPushSoftLabel(2)) {
                        // A SaveSystem failure is only logged, and only when Config.PRINT is set.
                        // The form pops whether or not saving succeeded.
                        try {
                            apdat_.SaveSystem();
                        }
                        catch(System.Exception e) { 
                            if(Config.PRINT)Log.Info(e);
                        }
                        return Pop();
                    }
                }
                else {
                    // LEFT
                    if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                        // The English branch repeats the same steps over the CONFIG_EN_ tables.
                        select_ = (select_ - 1 + CONFIG_EN_NAMES.Length) % CONFIG_EN_NAMES.Length;
                    }
                    // RIGHT
                    if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                        select_ = (select_ + 1) % CONFIG_EN_NAMES.Length;
                    }
                    
                    int val = GetTouchValue(CONFIG_EN_VALUES[select_], 0);
                    if(CONFIG_EN_VALUE_REVERSE[select_]) val = (val + 1) % 2;
                    
                    if(select_ == CONFIG_EN_ORIENTATION) {
                        
                        if(val == -1) {
                            val = 0;
                        }
                        else {
                            val = 1;
                        }
                    }
                    int old_val = val;

                    if(select_ != CONFIG_EN_SPEED || (apdat_.sysSave_.ints[9] != 0)){
                        
                        // UP
                        if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                            val = (val - 1 + CONFIG_EN_VALUE_MAX[select_]) % CONFIG_EN_VALUE_MAX[select_];
                        }
                        // DOWN
                        if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                            val = (val + 1) % CONFIG_EN_VALUE_MAX[select_];
                        }
                    }
                    
                    if(old_val != val) {
                        if(CONFIG_EN_VALUE_REVERSE[select_]) val = (val + 1) % 2;
                        
                        if(select_ == CONFIG_EN_ORIENTATION) {
                            
                            if(val == 0){
                                val = -1;
                            } else {
                                val = app_.GetOrientation();
                            }
                        }
                        
						SetTouchValue(CONFIG_EN_VALUES[select_], val);

                        // Changing the currency option calls SetAllDraw on the game form
                        // immediately, so the game screen is redrawn with the new setting.
                        if(select_ == CONFIG_EN_CURRENCY){
                            apdat_.frmGame_.SetAllDraw();
                        }
                    }
            
                    // 何かキーを押した場合
                    if(apdat_.IsPushSoftLabel(2)) {
                        try {
                            apdat_.SaveSystem();
                            // The game form is also redrawn after saving. If SaveSystem throws,
                            // the redraw is skipped, but the form still pops.
                            apdat_.frmGame_.SetAllDraw();
                        }
                        catch(System.Exception e) { 
                            if(Config.PRINT)Log.Info(e);
                        }
                        return Pop();
                    }
                }
            }
            // ゲームマニュアル
            else if(type_ == TYPE_MANUAL) {
                // frame_ gets a second increment here as well.
                frame_ = (frame_ + 1) % System.Int32.MaxValue;
                
                int oldPage = page_;
                
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    // Confirm or DOWN moves to the next page, wrapping from the last page back to
                    // the first; UP wraps the other way.
                    page_ = (page_ + 1) % apdat_.manualTexts_.Length;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
                }
                
                // The text layer is reset and flushed only when the page actually changed.
                if(oldPage != page_) {
                    textLay_.SetText(apdat_.manualTexts_[page_]);
                    textLay_.Flush();
                }
                if(page_ == apdat_.manualTexts_.Length-1) {
                    // On the last page, anime_cnt drives a small animation. At every multiple of
                    // 28 (28, 56, 84 and so on), a random anime_mode and a negative anime_ballY
                    // are picked, and the anime_cnt != 0 test skips the starting value. Because 56
                    // is a multiple of 28, wari % 28 equals anime_cnt % 28.
                    anime_cnt = (anime_cnt + 1) % System.Int32.MaxValue;
                    
                    int wari = anime_cnt % 56;
                    if((wari % 28) == 0 && anime_cnt != 0) {
                        anime_mode = GameUtil.Random(2);
                        anime_ballY = -(GameUtil.Random(25) + 5);
                    }
                }
                // 何かキーを押した場合
                if(apdat_.IsPushSoftLabel(2, Canvas.KY_ACTIVE)) {
                    // Soft key 2 or the confirm key closes the manual.
                    return fm.Pop();
                }
            }
            // ゲームセーブ
            else if(type_ == TYPE_SAVE) {
                
                // 状態１
                // すぐにマスクが画面に表示されるように更新の前に
                // 状態を進ませる
                if(saveState_ == 0) {
                    
                    // Saving is spread over three Updates: this step only moves from 0 to 1, state
                    // 1 performs the save, and state 2 waits for the close key.
                    saveState_ = 1;
                    
                }
                // 状態２
                else if(saveState_ == 1) { 

                    try {
                        // On success text_ holds the completion message. On failure it carries the
                        // saveLine_ value followed by the exception.
                        apdat_.SaveGame();
                        text_ = "ゲームセーブ完了";
                    }
                    catch(System.Exception e) { 
                        if(Config.PRINT)Log.Info(e);
                        text_ = LT("セーブに失敗しました【<0>】", apdat_.saveLine_) + e;
                        // The failure text and exception are appended to sysSave_.strs[10], which
                        // is then cut to its last 1024 characters: a 1500-character log keeps
                        // characters 476 onward. Errors from the following SaveSystem call are
                        // discarded.
                        apdat_.sysSave_.strs[10] += e + ":" + text_;
                        if(StringEx.Length(apdat_.sysSave_.strs[10]) > 1024)
                            apdat_.sysSave_.strs[10] = StringEx.SubstringJ(apdat_.sysSave_.strs[10], StringEx.Length(apdat_.sysSave_.strs[10]) - 1024);
                        try {
                          apdat_.SaveSystem();
                        } catch(System.Exception) {}
                    }
                    
                    // The state becomes 2 after both success and failure, so the result text stays
                    // on screen until the form is closed.
                    saveState_ = 2;
                } 
                // 状態３
                else if(saveState_ == 2) { 
                    // 何かキーを押した場合
                    if(apdat_.IsPushSoftLabel(2, Canvas.KY_ACTIVE)) {
                        return fm.Pop();
                    }
                }

                
            }
            // 操作説明
            else if(type_ == TYPE_NEWS) {
                // As on the settings screen, frame_ moves two steps per Update and stays within
                // 0..19.
                frame_ = (frame_ + 1) % 20;
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) {
                    page_ = (page_ - 1 + pagesNum_) % pagesNum_;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) {
                    // Adding pagesNum_ on DOWN does not change the result; it still wraps to 0
                    // after the last page.
                    page_ = (page_ + 1 + pagesNum_) % pagesNum_;
                }
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
                    // Confirm steps forward without wrapping, so on the last page it closes the
                    // form.
                    page_++;
                    if(page_ >= pagesNum_) return fm.Pop();
                }
                // 何かキーを押した場合
                if(apdat_.IsPushSoftLabel(2)) {
                    return fm.Pop();
                }
            }
            // システム処理
            else if(type_ == TYPE_WAIT) {
                // value1_ is a frame countdown. Starting at 3, the form pops on the third Update;
                // a value already at or below 0 pops on the first.
                value1_--;
                if(value1_ <= 0) return fm.Pop();
            }
            // クリアポイント
            else if(type_ == TYPE_CLEARPOINT) {
                Update_clearPoint();
            }
            // 風景
            else if(type_ == TYPE_DIALOG_SYSTEM) {
                // frame_ also advances here, and input is ignored until frame_ passes 3, so a
                // confirm pressed in the first Updates does not close the window.
                frame_++;
                
                formMan_.DrawAllForms();
                
                if(frame_ > 3) {
                    if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
                        fm.Pop();
                    }
                    //
                    else if(apdat_.IsPushSoftLabel(2)) {
                        fm.Pop();
                    }
                }
            }
            // 
            else if(type_ == TYPE_FADEIN || type_ == TYPE_FADEOUT) {
                // The fade forms only count frames and redraw the stack. At FADE_TIME_V they pop
                // themselves, and the frame still ends with true.
                frame_++;
                
                formMan_.DrawAllForms();
                
                if(frame_ >= FADE_TIME_V) Pop();
            }
            // 自チームメンバー編集
            else if(type_ == TYPE_TEAMEDIT) {
                // Event 160 runs once, on the first frame of member editing. Update_edit(false)
                // drives the editor, and a true result closes this form.
                if(frame_ == 1 && !apdat_.CheckAlreadyEvent(160)) {
                    apdat_.ExecEvent(160);
                }
                if(udat_.Update_edit(false))
                    return Pop();
            }
            
            // メンバー情報-成長
            // メンバー情報-ドラフト
            // メンバー情報-解雇
            else if(type_ == TYPE_MEMBERINFO || type_ == TYPE_MEMBERINFO_BENCH
                || type_ == TYPE_MEMBERINFO_DISMISSAL) {
                
                // ダイアログの結果の処理
                if(dialog_ != null) {
                    // A yes dismisses the player at select_ and runs one of three dismissal
                    // events, EI_118_TRAINEE_DIMISSION plus GameUtil.Random(3). The returned event
                    // form gets humanCharaType_ 1 and the player's id, and then this list pops.
                    // Any other answer clears dialog_ and skips input for the frame.
                    if(dialog_.result_ == 0) 
                    {
                        PlayerData pd = (PlayerData)ary1.ElementAt(select_);
                        PlayerData.Dismissal(pd.id_);
                        dialog_ = null;
                        SubForm form = apdat_.ExecEvent(
                            GameDefines.EI_118_TRAINEE_DIMISSION + GameUtil.Random(3));
                        form.humanCharaType_ = 1;
                        form.humanCharaIndex_ = pd.id_;                     
                        return Pop();
                    }
                    
                    dialog_ = null;
                    return true;
                }
                
                
                // msize is the number of listed members, and LEFT and RIGHT wrap select_ over it.
                int msize = ary1.Size();

                // 左右入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                    select_ = (select_ - 1 + msize) % msize;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                    select_ = (select_ + 1) % msize;
                }
                
                // scrollValue_ keeps select_ inside an 8-row window. With select_ = 10 and
                // scrollValue_ = 0, 0 + 8 <= 10, so scrollValue_ becomes 3 and rows 3 to 10 are
                // shown. Moving above the window sets scrollValue_ to select_.
                int mynum = /*ヘッダーを含めない行数*/8;
                if(scrollValue_ > select_) scrollValue_ = select_;
                if(scrollValue_ + mynum <= select_) scrollValue_ = select_ - mynum + 1;
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    PlayerData pd = (PlayerData)ary1.ElementAt(select_);
                    // RemoveNew runs on every confirm, before the action for each type.
                    PlayerData.RemoveNew(); // 新人の表示を消す
                    // メンバー情報-成長
                    if(type_ == TYPE_MEMBERINFO)
                    {
                        // The detail form receives the selected player through playerData_.
                        SubForm sform = new SubForm(TYPE_MEMBERINFO_MINI);
                        sform.playerData_ = pd;
                        return Push(sform);
                    }
                    // メンバー情報-解雇
                    else if(type_ == TYPE_MEMBERINFO_DISMISSAL)
                    {
                        // In Japanese, the player's name is put in front of the dismissal
                        // question.
                        if(Jp())
                            dialog_ = MakeDialog(LT(pd.name_)+LT("選手を解雇しますか"),
                                                     BUTTONSTR_HAI_IIE, 1); 
                        else 
                            dialog_ = MakeDialog(LT("選手を解雇しますか"),
                                                     BUTTONSTR_HAI_IIE, 1); 
                        return Push(dialog_);
                    }
                    // メンバー情報-ドラフト
                    else if(type_ == TYPE_MEMBERINFO_BENCH)
                    {
                        // Bench swap: et_cur[5] encodes list and row, so 23 selects element 3 of
                        // editTest_team[2]. member[2] of that entry is the index in
                        // memberPDataist_ of the player being replaced. The chosen player and that
                        // player trade places in memberPDataist_; this form then pops and the edit
                        // phase becomes 6.
                        int tn = pd.id_; 
                        // 自チームと入れ替え
                        int[] member = (int[])udat_.editTest_team[udat_.et_cur[5] / 10].ElementAt(udat_.et_cur[5] % 10);
                        int dis = member[2];
                        PlayerData dis_pd = (PlayerData)udat_.memberPDataist_.ElementAt(dis);
                        
                        int newpos = udat_.memberPDataist_.IndexOf(pd);
                        udat_.memberPDataist_.SetElementAt(pd, dis);
                        udat_.memberPDataist_.SetElementAt(dis_pd, newpos);
                         Pop();
                        udat_.ChangeEditPhase(6);
                        return true;
                    }
                }
                //
                else if(apdat_.IsPushSoftLabel(2))
                {
                    // Leaving through soft key 2 also calls RemoveNew.
                    PlayerData.RemoveNew();
                    return Pop(); 
                }
                // 図鑑
                else if(apdat_.IsPushSoftLabel(8))
                { 
                    // Soft key 8 opens the ability and personality explanation on top of this
                    // list.
                    return Push(new SubForm(TYPE_MEMBERINFO_EXPLAIN_P));
                }
            }
            // 選手情報-成長詳細表示(新設)
            else if(type_ == TYPE_MEMBERINFO2) {
                //
                int mynum = ary1.Size();
                
                // 左右・上下入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                    // LEFT and RIGHT wrap select_ over the members, UP and DOWN cycle page_
                    // through three pages, and the scroll window here is 9 rows.
                    select_ = (select_ - 1 + mynum) % mynum;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                    select_ = (select_ + 1) % mynum;
                }
                
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    page_ = (page_ - 1 + 3) % 3;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    page_ = (page_ + 1) % 3;
                }
                
                if(scrollValue_ > select_) scrollValue_ = select_;
                if(scrollValue_ + 9 <= select_) 
                    scrollValue_ = select_ - 9 + 1;
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE)) {
                    if(type_ == TYPE_MEMBERINFO2) {
                        return Pop();
                    }
                }
                //
                else if(apdat_.IsPushSoftLabel(2)) {
                    return Pop();
                }
            }     
           
            // 選手情報-成長詳細表示
            else if(type_ == TYPE_MEMBERINFO_MINI) {
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {       
                    // Confirm and soft key 8 both open the explanation form; soft key 2 closes.
                    return Push(new SubForm(TYPE_MEMBERINFO_EXPLAIN_P));
                }
                else if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
                // 図鑑
                else if(apdat_.IsPushSoftLabel(8))
                { 
                    return Push(new SubForm(TYPE_MEMBERINFO_EXPLAIN_P));
                }    
            }
            // 選手の能力・性格説明
            else if (type_ == TYPE_MEMBERINFO_EXPLAIN_P)
            {
                // 上下入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    // Two rows wrap: UP from 0 gives (0 - 1 + 2) % 2 = 1.
                    select_ = (select_ - 1 + 2) % 2;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    select_ = (select_ + 1) % 2;
                }
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    return Pop();
                }
                else if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
            }
            // リーグ情報
            else if(type_ == TYPE_LEAGUEINFO) 
            {   
                // The stack is redrawn every frame before the page and scroll input is read.
                formMan_.DrawAllForms();
                
                int oldpage = page_;
                
                // 上下入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    page_ = (page_ - 1 + 3) % 3;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    page_ = (page_ + 1 + 3) % 3;
                }
                if(oldpage != page_) {
                    // scrollValue_ is reset only when moving between pages 0/1 and page 2, because
                    // they scroll different lists. Switching between 0 and 1 keeps the position.
                    if(oldpage == 0 || oldpage == 1) {
                        if(page_ == 2) {
                            scrollValue_ = 0;
                        }
                    }
                    if(page_ == 0 || page_ == 1) {
                        if(oldpage == 2) {
                            scrollValue_ = 0;
                        }
                    }
                }
                
                // 左右入力
                if(page_ == 0 || page_ == 1) {
                    // Pages 0 and 1 scroll league_dispOlder_ with 6 visible rows, giving size - 6
                    // + 1 start positions. With 10 entries there are 5 positions (0 to 4), and
                    // RIGHT from 4 wraps to 0. With exactly 6 entries the only position is 0, and
                    // with fewer there is no scrolling.
                    int size = udat_.league_dispOlder_.Length;
                    int mynum = 6;
                    int linenum = size - mynum + 1;
                    
                    if(linenum > 0){
                        // 左右
                        if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                            scrollValue_ = (scrollValue_ - 1 + linenum) % linenum;
                        }
                        if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                            scrollValue_ = (scrollValue_ + 1) % linenum;
                        }
                    }
                    
                }
                else if(page_ == 2) {
                    // Page 2 applies the same scrolling to the ary1 list.
                    int msize = ary1.Size();
                    int mynum = 6;
                    int linenum = msize - mynum + 1;
                    
                    if(linenum > 0){
                        // 左右
                        if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                            scrollValue_ = (scrollValue_ - 1 + linenum) % linenum;
                        }
                        if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                            scrollValue_ = (scrollValue_ + 1) % linenum;
                        }
                    }
                }  
                
                // ボタン処理
                if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
                // デバッグコードで仮勝利状態にできるように
                if(Config.DEBUG_CMD)
                {
                    // In debug builds the pulses named pressLeft, pressRight and pressUp set a
                    // provisional score before League_update settles the result. Left gives 1-0,
                    // right leaves 0-0, and up gives 0-1.
                    bool pressLeft = canvas_.CheckKeyPulse(2);
                    bool pressRight = canvas_.CheckKeyPulse(4);
                    bool pressUp = canvas_.CheckKeyPulse(8);
                    if(pressLeft || pressRight || pressUp)
                    {
                        udat_.gm_.score_[0] = 0;
                        udat_.gm_.score_[1] = 0;
                        
                        if(pressLeft) {
                            udat_.gm_.score_[0] = 1;
                        } else if(pressRight){
                            // no change.
                        } else {
                            udat_.gm_.score_[1] = 1;
                        }
                        
                        // 勝敗確定をする
                        udat_.League_update();
                    }
                }
                // Confirm also closes the league information.
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    return Pop();
                }
                else if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
            }
            // 大会選択
            else if(type_ == TYPE_LEAGUESELECT2) {
                
                // 左右入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                    // LEFT and RIGHT move scrollValue_ by one, bounded by ClampMin at 0 and
                    // ClampMax at 1.
                    scrollValue_ = AppData.ClampMin((int)scrollValue_ - 1, 0);
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                    scrollValue_ = AppData.ClampMax((int)scrollValue_ + 1, 1);
                }
                
                // 上下入力
                int oldPage = page_;
                // UP and DOWN wrap page_ over the league list, and the explanation text is
                // refreshed only when page_ changed.
                int msize = ary1.Size();
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    page_ = (page_ - 1 + msize) % msize;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    page_ = (page_ + 1) % msize;
                }
                
                if(oldPage != page_) {
                    // リーグの説明文表示
                    LeagueData ld = (LeagueData)ary1.ElementAt(page_);
                    ld.SetLeagueInfoExplain(textLay_);
                }
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    // 大会選択-参加
                    
                    SubForm sform = new SubForm(TYPE_LEAGUESELECT3);
                    // The chosen league is handed to the join screen through leagueData_.
                    // RemoveNew runs both when joining and when leaving.
                    LeagueData selected = (LeagueData)ary1.ElementAt(page_);
                    sform.leagueData_ = selected;
                    
                    // 新人の表示を消す
                    LeagueData.RemoveNew();
                    return Push(sform);
                }
                else if(apdat_.IsPushSoftLabel(2))
                {
                    // 新人の表示を消す
                    LeagueData.RemoveNew();
                    return Pop();
                }
            }
            // 大会選択-参加
            else if(type_ == TYPE_LEAGUESELECT3) {
                // 上下入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    // Two rows: select_ 0 joins and 1 goes back.
                    select_ = (select_ - 1 + 2 /*Yes/No */) % 2;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    select_ = (select_ + 1) % 2;
                }
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    // 大会選択-参加
                    if(select_ == 0)
                    {
                        // ChPayMoney checks the entry fee first. Only when it passes is the fee
                        // taken with SubMoney(cost, 4), the league registered and the current form
                        // switched to the game form. Event 128 then runs with the name and
                        // schedule joined by a tab. The league with id 0 also runs event 174 once.
                        // If payment is refused, the no-money event runs and this form stays open.
                        LeagueData nextgame = leagueData_;
                        
                        // 参加費支払い。支払えなかったらエラー
                        bool ret = apdat_.ChPayMoney(nextgame.joinCost_);
                        if(ret)
                        {
                            //「所持金減らす」
                            apdat_.SubMoney(nextgame.joinCost_, 4);  
                            // リストに参加中として登録
                            LeagueData.RegistLeague(leagueData_.id_);
                            formMan_.ChangeCurrentForm(apdat_.frmGame_);
                            apdat_.ExecEvent(GameDefines.EI_128_COMP_TALK, nextgame.name_+"\t"+nextgame.schedule_);
                            if(nextgame.id_ == 0) {
                                if(!apdat_.CheckAlreadyEvent(GameDefines.EI_174_W1_1ST))
                                    apdat_.ExecEvent(GameDefines.EI_174_W1_1ST);
                            }
                        } else {
                            // アラートを出す
                            apdat_.ExecEvent(GameDefines.EI_014_NO_MONEY);
                        }
                        
                    }
                    else
                    {
                        // キャンセル・前のリストに戻る
                        return Pop();
                    }
                }
                else if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
            }
            // 試合結果
            else if(type_ == TYPE_MATCHNEXT) {
                
                // Soft key 2 pops without calling SetBattleData; only confirm resumes the match
                // processing.
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    // 試合を再開させる（内部処理・試合終了処理等をさせる。)
                    // 試合を画面には表示しない
                    apdat_.frmGame_.SetBattleData();
                    return Pop();
                }
                else if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
            }
            // 試合結果のスクロール
            else if(type_ == TYPE_MATCHEND) {
                formMan_.DrawAllForms();
                // The result closes only after frame_ reaches ANIME_MATCH_RESULT[1]; earlier
                // presses are ignored.
                if(frame_ >= ANIME_MATCH_RESULT[1] && canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                    return Pop();
            }
            // 大会 優勝
            else if(type_ == TYPE_MATCH_VICTORY) {
                // The victory jingle starts once, at frame 1, and fireworks begin from
                // VICTORY_ANIME_TIME[2].
                if(frame_ == 1) {
                    apdat_.PlayJingle(GameDefines.JI_20_VICTORY);
                }
                //
                
                if(frame_ >= VICTORY_ANIME_TIME[2]) {
                    // fw_cnt holds each firework slot's remaining frames. All of them count down,
                    // and a new launch is tried only once fw_commonWait reaches 0.
                    for(int i = 0; i < fw_cnt.Length; i++) {
                        if(fw_cnt[i] > 0) fw_cnt[i]--;
                    }
                    
                    if(fw_commonWait > 0) fw_commonWait--;
                    // 
                    if(fw_commonWait <= 0) {
                        // A slot index is drawn by weight. With fw_goRate {0, 100, 200} and
                        // GameUtil.Random(300) giving 150, slot 0 fails, 150 is not below 100 so
                        // it becomes 50, and 50 is below 200, so go becomes 2.
                        int rateSum = 0;
                        for(int i = 0; i < fw_goRate.Length; i++) rateSum += fw_goRate[i];
                        
                        int go = GameUtil.Random(rateSum);
                        int goNum;
                        for(goNum = 0; goNum < fw_goRate.Length; goNum++)
                        {
                            if(go < fw_goRate[goNum]) { go = goNum; break; }
                            go -= fw_goRate[goNum];
                        }
                        
                        // p counts idle slots (fw_cnt <= 0) while i walks the slots twice round.
                        // When the count equals go, slot p receives FW_ANIME[3] frames and a
                        // position, and the walk stops. If the count never equals go, nothing
                        // launches this time.
                        int p = 0;
                        for(int i = 0; i < fw_cnt.Length * 2; i++)
                        {
                            if(fw_cnt[i%fw_cnt.Length] <= 0) {
                                if(p == go) {
                                    fw_cnt[p] = FW_ANIME[3];
                                    
                                    // The x range is a band chosen by i % fw_cnt.Length.
                                    // RateConvert maps the slot number from 0..n-1 onto band
                                    // starts from 24 to FW_RIGHT_X - FW_W / n, and onto band ends
                                    // from 24 + FW_W / n to FW_RIGHT_X. x is then picked at random
                                    // inside the band, and y between 28 and FW_BOTTOM_Y.
                                    int ps = (int)GameUtil.RateConvert(i%fw_cnt.Length, 0, fw_cnt.Length-1, 24, FW_RIGHT_X-FW_W/fw_cnt.Length , true);
                                    int pe = (int)GameUtil.RateConvert(i%fw_cnt.Length, 0, fw_cnt.Length-1, 24+FW_W/fw_cnt.Length, FW_RIGHT_X , true);

                                    fw_pos[p][0] = (int)GameUtil.RateConvert(GameUtil.Random(100), 0, 99, ps, pe , true);
                                    fw_pos[p][1] = (int)GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 28, FW_BOTTOM_Y, true);
                                    break;
                                } else {
                                    p++;
                                }
                            }
                        }
                        
                        // The next launch waits GameUtil.Random(30) + 5 Updates.
                        fw_commonWait = GameUtil.Random(30) + 5;
                        
                        // The weights are rebalanced: index p drops to 0 and every other slot
                        // gains 100, so a slot just used is less likely on the next draw.
                        for(int i = 0; i < fw_goRate.Length; i++)
                        {
                            if(i == p) fw_goRate[i] = 0;
                            else       fw_goRate[i]+= 100;
                        }
                    }
                }
                
                // Closing is allowed only after VICTORY_ANIME_TIME[3].
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE) && frame_>= VICTORY_ANIME_TIME[3]) {
                    return Pop();
                }
            }
            // 追っかけ活動ファンアクト
            else if(type_ == TYPE_FAN_FANACT) {
                int msize = ary1.Size();

                // 左右入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_LEFT)) { 
                    select_ = (select_ - 1 + msize) % msize;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_RIGHT)) { 
                    select_ = (select_ + 1) % msize;
                }
                
                // The fan activity list uses the same wrap and scroll pattern as the member list,
                // with a 5-row window.
                int mynum = /*ヘッダーを含めない行数*/5;
                if(scrollValue_ > select_) scrollValue_ = select_;
                if(scrollValue_ + mynum <= select_) scrollValue_ = select_ - mynum + 1;
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    FanActData.RemoveNew();
                    FanActData ad = (FanActData)ary1.ElementAt(select_);
                    // An activity whose state_ is 2 runs EI_127_FANACT_RANKMAX with its name and
                    // keeps the list open. Any other state opens the detail screen for that
                    // activity.
                    if(ad.state_ == 2) {
                        apdat_.ExecEvent(GameDefines.EI_127_FANACT_RANKMAX, ad.name_);
                        return true;
                    } else {
                        SubForm sform = new SubForm(TYPE_FAN_FANACT2);
                        sform.fanActData_ = ad;
                        return Push(sform);
                    }
                }
                //
                else if(apdat_.IsPushSoftLabel(2))
                {
                    FanActData.RemoveNew();
                    return Pop();
                }
            }
            // 追っかけ活動ファンアクト-詳細
            else if(type_ == TYPE_FAN_FANACT2) {
                // 上下入力
                if(canvas_.CheckKeyRepeat(Canvas.KY_UP)) { 
                    select_ = (select_ - 1 + 2) % 2;
                }
                if(canvas_.CheckKeyRepeat(Canvas.KY_DOWN)) { 
                    select_ = (select_ + 1) % 2;
                }
                
                // ボタン処理
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    // ファンアクト実行
                    FanActData fad = fanActData_;
                    
                    if(select_ == 0) {
                        // The cost comes from fad.rank_, which RateConvert maps from the range
                        // 0..6 onto cost_[0]..cost_[1]. ChResearchPoin checks the research points
                        // of costType_ against that cost.
                        int cost = (int)GameUtil.RateConvert(fad.rank_,0,6,fad.cost_[0],fad.cost_[1],true);
                        //　研究ポイントが足りるか
                        bool ret = udat_.ChResearchPoin(fad.costType_,cost);

                        if(ret)
                        {
                            // Type 0 opens the ticket price form and deducts nothing here. Other
                            // types pay now, set the activity state to 2, switch to the game form,
                            // show popup message 35 with the name and run the event for types 1 to
                            // 6.
                            if(fad.type_ == 0){
                                SubForm form = new SubForm(TYPE_TICKET_PRICE);
                                form.fanActData_ = fad;
                                    Push(form);
                                
                            } else {
                                //　「研究ポイント減らす」
                                udat_.SubResearchPoint(fad.costType_,cost);
                                // ファンアクトのフラグを書き換え
                                fad.ChangeState(2);
                                formMan_.ChangeCurrentForm(apdat_.frmGame_);
                                apdat_.AddPopupMessage(35,fad.name_);
                                if(fad.type_ == 1) {
                                    apdat_.ExecEvent(GameDefines.EI_178_FAN_1);
                                }
                                else if(fad.type_ == 2) {
                                    apdat_.ExecEvent(GameDefines.EI_179_FAN_2);
                                }
                                else if(fad.type_ == 3) {
                                    apdat_.ExecEvent(GameDefines.EI_180_FAN_3);
                                }
                                else if(fad.type_ == 4) {
                                    apdat_.ExecEvent(GameDefines.EI_181_FAN_4);
                                }
                                else if(fad.type_ == 5) {
                                    apdat_.ExecEvent(GameDefines.EI_182_FAN_5);
                                }
                                else if(fad.type_ == 6) {
                                    apdat_.ExecEvent(GameDefines.EI_183_FAN_6);
                                }
                            }
                            
                        } else {
                            // アラートを出す
                            apdat_.ExecEvent(GameDefines.EI_013_NO_RESEARCH);
                        }
                        
                        // The result of Pop is not returned, so the method reaches the final
                        // return true.
                        Pop();
                    }
                    else
                    {
                        return Pop();
                    }
                }
                //
                else if(apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
            }
            // ファンアクト追加演出
            else if(type_ == TYPE_FAN_FANACT_EF2) {
                // Sound effect 25 plays once, one frame after FA2_ANIME_TIME[2]. Between [5] and
                // [6] the four meters are updated with the frames elapsed since [5], so at [5] +
                // 10 each receives 10; at [6] every meter is finished.
                if(frame_ == FA2_ANIME_TIME[2] + 1) apdat_.PlaySe(25);
                if(frame_ >= FA2_ANIME_TIME[5] && frame_ <= FA2_ANIME_TIME[6]) {
                    for(int i = 0; i< 4; i++) {
                        UpdateMeterParam((frame_ - FA2_ANIME_TIME[5]), i);
                    }
                }
                if(frame_ == FA2_ANIME_TIME[6]) {
                    for(int i = 0; i< 4; i++) {
                        FinishMeterParam(i);
                    }
                }
                if(canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
                {
                    FanActData fad = fanActData_;
                    // アニメーション中での入力はアニメーション進行
                    if(frame_ < FA2_ANIME_TIME[4]) {
                        frame_ = FA2_ANIME_TIME[4];
                    }else if(frame_ < FA2_ANIME_TIME[6]) {
                        frame_ = FA2_ANIME_TIME[6] -1;
                    
                    } else {
                        // メーター値取得
                        int rank = fad.rank_;
                        // 研究ポイント取得、ファン増やす
                        for(int i = 0; i< 4; i++) {
                            //　値を取得
                            int[] vi = GetMeterParam(i);
                            // fan id
                            int id =  FanActData.fa_id[i];
                            // After the animation, element 6 of each meter's values is applied.
                            // The meter whose fa_id is 3 feeds AddRankUpParam for this activity,
                            // and the others feed AddFanParam for their fan id. rank_ was read
                            // beforehand so that a rank change can be detected.
                            if(id == 3) {
                                FanActData.AddRankUpParam(vi[6],fad);
                            }else {
                                FanActData.AddFanParam(vi[6],id);
                            }
                        }
                        // ランクアップ
                        if(fad.rank_ != rank) {
                            // When the rank changed, the script for the new rank runs, indexed by
                            // rank_ - 1, so reaching rank 2 runs execsScript_[1].
                            apdat_.ExecuteScript(fad.execsScript_[fad.rank_-1]);                            
                                    
                        }
                       return Pop(); 
                    }
                    
                }
            }
            else return Update2();
            // Handled types keep the form active with true unless a branch returned earlier;
            // unlisted types return whatever Update2 gives.
            return true;
        }
	}
}
