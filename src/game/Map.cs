/*
 * Builds and draws an isometric soccer pitch from a packed map file. CreateMap reads the tile
 * grid, the coat base point and the decorative objects, then works out screen and tile-address
 * positions for the pitch corners, centre, penalty areas and goals. It also builds a per-tile
 * positional weight table stored on Team. Most geometry is held in static fields, so one loaded
 * map is shared by all code, and CreateMap must finish before any Draw method runs. Each frame,
 * the draw methods cull tiles, pitch lines, goal parts and map objects against the view and queue
 * them through AppData.InsertGameObject with a depth key rather than painting them directly.
 */
using System;
using bririlin.unity.io;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using form;
using main;
using surface;

namespace game
{
	/// <summary>
	/// Instances hold per-map state: the stadium id, the map objects and scratch position buffers.
	/// The tile grid and pitch geometry are static. Init, LoadMap, SetCoatLine and
	/// SetDefaultCoatEva must run in that order, because each step reads what the earlier ones fill
	/// in.
	/// </summary>
	public class Map
	{
        /// <summary>
        /// Scratch screen position for tiles that lie outside the loaded grid in Draw_coat; it is
        /// reused on every call.
        /// </summary>
        private int[] screen_pos = new int[2];
        /// <summary>
        /// Shared camera-space scratch point. Every Camera.ConvertScreenToCamera call overwrites
        /// it, and Draw_coatLine reads it as the position of the tile being lined, so callers must
        /// set it right before that call.
        /// </summary>
        private int[] camera_pos = new int[2];
        /** ステップ幅 */
        public const int STEP_W = 60;
        /** ステップ高さ */
        public const int STEP_H = 30;

        /// <summary>
        /// Indices into mapchipGrounds, selected through MAP_GROUND. Load2 fills slot i from the
        /// tile entry that matches mask 2 &lt;&lt; i, so 0 pairs with mask 2 and 3 pairs with mask
        /// 16.
        /// </summary>
        public const int MAP_GROUND_GROUND = 0;
        public const int MAP_GROUND_SNOW = 1;
        public const int MAP_GROUND_DESERT = 2;
        public const int MAP_GROUND_GRAVEL = 3;
        /** ゴールのバー（横棒）の高さ */
        public const int BAR_H = 21;

        static public readonly string[] MAP_GROUND_NAME = new string[0];

        /// <summary>
        /// Flag mask tested on a tile's flag_ in Draw_coat. On the visible pass, a tile carrying it
        /// is drawn only as its coat line.
        /// </summary>
        private const int LDEPTH = 1;
        private const int CCIRCLE_DEPTH = 0;
        /** マップチップフィールド横数 */
        public static int MAPCHIP_FIELD_WNUM;
        /** マップチップフィールド縦数 */
        public static int MAPCHIP_FIELD_HNUM;
        /** マップチップコート横数 */
        public static int MAPCHIP_COAT_WNUM = 11;
        /** マップチップコート縦数 */
        public static int MAPCHIP_COAT_HNUM = 16;
        /** マップチップのスクリーン座標 */
        public static int[][][] MAPCHIP_SPOS;
        /** マップチップの画像 */
        public static int[][] MAPCHIP_IMG;
        /** コートの中心コートアドレス */
        public static int[] COAT_BASEPOINT;
        /** コートの各頂点座標 */
        public static int[][] COAT_CONNER;
        /** コートの中心座標 */
        public static int[][] COAT_CENTER;
        /** ゴール1側のペナルティエリア */
        public static int[][] COAT_GOAL1;
        /** ゴール2側のペナルティエリア */
        public static int[][] COAT_GOAL2;
        /** ゴール1側の小エリア */
        public static int[][] COAT_GOAL1_IN;
        /** ゴール2側の小エリア */
        public static int[][] COAT_GOAL2_IN;
        /** ゴール1 */
        public static int[][] GOAL1;
        /** ゴール2 */
        public static int[][] GOAL2;
        /** マップの各頂点座標 */
        public static int[][] MAP_CONNER;
        /// <summary>
        /// Index into mapchipGrounds. Draw_coat and Draw_copyArea draw that entry for every tile
        /// whose flag_ passes the mask-2 check, so the value must be 0 to 3 and Load2 must have
        /// found a match for it.
        /// </summary>
        public static int MAP_GROUND;
        /// <summary>
        /// Filled by Load2; a slot stays null when no tile entry carries its mask.
        /// </summary>
        public static MapchipMatch[] mapchipGrounds;
        /// <summary>
        /// Set by Init. Entries 0 to 3 are global-space steps of one tile from address (1,1) toward
        /// (1,2), (2,1), (1,0) and (0,1), with y set to zero. Entry 4 keeps the absolute global
        /// position of address (1,1).
        /// </summary>
        public static Vector3D[] DIRECT_VEC;
        /** グローバル座標__ペナルティエリア1コーナー四角１ */
        public static readonly Vector3D[] COAT_GOAL1_GLOBALPOS = new Vector3D[]{
            new Vector3D(-175f, 0f, -900f),
            new Vector3D(225f, 0f, -675f)
        };
        /** グローバル座標__ペナルティエリア1コーナー四角2 */
        public static readonly Vector3D[] COAT_GOAL1_IN_GLOBALPOS = new Vector3D[]{
           new Vector3D(-87.5f, 0f, -900f),
           new Vector3D(112.5f, 0f, -787.5f)
        };

        /** グローバル座標__ペナルティエリア2コーナー四角１ */
        public static readonly Vector3D[] COAT_GOAL2_GLOBALPOS = new Vector3D[]{
            new Vector3D(225f, 0f, 900f),
            new Vector3D(-175f, 0f, 675f)
        };
        /** グローバル座標__ペナルティエリア2コーナー四角2 */
       public static readonly Vector3D[] COAT_GOAL2_IN_GLOBALPOS = new Vector3D[]{
           new Vector3D(112.5f, 0f, 900f),
            new Vector3D(-87.5f, 0f, 787.5f)
        };

        /** グローバル座標__ゴール1の中心 */
        public static readonly Vector3D[] COAT_GOAL1_GPOS_CAREA = new Vector3D[]{
            new Vector3D((COAT_GOAL1_GLOBALPOS[0].x_ + COAT_GOAL1_IN_GLOBALPOS[0].x_) / 2, 0f, (COAT_GOAL1_GLOBALPOS[0].z_ + COAT_GOAL1_IN_GLOBALPOS[0].z_) / 2 + 56.25f),
            new Vector3D((COAT_GOAL1_GLOBALPOS[1].x_ + COAT_GOAL1_IN_GLOBALPOS[1].x_) / 2, 0f, (COAT_GOAL1_GLOBALPOS[1].z_ + COAT_GOAL1_IN_GLOBALPOS[1].z_) / 2)
        };
        /** グローバル座標__ゴール2の中心 */
        public static readonly Vector3D[] COAT_GOAL2_GPOS_CAREA = new Vector3D[]{
            new Vector3D((COAT_GOAL2_GLOBALPOS[0].x_ + COAT_GOAL2_IN_GLOBALPOS[0].x_) / 2, 0f, (COAT_GOAL2_GLOBALPOS[0].z_ + COAT_GOAL2_IN_GLOBALPOS[0].z_) / 2 - 56.25f),
            new Vector3D((COAT_GOAL2_GLOBALPOS[1].x_ + COAT_GOAL2_IN_GLOBALPOS[1].x_) / 2, 0f, (COAT_GOAL2_GLOBALPOS[1].z_ + COAT_GOAL2_IN_GLOBALPOS[1].z_) / 2)
        };

        /** アドレス__ペナルティエリア1コーナー四角１ */
        public static int[][] COAT_GOAL1_ADDRESS = JTool.MakeArray<int[][]>(new int[] { 2, 2 });
        /** アドレス__ペナルティエリア2コーナー四角１ */
        public static int[][] COAT_GOAL2_ADDRESS = JTool.MakeArray<int[][]>(new int[] { 2, 2 });

        /** アドレス__ペナルティエリア1コーナー四角２ */
        public static int[][] COAT_GOAL1_IN_ADDRESS = JTool.MakeArray<int[][]>(new int[] { 2, 2 });
        /** アドレス__ペナルティエリア2コーナー四角２ */
        public static int[][] COAT_GOAL2_IN_ADDRESS = JTool.MakeArray<int[][]>(new int[] { 2, 2 }); 

        /// <summary>
        /// The four floor corners of each goal in global space. SetCoatLine fills them, and
        /// Draw_goalPoint and GetGoalPartsDepth read them.
        /// </summary>
        public static readonly Vector3D[] GOAL1_GLOBAL_POS = new Vector3D[4];
        public static readonly Vector3D[] GOAL2_GLOBAL_POS = new Vector3D[4];

