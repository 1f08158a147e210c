using game;
using data;
using main;
using bririlin.unity.ui;
using bririlin.unity.graphics;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.surface;
using bririlin.unity.util;

namespace form
{
	/// <summary>
	/// The club map (id 9): the facilities, the training pitches, the trainees and the bus. While
	/// it is on top the club's time runs: the clock and calendar, the trainings, facilities and
	/// fan activities, the delayed events and the popups, and the next match when its week comes.
	/// State 0 is the map, 2 the way to the next match, 3 the dark moment of a scene change.
	/// </summary>
	public class GameForm : MyFormBase
	{
		public static int VIEW_X = 0;
		public static int VIEW_Y = 21;
		public static int VIEW_W = 240;
		public static int VIEW_H = 240 - VIEW_Y;
		/// <summary>Frames of training between two gains of experience.</summary>
		public static int TRAINING_GETEXP_TIME = 40;
		/// <summary>Frames since the players were called to the bus (state 2); UserData.Init_bus clears it.</summary>
		public static int busgather_ph_cnt;
		/// <summary>Frames of one game hour; a week is 24 hours, a month 4 weeks.</summary>
		public const int HOUR_TIME = 10;
		public const int WEEK_HOUR = 24;
		public const int PINCH_SACLE_PADDING = 40;
		/// <summary>Soft labels (AppData.softLabels_) by state.</summary>
		static readonly int[][] softLabels_ = new int[][] { new int[] { 0, 4 }, new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 } };

		public int state_;
		public int stateCnt_;
		public int scale_ = 100;
		public int pinchScaleValue_ = 120;
		public static Offscreen offGameScreen_ = null;
		internal Vector3D touchCameraSpeed_ = new Vector3D();
		internal Vector3D touchCameraDecimal_ = new Vector3D();
		internal FastVector touchCameraPoint_ = new FastVector();
		internal bool touchDragCamera_ = false;
		internal bool touchBuildDrag_ = false;
		int timeCnt_;

		public GameForm() : base(9)
		{
		}

		public override string ToString()
		{
			return "GameForm:" + state_;
		}

