// Stand-in for the porting framework's Dialog (bririlin.unity.ui): a message box on the window, or a log line without one.
using System.Windows.Forms;
using bririlin.unity.util;

namespace bririlin.unity.ui {
	public class Dialog {
		readonly string title_;
		string text_ = string.Empty;

		public Dialog(int type, string title) { title_ = title; }
		public void SetText(string text) { text_ = text; }
		// Modal, as on the handset: returns when the box is closed.
		public void Show() {
			Form owner = engine.GameWindow.form_;
			if (owner == null) { Log.Info(title_ + ": " + text_); return; }
			engine.GameWindow.ReleaseKeys();
			MessageBox.Show(owner, text_, title_);
		}
	}
}
