// Stand-in for the porting framework's Canvas and ActivityVRI (bririlin.unity.ui): key state and pointer events from the window, host calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using bririlin.unity.util;

namespace bririlin.unity.ui {
	// Key bits: digits 0-9 = bits 0-9, * = 1<<10, # = 1<<11, LEFT/UP/RIGHT/DOWN = 1<<16..1<<19,
	// SELECT = 1<<20, soft keys 1<<21 (left) and 1<<22 (right).
	public class Canvas {
		public const int KY_LEFT = 1 << 16, KY_UP = 1 << 17, KY_RIGHT = 1 << 18, KY_DOWN = 1 << 19, KY_ACTIVE = 1 << 20;

		static readonly Canvas instance_ = new Canvas();
		public static Canvas GetInstance() { return instance_; }

		int down_, pressed_;            // from the window: keys held, keys pressed since the last frame
		int state_, pulse_, repeat_;    // latched for the current frame
		readonly int[] held_ = new int[32];
		int repeatInterval_ = 10, doubleInterval_ = 4;
		List<int[]> pointer_ = new List<int[]>();
		readonly List<Action> posted_ = new List<Action>();

		public bool CheckKeyState(int mask) { return (state_ & mask) != 0; }
		public bool CheckKeyPulse(int mask) { return (pulse_ & mask) != 0; }
		public bool CheckKeyRepeat(int mask) { return (repeat_ & mask) != 0; }
		public int GetKeypadState() { return state_; }
		public void ClearKeyBuffer() { state_ = pulse_ = repeat_ = 0; }
		// Frames a key is held before it repeats.
		public void SetKeyRepeatInterval(int frames) { repeatInterval_ = frames; }
		// Frames between repeats once a key repeats.
		public void SetKeyDoubleInterval(int frames) { doubleInterval_ = frames; }

		// Latches the keys for this frame, then runs the callbacks posted since the last frame.
		public void BeginFrame() {
			pulse_ = pressed_;
			state_ = down_ | pressed_;
			pressed_ = 0;
			repeat_ = 0;
			for (int b = 0; b < 32; b++) {
				if ((state_ & 1 << b) == 0) { held_[b] = 0; continue; }
				held_[b] = (pulse_ & 1 << b) != 0 ? 1 : held_[b] + 1;
				int over = held_[b] - 1 - repeatInterval_;
				if (held_[b] == 1 || over >= 0 && over % Math.Max(1, doubleInterval_) == 0) repeat_ |= 1 << b;
			}
			Action[] run = posted_.ToArray();
			posted_.Clear();
			foreach (Action a in run) a();
		}

		// The key counts as pressed (state, pulse and repeat) for the current frame.
		public void PressKey(int mask) { state_ |= mask; pulse_ |= mask; repeat_ |= mask; }

		// {action, x, y} since the last call: action 0 press, 1 drag, 2 release, 3 pinch (its step
		// in [3]), in game-screen pixels.
		public List<int[]> TakePointerEvents() {
			List<int[]> l = pointer_;
			pointer_ = new List<int[]>();
			return l;
		}

		internal void KeyDown(int mask) { if ((down_ & mask) == 0) pressed_ |= mask; down_ |= mask; }
		internal void KeyUp(int mask) { down_ &= ~mask; }
		internal void Pointer(int action, int x, int y) { pointer_.Add(new int[] { action, x, y }); }
		internal void Pinch(int x, int y, int step) { pointer_.Add(new int[] { 3, x, y, step }); }
		// Runs a on the UI thread at the start of the next frame.
		internal void Post(Action a) { posted_.Add(a); }

		// The host has no browser of its own: xdg-open when there is one, else the URL is logged.
		public static void OpenBrowser(string url) {
			try {
				Process.Start(new ProcessStartInfo("xdg-open", url) { UseShellExecute = false });
			} catch (Exception) {
				Log.Info("OpenBrowser " + url);
			}
		}

		// There is no store to update from: logged.
		public static void VersionUp(string url) { Log.Info("VersionUp " + url); }
	}

	public static class ActivityVRI {
		public const int Prs_Left = Canvas.KY_LEFT, Prs_Up = Canvas.KY_UP, Prs_Right = Canvas.KY_RIGHT, Prs_Down = Canvas.KY_DOWN, Prs_OK = Canvas.KY_ACTIVE;
	}
}
