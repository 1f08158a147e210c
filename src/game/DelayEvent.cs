namespace game
{
	/// <summary>
	/// An event script paused by a delay command: it resumes at line_ of the script with id
	/// delayId_ once delay_ has passed since startTime_ (or at hour_ when that is set).
	/// </summary>
	public class DelayEvent
	{
		public int delayId_;
		public int line_;
		public int delay_;
		public int startTime_;
		public string args_;
		public int[] argi_;
		public int hour_ = -1;

		public DelayEvent()
		{
		}

		public DelayEvent(int delayId, int line, int delay, int type, int startTime, string args, int[] argi)
		{
			delayId_ = delayId;
			line_ = line;
			delay_ = delay;
			startTime_ = startTime;
			args_ = args;
			argi_ = argi;
		}
	}
}
