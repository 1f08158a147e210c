// Stand-in for the porting framework's form base and application object (bririlin.unity.form: FormBase, Activity).
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace bririlin.unity.form {
	public class FormBase {
		readonly int id_;
		string left_, right_;

		protected FormBase(int id) { id_ = id; }
		public int GetId() { return id_; }

		public virtual bool Init() { return true; }
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) { }
		public virtual bool Resume() { return true; }
		public virtual bool Finish() { return true; }
		public virtual int GetTouchValue(int type, int index) { return 0; }
		public virtual void SetTouchValue(int type, int value) { }
		// false = the event was used.
		public virtual bool OnTouchEvent(TouchEvent e) { return true; }

		public void SetSoftLabel(string left, string right, string left2, string right2) { left_ = left; right_ = right; }
		public string GetLeftSoftLabel() { return left_; }
		public string GetRightSoftLabel() { return right_; }

		// The form stack is the game's (MyFormBase overrides this).
		public virtual bool Push(FormBase f) { return false; }
		public static bool En() { return Language.English(); }
	}

	// The application: keeps the requested screen orientation (-1 = automatic); the window does not rotate.
	public class Activity {
		const int PORTRAIT = 1;
		static readonly Activity instance_ = new Activity();
		public static Activity GetInstance() { return instance_; }

		int orientation_ = -1;
		public int GetOrientation() { return orientation_ == -1 ? PORTRAIT : orientation_; }
		public void SetOrientation(int orientation) { orientation_ = orientation; }
		public void ResetOrientation() { orientation_ = -1; }
	}
}
