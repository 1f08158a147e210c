using System;
using bririlin.unity.io;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using data;
using form;
using main;

namespace game
{
	/// <summary>
	/// The club map: a grid of MapchipMain chips in main-map addresses (Camera.ConvertGlobalToAddressMain:
	/// x = global x, y = global z, one chip per coat cell, counted from Camera.CAMERA_BASE_GPOS), the
	/// facilities' 2x2 lots and the training pitches drawn on it, and the points that the bus, the
	/// trainees and the coach walk between.
	/// </summary>
	public class MapMain
	{
		/// <summary>Global position of the main-map address (x, y).</summary>
		static Vector3D A(float x, float y)
		{
			return new Vector3D(Camera.MAP_GLOBAL_LEFT + x * Camera.MAP_GLOBAL_W / Map.MAPCHIP_COAT_WNUM, 0,
				Camera.MAP_GLOBAL_TOP + y * Camera.MAP_GLOBAL_H / Map.MAPCHIP_COAT_HNUM);
		}

		/// <summary>
		/// [0] bus start, [1] bus stop and entry A, [2] entry B, [3][4] first goals A/B, [5] outside
		/// the centre fence on root 0's side, [6] on root 1's side, [7] at its middle, [8]-[9] the
		/// coach's walk.
		/// </summary>
		public static readonly Vector3D[] MOVE_POINT = new Vector3D[]
		{
			A(30f, 4.5f), A(14f, 4.5f), A(13f, 4.5f), A(14f, 6f), A(13f, 6f),
			A(11.5f, 7f), A(15.5f, 7f), A(13.5f, 7.5f), A(12f, 5.5f), A(15f, 5.5f)
		};

		/// <summary>Corners of the training pitches: root r uses [2r] and [2r+1], which lie side by side in z.</summary>
		public static readonly Vector3D[][] TRAIN_COAT_BLOCK = new Vector3D[][]
		{
			new Vector3D[] { A(6f, 8f), A(11f, 12.5f) },
			new Vector3D[] { A(6f, 12.5f), A(11f, 17f) },
			new Vector3D[] { A(16f, 6f), A(21f, 10.5f) },
			new Vector3D[] { A(16f, 10.5f), A(21f, 15f) }
		};

		/// <summary>Camera position (screen) of a new game: MOVE_POINT[3].</summary>
		public static readonly int[] DEFAULT_INIT_CAMERA_POS = new int[] { 600, -120 };

		// Goal parts of the training pitches: copies of Map's (offsets, and {image, seb, depth, ...}),
		// which the debug screen tunes apart from the match pitch's.
		public static int[][] GOAL1_PARTS_POS = Copy(Map.GOAL1_PARTS_POS);
		public static int[][] GOAL2_PARTS_POS = Copy(Map.GOAL2_PARTS_POS);
		public static int[][] GOAL1_PARTS_GRA = Copy(Map.GOAL1_PARTS_GRA);
		public static int[][] GOAL2_PARTS_GRA = Copy(Map.GOAL2_PARTS_GRA);

		static int[][] Copy(int[][] t)
		{
			return Array.ConvertAll(t, r => (int[])r.Clone());
		}

		/// <summary>First of the four chips of an empty lot (top, left, right, bottom).</summary>
		public static MapchipMain mapchip_vacant;
		/// <summary>MapchipMain flag bit of the empty-lot chip.</summary>
		const int FLAG_VACANT = 2;

		/// <summary>Chip ids of the map as loaded, and as drawn now: [y][x], -1 = none.</summary>
		public int[][] mapchipBase_;
		public int[][] mapchip_;
		AppData apdat_;
		UserData udat_;
		int[] camera_pos = new int[2];
		int[] screen_pos = new int[2];

		public MapMain()
		{
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}

		/// <summary>Finds the empty-lot chip among the loaded chips.</summary>
		public static void Load2()
		{
			AppData data = AppData.GetInstance();
			for (int i = 0; i < data.mapchipMain_.Length; i++)
			{
				if (BitUtil.Check(data.mapchipMain_[i].flag_, FLAG_VACANT))
				{
					mapchip_vacant = data.mapchipMain_[i];
					break;
				}
			}
		}

		/// <summary>
		/// Builds the club map from "main.txt" of record 2 of record store 1: width and height, then
		/// one line per address y (from 0) of chip ids per address x, all separated by blanks.
		/// </summary>
		public static void CreateMap()
		{
			AppData data = AppData.GetInstance();
			RecordStore rs = null;
			JarInflater inflater = null;
			try
			{
				rs = RecordStore.OpenRecordStore(1);
				inflater = new JarInflater(rs.ReadRecord(2));
				string[] v = JString.New(inflater.GetData("main.txt")).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				int w = JInteger.ParseInt(v[0]);
				int h = JInteger.ParseInt(v[1]);
				MapMain m = new MapMain();
				m.mapchipBase_ = new int[h][];
				m.mapchip_ = new int[h][];
				for (int y = 0; y < h; y++)
				{
					m.mapchipBase_[y] = new int[w];
					for (int x = 0; x < w; x++)
					{
						m.mapchipBase_[y][x] = JInteger.ParseInt(v[2 + y * w + x]);
					}
					m.mapchip_[y] = (int[])m.mapchipBase_[y].Clone();
				}
				data.mapMain_ = m;
			}
			finally
			{
				if (inflater != null)
				{
					inflater.Close();
				}
				if (rs != null)
				{
					rs.CloseRecordStore();
				}
			}
		}

