namespace data {
	/// <summary>
	/// Common part of every table row: the id from the first column and the flag bits from the
	/// last one.
	/// </summary>
	public class BaseData {
		public int id_;
		public int flag_;

		public BaseData() {
		}
	}
}
