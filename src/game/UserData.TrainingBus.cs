/*
 * Lays out formation markers for an edit screen, builds and reshuffles a grid of training areas
 * with their players and balls, picks a tenant for a player by charm-weighted roulette, and drives
 * a bus along waypoints. Init_bus queues one waypoint. Update_bus moves the bus until it reaches
 * the last waypoint, then calls SetTrainingData3. That call snapshots member ids, allocates
 * tAreas_ and tModeList_ sized by save_tAreaRootNum_, and runs SetTrainingCommonMethod(true).
 * ChangeTraining later reruns the common method with false, reusing the same tPlayers_, so
 * SetTrainingData3 must run first. Update_training and Draw_training then tick and draw every area
 * plus tp_svisor_.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using java.util;
using java.lang;
using data;
using bririlin.unity.m3d4.util3d;
using form;

namespace game
{
	public partial class UserData
	{
		/// <summary>
		/// Fills editForPos (own side) and editForPosEnemy with rows of [x, y, original slot index]
		/// in screen space. An origin is chosen from phase_ and isSoccerForm, and each formation
		/// grid cell is mapped into an EDIT_FOR_W by EDIT_FOR_H box at that origin. In two phases,
		/// two markers are then moved toward each other's places. Both arrays are finally ordered
		/// by y. Each array needs at least as many rows as its formation.
		/// </summary>
		public void SetEditForPos(bool isSoccerForm)
		{
			isSoccerForm_ = isSoccerForm;

			TeamData myTData = apdat_.tData_[gm_.teamId_[0]];
			TeamData enemyTData = apdat_.tData_[gm_.teamId_[1]];
			int[][] forPos = null;
			int[][] forPos2 = null;
			// Own formation comes from the edit list at et_cur[1], except in phases 11 and 12,
			// where selectFormationId_ replaces it; the enemy always uses its team's formation.
			FormationData fData = (FormationData)editTest_formation.ElementAt(et_cur[1]);
			forPos = fData.formation_;
			FormationData fData2 = apdat_.formationData_[enemyTData.formation_];
			forPos2 = fData2.formation_;
			
			if (phase_ == 11 || phase_ == 12){
				forPos = apdat_.formationData_[selectFormationId_].formation_;
			}

			int baseX1 = 0;
			int baseY1 = 0;
			int baseX2 = 0;
			int baseY2 = 0;
			// Reused as scratch for each marker's computed screen position in every loop below.
			int baseX1_ = baseX1;
			int baseY1_ = baseY1;
			
			// Both teams' physical parameters are copied only in phases 14 to 16.
			if (phase_ == 14 || phase_ == 15 || phase_ == 16){
				SetPlayerParam(myTData.warP_paramPhysical_, enemyTData.warP_paramPhysical_);
			}
			if (!isSoccerForm){
				baseX1 = EDIT_POS_FOR_F[0][0];
				baseY1 = EDIT_POS_FOR_F[0][1];
				if (phase_ == 1){
					baseY1 = EDIT_POS_FOR_F[1][1];
				} else if (phase_ == 9){
					// In these phases the origin is not fixed: phaseCnt_ over 0..4 is paired with
					// two end rows, so baseY1 slides between them as the phase counter advances.
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[0][1], EDIT_POS_FOR_F[1][1], true);
				} else if (phase_ == 11){
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[1][1], EDIT_POS_FOR_F[0][1], true);
				} else if (phase_ == 12){
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[1][1], EDIT_POS_FOR_F[0][1], true);
				} else if (phase_ == 4) {
					baseY1 = EDIT_POS_FOR_F[1][1];
				} else if (phase_ == 6) {
					baseY1 = EDIT_POS_FOR_M[1][1];
				} else if (phase_ == 7) {
					baseY1 = EDIT_POS_FOR_M[1][1];
				} else if (phase_ == 8) {
					baseY1 = EDIT_POS_FOR_M[1][1];
				} else if (phase_ == 10) {
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_M[0][1], EDIT_POS_FOR_M[1][1], true);
				} else if (phase_ == 13) {
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_M[1][1], EDIT_POS_FOR_M[0][1], true);
				}
			} else {
				// In soccer form the enemy origin gets its own y here; baseX2 stays 0 unless
				// phase_ is 14 to 16, where both origins move horizontally in opposite tables.
				baseX1 = EDIT_POS_FOR_F[1][0];
				baseY1 = EDIT_POS_FOR_F[1][1];
				baseY2 = EDIT_POS_FOR_F[1][1];
				if (phase_ == 6) {
					baseY1 = EDIT_POS_FOR_M[1][1];
				} else if (phase_ == 7) {
					baseY1 = EDIT_POS_FOR_M[1][1];
				} else if (phase_ == 8) {
					baseY1 = EDIT_POS_FOR_M[1][1];
				} else if (phase_ == 10) {
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_F[1][1], EDIT_POS_FOR_M[1][1], true);
				} else if (phase_ == 13) {
					baseY1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_M[1][1], EDIT_POS_FOR_F[1][1], true);
				}
				if (phase_ == 14) {
					baseX1 = EDIT_POS_FOR_ENE[1][0];
					baseY1 = EDIT_POS_FOR_ENE[1][1];
					baseX2 = EDIT_POS_ENE_FOR[1][0];
					baseY2 = EDIT_POS_ENE_FOR[1][1];
				} else if (phase_ == 15) {
					baseX1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_ENE[0][0], EDIT_POS_FOR_ENE[1][0], true);
					baseX2 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_ENE_FOR[0][0], EDIT_POS_ENE_FOR[1][0], true);
				} else if (phase_ == 16) {
					baseX1 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_FOR_ENE[1][0], EDIT_POS_FOR_ENE[0][0], true);
					baseX2 = GameUtil.RateConvert(phaseCnt_, 0, 4, EDIT_POS_ENE_FOR[1][0], EDIT_POS_ENE_FOR[0][0], true);
				}
			}
			
			// Slot 0 skips grid mapping: its grid fields become -1 and it is placed at a fixed
			// offset of (+8, +47) from the origin. Other slots read forPos[i] as [row, col] on a
			// 0..9 grid.
			for (int i = 0; i < forPos.Length; i++)
			{
				if (i == 0)
				{
					editForPos[i][0] = -1;
					editForPos[i][1] = -1;
					editForPos[i][2] = i;
				}
				else
				{
					editForPos[i][0] = forPos[i][0];
					editForPos[i][1] = forPos[i][1];
					editForPos[i][2] = i;
				}

				if (i == 0)
				{
					baseX1_ = baseX1 + 8;
					baseY1_ = baseY1 + 47;
				}
				else
				{
					// Column maps to x right-to-left: col 0 lands at baseX1 + EDIT_FOR_W - 1 -
					// POPUPMEM_ID_FANACT_START, col 9 at baseX1 + POPUPMEM_ID_FANACT_START. Row 0
					// maps to the top, 2 below baseY1. The -8/+5 nudge is applied afterward.
					baseX1_ = GameUtil.RateConvert(editForPos[i][1], 0, 9, baseX1 + EDIT_FOR_W - 1 - POPUPMEM_ID_FANACT_START, baseX1 + POPUPMEM_ID_FANACT_START, true);
					baseY1_ = GameUtil.RateConvert(editForPos[i][0], 0, 9, baseY1 + 2, baseY1 + EDIT_FOR_H - 1 - 2, true);
					baseX1_ -= 8;
					baseY1_ += 5;
				}
				editForPos[i][0] = baseX1_;
				editForPos[i][1] = baseY1_;
			}
			
			// The enemy is mirrored: its slot 0 sits at the right edge, columns run left-to-right,
			// rows run bottom-to-top, and the nudge is +8/-5.
			for (int i = 0; i < forPos2.Length; i++)
			{
				if (i == 0)
				{
					editForPosEnemy[i][0] = -1;
					editForPosEnemy[i][1] = -1;
					editForPosEnemy[i][2] = i;
				}
				else
				{
					editForPosEnemy[i][0] = forPos2[i][0];
					editForPosEnemy[i][1] = forPos2[i][1];
					editForPosEnemy[i][2] = i;
				}

				if (i == 0)
				{
					baseX1_ = baseX2 + EDIT_FOR_W - 8;
					baseY1_ = baseY2 + 47;
				}
				else
				{
					baseX1_ = GameUtil.RateConvert(editForPosEnemy[i][1], 0, 9, baseX2 + POPUPMEM_ID_FANACT_START, baseX2 + EDIT_FOR_W - 1 - POPUPMEM_ID_FANACT_START, true);
					baseY1_ = GameUtil.RateConvert(editForPosEnemy[i][0], 0, 9, baseY2 + EDIT_FOR_H - 1 - 2, baseY2 + 2, true);
					baseX1_ += 8;
					baseY1_ -= 5;
				}
				editForPosEnemy[i][0] = baseX1_;
				editForPosEnemy[i][1] = baseY1_;
			}
			
			// Before sorting, row index equals slot index, so memberA[2] and memberB[2] address
			// editForPos directly. et_cur[5] and et_cur[6] pick a list by tens digit and an entry
			// by units digit, e.g. 23 is list 2, entry 3.
			if (phase_ == 8) {
					
				int[] memberA = (int[])editTest_team[et_cur[5]/10].ElementAt(et_cur[5]%10);
				int[] memberB = (int[])editTest_team[et_cur[6]/10].ElementAt(et_cur[6]%10);
				
				int idxA=memberA[2];
				int idxB=memberB[2];
				
				int a_x = editForPos[idxA][0];
				int b_x = editForPos[idxB][0];
				int a_y = editForPos[idxA][1];
				int b_y = editForPos[idxB][1];
				
				
				// Over phaseCnt_ 0..6 each marker's position is mapped from its own start toward
				// the other's, so the two cross over.
				editForPos[idxA][0] = GameUtil.RateConvert(phaseCnt_, 0, 6, a_x, b_x, true);
				editForPos[idxA][1] = GameUtil.RateConvert(phaseCnt_, 0, 6, a_y, b_y, true);
				
				editForPos[idxB][0] = GameUtil.RateConvert(phaseCnt_, 0, 6, b_x, a_x, true);
				editForPos[idxB][1] = GameUtil.RateConvert(phaseCnt_, 0, 6, b_y, a_y, true);

			} else if (phase_ == 4) {
				
				// et_cur[2] and et_cur[3] encode grid cells as row*10+col, e.g. 37 is row 3, col
				// 7. The search skips slot 0, whose grid fields no longer hold a cell.
				int idxA = -1;
				int idxB = -1;
				
				for (int i = 1; i < forPos.Length; i++) {
					if (forPos[i][0] == et_cur[2]/10 && forPos[i][1] == et_cur[2]%10) {
						idxA = i;
					}
					if (forPos[i][0] == et_cur[3]/10 && forPos[i][1] == et_cur[3]%10) {
						idxB = i;
					}
				}
				
				int a_x = 0;
				int b_x = 0;
				int a_y = 0;
				int b_y = 0;
				if (idxA != -1) {
					a_x = editForPos[idxA][0];
					a_y = editForPos[idxA][1];
				} else {
					baseX1_ = GameUtil.RateConvert(et_cur[2] % 10, 0, 9, baseX1 + EDIT_FOR_W - 1 - POPUPMEM_ID_FANACT_START, baseX1 + POPUPMEM_ID_FANACT_START, true);
					baseY1_ = GameUtil.RateConvert(et_cur[2] / 10, 0, 9, baseY1 + 2, baseY1 + EDIT_FOR_H - 1 - 2, true);
					baseX1_ -= 8;
					baseY1_ += 5;
					
					a_x = baseX1_;
					a_y = baseY1_;
				}
				if (idxB != -1)
				{
					b_x = editForPos[idxB][0];
					b_y = editForPos[idxB][1];
				}
				else
				{
					baseX1_ = GameUtil.RateConvert(et_cur[3] % 10, 0, 9, baseX1 + EDIT_FOR_W - 1 - POPUPMEM_ID_FANACT_START, baseX1 + POPUPMEM_ID_FANACT_START, true);
					baseY1_ = GameUtil.RateConvert(et_cur[3] / 10, 0, 9, baseY1 + 2, baseY1 + EDIT_FOR_H - 1 - 2, true);
					baseX1_ -= 8;
					baseY1_ += 5;
					
					b_x = baseX1_;
					b_y = baseY1_;
				}

				if (idxA != -1)
				{
					editForPos[idxA][0] = GameUtil.RateConvert(phaseCnt_, 0, 6, a_x, b_x, true);
					editForPos[idxA][1] = GameUtil.RateConvert(phaseCnt_, 0, 6, a_y, b_y, true);
				}
				if (idxB != -1)
				{
					editForPos[idxB][0] = GameUtil.RateConvert(phaseCnt_, 0, 6, b_x, a_x, true);
					editForPos[idxB][1] = GameUtil.RateConvert(phaseCnt_, 0, 6, b_y, a_y, true);
				}
			}
			
			// Exchange sort by y ascending, swapping all three fields together so each slot index
			// travels with its coordinates.
			for (int i = 0; i < editForPos.Length - 1; i++) {
							
				for (int j = editForPos.Length - 1; j > i; j--) {
					if (editForPos[i][1] > editForPos[j][1]) {
						// ソートを行う.
						int tmp2_ = editForPos[j][0];
						editForPos[j][0] = editForPos[i][0];
						editForPos[i][0] = tmp2_;
						
				 		tmp2_ = editForPos[j][1];
						editForPos[j][1] = editForPos[i][1];
						editForPos[i][1] = tmp2_;
				 		
				 		tmp2_ = editForPos[j][2];
						editForPos[j][2] = editForPos[i][2];
						editForPos[i][2] = tmp2_;
					}
				}
			}
			
			for (int i = 0; i < editForPosEnemy.Length - 1; i++) {
							
				for (int j = editForPosEnemy.Length - 1; j > i; j--) {
					if (editForPosEnemy[i][1] > editForPosEnemy[j][1]) {
						// ソートを行う.
						int tmp2_ = editForPosEnemy[j][0];
						editForPosEnemy[j][0] = editForPosEnemy[i][0];
						editForPosEnemy[i][0] = tmp2_;
						
				 		tmp2_ = editForPosEnemy[j][1];
						editForPosEnemy[j][1] = editForPosEnemy[i][1];
						editForPosEnemy[i][1] = tmp2_;
				 		
				 		tmp2_ = editForPosEnemy[j][2];
						editForPosEnemy[j][2] = editForPosEnemy[i][2];
						editForPosEnemy[i][2] = tmp2_;
					}
				}
			}
			
		}

		/// <summary>
		/// Builds training state from scratch: ids of memberPDataist_ in list order, a
		/// save_tAreaRootNum_ by 4 grid of areas, then player placement, then state 11 on every
		/// area.
		/// </summary>
		public void SetTrainingData3()
		{
			// アウトフィールドメンバー
			pDataIdOlderList_ = new int[memberPDataist_.Size()];
			for (int i = 0; i < pDataIdOlderList_.Length; i++)
			{
				PlayerData pData = (PlayerData)memberPDataist_.ElementAt(i);

				pDataIdOlderList_[i] = pData.id_;
			}

			// Later code reads this saved count, not tAreaRootNum_, so array sizes and side splits
			// stay consistent even if tAreaRootNum_ changes.
			save_tAreaRootNum_ = tAreaRootNum_;
			tAreas_ = JTool.MakeArray<TArea[][]>(new int[]{save_tAreaRootNum_,4});
			tModeList_ = JTool.MakeArray<int[][]>(new int[]{save_tAreaRootNum_,4});

			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j] = new TArea();
					tAreas_[i][j].Init(i, j);

				}
			}

			SetTrainingCommonMethod(true);
			
		    trainig_appearWait = 0;

			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j].ChangeState(11);
				}
			}
		}

		/// <summary>
		/// Assigns players to areas and balls to groups. With isInit true it first creates one
		/// TPlayer per saved id; with false it keeps existing TPlayers and their priorities and
		/// roles, but re-picks modes, placement and balls.
		/// </summary>
		public void SetTrainingCommonMethod(bool isInit)
		{
			for (int i = 0; i < tenants_.Length; i++)
			{
				if (tenants_[i].useTPlayers_.Size() > 0)
				{
					tenants_[i].useTPlayers_.RemoveAllElements();
				}
			}

			if (isInit) // 初期化時
			{
				tPlayers_ = new TPlayer[pDataIdOlderList_.Length];
				
			    for (int i = 0; i < tPlayers_.Length; i++)
			    {
					PlayerData player = apdat_.pData_[pDataIdOlderList_[i]];
					
					tPlayers_[i] = new TPlayer(1);
					tPlayers_[i].Init_training(i, player.id_);

					int idx = memberPDataist_.IndexOf(player);
					
					// Members in the first 11 places of memberPDataist_ draw priority from the
					// smaller Random(40) bound, so they tend to sort ahead in the ascending
					// priority sort below.
					if (idx < 11)
					{
						tPlayers_[i].trainingPriority_ = GameUtil.Random(40);
					}
					else
					{
						tPlayers_[i].trainingPriority_ = GameUtil.Random(100);
					}
					
					player.SetGameData(tPlayers_[i]);
					
					if (BitUtil.Check(player.flag_, 2))
					{
						tPlayers_[i].role_ = 0;
					}
					else
					{
						tPlayers_[i].role_ = 3;
					}
				}

				if (restTPlayers_.Size() > 0)
				{
					restTPlayers_.RemoveAllElements();
				}
			}

			// Players with flag bit 2 are counted per side. The first half of the id list is side
			// 0 and the rest side 1, or everyone is side 0 when there is one root. With 23 ids,
			// 23/2 = 11, so indices 0..10 are side 0.
			int mineKeeper = 0;
		    int enemyKeeper = 0;
			for (int i = 0; i < pDataIdOlderList_.Length; i++)
			{
				PlayerData player = apdat_.pData_[pDataIdOlderList_[i]];
				
				if (BitUtil.Check(player.flag_, 2))
				{
					if (i < pDataIdOlderList_.Length/2 || save_tAreaRootNum_ == 1)
					{
						mineKeeper++;
					}
					else
					{
						enemyKeeper++;
					}
				}
			}

			// Column 0 is always mode 5 and column 1 mode 4. Columns 2 and 3 draw from
			// TMODE_KEEPER while the row's counter is positive, and each draw of mode 3 uses one
			// count. Every row other than 1 reads mineKeeper.
			for (int i = 0; i < tModeList_.Length; i++)
			{
				for (int j = 0; j < tModeList_[i].Length; j++)
				{
					if (j == 1)
					{
						tModeList_[i][j] = 4;
					}
					else if (j == 0)
					{
						tModeList_[i][j] = 5;
					}
					else
					{
						int tmpKeeper = mineKeeper;
						if (i == 1)
						{
							tmpKeeper = enemyKeeper;
						}

						int r = 0;
						if (tmpKeeper > 0) 
						{
							r =  GameUtil.Random(TMODE_KEEPER.Length);
							tModeList_[i][j] = TMODE_KEEPER[r];
							if (tModeList_[i][j] == 3)
							{
								if (i == 0)
								{
									mineKeeper--;
								}
								else
								{
									enemyKeeper--;
								}
							}
						}
						else
						{
							r =  GameUtil.Random(TMODE_NONKEEPER.Length);
							tModeList_[i][j] = TMODE_NONKEEPER[r];
						}
					}
				}
			}
			
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j].SetTrainingArea(tModeList_[i][j]);
				}
			}

			// Per-side pools split as the counts above were. The pools are indexed by area row, so
			// there can be at most two rows.
			Vector[] tPlayerList_ = new Vector[2];
			tPlayerList_[0] = new Vector();
			tPlayerList_[1] = new Vector();

			int[] forceTPlayerList_ = new int[2];
					
			for (int i=0; i<tPlayers_.Length; i++)
			{
				TPlayer tPlayer = tPlayers_[i];

				if (i < tPlayers_.Length/2 || save_tAreaRootNum_ == 1)
				{
					tPlayerList_[0].AddElement(tPlayer);
				}
				else
				{
					tPlayerList_[1].AddElement(tPlayer);
				}
			}
			// Side sizes before any removal are kept; the waiting quota further down is based on
			// them.
			forceTPlayerList_[0] = tPlayerList_[0].Size();
			forceTPlayerList_[1] = tPlayerList_[1].Size();
					
			// Each mode-3 area takes one role-0 player, searched from the end of its side's pool,
			// into its first group.
			for (int i = 0; i < tModeList_.Length; i++)
			{
				for (int j = 0; j < tModeList_[i].Length; j++)
				{
					if (tModeList_[i][j] != 3) continue;

					for (int k = tPlayerList_[i].Size() - 1; k >= 0; k--)
					{
						TPlayer tmpTPlayer = (TPlayer)tPlayerList_[i].ElementAt(k);

						if (tmpTPlayer.role_ != 0) continue;

						tAreas_[i][j].tGroupAreas_[0].tPlayerList_.AddElement(tmpTPlayer);
						tPlayerList_[i].RemoveElementAt(k);
						
						break;
					}
				}
			}

			// Ascending sort by trainingPriority_, so the lowest values are placed first below.
			for (int i = 0; i < tPlayerList_.Length; i++)
			{
				for (int j = 0; j < tPlayerList_[i].Size() - 1; j++)
				{
					for (int k = tPlayerList_[i].Size() - 1; k > j; k--)
					{
						TPlayer tplayer_1 = (TPlayer)tPlayerList_[i].ElementAt(j);
						TPlayer tplayer_2 = (TPlayer)tPlayerList_[i].ElementAt(k);

						if (tplayer_2.trainingPriority_ < tplayer_1.trainingPriority_)
						{
						    // ソートを行う.
							tPlayerList_[i].SetElementAt(tplayer_2, j);
							tPlayerList_[i].SetElementAt(tplayer_1, k);
					    }
					}
				}
			}

			int minus = 0;
		    for (int j = 0; j < tModeList_.Length; j++)
			{
				int activeCnt = 0;
			    int max7 = 0;
				
				// Quota of players to place per side by policy: half, all, or a fifth, by integer
				// division. For 11 players that is 5, 11 or 2.
				if (selectTrainingPolicy_ == 0)
				{
					max7 = (tPlayerList_[j].Size()*50/100);
				}
			    else if (selectTrainingPolicy_ == 1)
				{
					max7 = (tPlayerList_[j].Size()*100/100);
				}
			    else if (selectTrainingPolicy_ == 2)
				{
					max7 = (tPlayerList_[j].Size()*20/100);
				}
				
			    // Columns in mode 4 or 5 are skipped. Each other area offers up to GetAreaMaxNum
			    // slots, and each slot goes to the first group under its group cap. A slot where
			    // no group has room is used up without placing anyone. Reaching the quota leaves
			    // the side.
			    for (int k = 0; k < tModeList_[j].Length; k++)
				{
					if (tModeList_[j][k] == 4
					|| tModeList_[j][k] == 5) continue;
					
					int area_cnt = tAreas_[j][k].GetAreaMaxNum(tModeList_[j][k]);
					
					for (int l = 0; l < area_cnt && tPlayerList_[j].Size() > 0; l++)
					{
						int groupMax = TGroupArea.GetAreaMaxNum(tModeList_[j][k]);

						for (int m = 0; m < tAreas_[j][k].tGroupAreas_.Length; m++)
						{
							if (tAreas_[j][k].tGroupAreas_[m].tPlayerList_.Size() < groupMax)
							{
							    tAreas_[j][k].tGroupAreas_[m].tPlayerList_.AddElement(tPlayerList_[j].FirstElement());
							    tPlayerList_[j].RemoveElementAt(0);

							    activeCnt++;

							    break;
							}
						}

						if (activeCnt >= max7) break;
					}

					if (activeCnt >= max7) break;
				}
			}
		    
			// シルエットが２の倍数ではない場合の処理
			for (int j = 0; j < tModeList_.Length; j++)
			{
				// Groups in mode 0 or 1 with an odd count, and mode-3 groups with exactly one
				// player, give their front player back to the side's pool.
				for (int k = 0; k < tModeList_[j].Length; k++)
				{
					for (int m = 0; m < tAreas_[j][k].tGroupAreas_.Length; m++)
					{
						if (tModeList_[j][k] == 0
						 || tModeList_[j][k] == 1)
						{
							if (tAreas_[j][k].tGroupAreas_[m].tPlayerList_.Size() % 2 == 1)
							{
								TPlayer tmpPlayer1 = (TPlayer)tAreas_[j][k].tGroupAreas_[m].tPlayerList_.FirstElement();

								tAreas_[j][k].tGroupAreas_[m].tPlayerList_.RemoveElementAt(0);

								tPlayerList_[j].AddElement(tmpPlayer1);
							}
						}

						if (tModeList_[j][k] == 3)
						{
							if (tAreas_[j][k].tGroupAreas_[m].tPlayerList_.Size() == 1)
							{
								TPlayer tmpPlayer1 = (TPlayer)tAreas_[j][k].tGroupAreas_[m].tPlayerList_.FirstElement();

								tAreas_[j][k].tGroupAreas_[m].tPlayerList_.RemoveElementAt(0);

								tPlayerList_[j].AddElement(tmpPlayer1);
							}
						}
					}
				}
			}

			// 残りの選手を待機メンバーに配属する
			int r_ = 0;
		    for (int i = 0; i < tPlayerList_.Length; i++)
			{
				int mineSilent = 0;

			    if (selectTrainingPolicy_ == 0)
				{
					mineSilent = (forceTPlayerList_[i]*5/10);
				}
				else if (selectTrainingPolicy_ == 2)
				{
					mineSilent = (forceTPlayerList_[i]*8/10);
				}

				// This chain sets the final value: half the original side size for policy 0, none
				// for policy 1, 80% for policy 2. For 11 players that gives 5, 0 or 8.
				if (selectTrainingPolicy_ == 0)
				{
					mineSilent = (forceTPlayerList_[i]*50/100);
				}
			    else if (selectTrainingPolicy_ == 1)
				{
					mineSilent = (forceTPlayerList_[i]*0/100);
				}
			    else if (selectTrainingPolicy_ == 2)
				{
					mineSilent = (forceTPlayerList_[i]*80/100);
				}
				
			    for (int k = tPlayerList_[i].Size() - 1; k >= 0; k--)
				{
					TPlayer tmpPlayer1 = (TPlayer)tPlayerList_[i].ElementAt(k);
					// minus stays 0 here, so every leftover goes to column 0 whenever mineSilent
					// is positive. Only when it is 0 is the column drawn by Random(2), between the
					// first groups of columns 0 and 1.
					if (minus < mineSilent)
					{
						r_ = 0;
					}
					else
					{
						r_ =  GameUtil.Random(2);
					}

					if (r_ == 0)
					{
						tAreas_[i][0].tGroupAreas_[0].tPlayerList_.AddElement(tmpPlayer1);
					}
					else if (r_ == 1)
					{
						tAreas_[i][1].tGroupAreas_[0].tPlayerList_.AddElement(tmpPlayer1);
					}
					
					tPlayerList_[i].RemoveElementAt(k);
				}
				
			}
			
			// Stamps each placed player with its row, column, group and slot, and a link back to
			// its group. team_id_ is 0 only in areas whose pId_ is 3, and 1 elsewhere.
			for (int j = 0; j < tAreas_.Length; j++)
			{
				for (int k = 0; k < tAreas_[j].Length; k++)
				{

					int areaTNum = 0;
					
					for (int l = 0; l < tAreas_[j][k].tGroupAreas_.Length; l++)
					{
						areaTNum += tAreas_[j][k].tGroupAreas_[l].tPlayerList_.Size();
						
						for (int m = 0; m < tAreas_[j][k].tGroupAreas_[l].tPlayerList_.Size(); m++)
						{
							TPlayer tPlayer = (TPlayer)tAreas_[j][k].tGroupAreas_[l].tPlayerList_.ElementAt(m);

							tPlayer.SetTrainingId(j, k, l, m);

							tPlayer.tGroupArea_ = tAreas_[j][k].tGroupAreas_[l];

							tPlayer.team_id_ = 1;
							if (tAreas_[j][k].pId_ == 3)
							{
								tPlayer.team_id_ = 0;
							}
						}
					}
				}
			}

			// An area's ball count is added once per group. The placement loop below walks groups
			// in the same order with the same count, so cntTBall ends exactly at ball_cnt.
			int ball_cnt = 0;
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++) 
				{
					for (int k = 0; k < tAreas_[i][j].tGroupAreas_.Length; k++) 
					{
						ball_cnt += tAreas_[i][j].GetAreaBallNum(tAreas_[i][j].tMode_);	// 保持してない場合0
					}
				}
			}
			tBalls_ = new TBall[ball_cnt];
			for (int i = 0; i < tBalls_.Length; i++)
			{
				tBalls_[i] = new TBall(i);
				tBalls_[i].Init();
			}

			// ボールを配置する
			int cntTBall = 0;
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++) 
				{
					for (int k = 0; k < tAreas_[i][j].tGroupAreas_.Length; k++) 
					{
						int bt = tAreas_[i][j].GetAreaBallNum(tAreas_[i][j].tMode_);
						for (int l = 0; l < bt; l++)
						{
							tAreas_[i][j].tGroupAreas_[k].tBallList_.AddElement(tBalls_[cntTBall]);
							tBalls_[cntTBall].tGroupArea_ = tAreas_[i][j].tGroupAreas_[k];
							cntTBall++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Picks a tenant for tPlayer. Open tenants (state_ 1) with at most 3 users are preferred,
		/// falling back to any open tenant. With none open, the player is added once to
		/// restTPlayers_ and false is returned.
		/// </summary>
		public bool SetTenantIn(TPlayer tPlayer)
		{
			tPlayer.useTenantCnt_ = 0;
			
			if (tenantList.Size() > 0)
			{
				tenantList.RemoveAllElements();
			}
			
			for (int i = 0; i < tenants_.Length; i++)
			{
				if (tenants_[i].state_ != 1) continue;
				if (tenants_[i].useTPlayers_.Size() > 3) continue;

				tenantList.AddElement(tenants_[i]);
			}

			if (tenantList.Size() == 0)
			{
				for (int i = 0; i < tenants_.Length; i++) 
				{
					if (tenants_[i].state_ != 1) continue;
					
					tenantList.AddElement(tenants_[i]);
				}

				if (tenantList.Size() == 0)
				{
					if (restTPlayers_.IndexOf(tPlayer) == -1)
					{
						restTPlayers_.AddElement(tPlayer);
					}
					
					return	false;
				}
			}
			
			// Candidates are sorted by charm_ descending before the roulette.
			for (int i = 0; i < tenantList.Size() - 1; i++)
			{
			    for (int j = tenantList.Size() - 1; j > i; j--) {
					Tenant tenant1 = (Tenant)tenantList.ElementAt(i);
					Tenant tenant2 = (Tenant)tenantList.ElementAt(j);
					
					TenantData td1 = apdat_.tenantData_[tenant1.tenantDataId_];
					TenantData td2 = apdat_.tenantData_[tenant2.tenantDataId_];
					
					if (td2.charm_ > td1.charm_)
					{
					    // ソートを行う.
						tenantList.SetElementAt(tenant2, i);
						tenantList.SetElementAt(tenant1, j);
				    }
				}
			}

			// ルーレット
			int[] p = new int[tenantList.Size()];
			int tmp = 0;
			for (int i = 0; i < tenantList.Size(); i++)
			{
				Tenant tenant = (Tenant)tenantList.ElementAt(i);
				
				tmp += apdat_.tenantData_[tenant.tenantDataId_].charm_;
				
				p[i] = tmp;
			}
			
			int r = GameUtil.Random(tmp);
			
			for (int i = 0; i < tenantList.Size(); i++)
			{
				Tenant tenant = (Tenant)tenantList.ElementAt(i);
				
				if (r < p[i])
				{
					tenant.useTPlayers_.AddElement(tPlayer);
					
					break;
				}
			}

			return true;
		}

		/// <summary>
		/// Sets state 13 on every area, clears flag 131072 on each player, reassigns through the
		/// common method without recreating players, then sets state 14.
		/// </summary>
		public void ChangeTraining()
		{
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j].ChangeState(13);
				}
			}
			
			for (int i = 0; i < tPlayers_.Length; i++)
			{
				tPlayers_[i].flag_ = BitUtil.Off(tPlayers_[i].flag_, 131072);
			}

			SetTrainingCommonMethod(false);
			
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j].ChangeState(14);
				}
			}
		}
		
		/// <summary>
		/// Ticks every area, then the shared tp_svisor_ once per call.
		/// </summary>
		public void Update_training()
		{
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j].Update();
				}
			}

			tp_svisor_.Update_trainings();
		}

		/// <summary>
		/// Draws areas in row and column order, then tp_svisor_ on top of them.
		/// </summary>
		public void Draw_training(Graphics g)
		{
			for (int i = 0; i < tAreas_.Length; i++)
			{
				for (int j = 0; j < tAreas_[i].Length; j++)
				{
					tAreas_[i][j].Draw(g);
				}
			}

			tp_svisor_.Draw_svisor(g);
		}

		/// <summary>
		/// Appends to busMovePoint_ without clearing it, so any waypoints already queued stay ahead
		/// of MOVE_POINT[1].
		/// </summary>
		public void Init_bus()
		{
			busPos_.Set(MapMain.MOVE_POINT[0]);
			busState_ = 0;
			busMovePoint_.AddElement(MapMain.MOVE_POINT[1]);
			busCnt = 0;
			GameForm.busgather_ph_cnt = 0;
		}

		/// <summary>
		/// Acts only while busState_ is 0; once the queue empties it sets state 1 and builds
		/// training data, so that happens once per run.
		/// </summary>
		public void Update_bus()
		{
			if (busState_ == 0)
			{
				// The modulo wraps the counter to 0 on reaching int.MaxValue instead of
				// overflowing.
				busCnt = ((busCnt + 1) % int.MaxValue);
				
				int[] mine = GetCollisionData(0, 5);
				int[] goal = GetCollisionData(1, 5);
				
				busGoalPos_.Set((Vector3D)busMovePoint_.FirstElement());
				// Goalに着いたかの判定
				if (GameUtil.ChRectHitRect(busPos_.x_ + mine[0], busPos_.z_ + mine[1],
				                           mine[2], mine[3],
				                           busGoalPos_.x_ + goal[0], busGoalPos_.z_ + goal[1],
				                           goal[2], goal[3],
				                           true))
				{
					busMovePoint_.RemoveElementAt(0);

					if (busMovePoint_.Size() == 0)
					{
						busState_ = 1;
						SetTrainingData3();
					}
				}
				else 
				{
	                // Step is 10 units toward the goal: the offset is divided by its length. A
	                // goal 30 away on x and 40 on z gives length 50 and velocity (6, 8).
	                float busV = 10f;
					float den = (float)JMath.Sqrt(((busGoalPos_.x_ - busPos_.x_) * (busGoalPos_.x_ - busPos_.x_) + (busGoalPos_.z_ - busPos_.z_) * (busGoalPos_.z_ - busPos_.z_)));
					
					busV_.x_ = (busGoalPos_.x_ - busPos_.x_) * busV / den;
					busV_.z_ = (busGoalPos_.z_ - busPos_.z_) * busV / den;

					busPos_.x_ += busV_.x_;
					busPos_.z_ += busV_.z_;
					
					Camera.ConvertGlobalToScreen(busV_, busSDirect);
					
					// Subtracting the screen base turns the converted velocity into a screen-space
					// direction, whose quadrant picks one of four busDirect_ values.
					busSDirect[0] -= Camera.MAP_SCREEN_BASE_POS[0];
					busSDirect[1] -= Camera.MAP_SCREEN_BASE_POS[1];
					
					
					if (busSDirect[0] > 0)
					{
					    if (busSDirect[1] > 0)
					    {
					       busDirect_ = 0; 
						}
					    else
					    {
						   busDirect_ = 1; 
						}
					}
				    else
				    {
					    if (busSDirect[1] > 0)
					    {
					       busDirect_ = 3; 
						}
					    else
					    {
						   busDirect_ = 2; 
						}
					}

				}
			}
		}

		/// <summary>
		/// Registers the bus sprite with depth y+10. The overlay uses (busCnt % 12) / 6, which is 1
		/// for counts 6..11, so it blinks on for 6 counts and off for 6, one step deeper. busCnt
		/// only advances in state 0, so the blink stops after arrival.
		/// </summary>
		public void Draw_bus(Graphics g)
		{
			Camera.ConvertGlobalToCamera(busPos_, busCPos);

			apdat_.InsertGameObject(8, 0,
					(busCPos[1] + 10),
					42,
					POPUPMEM_ID_SP_TENANT,
					busDirect_, busCPos[0], busCPos[1], false, 0);

			int delta = (busCnt % 12) / 6;

			if (delta == 1)
			{
			    int bDir = 4;
				if (busDirect_ == 0
				 || busDirect_ == 1)
				{
					bDir = 5;
				}
				
				apdat_.InsertGameObject(8, 0,
						(busCPos[1] + 10 + 1),
						42,
						POPUPMEM_ID_SP_TENANT,
						bDir, busCPos[0], busCPos[1], false, 0);
			}

		}

		/// <summary>
		/// Copies playerParam1.Length entries from each source, so both p1 and p2 must be at least
		/// that long.
		/// </summary>
		public void SetPlayerParam(int[]p1, int[]p2)
		{
			for (int i = 0; i < playerParam1.Length; i++)	// 配列の長さは同じ.
			{
				playerParam1[i] = p1[i];
				playerParam2[i] = p2[i];
			}
		}
	}
}