		void SetChip(int x, int y, int id)
		{
			if (y >= 0 && y < mapchip_.Length && x >= 0 && x < mapchip_[y].Length)
			{
				mapchip_[y][x] = id;
			}
		}

		/// <summary>Writes every facility lot: its facility's chips when built, the empty-lot chips otherwise.</summary>
		public void UpdateTenantMapcip()
		{
			for (int i = 0; i < udat_.tenants_.Length; i++)
			{
				Tenant t = udat_.tenants_[i];
				for (int k = 0; k < 4; k++)
				{
					int id = t.tenantDataId_ == -1 ? mapchip_vacant.id_ + k : apdat_.tenantData_[t.tenantDataId_].img_[k];
					// Chip k of a lot: 0 top, 1 left, 2 right, 3 bottom (as SubForm draws a lot).
					SetChip(t.address_[0] + k / 2, t.address_[1] - k % 2, id);
				}
			}
		}

		/// <summary>
		/// Shows the second pair of training pitches (root 1) only while udat_.tAreaRootNum_ is 2;
		/// before that their ground is empty lots.
		/// </summary>
		public void UpdateTrainingCoatNum()
		{
			for (int b = 2; b < TRAIN_COAT_BLOCK.Length; b++)
			{
				int x0 = GetAddressX(TRAIN_COAT_BLOCK[b][0]);
				int y0 = GetAddressY(TRAIN_COAT_BLOCK[b][0]);
				for (int y = y0; y < GetAddressY(TRAIN_COAT_BLOCK[b][1]); y++)
				{
					for (int x = x0; x < GetAddressX(TRAIN_COAT_BLOCK[b][1]); x++)
					{
						int id = udat_.tAreaRootNum_ >= 2 ? mapchipBase_[y][x] : mapchip_vacant.id_ + (x % 2) * 2 + 1 - y % 2;
						SetChip(x, y, id);
					}
				}
			}
		}

		/// <summary>The main-map address corner nearest to a global position (the inverse of A).</summary>
		static int GetAddressX(Vector3D gpos)
		{
			return (int)((gpos.x_ - Camera.MAP_GLOBAL_LEFT) * Map.MAPCHIP_COAT_WNUM / Camera.MAP_GLOBAL_W + 0.5f);
		}

		static int GetAddressY(Vector3D gpos)
		{
			return (int)((gpos.z_ - Camera.MAP_GLOBAL_TOP) * Map.MAPCHIP_COAT_HNUM / Camera.MAP_GLOBAL_H + 0.5f);
		}

		/// <summary>
		/// Queues the chips around the camera for the z-sort: offscreen the flat ground (type 5),
		/// on screen the chips that stand up, sorted with the people (type 5 by the chip's front).
		/// </summary>
		public void Draw(Graphics g, bool offscreen)
		{
			int cx = (int)Camera.pos.x_;
			int cy = (int)Camera.pos.y_;
			// Screen (sx, sy) is address x = sx/60 - sy/30, y = sx/60 + sy/30; the view reaches 200 px around the camera.
			int x0 = (cx - 200) / 60 - (cy + 200) / 30 - 1;
			int x1 = (cx + 200) / 60 - (cy - 200) / 30 + 1;
			int y0 = (cx - 200) / 60 + (cy - 200) / 30 - 1;
			int y1 = (cx + 200) / 60 + (cy + 200) / 30 + 1;
			for (int y = AppData.ClampMin(y0, 0); y <= y1 && y < mapchip_.Length; y++)
			{
				for (int x = AppData.ClampMin(x0, 0); x <= x1 && x < mapchip_[y].Length; x++)
				{
					int id = mapchip_[y][x];
					if (id < 0)
					{
						continue;
					}
					MapchipMain mc = apdat_.mapchipMain_[id];
					Image img = apdat_.resMapChipMain_.img[mc.img_];
					bool flat = img.GetHeight() <= Map.STEP_H;
					if (flat != offscreen)
					{
						continue;
					}
					// The chip's image stands on its diamond: the diamond's top-left is at screen
					// (30(x+y), 15(y-x)+15), and a taller chip reaches further up.
					screen_pos[0] = (x + y) * Map.STEP_W / 2;
					screen_pos[1] = (y - x) * Map.STEP_H / 2 + Map.STEP_H / 2;
					Camera.ConvertScreenToCamera(screen_pos, camera_pos);
					int top = camera_pos[1] + Map.STEP_H - img.GetHeight();
					if (!GameUtil.ChRectHitRect(camera_pos[0], top, Map.STEP_W, img.GetHeight(), GameForm.VIEW_X, GameForm.VIEW_Y, GameForm.VIEW_W, GameForm.VIEW_H, false))
					{
						continue;
					}
					apdat_.InsertGameObject(5, 0, camera_pos[1] + Map.STEP_H / 2, mc.img_, mc.seb_, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			}
		}

		/// <summary>Screen position (Camera.ConvertGlobalToScreen) of the middle of a facility lot.</summary>
		public static void GetTenantScreenPos(Tenant t, int[] spos)
		{
			spos[0] = (t.address_[0] + 1 + t.address_[1]) * Map.STEP_W / 2;
			spos[1] = (t.address_[1] - t.address_[0] - 1) * Map.STEP_H / 2;
		}
	}
}
