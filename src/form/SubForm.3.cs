using System;
using game;

namespace form
{
	public partial class SubForm:MyFormBase
	{
		public bool Init2()
		{
			if (type_ == TYPE_FAN_TRAINING_TOP)
			{
				// Clears any training slot whose player is no longer in the squad, so that later
				// lookups into pData_ only hit current members.
				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
				{
					if (data.TrainingData.TRA_PLAYER[i] == - 1)
						continue;
					bool flag = false;
					for (int j = 0; j < udat_.memberPDataist_.Size(); j++)
					{
						data.PlayerData playerData = (data.PlayerData) udat_.memberPDataist_.ElementAt(j);
						if (data.TrainingData.TRA_PLAYER[i] == playerData.id_)
						{
							flag = true;
							break;
						}
					}
					if (!flag)
					{
						data.TrainingData.TRA_PLAYER[i] = - 1;
					}
				}

				bool flag2 = false;
				// Fills each empty slot with the first squad member not already assigned, so no
				// player appears in two slots. Slots stay -1 only when there are fewer members
				// than slots.
				for (int k = 0; k < data.TrainingData.TRA_PLAYER.Length; k++)
				{
					if (data.TrainingData.TRA_PLAYER[k] != - 1)
						continue;
					for (int l = 0; l < udat_.memberPDataist_.Size(); l++)
					{
						data.PlayerData playerData2 = (data.PlayerData) udat_.memberPDataist_.ElementAt(l);
						flag2 = false;
						for (int m = 0; m < data.TrainingData.TRA_PLAYER.Length; m++)
						{
							if (playerData2.id_ == data.TrainingData.TRA_PLAYER[m])
							{
								flag2 = true;
								break;
							}
						}
						if (!flag2)
						{
							data.TrainingData.TRA_PLAYER[k] = playerData2.id_;
							break;
						}
					}
				}
			}
			else
			{
				data.SupervisorData supervisorData;
				if (type_ == TYPE_FAN_TRAINING_T)
				{
					ary1 = new java.util.Vector();
					for (int n = 0; n < apdat_.trainingData_.Length; n++)
					{
						data.TrainingData trainingData = apdat_.trainingData_[n];
						if (trainingData.state_ == 1)
						{
							ary1.AddElement(trainingData);
						}
					}
					if (data.TrainingData.TRA_SELECT_TRA != - 1)
					{
						// Turns the selected training's position in the filtered list into a page
						// of 5 rows and a row within it. Position 7 gives page 1, row 2.
						int num = ary1.IndexOf(apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA]);
						select_ = num % 5;
						page_ = num / 5;
					}
				}
				else if (type_ == TYPE_FAN_TRAINING_P)
				{
					ary1 = new java.util.Vector();
					for (int num2 = 0; num2 < udat_.memberPDataist_.Size(); num2++)
					{
						ary1.AddElement(udat_.memberPDataist_.ElementAt(num2));
					}
					// Removes players already placed in other slots. The slot being edited
					// (value1_) is kept so that its current player stays selectable.
					for (int num3 = 0; num3 < data.TrainingData.TRA_PLAYER.Length; num3++)
					{
						if (data.TrainingData.TRA_PLAYER[num3] == - 1)
							continue;
						if (value1_ == num3)
							continue;
						data.PlayerData element = apdat_.pData_[data.TrainingData.TRA_PLAYER[num3]];
						ary1.RemoveElement(element);
					}
					if (data.TrainingData.TRA_PLAYER[value1_] != - 1)
					{
						data.PlayerData element = apdat_.pData_[data.TrainingData.TRA_PLAYER[value1_]];
						select_ = ary1.IndexOf(element);
						// Falls back to the first row when the current player is not in the list.
						if (select_ == - 1)
						{
							select_ = 0;
						}
						// Eight rows are visible. The scroll is clamped so that select_ lies
						// inside the visible range, from scrollValue_ to scrollValue_ + 7.
						int num4 = 8;
						if (scrollValue_ > select_)
						{
							scrollValue_ = select_;
						}
						if (scrollValue_ + num4 <= select_)
						{
							scrollValue_ = select_ - num4 + 1;
						}
					}
				}
				else if (type_ == TYPE_FAN_TRAINING_EF2 || type_ == TYPE_FAN_TRAINING_EF3)
				{
					// Weighted draw: FARESULT_RATE holds rising cumulative thresholds. The result
					// is the first index whose threshold is above a random value below the last
					// threshold.
					int num5 = game.GameUtil.Random(data.TrainingData.FARESULT_RATE[data.TrainingData.FARESULT_RATE.Length - 1]);
					for (int num6 = 0; num6 < data.TrainingData.FARESULT_RATE.Length; num6++)
					{
						if (num5 < data.TrainingData.FARESULT_RATE[num6])
						{
							data.TrainingData.fa_result = num6;
							break;
						}
					}

					data.TrainingData trainingData2 = apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];
					for (int num7 = 0; num7 < data.TrainingData.TRA_PLAYER.Length; num7++)
					{
						if (data.TrainingData.TRA_PLAYER[num7] == - 1)
							continue;
						data.PlayerData playerData3 = apdat_.pData_[data.TrainingData.TRA_PLAYER[num7]];
						for (int num8 = 0; num8 < trainingData2.eff_.Length; num8++)
						{
							// Maps the player's physical parameter at index 1, over the range 200
							// to 700, onto each effect's pair of bounds, which gives the gain for
							// that training.
							data.TrainingData.TRA_ADD[num7][num8] = game.GameUtil.RateConvert(playerData3.paramPhysicalMax_[1], 
								200, 700, 
								trainingData2.eff_[num8][0], 
								trainingData2.eff_[num8][1], 
								true);
						}
						playerData3.UpdatePhysicalParam();
						playerData3.SetTrainingAddParam(data.TrainingData.TRA_ADD[num7], data.TrainingData.TRA_UPPARAM[num7]);
						// Stores the shown gain per parameter as the new value minus the current
						// one.
						for (int num8 = 0; num8 < playerData3.paramPhysical_.Length; num8++)
						{
							data.TrainingData.TRA_UPPARAM_DISP[num7][num8] = data.TrainingData.TRA_UPPARAM[num7][num8] - playerData3.paramPhysical_[num8];
						}
					}
				}
				else if (type_ == TYPE_SUPERVISOR_CHANGE - 1)
				{
					data.SupervisorData supervisorData2 = apdat_.svisorData_[udat_.selectSupervisorId_];
					udat_.SetPlayerParam(supervisorData2.paramPhysical_, supervisorData2.paramPhysical_);
					select_ = udat_.selectTrainingPolicy_;
				}
				else if (type_ == TYPE_SUPERVISOR_CHANGE)
				{
					ary1 = new java.util.Vector();
					for (int num9 = 0; num9 < apdat_.svisorData_.Length; num9++)
					{
						if (apdat_.svisorData_[num9].state_ == 1)
						{
							ary1.AddElement(apdat_.svisorData_[num9]);
						}
					}
					// Uses the first available supervisor as the starting preview.
					supervisorData = (data.SupervisorData)ary1.FirstElement();
					udat_.SetPlayerParam(supervisorData.paramPhysical_, supervisorData.paramPhysical_);
				}
				else if (type_ != TYPE_SUPERVISOR_YEAREND)
				{
					if (type_ == TYPE_TRADELIST)
					{
						ary1 = new java.util.Vector();
						for (int num10 = 0; num10 < apdat_.tradeData_.Length; num10++)
						{
							data.TradeData tradeData = apdat_.tradeData_[num10];
							if (tradeData.state_ == 1)
							{
								data.PlayerData element2 = apdat_.pData_[tradeData.playerDataId_];
								// An offer for a player who is already in the squad is moved to
								// state 2 and not listed.
								int num11 = udat_.memberPDataist_.IndexOf(element2);
								if (num11 != - 1)
								{
									tradeData.ChangeState(2);
								}
								else
								{
									ary1.AddElement(tradeData);
								}
							}
						}
						// With no offers left, event 124 runs and the window closes itself.
						if (ary1.Size() == 0)
						{
							apdat_.ExecEvent(124, null, null);
							return Pop();
						}
					}
					else if (type_ != TYPE_TRADELIST_CHECK)
					{
						if (type_ == TYPE_TRADELIST_EF)
						{
							data.TradeData tradeData2 = tradeData_;
							udat_.SetNegotiateResult(tradeData2.feelPt_, tradeData2.difficult_);
							apdat_.PlayBgm(4);
						}
						else if (type_ != TYPE_TRADELIST_SUCCESS)
						{
							if (type_ != TYPE_EDITFORMATION_PRINT)
							{
								if (type_ == TYPE_GAME_QUESTMATCH_LIST)
								{
									// A value of 0 or 1 means the player has already joined a
									// league or a cup match; the matching event is shown and the
									// window closes.
									int matchInfoJoin = udat_.GetMatchInfoJoin();
									if (matchInfoJoin == 0)
									{
										data.LeagueData leagueData = apdat_.leagueData_[udat_.selectLeagueId_];
										apdat_.ExecEvent(18, leagueData.name_, null);
										return Pop();
									}
									if (matchInfoJoin == 1)
									{
										data.QuestMatchData questMatchData = apdat_.qmData_[udat_.selectQmId_];
										apdat_.ExecEvent(19, questMatchData.name_, null);
										return Pop();
									}

									java.util.Vector vector = new java.util.Vector();
									java.util.Vector vector2 = new java.util.Vector();
									for (int l = 0; l < apdat_.tData_.Length; l++)
									{
										if (l == 0)
											continue;
										vector.AddElement(apdat_.tData_[l]);
									}

									// Selection-style sort of every team except the player's own
									// (index 0) into descending war potential; later used to pick
									// a weaker fallback opponent.
									for (int i = 0; i < vector.Size() - 1; i++)
									{
										for (int num12 = vector.Size() - 1; num12 > i; num12--)
										{
											data.TeamData teamData = (data.TeamData) vector.ElementAt(i);
											data.TeamData teamData2 = (data.TeamData) vector.ElementAt(num12);
											if (teamData2.warPotential_ > teamData.warPotential_)
											{
												vector.SetElementAt(teamData2, i);
												vector.SetElementAt(teamData, num12);
											}
										}
									}

									// Per-league window of war potential relative to the player's
									// team, as {low offset, high offset}. With the player's team
									// at 100, league 0 takes teams from 80 to 105, league 1 from
									// -20 to 120, league 2 from 100 to 300.
									int[][] array = new int[][]
										{
											new int[]{- 20, 5}, 
											new int[]{- 120, 20}, 
											new int[]{0, 200}
										};
									// Index 0 of tData_ is the player's own team, so it sets the
									// reference value and is skipped as an opponent.
									int warPotential_ = apdat_.tData_[0].warPotential_;
									for (int num13 = 0; num13 < array.Length; num13++)
									{
										for (int num14 = 0; num14 < apdat_.qmData_.Length; num14++)
										{
											data.QuestMatchData questMatchData2 = apdat_.qmData_[num14];
											if (questMatchData2.matchLeague_ != num13)
											{
												continue;
											}
											// Candidates are rebuilt for each cup match, because
											// each league has its own window.
											if (vector2.Size() > 0)
											{
												vector2.RemoveAllElements();
											}
											for (int num15 = 0; num15 < apdat_.tData_.Length; num15++)
											{
												if (num15 == 0)
													continue;
												data.TeamData teamData3 = apdat_.tData_[num15];
												if (teamData3.warPotential_ >= warPotential_ + array[num13][0] && teamData3.warPotential_ <= warPotential_ + array[num13][1])
												{
													vector2.AddElement(teamData3);
												}
											}
											// Sorts the candidates by war potential, highest
											// first; the inner loop stops at the league index
											// rather than at k, so later passes skip the lowest
											// slots.
											for (int k = 0; k < vector2.Size() - 1; k++)
											{
												for (int num16 = vector2.Size() - 1; num16 > num13; num16--)
												{
													data.TeamData teamData4 = (data.TeamData) vector2.ElementAt(k);
													data.TeamData teamData5 = (data.TeamData) vector2.ElementAt(num16);
													if (teamData5.warPotential_ > teamData4.warPotential_)
													{
														vector2.SetElementAt(teamData5, k);
														vector2.SetElementAt(teamData4, num16);
													}
												}
											}
											// In league 0 with trophy_ equal to 0, the opponent is
											// always fixed to team 1, whatever the window holds.
											if (num13 == 0 && questMatchData2.trophy_ == 0)
											{
												questMatchData2.matchEnemy_ = new int[1];
												questMatchData2.matchEnemy_[0] = 1;
											}
											else if (vector2.Size() == 0)
											{
												questMatchData2.matchEnemy_ = new int[1];
												int j = - 1;
												for (int num17 = 0; num17 < vector.Size(); num17++)
												{
													data.TeamData teamData6 = (data.TeamData) vector.ElementAt(num17);
													if (teamData6.warPotential_ < warPotential_)
													{
														j = teamData6.id_;
														break;
													}
												}
												if (j != - 1)
												{
													questMatchData2.matchEnemy_[0] = j;
												}
												else
												{
													questMatchData2.matchEnemy_[0] = 1;
												}
											}
											else
											{
												// Otherwise one opponent is drawn at random from the
												// teams in the window, so the result changes on each
												// open.
												questMatchData2.matchEnemy_ = new int[1];
												questMatchData2.matchEnemy_[0] = ((data.TeamData) vector2.ElementAt(game.GameUtil.Random(vector2.Size()))).id_;
											}
										}
									}
									ary1 = new java.util.Vector();
									for (int num18 = 0; num18 < apdat_.qmData_.Length; num18++)
									{
										data.QuestMatchData questMatchData3 = apdat_.qmData_[num18];
										if (questMatchData3.state_ == 0)
											continue;
										ary1.AddElement(questMatchData3);
									}
									// With no active cup matches, a message dialog is pushed and
									// the window closes.
									if (ary1.Size() == 0)
									{
										Push(MakeDialog("カップ戦が存在しません"));
										return Pop();
									}
								}
								else if (type_ == TYPE_GAME_QUESTMATCH_LIST2)
								{
									ary1 = new java.util.Vector();
									for (int num19 = 0; num19 < qmData_.matchEnemy_.Length; num19++)
									{
										ary1.AddElement(apdat_.tData_[qmData_.matchEnemy_[num19]]);
									}
									data.QuestMatchData questMatchData4 = qmData_;
									textLay_ = new bririlin.unity.ui.TextLayout(false, true);
									// Anchor 2 is applied only when En() is true.
									if (En())
									{
										textLay_.SetAnchor(2);
									}
									textLay_.SetSize(194f, 32f);
									textLay_.SetColor(SC_WINDOW_BLACK);
									textLay_.SetLineSpace(5);
									textLay_.SetText(questMatchData4.explain_);
									textLay_.Flush();
								}
								else if (type_ == TYPE_TENANT_INFO)
								{
									data.TenantData tenantData = apdat_.tenantData_[tenantDataId_];
									if (!bririlin.unity.util.BitUtil.Check(tenantData.flag_, 2))
									{
										SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
									}
								}
								else if (type_ != TYPE_TENANT_DESTRUCT)
								{
									if (type_ == TYPE_TEAM_INFO)
									{
										data.TeamData teamData7 = apdat_.tData_[0];
										int num20 = 0;
										for (int num21 = 0; num21 < teamData7.warP_paramPhysical_.Length; num21++)
										{
											num20 = 0;
											// Index 4 is taken from the first member on its own.
											// The other parameters are the average of members 1 to
											// 10, summed and divided by 10. This needs at least 11
											// members.
											if (num21 == 4)
											{
												data.PlayerData playerData4 = (data.PlayerData) udat_.memberPDataist_.ElementAt(0);
												teamData7.warP_paramPhysical_[num21] = playerData4.paramPhysical_[num21];
											}
											else
											{
												for (int num22 = 1; num22 < 11; num22++)
												{
													data.PlayerData playerData5 = (data.PlayerData) udat_.memberPDataist_.ElementAt(num22);
													num20 += playerData5.paramPhysical_[num21];
												}
												teamData7.warP_paramPhysical_[num21] = num20 / 10;
											}
										}
										udat_.SetPlayerParam(teamData7.warP_paramPhysical_, teamData7.warP_paramPhysical_);
										sponsor_income_ = apdat_.frmSoccer_.GetSponsorPrice();
										sponsor_num_ = apdat_.frmSoccer_.GetSponsorNum();
									}
									else if (type_ == TYPE_TICKET_PRICE)
									{
										SetTicketWindowBtmMsg("左右ｷｰで設定します。");
										// Starts the adjuster at the current ticket price.
										value1_ = udat_.ticketPrice_;
									}
									else if (type_ != TYPE_FADE_OUT)
									{
										if (type_ != TYPE_NEWGAME)
										{
											if (type_ != TYPE_HUMANR_PLAYER)
											{
												if (type_ != TYPE_INCOME)
												{
													if (type_ == TYPE_FANBONUS_HISTORY)
													{
														ary1 = new java.util.Vector();
														for (int num23 = 0; num23 < apdat_.fanBonus_.Length; num23++)
														{
															// Only fan bonuses with flag bit 4 set appear in the
															// history.
															if (!bririlin.unity.util.BitUtil.Check(apdat_.fanBonus_[num23].flag_, 4))
																continue;
															ary1.AddElement(apdat_.fanBonus_[num23]);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}
		
		public override void  Draw(bririlin.unity.ui.Graphics g)
		{
			int num = x_;
			int num2 = y_;
			// Content is laid out for a 240×240 area and centred on larger screens. It is not
			// centred when the top form has id 9 or 2 and this window is a menu.
			if (view_.GetGameWidth() > 240 || view_.GetGameHeight() > 240)
			{
				bririlin.unity.form.FormBase form = formMan_.GetForm(0);
				int id = form.GetId();
				if (!((id == 9 || id == 2) && IsMenu()))
				{
					num += (view_.GetGameWidth() - 240) / 2;
					num2 += (view_.GetGameHeight() - 240) / 2;
				}
			}
			g.SetOrigin(num, num2);
			// The finally block resets the origin even when drawing throws, so other forms are not
			// drawn offset. The exception is passed on after being logged.
			try
			{
				_draw(g);
				return;
			}
			catch (System.Exception ex)
			{
				if (bririlin.common.cfg.Config.DEBUG_CMD)
				{
					bririlin.unity.util.Log.Info("■SubForm.java draw()でエラー発生 type_ = " + type_ + ", toString() = " + this, null);
				}
				throw ex;
			}
			finally
			{
				g.SetOrigin(0, 0);
			}
		}
	}
}
