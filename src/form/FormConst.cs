/*
 * Gathers SubForm's screen-type ids, window styles and animation timings in one static class, read
 * in place of SubForm's own members.
 */
namespace form
{
	/// <summary>SubForm's constants as SubForm.DrawTrainingTrade.cs reads them (TRA_AT and TRA_AT2 are private there).</summary>
	public static class FormConst
	{
		public const int TYPE_SUPERVISOR_CHANGE = SubForm.TYPE_SUPERVISOR_CHANGE;
		public const int TYPE_SUPERVISOR_YEAREND = SubForm.TYPE_SUPERVISOR_YEAREND;
		public const int TYPE_TRADELIST = SubForm.TYPE_TRADELIST;
		public const int TYPE_FAN_TRAINING_TOP = SubForm.TYPE_FAN_TRAINING_TOP;
		public const int TYPE_FAN_TRAINING_T = SubForm.TYPE_FAN_TRAINING_T;
		public const int TYPE_FAN_TRAINING_EF2 = SubForm.TYPE_FAN_TRAINING_EF2;
		public const int TYPE_FAN_TRAINING_EF3 = SubForm.TYPE_FAN_TRAINING_EF3;
		public const int TYPE_FAN_SPONSOR_EF2 = SubForm.TYPE_FAN_SPONSOR_EF2;
		/// <summary>
		/// Read-only fields rather than const; they take SubForm's values when this class is first
		/// initialized.
		/// </summary>
		public static readonly int SC_WINDOW_BLACK = SubForm.SC_WINDOW_BLACK;
		public static readonly int SC_WINDOW_BLUE = SubForm.SC_WINDOW_BLUE;
		public static readonly int SC_WINDOW_SELECT = SubForm.SC_WINDOW_SELECT;
		public static readonly int SC_WINDOW_RED = SubForm.SC_WINDOW_RED;
		/// <summary>
		/// These fields hold the same array objects as SubForm's, so a change to an element shows
		/// through both.
		/// </summary>
		public static readonly int[] SP_ANIME_TIME = SubForm.SP_ANIME_TIME;
		public static readonly int[] TRA_ANIME_TIME2 = SubForm.TRA_ANIME_TIME2;
		/// <summary>
		/// Separate arrays: nothing links them to SubForm's private ones, so an edit there does not
		/// reach these.
		/// </summary>
		public static readonly int[] TRA_AT = { 7, 13, 25 };
		public static readonly int[] TRA_AT2 = { 5, 25 };
	}
}
