namespace data {
	using java.lang;
	using bririlin.unity.util;

	/// <summary>
	/// One stadium: its map (fileName_ + ".gmap" in record 2 of record store 1), the match chip
	/// drawn outside the map, and the rows the court is moved down in the map.
	/// </summary>
	public class StadiumData : BaseData {
		public string name_;
		public string fileName_;
		public int img_out_;
		public int mapchip_oy_;

		public StadiumData() {
		}

		public StadiumData(string src) {
			this.Load(src);
		}

		/// <summary>id, name, map file, outside chip, court offset, flag.</summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			this.name_ = ary[i++];
			this.fileName_ = ary[i++];
			this.img_out_ = JInteger.ParseInt(ary[i++]);
			this.mapchip_oy_ = JInteger.ParseInt(ary[i++]);
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}
	}
}