        /// <summary>
        /// Static, so shared by every Map instance; it holds camera_pos while Draw_coatLine moves
        /// it to a neighbouring tile.
        /// </summary>
        static int[] old_camera_pos = new int[2];
        /// <summary>
        /// Goal width in tiles, used by SetCoatLine. The goal half-width is 900 / MAPCHIP_COAT_WNUM
        /// * goalBackNetNum_ / 2, about 122.7 with the defaults 11 and 3.
        /// </summary>
        public int goalBackNetNum_ = 3;

        /// <summary>
        /// Camera-space offsets of the eight goal parts from GOAL1's anchor, in the same order as
        /// GOAL_PARTS_NAME. Draw_goal adds a further (-13, 17) to each.
        /// </summary>
        public static int[][] GOAL1_PARTS_POS = new int[][]
        {
            new int[]{-25,-12},new int[]{-1,0},new int[]{23,12},
            new int[]{-16,-45},new int[]{8,-33},new int[]{32,-21},new int[]{-33,-23},new int[]{38,12}
        };

        /// <summary>
        /// Same layout for goal 2; Draw_goal adds (12, 1) to each of these offsets.
        /// </summary>
        public static int[][] GOAL2_PARTS_POS = new int[][]
        {
            new int[]{-24,-12},new int[]{0,0},new int[]{24,12},
            new int[]{-32,-35},new int[]{-8,-23},new int[]{16,-11},new int[]{-40,-17},new int[]{34,20}
        };

        /// <summary>
        /// One row per goal part. Draw_goal passes columns 0 and 1 to InsertGameObject, and adds
        /// column 2 to the part's drawn y to form its depth key.
        /// </summary>
        public static int[][] GOAL1_PARTS_GRA = new int[][]
	    {
		    new int[]{3,1,-5,37,46,1,-1},new int[]{3,1,-5,37,46,1,-1},new int[]{3,1,-5,37,46,1,-1},
		    new int[]{5,3,29,31,18,1,-1},new int[]{5,3,29,31,18,1,-1},new int[]{5,3,29,31,18,1,-1},
		    new int[]{4,2,-8,20,41,-1,1},new int[]{4,2,-4,20,41,1,-1}
	    };

        /// <summary>
        /// Goal 2 counterpart of GOAL1_PARTS_GRA, read in the same way by Draw_goal.
        /// </summary>
        public static int[][] GOAL2_PARTS_GRA = new int[][]
	    {
            new int[]{6,4,-7,36,42,-1,1},new int[]{6,4,-7,36,42,-1,1},new int[]{6,4,-7,36,42,-1,1},
            new int[]{5,3,23,31,18,1,-1},new int[]{5,3,23,31,18,1,-1},new int[]{5,3,26,31,18,1,-1},
            new int[]{7,5,-4,20,37,-1,1},new int[]{7,5,-4,20,37,1,-1}
	    };

        /// <summary>
        /// Labels for the eight part rows: three back-net pieces, three top pieces and two side
        /// pieces, each group ordered from far to near.
        /// </summary>
        public static readonly string[] GOAL_PARTS_NAME = new string[]
	    {
            "バック_奥","バック_真ん中","バック_手前",
            "TOP_奥","TOP_真ん中","TOP_手前",
            "SIDE_奥","SIDE_手前"
	    };

        /// <summary>
        /// Shared app data: the tile match table, stadium data, image resources and the
        /// InsertGameObject draw queue.
        /// </summary>
        public AppData apdat_;
        /// <summary>
        /// Shared user data that supplies the ball and the teams for the mini-map and for the goal
        /// depth.
        /// </summary>
        private UserData udat_;
        /// <summary>
        /// Set by CreateMap after loading; Draw_coat reads it to pick the stadium's out-of-field
        /// tile.
        /// </summary>
        public int stadiumId_;
        /// <summary>
        /// Decorative objects read by LoadMap. SetCoatLine adds an offset to their positions in
        /// place, so each call to SetCoatLine shifts them again.
        /// </summary>
        public MapObject[] mapObjects_;
        /// <summary>
        /// Incremented once per Draw call.
        /// </summary>
        public int temp_frame;
        private int[][] c_poss = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
        /// <summary>
        /// Camera positions of the goal floor corners, refreshed by Draw_goalPoint on each call.
        /// </summary>
        public int[][] GOAL1_CAMERA_POS = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
        public int[][] GOAL2_CAMERA_POS = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
        /** 画面サイズ外枠用の座標 */
        private int[][] cameraRect_spos = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
        /** 画面サイズ外枠用の座標 */
        private Vector3D[] cameraRect_gpos = new Vector3D[4];
        /** 画面サイズ外枠用の室内座標 */
        private int[][] cameraRectAddress = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
        /** 画面中央位置 */
        private int[] center_spos = new int[2];
        /** オフセット用 */
        private int[] mapchip_off = new int[2];
        internal int[] hit_rect = new int[4];

        /// <summary>
        /// Only caches the two singletons; the map holds no geometry until Init and LoadMap run.
        /// </summary>
        public Map()
        {
            apdat_ = AppData.GetInstance();
            udat_ = UserData.GetInstance();
        }

        /// <summary>
        /// Allocates the screen-space geometry arrays, converts the four field corners to screen
        /// positions and builds DIRECT_VEC. It must run before SetCoatLine, which writes into these
        /// arrays without creating them. Each call replaces the arrays, so earlier contents are
        /// discarded.
        /// </summary>
        public void Init()
        {
            COAT_CONNER = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
            COAT_CENTER = JTool.MakeArray<int[][]>(new int[] { 3, 2 });
            COAT_GOAL1 = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
            COAT_GOAL2 = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
            COAT_GOAL1_IN = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
            COAT_GOAL2_IN = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
            GOAL1 = JTool.MakeArray<int[][]>(new int[] { 1, 2 });
            GOAL2 = JTool.MakeArray<int[][]>(new int[] { 1, 2 });
            MAP_CONNER = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
            // Field corners in global space. x spans -450..450 and z spans -900..900, the same
            // ranges that Draw_coat and Draw_miniMap pass to RateConvert.
            Vector3D[] gpos = new Vector3D[]
	        {
	            new Vector3D(-450,0f,-900),		new Vector3D(-450,0f,900),
	            new Vector3D(450,0f,-900),		new Vector3D(450,0f,900)
	        };

            for (int i = 0; i < MAP_CONNER.Length; i++)
            {
                Camera.ConvertGlobalToScreen(gpos[i], MAP_CONNER[i]);
            }

            DIRECT_VEC = new Vector3D[5];
            int[][] address = new int[][]{
                new int[]{1, 2}, new int[]{2, 1}, new int[]{1, 0}, new int[]{0, 1}, new int[]{1, 1} 
            };
            for (int j = 0; j < DIRECT_VEC.Length; j++)
            {
                DIRECT_VEC[j] = new Vector3D();
                Camera.ConvertAddressToGlobal(address[j][0], address[j][1], DIRECT_VEC[j]);
            }

            // Subtracts address (1,1)'s position so that entries 0 to 3 become direction steps.
            // The loop stops before index 4, so the base position itself stays unchanged.
            for (int k = 0; k < 4; k++)
            {
                DIRECT_VEC[k].x_ = DIRECT_VEC[k].x_ - DIRECT_VEC[4].x_;
                DIRECT_VEC[k].y_ = 0;
                DIRECT_VEC[k].z_ = DIRECT_VEC[k].z_ - DIRECT_VEC[4].z_;
            }
        }

        /// <summary>
        /// Picks one ground tile entry per ground type. For each mask 2, 4, 8 and 16, it takes the
        /// first mapchipMatch_ entry whose flag_ passes BitUtil.Check with that mask, and ignores
        /// later matches. It reads AppData's table, so that table must be loaded first.
        /// </summary>
        public static void Load2()
        {
            AppData data = AppData.GetInstance();
            mapchipGrounds = new MapchipMatch[4];
            int[] masks = new int[]{ 2, 4, 8, 16 };
            for (int i = 0; i < masks.Length; i++)
            {
                for (int k = 0; k < data.mapchipMatch_.Length; k++)
                {
                    MapchipMatch match = data.mapchipMatch_[k];
                    if (BitUtil.Check(match.flag_, masks[i]))
                    {
                        mapchipGrounds[i] = match;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Converts the penalty-area rectangles to tile addresses, then computes screen positions
        /// for every tile, every map object and the pitch landmarks. It reads COAT_BASEPOINT, the
        /// field size and mapObjects_ from LoadMap, and writes into arrays allocated by Init. Every
        /// screen value has the centre (MAP_SCREEN_W1, MAP_SCREEN_H1) subtracted.
        /// </summary>
        public void SetCoatLine()
        {
            // コートのガイドライン座標をアドレスで保存しておく。
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL1_GLOBALPOS[0], Map.COAT_GOAL1_ADDRESS[0]);
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL1_GLOBALPOS[1], Map.COAT_GOAL1_ADDRESS[1]);
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL2_GLOBALPOS[0], Map.COAT_GOAL2_ADDRESS[0]);
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL2_GLOBALPOS[1], Map.COAT_GOAL2_ADDRESS[1]);

            Camera.ConvertGlobalToAddress(Map.COAT_GOAL1_IN_GLOBALPOS[0], Map.COAT_GOAL1_IN_ADDRESS[0]);
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL1_IN_GLOBALPOS[1], Map.COAT_GOAL1_IN_ADDRESS[1]);
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL2_IN_GLOBALPOS[0], Map.COAT_GOAL2_IN_ADDRESS[0]);
            Camera.ConvertGlobalToAddress(Map.COAT_GOAL2_IN_GLOBALPOS[1], Map.COAT_GOAL2_IN_ADDRESS[1]);

