/*
 * Holds the shared script, event, popup and depth-sorted drawing helpers of AppData. Event scripts
 * are arrays of integer lines: ExecEvent counts the event and hands its lines to ExecuteScript,
 * which runs them in order and stops at a delay line that queues the rest as a DelayEvent. Each
 * remaining line is copied, its argument references are replaced from argi, and then it is
 * dispatched on its first element to change save data, unlock content, push SubForms or queue
 * popups. Condition lines are checked by CheckTermScript. For drawing, ClearZSortObjects must run
 * before the frame's InsertGameObject calls, and DrawZSortObjects then walks the filled depth
 * buckets from lowest to highest.
 */
using System;
using java.io;
using java.lang;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using data;
using form;

namespace main
{
	
	/// <unity-class>
	/// <summary>全体処理を担うクラスの機能を提供します。</summary>
	/// <summary>アプリケーション全体がどこからでも参照したいデータをメンバ変数に持ちます。</summary>
	public partial class AppData
	{
		/// <summary>
		/// Draws a bubble from slices of image 130 in the current color, which is saved first and
		/// restored at the end. With len given, the total width is len + 12: a 6px left cap, a
		/// stretched middle and a 6px right cap, plus a 5x5 tail under the centre. With len -1, one
		/// fixed 72px strip is drawn instead.
		/// </summary>
		public void DrawFukidashiOLD(Graphics g, String str, int dx, int dy, int len, int color)
		{
			var c = g.GetColor();
			g.SetColor(color);
			if (len != -1)
			{
				// For example, len 40 becomes 52, so the left cap starts at dx - 26 and the middle
				// is 40px wide in one slice.
				len += 12;
				if (len < 72)
				{
					// The middle is taken from source x 6, between the cap slices at source x 0
					// and 66.
					g.DrawImage(resCom2_.img[130], dx - len / 2 + 6, dy - 9, 6, 0, len - 12, 18);
				}
				else
				{
					// Widths of 72 or more are drawn as a 60px piece followed by a second piece of
					// width len - 72, placed 60px further right.
					g.DrawImage(resCom2_.img[130], dx - len / 2 + 6, dy - 9, 6, 0, 60, 18);
					g.DrawImage(resCom2_.img[130], dx - len / 2 + 6 + 60, dy - 9, 6, 0, len - 12 - 60, 18);
				}
				g.DrawImage(resCom2_.img[130], dx - len / 2, dy - 9, 0, 0, 6, 18);
				g.DrawImage(resCom2_.img[130], dx + len / 2 - 6, dy - 9, 66, 0, 6, 18);
				g.DrawImage(resCom2_.img[130], dx - 1, dy + 7, 72, 0, 5, 5);
				g.DrawString(str, dx, dy, 34);
			}
			else
			{
				g.DrawImage(resCom2_.img[130], dx - 36, dy - 9, 0, 0, 72, 18);
				g.DrawString2(str, dx, dy, 34);
				g.DrawImage(resCom2_.img[130], dx - 1, dy + 7, 72, 0, 5, 5);
			}
			g.SetColor(c);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>領域を均等割りした場合の指定された領域のx座標の左端と右端を取得します。</summary>
		/// <param name="left">領域の左端</param>
		/// <param name="right">領域の右端</param>
		/// <param name="padding">間隔px</param>
		/// <param name="index">取得したい領域のインデックス</param>
		/// <param name="max">最大何分割するか</param>
		/// <returns>x座標の左端と右端</returns>
		/// </unity-utility>
		public int[] GetEvenlyDivisionArea(int left, int right, int padding, int index, int max)
		{
			// Integer division spreads the space left after the max - 1 gaps. For example, left 0,
			// right 100, padding 10 and max 3 give width (100 - 20) / 3 = 26, so index 1 spans 36
			// to 62.
			int width = (right - left - padding * (max - 1)) / max;
			getEvenlyDivisionArea_tmp_[0] = left + index * (width + padding);
			getEvenlyDivisionArea_tmp_[1] = left + index * (width + padding) + width;
			// The same field array is returned on every call, so the next call overwrites a result
			// the caller has not copied.
			return getEvenlyDivisionArea_tmp_;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>Integerソートを行います。</summary>
		/// <param name="list">ソートしたいデータ</param>
		/// </unity-utility>
		public void BubbleSort(int[] list)
		{
			// Sorts in place into descending order, because a pair is swapped when the later value
			// is larger. For example, {1, 3, 2} becomes {3, 2, 1}. Arrays of length 0 or 1 skip
			// the loop.
			for (int i = 0; i < list.Length - 1; i++)
			{
				for (int j = list.Length - 1; j > i; j--)
				{
					if (list[j] > list[j - 1])
					{
						int tmp = list[j];
						list[j] = list[j - 1];
						list[j - 1] = tmp;
					}
				}
			}
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>座標値からアイソメトリックのスクリーン位置を取得します。</summary>
		/// <param name="xi"></param>
		/// <param name="yi"></param>
		/// <returns></returns>
		/// </unity-utility>
		public int GetIsometricX(int xi, int yi)
		{
			// Screen x is (xi - yi) * 30. For example, (2, 1) gives 30.
			return (xi) * 30 - (yi) * 30;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>同上。</summary>
		/// <param name="xi"></param>
		/// <param name="yi"></param>
		/// <returns></returns>
		/// </unity-utility>
		public int GetIsometricY(int xi, int yi)
		{
			// Screen y is (xi + yi) * 15, half the x step. For example, (2, 1) gives 45.
			return (yi) * 15 + (xi) * 15;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>リストのパディングを行います。</summary>
		/// <param name="list">リスト</param>
		/// <param name="id">IDタイプ</param>
		/// <returns>整列済みのデータリスト</returns>
		/// </unity-utility>
		public BaseData[] AdjustDataList(BaseData[] list, int id)
		{
			// The result length is the highest id_ plus one, so each entry can sit at the index
			// equal to its own id_.
			int max = 0;
			for (int i = 0; i < list.Length; i++)
			{
				if (max < list[i].id_)
				{
					max = list[i].id_;
				}
			}
			max++;

			// Only id 1 allocates a result array, and it is typed as EventData.
			BaseData[] r = null;
			if (id == 1)
			{
				r = new EventData[max];
			}
			// Ids with no entry stay null, and a later duplicate id overwrites an earlier one. For
			// example, ids 0, 2 and 5 give length 6 with slots 1, 3 and 4 null.
			for (int i = 0; i < list.Length; i++)
			{
				r[list[i].id_] = list[i];
			}
			return r;
		}

		/// <summary>
		/// Writes the script count, then each line as its length followed by its ints. For example,
		/// {{1,4},{6}} is written as 2, 2, 1, 4, 1, 6. DeserializeScripts reads this same order, so
		/// the two must change together.
		/// </summary>
		public void SerializeScripts(OutputStream os, Vector scripts)
		{
			StreamUtil.WriteInt(os, scripts.Size());
			for (int i = 0; i < scripts.Size(); i++)
			{
				// Every element of the Vector must be an int[], or the cast throws.
				var scr = (int[])scripts.ElementAt(i);
				StreamUtil.WriteInt(os, scr.Length);
				for (int j = 0; j < scr.Length; j++)
				{
					StreamUtil.WriteInt(os, scr[j]);
				}
			}
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>InputStreamからスクリプトをデシリアライズする処理を提供します。</summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		/// </unity-utility>
		public Vector DeserializeScripts(InputStream stream)
		{
			// Mirrors SerializeScripts: a count, then for each line a length and that many ints.
			// The result is a Vector of int[] lines.
			var scripts = new Vector();
			var num = StreamUtil.ReadInt(stream);
			for (int j = 0; j < num; j++)
			{
				var scr = new int[StreamUtil.ReadInt(stream)];
				for (int i = 0; i < scr.Length; i++)
				{
					scr[i] = StreamUtil.ReadInt(stream);
				}
				scripts.AddElement(scr);
			}
			return scripts;
		}

		/// <summary>イベントを実行します。</summary>
		public SubForm ExecEvent(int id, String args, int[] argi)
		{
			// Ids outside eventData_ run nothing and return null.
			if (id < 0 || eventData_.Length <= id)
			{
				return null;
			}
			if (args == null)
			{
				// A null string argument falls back to save_.strs[0].
				args = save_.strs[0];
			}
			var e = eventData_[id];
			// The counter is raised before the script runs, so CheckAlreadyEvent reports true even
			// for an event whose script is empty.
			eventNum_[id] = ClampMax(eventNum_[id] + 1, int.MaxValue);
			if (Config.PRINT)
			{
				if (e.execsScript_ == null || e.execsScript_.Length == 0)
				{
					Log.Info("ID[" + id + "] のイベントは存在しません", null);
				}
			}
			return ExecuteScript(e.execsScript_, true, args, argi, 0);
		}

		/// <summary>解放されたイベントかどうかのチェックを行います。</summary>
		public bool CheckAlreadyEvent(int id)
		{
			if (id < 0 || eventData_.Length <= id)
			{
				return false;
			}
			// True once ExecEvent has counted this id at least once; ids out of range give false.
			return eventNum_[id] > 0;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>スクリプトを実行します。</summary>
		/// <param name="script">実行したいスクリプト</param>
		/// <param name="popup">ポップアップを使用するかどうか</param>
		/// <param name="args">引数で使う文字列</param>
		/// <param name="argi">引数で使う整数配列</param>
		/// <param name="line">実行を開始する行</param>
		/// <returns>最後に実行したコマンドで返却されたもの</returns>
		/// </unity-utility>
		public SubForm ExecuteScript(int[][] script, bool popup, String args, int[] argi, int line)
		{
			// -1 as the talk index means no talk character is stamped onto the returned forms.
			return ExecuteScript(script, popup, args, argi, line, 0, -1);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>スクリプトを実行します。</summary>
		/// <param name="script">実行したいスクリプト</param>
		/// <param name="popup">ポップアップを使用するかどうか</param>
		/// <param name="args">引数で使う文字列</param>
		/// <param name="argi">引数で使う整数配列</param>
		/// <param name="line">実行を開始する行</param>
		/// <param name="talkCharaType">トークで実行する場合の人間タイプ</param>
		/// <param name="talkCharaIndex">トークで実行する場合の人間インデックス</param>
		/// <returns>最後に実行したコマンドで返却されたもの</returns>
		/// </unity-utility>
		public SubForm ExecuteScript(int[][] script, bool popup, String args, int[] argi, int line, int talkCharaType, int talkCharaIndex)
		{
			// A null script does nothing and returns null.
			if (script == null)
			{
				return null;
			}
			SubForm sf = null;
			// sf is overwritten by each line, so the result is the last line's SubForm, which can
			// be null even when earlier lines pushed forms.
			for (int i = line; i < script.Length; i++)
			{
				var scr = script[i];
				var id = scr[0];

				switch (id)
				{
					// 一定時間後に指定行を起動する機能
					case 5:
						{
							// A delay line ends this run. The DelayEvent keeps the script's event
							// id, resume line i + 1, scr[1], save_.ints[9] and the same arguments,
							// so the following lines run later. This line is read before argument
							// references are substituted, so its values are used as written.
							var t = new DelayEvent(
								GetDelayId(script), i + 1, scr[1], -1, save_.ints[9], args, argi
							);
							if (2 < scr.Length)
							{
								// The optional third element sets hour_ on the delayed event.
								t.hour_ = scr[2];
							}
							delayEvents_.AddElement(t);
							return sf;
						}
				}
				// Every other line goes to the single-line overload, which also receives the whole
				// script.
				sf = this.ExecuteScript(scr, popup, args, argi, script);
				// The talk character is attached only when one was given and the form has not set
				// its own.
				if (talkCharaIndex != -1 && sf != null && sf.humanCharaIndex_ == -1)
				{
					sf.humanCharaType_ = talkCharaType;
					sf.humanCharaIndex_ = talkCharaIndex;
				}
			}
			return sf;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>スクリプトを実行します。</summary>
		/// <param name="scr">実行したいスクリプト</param>
		/// <param name="popup">ポップアップを使用するかどうか</param>
		/// <param name="args">引数で使う文字列</param>
		/// <param name="argi">引数で使う整数配列</param>
		/// <returns>最後に実行したコマンドで返却されたもの</returns>
		/// </unity-utility>
		public SubForm ExecuteScript(int[] scr, bool popup, String args, int[] argi)
		{
			return ExecuteScript(scr, popup, args, argi, null);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>スクリプトを実行します。</summary>
		/// <param name="scr">実行したいスクリプト</param>
		/// <param name="popup">ポップアップを使用するかどうか</param>
		/// <param name="args">引数で使う文字列</param>
		/// <param name="argi">引数で使う整数配列</param>
		/// <param name="script">現在実行中のスクリプト</param>
		/// <returns>最後に実行したコマンドで返却されたもの</returns>
		/// </unity-utility>
		public SubForm ExecuteScript(int[] scr, bool popup, String args, int[] argi, int[][] script)
		{
			// Null or empty lines do nothing and return null.
			if (scr == null || scr.Length == 0)
			{
				return null;
			}
			SubForm r = null;
			var l = scr[0];
			var add = 0;
			TeamData td = null;
			TenantData ten = null;

			// The line is worked on as a copy, so substituting arguments never changes the stored
			// script.
			int[] tmp = new int[scr.Length];
			JSystem.Arraycopy(scr, 0, tmp, 0, tmp.Length);
			for (int i = 1; i < tmp.Length; i++)
			{
				// Values from int.MinValue to int.MinValue + 99 are references into argi with
				// index value - int.MinValue. For example, int.MinValue + 3 is replaced by
				// argi[3]. Element 0 is the opcode and is never substituted.
				if (tmp[i] <= -2147483549)
				{
					var i2 = tmp[i] - int.MinValue;
					// The dialogs only appear in debug builds, and the read from argi below still
					// runs after them.
					if (Config.DEBUG)
					{
						if (argi == null)
						{
							var d = new Dialog(0, "ｴﾗｰ");
							d.SetText("スクリプトの実行に失敗しました。整数引数への参照が null です。");
							d.Show();
						}
						else if (argi.Length <= i2)
						{
							var d = new Dialog(0, "ｴﾗｰ");
							d.SetText("スクリプトの実行に失敗しました。整数引数への参照番号が範囲外です。" + i2 + "/" + argi.Length);
							d.Show();
						}
					}
					tmp[i] = argi[i2];
				}
			}
			scr = tmp;

			// Dispatches on the opcode. Opcodes with no case, and a delay line reaching here, do
			// nothing and return null.
			switch (l)
			{
				// +万円
				case 0:
					{
						// A negative amount subtracts money without a popup, while a positive
						// amount adds it and shows the amount as a popup.
						if (scr[1] < 0)
						{
							SubMoney(-scr[1], 4);
						}
						else
						{
							AddMoney(scr[1], 4);
							AddPopupMessage(1, MyFormBase.YEN("万", scr[1]));
						}
						break;
					}
				// +イベント起動
				case 1:
					{
						// Runs another event inline, and its result becomes this line's result.
						r = ExecEvent(scr[1], args, argi);
						break;
					}
				// +会話
				case 2:
					{
						// Extra elements are indexes into EventData.stringTable_. Each string gets
						// the incoming args substituted, and the results are joined with tabs to
						// replace args. For example, {2, 7, 10, 11} yields table[10] + tab +
						// table[11].
						if (2 < scr.Length)
						{
							var ns = string.Empty;
							for (int i = 2; i < scr.Length; i++)
							{
								if (i != 2)
								{
									ns += "\t";
								}
								var s = EventData.stringTable_[scr[i]];
								ns += StringUtil.Replace(s, args);
							}
							args = ns;
						}
						// The talk form is pushed and also returned, so ExecuteScript can stamp a
						// talk character on it.
						r = SubForm.MakeTalkForm(scr[1], args);
						Push(r);
						break;
					}
				// +ニュース
				case 3:
					{
						// Two forms are pushed, a dialog before the news, and the news form is
						// returned.
						Push(SubForm.MakeDialog(MyFormBase.LT("開幕ｷｯｸｵﾌ通信\nが発行されました")));
						r = SubForm.MakeNews(scr[1], args);
						Push(r);
						break;
					}
				// +メッセージ表示
				case 4:
					{
						// Builds args from stringTable_ the same way as the talk opcode. The
						// message template is eventMsgs_[scr[1]].
						if (2 < scr.Length)
						{
							var ns = string.Empty;
							for (int i = 2; i < scr.Length; i++)
							{
								if (i != 2)
								{
									ns += "\t";
								}
								var s = EventData.stringTable_[scr[i]];
								ns += StringUtil.Replace(s, args);
							}
							args = ns;
						}
						r = SubForm.MakeEvent(eventMsgs_[scr[1]], args, scr[1]);
						Push(r);
						break;
					}
				// +待ち
				case 6:
					{
						r = SubForm.MakeWait(scr[1]);
						Push(r);
						break;
					}
				// +情報開放
				case 7:
					{
						// Sets the given bits in save_.ints[8]; the next opcode clears them.
						save_.ints[8] |= scr[1];
						break;
					}
				// +情報封印
				case 8:
					{
						save_.ints[8] = BitUtil.Off(save_.ints[8], scr[1]);
						break;
					}
				// +選手加入
				case 9:
					{
						// -1 skips the join. A player already in the member list is not added
						// twice, though the popup still appears.
						if (scr[1] != -1)
						{
							var s = pData_[scr[1]];
							if (udat_.memberPDataist_.IndexOf(s) == -1)
							{
								udat_.memberPDataist_.AddElement(s);
							}
							AddPopupMessage(4, s.name_ + string.Empty);
						}
						break;
					}
				// +監督加入
				case 10:
					{
						if (scr[1] != -1)
						{
							var sv = svisorData_[scr[1]];
							sv.ChangeState(1);
							// Popup 26 is added only when ChExistPopup reports none, so repeated
							// joins show it once.
							if (!ChExistPopup(26))
							{
								AddPopupMessage(26, null);
							}
						}
						break;
					}
				// +戦術加入
				case 11:
					{
						if (scr[1] != -1)
						{
							var fo = formationData_[scr[1]];
							fo.ChangeState(1);
						}
						break;
					}
				// +テナント加入
				case 12:
					{
						if (scr[1] != -1)
						{
							// ten is reused by the fixed-tenant opcodes below. Event flag 4 is set
							// only if it is not already on.
							ten = tenantData_[scr[1]];
							ten.ChangeState(1);
							AddPopupMessage(24, ten.name_);
							if (!udat_.ChEventFlg(4))
							{
								udat_.OnEventFlg(4);
							}
						}
						break;
					}
				// +行動加入
				case 13:
					{
						if (scr[1] != -1)
						{
							var fa = fanActData_[scr[1]];
							fa.ChangeState(1);
							AddPopupMessage(25, fa.name_);
							if (!udat_.ChEventFlg(2))
							{
								udat_.OnEventFlg(2);
							}
						}
						break;
					}
				case 14:
					{
						// +練習加入
						if (scr[1] != -1)
						{
							var tr = trainingData_[scr[1]];
							tr.ChangeState(1);
							AddPopupMessage(23, tr.name_ + string.Empty);
						}
						break;
					}
				case 15:
					{
						// +スポンサー加入
						if (scr[1] != -1)
						{
							var sp = sponsorData_[scr[1]];
							// A sponsor is moved to state 1 only from state 0, so one in any later
							// state is left as it is.
							if (sp.state_ == 0)
							{
								sp.ChangeState(1);
							}
							if (!ChExistPopup(22))
							{
								AddPopupMessage(22, null);
							}
							if (!udat_.ChEventFlg(32))
							{
								udat_.OnEventFlg(32);
							}
						}
						break;
					}
				// +クエストマッチ
				case 16:
					{
						if (scr[1] != -1)
						{
							var qm = qmData_[scr[1]];
							// Like sponsors, only a state 0 entry is promoted.
							if (qm.state_ == 0)
							{
								qm.ChangeState(1);
							}
							if (!ChExistPopup(6))
							{
								AddPopupMessage(6, null);
							}
							if (!udat_.ChEventFlg(8))
							{
								udat_.OnEventFlg(8);
							}
						}
						break;
					}
				// +トレード
				case 17:
					{
						if (scr[1] != -1)
						{
							var td2 = tradeData_[scr[1]];
							// Trades in state 2 are left unchanged, and no popup or flag is raised
							// for them.
							if (td2.state_ != 2)
							{
								td2.ChangeState(1);
								if (!ChExistPopup(3))
								{
									AddPopupMessage(3, null);
								}
								if (!udat_.ChEventFlg(16))
								{
									udat_.OnEventFlg(16);
								}
							}
						}
						break;
					}
				// +トレードグループ
				case 18:
					{
						// scr[1] is a group number, not an index, so every trade whose tradeGroup_
						// matches is set to state 1. Popup 2 is added at most once.
						for (int i = 0; i < tradeData_.Length; i++)
						{
							var td2 = tradeData_[i];
							if (td2.tradeGroup_ == scr[1])
							{
								td2.ChangeState(1);
								if (!ChExistPopup(2))
								{
									AddPopupMessage(2, null);
								}
							}
						}
						break;
					}
				// +リーグ加入
				case 19:
					{
						if (scr[1] != -1)
						{
							var le = leagueData_[scr[1]];
							le.ChangeState(1);
							AddPopupMessage(5, le.name_);
							if (!udat_.ChEventFlg(1))
							{
								udat_.OnEventFlg(1);
							}
						}
						break;
					}
				// +スタジアム開放
				case 20:
					{
						// Opcodes 20 to 22 each unlock one fixed tenant and ignore scr[1].
						ten = tenantData_[TenantData.TENANT_ID_STADIUM];
						ten.ChangeState(1);
						AddPopupMessage(38, ten.name_);
						if (!udat_.ChEventFlg(4))
						{
							udat_.OnEventFlg(4);
						}
						break;
					}
				// +スプレット開放
				case 21:
					{
						ten = tenantData_[TenantData.TENANT_ID_TRAININGAREA_SPRED];
						ten.ChangeState(1);
						AddPopupMessage(38, ten.name_);
						if (!udat_.ChEventFlg(4))
						{
							udat_.OnEventFlg(4);
						}
						break;
					}
				// +トレーニングエリア開放
				case 22:
					{
						ten = tenantData_[TenantData.TENANT_ID_TRAININGAREA];
						ten.ChangeState(1);
						AddPopupMessage(38, ten.name_);
						if (!udat_.ChEventFlg(4))
						{
							udat_.OnEventFlg(4);
						}
						break;
					}
				// +技術研究力
				case 23:
					{
						// Opcodes 23 to 26 add scr[1] to research kinds 0 to 3 in that order.
						udat_.AddResearchPoint(0, scr[1]);
						break;
					}
				// +戦術研究力
				case 24:
					{
						udat_.AddResearchPoint(1, scr[1]);
						break;
					}
				// +フィジカル研究力
				case 25:
					{
						udat_.AddResearchPoint(2, scr[1]);
						break;
					}
				// +イメージ研究力
				case 26:
					{
						udat_.AddResearchPoint(3, scr[1]);
						break;
					}
				// +全員経験値
				case 27:
					{
						// Opcodes 27 to 33 apply scr[1] to every current member. Each shows one
						// popup with the amount, not one popup per player.
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							pd.AddExp(scr[1], true);
						}
						AddPopupMessage(7, scr[1] + string.Empty);
						break;
					}
				// +全員体力
				case 28:
					{
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							// Opcodes 28 to 32 pass parameter slots 0 to 4 to AddPhysicalParam.
							pd.AddPhysicalParam(scr[1], 0);
						}
						AddPopupMessage(8, scr[1] + string.Empty);
						break;
					}
				// +全員運動量
				case 29:
					{
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							pd.AddPhysicalParam(scr[1], 1);
						}
						AddPopupMessage(9, scr[1] + string.Empty);
						break;
					}
				// +全員筋力
				case 30:
					{
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							pd.AddPhysicalParam(scr[1], 2);
						}
						AddPopupMessage(10, scr[1] + string.Empty);
						break;
					}
				// +全員俊敏
				case 31:
					{
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							pd.AddPhysicalParam(scr[1], 3);
						}
						AddPopupMessage(11, scr[1] + string.Empty);
						break;
					}
				// +全員強運
				case 32:
					{
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							pd.AddPhysicalParam(scr[1], 4);
						}
						AddPopupMessage(12, scr[1] + string.Empty);
						break;
					}
				// +全員オーラ
				case 33:
					{
						for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
						{
							var pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							pd.AddAuraPoint(scr[1], false);
						}
						AddPopupMessage(13, scr[1] + string.Empty);
						break;
					}
				case 34:
					{
						// The displayed value scr[1] is converted with GetDispParamToEva before
						// being added. The sign of the converted value picks the gain or loss
						// popup, while the popup shows the raw scr[1]. Opcodes 35 and 36 do the
						// same for kinds 1 and 2.
						add = FanActData.GetDispParamToEva(scr[1], 0);
						FanActData.AddFanParam(add, 0);
                        if (add >= 0)
                        {
                            AddPopupMessage(14, scr[1] + string.Empty);
                        }
                        else
                        {
                            AddPopupMessage(15, scr[1] + string.Empty);
                        }
						break;
					}
				case 35:
					{
						add = FanActData.GetDispParamToEva(scr[1], 1);
						FanActData.AddFanParam(add, 1);
                        if (add >= 0)
                        {
                            AddPopupMessage(16, scr[1] + string.Empty);
                        }
                        else
                        {
                            AddPopupMessage(17, scr[1] + string.Empty);
                        }
						break;
					}
				case 36:
					{
						add = FanActData.GetDispParamToEva(scr[1], 2);
						FanActData.AddFanParam(add, 2);
                        if (add >= 0)
                        {
                            AddPopupMessage(18, scr[1] + string.Empty);
                        }
                        else
                        {
                            AddPopupMessage(19, scr[1] + string.Empty);
                        }
						break;
					}
				// +2016監督会議
				case 37:
					{
						r = new SubForm(SubForm.TYPE_HUMANR_PLAYER);
						Push(r);
						break;
					}
				// +監督会議のための準備
				case 38:
					{
						r = new SubForm(SubForm.TYPE_SUPERVISOR_YEAREND);
						Push(r);
						break;
					}
				// +2016監督会議2
				case 39:
					{
						r = new SubForm(SubForm.TYPE_FADE_IN);
						Push(r);
						break;
					}
				// +2016監督会議(3回目以降)
				case 40:
					{
						r = new SubForm(SubForm.TYPE_FADE_OUT);
						// value1_ carries scr[1] into the pushed form.
						r.value1_ = scr[1];
						Push(r);
						break;
					}

				// +チーム評価
				case 41:
					{
						// Only team 0 in tData_ is changed. The sign of scr[1] picks popup 20 or
						// 21.
						td = tData_[0];
						td.AddTeamEva(scr[1]);
						if (scr[1] >= 0)
						{
							AddPopupMessage(20, scr[1] + string.Empty);
						}
						else
						{
							AddPopupMessage(21, scr[1] + string.Empty);
						}
						break;
					}
				// +隠れトレーニング
				case 42:
					{
						r = new SubForm(SubForm.TYPE_TRAINING_INIT);
						Push(r);
						break;
					}
			}
			return r;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>条件スクリプトが成立したかチェックします。(複数の場合は最初に条件が成立しないものがあれば失敗)</summary>
		/// <param name="terms">条件スクリプト</param>
		/// <returns>成立発火したならば True</returns>
		/// </unity-utility>
		public bool CheckTermScript(int[][] terms)
		{
			// All lines must pass. Checking stops at the first failure, and an empty array passes.
			bool r = true;
			for (int i = 0; i < terms.Length; i++)
			{
				r = CheckTermScript(terms[i]);
				if (!r)
				{
					break;
				}
			}
			return r;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>条件スクリプトが成立したかチェックします。</summary>
		/// <param name="terms">条件スクリプト</param>
		/// <returns>成立発火したならば True</returns>
		/// </unity-utility>
		public bool CheckTermScript(int[] terms)
		{
			// A line is laid out as a negate flag at [0], a type at [1] and arguments from [2].
			// Some types set point, and the optional minimum at [cursor] and maximum at [cursor +
			// 1] then test it.
			long point = 0;
			point = 0;
			var tms = terms;
			var type = tms[1];
			var cursor = 2;
			var r = true;
			switch (type)
			{
				// 無条件失敗
				case 0:
					{
						// Type 0 always fails, but a negate flag of 1 turns that into a pass.
						r = false;
						break;
					}
				case 1:
					{
						point = this.save_.lngs[0];
						break;
					}
				// イベント発生済み
				case 2:
					{
						// This type consumes its event id, so a range check applies only if more
						// elements follow, and then it compares against point 0.
						r = CheckAlreadyEvent(tms[cursor++]);
						break;
					}
				case 3:
					{
						// Types 3 to 5 test the stored value plus one. For example, save_.ints[1]
						// = 4 gives point 5, and {0, 3, 3, 6} passes because 3 <= 5 <= 6.
						point = this.save_.ints[1] + 1;
						break;
					}
				case 4:
					{
						point = this.save_.ints[2] + 1;
						break;
					}
				case 5:
					{
						point = this.save_.ints[3] + 1;
						break;
					}
				// 天候チェック
				case 6:
					{
						// Types 6 to 12 return directly, so the negate flag and the range check
						// are skipped for them. Here game_sec / 6 must equal tms[2]; for example,
						// game_sec 20 matches 3.
						if (frmSoccer_.game_sec / 6 == tms[2])
						{
							return true;
						}
						return false;
					}
				case 7:
					{
						// Passes when the rank index plus one is at least tms[2].
						int df = udat_.GetRankIndex();
						if (df + 1 >= tms[2])
						{
							return true;
						}
						return false;
					}
				// 試合累計
				case 8:
					{
						// The match total sums matchResult_ slots 0 to 2, while the next three
						// types read slot 0, 1 or 2 alone.
						var n = udat_.matchResult_[0] + udat_.matchResult_[1] + udat_.matchResult_[2];
						if (n >= tms[2])
						{
							return true;
						}
						return false;
					}
				// 勝利数
				case 9:
					{
						var n = udat_.matchResult_[0];
						if (n >= tms[2])
						{
							return true;
						}
						return false;
					}
				// 引分数
				case 10:
					{
						var n = udat_.matchResult_[1];
						if (n >= tms[2])
						{
							return true;
						}
						return false;
					}
				// 敗北数
				case 11:
					{
						var n = udat_.matchResult_[2];
						if (n >= tms[2])
						{
							return true;
						}
						return false;
					}
				// 市民評価
				case 12:
					{
						// Converts the internal value of fan kind 0 to its display value before
						// comparing.
						int n = FanActData.GetFanDispParam(FanActData.GetFanEva(0), 0);
						if (n >= tms[2])
						{
							return true;
						}
						return false;
					}
			}

			// Types without arguments, and unknown types, skip this check. An unknown type with
			// arguments is compared against point 0.
			if (r && cursor < tms.Length)
			{
				// The upper bound is optional: when the line ends after the minimum, only point >=
				// minimum is required.
				r = tms[cursor] <= point && (tms.Length <= cursor + 1 || !(point > tms[cursor + 1]));
			}
			// A negate flag of 1 inverts the result of the types that reach here.
			if (tms[0] == 1)
			{
				r = !r;
			}
			if (!r)
			{
				return false;
			}
			return true;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>遅延処理する際に、スクリプトに振るIDを取得します。</summary>
		/// <param name="script">スクリプト</param>
		/// <returns>スクリプトに振られるID</returns>
		/// </unity-utility>
		public int GetDelayId(int[][] script)
		{
			// Matches by array identity rather than content, so only scripts taken from eventData_
			// get an id, which is their event index.
			for (int i = 0; i < eventData_.Length; i++)
			{
				if (eventData_[i] != null && script == eventData_[i].execsScript_)
				{
					return 0 + i;
				}
			}
			if (Config.PRINT)
			{
				Log.Info("getDelayId:-1", null);
			}
			// -1 marks a script that is not an event's; GetDelayScript maps it back to null.
			return -1;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>遅延処理IDからスクリプトを取得します。</summary>
		/// <param name="delayId">遅延処理ID</param>
		/// <returns>遅延処理IDに対応するスクリプト</returns>
		/// </unity-utility>
		public int[][] GetDelayScript(int delayId)
		{
			// An id is accepted only in the range 0 to EVA_MAX - 1, where i1 equals delayId.
			// Negative ids, such as -1, keep a negative remainder in C# and return null.
			int i1 = delayId % EVA_MAX;
			if (i1 >= 0 && delayId < EVA_MAX)
			{
				return eventData_[i1].execsScript_;
			}
			return null;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>標準出力.</summary>
		/// <param name="str">文字列</param>
		/// </unity-utility>
		public static void Print(String str)
		{
			// Output appears only when Config.PRINT is set, with a prefix mark added.
			if (Config.PRINT)
			{
				Log.Info("■" + str, null);
			}
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>オブジェクトプールとZソート対象のスタックを空にします。 新しいフレーム前に実行してください。</summary>
		/// </unity-utility>
		public void ClearZSortObjects()
		{
			// Pool slots are not wiped; the next inserts overwrite them.
			gameObjectPoolIndex_ = 0;
			// Start is set past the last bucket and last to 0, so DrawZSortObjects draws nothing
			// until an insert narrows the range.
			zsortObjectStart_ = zsortObjectCount_.Length;
			zsortObjectLast_ = 0;
			for (int i = 0; i < zsortObjectCount_.Length; i++)
			{
				zsortObjectCount_[i] = 0;
			}
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>オブジェクトプールにゲームオブジェクトを追加します。</summary>
		/// <param name="type">ゲームオブジェクトのタイプ</param>
		/// <param name="id">クラス内でのみ利用可能なID</param>
		/// <param name="depth">奥行</param>
		/// <param name="seb">SEB配列のインデックス</param>
		/// <param name="frame">SEBフレーム</param>
		/// <param name="x">スクリーンx座標</param>
		/// <param name="y">スクリーンy座標</param>
		/// </unity-utility>
		public void InsertGameObject(int type, int id, int depth, int seb, int frame, int x, int y)
		{
			// The shorter overloads fill in img -1, dark false and layer -1.
			InsertGameObject(type, id, depth, -1, seb, frame, x, y, false, -1);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>オブジェクトプールにゲームオブジェクトを追加します。</summary>
		/// <param name="type">ゲームオブジェクトのタイプ</param>
		/// <param name="id">クラス内でのみ利用可能なID</param>
		/// <param name="depth">奥行</param>
		/// <param name="img">IMG配列のインデックス</param>
		/// <param name="seb">SEB配列のインデックス</param>
		/// <param name="frame">SEBフレーム</param>
		/// <param name="x">スクリーンx座標</param>
		/// <param name="y">スクリーンy座標</param>
		/// </unity-utility>
		public void InsertGameObject(int type, int id, int depth, int img, int seb, int frame, int x, int y)
		{
			InsertGameObject(type, id, depth, img, seb, frame, x, y, false, -1);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>オブジェクトプールにゲームオブジェクトを追加します。</summary>
		/// <param name="type">ゲームオブジェクトのタイプ</param>
		/// <param name="id">クラス内でのみ利用可能なID</param>
		/// <param name="depth">奥行</param>
		/// <param name="seb">SEB配列のインデックス</param>
		/// <param name="frame">SEBフレーム</param>
		/// <param name="x">スクリーンx座標</param>
		/// <param name="y">スクリーンy座標</param>
		/// <param name="dark">暗くするかどうか</param>
		/// </unity-utility>
		public void InsertGameObject(int type, int id, int depth, int seb, int frame, int x, int y, bool dark)
		{
			InsertGameObject(type, id, depth, -1, seb, frame, x, y, dark, -1);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>オブジェクトプールにゲームオブジェクトを追加します。</summary>
		/// <param name="type">ゲームオブジェクトのタイプ</param>
		/// <param name="id">クラス内でのみ利用可能なID</param>
		/// <param name="depth">奥行</param>
		/// <param name="img">IMG配列のインデックス</param>
		/// <param name="seb">SEB配列のインデックス</param>
		/// <param name="frame">SEBフレーム</param>
		/// <param name="x">スクリーンx座標</param>
		/// <param name="y">スクリーンy座標</param>
		/// <param name="dark">暗くするかどうか</param>
		/// </unity-utility>
		public void InsertGameObject(int type, int id, int depth, int img, int seb, int frame, int x, int y, bool dark)
		{
			InsertGameObject(type, id, depth, img, seb, frame, x, y, dark, -1);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>オブジェクトプールにゲームオブジェクトを追加します。</summary>
		/// <param name="type">ゲームオブジェクトのタイプ</param>
		/// <param name="id">クラス内でのみ利用可能なID</param>
		/// <param name="depth">奥行</param>
		/// <param name="img">IMG配列のインデックス</param>
		/// <param name="seb">SEB配列のインデックス</param>
		/// <param name="frame">SEBフレーム</param>
		/// <param name="x">スクリーンx座標</param>
		/// <param name="y">スクリーンy座標</param>
		/// <param name="dark">暗くするかどうか</param>
		/// <param name="layer">MeshManagerのレイヤー</param>
		/// </unity-utility>
		public void InsertGameObject(int type, int id, int depth, int img, int seb, int frame, int x, int y, bool dark, int layer)
		{
			// Inserts past the pool size are silently dropped for this frame.
			if (gameObjectPoolIndex_ >= gameObjectPool_.Length)
			{
				return;
			}
			int zsort;
			while (true)
			{
				// Each depth maps to bucket depth + ZSORT_PADDING, and a bucket holds at most 30
				// entries. A full bucket pushes the object one depth deeper until one has room;
				// running off either end drops the object.
				zsort = depth + ZSORT_PADDING;
				if (zsort < 0 || zsortObjectCount_.Length <= zsort)
				{
					return;
				}
				if (zsortObjectCount_[zsort] < 30)
				{
					break;
				}
				depth++;
			}

			// The bucket stores the pool index, and start and last widen to cover it.
			zsortObjects_[zsort][zsortObjectCount_[zsort]] = gameObjectPoolIndex_;
			zsortObjectCount_[zsort]++;
			if (zsortObjectStart_ > zsort)
			{
				zsortObjectStart_ = zsort;
			}
			if (zsortObjectLast_ < zsort)
			{
				zsortObjectLast_ = zsort;
			}
			var pool = gameObjectPool_[gameObjectPoolIndex_];
			pool[0] = type;
			pool[1] = id;
			// The depth stored is the possibly raised one, which the draw loop uses for the mesh
			// depth.
			pool[2] = depth;
			pool[3] = img;
			pool[4] = seb;
			pool[5] = frame;
			pool[6] = x;
			pool[7] = y;
			// The pool record keeps ten ints: type, id, depth, img, seb, frame, x, y, dark as 0 or
			// 1, and layer.
			pool[8] = (!dark) ? 0 : 1;
			pool[9] = layer;
			gameObjectPoolIndex_++;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>ゲームオブジェクトを描画します。</summary>
		/// <param name="g">グラフィックス</param>
		/// </unity-utility>
		public void DrawZSortObjects(Graphics g)
		{
			DrawZSortObjects(g, false, GOBJTYPEBITS_ALL);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>ゲームオブジェクトを描画します。</summary>
		/// <param name="g">グラフィックス</param>
		/// <param name="offscreen">オフスクリーンのグラフィックスならば True</param>
		/// </unity-utility>
		public void DrawZSortObjects(Graphics g, bool offscreen)
		{
			DrawZSortObjects(g, offscreen, GOBJTYPEBITS_ALL);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>ゲームオブジェクトを描画します。</summary>
		/// <param name="g">グラフィックス</param>
		/// <param name="offscreen">オフスクリーンのグラフィックスならば True</param>
		/// <param name="typeBits">描画したいゲームオブジェクトのタイプ</param>
		/// </unity-utility>
		public void DrawZSortObjects(Graphics g, bool offscreen, int typeBits)
		{
			Player pl = null;
			int x = 0;
			int y = 0;
			var debug = form.SoccerForm.SHOW_DEBUGDRAW == 1;
			var ui = g.GetMeshManager();
			// Buckets are drawn from lowest to highest, and within a bucket in insertion order, so
			// later objects draw over earlier ones.
			for (int i = zsortObjectStart_; i <= zsortObjectLast_; i++)
			{
				for (int j = 0; j < zsortObjectCount_[i]; j++)
				{
					var go = gameObjectPool_[zsortObjects_[i][j]];
					var dark = go[8] == 1;
					var type = go[0];
					if (!offscreen)
					{
						// Offscreen drawing leaves the mesh depth untouched, while on-screen
						// objects use their depth times 1024.
						ui.SetDepth(go[2] * 1024, false);
					}
					switch (type)
					{
						// 選手
						case 1:
							{
								// Each type is drawn only if bit 1 << type is set in typeBits.
								// continue skips to the next object in the bucket.
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								// The id packs two values as id / 100 and id % 100; for example,
								// 305 gives 3 and 5.
								pl = udat_.GetPlayer(go[1] / 100, go[1] % 100);
								pl.Draw(g, go[6], go[7], go[9], true);
								break;
							}
						case 2:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								var pl2 = udat_.GetTPlayer(go[1]);
								pl2.Draw(g, go[6], go[7], go[9], false);
								break;
							}
						// 監督
						case 3:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								udat_.tp_svisor_.Draw(g, go[6], go[7], go[9], false);
								break;
							}
						// 吹出し
						case 8:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								DrawSeb(g, go[6], go[7], resCom2_.seb[go[4]], resCom2_.img[go[3]], go[5]);
								break;
							}
						// カード
						case 9:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								DrawSeb(g, go[6], go[7], resCom2_.seb[go[4]], resCom2_.img[go[3]], go[5]);
								if (debug)
								{
									var pos = udat_.COLLISION_SPOS[1];
									g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
									// Outlines the collision shape in red by joining each point to
									// the next. The % 4 wrap closes the shape from the last of
									// four points back to the first, and y is subtracted because
									// the offsets point upward.
									for (int k = 0; k < pos.Length; k++)
									{
										g.DrawLine(
											go[6] + pos[k][0], go[7] - pos[k][1],
											go[6] + pos[(k + 1) % 4][0], go[7] - pos[(k + 1) % 4][1],
											1
										);
									}
								}
								break;
							}
						// マップ
						case 4:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								DrawSeb(g, go[6], go[7], resMapChip_.seb[go[4]], resMapChip_.img[go[3]], go[5]);
								break;
							}
						// マップ巨大
						case 5:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								DrawSeb(g, go[6], go[7], resMapChipMain_.seb[go[4]], resMapChipMain_.img[go[3]], go[5]);
								break;
							}
						// マップ巨大(スロット1)
						case 6:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								g.DrawImage(resMapChipMain_.img[go[3]], go[6], go[7]);
								break;
							}
						// マップ巨大(スロット2)
						case 7:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								g.DrawImage(resMapObject_.img[go[3]], go[6], go[7]);
								break;
							}
						// 交代ポスト
						case 10:
							{
								if (!BitUtil.Check(typeBits, 1 << type))
								{
									continue;
								}
								var tp = udat_.tPlayers_[go[1]];
								var pd = pData_[tp.pData_id_];
								// The 51x18 badge is centred on x and placed 18px above y.
								x = go[6] - 25;
								y = go[7] - 18;
								g.DrawImage(resCom2_.img[136], x, y, 0, 0, 51, 18);
								// The face is drawn inside a 16x13 clip. ClearImageClip and
								// PopClip below must stay paired with these two calls.
								g.ClipRect(x + 1, y + 2, 16, 13, true);
								g.SetImageClip(x + 1, y + 2, 16, 13);
								udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.faceImg_, 0, 1);
								udat_.DrawDispPlayer(g, x + 10, y + 16 + 6);
								g.ClearImageClip();
								g.PopClip();
								// Maps useTenantCnt_ from 0 to USETENANT_TIME[0] onto a gauge 0 to
								// 30px wide.
								var l = GameUtil.RateConvert(tp.useTenantCnt_, 0, Tenant.USETENANT_TIME[0], 0, 30, true);
								g.DrawImage(resCom2_.img[136], x + 19, y + 10, 19, 18, l, 4);
								break;
							}
					}
				}
			}
			// Restores front depth for whatever is drawn after the objects.
			ui.SetDepthFront();
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>スクリプトをポップアップバッファに追加する処理です。</summary>
		/// <param name="script">スクリプト</param>
		/// <param name="popId">ポップアップID</param>
		/// <param name="popMsg">ポップアップメッセージ</param>
		/// </unity-utility>
		public void AddPopupScriptBuffer(int[] script, int popId, String popMsg)
		{
			// Null inputs become an empty script and an empty message, so readers of the buffer
			// never get null. Each entry is stored as {script, popId, popMsg}.
			if (script == null)
			{
				script = new int[0];
			}
			if (popMsg == null)
			{
				popMsg = string.Empty;
			}
			popupScriptBuffer_.AddElement(new object[] { script, new JInteger(popId), popMsg });
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>マップを移動させます。</summary>
		/// <param name="next_mapId">マップID</param>
		/// </unity-utility>
		public void ChangeMap(int next_mapId)
		{
			// Moving maps only changes the current store index.
			SetNowStoreIndex(next_mapId);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>現在のシーズンを取得します。</summary>
		/// <returns>現在のシーズン</returns>
		/// </unity-utility>
		public int GetSeason()
		{
			// save_.ints[2] of 2 to 4 gives 0, 5 to 7 gives 1 and 8 to 10 gives 2. Every other
			// value, including 0, 1, 11 and out-of-range numbers, gives 3.
			if (save_.ints[2] >= 2 && save_.ints[2] <= 4)
			{
				return 0;
			}
			if (save_.ints[2] >= 5 && save_.ints[2] <= 7)
			{
				return 1;
			}
			if (save_.ints[2] >= 8 && save_.ints[2] <= 10)
			{
				return 2;
			}
			return 3;
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>ポップアップメッセージビューのオブジェクトをクリアします。</summary>
		/// </unity-utility>
		public void ClearPopupMessages()
		{
			popupMessages_.RemoveAllElements();
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>ポップアップメッセージを追加します。</summary>
		/// <param name="id">ユニークなID</param>
		/// <param name="args">メッセージ引数</param>
		/// </unity-utility>
		public void AddPopupMessage(int id, String args)
		{
			var eq = GetExistPopupNum(id);
			// A message is skipped once GetExistPopupNum reports two or more for the id.
			if (eq >= 2)
			{
				return;
			}
			// The template UserData.POPUP_MEM[id] is localised, its placeholders are filled from
			// args, and it is queued with wait -1 and time 60.
			var str = MyFormBase.LT(UserData.POPUP_MEM[id]);
			str = StringUtil.Replace(str, args);
			AddPopupMessage(id, str, -1, 60);
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>ポップアップメッセージを追加します。</summary>
		/// <param name="id">ポップアップID</param>
		/// <param name="msg">表示文字列</param>
		/// </unity-utility>
		public void AddPopupMessage(int id, String msg, int wait, int time)
		{
			var l = new TextLayout(false, true);
			l.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			l.SetText(msg);
			l.Flush();
			// Each entry is {layout, {id, wait, time}}. RemovePopupMessages reads the id from
			// element 1, so this layout must stay in step with it.
			popupMessages_.AddElement(new object[] { l, new int[] { id, wait, time } });
		}

		/// <unity-method>
		/// <unity-utility>
		/// <summary>指定したもののポップアップメッセージを除去します。</summary>
		/// <param name="id">ユニークなID</param>
		/// </unity-utility>
		public void RemovePopupMessages(int id)
		{
			// Walking backwards lets RemoveElementAt run without skipping the element that shifts
			// into the freed slot.
			for (int i = popupMessages_.Size() - 1; i >= 0; i--)
			{
				var elm = (object[])popupMessages_.ElementAt(i);
				var arr = (int[])elm[1];
				if (arr[0] == id)
				{
					popupMessages_.RemoveElementAt(i);
				}
			}
		}
	}
}
