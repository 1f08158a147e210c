namespace data {
	using java.lang;
	using bririlin.unity.util;

	/// <summary>
	/// One chip of the club map: image and sprite indices in resMapChipMain_. Flag bit 2 marks the
	/// first of the four empty-lot chips (MapMain.mapchip_vacant).
	/// </summary>
	public class MapchipMain : BaseData {
		public int img_;
		public int seb_;

		public MapchipMain() {
		}

		public MapchipMain(string src) {
			this.Load(src);
		}

		/// <summary>id, name (a note only), image, sprite, flag.</summary>
		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			i++;
			this.img_ = JInteger.ParseInt(ary[i++]);
			this.seb_ = JInteger.ParseInt(ary[i++]);
			this.flag_ = JInteger.ParseInt(ary[i++]);
		}
	}
}
