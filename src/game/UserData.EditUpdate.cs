/*
 * Runs one step of the edit screen's state machine. phase_ decides which et_cur slot the keys move
 * and which confirm or soft-label action applies, and each handler moves on by calling
 * ChangeEditPhase. Phases 1 to 5 pick a formation, move or swap its position entries and set its
 * type. Phases 6 to 8 pick two squad slots and swap the players in memberPDataist_. Phases 4, 8
 * and the hand-off phases wait on phaseCnt_ before acting, and the method returns true only on the
 * two exits that call FormationData.RemoveNew.
 */
using bririlin.unity.ui;
using bririlin.unity.form;
using java.util;
using data;
using form;
using main;

namespace game
{
	public partial class UserData
	{
		/// <summary>
		/// isSoccerForm switches the phase-0 menu between a grid over MENU_STR and a fixed layout
		/// of cursor values 1 to 4; it is also passed on to every ChangeEditPhase and SetEditForPos
		/// call.
		/// </summary>
		public bool Update_edit(bool isSoccerForm)
		{
			this.isSoccerForm_ = isSoccerForm;
			// The modulo keeps the counter from overflowing: at int.MaxValue - 1 the next step
			// gives int.MaxValue % int.MaxValue = 0, not a negative wrap.
			phaseCnt_ = (phaseCnt_ + 1) % int.MaxValue;
			if (phase_ == 0) {
				if (!isSoccerForm) {
					// The menu is read as rows of three. This key at column 0 jumps to column 2 of
					// the same row, and otherwise steps back one with wrap-around. With six
					// entries, 3 goes to 5 and 4 goes to 3.
					if (canvas_.CheckKeyRepeat (65536)) {
						if (et_cur [0] % 3 == 0) {
							et_cur [0] += 2;
						} else {
							et_cur [0] = (et_cur [0] - 1 + MENU_STR.Length) % MENU_STR.Length;
						}
					}
					// This is the mirror case: column 2 jumps back to column 0 of its row, and
					// otherwise the cursor steps forward, wrapping from the last entry to 0.
					if (canvas_.CheckKeyRepeat (262144)) {
						if (et_cur [0] % 3 == 2) {
							et_cur [0] -= 2;
						} else {
							et_cur [0] = (et_cur [0] + 1 + MENU_STR.Length) % MENU_STR.Length;
						}
					}
					// Confirm on entries 0 and 1 opens the formation and squad editors through
					// hand-off phases 9 and 10. Entries 2, 3 and 4 push sub-forms and return at
					// once.
					if (canvas_.CheckKeyPulse (1048576)) {
						if (et_cur [0] == 4) {
							FormBase formbase = formMan_.GetTopForm ();
							formbase.Push (new SubForm (53));
							return false;
						} else if (et_cur [0] == 2) {
							// CheckAlreadyEvent guards each ExecEvent, so an event is only started
							// if it has not been seen already. The sub-form or phase change then
							// follows either way.
							if (!apdat_.CheckAlreadyEvent (163)) {
								apdat_.ExecEvent (163, (string)null, (int[])null);
							}
							apdat_.Push (new SubForm (POPUPMEM_ID_CON_SPONSOR));
							return false;
						} else if (et_cur [0] == 5) {

						} else if (et_cur [0] == 0) {
							if (!apdat_.CheckAlreadyEvent (161)) {
								apdat_.ExecEvent (161, (string)null, (int[])null);
							}
							ChangeEditPhase (9, isSoccerForm);
						} else if (et_cur [0] == 1) {
							if (!apdat_.CheckAlreadyEvent (162)) {
								apdat_.ExecEvent (162, (string)null, (int[])null);
							}
							ChangeEditPhase (10, isSoccerForm);
						} else if (et_cur [0] == 3) {
							FormBase fb = formMan_.GetTopForm();
							fb.Push(new SubForm(SubForm.TYPE_SUPERVISOR_DATA));
							return false;
						}
					} else if (apdat_.IsPushSoftLabel (2)) {
						// This is the non-soccer exit: pending new-formation marks are cleared
						// before the caller is told with true that the screen is done.
						FormationData.RemoveNew ();
						return true;
					}

				} else {
					// A cursor of 0 is lifted to 1 at the start of every call in this layout.
					// Cursor 1 stands alone, and 2 to 4 form a row that the sideways keys step
					// through.
					if (et_cur [0] == 0) {
						et_cur [0] = 1;
					}
					if (canvas_.CheckKeyRepeat (131072) && et_cur [0] >= 2) {
						et_cur [0] = 1;
					}
					if (canvas_.CheckKeyRepeat (524288)) {
						if (et_cur [0] == 0) {
							et_cur [0] = 1;
						} else if (et_cur [0] == 1) {
							et_cur [0] = 2;
						}
					}
					if (canvas_.CheckKeyRepeat (65536) && et_cur [0] >= 3) {
						et_cur [0]--;
					}
					if (canvas_.CheckKeyRepeat (262144)) {
						if (et_cur [0] == 1) {
							ChangeEditPhase (15, isSoccerForm);
						} else if (et_cur [0] == 2 || et_cur [0] == 3) {
							et_cur [0]++;
						}
					}
					// Confirm on 1 leaves the screen like the soft-label exit above. Confirm on 2,
					// 3 and 4 matches menu entries 0, 1 and 2 of the other layout.
					if (canvas_.CheckKeyPulse (1048576)) {
						if (et_cur [0] == 0) {
							ChangeEditPhase (15, isSoccerForm);
						} else {
							if (et_cur [0] == 1) {
								FormationData.RemoveNew ();
								return true;
							} else if (et_cur [0] == 2) {
								ChangeEditPhase (9, isSoccerForm);
							} else if (et_cur [0] == 3) {
								ChangeEditPhase (10, isSoccerForm);
							} else if (et_cur [0] == 4) {
								FormBase fb = formMan_.GetTopForm();
								fb.Push(new SubForm(POPUPMEM_ID_CON_SPONSOR));
								return false;
							}
						}
					}
				}
			} else if (phase_ == 1) {
				// et_cur[1] indexes editTest_formation, which is laid out three per row. So
				// et_cur[1] / 3 is the row and et_cur[1] % 3 is the column.
				int formationCount = editTest_formation.Size ();
				int prevCursor = et_cur [1];
				if (canvas_.CheckKeyRepeat (131072) && et_cur [1] / 3 > 0) {
					et_cur [1] -= 3;
				}
				int prevRow;
				int prevCursorDown;
				// Moving down clamps to the last formation. The move is undone if the clamp leaves
				// the cursor in its old row. With 3 formations, cursor 1 goes to 4, is clamped to
				// 2 in row 0, and is restored to 1. With 5 formations, cursor 2 ends on 4.
				if (canvas_.CheckKeyRepeat (524288)) {
					prevRow = et_cur [1] / 3;
					prevCursorDown = et_cur [1];
					et_cur [1] += 3;
					if (et_cur [1] >= formationCount) {
						et_cur [1] = formationCount - 1;
					}
					if (et_cur [1] / 3 == prevRow) {
						et_cur [1] = prevCursorDown;
					}
				}
				if (canvas_.CheckKeyRepeat (65536) && et_cur [1] % 3 != 0) {
					et_cur [1]--;
				}
				if (canvas_.CheckKeyRepeat (262144)) {
					et_cur [1]++;
					if (et_cur [1] >= formationCount) {
						et_cur [1] = formationCount - 1;
					}
				}
				// Three rows are visible, and scrollValue_ is nudged just enough to keep the
				// cursor's row inside rows scrollValue_ to scrollValue_ + 2.
				int visibleRows = 3;
				if (scrollValue_ > et_cur [1] / 3) {
					scrollValue_ = et_cur [1] / 3;
				}
				if (scrollValue_ + visibleRows <= et_cur [1] / 3) {
					scrollValue_ = et_cur [1] / 3 - visibleRows + 1;
				}
				// The soft labels are rebuilt only when the cursor actually moved. Bit 2 of the
				// formation's flag_ picks label 12, which leads to position editing in phase 2, or
				// label 13, which leads to type choice in phase 5.
				if (prevCursor != et_cur [1]) {
					SetEditForPos (isSoccerForm);
					FormationData formationData = (FormationData)editTest_formation.ElementAt (et_cur [1]);
					if (bririlin.unity.util.BitUtil.Check (formationData.flag_, 2)) {
						FormBase fb = formMan_.GetTopForm();
						fb.SetSoftLabel (AppData.softLabels_ [12], AppData.softLabels_ [2], (string)null, (string)null);
					} else {
						FormBase fb = formMan_.GetTopForm();
						fb.SetSoftLabel (AppData.softLabels_ [13], AppData.softLabels_ [2], (string)null, (string)null);
					}
				}
				if (canvas_.CheckKeyPulse (1048576) || apdat_.IsPushSoftLabel (13)) {
					ChangeEditPhase (5, isSoccerForm);
				} else if (apdat_.IsPushSoftLabel (2)) {
					ChangeEditPhase (11, isSoccerForm);
				} else if (apdat_.IsPushSoftLabel (12)) {
					FormationData formationData = (FormationData)editTest_formation.ElementAt (et_cur [1]);
					this.selectFormationId_ = formationData.id_;
					ChangeEditPhase (2, isSoccerForm);
				}
			} else if (phase_ == 2) {
				// Positions are encoded as tens = first coordinate and ones = second. The first
				// stays in 0..8 because a step is refused at 80 and above. The ones digit only
				// moves between 0 and 8.
				if (canvas_.CheckKeyRepeat (131072) && et_cur [2] / 10 > 0) {
					et_cur [2] -= 10;
				}
				if (canvas_.CheckKeyRepeat (524288) && et_cur [2] + 10 < 90) {
					et_cur [2] += 10;
				}
				if (canvas_.CheckKeyRepeat (65536) && et_cur [2] % 10 != 8) {
					et_cur [2]++;
				}
				if (canvas_.CheckKeyRepeat (262144) && et_cur [2] % 10 != 0) {
					et_cur [2]--;
				}
				if (canvas_.CheckKeyPulse (1048576)) {
					// The picked source is kept in et_cur[2], and the destination cursor in phase
					// 3 starts on the same cell.
					et_cur [3] = et_cur [2];
					ChangeEditPhase (3, isSoccerForm);
				} else if (apdat_.IsPushSoftLabel (2)) {
					ChangeEditPhase (1, isSoccerForm);
				}
			} else if (phase_ == 3) {
				if (canvas_.CheckKeyRepeat (131072) && et_cur [3] / 10 > 0) {
					et_cur [3] -= 10;
				}
				if (canvas_.CheckKeyRepeat (524288) && et_cur [3] + 10 < 90) {
					et_cur [3] += 10;
				}
				if (canvas_.CheckKeyRepeat (65536) && et_cur [3] % 10 != 8) {
					et_cur [3]++;
				}
				if (canvas_.CheckKeyRepeat (262144) && et_cur [3] % 10 != 0) {
					et_cur [3]--;
				}
				if (canvas_.CheckKeyPulse (1048576)) {
					FormationData formationData = (FormationData)editTest_formation.ElementAt (et_cur [1]);
					int[][] formation_ = formationData.formation_;
					int[] srcPos = (int[])null;
					int[] dstPos = (int[])null;
					// Entry 0 of formation_ is never compared, so only entries 1 and up can be
					// moved. A cell matched by several entries keeps the last one.
					for (int i = 1; i < formation_.Length; i++) {
						if (formation_ [i] [0] == et_cur [2] / 10 && formation_ [i] [1] == et_cur [2] % 10) {
							srcPos = formation_ [i];
						}
						if (formation_ [i] [0] == et_cur [3] / 10 && formation_ [i] [1] == et_cur [3] % 10) {
							dstPos = formation_ [i];
						}
					}
					// If either cell holds an entry, the move goes through phase 4. If both are
					// empty, nothing changes and the cursor just jumps to the chosen cell.
					if (srcPos != (int[])null || dstPos != (int[])null) {
						ChangeEditPhase (4, isSoccerForm);
					} else {
						et_cur [2] = et_cur [3];
						ChangeEditPhase (2, isSoccerForm);
					}
				} else if (apdat_.IsPushSoftLabel (2)) {
					et_cur [2] = et_cur [3];
					ChangeEditPhase (2, isSoccerForm);
				}
			} else if (phase_ == 4) {
				SetEditForPos (isSoccerForm);
				// The change is applied only once phaseCnt_ reaches 6, while SetEditForPos runs on
				// every call before that.
				if (phaseCnt_ >= 6) {
					FormationData formationData = (FormationData)editTest_formation.ElementAt (et_cur [1]);
					int[][] formation_ = formationData.formation_;
					int[] srcPos = (int[])null;
					int[] dstPos = (int[])null;
					for (int i = 1; i < formation_.Length; i++) {
						if (formation_ [i] [0] == et_cur [2] / 10 && formation_ [i] [1] == et_cur [2] % 10) {
							srcPos = formation_ [i];
						}
						if (formation_ [i] [0] == et_cur [3] / 10 && formation_ [i] [1] == et_cur [3] % 10) {
							dstPos = formation_ [i];
						}
					}
					// The coordinates are written straight into the int[] rows of
					// formationData.formation_. Two occupied cells swap places, and a single entry
					// moves into the empty cell.
					if (srcPos != (int[])null && dstPos != (int[])null) {
						int tmp = srcPos [0];
						srcPos [0] = dstPos [0];
						dstPos [0] = tmp;
						tmp = srcPos [1];
						srcPos [1] = dstPos [1];
						dstPos [1] = tmp;
					} else if (srcPos != (int[])null) {
						srcPos [0] = et_cur [3] / 10;
						srcPos [1] = et_cur [3] % 10;
					} else if (dstPos != (int[])null) {
						dstPos [0] = et_cur [2] / 10;
						dstPos [1] = et_cur [2] % 10;
					}
					// The source cursor follows the moved entry, so it stays on it back in phase
					// 2.
					et_cur [2] = et_cur [3];
					ChangeEditPhase (2, isSoccerForm);
				}
			} else if (phase_ == 5) {
				int typeCount = 3;
				if (canvas_.CheckKeyRepeat (131072)) {
					// Adding typeCount before the modulo keeps the result non-negative, so type 0
					// stepping back gives 2.
					et_cur [4] = (et_cur [4] - 1 + typeCount) % typeCount;
				}
				if (canvas_.CheckKeyRepeat (524288)) {
					et_cur [4] = (et_cur [4] + 1 + typeCount) % typeCount;
				}
				if (canvas_.CheckKeyPulse (1048576) || apdat_.IsPushSoftLabel (13)) {
					FormationData formationData = (FormationData)editTest_formation.ElementAt (et_cur [1]);
					this.selectFormationId_ = formationData.id_;
					this.selectFormationType_ = et_cur [4];
					SetEditForPos (isSoccerForm);
					ChangeEditPhase (12, isSoccerForm);
					// The event id is 70 plus the chosen type (0 to 2). Its text is the formation
					// name and the type string, joined by a tab.
					apdat_.ExecEvent (70 + selectFormationType_, formationData.name_ + "\t" + FORMATIONTYPE_STR [selectFormationType_], (int[])null);
				} else if (apdat_.IsPushSoftLabel (2)) {
					ChangeEditPhase (1, isSoccerForm);
				}
			} else if (phase_ == 6) {
				emdm_cnt++;
				FormBase formBase = formMan_.GetTopForm ();
				// If the left soft label still reads "ベンチ", both labels are reset to entries 6 and
				// 2.
				if (formBase.GetLeftSoftLabel () == "ベンチ") {
					formBase.SetSoftLabel (AppData.softLabels_ [6], AppData.softLabels_ [2], (string)null, (string)null);
				}
				int pos = et_cur [5] / 10;
				if (pos >= editTest_team.Length) {
					pos = editTest_team.Length - 1;
				}
				et_cur [5] = et_cur [5] % 10 + pos * 10;
				pos = et_cur [5] % 10;
				if (pos >= editTest_team [et_cur [5] / 10].Size ()) {
					pos = editTest_team [et_cur [5] / 10].Size () - 1;
					et_cur [5] = et_cur [5] / 10 * 10 + pos;
				}
				// The vertical keys wrap the index inside the current line. The line digit is
				// split off and added back afterwards, so lines never mix.
				if (canvas_.CheckKeyRepeat (131072)) {
					int line = et_cur [5] / 10;
					et_cur [5] = et_cur [5] % 10;
					et_cur [5] = (et_cur [5] - 1 + editTest_team [line].Size ()) % editTest_team [line].Size ();
					et_cur [5] += line * 10;
				}
				if (canvas_.CheckKeyRepeat (524288)) {
					int line = et_cur [5] / 10;
					et_cur [5] = et_cur [5] % 10;
					et_cur [5] = (et_cur [5] + 1 + editTest_team [line].Size ()) % editTest_team [line].Size ();
					et_cur [5] += line * 10;
				}
				// Changing line wraps over editTest_team.Length and keeps the index, cut down to
				// the last slot if the new line is shorter.
				if (canvas_.CheckKeyRepeat (65536)) {
					int row = et_cur [5] % 10;
					et_cur [5] = et_cur [5] / 10;
					et_cur [5] = (et_cur [5] - 1 + editTest_team.Length) % editTest_team.Length;
					et_cur [5] *= 10;
					if (row >= editTest_team [et_cur [5] / 10].Size ()) {
						row = editTest_team [et_cur [5] / 10].Size () - 1;
					}
					et_cur [5] += row;
				}
				if (canvas_.CheckKeyRepeat (262144)) {
					int row = et_cur [5] % 10;
					et_cur [5] = et_cur [5] / 10;
					et_cur [5] = (et_cur [5] + 1 + editTest_team.Length) % editTest_team.Length;
					et_cur [5] *= 10;
					if (row >= editTest_team [et_cur [5] / 10].Size ()) {
						row = editTest_team [et_cur [5] / 10].Size () - 1;
					}
					et_cur [5] += row;
				}
				if (canvas_.CheckKeyPulse (1048576)) {
					int[] slot = (int[])editTest_team [et_cur [5] / 10].ElementAt (et_cur [5] % 10);
					// slot[2] is the index into memberPDataist_, and -1 marks an empty slot that
					// cannot be picked as the source.
					if (slot [2] != -1) {
						ChangeEditPhase (7, isSoccerForm);
						// The target cursor et_cur[6] starts on the source slot, and the source
						// stays in et_cur[5].
						et_cur [6] = et_cur [5];
					}
				} else if (apdat_.IsPushSoftLabel (2)) {
					ChangeEditPhase (13, isSoccerForm);
				} else if (apdat_.IsPushSoftLabel (6)) {
					// Soft label 6 cycles the member display through five modes (0 to 4) and
					// restarts emdm_cnt, which rises by one on every call in phase 6.
					editMemDispMode = (editMemDispMode + 1) % 5;
					emdm_cnt = 0;
				}
			} else if (phase_ == 7) {
				// Same line-and-index stepping as phase 6, but on the target cursor et_cur[6],
				// without the clamp at the start.
				if (canvas_.CheckKeyRepeat (131072)) {
					int line = et_cur [6] / 10;
					et_cur [6] = et_cur [6] % 10;
					et_cur [6] = (et_cur [6] - 1 + editTest_team [line].Size ()) % editTest_team [line].Size ();
					et_cur [6] += line * 10;
				}
				if (canvas_.CheckKeyRepeat (524288)) {
					int line = et_cur [6] / 10;
					et_cur [6] = et_cur [6] % 10;
					et_cur [6] = (et_cur [6] + 1 + editTest_team [line].Size ()) % editTest_team [line].Size ();
					et_cur [6] += line * 10;
				}
				if (canvas_.CheckKeyRepeat (65536)) {
					int row = et_cur [6] % 10;
					et_cur [6] = et_cur [6] / 10;
					et_cur [6] = (et_cur [6] - 1 + editTest_team.Length) % editTest_team.Length;
					et_cur [6] *= 10;
					if (row >= editTest_team [et_cur [6] / 10].Size ()) {
						row = editTest_team [et_cur [6] / 10].Size () - 1;
					}
					et_cur [6] += row;
				}
				if (canvas_.CheckKeyRepeat (262144)) {
					int row = et_cur [6] % 10;
					et_cur [6] = et_cur [6] / 10;
					et_cur [6] = (et_cur [6] + 1 + editTest_team.Length) % editTest_team.Length;
					et_cur [6] *= 10;
					if (row >= editTest_team [et_cur [6] / 10].Size ()) {
						row = editTest_team [et_cur [6] / 10].Size () - 1;
					}
					et_cur [6] += row;
				}
				if (canvas_.CheckKeyPulse (1048576)) {
					int[] slot = (int[])editTest_team [et_cur [6] / 10].ElementAt (et_cur [6] % 10);
					if (slot [2] != -1) {
						ChangeEditPhase (8, isSoccerForm);
					}
				} else if (apdat_.IsPushSoftLabel (2)) {
					ChangeEditPhase (6, isSoccerForm);
				} else if (apdat_.IsPushSoftLabel (11)) {
					FormBase fb = formMan_.GetTopForm();
					SubForm currentForm = new SubForm(POPUPMEM_ID_LVUP_PLAYER);
					int team = et_cur [5] / 10;
					int index = et_cur [5] % 10;
					Vector vector = editTest_team [team];
					int[] slot = (int[])vector.ElementAt (index);
					if (slot [2] != -1) {
						int playerIndex = slot [2];
						PlayerData playerData_ = (PlayerData)memberPDataist_.ElementAt (playerIndex);
						currentForm.playerData_ = playerData_;
					}
					fb.Push (currentForm);
				}
			} else if (phase_ == 8) {
				SetEditForPos (isSoccerForm);
				// After the same wait of 6 as phase 4, the players behind the source and target
				// slots are swapped in memberPDataist_. The slots keep their indices.
				if (phaseCnt_ >= 6) {
					int[] target = (int[])editTest_team [et_cur [6] / 10].ElementAt (et_cur [6] % 10);
					if (target [2] != -1) {
						int[] slot = (int[])editTest_team [et_cur [6] / 10].ElementAt (et_cur [6] % 10);
						int targetIndex = slot [2];
						slot = (int[])editTest_team [et_cur [5] / 10].ElementAt (et_cur [5] % 10);
						int sourceIndex = slot [2];
						PlayerData value = (PlayerData)memberPDataist_.ElementAt (sourceIndex);
						// The target's entry is written into the source index first, and the saved
						// source player then goes into the target index.
						memberPDataist_.SetElementAt (memberPDataist_.ElementAt (targetIndex), sourceIndex);
						memberPDataist_.SetElementAt (value, targetIndex);
						SetMemberChangeList ();
						ChangeEditPhase (6, isSoccerForm);
						SetEditForPos (isSoccerForm);
						// The source cursor moves onto the target slot, so the next pick in phase
						// 6 starts where the swap ended.
						et_cur [5] = et_cur [6];
					}
				}
			} else if (phase_ == 14) {
				// Either key leads to hand-off phase 16, which later returns to phase 0.
				if (canvas_.CheckKeyRepeat (65536)) {
					ChangeEditPhase (16, isSoccerForm);
				}
				if (canvas_.CheckKeyPulse (1048576)) {
					ChangeEditPhase (16, isSoccerForm);
				}
			}
			// Hand-off phases redraw every call and then, once phaseCnt_ passes 8, go on: 9 goes
			// to 1, 10 goes to 6, 15 goes to 14, and 11, 12, 13 and 16 go to 0.
			if (phase_ == 9 || phase_ == 10 || phase_ == 11 || phase_ == 12 || phase_ == 13 || phase_ == 15 || phase_ == 16) {
				SetEditForPos (isSoccerForm);
				if (phaseCnt_ > 8) {
					if (phase_ == 9)
					{
						ChangeEditPhase (1, isSoccerForm);
					}
					if (phase_ == 10)
					{
						ChangeEditPhase (6, isSoccerForm);
					}
					if (phase_ == 11)
					{
						ChangeEditPhase (0, isSoccerForm);
					}
					if (phase_ == 12)
					{
						ChangeEditPhase (0, isSoccerForm);
					}
					if (phase_ == 13)
					{
						ChangeEditPhase (0, isSoccerForm);
					}
					if (phase_ == 15)
					{
						ChangeEditPhase (14, isSoccerForm);
					}
					if (phase_ == 16)
					{
						ChangeEditPhase (0, isSoccerForm);
					}
				}
			}
			// Every path other than the two RemoveNew exits ends here or returns false earlier, so
			// true means only that the edit screen was left.
			return false;
		}
	}
}
