namespace game
{
	/// <summary>
	/// A decoration on the match map: resMapObject_ image and screen position.
	/// </summary>
	public class MapObject
	{
		public int img_;
		public int[] spos_ = new int[2];
	}
}
