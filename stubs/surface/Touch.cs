// Stand-in for the porting framework's touch data (bririlin.unity.surface: TouchEvent, TouchOption): plain data that GameView fills and reads.
namespace bririlin.unity.surface {
	// type 1 = drag, 12 = pinch; dx, dy the drag since the last event; pinch the change of the pinch.
	public class TouchEvent {
		public int type;
		public int dx, dy;
		public int pinch;
		public TouchComponent component = new TouchComponent();
	}

	// The touch area that the event belongs to: its kind (GameView.AddTouch type) and value.
	public class TouchComponent {
		public int id;
		public int value;
	}

	// Options of a touch area, built fluently: Create(...).Margin(...).Flag(...).ExtendValues(...).
	public class TouchOption {
		public int maximum, largeChange;          // scroll bars: Create(maximum, largeChange, value)
		public int[] drag;                        // Drag(...) arguments as given
		public int left, right, top, bottom;      // hit margins around the area
		public int[] extendValues;

		// The mode, a scroll bar's value and the flags change nothing here.
		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int mode) { return new TouchOption(); }
		public static TouchOption Create(int maximum, int largeChange, int value) { return new TouchOption { maximum = maximum, largeChange = largeChange }; }
		public static TouchOption Drag(params int[] args) { return new TouchOption { drag = args }; }

		public TouchOption Margin(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; return this; }
		public TouchOption Flag(int flag) { return this; }
		public TouchOption ExtendValues(params int[] values) { extendValues = values; return this; }
	}
}
