/*
 * Shows the four save slots centred on screen and lets the player pick one with the up and down
 * keys or by touch. Init reads a summary of every slot into saves_, which Draw renders and which
 * is read again after a deletion. An empty slot opens the new-game screen at once. A used slot
 * pushes the save menu, and on a later Update its result_ chooses loading, a new game or deletion,
 * using selectSave_ as the chosen slot.
 */
using main;
using bririlin.unity.ui;

namespace form
{
	/// <summary>
	/// The title: the four save slots. A slot in use opens the save menu (continue, new game,
	/// delete); an empty one goes straight to a new game.
	/// </summary>
	public class TitleForm : MyFormBase
	{
		public const int SLOT_NUM = 4;
		/// <summary>The slot that a new game is saved to.</summary>
		public int selectSave_;
		/// <summary>Team name of the new game (the name typed in the new-game screen).</summary>
		public string newGameName_;
		int select_;
		int frame_;
		/// <summary>
		/// One summary per slot, null where the slot is empty; ReadSlots fills it.
		/// </summary>
		SaveData[] saves_ = new SaveData[SLOT_NUM];
		SubForm menu_;

		public TitleForm() : base(1)
		{
		}

		public override string ToString()
		{
			return "TitleForm:" + select_;
		}

		public override bool Init()
		{
			base.Init();
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
			ReadSlots();
			menu_ = null;
			apdat_.PlayBgm(0);
			return true;
		}

		void ReadSlots()
		{
			for (int i = 0; i < SLOT_NUM; i++)
			{
				saves_[i] = apdat_.PeekGame(i);
			}
		}

		public override bool Update()
		{
			base.Update();
			frame_ = (frame_ + 1) % int.MaxValue;
			// The save menu has closed: act on its choice.
			if (menu_ != null)
			{
				int r = menu_.result_;
				// Cleared first so the choice is handled only once; if loading fails, the form
				// stays on the title.
				menu_ = null;
				if (r == 0)
				{
					if (apdat_.LoadGame(selectSave_))
					{
						udat_.ReflectContinueGameData();
						return formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					}
				}
				else if (r == 1)
				{
					return StartNewGame();
				}
				else if (r == 2)
				{
					apdat_.DeleteGame(selectSave_);
					ReadSlots();
				}
				return true;
			}
			if (canvas_.CheckKeyRepeat(Canvas.KY_UP))
			{
				// Adding SLOT_NUM keeps the value non-negative, so moving up from slot 0 gives (0
				// - 1 + 4) % 4 = 3.
				select_ = (select_ - 1 + SLOT_NUM) % SLOT_NUM;
			}
			if (canvas_.CheckKeyRepeat(Canvas.KY_DOWN))
			{
				select_ = (select_ + 1) % SLOT_NUM;
			}
			if (canvas_.CheckKeyPulse(Canvas.KY_ACTIVE))
			{
				selectSave_ = select_;
				if (saves_[select_] == null)
				{
					return StartNewGame();
				}
				// The menu is placed beside the chosen row; slot 2 gives y = 40 + 88 = 128.
				menu_ = new SubForm(SubForm.TYPE_SAVE_MENU, 120, 40 + select_ * 44);
				return Push(menu_);
			}
			return true;
		}

		/// <summary>The new-game screen, which starts the game in selectSave_.</summary>
		bool StartNewGame()
		{
			newGameName_ = apdat_.tData_[0].name_;
			return Push(new SubForm(SubForm.TYPE_NEWGAME));
		}

		public override void Draw(Graphics g)
		{
			// Centres a 240-pixel-square area; on a 320-wide game, ox = (320 - 240) / 2 = 40.
			int ox = (view_.GetGameWidth() - 240) / 2;
			int oy = (view_.GetGameHeight() - 240) / 2;
			g.SetColor(Graphics.GetColorOfRGB(20, 90, 40));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin(ox, oy);
			apdat_.DrawWindow(g, 220, 200, 0, "データ選択");
			for (int i = 0; i < SLOT_NUM; i++)
			{
				int y = 50 + i * 44;
				if (i == select_)
				{
					g.SetColor(SC_WINDOW_SELECT);
					g.FillRect(16, y - 2, 208, 40);
					apdat_.resCom2_.seb[60].Draw(g, 14, y + 10, apdat_.resCom2_.img, -1);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("データ<0>", i + 1), 22, y);
				SaveData s = saves_[i];
				if (s == null)
				{
					g.SetColor(SC_WINDOW_GRAY);
					g.DrawString("データがありません", 120, y + 18, 2);
				}
				else
				{
					g.DrawString(s.strs[0], 90, y);
					g.SetColor(SC_WINDOW_BLUE);
					// Year, month and week are stored from zero and shown from one, joined by
					// tabs.
					g.DrawString(LT("<0>年目<1>月<2>週", (s.ints[1] + 1) + "\t" + (s.ints[2] + 1) + "\t" + (s.ints[3] + 1)), 22, y + 18);
					g.DrawString(YEN("万", s.lngs[0]), 218, y + 18, 4);
				}
				// Tags each row's touch area with 0x20000 plus its slot index; the touch methods
				// below match that high part and map it to select_.
				surface.GameView.AddTouch(g, 2, 16, y - 2, 208, 40, 0x20000 | i);
			}
			g.SetOrigin(0, 0);
		}

		public override int GetTouchValue(int type, int index)
		{
			if ((int)(type & 0xFFFF0000L) == 0x00020000)
			{
				return select_;
			}
			return base.GetTouchValue(type, index);
		}

		public override void SetTouchValue(int type, int value)
		{
			if ((int)(type & 0xFFFF0000L) == 0x00020000)
			{
				select_ = value;
				return;
			}
			base.SetTouchValue(type, value);
		}
	}
}
