// Stand-in for the SDK's text-input panel (panel.MainPanel): a small input box over the game window.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using bririlin.unity.ui;

namespace panel {
	public class MainPanel {
		// Answer given at once when there is no window (tests); null answers as a cancel.
		public static string TestAnswer;

		readonly string title_, initial_;
		readonly int maxLength_;

		// maxLength counts bytes: a full-width character takes two.
		public MainPanel(string title, string initial, int maxLength) {
			title_ = title;
			initial_ = initial;
			maxLength_ = maxLength;
		}

		// Not modal: the callback runs at the start of a later frame, with the text, or null on cancel.
		public void Show(Canvas c, Action<string> callback) {
			Form owner = engine.GameWindow.form_;
			if (owner == null) { callback(TestAnswer); return; }
			Form f = new Form { Text = title_, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 64), Owner = owner, ShowInTaskbar = false };
			TextBox box = new TextBox { Text = initial_, Location = new Point(8, 8), Width = 284 };
			Button ok = new Button { Text = "OK", Location = new Point(136, 34), DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", Location = new Point(216, 34), DialogResult = DialogResult.Cancel };
			f.Controls.AddRange(new Control[] { box, ok, cancel });
			f.AcceptButton = ok;
			f.CancelButton = cancel;
			string answer = null;
			ok.Click += (s, e) => { answer = Cut(box.Text); f.Close(); };
			cancel.Click += (s, e) => f.Close();
			f.FormClosed += (s, e) => c.Post(() => callback(answer));
			engine.GameWindow.ReleaseKeys();
			f.Show(owner);
			f.Location = new Point(owner.Left + (owner.Width - f.Width) / 2, owner.Top + (owner.Height - f.Height) / 2);
		}

		string Cut(string s) {
			StringBuilder b = new StringBuilder();
			int n = 0;
			foreach (char ch in s) {
				n += ch < 0x80 || ch >= 0xFF61 && ch <= 0xFF9F ? 1 : 2;
				if (n > maxLength_) break;
				b.Append(ch);
			}
			return b.ToString();
		}
	}
}
