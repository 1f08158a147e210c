namespace data {
	using java.lang;
	using bririlin.unity.util;

	/// <summary>
	/// One event of events.txt: id, name (a note only), script. AppData.ExecEvent runs the script.
	/// </summary>
	public class EventData : BaseData {
		public int[][] execsScript_;

		/// <summary>
		/// The quoted texts of every script read so far; a script holds their indices (commands 2
		/// and 4 read them from their third element on).
		/// </summary>
		public static string[] stringTable_ = new string[0];

		public EventData() {
		}

		public EventData(string src) {
			this.Load(src);
		}

		public void Load(string src) {
			int i = 0;
			string[] ary = StringUtil.Split(src, "\t");

			this.id_ = JInteger.ParseInt(ary[i++]);
			i++;
			this.execsScript_ = ReadScript(ary[i++]);
		}

		/// <summary>
		/// A script cell: commands separated by ';', the numbers of a command by ','. "$n" stands
		/// for argi[n] (stored as int.MinValue + n), "text" in double quotes for its index in
		/// stringTable_. An empty cell or "-" is no script (null).
		/// </summary>
		public static int[][] ReadScript(string src) {
			if (src.Length == 0 || src == "-") {
				return null;
			}
			string[] cmds = StringUtil.Split(src, ";");
			int[][] script = new int[cmds.Length][];
			for (int i = 0; i < cmds.Length; i++) {
				string[] args = StringUtil.Split(cmds[i], ",");
				script[i] = new int[args.Length];
				for (int j = 0; j < args.Length; j++) {
					string a = args[j];
					if (a.StartsWith("\"")) {
						string[] table = new string[stringTable_.Length + 1];
						JSystem.Arraycopy(stringTable_, 0, table, 0, stringTable_.Length);
						table[stringTable_.Length] = a.Substring(1, a.Length - 2);
						stringTable_ = table;
						script[i][j] = stringTable_.Length - 1;
					} else if (a.StartsWith("$")) {
						script[i][j] = int.MinValue + JInteger.ParseInt(a.Substring(1));
					} else {
						script[i][j] = JInteger.ParseInt(a);
					}
				}
			}
			return script;
		}
	}
}