            int[] center = new int[] { Camera.MAP_SCREEN_W1, Camera.MAP_SCREEN_H1 };

            // Offset that places the coat base tile next to the origin, shifted by half a tile.
            // Example with COAT_BASEPOINT (2,3): basex = basey = -2.5, so mapchip_off = (-150, 0).
            // The tile at row 3, column 2 then lands at (150 - 150, 45 - 30) minus the centre,
            // which is half a step (15) below COAT_CONNER[0].
            float basex = -COAT_BASEPOINT[0] - 0.5f;
            float basey = -COAT_BASEPOINT[1] + 0.5f;
            int[] mapchip_off = new int[2];
            mapchip_off[0] = (int)((float)basey * STEP_W / 2 + basex * STEP_W / 2);
            mapchip_off[1] = (int)((float)basey * STEP_H / 2 - basex * STEP_H / 2);

            // Indexed as [row][column][x or y]. Each row step moves a tile by (+30, +15) and each
            // column step by (+30, -15), which gives the diamond layout. Draw_coat repeats this
            // formula for tiles beyond the grid, so both stay aligned.
            MAPCHIP_SPOS = JTool.MakeArray<int[][][]>(new int[] { MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM, 2 });
            for (int j = MAPCHIP_SPOS.Length - 1; j >= 0; j--)
            {
                for (int k = 0; k < MAPCHIP_SPOS[j].Length; k++)
                {
                    MAPCHIP_SPOS[j][k][0] = j * STEP_W / 2 + k * STEP_W / 2 - center[0] + mapchip_off[0];
                    MAPCHIP_SPOS[j][k][1] = j * STEP_H / 2 - k * STEP_H / 2 - center[1] + mapchip_off[1];
                }
            }

            // Object positions from the file are relative to the tile at row H-1, column 0. This
            // adds that tile's screen position, which is exactly MAPCHIP_SPOS[H-1][0].
            for (int i = 0; i < mapObjects_.Length; i++)
            {
                mapObjects_[i].spos_[0] += (MAPCHIP_SPOS.Length - 1) * STEP_W / 2 - center[0] + mapchip_off[0];
                mapObjects_[i].spos_[1] += (MAPCHIP_SPOS.Length - 1) * STEP_H / 2 - center[1] + mapchip_off[1];
            }

