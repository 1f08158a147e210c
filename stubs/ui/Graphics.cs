// Stand-in for the porting framework's Graphics (bririlin.unity.ui): draws with System.Drawing into an Image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using SD = System.Drawing;

namespace bririlin.unity.ui {
	// Colours are 0xRRGGBB ints; the top byte holds 255 - alpha, so 3-argument colours are opaque.
	// Anchors: horizontal 1 left, 2 centre, 4 right; vertical 16 top, 32 centre. x/y are the top left by default.
	public class Graphics {
		public const int HCENTER = 2;
		public const int TOP = 16;
		const int RIGHT = 4, VCENTER = 32;

		static bool autoTextLayout_;

		readonly Image target_;
		readonly SD.Graphics g_;
		readonly Rectangle full_;
		readonly Stack<Rectangle> clips_ = new Stack<Rectangle>();
		Rectangle clip_;
		Rectangle? imageClip_;
		Rectangle applied_;
		int color_;
		int ox_, oy_;
		Font font_ = new Font();
		int mode_, src_ = 255, dst_;
		readonly MeshManager mesh_ = new MeshManager();

		public Graphics(Image target) {
			target_ = target;
			g_ = Setup(SD.Graphics.FromImage(target.bitmap_));
			full_ = new Rectangle(0, 0, target.GetWidth(), target.GetHeight());
			clip_ = applied_ = full_;
		}

		static SD.Graphics Setup(SD.Graphics g) {
			g.SmoothingMode = SmoothingMode.None;
			g.InterpolationMode = InterpolationMode.NearestNeighbor;
			g.PixelOffsetMode = PixelOffsetMode.Half;
			g.CompositingQuality = CompositingQuality.HighSpeed;
			g.TextRenderingHint = SD.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			return g;
		}

		internal void Flush() { g_.Flush(); }
		internal void Dispose() { g_.Dispose(); }

