// Stand-ins for the SDK calls: analytics (TalkingDataGA), the record-store hook (MonkeyForBanhao), the ban-word check (StreamingData).
using System;
using System.IO;

public static class TalkingDataGA {
	public static void DoCallAD(string s) { }
	public static void DoSDKCallQuit() { }
}

public static class MonkeyForBanhao {
	public static bool IsCreateRecordStoreOK;
}

public class StreamingData {
	static StreamingData instance_;
	readonly string[] words_;

	// banwords.txt beside the exe, one word a line; no file, no banned words.
	StreamingData() {
		string f = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "banwords.txt");
		words_ = File.Exists(f) ? File.ReadAllLines(f) : new string[0];
	}
	public static StreamingData GetInstance() { return instance_ ?? (instance_ = new StreamingData()); }

	// True when the text contains one of the words, in any letter case.
	public bool CheckIfHaveBanWord(string text) {
		foreach (string w in words_) {
			string t = w.Trim();
			if (t.Length > 0 && text.IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0) return true;
		}
		return false;
	}
}