		public override bool Init()
		{
			base.Init();
			apdat_.camera.ChangeMode(Camera.CAMERA_MODE_FREE);
			if (apdat_.resMapChipMain_ != null)
			{
				apdat_.resMapChipMain_.Dispose();
			}
			apdat_.resMapChipMain_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resMapChipMain_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 7), 3);
			if (apdat_.resMapObject_ != null)
			{
				apdat_.resMapObject_.Dispose();
			}
			apdat_.resMapObject_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resMapObject_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 5), 3);
			InitOffscreen();
			ChangeState(0);
			return true;
		}

		public override bool Resume()
		{
			SetAllDraw();
			return true;
		}

		public override bool Finish()
		{
			if (offGameScreen_ != null)
			{
				offGameScreen_.Dispose();
				offGameScreen_ = null;
			}
			return true;
		}

		public void ChangeState(int state)
		{
			SetSoftLabel(AppData.softLabels_[softLabels_[state][0]], AppData.softLabels_[softLabels_[state][1]], null, null);
			state_ = state;
			stateCnt_ = 0;
			if (state_ == 0)
			{
				SetAllDraw();
				apdat_.PlayBgm(1);
			}
		}

		/// <summary>The opponent of the next match of the league or cup that the club plays.</summary>
		public void SetBattleData()
		{
			int join = udat_.GetMatchInfoJoin();
			if (join == 0)
			{
				LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
				int[] next = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
				udat_.gm_.SetBattleTeamId(0, ld.matchEnemy_[next[0]], next[1]);
			}
			else if (join == 1)
			{
				QuestMatchData qm = apdat_.qmData_[udat_.selectQmId_];
				udat_.gm_.SetBattleTeamId(0, qm.matchEnemy_[udat_.battleQmIndex_], 0);
			}
		}

		/// <summary>The name of the stadium of the match set by SetBattleData, on a band at y.</summary>
		public void Draw_stadiumName(Graphics g, int y, int centerX)
		{
			GameManager gm = udat_.gm_;
			TeamData home = apdat_.tData_[gm.teamId_[gm.homeAway_ == 0 ? 0 : 1]];
			gm.Draw_timeMessageWindow(g, y, 222, 0, 180);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(apdat_.stadiumData_[home.stadium_].name_, centerX, y + 3, 2);
		}

		/// <summary>The offscreen is drawn whole on every frame; this keeps Camera.old_pos in step.</summary>
		public void SetAllDraw()
		{
			Camera.old_pos.Set(Camera.pos);
		}

		//--------------------------------------
		// Update
		//--------------------------------------
		public override bool Update()
		{
			base.Update();
			stateCnt_ = (stateCnt_ + 1) % int.MaxValue;
			apdat_.UpdateEffect();
			if (state_ == 0)
			{
				apdat_.camera.Update_pos();
				udat_.Update_bus();
				udat_.Update_training();
				for (int i = 0; i < udat_.tenants_.Length; i++)
				{
					udat_.tenants_[i].Update();
				}
				for (int i = 0; i < apdat_.tenantData_.Length; i++)
				{
					apdat_.tenantData_[i].Update();
				}
				for (int i = 0; i < apdat_.fanActData_.Length; i++)
				{
					apdat_.fanActData_[i].Update();
				}
				UpdatePopup();
				UpdateDelayEvent();
				UpdateTime();
				if (formMan_.GetTopForm() != this)
				{
					return true;
				}
				if (apdat_.IsPushSoftLabel(4))
				{
					return Push(new SubForm(SubForm.TYPE_MAIN_MENU, 1, 24));
				}
				if (canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
				{
					return Pick();
				}
			}
			else if (state_ == 2)
			{
				// The players are called to the bus; the bus scene sets the match and goes on to it.
				if (busgather_ph_cnt++ == 0)
				{
					return Push(new SubForm(SubForm.TYPE_GAME_BUS));
				}
			}
			return true;
		}

		/// <summary>OK on the map: the lot, trainee or coach under the cursor.</summary>
		bool Pick()
		{
			Camera cam = apdat_.camera;
			if (cam.subPlayer_ != null)
			{
				SubForm sf = new SubForm(SubForm.TYPE_MEMBERINFO_MINI);
				sf.playerData_ = apdat_.pData_[cam.subPlayer_.pData_id_];
				return Push(sf);
			}
			if (cam.subSvisor_ != null)
			{
				return Push(new SubForm(SubForm.TYPE_SUPERVISOR_DATA));
			}
			if (cam.subTenant_ != null)
			{
				Tenant t = cam.subTenant_;
				SubForm sf = new SubForm(t.tenantDataId_ == -1 ? SubForm.TYPE_TENANT_VAC : SubForm.TYPE_TENANT_INFO);
				sf.tenantId_ = t.id_;
				sf.tenantDataId_ = t.tenantDataId_;
				return Push(sf);
			}
			return true;
		}

		/// <summary>
		/// One frame of the club's time: game hours in save_.ints[9], weeks (ints[3], 0..3), months
		/// (ints[2], 0..11) and years (ints[1]).
		/// </summary>
		void UpdateTime()
		{
			if (++timeCnt_ < HOUR_TIME)
			{
				return;
			}
			timeCnt_ = 0;
			int[] ints = apdat_.save_.ints;
			ints[9]++;
			if (ints[9] % WEEK_HOUR != 0)
			{
				return;
			}
			ints[3]++;
			if (ints[3] >= 4)
			{
				ints[3] = 0;
				ints[2]++;
				if (ints[2] >= 12)
				{
					ints[2] = 0;
					ints[1]++;
					udat_.ShiftTPlayStock();
					// The year-end meeting (年末人事): the squad, the coach's contract, releases.
					apdat_.ExecEvent(110, apdat_.tData_[0].name_ + "\t" + udat_.memberPDataist_.Size());
				}
				udat_.ResetMonthRecord();
				for (int i = 0; i < udat_.tenants_.Length; i++)
				{
					udat_.tenants_[i].PayKeepCost();
				}
				// The coach's monthly salary (人件費) and months in charge.
				SupervisorData sv = apdat_.svisorData_[udat_.selectSupervisorId_];
				apdat_.SubMoney(sv.GetSallay(), 3);
				sv.workMonth_++;
			}
			// The match week of the league or cup.
			int join = udat_.GetMatchInfoJoin();
			if (join != 2)
			{
				udat_.matchInfoWeek_++;
				int schedule = join == 0 ? apdat_.leagueData_[udat_.selectLeagueId_].schedule_ : apdat_.qmData_[udat_.selectQmId_].schedule_;
				if (udat_.matchInfoWeek_ >= schedule)
				{
					Push(new SubForm(SubForm.TYPE_MATCHNEXT));
				}
			}
		}

		/// <summary>Resumes the first delayed event script that is due (ints[9] is the game hour count).</summary>
		void UpdateDelayEvent()
		{
			int now = apdat_.save_.ints[9];
			for (int i = 0; i < apdat_.delayEvents_.Size(); i++)
			{
				DelayEvent d = (DelayEvent)apdat_.delayEvents_.ElementAt(i);
				if (now - d.startTime_ < d.delay_ || (d.hour_ >= 0 && now % WEEK_HOUR != d.hour_))
				{
					continue;
				}
				apdat_.delayEvents_.RemoveElementAt(i);
				apdat_.ExecuteScript(apdat_.GetDelayScript(d.delayId_), true, d.args_, d.argi_, d.line_);
				return;
			}
		}

		/// <summary>The first popup waits, shows for its time, then goes.</summary>
		void UpdatePopup()
		{
			if (apdat_.popupMessages_.Size() == 0)
			{
				return;
			}
			int[] p = (int[])((object[])apdat_.popupMessages_.FirstElement())[1];
			if (p[1] > 0)
			{
				p[1]--;
			}
			else if (--p[2] <= 0)
			{
				apdat_.popupMessages_.RemoveElementAt(0);
			}
		}

		//--------------------------------------
		// Drawing
		//--------------------------------------
		private void InitOffscreen()
		{
			if (offGameScreen_ != null)
			{
				offGameScreen_.Dispose();
			}
			offGameScreen_ = Offscreen.CreateOffscreen(RenderGameScreen, StaticRender, GameScreenLayout, 0);
		}

		public void GameScreenLayout(out int width, out int height, out Image.Format format, out Image.Filter filterMode)
		{
			width = view_.GetGameWidth() * 100 / 60 + 1;
			height = view_.GetGameHeight() * 100 / 60 + 1;
			format = Image.Format.ARGB32;
			filterMode = Image.Filter.Point;
		}

		public bool StaticRender(Graphics g, Offscreen offscreen)
		{
			apdat_.ClearZSortObjects();
			return true;
		}

		/// <summary>The map at the current zoom: the ground, then everything that stands on it, z-sorted.</summary>
		public bool RenderGameScreen(Graphics g, Offscreen offscreen)
		{
			VIEW_W = GetGameWidth();
			VIEW_H = GetGameHeight();
			Camera.SetDrawCenter(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			UpdateOffscreen(g);
			g.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			Seb.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			apdat_.ClearZSortObjects();
			apdat_.mapMain_.Draw(g, false);
			udat_.Draw_training(g);
			udat_.Draw_bus(g);
			for (int i = 0; i < udat_.tenants_.Length; i++)
			{
				udat_.tenants_[i].Draw(g);
			}
			apdat_.DrawZSortObjects(g, false);
			apdat_.DrawEffect(g);
			Seb.ClearClip();
			g.ClearClip();
			return true;
		}

		/// <summary>The ground of the map (as SoccerForm draws its pitch).</summary>
		public void UpdateOffscreen(Graphics g)
		{
			g.ClipRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, true);
			Seb.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			apdat_.ClearZSortObjects();
			g.SetColor(Graphics.GetColorOfRGB(70, 140, 60));
			g.FillRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			apdat_.mapMain_.Draw(g, true);
			Camera.old_pos.x_ = Camera.pos.x_;
			Camera.old_pos.y_ = Camera.pos.y_;
			apdat_.DrawZSortObjects(g, true);
			Seb.ClearClip();
			g.PopClip();
		}

		public override void Draw(Graphics g)
		{
			int new_scale = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
			if (new_scale != scale_)
			{
				SetScale(new_scale);
			}
			Image screen = offGameScreen_.Image;
			VIEW_W = view_.GetGameWidth() - VIEW_X;
			VIEW_H = view_.GetGameHeight() - VIEW_Y;
			Camera.SetDrawCenter(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			if (state_ == 3)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			}
			else
			{
				g.DrawScaledImage(screen, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
				apdat_.camera.DrawCursor(g);
				Draw_subWindow(g);
				Draw_popup(g);
				if (state_ == 0)
				{
					if (view_.CheckFirstTouch(17))
					{
						surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(40));
					}
					else
					{
						surface.GameView.AddTouch(g, 17, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, 0, TouchOption.Drag(1, 1));
					}
				}
			}
			Draw_topBar(g);
		}

		/// <summary>The bar over the map: year, month and week on the left, the money on the right.</summary>
		void Draw_topBar(Graphics g)
		{
			int[] ints = apdat_.save_.ints;
			long money = apdat_.save_.lngs[0];
			int w = view_.GetGameWidth();
			g.SetColor(Graphics.GetColorOfRGB(20, 60, 110));
			g.FillRect(0, 0, w, VIEW_Y - 1);
			g.DrawImage(apdat_.resCom2_.img[32], 0, 0, 0, 0, w, VIEW_Y - 1);
			g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
			g.DrawString(LT("<0>年目<1>月<2>週", (ints[1] + 1) + "\t" + (ints[2] + 1) + "\t" + (ints[3] + 1)), 4, 4);
			g.DrawString(LT("<0>時", ints[9] % WEEK_HOUR), 104, 4);
			g.SetColor(money < 0 ? Graphics.GetColorOfRGB(255, 120, 100) : Graphics.GetColorOfRGB(255, 255, 160));
			g.DrawString(YEN("万", money), w - 4, 4, 4);
		}

		/// <summary>The name of the trainee, coach or facility under the cursor.</summary>
		void Draw_subWindow(Graphics g)
		{
			Camera cam = apdat_.camera;
			string name = null;
			if (cam.subPlayer_ != null)
			{
				name = apdat_.pData_[cam.subPlayer_.pData_id_].name_;
			}
			else if (cam.subSvisor_ != null)
			{
				name = apdat_.svisorData_[udat_.selectSupervisorId_].name_;
			}
			else if (cam.subTenant_ != null && cam.cursorCnt_ < Camera.CURSOR_MAX)
			{
				name = cam.subTenant_.tenantDataId_ == -1 ? LT("空き地") : apdat_.tenantData_[cam.subTenant_.tenantDataId_].name_;
			}
			if (name == null)
			{
				return;
			}
			int y = VIEW_Y + VIEW_H - 20;
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, 150));
			g.FillRect(0, y, 120, 18);
			g.SetColor(Graphics.GetColorOfRGB(246, 255, 225));
			g.DrawString(name, 4, y + 3);
		}

		/// <summary>The first popup, on a band under the top bar.</summary>
		void Draw_popup(Graphics g)
		{
			if (apdat_.popupMessages_.Size() == 0)
			{
				return;
			}
			object[] p = (object[])apdat_.popupMessages_.FirstElement();
			if (((int[])p[1])[1] > 0)
			{
				return;
			}
			TextLayout l = (TextLayout)p[0];
			int h = l.GetHeight() + 8;
			apdat_.DrawBox(g, 10, VIEW_Y + 2, 230, VIEW_Y + 2 + h);
			l.Draw(g, 18, VIEW_Y + 6 + VIEW_Y / 2);
		}

		//--------------------------------------
		// Zoom and touch
		//--------------------------------------
		int GetScaleMin()
		{
			return view_.GetGameWidth() > 240 ? 75 : 60;
		}

		int GetScaleMax()
		{
			return 200;
		}

		void SetScale(int scale)
		{
			scale = AppData.Clamp(scale, GetScaleMin(), GetScaleMax());
			if (scale == scale_)
			{
				return;
			}
			scale_ = scale;
			SetAllDraw();
		}

		public int GetGameWidth()
		{
			return (view_.GetGameWidth() - VIEW_X) * 100 / scale_;
		}

		public int GetGameHeight()
		{
			return (view_.GetGameHeight() - VIEW_Y) * 100 / scale_;
		}

		public override bool OnTouchEvent(TouchEvent e)
		{
			if (e.component.id == 17)
			{
				OnTouchCamera(e.type, e.component.value, e);
				return false;
			}
			return true;
		}

		/// <summary>A drag moves the camera the other way with some inertia (Camera.Update_normal); a pinch zooms.</summary>
		public void OnTouchCamera(int type, int v, TouchEvent e)
		{
			float touchX = e.dx * 100 / scale_;
			float touchY = e.dy * 100 / scale_;
			switch (type)
			{
				case 1:
					touchDragCamera_ = true;
					touchCameraSpeed_.Set(-(int)touchX, 0, -(int)touchY);
					break;
				case 12:
					touchBuildDrag_ = false;
					pinchScaleValue_ = AppData.Clamp(pinchScaleValue_ + e.pinch, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
					int requestScale = pinchScaleValue_;
					if (requestScale > 100)
					{
						requestScale = AppData.ClampMin(requestScale - PINCH_SACLE_PADDING, 100);
					}
					SetScale(requestScale);
					touchDragCamera_ = false;
					break;
			}
		}
	}
}