		// ---- colour ----
		public static int GetColorOfRGB(int r, int g, int b) { return (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
		public static int GetColorOfRGB(int r, int g, int b, int a) { return (255 - (a & 255)) << 24 | GetColorOfRGB(r, g, b); }
		public void SetColor(int c) { color_ = c; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }
		public int GetColor() { return color_; }
		internal static Color ToColor(int c) { return Color.FromArgb(255 - (c >> 24 & 255), c >> 16 & 255, c >> 8 & 255, c & 255); }

		// ---- origin and clips (clips are kept in target pixels) ----
		public void SetOrigin(int x, int y) { ox_ = x; oy_ = y; }
		public int GetOriginX() { return ox_; }
		public int GetOriginY() { return oy_; }
		Rectangle Abs(float x, float y, float w, float h) { return new Rectangle((int)x + ox_, (int)y + oy_, (int)w, (int)h); }
		public void SetClip(int x, int y, int w, int h) { clip_ = Rectangle.Intersect(Abs(x, y, w, h), full_); }
		public void ClearClip() { clips_.Clear(); clip_ = full_; }
		// Pushes the current clip; intersect false replaces it instead of narrowing it.
		public void ClipRect(float x, float y, float w, float h, bool intersect) {
			clips_.Push(clip_);
			Rectangle r = Rectangle.Intersect(Abs(x, y, w, h), full_);
			clip_ = intersect ? Rectangle.Intersect(clip_, r) : r;
		}
		public void PopClip() { clip_ = clips_.Count > 0 ? clips_.Pop() : full_; }
		// A second clip that applies to images only.
		public void SetImageClip(int x, int y, int w, int h) { imageClip_ = Abs(x, y, w, h); }
		public void ClearImageClip() { imageClip_ = null; }

		// ---- font, render mode, mesh depth ----
		public void SetFont(Font f) { font_ = f; }
		public Font GetFont() { return font_; }
		public Font GetFont(string name) { return font_; }
		public static void SetAutoTextLayout(bool on) { autoTextLayout_ = on; }
		// mode 0 replaces, 1 adds (src and dst are 0..255 factors), 2 blends with alpha src.
		public void SetRenderMode(int mode, int src, int dst) { mode_ = mode; src_ = src; dst_ = dst; }
		public MeshManager GetMeshManager() { return mesh_; }

		// Runs one drawing operation under the current clip and render mode.
		void Paint(bool image, Action<SD.Graphics> draw) {
			Rectangle c = clip_;
			if (image && imageClip_.HasValue) c = Rectangle.Intersect(c, imageClip_.Value);
			if (c.Width <= 0 || c.Height <= 0) return;
			if (mode_ == 0) {
				if (c != applied_) { g_.SetClip(c); applied_ = c; }
				draw(g_);
				return;
			}
			using (Bitmap layer = new Bitmap(c.Width, c.Height, PixelFormat.Format32bppArgb)) {
				using (SD.Graphics lg = Setup(SD.Graphics.FromImage(layer))) {
					lg.TranslateTransform(-c.X, -c.Y);
					draw(lg);
				}
				Blend(layer, c);
			}
		}

		void Blend(Bitmap layer, Rectangle c) {
			int n = c.Width * c.Height;
			int[] s = new int[n], d = new int[n];
			BitmapData ld = layer.LockBits(new Rectangle(0, 0, c.Width, c.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			Marshal.Copy(ld.Scan0, s, 0, n);
			layer.UnlockBits(ld);
			g_.Flush();
			BitmapData td = target_.bitmap_.LockBits(c, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			for (int row = 0; row < c.Height; row++) Marshal.Copy(td.Scan0 + row * td.Stride, d, row * c.Width, c.Width);
			for (int i = 0; i < n; i++) {
				int sa = (s[i] >> 24 & 255) * src_ / 255;
				if (sa == 0) continue;
				int df = mode_ == 1 ? dst_ : 255 - sa;
				int o = d[i] & unchecked((int)0xFF000000);
				for (int sh = 0; sh < 24; sh += 8) {
					int v = ((s[i] >> sh & 255) * sa + (d[i] >> sh & 255) * df) / 255;
					o |= Math.Min(v, 255) << sh;
				}
				d[i] = o;
			}
			for (int row = 0; row < c.Height; row++) Marshal.Copy(d, row * c.Width, td.Scan0 + row * td.Stride, c.Width);
			target_.bitmap_.UnlockBits(td);
		}

		SolidBrush Brush() { return new SolidBrush(ToColor(color_)); }

		// ---- shapes ----
		public void FillRect(float x, float y, float w, float h) {
			if (w <= 0 || h <= 0) return;
			Rectangle r = Abs(x, y, w, h);
			Paint(false, g => { using (SolidBrush b = Brush()) g.FillRectangle(b, r); });
		}

		// Outline covering w+1 by h+1 pixels, as in MIDP.
		public void DrawRect(float x, float y, float w, float h) {
			if (w < 0 || h < 0) return;
			Rectangle r = Abs(x, y, w, h);
			Paint(false, g => {
				using (SolidBrush b = Brush()) {
					g.FillRectangle(b, r.X, r.Y, r.Width + 1, 1);
					g.FillRectangle(b, r.X, r.Bottom, r.Width + 1, 1);
					g.FillRectangle(b, r.X, r.Y, 1, r.Height + 1);
					g.FillRectangle(b, r.Right, r.Y, 1, r.Height + 1);
				}
			});
		}

		public void DrawLine(float x1, float y1, float x2, float y2) { DrawLine(x1, y1, x2, y2, 1f); }
		public void DrawLine(float x1, float y1, float x2, float y2, float width) {
			int ax = (int)x1 + ox_, ay = (int)y1 + oy_, bx = (int)x2 + ox_, by = (int)y2 + oy_;
			int lw = Math.Max(1, (int)width);
			Paint(false, g => {
				if (ax == bx || ay == by) {
					using (SolidBrush b = Brush())
						g.FillRectangle(b, Math.Min(ax, bx), Math.Min(ay, by), Math.Abs(bx - ax) + (ax == bx ? lw : 1), Math.Abs(by - ay) + (ay == by ? lw : 1));
				} else {
					using (Pen p = new Pen(ToColor(color_), lw)) g.DrawLine(p, ax, ay, bx, by);
				}
			});
		}

		// Angles in degrees, counter-clockwise from 3 o'clock, as in Java.
		public void FillArc(float x, float y, float w, float h, float start, float arc) {
			Rectangle r = Abs(x, y, w, h);
			if (r.Width <= 0 || r.Height <= 0) return;
			Paint(false, g => { using (SolidBrush b = Brush()) g.FillPie(b, r.X, r.Y, r.Width, r.Height, -start, -arc); });
		}
		public void DrawArc(float x, float y, float w, float h, float start, float arc) { DrawArc(x, y, w, h, start, arc, 1f); }
		public void DrawArc(float x, float y, float w, float h, float start, float arc, float width) {
			Rectangle r = Abs(x, y, w, h);
			if (r.Width <= 0 || r.Height <= 0) return;
			Paint(false, g => { using (Pen p = new Pen(ToColor(color_), Math.Max(1f, width))) g.DrawArc(p, r, -start, -arc); });
		}

		// Moves the w x h area at (x, y) by (dx, dy).
		public void CopyArea(int x, int y, int w, int h, int dx, int dy) {
			Rectangle r = Rectangle.Intersect(Abs(x, y, w, h), full_);
			if (r.Width <= 0 || r.Height <= 0) return;
			g_.Flush();
			using (Bitmap part = target_.bitmap_.Clone(r, PixelFormat.Format32bppArgb)) {
				Paint(false, g => {
					CompositingMode m = g.CompositingMode;
					g.CompositingMode = CompositingMode.SourceCopy;
					g.DrawImage(part, r.X + dx, r.Y + dy, r.Width, r.Height);
					g.CompositingMode = m;
				});
			}
		}

		// ---- images ----
		public void DrawImage(Image img, float x, float y) { DrawImage(img, x, y, 0, 0, img.GetWidth(), img.GetHeight()); }
		public void DrawImage(Image img, float x, float y, int sx, int sy, int w, int h) {
			if (w <= 0 || h <= 0) return;
			Rectangle d = Abs(x, y, w, h);
			Paint(true, g => g.DrawImage(img.bitmap_, d, sx, sy, w, h, GraphicsUnit.Pixel));
		}
		public void DrawScaledImage(Image img, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh) {
			if (dw <= 0 || dh <= 0 || sw <= 0 || sh <= 0) return;
			Rectangle d = Abs(dx, dy, dw, dh);
			Paint(true, g => g.DrawImage(img.bitmap_, d, sx, sy, sw, sh, GraphicsUnit.Pixel));
		}

		// ---- text ----
		public void DrawString(string s, float x, float y) { DrawString(s, x, y, 0); }
		public void DrawString(string s, float x, float y, int anchor) {
			if (autoTextLayout_) DrawString2(s, x, y, anchor);
			else DrawRuns(new List<TextLayout.Run> { new TextLayout.Run(s, -1) }, x, y, anchor);
		}
		public void DrawString(long v, float x, float y, int anchor) { DrawString(v.ToString(), x, y, anchor); }
		// Reads <co=RRGGBB>..</co> colour tags and <br> or newline line breaks.
		public void DrawString2(string s, float x, float y) { DrawString2(s, x, y, 0); }
		public void DrawString2(string s, float x, float y, int anchor) {
			List<List<TextLayout.Run>> lines = TextLayout.Parse(s);
			int lh = font_.GetSize() + 2;
			if ((anchor & VCENTER) != 0) y += font_.GetSize() / 2 - lines.Count * lh / 2;
			for (int i = 0; i < lines.Count; i++) DrawRuns(lines[i], x, y + i * lh, anchor);
		}

		internal void DrawRuns(List<TextLayout.Run> runs, float x, float y, int anchor) { DrawRuns(runs, x, y, anchor, font_); }
		internal void DrawRuns(List<TextLayout.Run> runs, float x, float y, int anchor, Font f) {
			float w = 0;
			foreach (TextLayout.Run r in runs) w += f.StringWidthF(r.text);
			if ((anchor & HCENTER) != 0) x -= w / 2;
			else if ((anchor & RIGHT) != 0) x -= w;
			if ((anchor & VCENTER) != 0) y -= f.GetSize() / 2;
			float px = x + ox_, py = y + oy_;
			Paint(false, g => {
				float cx = (int)px;
				foreach (TextLayout.Run r in runs) {
					using (SolidBrush b = new SolidBrush(ToColor(r.color == -1 ? color_ : r.color)))
						g.DrawString(r.text, f.Sys, b, cx, (int)py, Font.Format);
					cx += f.StringWidthF(r.text);
				}
			});
		}
	}

	// The framework's mesh batcher draws by depth; here the drawing order is the depth, so the values are dropped.
	public class MeshManager {
		public void SetDepth(int depth, bool flag) { }
		public void SetDepthFront() { }
	}
}
