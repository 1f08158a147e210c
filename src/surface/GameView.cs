using System;
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using form;

namespace surface
{
	/// <summary>
	/// The game screen (240 x 240) and its touch areas. Forms register the areas while they draw;
	/// only the top form's areas stay (FormManager clears them before each form draws). A press
	/// takes the area nearest to it, whole-screen areas last. A value names a key (below 32, or
	/// 0x10000 | key), or is a touch value for the top form's SetTouchValue (type in the high 16
	/// bits); tapping the 0x20000 (select) or team-edit value already selected presses the select key. Scroll
	/// bars and sliders set their value from the touch position; other drag areas hand the drag,
	/// and a pinch over them, to the top form's OnTouchEvent.
	/// </summary>
	public class GameView
	{
		class Area
		{
			public int type, x, y, w, h, value;
			public TouchOption opt;
		}

		static GameView instance_;
		static readonly List<Area> areas_ = new List<Area>();
		Area held_;
		int lastX_, lastY_;

		public static GameView GetInstance()
		{
			return instance_ ?? (instance_ = new GameView());
		}

		public int GetGameWidth()
		{
			return 240;
		}

		public int GetGameHeight()
		{
			return 240;
		}

		/// <summary>Width of the soft-key strips at the sides of a wide screen (none here).</summary>
		public int GetSideSoftWidth()
		{
			return 0;
		}

		/// <summary>True while the touch held now began on an area of this type.</summary>
		public bool CheckFirstTouch(int type)
		{
			return held_ != null && held_.type == type;
		}

		// Whole-screen areas; the value defaults to the select key.
		public static void AddTouch(int type)
		{
			AddTouch(type, 20, null);
		}

		public static void AddTouch(int type, TouchOption opt)
		{
			AddTouch(type, 20, opt);
		}

		public static void AddTouch(int type, int value, TouchOption opt)
		{
			areas_.Add(new Area { type = type, w = -1, value = value, opt = opt });
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value)
		{
			AddTouch(g, type, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value, TouchOption opt)
		{
			areas_.Add(new Area { type = type, x = x + g.GetOriginX(), y = y + g.GetOriginY(), w = w, h = h, value = value, opt = opt });
		}

		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value)
		{
			AddTouch(g, type, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value, TouchOption opt)
		{
			int[] r = seb.GetBoundingRect();
			AddTouch(g, type, x + r[0], y + r[1], r[2], r[3], value, opt);
		}

		public void ClearTouch()
		{
			areas_.Clear();
		}

		/// <summary>Applies the pointer events since the last frame to the top form.</summary>
		public void ProcessTouch(FormBase top)
		{
			foreach (int[] ev in Canvas.GetInstance().TakePointerEvents())
			{
				int x = ev[1], y = ev[2];
				if (ev[0] == 0)
				{
					held_ = Hit(x, y);
					if (held_ != null)
					{
						Press(top, held_, x, y);
					}
				}
				else if (ev[0] == 3)
				{
					Drag(top, Hit(x, y), new TouchEvent { type = 12, pinch = ev[3] });
				}
				else if (held_ != null && ev[0] == 1 && !Drag(top, held_, new TouchEvent { type = 1, dx = x - lastX_, dy = y - lastY_ }))
				{
					TouchOption o = held_.opt;
					if (o != null && (o.drag != null || o.maximum > 0))
					{
						Press(top, held_, x, y);
					}
				}
				if (ev[0] == 2)
				{
					held_ = null;
				}
				lastX_ = x;
				lastY_ = y;
			}
		}

		/// <summary>Hands a drag or pinch on a drag area to the top form's OnTouchEvent; false if a is none.</summary>
		static bool Drag(FormBase top, Area a, TouchEvent e)
		{
			if (a == null || a.opt == null || a.opt.drag == null || a.opt.drag.Length >= 6)
			{
				return false;
			}
			e.component.id = a.type;
			e.component.value = a.value;
			top.OnTouchEvent(e);
			return true;
		}

		Area Hit(int x, int y)
		{
			Area best = null;
			long bestD = long.MaxValue;
			foreach (Area a in areas_)
			{
				TouchOption o = a.opt ?? new TouchOption();
				long d = long.MaxValue - 1;
				if (a.w >= 0)
				{
					if (x < a.x - o.left || x >= a.x + a.w + o.right || y < a.y - o.top || y >= a.y + a.h + o.bottom)
					{
						continue;
					}
					long cx = a.x + a.w / 2 - x, cy = a.y + a.h / 2 - y;
					d = cx * cx + cy * cy;
				}
				if (d <= bestD)
				{
					best = a;
					bestD = d;
				}
			}
			return best;
		}

		void Press(FormBase top, Area a, int x, int y)
		{
			TouchOption o = a.opt;
			if (o != null && o.extendValues != null)
			{
				foreach (int v in o.extendValues)
				{
					Apply(top, v);
				}
			}
			if (o != null && o.drag != null && o.drag.Length >= 6)
			{
				// Drag(x, y, w, h, steps x, steps y): a slider of steps values.
				int step = Math.Max(0, Math.Min(o.drag[4] - 1, (x - a.x) * o.drag[4] / Math.Max(1, o.drag[2])));
				top.SetTouchValue(a.value, step);
			}
			else if (o != null && o.maximum > 0)
			{
				// A scroll bar: the position along it picks the first row shown.
				int v = (y - a.y) * o.maximum / Math.Max(1, a.h);
				top.SetTouchValue(a.value, Math.Max(0, Math.Min(o.maximum - o.largeChange, v)));
			}
			else if (o == null || o.drag == null)
			{
				Apply(top, a.value);
			}
		}

		static void Apply(FormBase top, int v)
		{
			int type = (int)(v & 0xFFFF0000L);
			int low = (short)(v & 0xFFFF);
			if (type == 0 || type == 0x10000)
			{
				if (low >= 0 && low < 32)
				{
					Canvas.GetInstance().PressKey(1 << low);
				}
			}
			else if ((type == 0x20000 || MyFormBase.EditKind(type) >= 0) && top.GetTouchValue(type, 0) == low)
			{
				Canvas.GetInstance().PressKey(Canvas.KY_ACTIVE);
			}
			else
			{
				top.SetTouchValue(type, low);
			}
		}
	}
}
