namespace data {
	using java.lang;
	using bririlin.unity.util;

	/// <summary>
	/// One chip of the match map: image and sprite indices in resMapChip_. Flag bits 2, 4, 8, 16 mark
	/// the ground chips (Map.Load2), bit 1 a chip drawn as court lines only.
	/// </summary>
	public class MapchipMatch : BaseData {
		public int img_;
		public int seb_;

		public MapchipMatch() {
		}

		public MapchipMatch(string src) {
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