            // The coat corners depend only on the coat size, not on COAT_BASEPOINT. With the
            // defaults 11 by 16, corner 1 is (330, -165), corner 2 is (480, 240) and corner 3 is
            // (810, 75), each minus the centre.
            COAT_CONNER[0][0] = 0 - center[0];
            COAT_CONNER[0][1] = 0 - center[1];
            COAT_CONNER[1][0] = 0 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 - center[0];
            COAT_CONNER[1][1] = 0 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 - center[1];
            COAT_CONNER[2][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 - center[0];
            COAT_CONNER[2][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 - center[1];
            COAT_CONNER[3][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 - center[0];
            COAT_CONNER[3][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 - center[1];

            // Midpoints. Entry 0 is halfway along the 0-2 edge at (240, 120), entry 1 is halfway
            // along the 1-3 edge at (570, -45), and entry 2 is the pitch centre at (405, 38) with
            // the defaults, where 165 / 2 truncates to 82.
            COAT_CENTER[0][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 / 2 - center[0];
            COAT_CENTER[0][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 / 2 - center[1];
            COAT_CENTER[1][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 - center[0];
            COAT_CENTER[1][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 - center[1];
            COAT_CENTER[2][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 2 - center[0];
            COAT_CENTER[2][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 2 - center[1];

            // The goal-1 penalty area spans from a quarter to three quarters of the width and is
            // MAPCHIP_COAT_HNUM / 8 rows deep. With the defaults, integer division at each step
            // gives corner 0 at (82, -41) and corner 2 at (142, -11) before the centre is
            // subtracted.
            COAT_GOAL1[0][0] = 0 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center[0];
            COAT_GOAL1[0][1] = 0 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center[1];
            COAT_GOAL1[1][0] = 0 + Map.MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center[0];
            COAT_GOAL1[1][1] = 0 - Map.MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center[1];
            COAT_GOAL1[2][0] = Map.MAPCHIP_COAT_HNUM / 8 * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center[0];
            COAT_GOAL1[2][1] = Map.MAPCHIP_COAT_HNUM / 8 * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center[1];
            COAT_GOAL1[3][0] = Map.MAPCHIP_COAT_HNUM / 8 * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center[0];
            COAT_GOAL1[3][1] = Map.MAPCHIP_COAT_HNUM / 8 * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center[1];

            // Goal 2 mirrors goal 1 from the far edge: the columns are the same, and the rows run
            // back from MAPCHIP_COAT_HNUM by MAPCHIP_COAT_HNUM / 8.
            COAT_GOAL2[0][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center[0];
            COAT_GOAL2[0][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center[1];
            COAT_GOAL2[1][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center[0];
            COAT_GOAL2[1][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center[1];
            COAT_GOAL2[2][0] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 8) * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center[0];
            COAT_GOAL2[2][1] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 8) * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center[1];
            COAT_GOAL2[3][0] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 8) * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center[0];
            COAT_GOAL2[3][1] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 8) * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center[1];

            // The inner area spans 3/8 to 5/8 of the width: WNUM * STEP_H equals WNUM * STEP_W /
            // 2, and the literal 15 equals STEP_H / 2. Its depth is MAPCHIP_COAT_HNUM / 16 rows,
            // one row with the defaults. Corner 0 with the defaults is 330 * 3 / 8 = 123 and 165 *
            // 3 / 8 = 61, giving (123, -61) before the centre.
            COAT_GOAL1_IN[0][0] = 0 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 3 / 8 - center[0];
            COAT_GOAL1_IN[0][1] = 0 - Map.MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center[1];
            COAT_GOAL1_IN[1][0] = 0 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 5 / 8 - center[0];
            COAT_GOAL1_IN[1][1] = 0 - Map.MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center[1];
            COAT_GOAL1_IN[2][0] = Map.MAPCHIP_COAT_HNUM / 16 * Map.STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 3 / 8 - center[0];
            COAT_GOAL1_IN[2][1] = Map.MAPCHIP_COAT_HNUM / 16 * Map.STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center[1];
            COAT_GOAL1_IN[3][0] = Map.MAPCHIP_COAT_HNUM / 16 * Map.STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 5 / 8 - center[0];
            COAT_GOAL1_IN[3][1] = Map.MAPCHIP_COAT_HNUM / 16 * Map.STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center[1];

            COAT_GOAL2_IN[0][0] = (Map.MAPCHIP_COAT_HNUM) * Map.STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 3 / 8 - center[0];
            COAT_GOAL2_IN[0][1] = (Map.MAPCHIP_COAT_HNUM) * Map.STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center[1];
            COAT_GOAL2_IN[1][0] = (Map.MAPCHIP_COAT_HNUM) * Map.STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 5 / 8 - center[0];
            COAT_GOAL2_IN[1][1] = (Map.MAPCHIP_COAT_HNUM) * Map.STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center[1];
            COAT_GOAL2_IN[2][0] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 16) * Map.STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 3 / 8 - center[0];
            COAT_GOAL2_IN[2][1] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 16) * Map.STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center[1];
            COAT_GOAL2_IN[3][0] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 16) * Map.STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * Map.STEP_H * 5 / 8 - center[0];
            COAT_GOAL2_IN[3][1] = (Map.MAPCHIP_COAT_HNUM - Map.MAPCHIP_COAT_HNUM / 16) * Map.STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center[1];

            // Goal mouths at the middle of each end line, (165, -82) for goal 1 with the defaults;
            // Draw_goal anchors all goal parts at these points.
            GOAL1[0][0] = 0 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 2 - center[0];
            GOAL1[0][1] = 0 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 2 - center[1];
            GOAL2[0][0] = Map.MAPCHIP_COAT_HNUM * STEP_W / 2 + Map.MAPCHIP_COAT_WNUM * STEP_W / 2 / 2 - center[0];
            GOAL2[0][1] = Map.MAPCHIP_COAT_HNUM * STEP_H / 2 - Map.MAPCHIP_COAT_WNUM * STEP_H / 2 / 2 - center[1];

            // Goal floor rectangles in global space. The half-width of about 122.7 minus
            // backBackSize gives x of about ±102.7. Goal 1 runs from z -900 back to -950, and goal
            // 2 runs from 900 to 940 because its depth uses backTopY.
            int backBackSize = 20;
            int backYSize = 50;
            int backTopY = 40;
            GOAL1_GLOBAL_POS[0] = new Vector3D(-900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 + backBackSize, 0, -900);
            GOAL1_GLOBAL_POS[1] = new Vector3D(900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 - backBackSize, 0, -900);
            GOAL1_GLOBAL_POS[2] = new Vector3D(900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 - backBackSize, 0, -900 - backYSize);
            GOAL1_GLOBAL_POS[3] = new Vector3D(-900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 + backBackSize, 0, -900 - backYSize);

            GOAL2_GLOBAL_POS[0] = new Vector3D(900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 - backBackSize, 0, 900);
            GOAL2_GLOBAL_POS[1] = new Vector3D(-900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 + backBackSize, 0, 900);
            GOAL2_GLOBAL_POS[2] = new Vector3D(-900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 + backBackSize, 0, 900 + backTopY);
            GOAL2_GLOBAL_POS[3] = new Vector3D(900f / Map.MAPCHIP_COAT_WNUM * goalBackNetNum_ / 2 - backBackSize, 0, 900 + backTopY);
        }

        /// <summary>
        /// Builds two per-tile weight grids on Team, sized MAPCHIP_COAT_HNUM by MAPCHIP_COAT_WNUM,
        /// from the addresses that SetCoatLine stored. Full weights are 100 and 1000. Each tile
        /// step away from the goal-2 penalty band multiplies them by 0.8 and 0.1 respectively, so
        /// the second grid falls off much faster.
        /// </summary>
        public void SetDefaultCoatEva()
        {
            Team.DEAFULT_FORMATION_EVA = JTool.MakeArray<int[][]>(new int[] { Map.MAPCHIP_COAT_HNUM, Map.MAPCHIP_COAT_WNUM });
            Team.DEAFULT_FORMATION_EVA_PENALTYAREA = JTool.MakeArray<int[][]>(new int[] { Map.MAPCHIP_COAT_HNUM, Map.MAPCHIP_COAT_WNUM });

            float p = 100f;
            float q = 1000f;
            // Row pass. Rows before COAT_GOAL2_ADDRESS[1][1] decay by one step for each row of
            // distance, and all other rows keep 100 and 1000. Example, two rows short: 100 * 0.8 *
            // 0.8 truncates to 64, and 1000 * 0.1 * 0.1 truncates to 10.
            for (int i = 0; i < Map.MAPCHIP_COAT_HNUM; i++)
            {
                float c = p;
                float c2 = q;
                int l = Map.COAT_GOAL2_ADDRESS[1][1] - i;
                if (l > 0)
                {
                    for (int m = 0; m < l; m++)
                    {
                        c *= 0.8f;
                        c2 *= 0.1f;
                    }
                }
                for (int j = 0; j < Map.MAPCHIP_COAT_WNUM; j++)
                {
                    Team.DEAFULT_FORMATION_EVA[i][j] =(int) c;
                    Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j] = (int)c2;
                }
            }
            // Within the band rows, columns outside the COAT_GOAL1_ADDRESS column range are
            // overwritten with values that decay outward from it: first 80 and 100, then 64 and
            // 10. If COAT_GOAL2_ADDRESS[1][1] is greater than COAT_GOAL2_ADDRESS[0][1], this loop
            // does nothing.
            for (int i = Map.COAT_GOAL2_ADDRESS[1][1]; i <= Map.COAT_GOAL2_ADDRESS[0][1];i++)
            {
			    float c = p;
			    float c2 = q;
			    for(int j = Map.COAT_GOAL1_ADDRESS[0][0] -1;j >= 0;j--)
			    {
				    c *= 0.8f;
				    c2 *= 0.1f;
				    Team.DEAFULT_FORMATION_EVA[i][j] = (int)c;
				    Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j] = (int)c2;
			    }
			    c = p;
                c2 = q;
                for (int j = Map.COAT_GOAL1_ADDRESS[1][0] + 1; j < Map.MAPCHIP_COAT_WNUM; j++)
			    {
				    c *= 0.8f;
				    c2 *= 0.1f;
				    Team.DEAFULT_FORMATION_EVA[i][j] = (int)c;
				    Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j] = (int)c2;
			    }
		    }

            // In rows before the band, each side cell takes the smallest of its own value, the
            // value one column nearer the middle and the value one row later. i counts down and j
            // moves outward, so both neighbours are already final and weights never rise going
            // away from the band. Example: own value 64, inner neighbour 80, next row 51 gives 51.
            for (int i = Map.COAT_GOAL2_ADDRESS[1][1] - 1; i >= 0; i--)
            {
			    for (int j = Map.COAT_GOAL1_ADDRESS[0][0] - 1; j >= 0; j--)
			    {
				     float c = Team.DEAFULT_FORMATION_EVA[i][j];
				    if (c > Team.DEAFULT_FORMATION_EVA[i][j+1])
				    {
					    c = Team.DEAFULT_FORMATION_EVA[i][j+1];
				    }
				    if (c > Team.DEAFULT_FORMATION_EVA[i+1][j])
				    {
					    c = Team.DEAFULT_FORMATION_EVA[i+1][j];
				    }
				    Team.DEAFULT_FORMATION_EVA[i][j] = (int)c;
				    float c2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j];
				    if (c2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j+1])
				    {
					    c2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j+1];
				    }
				    if (c2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i+1][j])
				    {
					    c2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i+1][j];
				    }
				    Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j] = (int)c2;
			    }
			    for (int j = Map.COAT_GOAL1_ADDRESS[1][0] + 1; j < Map.MAPCHIP_COAT_WNUM; j++)
			    {
				     float c = Team.DEAFULT_FORMATION_EVA[i][j];
				    if (c > Team.DEAFULT_FORMATION_EVA[i][j-1])
				    {
					    c = Team.DEAFULT_FORMATION_EVA[i][j-1];
				    }
				    if (c > Team.DEAFULT_FORMATION_EVA[i+1][j])
				    {
					    c = Team.DEAFULT_FORMATION_EVA[i+1][j];
				    }
				    Team.DEAFULT_FORMATION_EVA[i][j] = (int)c;
				    float c2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j];
				    if (c2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j-1])
				    {
					    c2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j-1];
				    }
				    if (c2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i+1][j])
				    {
					    c2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i+1][j];
				    }
				    Team.DEAFULT_FORMATION_EVA_PENALTYAREA[i][j] = (int)c2;
			    }
		    }

            // Sets columns 4 to 6 of the last row to zero in both grids. These are fixed columns,
            // not values derived from MAPCHIP_COAT_WNUM.
            for (int i = 4; i <= 6; i++)
            {
			    Team.DEAFULT_FORMATION_EVA[Team.DEAFULT_FORMATION_EVA.Length-1][i] = Team.DEAFULT_FORMATION_EVA[Team.DEAFULT_FORMATION_EVA.Length-1][i] * 0 / 100;
			    Team.DEAFULT_FORMATION_EVA_PENALTYAREA[Team.DEAFULT_FORMATION_EVA_PENALTYAREA.Length-1][i] = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[Team.DEAFULT_FORMATION_EVA_PENALTYAREA.Length-1][i] * 0 / 100; 
		    }
        }

        /// <summary>
        /// Loads the stadium map fileName + ".gmap" from the archive held in record 2 of record
        /// store 1, and installs it as AppData.map_. Any exception propagates after the finally
        /// block closes the inflater and then the record store.
        /// </summary>
        public static void CreateMap(int stadiumId, string fileName)
	    {
		    AppData data = AppData.GetInstance();
		    RecordStore rs = null;
            JarInflater inflater = null;
		    try
		    {
			    rs = RecordStore.OpenRecordStore(1);
			    inflater = new JarInflater(rs.ReadRecord(2));
                
			    // data.map_ is replaced before any loading step, so a failure in a later step
			    // leaves a partly set-up map in place.
			    data.map_ = new Map();
			    // The order matters. Init allocates the arrays, LoadMap reads the grid and base
			    // point, SetCoatLine needs both, and SetDefaultCoatEva needs the addresses that
			    // SetCoatLine writes.
			    data.map_.Init();
			    data.map_.LoadMap(stadiumId, inflater.GetData(fileName+".gmap") );
			    data.map_.SetCoatLine();
			    data.map_.SetDefaultCoatEva();			    
			    // Set last; Draw_coat reads it to choose the out-of-field tile.
			    data.map_.stadiumId_ = stadiumId;
		    }
		    catch(Exception e)
		    {
			    throw e;
		    }
		    finally
		    {
                if (inflater != null)
                {
                    inflater.Close();
                    inflater = null;
                }
                if (rs != null)
                {
                    rs.CloseRecordStore();
                    rs = null;
                }
            }
	    }

        /// <summary>
        /// Parses a stream of values read with StreamUtil.ReadShort, in this order: field width,
        /// field height, width times height tile ids, the coat base point, an object count and
        /// three values per object. Errors are logged through Log.Info and not rethrown, so a short
        /// stream leaves the static fields partly filled and CreateMap carries on.
        /// </summary>
        public void LoadMap(int stadiumId, byte[] source)
        {
            ByteArrayInputStream bais = null;
            try
            {
                bais = new ByteArrayInputStream(source);

                MAPCHIP_FIELD_WNUM = StreamUtil.ReadShort(bais);
                MAPCHIP_FIELD_HNUM = StreamUtil.ReadShort(bais);

                MAPCHIP_IMG = JTool.MakeArray<int[][]>(new int[] { Map.MAPCHIP_FIELD_HNUM, Map.MAPCHIP_FIELD_WNUM });

                // Tile rows are stored last row first, each row left to right. A value of -1 marks
                // an address with no tile, which the draw code treats as out of field.
                for (int j = Map.MAPCHIP_FIELD_HNUM - 1; j >= 0; j--)
                {
                    for (int k = 0; k < Map.MAPCHIP_FIELD_WNUM; k++)
                    {
                        Map.MAPCHIP_IMG[j][k] = StreamUtil.ReadShort(bais);
                    }
                }

                Map.COAT_BASEPOINT = new int[2];
                Map.COAT_BASEPOINT[0] = StreamUtil.ReadShort(bais);
                Map.COAT_BASEPOINT[1] = StreamUtil.ReadShort(bais);

                StadiumData sdata = this.apdat_.stadiumData_[stadiumId];

                // Adds the stadium's mapchip_oy_ to the base row; every later coat calculation
                // uses the shifted value.
                Map.COAT_BASEPOINT[1] += sdata.mapchip_oy_;

                int mapObjSize = StreamUtil.ReadShort(bais);
                mapObjects_ = new MapObject[mapObjSize];

                for (int i = 0; i < mapObjects_.Length; i++)
                {
                    mapObjects_[i] = new MapObject();
                    mapObjects_[i].img_ = StreamUtil.ReadShort(bais);
                    mapObjects_[i].spos_[0] = StreamUtil.ReadShort(bais);
                    // The y value is negated on read; SetCoatLine later adds the screen position
                    // of the tile at row H-1, column 0.
                    mapObjects_[i].spos_[1] = -StreamUtil.ReadShort(bais);
                }
                bais.Close();
            }
            catch (Exception e)
            {
                Log.Info(e);
            }
            finally
            {
                try
                {
                    if (bais != null)
                    {
                        bais.Close();
                    }
                    bais = null;
                }
                catch (Exception e2)
                {
                    Log.Info(e2);
                }
            }
        }

        /// <summary>
        /// The offscreen pass queues only the ground tiles. The visible pass also gets coat lines
        /// through Draw_coat, the goal parts and Draw_lineAndGoal. Map objects are queued on both
        /// passes.
        /// </summary>
        public void Draw(Graphics g, bool offscreen)
        {
            if (offscreen)
            {
                Draw_coat(g, offscreen);
            }
            else
            {
                Draw_coat(g, offscreen);
                Draw_goal(g);
                Draw_lineAndGoal(g);
            }
            Draw_mapobject(g);
            temp_frame++;
        }

        /// <summary>
        /// Queues the tiles in a window around the camera. It takes the camera's screen position,
        /// widens it by 180 pixels each way, turns the four corners into tile addresses and walks
        /// that address range with a margin. This touches only nearby tiles, not the whole grid.
        /// </summary>
        public void Draw_coat(Graphics g, bool offscreen)
        {
            // The ground entry that replaces any tile whose flag_ passes the mask-2 check. An
            // out-of-range MAP_GROUND throws here, and a slot Load2 left unmatched is null.
            MapchipMatch match2 = mapchipGrounds[MAP_GROUND];

            Camera.camera_spos[0] = (int)Camera.pos.x_;
            Camera.camera_spos[1] = (int)Camera.pos.y_;
            Camera.ConvertScreenToGlobal(Camera.camera_spos, Camera.camera_gpos);

            int gap = 180;

            // Square corners 180 pixels out from the camera point: corner 0 is (-,+), 1 is (+,+),
            // 2 is (+,-) and 3 is (-,-). The walk below reads columns from corners 0 and 2 and
            // rows from corners 1 and 3.
            cameraRect_spos[0][0] = Camera.camera_spos[0] - gap;
            cameraRect_spos[0][1] = Camera.camera_spos[1] + gap;
            cameraRect_spos[1][0] = Camera.camera_spos[0] + gap;
            cameraRect_spos[1][1] = Camera.camera_spos[1] + gap;
            cameraRect_spos[2][0] = Camera.camera_spos[0] + gap;
            cameraRect_spos[2][1] = Camera.camera_spos[1] - gap;
            cameraRect_spos[3][0] = Camera.camera_spos[0] - gap;
            cameraRect_spos[3][1] = Camera.camera_spos[1] - gap;

            for (int i = 0; i < cameraRect_gpos.Length; i++)
            {
                // Created on first use and reused on later frames.
                if (cameraRect_gpos[i] == null)
                {
                    cameraRect_gpos[i] = new Vector3D();
                }
                Camera.ConvertScreenToGlobal(cameraRect_spos[i], cameraRect_gpos[i]);
                // Global x is passed to RateConvert with the range -450..450 and columns 0..W-1,
                // and global z with the range -900..900 and rows 0..H-1.
                cameraRectAddress[i][0] = (int)GameUtil.RateConvert(cameraRect_gpos[i].x_, -450f, 450f, 0f, (float)(MAPCHIP_FIELD_WNUM - 1), true);
                cameraRectAddress[i][1] = (int)GameUtil.RateConvert(cameraRect_gpos[i].z_, -900f, 900f, 0f, (float)(MAPCHIP_FIELD_HNUM - 1), true);
            }

            // The bounds are widened by one column on each side, one row past the top and two rows
            // past the bottom. They can fall outside the grid, which the out-of-grid branch below
            // handles.
            int left = cameraRectAddress[0][0] - 1;
            int right = cameraRectAddress[2][0] + 1;
            int top = cameraRectAddress[1][1] + 1;
            int bottom = cameraRectAddress[3][1] - 2;

            center_spos[0] = Camera.MAP_SCREEN_W1;
            center_spos[1] = Camera.MAP_SCREEN_H1;

            // Same offset formula as SetCoatLine, so out-of-grid tiles continue the MAPCHIP_SPOS
            // lattice exactly; for example, row -1 sits one step of (-30, -15) before row 0.
            float basex = -COAT_BASEPOINT[0] - 0.5f;
            float basey = -COAT_BASEPOINT[1] + 0.5f;

            mapchip_off[0] = (int)((float)basey * STEP_W / 2 + basex * STEP_W / 2);
            mapchip_off[1] = (int)((float)basey * STEP_H / 2 - basex * STEP_H / 2);
            int ypos = 0;
            // Rows go from top down to bottom. Each queued tile carries its camera y as the depth
            // key ypos.
            for (int i = top; i >= bottom; i--)
            {
                for (int j = left; j < right; j++)
                {
                    MapchipMatch match3 = null;
                    // Beyond the grid, the position comes from the lattice formula and the tile is
                    // the stadium's img_out_ entry. It is culled against the view with the image's
                    // bottom edge at camera y plus 0x1d.
                    if ((i < 0) || (i >= MAPCHIP_SPOS.Length) || (j < 0) || (j >= MAPCHIP_SPOS[0].Length))
                    {
                        screen_pos[0] = i * STEP_W / 2 + j * STEP_W / 2 - center_spos[0] + mapchip_off[0];
                        screen_pos[1] = i * STEP_H / 2 - j * STEP_H / 2 - center_spos[1] + mapchip_off[1];
                        Camera.ConvertScreenToCamera(screen_pos, camera_pos);
                        ypos = camera_pos[1];
                        match3=apdat_.mapchipMatch_[apdat_.stadiumData_[stadiumId_].img_out_];
                        Image img = apdat_.resMapChip_.img[match3.img_];
                        
                        if (!GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 0x1d - img.GetHeight(), 60, img.GetHeight(), SoccerForm.VIEW_X, SoccerForm.VIEW_Y, SoccerForm.VIEW_W, SoccerForm.VIEW_H, false))
                        {
                            continue;
                        }
                        apdat_.InsertGameObject(4, 0, ypos, match3.img_, match3.seb_, 0, camera_pos[0], camera_pos[1], false, 0);
                    }
                    else
                    {
                        Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[i][j], camera_pos);
                        ypos = camera_pos[1];
                        // -1 means no tile at this address, so the stadium's out-of-field tile is
                        // drawn instead.
                        if (Map.MAPCHIP_IMG[i][j] == -1)
                        {
                            match3 = this.apdat_.mapchipMatch_[this.apdat_.stadiumData_[this.stadiumId_].img_out_];
                        }
                        else
                        {
                            Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[i][j], this.camera_pos);
                            match3 = this.apdat_.mapchipMatch_[Map.MAPCHIP_IMG[i][j]];
                            // On the visible pass, an LDEPTH tile queues only its coat line,
                            // culled with a STEP_W-wide rectangle, and the tile image itself is
                            // not queued. On the offscreen pass it falls through and is drawn like
                            // any other tile.
                            if (BitUtil.Check(match3.flag_, LDEPTH))
                            {
                                if (!offscreen)
                                {
                                    if (!GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1], STEP_W, 0x1d, SoccerForm.VIEW_X, SoccerForm.VIEW_Y, SoccerForm.VIEW_W, SoccerForm.VIEW_H, false))
                                    {
                                        continue;
                                    }
                                    this.Draw_coatLine(g, j, i, this.camera_pos[0], this.camera_pos[1]);
                                    continue;
                                }
                            }
                            // Mask-2 tiles take the current ground type's entry in place of their
                            // own.
                            if (BitUtil.Check(match3.flag_, 2))
                            {
                                match3 = match2;
                            }
                        }
                        Image img2 = this.apdat_.resMapChip_.img[match3.img_];
                        // Culls against the view with the image's bottom at camera y plus 0x1d, so
                        // taller images reach further up the screen.
                        if (!GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 0x1d - img2.GetHeight(), STEP_W, img2.GetHeight(), SoccerForm.VIEW_X, SoccerForm.VIEW_Y, SoccerForm.VIEW_W, SoccerForm.VIEW_H, false))
                        {
                            continue;
                        }
                        // Draw_coatLine queues its pieces with the depth key camera y + 1, one
                        // greater than this tile's key ypos.
                        if (!offscreen)
                        {
                            this.Draw_coatLine(g, j, i, this.camera_pos[0], this.camera_pos[1]);
                        }
                        this.apdat_.InsertGameObject(4, 0, ypos, match3.img_, match3.seb_, 0, camera_pos[0], camera_pos[1], false, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Sets a local team_color to the team id of the ball's owner, or else of its last owner.
        /// If there is no ball, or neither owner is set, the value stays -1.
        /// </summary>
        public void Draw_lineAndGoal(Graphics g)
        {
            int team_color = -1;
            if (udat_.ball_ != null)
            {
                if (udat_.ball_.owner_ != null)
                {
                    team_color = udat_.ball_.owner_.team_id_;
                }
                else if (udat_.ball_.lastOwner_ != null)
                {
                    team_color = udat_.ball_.lastOwner_.team_id_;
                }
            }
        }

        /// <summary>
        /// Requeues flat tiles that overlap bands along the view's edges, together with their coat
        /// lines. draw_rect holds the band sizes: [0] is the top height, [1] the right width, [2]
        /// the bottom height and [3] the left width. A zero entry skips that band's own test.
        /// Unlike Draw_coat, this walks the whole grid and skips -1 tiles.
        /// </summary>
        public void Draw_copyArea(Graphics g, int[] draw_rect)
        {
            bool flag = false;
            MapchipMatch match2 = mapchipGrounds[MAP_GROUND];
            for (int j = MAPCHIP_FIELD_HNUM - 1; j >= 0; j--)
            {
                for (int k = 0; k < MAPCHIP_FIELD_WNUM; k++)
                {
                    int height;
                    int wid;
                    if (MAPCHIP_IMG[j][k] == -1)
                    {
                        continue;
                    }
                    MapchipMatch match = this.apdat_.mapchipMatch_[MAPCHIP_IMG[j][k]];
                    if (BitUtil.Check(match.flag_, 2))
                    {
                        match = match2;
                    }
                    Image img = this.apdat_.resMapChip_.img[match.img_];
                    height = img.GetHeight();
                    // Tiles at least STEP_H tall are left out, so only images shorter than one
                    // step are requeued.
                    if (height >= STEP_H)
                    {
                        continue;
                    }
                    wid = img.GetWidth();
                    Camera.ConvertScreenToCamera(MAPCHIP_SPOS[j][k], this.camera_pos);
                    // Once one band test sets flag, the later band tests are skipped, so a tile is
                    // queued at most once per call.
                    flag = false;
                    if ((draw_rect[0] != 0) && GameUtil.ChRectHitRect(this.camera_pos[0], (this.camera_pos[1] + 0x1d) - height, wid, height, SoccerForm.VIEW_X, SoccerForm.VIEW_Y, SoccerForm.VIEW_W, draw_rect[0], false))
                    {
                        flag = true;
                    }
                    if ((draw_rect[1] != 0) && !flag)
                    {
                        if (GameUtil.ChRectHitRect(this.camera_pos[0], (this.camera_pos[1] + 0x1d) - height, wid, height, (SoccerForm.VIEW_W - draw_rect[1]), SoccerForm.VIEW_Y, draw_rect[1], SoccerForm.VIEW_H, false))
                        {
                            flag = true;
                        }
                        if (GameUtil.ChRectHitRect(this.camera_pos[0], (this.camera_pos[1] + 0x1d) - height, wid, height, SoccerForm.VIEW_X, SoccerForm.VIEW_Y, draw_rect[3], SoccerForm.VIEW_H, false))
                        {
                            flag = true;
                        }
                    }
                    if (((draw_rect[2] != 0) && !flag) && GameUtil.ChRectHitRect(this.camera_pos[0], (this.camera_pos[1] + 0x1d) - height, wid, height, SoccerForm.VIEW_X, (SoccerForm.VIEW_Y + SoccerForm.VIEW_H) - draw_rect[2], SoccerForm.VIEW_W, draw_rect[2], false))
                    {
                        flag = true;
                    }
                    if (((draw_rect[3] != 0) && !flag) && GameUtil.ChRectHitRect(this.camera_pos[0], (this.camera_pos[1] + 0x1d) - height, wid, height, SoccerForm.VIEW_X, SoccerForm.VIEW_Y, draw_rect[3], SoccerForm.VIEW_H, false))
                    {
                        flag = true;
                    }
                    if (flag)
                    {
                        this.apdat_.InsertGameObject(4, 0, this.camera_pos[1], match.img_, match.seb_, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
                        this.Draw_coatLine(g, k, j, this.camera_pos[0], this.camera_pos[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Queues the pitch-line pieces for one tile. cx and cy are the tile's column and row
        /// relative to COAT_BASEPOINT; tiles outside columns 0..MAPCHIP_COAT_WNUM and rows
        /// -1..MAPCHIP_COAT_HNUM return at once. Pieces are placed at the shared camera_pos, which
        /// callers set to this tile first. Separate if-chains let one tile receive several pieces,
        /// such as a corner tile getting both its side line and its corner piece.
        /// </summary>
        public void Draw_coatLine(Graphics g, int address_x, int address_y, int dx, int dy)
        {
            int cx = address_x - COAT_BASEPOINT[0];
            int cy = address_y - COAT_BASEPOINT[1];
            if (cx < 0)
            {
                return;
            }
            if (cx > MAPCHIP_COAT_WNUM)
            {
                return;
            }
            if (cy < -1)
            {
                return;
            }
            if (cy > MAPCHIP_COAT_HNUM)
            {
                return;
            }
            // Saved because several goal-bar branches below move camera_pos to a neighbouring
            // tile. It is restored after each of those branches and again at the end, so the
            // caller sees camera_pos unchanged.
            old_camera_pos[0] = camera_pos[0];
            old_camera_pos[1] = camera_pos[1];
            
            // Touch lines run along column 0 and column MAPCHIP_COAT_WNUM over rows 0..HNUM-1, and
            // end lines along row -1 and row HNUM-1. Only the first matching case in this chain
            // queues a piece.
            if ((cx == 0) && ((cy >= 0) && (cy <= (MAPCHIP_COAT_HNUM - 1))))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cx == MAPCHIP_COAT_WNUM) && ((cy >= 0) && (cy <= (MAPCHIP_COAT_HNUM - 1))))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cy == -1) && ((cx >= 0) && (cx <= (MAPCHIP_COAT_WNUM - 1))))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cy == (MAPCHIP_COAT_HNUM - 1)) && ((cx >= 0) && (cx <= MAPCHIP_COAT_WNUM)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            // Corner pieces on the four coat corner tiles, some nudged by one or two pixels.
            if ((cx == 0) && (cy == 0))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 14, 11, 0, this.camera_pos[0] - 2, this.camera_pos[1] + 1, false, 0);
            }
            else if ((cx == 0) && (cy == (MAPCHIP_COAT_HNUM - 1)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 11, 8, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cx == (MAPCHIP_COAT_WNUM - 1)) && (cy == 0))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 13, 10, 0, this.camera_pos[0], this.camera_pos[1] + 2, false, 0);
            }
            else if ((cx == (MAPCHIP_COAT_WNUM - 1)) && (cy == (MAPCHIP_COAT_HNUM - 1)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 12, 9, 0, this.camera_pos[0] + 2, this.camera_pos[1] + 1, false, 0);
            }
            // Halfway line on row HNUM/2 - 1, which is row 7 with the default 16 rows.
            if ((cy == ((MAPCHIP_COAT_HNUM / 2) - 1)) && ((cx >= 0) && (cx <= (MAPCHIP_COAT_WNUM - 1))))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            // Centre circle pieces on the four tiles around (WNUM/2, HNUM/2): columns 4 and 5 and
            // rows 7 and 8 with the defaults.
            if ((cy == (MAPCHIP_COAT_HNUM / 2)) && (cx == ((MAPCHIP_COAT_WNUM / 2) - 1)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 15, 12, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cy == (MAPCHIP_COAT_HNUM / 2)) && (cx == (MAPCHIP_COAT_WNUM / 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 16, 13, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cy == ((MAPCHIP_COAT_HNUM / 2) - 1)) && (cx == (MAPCHIP_COAT_WNUM / 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x11, 14, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            else if ((cy == ((MAPCHIP_COAT_HNUM / 2) - 1)) && (cx == ((MAPCHIP_COAT_WNUM / 2) - 1)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x12, 15, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            // Goal-1 penalty box. Its sides are at columns WNUM/4 and WNUM*3/4 (2 and 8 with the
            // defaults) over rows 0..2, and its front edge is on row 2 between them. The two front
            // corners each get both pieces with fixed pixel offsets.
            if ((cx == (MAPCHIP_COAT_WNUM / 4)) && (cy == 2))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0] - 1, this.camera_pos[1] + 15, false, 0);
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0] + 1, this.camera_pos[1] + 15, false, 0);
            }
            else if ((cx == ((MAPCHIP_COAT_WNUM * 3) / 4)) && (cy == 2))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0] - 1, this.camera_pos[1] + 15, false, 0);
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, (this.camera_pos[0] - 1) + 1 - STEP_H, (this.camera_pos[1] + 15) - 15, false, 0);
            }
            else if (((cx == (MAPCHIP_COAT_WNUM / 4)) || (cx == ((MAPCHIP_COAT_WNUM * 3) / 4))) && ((cy >= 0) && (cy <= 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0] + 15, this.camera_pos[1] + 7, false, 0);
            }
            else if (((cx >= (MAPCHIP_COAT_WNUM / 4)) && (cx <= ((MAPCHIP_COAT_WNUM * 3) / 4))) && (cy == 2))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0] - 15, this.camera_pos[1] + 7, false, 0);
            }
            // The goal-1 goal area uses fixed columns 4 and 7 for its sides and columns 4..6 for
            // its front on row 0, not values derived from MAPCHIP_COAT_WNUM.
            if ((cx == 4) || (cx == 7))
            {
                if (cy == 0)
                {
                    this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
                }
            }
            if (((cx >= 4) && (cx <= 6)) && (cy == 0))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            // The goal-2 penalty box mirrors goal 1: its front edge is on row HNUM - 3 (13 with
            // the defaults) and its sides cover rows HNUM-2 and HNUM-1.
            if ((cx == (MAPCHIP_COAT_WNUM / 4)) && (cy == ((MAPCHIP_COAT_HNUM - 1) - 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, (this.camera_pos[0] - 1) + 30, (this.camera_pos[1] + 15) - 15, false, 0);
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0] + 1, this.camera_pos[1] + 15, false, 0);
            }
            else if ((cx == ((MAPCHIP_COAT_WNUM * 3) / 4)) && (cy == ((MAPCHIP_COAT_HNUM - 1) - 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, ((this.camera_pos[0] - 1) + 30) - 2, ((this.camera_pos[1] + 15) - 15) + 1, false, 0);
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, ((this.camera_pos[0] - 1) + 1) - STEP_H, (this.camera_pos[1] + 15) - 15, false, 0);
            }
            else if (((cx == (MAPCHIP_COAT_WNUM / 4)) || (cx == ((MAPCHIP_COAT_WNUM * 3) / 4))) && ((cy >= (MAPCHIP_COAT_HNUM - 2)) && (cy <= (MAPCHIP_COAT_HNUM - 1))))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, (this.camera_pos[0] + 15) - 4, (this.camera_pos[1] + 7) + 2, false, 0);
            }
            else if (((cx >= (MAPCHIP_COAT_WNUM / 4)) && (cx <= ((MAPCHIP_COAT_WNUM * 3) / 4))) && (cy == ((MAPCHIP_COAT_HNUM - 1) - 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, ((this.camera_pos[0] - 15) - 1) + 2, (this.camera_pos[1] + 7) + 1, false, 0);
            }
            // Goal-2 goal area: side pieces on row HNUM - 1 and the front on row HNUM - 2, again
            // on fixed columns.
            if ((cx == 4) || (cx == 7))
            {
                if (cy == (MAPCHIP_COAT_HNUM - 1))
                {
                    this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 20, 0x11, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
                }
            }
            if (((cx >= 4) && (cx <= 6)) && (cy == (MAPCHIP_COAT_HNUM - 2)))
            {
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x13, 0x10, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
            // Goal-1 bar piece on row 2. Whether the current tile is column WNUM/2 - 1 or WNUM/2,
            // the piece is anchored at column WNUM/2 - 1's camera position, and camera_pos is
            // restored afterwards.
            if (((cx == ((MAPCHIP_COAT_WNUM / 2) - 1)) || (cx == (MAPCHIP_COAT_WNUM / 2))) && (cy == 2))
            {
                if (cx == (MAPCHIP_COAT_WNUM / 2))
                {
                    Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
                }
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, BAR_H, 18, 0, this.camera_pos[0] + 27, this.camera_pos[1], false, 0);
                camera_pos[0] = old_camera_pos[0];
                camera_pos[1] = old_camera_pos[1];
            }
            // Second goal-1 bar piece, anchored at column WNUM/2 from either that tile or the one
            // to its right.
            if (((cx == (MAPCHIP_COAT_WNUM / 2)) || (cx == ((MAPCHIP_COAT_WNUM / 2) + 1))) && (cy == 2))
            {
                if (cx == (MAPCHIP_COAT_WNUM / 2))
                {
                    Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[address_y][address_x], camera_pos);
                }
                if (cx == ((MAPCHIP_COAT_WNUM / 2) + 1))
                {
                    Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
                }
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x16, 0x13, 0, this.camera_pos[0] + 27, this.camera_pos[1], false, 0);
                camera_pos[0] = old_camera_pos[0];
                camera_pos[1] = old_camera_pos[1];
            }
            // Goal-2 bar pieces on row HNUM - 3, anchored in the same way as the goal-1 pieces.
            if (((cx == ((MAPCHIP_COAT_WNUM / 2) - 1)) || (cx == (MAPCHIP_COAT_WNUM / 2))) && (cy == (MAPCHIP_COAT_HNUM - 3)))
            {
                if (cx == (MAPCHIP_COAT_WNUM / 2))
                {
                    Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
                }
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x17, 20, 0, (this.camera_pos[0] + 1) + 2, (this.camera_pos[1] + 7) + 1, false, 0);
                camera_pos[0] = old_camera_pos[0];
                camera_pos[1] = old_camera_pos[1];
            }
            if (((cx == (MAPCHIP_COAT_WNUM / 2)) || (cx == ((MAPCHIP_COAT_WNUM / 2) + 1))) && (cy == (MAPCHIP_COAT_HNUM - 3)))
            {
                if (cx == (MAPCHIP_COAT_WNUM / 2))
                {
                    Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[address_y][address_x], camera_pos);
                }
                if (cx == ((MAPCHIP_COAT_WNUM / 2) + 1))
                {
                    Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
                }
                this.apdat_.InsertGameObject(8, 0, this.camera_pos[1] + 1, 0x18, BAR_H, 0, (this.camera_pos[0] + 15) + 4 + 2 - 3, (this.camera_pos[1] + 7) + 1 - 7, false, 0);
                camera_pos[0] = old_camera_pos[0];
                camera_pos[1] = old_camera_pos[1];
            }
            camera_pos[0] = old_camera_pos[0];
            camera_pos[1] = old_camera_pos[1];
        }

        /// <summary>
        /// Draws an 80 by 40 mini-map straight to g at the view's bottom-right, 6 pixels in from
        /// the edges and to the left of the side soft area. RateConvert pairs field z 900 with the
        /// right edge mapX + mapW and z -900 with mapX, and field x -450..450 with mapY..mapY +
        /// mapH.
        /// </summary>
        public void Draw_miniMap(Graphics g)
        {
            int sideWidth = GameView.GetInstance().GetSideSoftWidth();
            int mapW = 80;
            int mapH = 40;
            int mapX = ((SoccerForm.VIEW_X + SoccerForm.VIEW_W) - 6) - mapW - sideWidth;
            int mapY = (SoccerForm.VIEW_Y + SoccerForm.VIEW_H) - 6 - mapH;
            g.DrawImage(apdat_.resCom2_.img[92], (float)mapX, (float)mapY);
            int drawx;
            int drawy;
            int t;
            int p;
            // Teams are drawn from last to first, so team 0's dots end up on top. Each dot is a 4
            // by 4 cut of image 93 taken at source x t * 5.
            for (t = udat_.teams_.Length - 1; t >= 0; t--)
            {
                for (p = 0; p < udat_.teams_[t].players_.Length; p++)
                {
                    Player player = udat_.teams_[t].players_[p];
                    drawx = (int)GameUtil.RateConvert(player.pos_.z_, 900f, -900f, (float)(mapX + mapW), (float)mapX, false);
                    drawy = (int)GameUtil.RateConvert(player.pos_.x_, -450f, 450f, (float)mapY, (float)(mapY + mapH), false);
                    g.DrawImage(apdat_.resCom2_.img[93], (float)(drawx - 2), (float)(drawy - 2), 0 + (t * 5), 0, 4, 4);
                }
            }
            // Debug overlay of each team's fPos_ box, centred at fPos_[1] (z) and fPos_[0] (x).
            // fPos_[2] is scaled over 900 to a height and fPos_[3] over 1800 to a width. Team 0 is
            // drawn in yellow and the others in red.
            if (SoccerForm.SHOW_DEBUGDRAW2 == 1)
            {
                for (t = 0; t < udat_.teams_.Length; t++)
                {
                    if (t == 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0));
                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(0xff, 0, 0));
                    }
                    drawx = (int)GameUtil.RateConvert(udat_.teams_[t].fPos_[1], 900f, -900f, (float)(mapX + mapW), (float)mapX, false);
                    drawy = (int)GameUtil.RateConvert(udat_.teams_[t].fPos_[0], -450f, 450f, (float)mapY, (float)(mapY + mapH), false);
                    int rectH = (int)GameUtil.RateConvert(udat_.teams_[t].fPos_[2], 0f, 900f, 0f, (float)mapH, false);
                    int rectW = (int)GameUtil.RateConvert(udat_.teams_[t].fPos_[3], 0f, 1800f, 0f, (float)mapW, false);
                    g.DrawRect(drawx - (rectW / 2), drawy - (rectH / 2), rectW, rectH);
                }
            }
            // The ball is drawn last, from source x 10 of the same image, so it sits above every
            // player dot.
            Ball ball = udat_.ball_;
            drawx = (int)GameUtil.RateConvert(ball.pos_.z_, 900f, -900f, (float)(mapX + mapW), (float)mapX, false);
            drawy = (int)GameUtil.RateConvert(ball.pos_.x_, -450f, 450f, (float)mapY, (float)(mapY + mapH), false);
            g.DrawImage(apdat_.resCom2_.img[93], (float)(drawx - 2), (float)(drawy - 2), 10, 0, 4, 4);
        }

        /// <summary>
        /// Queues the eight parts of each goal at camera positions offset from the goal mouth
        /// points GOAL1 and GOAL2. Example for goal-1 part 0: it is drawn at anchor + (-25 - 13,
        /// -12 + 17) = anchor + (-38, 5), with depth key anchor y + 5 - 5 = anchor y.
        /// </summary>
        public void Draw_goal(Graphics g)
        {
            int dx = -13;
            int dy = 17;
            // GOAL1 holds a single point, so after this loop camera_pos is that point's camera
            // position, the anchor used below.
            for (int k = 0; k < GOAL1.Length; k++)
            {
                Camera.ConvertScreenToCamera(GOAL1[k], camera_pos);
            }
            for (int i = 0; i < GOAL1_PARTS_POS.Length; i++)
            {
                int drawx = camera_pos[0] + GOAL1_PARTS_POS[i][0] + dx;
                int drawy = camera_pos[1] + GOAL1_PARTS_POS[i][1] + dy;
                int ypos = camera_pos[1] + GOAL1_PARTS_POS[i][1] + dy + GOAL1_PARTS_GRA[i][2];
                apdat_.InsertGameObject(8, 0, ypos, GOAL1_PARTS_GRA[i][0], GOAL1_PARTS_GRA[i][1], 0, drawx, drawy, false, 0);
            }
            dx = 12;
            dy = 1;
            for (int k = 0; k < GOAL2.Length; k++)
            {
                Camera.ConvertScreenToCamera(GOAL2[k], camera_pos);
            }
            for (int i = 0; i < GOAL2_PARTS_POS.Length; i++)
            {
                int drawx = camera_pos[0] + GOAL2_PARTS_POS[i][0] + dx;
                int drawy = camera_pos[1] + GOAL2_PARTS_POS[i][1] + dy;
                int ypos = camera_pos[1] + GOAL2_PARTS_POS[i][1] + dy + GOAL2_PARTS_GRA[i][2];
                apdat_.InsertGameObject(8, 0, ypos, GOAL2_PARTS_GRA[i][0], GOAL2_PARTS_GRA[i][1], 0, drawx, drawy, false, 0);
            }
        }

        /// <summary>
        /// Draws 4 by 4 red squares straight to g at each goal's four floor corners, converting
        /// them from global to camera space on every call.
        /// </summary>
        public void Draw_goalPoint(Graphics g)
        {
            for (int i = 0; i < GOAL1_GLOBAL_POS.Length; i++)
            {
                Camera.ConvertGlobalToCamera(GOAL1_GLOBAL_POS[i], GOAL1_CAMERA_POS[i]);
                Camera.ConvertGlobalToCamera(GOAL2_GLOBAL_POS[i], GOAL2_CAMERA_POS[i]);
            }
            int size = 4;
            g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
            for (int i = 0; i < GOAL1_CAMERA_POS.Length; i++)
            {
                g.FillRect(GOAL1_CAMERA_POS[i][0] - (size / 2), GOAL1_CAMERA_POS[i][1] - (size / 2), size, size);
                g.FillRect(GOAL2_CAMERA_POS[i][0] - (size / 2), GOAL2_CAMERA_POS[i][1] - (size / 2), size, size);
            }   
        }

        /// <summary>
        /// Queues each map object that overlaps the view. Its depth key is the bottom of its image
        /// (camera y plus image height), so objects sort by their base.
        /// </summary>
        public void Draw_mapobject(Graphics g)
        {
            for (int i = 0; i < mapObjects_.Length; i++)
            {
                Camera.ConvertScreenToCamera(mapObjects_[i].spos_, camera_pos);
                Image img = apdat_.resMapObject_.img[mapObjects_[i].img_];
                if (!GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1], img.GetWidth(), img.GetHeight(),
                        SoccerForm.VIEW_X, SoccerForm.VIEW_Y, SoccerForm.VIEW_W, SoccerForm.VIEW_H, false))
                {
                    continue;
                }
                apdat_.InsertGameObject(7, 0, camera_pos[1] + img.GetHeight(), mapObjects_[i].img_, 0, 0, camera_pos[0], camera_pos[1], false, 0);
            }
        }

        /// <summary>
        /// Only part 3, the far top piece in GOAL_PARTS_NAME order, can get a depth. When the
        /// ball's z is below goal 1's back edge GOAL1_GLOBAL_POS[2].z_ (-950), it returns the
        /// ball's camera y minus 1; in every other case it returns 0. Example: a ball at z -960
        /// with camera y 200 returns 199.
        /// </summary>
        public int GetGoalPartsDepth(int parts_id)
        {
            if (parts_id == 3)
            {
                if (udat_.ball_.pos_.z_ < GOAL1_GLOBAL_POS[2].z_)
                {
                    return udat_.ball_.camera_pos_[1] - 1;
                }
            }
            return 0;
        }
    }
}
