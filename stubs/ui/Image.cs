// Stand-in for the porting framework's Image and Font (bririlin.unity.ui): a System.Drawing bitmap, and the IPA Gothic font.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using SD = System.Drawing;

namespace bririlin.unity.ui {
	public class Image {
		public enum Format { ARGB32 }
		public enum Filter { Point }

		internal readonly Bitmap bitmap_;

		// A new image is transparent.
		public Image(int w, int h) { bitmap_ = new Bitmap(Math.Max(w, 1), Math.Max(h, 1), PixelFormat.Format32bppArgb); }
		public int GetWidth() { return bitmap_.Width; }
		public int GetHeight() { return bitmap_.Height; }
		public void Dispose() { bitmap_.Dispose(); }
	}

	// Sizes are in pixels; widths are measured from the real font.
	public class Font {
		internal static readonly StringFormat Format = MakeFormat();
		internal static readonly FontFamily Family = FindFamily();
		static readonly Dictionary<int, SD.Font> fonts_ = new Dictionary<int, SD.Font>();
		static readonly SD.Graphics measure_ = SD.Graphics.FromImage(new Bitmap(1, 1));

		int size_ = 12;

		public Font() { }
		public int GetSize() { return size_; }
		public void SetSize(int size, bool pixels) { size_ = size; }
		public int StringWidth(string s) { return (int)Math.Ceiling(StringWidthF(s)); }
		public float StringWidthF(string s) {
			if (string.IsNullOrEmpty(s)) return 0;
			return measure_.MeasureString(s, Sys, PointF.Empty, Format).Width;
		}

		internal SD.Font Sys {
			get {
				SD.Font f;
				if (!fonts_.TryGetValue(size_, out f)) fonts_[size_] = f = new SD.Font(Family, size_, GraphicsUnit.Pixel);
				return f;
			}
		}

		static FontFamily FindFamily() {
			try { return new FontFamily("IPAGothic"); } catch (ArgumentException) { return FontFamily.GenericSansSerif; }
		}

		static StringFormat MakeFormat() {
			StringFormat f = (StringFormat)StringFormat.GenericTypographic.Clone();
			f.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			return f;
		}
	}
}
