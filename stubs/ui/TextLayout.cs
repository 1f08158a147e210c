// Stand-in for the porting framework's TextLayout (bririlin.unity.ui): wrapped, coloured text that can type itself out.
using System;
using System.Collections.Generic;
using System.Text;

namespace bririlin.unity.ui {
	// Text may hold <co=RRGGBB>..</co> colour tags and <br> or newline breaks. Lines wrap to the width
	// set by SetSize (no wrap while it is 0); Draw shows the lines that fit in the height.
	public class TextLayout {
		internal struct Run {
			public string text;
			public int color;
			public Run(string t, int c) { text = t; color = c; }
		}

		float w_, h_;
		int lineSpace_, color_ = -1, anchor_;
		readonly Font font_ = new Font();
		string text_ = string.Empty;
		List<List<Run>> lines_;
		int speed_, shown_;

		public TextLayout() { }
		// The framework constructor's two flags change nothing here.
		public TextLayout(bool a, bool b) { }

		public void SetSize(float w, float h) { w_ = w; h_ = h; lines_ = null; }
		public void SetLineSpace(int space) { lineSpace_ = space; }
		public void SetFontSize(int size) { font_.SetSize(size, true); lines_ = null; }
		public void SetColor(int color) { color_ = color; }
		public void SetAnchor(int anchor) { anchor_ = anchor; }
		// Characters per 1000 frames; 0 shows the whole text at once.
		public void SetSpeed(int speed) { speed_ = speed; }
		public void SetText(string text) { text_ = text ?? string.Empty; lines_ = null; shown_ = 0; }
		public void Frame() { if (!IsEnd()) shown_ += speed_; }
		public bool IsEnd() { return speed_ <= 0 || shown_ / 1000 >= Length(); }
		public void Flush() { shown_ = Length() * 1000; }

		public int GetHeight() {
			int n = Lines().Count;
			return n == 0 ? 0 : n * font_.GetSize() + (n - 1) * lineSpace_;
		}

		public void Draw(Graphics g, float x, float y) { Draw(g, x, y, 0); }
		// scroll moves the text up by that many pixels inside the box.
		public void Draw(Graphics g, float x, float y, int scroll) {
			int left = speed_ <= 0 ? int.MaxValue : shown_ / 1000;
			int fs = font_.GetSize();
			List<List<Run>> lines = Lines();
			for (int i = 0; i < lines.Count && left > 0; i++) {
				List<Run> line = new List<Run>();
				foreach (Run r in lines[i]) {
					if (left <= 0) break;
					string t = r.text.Length > left ? r.text.Substring(0, left) : r.text;
					left -= r.text.Length;
					line.Add(new Run(t, r.color == -1 ? color_ : r.color));
				}
				int ly = i * (fs + lineSpace_) - scroll;
				if (ly < 0 || h_ > 0 && ly + fs > h_) continue;
				float lx = x;
				if (w_ > 0 && (anchor_ & 2) != 0) lx = x + w_ / 2;
				else if (w_ > 0 && (anchor_ & 4) != 0) lx = x + w_;
				g.DrawRuns(line, lx, y + ly, anchor_ & 6, font_);
			}
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor) {
			TextLayout t = new TextLayout();
			t.SetSize(w, h);
			t.SetColor(color);
			t.SetLineSpace(lineSpace);
			t.SetAnchor(anchor);
			t.SetText(text);
			t.Draw(g, x, y);
		}

		int Length() {
			int n = 0;
			foreach (List<Run> l in Lines()) foreach (Run r in l) n += r.text.Length;
			return n;
		}

		List<List<Run>> Lines() {
			if (lines_ != null) return lines_;
			lines_ = new List<List<Run>>();
			if (text_.Length > 0) foreach (List<Run> para in Parse(text_)) Wrap(para);
			return lines_;
		}

		// Greedy wrap; a line that overflows breaks after its last space when it has one.
		void Wrap(List<Run> para) {
			List<Run> line = new List<Run>();
			StringBuilder cur = new StringBuilder();
			int color = -1;
			float width = 0;
			foreach (Run r in para) {
				if (r.color != color && cur.Length > 0) { line.Add(new Run(cur.ToString(), color)); cur.Clear(); }
				color = r.color;
				foreach (char ch in r.text) {
					float cw = font_.StringWidthF(ch.ToString());
					if (w_ > 0 && width + cw > w_ && (cur.Length > 0 || line.Count > 0)) {
						line.Add(new Run(cur.ToString(), color));
						cur.Clear();
						string carry = SplitAtSpace(line);
						lines_.Add(line);
						line = new List<Run>();
						cur.Append(carry);
						width = font_.StringWidthF(carry);
					}
					cur.Append(ch);
					width += cw;
				}
			}
			line.Add(new Run(cur.ToString(), color));
			lines_.Add(line);
		}

		// Cuts the last run of a full line after its last space and returns the cut-off text.
		static string SplitAtSpace(List<Run> line) {
			Run last = line[line.Count - 1];
			int sp = last.text.LastIndexOf(' ');
			if (sp < 0 || sp == last.text.Length - 1) return string.Empty;
			line[line.Count - 1] = new Run(last.text.Substring(0, sp + 1), last.color);
			return last.text.Substring(sp + 1);
		}

		// Splits marked-up text into lines of coloured runs (colour -1 = the current colour).
		internal static List<List<Run>> Parse(string s) {
			List<List<Run>> lines = new List<List<Run>>();
			List<Run> line = new List<Run>();
			Stack<int> colors = new Stack<int>();
			int color = -1, i = 0;
			StringBuilder cur = new StringBuilder();
			s = s ?? string.Empty;
			while (i < s.Length) {
				int tag = -1;
				if (s[i] == '<') tag = s.IndexOf('>', i);
				string t = tag > 0 ? s.Substring(i + 1, tag - i - 1) : null;
				if (t != null && (t.StartsWith("co=") || t == "/co" || t == "br")) {
					if (cur.Length > 0) { line.Add(new Run(cur.ToString(), color)); cur.Clear(); }
					if (t == "br") { lines.Add(line); line = new List<Run>(); }
					else if (t == "/co") color = colors.Count > 0 ? colors.Pop() : -1;
					else { colors.Push(color); color = Convert.ToInt32(t.Substring(3), 16); }
					i = tag + 1;
				} else if (s[i] == '\n') {
					if (cur.Length > 0) { line.Add(new Run(cur.ToString(), color)); cur.Clear(); }
					lines.Add(line);
					line = new List<Run>();
					i++;
				} else {
					cur.Append(s[i++]);
				}
			}
			if (cur.Length > 0) line.Add(new Run(cur.ToString(), color));
			lines.Add(line);
			return lines;
		}
	}
}
