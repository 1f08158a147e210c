using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using main;
using surface;

namespace form
{
	/// <summary>
	/// Base of the game's forms: the shared singletons, text helpers, the form stack and the
	/// option values of the config screen. The constructor only keeps the id, because forms are
	/// built before the singletons exist (BootForm.CreateAllClass); the singletons are taken on
	/// first use.
	/// </summary>
	public class MyFormBase : FormBase
	{
		public static readonly int SC_WINDOW_BLACK = Graphics.GetColorOfRGB(92, 51, 31);
		public static readonly int SC_WINDOW_BLUE = Graphics.GetColorOfRGB(0, 100, 255);
		public static readonly int SC_WINDOW_GRAY = Graphics.GetColorOfRGB(156, 155, 155);
		public static readonly int SC_WINDOW_SELECT = Graphics.GetColorOfRGB(255, 187, 76);

		AppData apdat;
		UserData udat;
		Canvas canvas;
		FormManager formMan;
		GameView view;
		Activity app;
		public AppData apdat_ { get { return apdat ?? (apdat = AppData.GetInstance()); } set { apdat = value; } }
		public UserData udat_ { get { return udat ?? (udat = UserData.GetInstance()); } set { udat = value; } }
		public Canvas canvas_ { get { return canvas ?? (canvas = Canvas.GetInstance()); } }
		public FormManager formMan_ { get { return formMan ?? (formMan = FormManager.GetInstance()); } }
		public GameView view_ { get { return view ?? (view = GameView.GetInstance()); } }
		public Activity app_ { get { return app ?? (app = Activity.GetInstance()); } }

		protected MyFormBase(int id) : base(id)
		{
		}

		/// <summary>Text with its &lt;n&gt; placeholders filled from the tab-separated arg.</summary>
		public static string LT(string text)
		{
			return text;
		}

		public static string LT(string text, object arg)
		{
			return StringUtil.Replace(text, arg == null ? null : arg.ToString());
		}

		public static bool Jp()
		{
			return Language.Japanese();
		}

		/// <summary>
		/// Money text: "1,234万". In the dollar setting (system save ints[14] == 1, \100 = $1) a
		/// value in 万 shows in thousands of dollars with one decimal, a value in 円 in dollars.
		/// </summary>
		public static string YEN(string unit, long value)
		{
			if (AppData.GetInstance().sysSave_.ints[14] == 1)
			{
				if (unit.StartsWith("万"))
				{
					return "$" + AppData.CommaSeparate_en(value) + "K";
				}
				return "$" + AppData.CommaSeparate(value / 100);
			}
			return AppData.CommaSeparate_en(value) + unit;
		}

		/// <summary>Pushes a message dialog above this form.</summary>
		public bool Push(string message)
		{
			return Push(SubForm.MakeDialog(message));
		}

		public override bool Push(FormBase form)
		{
			return formMan_.Push(this, form);
		}

		/// <summary>Takes this form off the stack.</summary>
		public bool Pop()
		{
			return formMan_.Remove(this);
		}

		/// <summary>A touch value: the type code in the high 16 bits, the value in the low ones.</summary>
		public int Tv(int type, int value)
		{
			return (int)(type & 0xFFFF0000L) | (value & 0xFFFF);
		}

		/// <summary>The team edit's cursor udat_.et_cur[kind] that a touch type 0xC0000 + (kind &lt;&lt; 16) stands for, or -1.</summary>
		public static int EditKind(int type)
		{
			int kind = (int)((type & 0xFFFF0000L) - 0xC0000) >> 16;
			return kind >= 0 && kind < 7 ? kind : -1;
		}

		/// <summary>
		/// Option values of the config screen: quality and speed live in the game save (ints[12]:
		/// 1 = drawing first, ints[13]: 1 = fast), BGM and SE volume 0..5, currency and screen
		/// rotation (-1 = automatic) in the system save; the team edit's cursors.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			int kind = EditKind(type);
			if (kind >= 0)
			{
				return udat_.et_cur[kind];
			}
			switch ((int)(type & 0xFFFF0000L))
			{
				case 0x60000: return apdat_.save_.ints[12];
				case 0x70000: return apdat_.save_.ints[13];
				case 0x80000: return apdat_.sysSave_.ints[3];
				case 0x90000: return apdat_.sysSave_.ints[4];
				case 0xA0000: return apdat_.sysSave_.ints[14];
				case 0xB0000: return apdat_.sysSave_.ints[6];
			}
			return base.GetTouchValue(type, index);
		}

		public override void SetTouchValue(int type, int value)
		{
			SoundPlayer player = SoundPlayer.GetInstance();
			switch ((int)(type & 0xFFFF0000L))
			{
				case 0x60000: apdat_.save_.ints[12] = value; break;
				case 0x70000: apdat_.save_.ints[13] = value; break;
				case 0x80000:
					apdat_.sysSave_.ints[3] = value;
					player.SetVolume(0, value * 51);
					player.SetMute(0, value == 0);
					break;
				case 0x90000:
					apdat_.sysSave_.ints[4] = value;
					player.SetVolume(1, value * 51);
					player.SetMute(1, value == 0);
					break;
				case 0xA0000: apdat_.sysSave_.ints[14] = value; break;
				case 0xB0000:
					apdat_.sysSave_.ints[6] = value;
					if (value == -1)
					{
						app_.ResetOrientation();
					}
					else
					{
						app_.SetOrientation(value);
					}
					break;
				default:
					int kind = EditKind(type);
					if (kind >= 0)
					{
						udat_.et_cur[kind] = value;
					}
					else
					{
						base.SetTouchValue(type, value);
					}
					break;
			}
		}
	}
}
