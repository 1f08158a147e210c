/*
 * Keeps the league table and cup (quest match) progress for the selected competition, applies a
 * played match to the club's records, and prepares the lists for the formation edit screen. After
 * each league round, League_update calls Update_league. Update_league simulates every pairing with
 * GetTeamScore, or takes the played score when team id 0 is in a pairing. It adds points and goals
 * into league_data_ and re-ranks the table. Once league_setu_ reaches league_teamNum_-1,
 * League_finish runs the win or loss script, sets the trophy level and writes team ids into
 * matchEnemyNext_ in finishing order. Qm_update advances a cup run, Update_gameParam updates
 * evaluation, streaks, attendance and player goals, and ChangeEditPhase drives the edit screen,
 * calling SetMemberChangeList for phase 10.
 */
using System;
using bririlin.unity.util;
using bririlin.common.cfg;
using bririlin.unity.form;

namespace game
{
public partial class UserData
{
    //リーグの順位計算から更新まで
    public int[] GetLeagueData(int teamId)
    {
        // Finds the team's slot in the selected league's matchEnemy_ and returns row i of
        // league_data_, because slot i of each array describes the same team. Returns null when
        // the id is not in this league. The returned array is the live row, so Update_league
        // writes the rank straight into it.
        data.LeagueData lData = apdat_.leagueData_[selectLeagueId_];
        for( int i = 0; i < lData.matchEnemy_.Length; i++ )
        {
            if( lData.matchEnemy_[i] == teamId ) {
                return league_data_[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Does the same slot search as GetLeagueData but returns the slot index itself, or -1 when the
    /// team id is not in the selected league.
    /// </summary>
    public int GetLeagueDataIndex(int teamId)
    {
        data.LeagueData lData = apdat_.leagueData_[selectLeagueId_];
        for( int i = 0; i < lData.matchEnemy_.Length; i++ )
        {
            if( lData.matchEnemy_[i] == teamId ) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Update_league must run before league_setu_ is incremented, because it picks this round's
    /// pairings from the current league_setu_. Returns true only on the call that brings the count
    /// to league_teamNum_-1; for example, with 6 teams the fifth call runs League_finish.
    /// </summary>
    public bool League_update()
    {
        Update_league();
        league_setu_++;

        // リーグ戦終了
        if( league_setu_ == (league_teamNum_-1)) {
            League_finish();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears season goal counters: game_goalInLeague_ of every member player, and every goalScore_
    /// slot of all teams in apdat_.tData_, not only the teams in this league.
    /// </summary>
    public void League_resetScore()
    {
        // リーグプレイヤー成績
        for( int i = 0; i < memberPDataist_.Size(); i++ ) {
            data.PlayerData pd = (data.PlayerData)memberPDataist_.ElementAt(i);
            pd.game_goalInLeague_ = 0;
        }

        // チーム成績
        for( int i = 0; i < apdat_.tData_.Length; i++ ) {
            data.TeamData td = apdat_.tData_[i];
            for( int i2 = 0; i2 < td.goalScore_.Length; i2++ ) {
                td.goalScore_[i2] = 0;
            }
        }

    }

    // リーグ戦終了（順位決定）
    public void League_finish()
    {
        // Acts only when league_setu_ equals league_teamNum_-1, so a call at any other time
        // changes nothing. Expects team id 0 to be in the selected league, because the row from
        // GetLeagueData(0) is indexed directly. Column 7 of that row is the final rank written by
        // Update_league.
        data.LeagueData ld = apdat_.leagueData_[selectLeagueId_];
            
        // リーグ戦終了
        if( league_setu_ == league_teamNum_-1) {
            // 成績は戦績に反映させたので、リセットさせる
            League_resetScore();

            // プレイヤーデータを取得する
            int[] pd = GetLeagueData(0);
                
            // On rank 1 the league's win script runs: execsScript2_ when trophy_ already equals 4,
            // otherwise execsScript_.
            if( pd[7] == 1 ) {
                // リーグ戦優勝
                if( ld.trophy_ != 4 ) {
                    apdat_.ExecuteScript(ld.execsScript_, true, null, null, 0, 0, -1);
                } else {
                    apdat_.ExecuteScript(ld.execsScript2_, true, null, null, 0, 0, -1);
                }
                    
                if( Config.DEBUG_CMD ) {
                    Log.Info("■UserData.java league_finish() league_data.trophy_ = "+ld.trophy_, null);
                }

                // Picks the fan bonus entry that matches the league's id_, 0 to 4. Any other id
                // leaves fData null, and no bonus is changed.
                data.FanBonusData fData = null;
                if( ld.id_ == 0 ) fData = apdat_.fanBonus_[data.FanBonusData.FB_LEAGUE_AMA];
                else if( ld.id_ == 1 ) fData = apdat_.fanBonus_[data.FanBonusData.FB_LEAGUE_REGI];
                else if( ld.id_ == 2 ) fData = apdat_.fanBonus_[data.FanBonusData.FB_LEAGUE_ALL];
                else if( ld.id_ == 3 ) fData = apdat_.fanBonus_[data.FanBonusData.FB_LEAGUE_WORLD];
                else if( ld.id_ == 4 ) fData = apdat_.fanBonus_[data.FanBonusData.FB_LEAGUE_BRIRILIN];
                // The bonus is marked only while its state_ is 0, and the achievement day is
                // copied from save_.ints[1] to [3] at that moment, so later titles leave it as it
                // was.
                if( fData != null && fData.state_ == 0 ) {
                    fData.ChangeState(1);
                    fData.achiveDay_[0] = apdat_.save_.ints[1];
                    fData.achiveDay_[1] = apdat_.save_.ints[2];
                    fData.achiveDay_[2] = apdat_.save_.ints[3];
                }
                    
            } else {
                // 非優勝
                apdat_.ExecuteScript(ld.execsScript3_, true, pd[7]+"", null, 0, 0, -1);
            }
                

            // Every finish records at least trophy level 1, and ranks 1, 2 and 3 raise it to 4, 3
            // and 2; for example, third place calls SetGetTrophy(1) and then SetGetTrophy(2). For
            // ranks below first, execsScript3_ ran above with the rank passed as a string.
            ld.SetGetTrophy(1);
            if( pd[7] >= 1 && pd[7] <= 3 ) {
                if( pd[7] == 1 ) ld.SetGetTrophy(4);
                else if( pd[7] == 2 ) ld.SetGetTrophy(3);
                else if( pd[7] == 3 ) ld.SetGetTrophy(2);
            }
            if( Config.DEBUG_CMD ) {
                Log.Info("■UserData.java league_finish() 最終順位 = "+pd[7], null);
            }

            ld.userPriOlder_ = pd[7];


            // Puts each team's id, read from column 8 of its row, at position rank-1 of
            // matchEnemyNext_, so the array lists teams in finishing order. The ranks in column 7
            // run 1 to n with no gaps, because Update_league gives sorted position i the rank i+1.
            for( int i = 0; i < league_data_.Length; i++ ) {
                int tid = league_data_[i][8];
                int older = league_data_[i][7];
                ld.matchEnemyNext_[older-1] = tid;
            }


                
            // Sets the join state to 2 once the season is settled, the same value Qm_update sets
            // when a cup run ends.
            this.SetMatchInfoJoin(2);
                
        }
    }

    // クエストマッチ(カップ戦)勝敗更新
    public void Qm_update()
    {
        // battleQmIndex_ counts the matches played in this cup. It is incremented before the
        // result is checked, so after the last opponent it equals matchEnemy_.Length. Trophy level
        // 1 is set for taking part.
        battleQmIndex_++;
        
        data.QuestMatchData qmData = apdat_.qmData_[selectQmId_];
        qmData.SetGetTrophy(1);
        
        // プレイヤーが得点している場合は勝ち抜け処理
        if( gm_.score_[0] > gm_.score_[1] ) {
            // A win in the match that brings the index to matchEnemy_.Length ends the cup as
            // champion. selectQmId_ is cleared here, but the local qmData still holds the entry,
            // so the script and trophy calls below still reach it.
            if( battleQmIndex_ == (qmData.matchEnemy_.Length ) ) {
                selectQmId_ = -1;
                
                apdat_.frmGame_.ChangeState(0);
                
                // This repeats the outer win check and is always true here. As in League_finish,
                // execsScript2_ is chosen when trophy_ is already 4.
                if( gm_.score_[0] > gm_.score_[1] ) {
                    if( qmData.trophy_ != 4 ) {
                        apdat_.ExecuteScript(qmData.execsScript_, true, null,null, 0, 0, -1);
                    } else {
                        apdat_.ExecuteScript(qmData.execsScript2_, true, null,null, 0, 0, -1);
                    }
                    qmData.SetGetTrophy(4);
                }
                
                SetMatchInfoJoin(2);
            } else {
                // 次の試合用ハナシに移る
                apdat_.ExecEvent( 134, qmData.name_, null );
            }
        }
        // 引き分け
        else if( gm_.score_[0] == gm_.score_[1] ) {
            // A draw ends the run with event 135 and leaves the trophy at level 1.
            apdat_.ExecEvent( 135, null, null );
                
            SetMatchInfoJoin(2);
        }
        // プレイヤー側が負けた
        else {
            // PK戦を行うフラグが無い場合
            if( !(apdat_.CheckAlreadyEvent(136)) ) {
                // On a loss, event 136 runs the first time and event 137 runs on any later loss,
                // decided by CheckAlreadyEvent(136). Either way the run ends with
                // SetMatchInfoJoin(2).
                apdat_.ExecEvent( 136, null, null );
            } else {
                apdat_.ExecEvent( 137, null, null );
            }
            SetMatchInfoJoin(2);
        }
    }

    // データ更新
    public void Update_league()
    {
        // SetFightCombi(league_setu_) fills league_fightCombi_, and each row of it holds two slot
        // indices into matchEnemy_ and league_data_. league_data_ columns written here are: 0
        // points, 1 wins, 2 draws, 3 losses, 4 goals for, 5 goals against, 6 goal difference, 7
        // rank.
        data.LeagueData lData = apdat_.leagueData_[selectLeagueId_];
        this.SetFightCombi(league_setu_);


        int t1Score = 0;
        int t2Score = 0;

        // スコア結果取り込み
        for( int i = 0; i < league_fightCombi_.Length; i++ ) {
            int mTeamNoSrc  = league_fightCombi_[i][0];
            int mTeamNoDest = league_fightCombi_[i][1];
            int mTeamIdSrc  = lData.matchEnemy_[mTeamNoSrc];
            int mTeamIdDest = lData.matchEnemy_[mTeamNoDest];

            data.TeamData t1Data = apdat_.tData_[mTeamIdSrc];
            data.TeamData t2Data = apdat_.tData_[mTeamIdDest]; 

            // Each side's goals come from its own offence against the other side's defence. They
            // are drawn separately, so the two scores are independent random rolls.
            t1Score = GetTeamScore(t1Data.war_offence_, t2Data.war_deffence_);
            t2Score = GetTeamScore(t2Data.war_offence_, t1Data.war_deffence_);
            
            // When either slot holds team id 0, the played match replaces both rolls.
            // gm_.score_[0] goes to whichever side holds id 0; for example, id 0 on the Dest side
            // winning 2-1 gives t1Score 1 and t2Score 2.
            if( lData.matchEnemy_[mTeamNoSrc] == 0 || lData.matchEnemy_[mTeamNoDest] == 0 ) {
                
                if( lData.matchEnemy_[mTeamNoSrc] == 0 ) {
                    t1Score = gm_.score_[0];
                    t2Score = gm_.score_[1];
                } else {
                    t1Score = gm_.score_[1];
                    t2Score = gm_.score_[0];
                }
                
            } 
            
            // Keeps the score of each pairing in league_fightResult_ under the same index i as the
            // pairing.
            league_fightResult_[i][0] = t1Score;
            league_fightResult_[i][1] = t2Score;

            // Goals add up across rounds. Goal difference is recomputed from the totals rather
            // than incremented, so it always equals column 4 minus column 5.
            league_data_[mTeamNoSrc][4] += t1Score;
            league_data_[mTeamNoSrc][5] += t2Score;
            league_data_[mTeamNoSrc][6] =  league_data_[mTeamNoSrc][4] - league_data_[mTeamNoSrc][5];

            league_data_[mTeamNoDest][4] += t2Score;
            league_data_[mTeamNoDest][5] += t1Score;
            league_data_[mTeamNoDest][6] =  league_data_[mTeamNoDest][4] - league_data_[mTeamNoDest][5];

            // Each slot gets its result code from its own point of view: 0 win, 1 draw, 2 loss.
            if( t1Score > t2Score ) {
                League_setFightResult(0, mTeamNoSrc);
                League_setFightResult(2, mTeamNoDest);
            } else if( t1Score == t2Score ) {
                League_setFightResult(1, mTeamNoSrc);
                League_setFightResult(1, mTeamNoDest);
            } else {
                League_setFightResult(2, mTeamNoSrc);
                League_setFightResult(0, mTeamNoDest);
            }
            

            // Only the side with team id 0 calls SetScore with true.
            if( mTeamIdSrc == 0 ) {
                t1Data.SetScore(t1Score, true);
            } else {
                t1Data.SetScore(t1Score, false);
            }

            if( mTeamIdDest == 0 ) {
                t2Data.SetScore(t2Score, true);
            } else {
                t2Data.SetScore(t2Score, false);
            }
        }

        // 格納
        for( int i = 0; i < league_dispOlder_.Length; i++ ) {
            // Copies each slot as team id, points and goal difference into a separate table, so
            // sorting never moves the rows of league_data_.
            league_dispOlder_[i][0] = lData.matchEnemy_[i];
            league_dispOlder_[i][1] = league_data_[i][0];
            league_dispOlder_[i][2] = league_data_[i][6];
        }

        // バブルソート
        for( int i = 0; i < league_dispOlder_.Length-1; i++ ) {
            // Sorts by points descending, then by goal difference descending. Each pass compares
            // later rows with row i and swaps whole rows into it, so after pass i row i holds the
            // best remaining team. For example, two teams on 6 points with differences 2 and 4 end
            // with the +4 team first.
            for( int i2 = league_dispOlder_.Length-1; i2 > i; i2-- ) {
                if( league_dispOlder_[i2][1] > league_dispOlder_[i][1] ||
                    (league_dispOlder_[i2][1] == league_dispOlder_[i][1] && 
                    league_dispOlder_[i2][2] > league_dispOlder_[i][2] )   ) {
                    
                    // All three columns are swapped together, so the team id stays with its points
                    // and difference.
                    int tg = league_dispOlder_[i][0];
                    league_dispOlder_[i][0] = league_dispOlder_[i2][0];
                    league_dispOlder_[i2][0] = tg;

                    tg = league_dispOlder_[i][1];
                    league_dispOlder_[i][1] = league_dispOlder_[i2][1];
                    league_dispOlder_[i2][1] = tg;

                    tg = league_dispOlder_[i][2];
                    league_dispOlder_[i][2] = league_dispOlder_[i2][2];
                    league_dispOlder_[i2][2] = tg;
                }
            }
        }

        // 最終的に得た順位を格納する
        for( int i = 0; i < league_dispOlder_.Length; i++ ) {
            // Writes rank i+1 back into column 7 of each team's live row through GetLeagueData, so
            // the top position gets rank 1 and league_data_ keeps its slot order.
            int tid = league_dispOlder_[i][0];
            int[] td = GetLeagueData(tid);
            td[7] = i+1;
        }
    }

    /// <summary>
    /// team_id is used as a slot index into league_data_. Code 0 adds 3 points and a win, code 1
    /// adds 1 point and a draw, and code 2 adds only a loss; any other value changes nothing. For
    /// example, one win, one draw and one loss give 4 points.
    /// </summary>
    public void League_setFightResult(int league_result, int team_id)
    {
        if( league_result == 0 ) {
            league_data_[team_id][0] += 3; 
            league_data_[team_id][1]++;
        } else if( league_result == 1 ) {
            league_data_[team_id][0]++;
            league_data_[team_id][2]++;
        } else if( league_result == 2 ) {
            league_data_[team_id][3]++;
        }
    }

    public int GetTeamScore(int t1_offence, int t2_deffence)
    {
        //　数値を繰り出し
        int mParam  = t1_offence - t2_deffence;
        // The score is kept in hundredths of a goal until the final division by 100.
        int score = 0;

        // temp_param must hold at least six values, since entries 0 to 5 are read below. For each
        // entry, RateConvert is given mParam with the range 0..WARP_SUB_MAX and row i of
        // WARPSUB_BATTLESCORE_PLUS when the gap is zero or more. For a negative gap it gets
        // WARP_SUB_MIN..0 and row i of WARPSUB_BATTLESCORE_MINUS.
        for( int i = 0; i < temp_param.Length; i++ ) {
            if( mParam >= 0 ) {
                temp_param[i] = GameUtil.RateConvert(mParam, 0, WARP_SUB_MAX,
                                 WARPSUB_BATTLESCORE_PLUS[i][0], WARPSUB_BATTLESCORE_PLUS[i][1], true);
            } else {
                temp_param[i] = GameUtil.RateConvert(mParam, WARP_SUB_MIN, 0,
                                 WARPSUB_BATTLESCORE_MINUS[i][0], WARPSUB_BATTLESCORE_MINUS[i][1], true);
            }
        }

        // The base roll starts at temp_param[0] plus Random over the span up to temp_param[1].
        // Entries 2 to 5 are percent chances, each tested against Random(100): halve, double, add
        // 100, subtract 100, applied in that order.
        score = GameUtil.Random(temp_param[1]-temp_param[0])+temp_param[0];
        // 残念
        if( GameUtil.Random(100) < temp_param[2] ) {
            score = (int)(score / 2);
        }

        // キレ
        if( GameUtil.Random(100) < temp_param[3] ) {
            score *= 2;
        }

        // 出来すぎ?
        if( GameUtil.Random(100) < temp_param[4] ) {
            score += 100;
        }

        // 凡ミス
        if( GameUtil.Random(100) < temp_param[5] ) {
            score -= 100;
        }

        // Integer division turns hundredths into goals, a negative result becomes 0, and 8 or more
        // is cut to 7. For example, base 350 doubled to 700 plus 100 gives 800, which is 8 goals
        // and cut to 7; base 350 halved gives 175, which is 1 goal.
        score = main.AppData.ClampMin((int)(score / 100), 0);
        // 最大でも７発
        if( score >= 8 ) score = 7;
        return score;
    }

    public void Update_gameParam()
    {
        // td1 is gm_.teamId_[0], the side whose score is gm_.score_[0], and td2 is the opponent.
        // Exactly one of the three flags below ends up true.
        data.TeamData td1 = apdat_.tData_[gm_.teamId_[0]];
        data.TeamData td2 = apdat_.tData_[gm_.teamId_[1]];

        bool winFlag = false;
        bool drawFlag = false;
        bool loseFlag = false;

        if( gm_.score_[0] > gm_.score_[1] ) {
            winFlag = true;
        } else if( gm_.score_[0] == gm_.score_[1] ) {
            drawFlag = true;
        } else {
            loseFlag = true;
        }
        // Below, only join state 0 adds the match goals to each player's league total.
        int mState = GetMatchInfoJoin();

        // 実力差による評価か
        int deff = td1.warPotential_ - td2.warPotential_;
        // oldWar is read before AddTeamEva, so the change in warPotential_ caused by this match
        // can be measured afterwards.
        int oldWar = td1.warPotential_;
        int eva = 0;
        // deff is own warPotential_ minus the opponent's, and RateConvert gets these ranges. A win
        // as the stronger side uses 0..50 to 5..1. A win as the weaker side uses 0..-50 to 5..30.
        // A draw uses -50..50 to 6..-3, and a loss uses -50..50 to 0..-6.
        if( winFlag ) {
            if( deff >= 0 ) {
                eva += GameUtil.RateConvert(deff, 0, 50, 5, 1, true);
            } else {
                eva += GameUtil.RateConvert(deff, 0, -50, 5, 30, true);
            }
        } else if( drawFlag ) {
            eva += GameUtil.RateConvert(deff, -50, 50, 6, -3, true);
        } else {
            eva += GameUtil.RateConvert(deff, -50, 50, 0, -6, true);
        }
        
        td1.AddTeamEva(eva);

        // この試合による実力の差異を
        // 対象のチームスコア上昇に影響する
        this.game_matchEva_ = GameUtil.RateConvert(td1.warPotential_-oldWar, -20, 20, 0, 1000, true);

        // 連勝数
        if( winFlag ) {
            // Any draw or loss resets the win streak to 0.
            game_winConsecutive_++;
        } else {
            game_winConsecutive_ = 0;
        }
        
        // This match's attendance from customerNum[0] is added to the running total and to the
        // customer_month_ slot indexed by save_.ints[2].
        customer_total_ += this.apdat_.frmSoccer_.customerNum[0];
        customer_month_[this.apdat_.save_.ints[2]] += this.apdat_.frmSoccer_.customerNum[0];

        // Only the first 11 entries of memberPDataist_ are updated, so the list must hold at least
        // 11. m counts how often the player's id appears in scorerListUserTeam, which is that
        // player's goals this match; for example, two entries give m 2.
        for( int i = 0; i < 11; i++ ) {
            data.PlayerData pd = (data.PlayerData)memberPDataist_.ElementAt(i);
            pd.matchNum_++;
            int m = 0;
            for( int g = 0; g < gm_.scorerListUserTeam.Size(); g++ ) {
                int pid = ((java.lang.JInteger)gm_.scorerListUserTeam.ElementAt(g)).IntValue();
                if( pid == pd.id_ ) {
                    m++;
                }
            }

            // 得点選手数１以上
            if( m > 0 ) {
                // A match without a goal resets the player's scoring streak to 0.
                pd.game_goalConsecutive_++;
            } else {
                pd.game_goalConsecutive_ = 0;
            }
                
            // 得点
            if( mState == 0 ) {
                pd.game_goalInLeague_ += m;
            }
            pd.game_goalTotal_ += m;
        }
            
        if( winFlag ) {
            // Only a win adds to the selected supervisor's win total.
            apdat_.svisorData_[this.selectSupervisorId_].winTotal_++;
        }
        
        // スポンサ用勝負データ
        data.SponsorData.UpdateSatisFactPoint( );

        // 特別メニュー用試合戦績歩合計算
        if( winFlag ) {
            // AddTestPlayerParam gets code 1 for a win, 2 for a draw and 3 for a loss, each with
            // 1.
            AddTestPlayerParam(1, 1);
        } else if( drawFlag ) {
            AddTestPlayerParam(2, 1);
        } else {
            AddTestPlayerParam(3, 1);
        }
     
        // Records the opponent's id and the score in user-first order, then adds the attendance.
        AddTPlayBattleRecode(gm_.teamId_[1], gm_.score_[0], gm_.score_[1]);
        RecordAddCustomerNum( apdat_.frmSoccer_.customerNum[0] );
    }

    public void ChangeEditPhase(int next_phase, bool isSoccerForm)
    {
        // phaseCnt_ restarts with every phase change. The checks below run in order, so for phase
        // 1 the label set first can be replaced by the formation check at the end.
        phase_ = next_phase;
        phaseCnt_ = 0;

        // Phase 10 rebuilds the member-change lists and resets editMemDispMode before the screen
        // is shown.
        if( phase_ == 10 ) {
            SetMemberChangeList();
            editMemDispMode = 0;
        }

        // Soft labels by phase: phase 0 uses entries 0 and 2, or 0 twice when isSoccerForm is
        // true. Phase 6 uses 6 and 2 and resets emdm_cnt, phase 7 uses 11 and 2, and phase 1 uses
        // 0 and 2. Other phases keep their labels.
        if( phase_ == 0 ) {
            data.FormationData.UpdateStamemRole();
            if( !isSoccerForm ) {
                bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
                frm.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
            } else {
                bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
                frm.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[0], null, null);
            }
        }
        else if( phase_ == 6 ) {
            bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
            frm.SetSoftLabel(main.AppData.softLabels_[6], main.AppData.softLabels_[2], null, null);
            emdm_cnt = 0;
        }
        else if( phase_ == 7 ) {
            bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
            frm.SetSoftLabel(main.AppData.softLabels_[11], main.AppData.softLabels_[2], null, null);
        }
        else if( phase_ == 1 ) {
            bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
            frm.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
        }
        
        if( phase_ == 0 ) {
            // Moves the cursor et_cur[1] onto the selected formation and scrolls its row into
            // view, with three formations per row and three rows shown. For example, index 10 is
            // row 3; with scrollValue_ 0, 0+3 <= 3, so scrollValue_ becomes 3-3+1 = 1 and rows 1
            // to 3 are shown. A formation not in the list leaves both unchanged.
            data.FormationData fr = apdat_.formationData_[selectFormationId_];
            int indexSmp = editTest_formation.IndexOf(fr);
            if( indexSmp >= 0 ) {
                et_cur[1] = indexSmp;
                
                // スクロール座標位置補正
                int viewNum = 3;
                if( scrollValue_ > et_cur[1]/3 ) {
                    scrollValue_ = et_cur[1]/3;
                }
                if( scrollValue_ + viewNum <= et_cur[1]/3 ) {
                    scrollValue_ = (et_cur[1]/3) - viewNum + 1;
                }
                
            }
        }else if( phase_ == 9 ) {
            // Phase 9 applies the same cursor and scroll adjustment as phase 0.
            data.FormationData fr = apdat_.formationData_[selectFormationId_];
            int indexSmp = editTest_formation.IndexOf(fr);
            if( indexSmp >= 0 ) {
                et_cur[1] = indexSmp;
                
                // スクロール座標位置補正
                int viewNum = 3;
                if( scrollValue_ > et_cur[1]/3 ) {
                    scrollValue_ = et_cur[1]/3;
                }
                if( scrollValue_ + viewNum <= et_cur[1]/3 ) {
                    scrollValue_ = (et_cur[1]/3) - viewNum + 1;
                }
                
            }
        }
        
        
        // The size check keeps ElementAt in range. The label is entry 12 or 13 of softLabels_,
        // depending on BitUtil.Check of flag_ with 2.
        if( phase_ == 1 && et_cur[1] < editTest_formation.Size() ) {
            data.FormationData fr = (data.FormationData)editTest_formation.ElementAt(et_cur[1]);
            if( BitUtil.Check(fr.flag_, 2) ) {
                bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
                frm.SetSoftLabel(main.AppData.softLabels_[12], main.AppData.softLabels_[2], null, null);
            } else {
                bririlin.unity.form.FormBase frm = formMan_.GetTopForm();
                frm.SetSoftLabel(main.AppData.softLabels_[13], main.AppData.softLabels_[2], null, null);
            }
        }
    }

    public void SetMemberChangeList()
    {
        // Rebuilds the edit lists from the selected formation as entries of {formation_[i][0],
        // formation_[i][1], i}. Row 0 is always the goalkeeper. Other rows are sorted by
        // formation_[i][1]: 6-8 go to editTest_df, 3-5 to editTest_mf, 0-2 to editTest_fw, and
        // other values to no list. dispNum 4 is the size above which a group may be split.
        const int dispNum = 4;
        
        // リストのリセット処理
        if( editTest_fw.Size() > 0 ) {
            editTest_fw.RemoveAllElements();
        }
        if( editTest_mf.Size() > 0 ) {
            editTest_mf.RemoveAllElements();
        }
        if( editTest_df.Size() > 0 ) {
            editTest_df.RemoveAllElements();
        }
        if( editTest_gk.Size() > 0 ) {
            editTest_gk.RemoveAllElements();
        }
        if( editTest_temp.Size() > 0 ) {
            editTest_temp.RemoveAllElements();
        }
        if( editTest_category.Size() > 0 ) {
            editTest_category.RemoveAllElements();
        }

        // formation_ needs at least one row, because row 0 is read without a check.
        int[][] fomation = apdat_.formationData_[selectFormationId_].formation_;

        // ゴールキーパー選出
        editTest_gk.AddElement( new int[]{fomation[0][0], fomation[0][1], 0} );
        for( int i = 1; i < fomation.Length; i++ ) {
            
            if( fomation[i][1] >= 6 && fomation[i][1] <= 8 ) {
                editTest_df.AddElement( new int[]{fomation[i][0], fomation[i][1], i} );
            }
            if( fomation[i][1] >= 3 && fomation[i][1] <= 5 ) {
                editTest_mf.AddElement( new int[]{fomation[i][0], fomation[i][1], i} );
            }
                 
            if( fomation[i][1] >= 0 && fomation[i][1] <= 2 ) {
                editTest_fw.AddElement( new int[]{fomation[i][0], fomation[i][1], i} );
            }
        }

        // An empty group gets a placeholder {0,0,-1}, with -1 where a row index would be, so each
        // group has at least one entry.
        if( editTest_df.Size() == 0 ) editTest_df.AddElement( new int[]{0, 0, -1} );
        if( editTest_mf.Size() == 0 ) editTest_mf.AddElement( new int[]{0, 0, -1} );
        if( editTest_fw.Size() == 0 ) editTest_fw.AddElement( new int[]{0, 0, -1} );


        // 昇順熱(DFMF)
        for( int i = 0; i < editTest_df.Size()-1; i++ ) {
            // Exchange sort, ascending. A group of at most dispNum is ordered by [0] and then [1].
            // A larger group is ordered by [1] and then [0], which puts entries with the same code
            // together with the highest code last, as the split below needs. For example, df codes
            // 6,8,7,6,8 become 6,6,7,8,8.
            for( int i2 = editTest_df.Size()-1; i2 > i; i2--) {
                int[] buf  = (int[])editTest_df.ElementAt(i);
                int[] buf2 = (int[])editTest_df.ElementAt(i2);
                if( editTest_df.Size() <= dispNum ) {
                    if( buf2[0] < buf[0] || 
                        (buf2[0] == buf[0] && buf2[1] < buf[1]) ) {

                        editTest_df.SetElementAt(buf2, i);
                        editTest_df.SetElementAt(buf, i2);
                    }
                } else {
                    // 行ならば番号が若い方
                    if( buf2[1] < buf[1] || 
                        (buf2[1] == buf[1] && buf2[0] < buf[0]) ) {

                        editTest_df.SetElementAt(buf2, i);
                        editTest_df.SetElementAt(buf, i2);
                    }
                }
            }
        }
        for( int i = 0; i < editTest_mf.Size()-1; i++ ) {
            for( int i2 = editTest_mf.Size()-1; i2 > i; i2--) {
                int[] buf  = (int[])editTest_mf.ElementAt(i);
                int[] buf2 = (int[])editTest_mf.ElementAt(i2);

                if( editTest_mf.Size() <= dispNum ) {
                    if( buf2[0] < buf[0] || 
                        (buf2[0] == buf[0] && buf2[1] < buf[1]) ) {

                        editTest_mf.SetElementAt(buf2, i);
                        editTest_mf.SetElementAt(buf, i2);
                    }
                } else {
                    if( buf2[1] < buf[1] || 
                        (buf2[1] == buf[1] && buf2[0] < buf[0]) ) {

                        editTest_mf.SetElementAt(buf2, i);
                        editTest_mf.SetElementAt(buf, i2);
                    }
                }
            }
        }
        for( int i = 0; i < editTest_fw.Size()-1; i++ ) {
            for( int i2 = editTest_fw.Size()-1; i2 > i; i2--) {
                int[] buf  = (int[])editTest_fw.ElementAt(i);
                int[] buf2 = (int[])editTest_fw.ElementAt(i2);
                               
                if( editTest_fw.Size() <= dispNum ) {
                    if( buf2[0] < buf[0] || 
                        (buf2[0] == buf[0] && buf2[1] < buf[1]) ) {
                        editTest_fw.SetElementAt(buf2, i);
                        editTest_fw.SetElementAt(buf, i2);
                    }
                } else {
                    if( buf2[1] < buf[1] || 
                        (buf2[1] == buf[1] && buf2[0] < buf[0]) ) {

                        editTest_fw.SetElementAt(buf2, i);
                        editTest_fw.SetElementAt(buf, i2);
                    }
                }
            }
        }

        // If any group exceeds dispNum, editTest_team gets a fifth slot for one split-off part;
        // otherwise it holds only gk, df, mf and fw. isCompleted false means a split may still
        // happen.
        bool isCompleted = true;
        // 表示にはみ出ていた場合
        int viewLen = 4;
        if( editTest_df.Size() > dispNum || 
            editTest_mf.Size() > dispNum ||
            editTest_fw.Size() > dispNum ) {
            viewLen = 5;
            isCompleted = false;
        }
        editTest_team = new java.util.Vector[viewLen];

        int i3 = 0;
        // editTest_category gets one marker per part: 0 goalkeeper, 1 df, 2 mf, 3 fw. A split
        // group adds its marker twice.
        editTest_category.AddElement(new java.lang.JInteger(0));
        editTest_team[i3++] = editTest_gk;
        
        editTest_category.AddElement(new java.lang.JInteger(1));
        // Only the first oversized group in the order df, mf, fw is split, since isCompleted
        // becomes true afterwards and editTest_temp is shared. Entries are taken from the back,
        // highest code first, and inserted at the front of editTest_temp so their order is kept.
        // The loop stops at 5 moved, at one entry left, or after a pass once the group is down to
        // 5. For example, codes 6,6,7,7,8,8,8 move the three 8s and leave four entries.
        if( editTest_df.Size() > dispNum && !isCompleted ) {
            for( int i = 0; i < 3; i++) {
                for( int i2 = editTest_df.Size()-1; i2 >= 0; i2--) {
                    int [] buf = (int[])editTest_df.ElementAt(i2);
                    if( buf[1] == (8-i) ) {
                        editTest_temp.InsertElementAt(editTest_df.ElementAt(i2), 0);
                        editTest_df.RemoveElementAt(i2);
                    }
                    if( editTest_temp.Size() == 5 ) {
                        break;
                    }
                    if( editTest_df.Size() == 1 ) {
                        break;
                    }
                }
                if( editTest_temp.Size() == 5 ) {
                    break;
                }
                if( editTest_temp.Size() > 0 && editTest_df.Size() <= 5 ) {
                    break;
                }
            }
            editTest_category.AddElement(new java.lang.JInteger(1));
            if( editTest_temp.Size() > 0 ) {
                // The split-off part is placed in editTest_team before the rest of its group.
                editTest_team[i3++] = editTest_temp; 
            }
            editTest_team[i3++] = editTest_df;
            isCompleted = true;
        } else {
            editTest_team[i3++] = editTest_df;
        }

        editTest_category.AddElement(new java.lang.JInteger(2));
        // The midfield split works the same way but takes codes 5, then 4, then 3.
        if( editTest_mf.Size() > dispNum && !isCompleted ) {
            for( int i = 0; i < 3; i++) {
                for( int i2 = editTest_mf.Size()-1; i2 >= 0; i2--) {
                    int [] buf = (int[])editTest_mf.ElementAt(i2);
                    if( buf[1] == (5-i) ) {
                        editTest_temp.InsertElementAt(editTest_mf.ElementAt(i2), 0);
                        editTest_mf.RemoveElementAt(i2);
                    }
                    if( editTest_temp.Size() == 5 ) {
                        break;
                    }
                    if( editTest_mf.Size() == 1 ) {
                        break;
                    }
                }
                if( editTest_temp.Size() == 5 ) {
                    break;
                }
                if( editTest_temp.Size() > 0 && editTest_mf.Size() <= 5 ) {
                    break;
                }
            }
            editTest_category.AddElement(new java.lang.JInteger(2));
            if( editTest_temp.Size() > 0 ) {
                editTest_team[i3++] = editTest_temp;
            }
            editTest_team[i3++] = editTest_mf;
            isCompleted = true;
        } else {
            editTest_team[i3++] = editTest_mf;
        }

        editTest_category.AddElement(new java.lang.JInteger(3));
        // The forward split works the same way but takes codes 2, then 1, then 0.
        if( editTest_fw.Size() > dispNum && !isCompleted ) {
            for( int i = 0; i < 3; i++) {
                for( int i2 = editTest_fw.Size()-1; i2 >= 0; i2--) {
                    int [] buf = (int[])editTest_fw.ElementAt(i2);
                    if( buf[1] == (2-i) ) {
                        editTest_temp.InsertElementAt(editTest_fw.ElementAt(i2), 0);
                        editTest_fw.RemoveElementAt(i2);
                    }
                    if( editTest_temp.Size() == 5 ) {
                        break;
                    }
                    if( editTest_fw.Size() == 1 ) {
                        break;
                    }
                }
                if( editTest_temp.Size() == 5 ) {
                    break;
                }
                if( editTest_temp.Size() > 0 && editTest_fw.Size() <= 5 ) {
                    break;
                }
            }
            editTest_category.AddElement(new java.lang.JInteger(3));
            if( editTest_temp.Size() > 0 ) {
                editTest_team[i3++] = editTest_temp;
            }
            editTest_team[i3++] = editTest_fw;
            isCompleted = true;
        } else {
            // When no split is made, the forward group takes the last slot as a whole.
            editTest_team[i3++] = editTest_fw;
        }
    }

}
}
