// Stand-in for the porting framework's RecordStore (bririlin.unity.io): numbered stores of 1-based records, one file per record.
using System;
using System.IO;

namespace bririlin.unity.io {
	public class RecordStore {
		// Store 0 (saves): <GAME_SAVE_DIR or save/ beside the exe>/0/<id>. Store 1 (game data, read only): store1/<id> beside the exe.
		static string Dir(int store) {
			string b = AppDomain.CurrentDomain.BaseDirectory;
			if (store == 1) return Path.Combine(b, "store1");
			return Path.Combine(Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(b, "save"), store.ToString());
		}

		readonly int store_;
		RecordStore(int store) { store_ = store; }

		public static RecordStore OpenRecordStore(int store) { return new RecordStore(store); }
		public static void CreateRecordStore() {
			string d = Dir(0);
			if (Directory.Exists(d)) Directory.Delete(d, true);
			Directory.CreateDirectory(d);
		}
		public static bool Exists(int store) { return Directory.Exists(Dir(store)); }
		// An absent record reads as null.
		public static byte[] ReadRecord(int store, int id) {
			string f = Path.Combine(Dir(store), id.ToString());
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}

		public byte[] ReadRecord(int id) { return ReadRecord(store_, id); }
		// The highest record id present.
		public int GetNumRecords() {
			int n = 0;
			if (Directory.Exists(Dir(store_))) {
				foreach (string f in Directory.GetFiles(Dir(store_))) {
					int i;
					if (int.TryParse(Path.GetFileName(f), out i) && i > n) n = i;
				}
			}
			return n;
		}
		public void SetRecord(int id, byte[] data) { File.WriteAllBytes(Writable(id), data); }
		public int AddRecord(int size) { return AddRecord(new byte[size]); }
		public int AddRecord(byte[] data) {
			int id = GetNumRecords() + 1;
			SetRecord(id, data);
			return id;
		}
		public void RemoveLastRecord() { File.Delete(Writable(GetNumRecords())); }
		public void CloseRecordStore() { }

		string Writable(int id) {
			if (store_ == 1) throw new IOException("record store 1 is read only");
			Directory.CreateDirectory(Dir(store_));
			return Path.Combine(Dir(store_), id.ToString());
		}
	}
}
