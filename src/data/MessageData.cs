namespace data {
	/// <summary>Event ids that the tables run by name.</summary>
	public class MessageData {
		public const int EVENT_AURAMAX = 171;
	}
}
