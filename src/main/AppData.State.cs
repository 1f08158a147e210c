using System;
using System.Net;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using form;
using game;
using java.io;
using java.lang;
using java.util;

namespace main
{
	/// <summary>A save: ints, longs and strings by index (system save and game save alike).</summary>
	public class SaveData
	{
		public int[] ints = new int[16];
		public long[] lngs = new long[4];
		public string[] strs = { "", "", "", "", "", "", "", "", "", "", "", "" };

		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteInt(os, ints.Length);
			foreach (int v in ints) StreamUtil.WriteInt(os, v);
			StreamUtil.WriteInt(os, lngs.Length);
			foreach (long v in lngs) StreamUtil.WriteLong(os, v);
			StreamUtil.WriteInt(os, strs.Length);
			foreach (string v in strs) StreamUtil.WriteString(os, v);
		}

		public void Deserialize(InputStream s)
		{
			ints = new int[StreamUtil.ReadInt(s)];
			for (int i = 0; i < ints.Length; i++) ints[i] = StreamUtil.ReadInt(s);
			lngs = new long[StreamUtil.ReadInt(s)];
			for (int i = 0; i < lngs.Length; i++) lngs[i] = StreamUtil.ReadLong(s);
			strs = new string[StreamUtil.ReadInt(s)];
			for (int i = 0; i < strs.Length; i++) strs[i] = StreamUtil.ReadString(s);
		}
	}

	/// <summary>
	/// The application's data: the persistent forms, the saves (record store 0: record 1 the
	/// system save, records 2..5 the game slots 0..3), the data tables, resources, sound, money,
	/// effects and the calls to the game's server.
	/// </summary>
	public partial class AppData
	{
		public const int APPLI_VERSION = 100;
		public static readonly string SITE_URL = GameDefines.URL_SITE;
		// The data in record store 1 as the download would fetch it; dateFileHead_[i] is the
		// number of records before file i.
		public static readonly string[] strDatFileName_ = { "data.dat" };
		public static readonly int[] dateFileHead_ = { 0, 10 };
		// Resource names by store and record; [1][11] is the sound pack, loaded by name.
		public static readonly string[][] RSFILENAMESS = {
			new string[] { null, "system", "save0", "save1", "save2", "save3" },
			new string[] { null, "com2.dat", "map.dat", "event.dat", "mapchip.dat", "mapobject.dat", "data.dat", null, null, "human2.dat", "humanhead.dat", "sound.dat" }
		};
		// Sound numbers: the BGM first, then the SE (jingles are SE numbers, GameDefines.JI_*).
		public static readonly string[][] SOUND_FILENAME = {
			new string[] { "bgm0", "bgm1", "bgm2", "bgm3", "bgm4" },
			new string[] { "se0", "se1", "se2", "se3", "se4", "se5", "se6", "se7", "se8", "se9", "se10", "se11",
				"se12", "se13", "se14", "se15", "se16", "se17", "se18", "se19", "se20", "se21" }
		};
		public static readonly int[] BGM = { 0, 1, 2, 3, 4 };
		public static readonly int[] SE = { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26 };

		public static string[] softLabels_ = {
			"", "", "戻る", "進む", "メニュー", "すすむ", "切替", "外す", "図鑑", "", "撤去", "ベンチ", "編集", "決定"
		};
		// Texts of the other languages where the code has no Japanese literal.
		public static string[] resourceString = { "", "", "", "", "", "", "Authenticating", "Error" };
		public static string[] talks_;
		public string[] manualTexts_;
		public int[] newsTypes_;
		public string[] newsTitles_;
		public string[] newsTexts_;
		public string[] eventMsgs_;

		public const int EVA_MAX = 1000;
		public const int ZSORT_PADDING = 300;
		public const int GOBJTYPEBITS_ALL = -1;
		public const int RESCOM2_IMG_SAVELOAD = 190;
		// {start dy, end dy} in pixels and {rise time, life time} in frames of the effects.
		public static readonly int[] EFF_TUP_DY = { 0, -20 };
		public static readonly int[] EFF_TUP_TIME = { 10, 30 };
		public static readonly int[] EFF_EXPUP_DY = { 0, -20 };
		public static readonly int[] EFF_EXPUP_TIME = { 10, 30 };
		public static readonly int[] EFF_RPUP_DY = { 0, -20 };
		public static readonly int[] EFF_RPUP_TIME = { 10, 30 };
		public static readonly int[] EFF_MONEYUP_DY = { 0, -20 };
		public static readonly int[] EFF_MONEYUP_TIME = { 10, 30 };

		static AppData instance_;
		public UserData udat_;
		public Camera camera;
		public TitleForm frmTitle_;
		public GameForm frmGame_;
		public SoccerForm frmSoccer_;
		public SaveData sysSave_;
		public SaveData save_;
		public int saveLine_;
		int nowStoreIndex_;
		string httpError_;

		public ResourceManager resCom2_, resHuman2_, resHumanHead_, resEvent_, resSound_, resMapChip_, resMapObject_, resMapChipMain_;
		public PlayerData[] pData_;
		public TeamData[] tData_;
		public SupervisorData[] svisorData_;
		public FormationData[] formationData_;
		public MapchipMatch[] mapchipMatch_;
		public MapchipMain[] mapchipMain_;
		public StadiumData[] stadiumData_;
		public FanActData[] fanActData_;
		public SponsorData[] sponsorData_;
		public FanBonusData[] fanBonus_;
		public QuestMatchData[] qmData_;
		public TenantData[] tenantData_;
		public TradeData[] tradeData_;
		public TrainingData[] trainingData_;
		public LeagueData[] leagueData_;
		public EventData[] eventData_;
		public int[] eventNum_;
		public Map map_;
		public MapMain mapMain_;
		// Values last drawn into the top bar (-1: draw again).
		public int offSeason_, offYear_, offMonth_, offWeek_, offHour_, offSec_, offScore1_, offScore2_, offWeatherAlpha_;
		public long offMoney_;

		public Vector effect_ = new Vector();
		public Vector popupMessages_ = new Vector();
		public Vector popupScriptBuffer_ = new Vector();
		public Vector delayEvents_ = new Vector();
		int[][] gameObjectPool_ = JTool.MakeArray<int[][]>(2000, 10);
		int gameObjectPoolIndex_;
		int[][] zsortObjects_ = JTool.MakeArray<int[][]>(1200, 30);
		int[] zsortObjectCount_ = new int[1200];
		int zsortObjectStart_;
		int zsortObjectLast_;
		int[] tmpInt4_ = new int[4];
		int[] getEvenlyDivisionArea_tmp_ = new int[2];

		/// <summary>The instance is set before the forms are made, which reach it again.</summary>
		public static AppData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new AppData();
				instance_.frmTitle_ = new TitleForm();
				instance_.frmGame_ = new GameForm();
				instance_.frmSoccer_ = new SoccerForm();
				instance_.udat_ = UserData.GetInstance();
				instance_.camera = Camera.GetInstance();
				instance_.sysSave_ = new SaveData();
			}
			return instance_;
		}

		//--- saves

		public bool LoadSystem()
		{
			try
			{
				InputStream s = RecordStore.Exists(0) ? OpenRecord(1) : null;
				if (s == null)
				{
					return false;
				}
				sysSave_ = new SaveData();
				sysSave_.Deserialize(s);
			}
			catch (System.Exception e)
			{
				Log.Info(e);
				return false;
			}
			SoundPlayer player = SoundPlayer.GetInstance();
			for (int ch = 0; ch < 2; ch++)
			{
				player.SetVolume(ch, sysSave_.ints[3 + ch] * 51);
				player.SetMute(ch, sysSave_.ints[3 + ch] == 0);
			}
			return true;
		}

		/// <summary>
		/// A new system save: the data in store 1 counts as downloaded, the registration countdown
		/// starts at 30 boots (the interval the registration step sets), volumes at 3 of 5, the
		/// screen rotation automatic.
		/// </summary>
		public void InitSystemSaveData()
		{
			sysSave_ = new SaveData();
			sysSave_.ints[1] = BitUtil.On(0, 1);
			sysSave_.ints[2] = strDatFileName_.Length;
			sysSave_.ints[3] = 3;
			sysSave_.ints[4] = 3;
			sysSave_.ints[5] = 30;
			sysSave_.ints[6] = -1;
		}

		public void SaveSystem()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, 1);
			sysSave_.Serialize(os);
			WriteRecord(1, os.ToByteArray());
		}

		static void WriteRecord(int id, byte[] data)
		{
			RecordStore rs = RecordStore.OpenRecordStore(0);
			try
			{
				rs.SetRecord(id, data);
			}
			finally
			{
				rs.CloseRecordStore();
			}
		}

		public void SetNowStoreIndex(int index)
		{
			nowStoreIndex_ = index;
		}

		/// <summary>Starts a game in a slot: fresh user data, a new game save, event counts, player and team states.</summary>
		public void NewGame(int slot, string teamName)
		{
			udat_.Init();
			SetNowStoreIndex(slot);
			save_ = new SaveData();
			save_.strs[0] = teamName;
			// Starting funds in 万円; quality: drawing first.
			save_.lngs[0] = 1000;
			save_.ints[12] = 1;
			eventNum_ = new int[eventData_.Length];
			delayEvents_.RemoveAllElements();
			popupMessages_.RemoveAllElements();
			popupScriptBuffer_.RemoveAllElements();
			effect_.RemoveAllElements();
			for (int i = 0; i < pData_.Length; i++)
			{
				pData_[i].NewGame();
			}
			foreach (TeamData d in tData_) d.NewGame();
			TrainingData.Load2();
		}

		/// <summary>Writes the game to the current slot; saveLine_ tells how far it got.</summary>
		public void SaveGame()
		{
			saveLine_ = 0;
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, 1);
			save_.Serialize(os);
			saveLine_ = 1;
			StreamUtil.WriteInt(os, eventNum_.Length);
			foreach (int n in eventNum_) StreamUtil.WriteInt(os, n);
			saveLine_ = 2;
			foreach (PlayerData d in pData_) d.Serialize(os);
			foreach (TeamData d in tData_) d.Serialize(os);
			foreach (SupervisorData d in svisorData_) d.Serialize(os);
			foreach (FormationData d in formationData_) d.Serialize(os);
			foreach (FanActData d in fanActData_) d.Serialize(os);
			foreach (SponsorData d in sponsorData_) d.Serialize(os);
			foreach (FanBonusData d in fanBonus_) d.Serialize(os);
			foreach (QuestMatchData d in qmData_) d.Serialize(os);
			foreach (TenantData d in tenantData_) d.Serialize(os);
			foreach (TradeData d in tradeData_) d.Serialize(os);
			foreach (TrainingData d in trainingData_) d.Serialize(os);
			foreach (LeagueData d in leagueData_) d.Serialize(os);
			saveLine_ = 3;
			foreach (Tenant t in udat_.tenants_) t.Serialize(os);
			udat_.Serialize(os);
			saveLine_ = 4;
			camera.Serialize(os);
			SerializeScripts(os, popupScriptBuffer_);
			saveLine_ = 5;
			WriteRecord(2 + nowStoreIndex_, os.ToByteArray());
			saveLine_ = 6;
		}

		/// <summary>A save record of store 0 after its version, or null when it holds no save.</summary>
		static InputStream OpenRecord(int id)
		{
			byte[] d = RecordStore.ReadRecord(0, id);
			if (d == null || d.Length < 4 || d[3] != 1)
			{
				return null;
			}
			InputStream s = new ByteArrayInputStream(d);
			StreamUtil.ReadInt(s);
			return s;
		}

		/// <summary>The game save of a slot, or null when the slot is empty.</summary>
		public SaveData PeekGame(int slot)
		{
			InputStream s = OpenRecord(2 + slot);
			if (s == null)
			{
				return null;
			}
			SaveData sd = new SaveData();
			sd.Deserialize(s);
			return sd;
		}

		/// <summary>Reads a slot into the game state; false when the slot is empty.</summary>
		public bool LoadGame(int slot)
		{
			InputStream s = OpenRecord(2 + slot);
			if (s == null)
			{
				return false;
			}
			// What the save does not hold starts as in a new session.
			udat_.Init();
			SetNowStoreIndex(slot);
			save_ = new SaveData();
			save_.Deserialize(s);
			int n = StreamUtil.ReadInt(s);
			eventNum_ = new int[Math.Max(n, eventData_.Length)];
			for (int i = 0; i < n; i++) eventNum_[i] = StreamUtil.ReadInt(s);
			foreach (PlayerData d in pData_) d.Deserialize(s);
			foreach (TeamData d in tData_) d.Deserialize(s);
			foreach (SupervisorData d in svisorData_) d.Deserialize(s);
			foreach (FormationData d in formationData_) d.Deserialize(s);
			foreach (FanActData d in fanActData_) d.Deserialize(s);
			foreach (SponsorData d in sponsorData_) d.Deserialize(s);
			foreach (FanBonusData d in fanBonus_) d.Deserialize(s);
			foreach (QuestMatchData d in qmData_) d.Deserialize(s);
			foreach (TenantData d in tenantData_) d.Deserialize(s);
			foreach (TradeData d in tradeData_) d.Deserialize(s);
			foreach (TrainingData d in trainingData_) d.Deserialize(s);
			foreach (LeagueData d in leagueData_) d.Deserialize(s);
			foreach (Tenant t in udat_.tenants_) t.Deserialize(s);
			udat_.Deserialize(s);
			udat_.Deserialize2();
			foreach (Tenant t in udat_.tenants_) t.Deserialize2();
			camera.Deserialize(s);
			popupScriptBuffer_ = DeserializeScripts(s);
			delayEvents_.RemoveAllElements();
			popupMessages_.RemoveAllElements();
			effect_.RemoveAllElements();
			return true;
		}

		public void DeleteGame(int slot)
		{
			WriteRecord(2 + slot, new byte[4]);
		}

		public long GetHighScore()
		{
			return sysSave_.lngs[0];
		}

		//--- the game's server

		byte[] Http(string path)
		{
			try
			{
				using (WebClient wc = new WebClient())
				{
					return wc.DownloadData(Config.SERVER_URL + path);
				}
			}
			catch (WebException e)
			{
				HttpWebResponse r = e.Response as HttpWebResponse;
				httpError_ = r == null ? e.Status.ToString() : ((int)r.StatusCode).ToString();
				throw;
			}
		}

		/// <summary>Registration; the reply's second line is the server's app version.</summary>
		public byte[] CgiRegist(string uid, string arg)
		{
			return Http("regist?uid=" + uid + "&arg=" + arg + "&ver=" + APPLI_VERSION);
		}

		public byte[] CgiGetScore(string ids)
		{
			return Http("score?ids=" + ids);
		}

		/// <summary>One data file as records, each led by its 4-byte big-endian length.</summary>
		public byte[][] PhpDlFile(string uid, string fileName)
		{
			InputStream s = new ByteArrayInputStream(Http("dl?file=" + fileName));
			Vector v = new Vector();
			int n;
			while ((n = s.Read()) >= 0)
			{
				byte[] rec = new byte[(n << 24) | (s.Read() << 16) | (s.Read() << 8) | s.Read()];
				s.Read(rec);
				v.AddElement(rec);
			}
			byte[][] r = new byte[v.Size()][];
			for (int i = 0; i < r.Length; i++) r[i] = (byte[])v.ElementAt(i);
			return r;
		}

		public string GetHttpErrorText()
		{
			return "通信に失敗しました。(" + httpError_ + ")";
		}

		//--- sound

		public void PlayBgm(int bgm)
		{
			SoundPlayer.GetInstance().Play(resSound_.sound[BGM[bgm]]);
		}

		public void PlaySe(int se)
		{
			SoundPlayer.GetInstance().Play(resSound_.sound[se]);
		}

		public void PlayJingle(int jingle)
		{
			SoundPlayer.GetInstance().Play(resSound_.sound[jingle]);
		}

		//--- soft keys and menus

		/// <summary>True when the top form shows softLabels_[index] on a soft key pressed now.</summary>
		public bool IsPushSoftLabel(int index)
		{
			FormBase f = FormManager.GetInstance().GetTopForm();
			Canvas c = Canvas.GetInstance();
			string s = softLabels_[index];
			return f != null && ((s == f.GetLeftSoftLabel() && c.CheckKeyPulse(1 << 21)) || (s == f.GetRightSoftLabel() && c.CheckKeyPulse(1 << 22)));
		}

		public bool IsPushSoftLabel(int index, int key)
		{
			return IsPushSoftLabel(index) || Canvas.GetInstance().CheckKeyPulse(key);
		}

		/// <summary>Closes every menu form; a screen just opened from a menu stays.</summary>
		public bool RemoveAllMenuForms()
		{
			FormManager fm = FormManager.GetInstance();
			for (int i = 0; fm.GetForm(i) != null; )
			{
				SubForm f = fm.GetForm(i) as SubForm;
				if (f != null && f.IsMenu())
				{
					fm.Remove(f);
				}
				else
				{
					i++;
				}
			}
			return true;
		}

		//--- money (万円); kind is the row of the income records

		public void AddMoney(long value, int kind)
		{
			save_.lngs[0] += value;
			udat_.records_[save_.ints[2]][kind][0] += (int)value;
		}

		public void SubMoney(long value, int kind)
		{
			save_.lngs[0] -= value;
			udat_.records_[save_.ints[2]][kind][1] += (int)value;
		}

		public bool ChPayMoney(long value)
		{
			return save_.lngs[0] >= value;
		}

		//--- events, scripts and popups

		public SubForm ExecEvent(int id)
		{
			return ExecEvent(id, null, null);
		}

		public SubForm ExecEvent(int id, string args)
		{
			return ExecEvent(id, args, null);
		}

		public SubForm ExecuteScript(int[][] script)
		{
			return ExecuteScript(script, true, null, null, 0);
		}

		public int GetExistPopupNum(int id)
		{
			int n = 0;
			for (int i = 0; i < popupMessages_.Size(); i++)
			{
				if (((int[])((object[])popupMessages_.ElementAt(i))[1])[0] == id)
				{
					n++;
				}
			}
			return n;
		}

		public bool ChExistPopup(int id)
		{
			return GetExistPopupNum(id) > 0;
		}

		//--- effects: {type, frame, ...} as the AddEffect* methods make them

		static readonly int[][] EFF_TIME = { new int[] { 5, 10 }, new int[] { 5, 10 }, EFF_TUP_TIME, new int[] { 0, 30 }, EFF_EXPUP_TIME, EFF_RPUP_TIME, EFF_MONEYUP_TIME };
		static readonly int[][] EFF_DY = { null, null, EFF_TUP_DY, EFF_EXPUP_DY, EFF_EXPUP_DY, EFF_RPUP_DY, EFF_MONEYUP_DY };

		public void UpdateEffect()
		{
			for (int i = effect_.Size() - 1; i >= 0; i--)
			{
				int[] e = (int[])effect_.ElementAt(i);
				if (++e[1] >= EFF_TIME[e[0]][1])
				{
					effect_.RemoveElementAt(i);
				}
			}
		}

		/// <summary>Shoot and charge as a widening ring, the others as text rising from the spot.</summary>
		public void DrawEffect(Graphics g)
		{
			for (int i = 0; i < effect_.Size(); i++)
			{
				int[] e = (int[])effect_.ElementAt(i);
				int t = e[1];
				if (t < 0)
				{
					continue;
				}
				// Effects keep screen positions; they are drawn at the camera's view of them.
				int[] pos = new int[2];
				int[] spos = e[0] <= 1 || e[0] == 5 || e[0] == 6 ? new int[] { e[2], e[3] } : udat_.GetTPlayer(e[2]).screen_pos_;
				Camera.ConvertScreenToCamera(spos, pos);
				if (e[0] <= 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawArc(pos[0] - t * 2, pos[1] - t * 2, t * 4, t * 4, 0, 360);
					continue;
				}
				int[] dy = EFF_DY[e[0]];
				int rt = Math.Min(t, EFF_TIME[e[0]][0]);
				int y = e[0] == 3 ? dy[1] : dy[0] + (e[e.Length - 2] * rt + e[e.Length - 1] * rt * (rt + 1) / 2) / EVA_MAX;
				string s = e[0] == 2 ? "UP" : e[0] == 3 ? "LvUP" : e[0] == 6 ? MyFormBase.YEN("万", e[4]) : "+" + e[e[0] == 4 ? 3 : 5];
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 84));
				g.DrawString(s, pos[0], pos[1] - 20 + y, 2);
			}
		}

		//--- helpers

		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : v > max ? max : v;
		}

		public static int ClampMax(int v, int max)
		{
			return v > max ? max : v;
		}

		public static long ClampMax(long v, long max)
		{
			return v > max ? max : v;
		}

		public static int ClampMin(int v, int min)
		{
			return v < min ? min : v;
		}

		public static long ClampMin(long v, long min)
		{
			return v < min ? min : v;
		}

		/// <summary>Number of digits: 0 to 9 give 1, 1234 gives 4.</summary>
		public static int GetFig(long v)
		{
			return JString.ValueOf(Math.Abs(v)).Length;
		}

		/// <summary>Japanese, or with other also any language that uses the Japanese layout.</summary>
		public static bool IsLanguageJpBase(bool other = false)
		{
			return Language.Japanese() || (other && IsLanguageOther());
		}

		public static bool IsLanguageOther()
		{
			return !Language.Japanese() && !Language.English();
		}

		//--- drawing

		public void DrawWindow(Graphics g, int w, int h, int oy, string title)
		{
			DrawWindow(g, w, h, oy, title, 0);
		}

		/// <summary>A w x h window centred in the 240 x 240 layout, with its title bar.</summary>
		public void DrawWindow(Graphics g, int w, int h, int oy, string title, int oy2)
		{
			int x = (240 - w) / 2;
			int y = (240 - h) / 2 + SoccerForm.VIEW_Y / 2 + oy + oy2;
			DrawFillArcRect(g, x, y, w, h, 4, 247, 253, 247, 172, 202, 179);
			g.SetColor(SubForm.SC_WINDOW_TITLE2);
			FillArcRect(g, x + 2, y + 2, w - 4, 17, 3);
			g.SetColor(SubForm.SC_WINDOW_TITLE);
			g.DrawString(title, 120, y + 4, 2);
		}

		public void DrawLv(Graphics g, string label, int x, int y)
		{
			g.SetColor(SubForm.SC_WINDOW_BLACK);
			g.DrawString(label, x, y);
		}

		public void DrawExp(Graphics g, int x, int y)
		{
			DrawLv(g, "EXP", x, y);
		}

		/// <summary>Position name and its rank band (0..6; 9 = cannot keep goal).</summary>
		public void DrawPositionStatus(Graphics g, int pos, int rank, int x, int y)
		{
			g.DrawString(PlayerData.POSITION_NAME[pos] + (rank < 0 ? "" : rank > 6 ? "-" : "GFEDCBA".Substring(rank, 1)), x, y);
		}

		/// <summary>A feeling balloon with its value in the number sprites seb.</summary>
		public void DrawFukidashiKimochi(Graphics g, int x, int y, int value, int seb)
		{
			g.DrawImage(resCom2_.img[130], x - 36, y - 9, 0, 0, 72, 18);
			g.DrawImage(resCom2_.img[130], x - 1, y + 7, 72, 0, 5, 5);
			DrawNumImage(g, seb, value, x, y - 4, 0, 2);
		}

		public void DrawFukidashiBalloon(Graphics g, string str, int x, int y, int color)
		{
			DrawFukidashiOLD(g, str, x, y, g.GetFont(null).StringWidth(str), color);
		}

		/// <summary>A menu command: highlighted when active, with the blinking cursor.</summary>
		public void DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int loop)
		{
			int w = g.GetFont(null).StringWidth(str);
			int left = anchor == 2 ? x - w / 2 : anchor == 4 ? x - w : x;
			if (active)
			{
				g.SetColor(SubForm.SC_WINDOW_SELECT);
				g.FillRect(left - 4 - margin, y - margin, w + 8 + margin * 2, 14 + margin * 2);
			}
			g.SetColor(SubForm.SC_WINDOW_BLACK);
			g.DrawString(str, x, y + 1, anchor);
			if (cursor && loop % 16 < 8)
			{
				resCom2_.seb[60].Draw(g, left - 8 - margin, y + 7, resCom2_.img, -1);
			}
		}
	}
}
