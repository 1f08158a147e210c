// Stand-in for the engine: a Windows Forms window that runs the frame loop, shows the screen scaled x2 and feeds keys and pointer events to Canvas.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using bririlin.unity.ui;
using Graphics = bririlin.unity.ui.Graphics;
using Image = bririlin.unity.ui.Image;

namespace engine {
	public static class GameWindow {
		const int SCALE = 2, BAR = 24, FRAME_MS = 50;
		internal static Screen form_;

		// Called before another window (a dialog, the input panel) takes the keys: their releases never reach the game.
		internal static void ReleaseKeys() { if (form_ != null) form_.ReleaseKeys(); }

		// Opens the window and runs update then draw about 20 times a second until update returns
		// false or the window is closed. softLabels gives the left and right soft-key labels.
		public static void Run(int width, int height, Func<bool> update, Action<Graphics> draw, Func<string[]> softLabels) {
			GameServer.Start();
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
			Image screen = new Image(width, height);
			Graphics g = new Graphics(screen);
			Screen f = new Screen(screen, width, height);
			form_ = f;
			bool busy = false;
			Timer timer = new Timer { Interval = FRAME_MS };
			timer.Tick += (s, e) => {
				// A modal box (Dialog) keeps the timer running: no frame inside a frame.
				if (busy) return;
				busy = true;
				try {
					Canvas.GetInstance().BeginFrame();
					if (!update()) { timer.Stop(); f.Close(); return; }
					draw(g);
					g.Flush();
					f.labels_ = softLabels();
					f.Invalidate();
				} finally {
					busy = false;
				}
			};
			f.Shown += (s, e) => timer.Start();
			try {
				Application.Run(f);
			} finally {
				timer.Stop();
				form_ = null;
			}
		}

		internal class Screen : Form {
			readonly Image screen_;
			readonly int w_, h_;
			internal string[] labels_;
			readonly Dictionary<Keys, int> down_ = new Dictionary<Keys, int>();
			bool dragging_;
			int softKey_;

			public Screen(Image screen, int w, int h) {
				screen_ = screen;
				w_ = w;
				h_ = h;
				Text = "Game";
				FormBorderStyle = FormBorderStyle.FixedSingle;
				MaximizeBox = false;
				ClientSize = new Size(w * SCALE, h * SCALE + BAR);
				DoubleBuffered = true;
				KeyPreview = true;
			}

			protected override void OnPaint(PaintEventArgs e) {
				System.Drawing.Graphics g = e.Graphics;
				g.InterpolationMode = InterpolationMode.NearestNeighbor;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.DrawImage(screen_.bitmap_, 0, 0, w_ * SCALE, h_ * SCALE);
				Rectangle bar = new Rectangle(0, h_ * SCALE, w_ * SCALE, BAR);
				g.FillRectangle(Brushes.Black, bar);
				if (labels_ == null) return;
				using (System.Drawing.Font font = new System.Drawing.Font(bririlin.unity.ui.Font.Family, 14, GraphicsUnit.Pixel)) {
					StringFormat l = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near };
					StringFormat r = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far };
					if (labels_.Length > 0 && labels_[0] != null) g.DrawString("F1 " + labels_[0], font, Brushes.White, bar, l);
					if (labels_.Length > 1 && labels_[1] != null) g.DrawString(labels_[1] + " F2", font, Brushes.White, bar, r);
				}
			}

			protected override bool IsInputKey(Keys k) { return true; }

			// Arrows, Enter, digits, * (also Shift+8), # (Shift+3), F1/F2 soft keys.
			static int Mask(Keys k) {
				Keys code = k & Keys.KeyCode;
				bool shift = (k & Keys.Shift) != 0;
				switch (code) {
				case Keys.Left: return Canvas.KY_LEFT;
				case Keys.Up: return Canvas.KY_UP;
				case Keys.Right: return Canvas.KY_RIGHT;
				case Keys.Down: return Canvas.KY_DOWN;
				case Keys.Enter: return Canvas.KY_ACTIVE;
				case Keys.F1: return 1 << 21;
				case Keys.F2: return 1 << 22;
				case Keys.Multiply: return 1 << 10;
				case Keys.D8: if (shift) return 1 << 10; break;
				case Keys.D3: if (shift) return 1 << 11; break;
				}
				if (code >= Keys.D0 && code <= Keys.D9) return 1 << (code - Keys.D0);
				if (code >= Keys.NumPad0 && code <= Keys.NumPad9) return 1 << (code - Keys.NumPad0);
				return 0;
			}

			protected override void OnKeyDown(KeyEventArgs e) {
				int m = Mask(e.KeyData);
				if (m == 0) return;
				down_[e.KeyCode] = m;
				Canvas.GetInstance().KeyDown(m);
				e.Handled = true;
			}

			protected override void OnKeyUp(KeyEventArgs e) {
				int m;
				if (!down_.TryGetValue(e.KeyCode, out m)) return;
				down_.Remove(e.KeyCode);
				Canvas.GetInstance().KeyUp(m);
				e.Handled = true;
			}

			internal void ReleaseKeys() {
				foreach (int m in down_.Values) Canvas.GetInstance().KeyUp(m);
				down_.Clear();
			}

			protected override void OnMouseDown(MouseEventArgs e) {
				if (e.Button != MouseButtons.Left) return;
				// A click on the soft-key bar presses the soft key whose label is on that half.
				if (e.Y >= h_ * SCALE) {
					softKey_ = e.X < w_ * SCALE / 2 ? 1 << 21 : 1 << 22;
					Canvas.GetInstance().KeyDown(softKey_);
					return;
				}
				dragging_ = true;
				Canvas.GetInstance().Pointer(0, e.X / SCALE, e.Y / SCALE);
			}

			protected override void OnMouseMove(MouseEventArgs e) {
				if (dragging_) Canvas.GetInstance().Pointer(1, e.X / SCALE, e.Y / SCALE);
			}

			// The wheel is the pinch: a notch up spreads (zooms in) by 10, a notch down pinches by 10.
			protected override void OnMouseWheel(MouseEventArgs e) {
				if (e.Y < h_ * SCALE) Canvas.GetInstance().Pinch(e.X / SCALE, e.Y / SCALE, e.Delta / 12);
			}

			protected override void OnMouseUp(MouseEventArgs e) {
				if (softKey_ != 0) { Canvas.GetInstance().KeyUp(softKey_); softKey_ = 0; }
				if (!dragging_ || e.Button != MouseButtons.Left) return;
				dragging_ = false;
				Canvas.GetInstance().Pointer(2, e.X / SCALE, e.Y / SCALE);
			}
		}
	}
}
