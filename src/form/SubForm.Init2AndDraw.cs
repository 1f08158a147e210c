/*
 * Prepares a sub-form's state for its type before display, and draws it. Init2 branches on type_.
 * Most branches rebuild ary1, the list the form shows, from apdat_ and udat_, and set select_,
 * page_, scrollValue_ or value1_. Some branches write the static training arrays on
 * data.TrainingData, and the quest-match branch assigns an opponent to each quest match. The
 * trade-list and quest-match-list branches can return Pop() instead of true when nothing can be
 * shown. Draw centres a 240 by 240 layout on larger screens, runs _draw under that origin and
 * resets the origin afterwards.
 */
using System;
using game;

namespace form
{
	public partial class SubForm:MyFormBase
	{
		/// <summary>
		/// Returns true once the state for type_ is set up; the trade-list and quest-match-list
		/// branches may instead return Pop() early.
		/// </summary>
		public bool Init2()
		{
			if (type_ == TYPE_FAN_TRAINING_TOP)
			{
				// First pass: -1 marks an empty slot, and any slot whose player id is no longer in
				// udat_.memberPDataist_ is emptied.
				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
				{
					if (data.TrainingData.TRA_PLAYER[i] == - 1)
						continue;
					bool inSquad = false;
					for (int j = 0; j < udat_.memberPDataist_.Size(); j++)
					{
						data.PlayerData playerData = (data.PlayerData) udat_.memberPDataist_.ElementAt(j);
						if (data.TrainingData.TRA_PLAYER[i] == playerData.id_)
						{
							inSquad = true;
							break;
						}
					}
					if (!inSquad)
					{
						data.TrainingData.TRA_PLAYER[i] = - 1;
					}
				}

				// Second pass: each empty slot takes the first squad member not already in any
				// slot, in list order; if every member is already placed, the slot stays -1.
				bool taken = false;
				for (int k = 0; k < data.TrainingData.TRA_PLAYER.Length; k++)
				{
					if (data.TrainingData.TRA_PLAYER[k] != - 1)
						continue;
					for (int l = 0; l < udat_.memberPDataist_.Size(); l++)
					{
						data.PlayerData pd = (data.PlayerData) udat_.memberPDataist_.ElementAt(l);
						taken = false;
						for (int m = 0; m < data.TrainingData.TRA_PLAYER.Length; m++)
						{
							if (pd.id_ == data.TrainingData.TRA_PLAYER[m])
							{
								taken = true;
								break;
							}
						}
						if (!taken)
						{
							data.TrainingData.TRA_PLAYER[k] = pd.id_;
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
					// ary1 keeps only trainings whose state_ is 1, in array order.
					ary1 = new java.util.Vector();
					for (int n = 0; n < apdat_.trainingData_.Length; n++)
					{
						data.TrainingData trainingData = apdat_.trainingData_[n];
						if (trainingData.state_ == 1)
						{
							ary1.AddElement(trainingData);
						}
					}
					// The list is paged five per page, so a selected training at list position 7
					// lands on page 1, row 2.
					if (data.TrainingData.TRA_SELECT_TRA != - 1)
					{
						int pos = ary1.IndexOf(apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA]);
						select_ = pos % 5;
						page_ = pos / 5;
					}
				}
				else if (type_ == TYPE_FAN_TRAINING_P)
				{
					// Candidates for the slot being edited (value1_) are all squad members minus
					// players placed in other slots; the edited slot's own player stays, so it can
					// be chosen again.
					ary1 = new java.util.Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
					}
					for (int slot = 0; slot < data.TrainingData.TRA_PLAYER.Length; slot++)
					{
						if (data.TrainingData.TRA_PLAYER[slot] == - 1)
							continue;
						if (value1_ == slot)
							continue;
						data.PlayerData pd = apdat_.pData_[data.TrainingData.TRA_PLAYER[slot]];
						ary1.RemoveElement(pd);
					}
					// If the slot is filled, its player becomes the cursor, falling back to row 0
					// when that player is not in the list.
					if (data.TrainingData.TRA_PLAYER[value1_] != - 1)
					{
						data.PlayerData pd = apdat_.pData_[data.TrainingData.TRA_PLAYER[value1_]];
						select_ = ary1.IndexOf(pd);
						if (select_ == - 1)
						{
							select_ = 0;
						}
						// Keeps the cursor inside an 8-row window: with select_ 10 and
						// scrollValue_ 0, 0 + 8 <= 10, so scrollValue_ becomes 3 and rows 3 to 10
						// show.
						int rows = 8;
						if (scrollValue_ > select_)
						{
							scrollValue_ = select_;
						}
						if (scrollValue_ + rows <= select_)
						{
							scrollValue_ = select_ - rows + 1;
						}
					}
				}
				else if (type_ == TYPE_FAN_TRAINING_EF2 || type_ == TYPE_FAN_TRAINING_EF3)
				{
					// FARESULT_RATE is read as ascending cumulative thresholds with the total
					// last; the first threshold above the roll gives fa_result. With thresholds
					// 50, 80, 100, a roll of 60 gives result 1.
					int roll = game.GameUtil.Random(data.TrainingData.FARESULT_RATE[data.TrainingData.FARESULT_RATE.Length - 1]);
					for (int i = 0; i < data.TrainingData.FARESULT_RATE.Length; i++)
					{
						if (roll < data.TrainingData.FARESULT_RATE[i])
						{
							data.TrainingData.fa_result = i;
							break;
						}
					}

					// For each filled slot, TRA_ADD gets one gain per effect of the selected
					// training, computed by RateConvert from the player's paramPhysicalMax_[1],
					// the bounds 200 and 700, and the effect's two values.
					data.TrainingData tra = apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];
					for (int slot = 0; slot < data.TrainingData.TRA_PLAYER.Length; slot++)
					{
						if (data.TrainingData.TRA_PLAYER[slot] == - 1)
							continue;
						data.PlayerData pd = apdat_.pData_[data.TrainingData.TRA_PLAYER[slot]];
						for (int p = 0; p < tra.eff_.Length; p++)
						{
							data.TrainingData.TRA_ADD[slot][p] = game.GameUtil.RateConvert(pd.paramPhysicalMax_[1], 
								200, 700, 
								tra.eff_[p][0], 
								tra.eff_[p][1], 
								true);
						}
						// TRA_UPPARAM_DISP is taken after both calls, as TRA_UPPARAM minus the
						// player's paramPhysical_, giving the per-parameter difference shown for
						// the slot.
						pd.UpdatePhysicalParam();
						pd.SetTrainingAddParam(data.TrainingData.TRA_ADD[slot], data.TrainingData.TRA_UPPARAM[slot]);
						for (int p = 0; p < pd.paramPhysical_.Length; p++)
						{
							data.TrainingData.TRA_UPPARAM_DISP[slot][p] = data.TrainingData.TRA_UPPARAM[slot][p] - pd.paramPhysical_[p];
						}
					}
				}
				else if (type_ == TYPE_SUPERVISOR_CHANGE - 1)
				{
					// Shows the selected supervisor's params and puts the cursor on the current
					// training policy.
					data.SupervisorData sv = apdat_.svisorData_[udat_.selectSupervisorId_];
					udat_.SetPlayerParam(sv.paramPhysical_, sv.paramPhysical_);
					select_ = udat_.selectTrainingPolicy_;
				}
				else if (type_ == TYPE_SUPERVISOR_CHANGE)
				{
					// Lists supervisors whose state_ is 1 and previews the params of the first
					// one.
					ary1 = new java.util.Vector();
					for (int i = 0; i < apdat_.svisorData_.Length; i++)
					{
						if (apdat_.svisorData_[i].state_ == 1)
						{
							ary1.AddElement(apdat_.svisorData_[i]);
						}
					}
					supervisorData = (data.SupervisorData)ary1.FirstElement();
					udat_.SetPlayerParam(supervisorData.paramPhysical_, supervisorData.paramPhysical_);
				}
				else if (type_ != TYPE_SUPERVISOR_YEAREND)
				{
					if (type_ == TYPE_TRADELIST)
					{
						// A trade for a player already in the squad is moved to state 2 and left
						// out, so ary1 keeps only open trades for players outside the squad.
						ary1 = new java.util.Vector();
						for (int i = 0; i < apdat_.tradeData_.Length; i++)
						{
							data.TradeData tradeData = apdat_.tradeData_[i];
							if (tradeData.state_ == 1)
							{
								data.PlayerData pd = apdat_.pData_[tradeData.playerDataId_];
								int memberIdx = udat_.memberPDataist_.IndexOf(pd);
								if (memberIdx != - 1)
								{
									tradeData.ChangeState(2);
								}
								else
								{
									ary1.AddElement(tradeData);
								}
							}
						}
						// With nothing to list, event 124 is raised and Pop() is returned instead
						// of showing the form.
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
							data.TradeData trade = tradeData_;
							// Passes the trade's feelPt_ and difficult_ to the negotiation result
							// and starts BGM 4.
							udat_.SetNegotiateResult(trade.feelPt_, trade.difficult_);
							apdat_.PlayBgm(4);
						}
						else if (type_ != TYPE_TRADELIST_SUCCESS)
						{
							if (type_ != TYPE_EDITFORMATION_PRINT)
							{
								if (type_ == TYPE_GAME_QUESTMATCH_LIST)
								{
									// Join state 0 or 1 stops the list: event 18 carries the
									// selected league's name, event 19 the selected quest match's
									// name, and Pop() is returned.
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

									// teams holds every team except index 0, whose warPotential_
									// is the reference below, sorted by descending warPotential_.
									java.util.Vector teams = new java.util.Vector();
									java.util.Vector cands = new java.util.Vector();
									for (int l = 0; l < apdat_.tData_.Length; l++)
									{
										if (l == 0)
											continue;
										teams.AddElement(apdat_.tData_[l]);
									}

									for (int i = 0; i < teams.Size() - 1; i++)
									{
										for (int j = teams.Size() - 1; j > i; j--)
										{
											data.TeamData ti = (data.TeamData) teams.ElementAt(i);
											data.TeamData tj = (data.TeamData) teams.ElementAt(j);
											if (tj.warPotential_ > ti.warPotential_)
											{
												teams.SetElementAt(tj, i);
												teams.SetElementAt(ti, j);
											}
										}
									}

									// Per league, the window of accepted opponent warPotential_
									// relative to team 0: with 300, league 0 accepts 280 to 305,
									// league 1 accepts 180 to 320, and league 2 accepts 300 to
									// 500.
									int[][] ranges = new int[][]
										{
											new int[]{- 20, 5}, 
											new int[]{- 120, 20}, 
											new int[]{0, 200}
										};
									int warPotential_ = apdat_.tData_[0].warPotential_;
									for (int league = 0; league < ranges.Length; league++)
									{
										for (int i = 0; i < apdat_.qmData_.Length; i++)
										{
											data.QuestMatchData qm = apdat_.qmData_[i];
											if (qm.matchLeague_ != league)
											{
												continue;
											}
											// cands is reused across matches, so it is cleared
											// before each match's candidates are collected.
											if (cands.Size() > 0)
											{
												cands.RemoveAllElements();
											}
											for (int t = 0; t < apdat_.tData_.Length; t++)
											{
												if (t == 0)
													continue;
												data.TeamData team = apdat_.tData_[t];
												if (team.warPotential_ >= warPotential_ + ranges[league][0] && team.warPotential_ <= warPotential_ + ranges[league][1])
												{
													cands.AddElement(team);
												}
											}
											for (int k = 0; k < cands.Size() - 1; k++)
											{
												for (int j = cands.Size() - 1; j > league; j--)
												{
													data.TeamData tk = (data.TeamData) cands.ElementAt(k);
													data.TeamData tj = (data.TeamData) cands.ElementAt(j);
													if (tj.warPotential_ > tk.warPotential_)
													{
														cands.SetElementAt(tj, k);
														cands.SetElementAt(tk, j);
													}
												}
											}
											// League-0 matches whose trophy_ is 0 always face team
											// 1.
											if (league == 0 && qm.trophy_ == 0)
											{
												qm.matchEnemy_ = new int[1];
												qm.matchEnemy_[0] = 1;
											}
											else if (cands.Size() == 0)
											{
												// With no team in the window, the opponent is the
												// first team in the descending list that is weaker
												// than team 0, which is the strongest weaker team;
												// if none is weaker, it is team 1.
												qm.matchEnemy_ = new int[1];
												int j = - 1;
												for (int t = 0; t < teams.Size(); t++)
												{
													data.TeamData team = (data.TeamData) teams.ElementAt(t);
													if (team.warPotential_ < warPotential_)
													{
														j = team.id_;
														break;
													}
												}
												if (j != - 1)
												{
													qm.matchEnemy_[0] = j;
												}
												else
												{
													qm.matchEnemy_[0] = 1;
												}
											}
											else
											{
												// Otherwise the opponent is taken at a random index
												// below cands.Size().
												qm.matchEnemy_ = new int[1];
												qm.matchEnemy_[0] = ((data.TeamData) cands.ElementAt(game.GameUtil.Random(cands.Size()))).id_;
											}
										}
									}
									// Only quest matches whose state_ is not 0 are listed; with
									// none, a message dialog is pushed and Pop() is returned.
									ary1 = new java.util.Vector();
									for (int i = 0; i < apdat_.qmData_.Length; i++)
									{
										data.QuestMatchData qm = apdat_.qmData_[i];
										if (qm.state_ == 0)
											continue;
										ary1.AddElement(qm);
									}
									if (ary1.Size() == 0)
									{
										Push(MakeDialog("カップ戦が存在しません"));
										return Pop();
									}
								}
								else if (type_ == TYPE_GAME_QUESTMATCH_LIST2)
								{
									ary1 = new java.util.Vector();
									// Lists the opponent teams already in matchEnemy_, then lays
									// out the match's explain_ text in a 194 by 32 box, with
									// anchor 2 when En() holds.
									for (int i = 0; i < qmData_.matchEnemy_.Length; i++)
									{
										ary1.AddElement(apdat_.tData_[qmData_.matchEnemy_[i]]);
									}
									data.QuestMatchData qm = qmData_;
									textLay_ = new bririlin.unity.ui.TextLayout(false, true);
									if (En())
									{
										textLay_.SetAnchor(2);
									}
									textLay_.SetSize(194f, 32f);
									textLay_.SetColor(SC_WINDOW_BLACK);
									textLay_.SetLineSpace(5);
									textLay_.SetText(qm.explain_);
									textLay_.Flush();
								}
								else if (type_ == TYPE_TENANT_INFO)
								{
									data.TenantData tenantData = apdat_.tenantData_[tenantDataId_];
									// When bit 2 of the tenant's flag_ is clear, soft labels 0 and
									// 2 are set in place of the defaults.
									if (!bririlin.unity.util.BitUtil.Check(tenantData.flag_, 2))
									{
										SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
									}
								}
								else if (type_ != TYPE_TENANT_DESTRUCT)
								{
									if (type_ == TYPE_TEAM_INFO)
									{
										// Builds team 0's displayed params. Index 4 is copied from
										// squad member 0, and every other index is the integer
										// mean of members 1 to 10, so a sum of 655 gives 65. The
										// squad list needs at least 11 entries.
										data.TeamData own = apdat_.tData_[0];
										int sum = 0;
										for (int p = 0; p < own.warP_paramPhysical_.Length; p++)
										{
											sum = 0;
											if (p == 4)
											{
												data.PlayerData pd = (data.PlayerData) udat_.memberPDataist_.ElementAt(0);
												own.warP_paramPhysical_[p] = pd.paramPhysical_[p];
											}
											else
											{
												for (int m = 1; m < 11; m++)
												{
													data.PlayerData pd = (data.PlayerData) udat_.memberPDataist_.ElementAt(m);
													sum += pd.paramPhysical_[p];
												}
												own.warP_paramPhysical_[p] = sum / 10;
											}
										}
										udat_.SetPlayerParam(own.warP_paramPhysical_, own.warP_paramPhysical_);
										sponsor_income_ = apdat_.frmSoccer_.GetSponsorPrice();
										sponsor_num_ = apdat_.frmSoccer_.GetSponsorNum();
									}
									else if (type_ == TYPE_TICKET_PRICE)
									{
										SetTicketWindowBtmMsg("左右ｷｰで設定します。");
										// value1_ starts at the stored ticket price.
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
														for (int i = 0; i < apdat_.fanBonus_.Length; i++)
														{
															// Only fan bonuses with bit 4 set in flag_ go into
															// the history list.
															if (!bririlin.unity.util.BitUtil.Check(apdat_.fanBonus_[i].flag_, 4))
																continue;
															ary1.AddElement(apdat_.fanBonus_[i]);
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
			// On screens wider or taller than 240, the 240 by 240 layout is centred, so a 480 by
			// 320 screen shifts it by 120 and 40. The shift is skipped for menus while the form at
			// index 0 of formMan_ has id 9 or 2.
			int x = x_;
			int y = y_;
			if (view_.GetGameWidth() > 240 || view_.GetGameHeight() > 240)
			{
				bririlin.unity.form.FormBase form = formMan_.GetForm(0);
				int id = form.GetId();
				if (!((id == 9 || id == 2) && IsMenu()))
				{
					x += (view_.GetGameWidth() - 240) / 2;
					y += (view_.GetGameHeight() - 240) / 2;
				}
			}
			g.SetOrigin(x, y);
			// Exceptions from _draw are logged with type_ when DEBUG_CMD is set, then rethrown.
			// The finally block resets the origin to 0, 0 so later drawing is not offset.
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
