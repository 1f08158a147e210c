/*
 * Implements an on-device debug screen that lets a tester browse and edit live game state through
 * three modes: parameters, game parameters and window tests. Each mode is a set of numbered pages
 * of rows. Update cycles the mode and routes input to Update_param, Update_gameParam or
 * Update_window. In each of these, state_ is the page and select_ is the highlighted row; row 0
 * steps between pages, and other rows change values, fire actions or switch forms. Draw follows
 * the same mode and page to render the rows, with helpers that paint the court evaluation grid,
 * goal parts and a test player sprite. Most edits write straight into shared game objects and
 * static tables, and most one-shot cheats are guarded by static flags that only go from 0 to 1
 * here.
 */
namespace form
{
	using Vector3D = bririlin.unity.m3d4.util3d.Vector3D;
	using JTool = java.util.JTool;
	using Vector = java.util.Vector;
	using Font = bririlin.unity.ui.Font;
	using Graphics = bririlin.unity.ui.Graphics;
	using Image = bririlin.unity.ui.Image;
	using SoundPlayer = bririlin.unity.ui.SoundPlayer;
	using BitUtil = bririlin.unity.util.BitUtil;
	using Log = bririlin.unity.util.Log;
	using StringUtil = bririlin.unity.util.StringUtil;
	using AppData = main.AppData;
	using Ball = game.Ball;
	using Camera = game.Camera;
	using GameUtil = game.GameUtil;
	using Map = game.Map;
	using MapMain = game.MapMain;
	using Player = game.Player;
	using Team = game.Team;
	using UserData = game.UserData;
	using data;

	/// <summary>
	/// デバッグ用フォームクラス
	/// </summary>
	public class DebugForm : MyFormBase
	{
		// ////////////////////////////////////////////////////////////////
		// クラス変数(以下、変数。)
		// ////////////////////////////////////////////////////////////////
		// ========================================
		/// <summary>モード(parameta)</summary>
		private const int MODE_PARAM = 0;
		/// <summary>モード(gameParam)</summary>
		private const int MODE_GAMEPARAM = 1;
		/// <summary>モード(window)</summary>
		private const int MODE_WINDOW = 2;
		/// <summary>tpphist表示数</summary>
		public const int TPP_DISPMAX = 13;
		/// <summary>フィールド変数index1</summary>
		private const int PARAM_1 = 1;
		/// <summary>フィールド変数index2</summary>
		private const int PARAM_2 = 2;
		/// <summary>フィールド変数index3</summary>
		private const int PARAM_3 = 3;
		/// <summary>フィールド変数index4</summary>
		private const int PARAM_4 = 4;
		/// <summary>フィールド変数index6</summary>
		private const int PARAM_6 = 6;
		/// <summary>フィールド変数index9</summary>
		private const int PARAM_9 = 9;
		/// <summary>フィールド変数index-TeamPlayer</summary>
		private const int PARAM_TEAMPLAYER = 11;

		/// <summary>ユーザーデータ</summary>
		private game.UserData udat_;

		/// <summary>モード</summary>
		public int mode;

		/// <summary>ページ</summary>
		public int state_;

		/// <summary>選択中の項目</summary>
		public int select_;

		/// <summary>フレームカウンタ</summary>
		public int frame_;
		/// <summary>コート評価表示のチーム</summary>
		public static int COATEVA_TEAM_ID;
		/// <summary>コート評価表示の選手</summary>
		public static int COATEVA_PLAYER_ID;
		/// <summary>表示するコート評価の種類</summary>
		public static int COATEVA_ROOT_INDEX;
		/// <summary>コート評価の枠線表示</summary>
		public static int COATEVA_WAKU;
		/// <summary>確認用データインデックス</summary>
		public static int CH_DATA_INDEX;

		/// <summary>確認用データインデックス2</summary>
		public static int CH_DATA_INDEX2;

		/// <summary>フォーメーション範囲のワールド座標</summary>
		public Vector3D[] formationRect_global_pos;

		/// <summary>フォーメーション範囲の画面座標</summary>
		public int[][] formationRect_camera_pos;

		/// <summary>ボディのスプライト</summary>
		public int PLAYER_BODY;

		/// <summary>顔のスプライト</summary>
		public int PLAYER_FACE = 300;

		/// <summary>選手のスプライト</summary>
		public int PLAYER_SEB;

		/// <summary>選手の方向</summary>
		public int PLAYER_DIRECT = 1;

		/// <summary>選手のフレーム</summary>
		public int PLAYER_FRAME;

		/// <summary>選手のチーム</summary>
		public int PLAYER_TEAM;

		/// <summary>選手のアニメ</summary>
		public int PLAYER_ANIME = 1;

		/// <summary>ボールを表示</summary>
		public int BALL;

		/// <summary>選手のエフェクト</summary>
		public int PLAYER_EFINDEX;
		/// <summary>表示確認用の選手</summary>
		public Player temp_player = new Player(0);
		/// <summary>オン・オフの表示文字</summary>
		internal string[] on_off = new string[] { "off", "on", "on2" };
		/// <summary>方向の表示文字</summary>
		internal string[] str_direct = new string[] { "↑", "→", "↓", "←" };
		/// <summary>枠の表示文字</summary>
		internal string[] waku = new string[] { "○", "×" };
		/// <summary>選手パラメータの表示文字</summary>
		internal string[] player_param = new string[11];
		/// <summary>描画順のソート用</summary>
		private Vector sortDraw = new Vector();

		/// <summary>カメラ位置</summary>
		private int[] camera_pos = new int[2];

		/// <summary>影の表示</summary>
		public int SHADOW;

		/// <summary>表示するゴール</summary>
		public int GOAL;
		/// <summary>ゴールパーツの位置</summary>
		public int GOAL_INDEX;

		// /test用変数
		/// <summary>チーム1のチーム</summary>
		public int TEST_P1_TEAM;

		/// <summary>チーム1の戦力値</summary>
		public int TEST_P1_POTENTIAL;

		/// <summary>チーム1の形</summary>
		public int TEST_P1_FORMATION;

		/// <summary>チーム2の戦力値</summary>
		public int TEST_P2_POTENTIAL;

		/// <summary>チーム2のチーム</summary>
		public int TEST_P2_TEAM = 1;

		/// <summary>チーム2の形</summary>
		public int TEST_P2_FORMATION;

		/// <summary>テスト遷移先</summary>
		public static int TEST_STATE = 0;

		/// <summary>テスト用スタジアム</summary>
		public int TEST_STADIUM;

		/// <summary>テスト用グラウンド</summary>
		public int TEST_GROUND;

		/// <summary>テスト用スコア</summary>
		public static int[] debug_testscore = new int[2];

		/// <summary>テスト用スコアベクトル</summary>
		public static Vector debug_scorevec = new Vector();

		// /checkMode用変数
		/// <summary>変数BGMIndex</summary>
		public int ch_bgmIndex;

		/// <summary>変数SEIndex</summary>
		public int ch_seIndex;

		/// <summary>変数BGM音量</summary>
		public int ch_bgmVolumeIndex;

		/// <summary>変数SE音量</summary>
		public int ch_seVolumeIndex;

		/// <summary>変数フォーメーション</summary>
		public int ch_formationId;

		/// <summary>変数攻めのタイプ</summary>
		public int ch_ameftoId;

		/// <summary>変数シーン切り替え</summary>
		public int ch_sChangeId;

		/// <summary>変数キック音</summary>
		public int[] ch_kickSound = new int[5];

		/// <summary>変数シュート音</summary>
		public int[] ch_shootSound = new int[2];

		/// <summary>ファンMAX用フラグ</summary>
		public static int max_fan;

		/// <summary>応援MAX用フラグ</summary>
		public static int max_assist;

		/// <summary>知名度MAX用フラグ</summary>
		public static int max_nameValue;

		/// <summary>選手のフルチェック用フラグ. </summary>
		public static int flg_playerAll;

		/// <summary>選手のLvMAXチェック用フラグ. </summary>
		public static int flg_playerLvMax;

		/// <summary>選手のトレーニングポイントMAXチェック用フラグ. </summary>
		public static int flg_playerTPMax;

		/// <summary>フォーメーション表示数用フラグ. </summary>
		public static int flg_formationMax;

		/// <summary>総合力のMAX用. </summary>
		public static int flg_warPMax;

		/// <summary>研究ポイントMAX用. </summary>
		public static int flg_researchPointMax;

		/// <summary>負荷チェック用. </summary>
		public static int flg_loadCheck;

		/// <summary>メニューを全部開ける. </summary>
		public static int flg_menuOpen;

		/// <summary>リーグ戦LvMAXチェック</summary>
		public static int flg_leagueMax;

		/// <summary>クエストマッチLvMAXチェック</summary>
		public static int flg_qmMax;

		/// <summary>トレーニングLvMAXチェック</summary>
		public static int flg_trainingMax;

		/// <summary>ファン活動LvMAXチェック</summary>
		public static int flg_fanPMax;

		/// <summary>トレードMAXチェック</summary>
		public static int flg_tradeMax;

		/// <summary>施設MAXチェック</summary>
		public static int flg_tenantMax;

		/// <summary>スポンサーMAXチェック</summary>
		public static int flg_sponsorMax;

		/// <summary>監督MAXチェック</summary>
		public static int flg_svisorMax;

		/// <summary>監督のLvMAXチェック</summary>
		public static int flg_LVMAX_svisor;

		/// <summary>ファン活動のRANK用</summary>
		public static int flg_LVMAX_fanAct;

		/// <summary>スポンサー満足度用</summary>
		public static int flg_LVMAX_sponsor;

		/// <summary>施設のLVMAXチェック</summary>
		public static int flg_LVMAX_tenant;

		/// <summary>年別記録の表示インデックス</summary>
		public static int tpp_index;

		/// <summary>対戦記録のスクロール位置</summary>
		public int tpp_scrollValue_;
		private int vCH_DATA_INDEX;

		/// <summary>ボーナス表示用インデックス. </summary>
		public static int chFanBonusIndex;

		/// <summary>新聞チェック用インデックス. </summary>
		public static int ch_news;

		/// <summary>変数会話文. </summary>
		public static int ch_talks;

		/// <summary>変数イベントメッセージ. </summary>
		public static int ch_eventMsgs;

		/// <summary>ゲーム要素のチェック. </summary>
		public static int ch_elements;

		/// <summary>ポップアップチェック. </summary>
		public static int ch_popUp;

		// フキダシのチェック
		/// <summary>フキダシのインデックス. </summary>
		private int fukidashiIndex_;

		/// <summary>フキダシのキモチ. </summary>
		private int fukidashiFeel_;

		// //////////////////////////////////////////////////////////////// 
		// クラスメソッド(以下、メソッド。)
		// //////////////////////////////////////////////////////////////// 
		// ******************************************************************** 
		// フォームクラスの生成処理。
		// ******************************************************************** 
		/// <summary>コンストラクタ</summary>
		public DebugForm() : base(5)
		{
		}

		// ******************************************************************** 
		// フォームクラスの初期化処理。
		// ******************************************************************** 
		/// <summary>初期化</summary>
		/// <returns>初期化できたら true</returns>
		public override bool Init()
		{
			// 下層クラスのメソッドを実行
			base.Init();
			// Caches the UserData instance that every page reads and edits. The Update and Draw
			// methods dereference udat_ without null checks, so Init must run before either of
			// them.
			udat_ = UserData.GetInstance();

			// 左右のソフトラベルを設定
			SetSoftLabel(AppData.softLabels_[6], AppData.softLabels_[2], null, null);

			// The form always opens in parameter mode. Update's mode key then cycles param →
			// gameParam → window → param.
			mode = MODE_PARAM;

			// 変数の生成と初期化
			formationRect_global_pos = new Vector3D[4];
			// The four corner vectors are allocated once here and refilled by Draw_moveArea on
			// each call, so that method depends on Init having run.
			for (int i = 0; i < formationRect_global_pos.Length; i++)
			{
				formationRect_global_pos[i] = new Vector3D();
			}
			// Holds one screen x,y pair per corner of formationRect_global_pos; Draw_moveArea
			// fills both arrays together.
			formationRect_camera_pos = JTool.MakeArray<int[][]>(4, 2);

			// Seeds the test-match potential and formation fields from teams TEST_P1_TEAM (0) and
			// TEST_P2_TEAM (1), so gameParam page 4 starts with those teams' real values.
			UpdateTestParam();

			// Sound
			this.ch_bgmVolumeIndex = apdat_.sysSave_.ints[3];
			// Together with the BGM line above, this mirrors the saved volume steps from
			// sysSave_.ints slots 3 and 4. These are the same slots gameParam page 3 writes back
			// when a volume picker changes.
			this.ch_seVolumeIndex = apdat_.sysSave_.ints[4];

			// Key
			this.ch_kickSound[0] = Ball.SOUND_PASS[0] - 8;
			// The kick pickers keep sound ids 8 lower than Ball stores them, so picker indices
			// start at 0; gameParam page 3 adds 8 back when it writes them to Ball. Pass entries
			// 0, 2, 3 and 5 feed picker slots 0–3, and SOUND_HEAD feeds slot 4.
			this.ch_kickSound[1] = Ball.SOUND_PASS[2] - 8;
			this.ch_kickSound[2] = Ball.SOUND_PASS[3] - 8;
			this.ch_kickSound[3] = Ball.SOUND_PASS[5] - 8;
			this.ch_kickSound[4] = Ball.SOUND_HEAD - 8;

			// The form opens on page 10 of param mode. The first mode change resets state_ to 0,
			// so this page is reached again only by paging.
			this.state_ = 10;

			return true;
		}

		// ******************************************************************** 
		// フォームクラスの終了処理。
		// ******************************************************************** 
		/// <summary>終了処理</summary>
		/// <returns>終了できれば true</returns>
		public override bool Finish()
		{
			// This form holds no resources of its own to release, so finishing always succeeds.
			return true;
		}

		// ******************************************************************** 
		// フォームクラスの更新処理。
		// ******************************************************************** 
		/// <summary>更新処理</summary>
		/// <returns>処理値</returns>
		public override bool Update()
		{

			// クロック
			this.frame_ = (this.frame_ + 1) % int.MaxValue;
			// Key code 1 or soft label 6 cycles the mode with wraparound (2 → 0). The page and row
			// are reset because the modes have different page counts (12, 7 and 6), and an old
			// state_ could fall outside the new mode's range.
			if ((this.canvas_.CheckKeyPulse(1)) || (this.apdat_.IsPushSoftLabel(6)))
			{
				this.mode = (this.mode + 1) % 3;
				this.state_ = 0;
				this.select_ = 0;
			}

			// parameta
			if (this.mode == MODE_PARAM)
			{
				// Only the active mode's handler runs. A handler returns early with the result of
				// formMan_.Pop or Push when it leaves the screen, but Update ignores that value
				// and always returns true.
				this.Update_param();
			}
			else if (this.mode == MODE_GAMEPARAM)
			{
				this.Update_gameParam();
			}
			else if (this.mode == MODE_WINDOW)
			{
				this.Update_window();
			}

			return true;
		}

		// ******************************************************************** 
		// Debugメソッド Param
		// ******************************************************************** 
		/// <summary>パラメータ確認モードの更新</summary>
		/// <returns>処理値</returns>
		public bool Update_param()
		{
			// Pages run 0–11, and PARAM_TEAMPLAYER (11) is the last. On every page, row 0 steps
			// the page with keys 65536 and 262144 and also advances on a 1048576 pulse, wrapping
			// as (state_ ± 1 + 12) % 12. For example, stepping back from page 0 gives 11.
			int STATE_NUM = 12;
			if (this.state_ == 0)
			{
				// Page 0 has four rows: 0 page, 1 team, 2 evaluation kind, 3 grid lines.
				int SELECT_NUM = 4;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					// Adding SELECT_NUM before the modulo keeps the result non-negative: stepping
					// back from row 0 gives (0 - 1 + 4) % 4 = 3.
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The team index flips between 0 and 1. Draw_coatEva reads
						// teams_[COATEVA_TEAM_ID] as the chosen team and treats the other as the
						// opponent.
						DebugForm.COATEVA_TEAM_ID = 1 - DebugForm.COATEVA_TEAM_ID;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.COATEVA_TEAM_ID = 1 - DebugForm.COATEVA_TEAM_ID;
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// There are nine evaluation tables, 0–8, matching the nine branches in
						// Draw_coatEva and the nine names drawn on this page. For example, 8
						// stepped forward wraps to 0.
						DebugForm.COATEVA_ROOT_INDEX = (DebugForm.COATEVA_ROOT_INDEX - 1 + 9) % 9;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.COATEVA_ROOT_INDEX = (DebugForm.COATEVA_ROOT_INDEX + 1 + 9) % 9;
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Value 0 draws grey cell outlines in Draw_coatEva and 1 hides them; the
						// page shows the state with the waku symbols ○ and ×.
						DebugForm.COATEVA_WAKU = 1 - DebugForm.COATEVA_WAKU;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.COATEVA_WAKU = 1 - DebugForm.COATEVA_WAKU;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					// Soft label 2 leaves the debug screen by popping it from the form stack. The
					// same exit check closes every page of every mode.
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 1)
			{
				// This page has no row navigation, so select_ keeps whatever value the previous
				// page left. Row 0 still pages, and rows 1 and up toggle Team.ch_ceva entries.
				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// コート評価の項目のオン・オフ
				for (int i = 0; i < Team.ch_ceva.Length; i++)
				{
					// Row i + 1 toggles Team.ch_ceva[i] between 0 and 1; for example, row 3 flips
					// entry 2.
					if (this.select_ == i + 1)
					{
						if (this.canvas_.CheckKeyRepeat(65536))
						{
							Team.ch_ceva[i] = 1 - Team.ch_ceva[i];
						}

						if (this.canvas_.CheckKeyRepeat(262144))
						{
							Team.ch_ceva[i] = 1 - Team.ch_ceva[i];
						}
					}
				}

				// Any left or right press on this page recomputes both teams' court evaluations so
				// the toggles take effect at once. This is skipped when no match teams exist.
				if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144))
				{
					if (this.udat_.teams_ != null)
					{
						this.udat_.teams_[0].Update_coatEva();
						this.udat_.teams_[1].Update_coatEva();
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 2)
			{
				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Flips the static CH_DATA_INDEX between 0 and 1. Row 2 cycles
						// CH_DATA_INDEX2 over 0–5.
						DebugForm.CH_DATA_INDEX = 1 - DebugForm.CH_DATA_INDEX;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.CH_DATA_INDEX = 1 - DebugForm.CH_DATA_INDEX;
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.CH_DATA_INDEX2 = (DebugForm.CH_DATA_INDEX2 - 1 + 6) % 6;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.CH_DATA_INDEX2 = (DebugForm.CH_DATA_INDEX2 + 1 + 6) % 6;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 3)
			{
				// The court size and goal-net count are captured before any edit, so the end of
				// this page can tell whether the court must be rebuilt.
				int beforeWNum = Map.MAPCHIP_COAT_WNUM;
				int beforeHNum = Map.MAPCHIP_COAT_HNUM;
				// The net count stays 0 when no map is loaded; the rebuild check below is skipped
				// in that case anyway.
				int beforeNetNum = 0;
				if (this.apdat_.map_ != null)
				{
					beforeNetNum = this.apdat_.map_.goalBackNetNum_;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Court width in chips is bounded below by 1 on decrease and above by 100
						// on increase through AppData's clamp helpers. Row 2 does the same for
						// height.
						Map.MAPCHIP_COAT_WNUM = AppData.ClampMin(Map.MAPCHIP_COAT_WNUM - 1, 1);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Map.MAPCHIP_COAT_WNUM = AppData.ClampMax(Map.MAPCHIP_COAT_WNUM + 1, 100);
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						Map.MAPCHIP_COAT_HNUM = AppData.ClampMin(Map.MAPCHIP_COAT_HNUM - 1, 1);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Map.MAPCHIP_COAT_HNUM = AppData.ClampMax(Map.MAPCHIP_COAT_HNUM + 1, 100);
					}
				}

				// カメラモードの切り替え
				if (this.select_ == 3 && this.canvas_.CheckKeyPulse(1048576))
				{
					// Rows 3–5 each set camera mode 0, 1 or 2 on a 1048576 pulse and then leave
					// the debug screen at once, so the rebuild check below is not reached in that
					// frame.
					this.apdat_.camera.ChangeMode(0);
					return this.formMan_.Pop();
				}

				if (this.select_ == 4 && this.canvas_.CheckKeyPulse(1048576))
				{
					this.apdat_.camera.ChangeMode(1);
					return this.formMan_.Pop();
				}

				if (this.select_ == 5 && this.canvas_.CheckKeyPulse(1048576))
				{
					this.apdat_.camera.ChangeMode(2);
					return this.formMan_.Pop();
				}

				if (this.select_ == 6 && this.apdat_.map_ != null)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The goal back-net count is held between 2 and 3. The row is ignored when
						// no map exists.
						this.apdat_.map_.goalBackNetNum_ = AppData.ClampMin(this.apdat_.map_.goalBackNetNum_ - 1, 2);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.apdat_.map_.goalBackNetNum_ = AppData.ClampMax(this.apdat_.map_.goalBackNetNum_ + 1, 3);
					}
				}

				// コートの大きさが変わったら作り直す
				if (this.apdat_.map_ != null)
				{
					// Any change to width, height or net count rebuilds the derived data in this
					// order: camera screen data, then the court lines, then every team's court
					// evaluation.
					if (beforeWNum != Map.MAPCHIP_COAT_WNUM || beforeHNum != Map.MAPCHIP_COAT_HNUM || beforeNetNum != this.apdat_.map_.goalBackNetNum_)
					{
						Camera.SetScreenData();
						this.apdat_.map_.SetCoatLine();
						for (int i = 0; i < this.udat_.teams_.Length; i++)
						{
							this.udat_.teams_[i].Init_coatEva();
						}
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 4)
			{
				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.COATEVA_TEAM_ID = 1 - DebugForm.COATEVA_TEAM_ID;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.COATEVA_TEAM_ID = 1 - DebugForm.COATEVA_TEAM_ID;
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The player index wraps over 0..10, using PARAM_TEAMPLAYER (11) as the
						// count; stepping back from 0 gives 10.
						DebugForm.COATEVA_PLAYER_ID = (DebugForm.COATEVA_PLAYER_ID - 1 + DebugForm.PARAM_TEAMPLAYER) % DebugForm.PARAM_TEAMPLAYER;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.COATEVA_PLAYER_ID = (DebugForm.COATEVA_PLAYER_ID + 1 + DebugForm.PARAM_TEAMPLAYER) % DebugForm.PARAM_TEAMPLAYER;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 5)
			{
				// This page has three rows: page, league update and team count. The third row only
				// displays a value.
				int SELECT_NUM = 3;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// リーグ更新
				if (this.select_ == 1 && this.canvas_.CheckKeyPulse(1048576))
				{
					// Each 1048576 pulse on row 1 advances the league by one League_update call.
					// Draw shows league_setu_ + 1 as the round number.
					this.udat_.League_update();
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 6)
			{
				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 7)
			{
				// This page has six rows: page, start match, and the two team potentials. Rows 4
				// and 5 only display.
				int SELECT_NUM = 6;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Row 1 changes the current form to the soccer form, which then uses the
						// potentials set on rows 2 and 3.
						this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Potentials move in steps of 100 within 0..1000. For example, 950 + 100
						// is held at 1000.
						this.udat_.gm_.team_potential_[0] = AppData.ClampMin(this.udat_.gm_.team_potential_[0] - 100, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.udat_.gm_.team_potential_[0] = AppData.ClampMax(this.udat_.gm_.team_potential_[0] + 100, 1000);
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.udat_.gm_.team_potential_[1] = AppData.ClampMin(this.udat_.gm_.team_potential_[1] - 100, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.udat_.gm_.team_potential_[1] = AppData.ClampMax(this.udat_.gm_.team_potential_[1] + 100, 1000);
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 8)
			{
				// This is the goal part editor for the match map. The rows are 1 goal, 2 part, 3 x
				// offset, 4 y offset and 5 depth, and Draw_goal previews each change.
				int SELECT_NUM = 6;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// GOAL flips between 0 and 1, choosing the GOAL1 or GOAL2 tables for the
						// rows below and for the preview.
						this.GOAL = 1 - this.GOAL;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.GOAL = 1 - this.GOAL;
					}
				}

				if (this.select_ == 2)
				{
					// The part index wraps over the length of GOAL1_PARTS_POS, whichever goal is
					// shown.
					int partsNum = Map.GOAL1_PARTS_POS.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.GOAL_INDEX = (this.GOAL_INDEX - 1 + partsNum) % partsNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.GOAL_INDEX = (this.GOAL_INDEX + 1 + partsNum) % partsNum;
					}
				}

				if (this.select_ == 3)
				{
					// pos refers to a row inside Map's static table, so the edits below change the
					// live part position in place without writing anything back.
					int[] pos = null;
					if (this.GOAL == 0)
					{
						pos = Map.GOAL1_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.GOAL == 1)
					{
						pos = Map.GOAL2_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// X and y offsets move by 1 within -1000..1000.
						pos[0] = AppData.ClampMin(pos[0] - 1, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						pos[0] = AppData.ClampMax(pos[0] + 1, 1000);
					}
				}

				if (this.select_ == 4)
				{
					int[] pos = null;
					if (this.GOAL == 0)
					{
						pos = Map.GOAL1_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.GOAL == 1)
					{
						pos = Map.GOAL2_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.canvas_.CheckKeyRepeat(65536))
					{
						pos[1] = AppData.ClampMin(pos[1] - 1, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						pos[1] = AppData.ClampMax(pos[1] + 1, 1000);
					}
				}

				if (this.select_ == 5)
				{
					// Depth is an int copied out of column 2 of the graphics table, so unlike pos
					// it has to be written back after editing.
					int depth = 0;
					if (this.GOAL == 0)
					{
						depth = Map.GOAL1_PARTS_GRA[this.GOAL_INDEX][2];
					}

					if (this.GOAL == 1)
					{
						depth = Map.GOAL2_PARTS_GRA[this.GOAL_INDEX][2];
					}

					if (this.canvas_.CheckKeyRepeat(65536))
					{
						depth = AppData.ClampMin(depth - 1, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						depth = AppData.ClampMax(depth + 1, 1000);
					}

					if (this.GOAL == 0)
					{
						Map.GOAL1_PARTS_GRA[this.GOAL_INDEX][2] = depth;
					}

					if (this.GOAL == 1)
					{
						Map.GOAL2_PARTS_GRA[this.GOAL_INDEX][2] = depth;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 9)
			{
				// GOAL_INDEX is shared with page 8, which bounds it by Map's table, so it is reset
				// here if it lies beyond the length of MapMain's table.
				if (this.GOAL_INDEX >= MapMain.GOAL1_PARTS_POS.Length)
				{
					this.GOAL_INDEX = 0;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.GOAL = 1 - this.GOAL;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.GOAL = 1 - this.GOAL;
					}
				}

				if (this.select_ == 2)
				{
					// This is the same editor as page 8, but it works on the MapMain goal tables
					// that Draw_goalMini previews.
					int partsNum = MapMain.GOAL1_PARTS_POS.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.GOAL_INDEX = (this.GOAL_INDEX - 1 + partsNum) % partsNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.GOAL_INDEX = (this.GOAL_INDEX + 1 + partsNum) % partsNum;
					}
				}

				if (this.select_ == 3)
				{
					int[] pos = null;
					if (this.GOAL == 0)
					{
						pos = MapMain.GOAL1_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.GOAL == 1)
					{
						pos = MapMain.GOAL2_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.canvas_.CheckKeyRepeat(65536))
					{
						pos[0] = AppData.ClampMin(pos[0] - 1, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						pos[0] = AppData.ClampMax(pos[0] + 1, 1000);
					}
				}

				if (this.select_ == 4)
				{
					int[] pos = null;
					if (this.GOAL == 0)
					{
						pos = MapMain.GOAL1_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.GOAL == 1)
					{
						pos = MapMain.GOAL2_PARTS_POS[this.GOAL_INDEX];
					}

					if (this.canvas_.CheckKeyRepeat(65536))
					{
						pos[1] = AppData.ClampMin(pos[1] - 1, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						pos[1] = AppData.ClampMax(pos[1] + 1, 1000);
					}
				}

				if (this.select_ == 5)
				{
					int depth = 0;
					if (this.GOAL == 0)
					{
						depth = MapMain.GOAL1_PARTS_GRA[this.GOAL_INDEX][2];
					}

					if (this.GOAL == 1)
					{
						depth = MapMain.GOAL2_PARTS_GRA[this.GOAL_INDEX][2];
					}

					if (this.canvas_.CheckKeyRepeat(65536))
					{
						depth = AppData.ClampMin(depth - 1, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						depth = AppData.ClampMax(depth + 1, 1000);
					}

					if (this.GOAL == 0)
					{
						MapMain.GOAL1_PARTS_GRA[this.GOAL_INDEX][2] = depth;
					}

					if (this.GOAL == 1)
					{
						MapMain.GOAL2_PARTS_GRA[this.GOAL_INDEX][2] = depth;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 10)
			{
				// This page has rows 0..10 (PARAM_TEAMPLAYER gives the count 11): page, load
				// check, FPS, news, talk, event message, popup, open all, salary max, balloon text
				// and feeling.
				int SELECT_NUM = DebugForm.PARAM_TEAMPLAYER;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// 負荷チェック
				if (this.select_ == 1)
				{
					// flg_loadCheck only goes from 0 to 1. Comparing it with the value read before
					// the key check makes the bulk setup below run once, on the first press. The
					// gameParam page shares this flag, so whichever runs first blocks the other.
					int before = DebugForm.flg_loadCheck;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_loadCheck = 1;
					}

					if (before != DebugForm.flg_loadCheck)
					{
						for (int t = 0; t < this.udat_.tenants_.Length; t++)
						{
							// Each tenant is reset from its TENANT_ROOT entry, built with argument
							// 6 and put into state 1.
							this.udat_.tenants_[t].Init(TenantData.TENANT_ROOT[t]);
							this.udat_.tenants_[t].BuildTenant(6);
							this.udat_.tenants_[t].ChangeState(1);
						}

						// Players are hired in array order, skipping any whose flag_ has bit 12
						// set, until the member list holds 30. If 30 are already hired, nobody is
						// added.
						for (int p = 0; p < this.apdat_.pData_.Length; p++)
						{
							if (this.udat_.memberPDataist_.Size() >= 30)
							{
								break;
							}

							PlayerData pData = this.apdat_.pData_[p];
							if (BitUtil.Check(pData.flag_, 12))
							{
								continue;
							}

							PlayerData.Employ(p);
						}

						// Adds 10000 to every research category once.
						for (int r = 0; r < this.udat_.researchPoint_.Length; r++)
						{
							this.udat_.AddResearchPoint(r, 10000);
						}

						// Team 0's stadium becomes 2, and the training area root count and level
						// each rise by one, capped at 2. UpdateTrainingCoatNum runs after the root
						// count changes, and SetAllDraw runs last so the main game form repaints
						// with the new layout.
						TeamData myTeam = this.apdat_.tData_[0];
						myTeam.stadium_ = 2;
						this.udat_.tAreaRootNum_ = AppData.ClampMax(this.udat_.tAreaRootNum_ + 1, 2);
						this.apdat_.mapMain_.UpdateTrainingCoatNum();
						this.udat_.tAreaLv_ = AppData.ClampMax(this.udat_.tAreaLv_ + 1, 2);
						this.apdat_.frmGame_.SetAllDraw();
					}
				}

				// FPS表示
				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The FPS display flips between 0 and 1. The + 2 before the modulo keeps
						// the decrement from going negative; for example, (0 - 1 + 2) % 2 = 1.
						UserData.DEBUG_DISPFPS = (UserData.DEBUG_DISPFPS - 1 + 2) % 2;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						UserData.DEBUG_DISPFPS = (UserData.DEBUG_DISPFPS + 1 + 2) % 2;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						UserData.DEBUG_DISPFPS = (UserData.DEBUG_DISPFPS + 1 + 2) % 2;
					}
				}

				// 新聞チェック
				if (this.select_ == 3)
				{
					// The news index wraps over newsTitles_. The 1048576 key, checked with
					// CheckKeyRepeat, pushes the selected news as a subform.
					int newsNum = this.apdat_.newsTitles_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.ch_news = (DebugForm.ch_news - 1 + newsNum) % newsNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.ch_news = (DebugForm.ch_news + 1 + newsNum) % newsNum;
					}

					if (this.canvas_.CheckKeyRepeat(1048576))
					{
						this.apdat_.Push(SubForm.MakeNews(DebugForm.ch_news, null));
					}
				}

				// 会話文チェック
				if (this.select_ == 4)
				{
					int talkNum = AppData.talks_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.ch_talks = (DebugForm.ch_talks - 1 + talkNum) % talkNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.ch_talks = (DebugForm.ch_talks + 1 + talkNum) % talkNum;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Builds a talk window for the chosen talk index with a fixed string
						// argument and pushes it.
						SubForm talkForm = SubForm.MakeTalkForm(DebugForm.ch_talks, "<x>");
						this.apdat_.Push(talkForm);
					}
				}

				// イベントメッセージチェック
				if (this.select_ == 5)
				{
					int msgNum = this.apdat_.eventMsgs_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.ch_eventMsgs = (DebugForm.ch_eventMsgs - 1 + msgNum) % msgNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.ch_eventMsgs = (DebugForm.ch_eventMsgs + 1 + msgNum) % msgNum;
					}

					// Only message indices 3 and above open an event window; lower indices can be
					// selected but open nothing.
					if (this.canvas_.CheckKeyPulse(1048576) && DebugForm.ch_eventMsgs >= 3)
					{
						SubForm eventForm = SubForm.MakeEvent(this.apdat_.eventMsgs_[DebugForm.ch_eventMsgs], "<x>", DebugForm.ch_eventMsgs);
						this.apdat_.Push(eventForm);
					}
				}

				// ポップアップチェック
				if (this.select_ == 6)
				{
					int popupNum = UserData.POPUP_MEM.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.ch_popUp = (DebugForm.ch_popUp - 1 + popupNum) % popupNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.ch_popUp = (DebugForm.ch_popUp + 1 + popupNum) % popupNum;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Queues the chosen popup message and then pops this form.
						this.apdat_.AddPopupMessage(DebugForm.ch_popUp, "<x>");
						this.Pop();
					}
				}

				// ゲーム要素を全部開ける
				if (this.select_ == 7)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						// Toggling to 1 unlocks everything below. Toggling back to 0 reverts
						// nothing, and toggling to 1 again repeats the unlocks, including the
						// money bonus.
						DebugForm.ch_elements = 1 - DebugForm.ch_elements;
						if (DebugForm.ch_elements == 1)
						{
							for (int i = 0; i < 6; i++)
							{
								// Sets event flags 1, 2, 4, 8, 16 and 32 (1 << 0 through 1 << 5).
								this.udat_.OnEventFlg(1 << i);
							}

							// Adds 1,000,000 to save slot 0 each time the toggle turns on.
							this.apdat_.save_.ints[0] += 1000000;
							for (int i = 0; i < this.udat_.researchPoint_.Length; i++)
							{
								this.udat_.AddResearchPoint(i, 10000);
							}

							for (int i = 0; i < this.apdat_.formationData_.Length; i++)
							{
								FormationData fData = this.apdat_.formationData_[i];
								fData.state_ = 1;
							}

							for (int i = 0; i < this.apdat_.leagueData_.Length; i++)
							{
								LeagueData lData = this.apdat_.leagueData_[i];
								lData.ChangeState(1);
							}

							// Event flag 1 is set after the leagues open and again after the cup
							// data change state, as the separate gameParam rows also do.
							this.udat_.OnEventFlg(1);
							for (int i = 0; i < this.apdat_.qmData_.Length; i++)
							{
								QuestMatchData qData = this.apdat_.qmData_[i];
								qData.ChangeState(2);
							}

							this.udat_.OnEventFlg(1);
							for (int i = 0; i < this.apdat_.trainingData_.Length; i++)
							{
								TrainingData tData = this.apdat_.trainingData_[i];
								tData.ChangeState(1);
							}

							for (int i = 0; i < this.apdat_.fanActData_.Length; i++)
							{
								FanActData faData = this.apdat_.fanActData_[i];
								faData.ChangeState(1);
							}

							for (int i = 0; i < this.apdat_.tradeData_.Length; i++)
							{
								TradeData trData = this.apdat_.tradeData_[i];
								trData.ChangeState(1);
							}

							for (int i = 0; i < this.apdat_.tenantData_.Length; i++)
							{
								TenantData tnData = this.apdat_.tenantData_[i];
								tnData.ChangeState(1);
							}

							for (int i = 0; i < this.apdat_.sponsorData_.Length; i++)
							{
								SponsorData spData = this.apdat_.sponsorData_[i];
								spData.ChangeState(1);
							}

							for (int i = 0; i < this.apdat_.svisorData_.Length; i++)
							{
								SupervisorData svData = this.apdat_.svisorData_[i];
								svData.ChangeState(1);
							}

							for (int i = 0; i < this.apdat_.svisorData_.Length; i++)
							{
								SupervisorData svData = this.apdat_.svisorData_[i];
								// Supervisors are first opened, then set to level 9 in a second
								// pass.
								svData.SetLv(9);
							}

							for (int i = 0; i < this.apdat_.fanBonus_.Length; i++)
							{
								this.apdat_.fanBonus_[i].ChangeState(1);
							}
						}
					}
				}
				else if (this.select_ == 8)
				{
					// 給料MAX
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Salary max flips between 0 and 1 on either side key or a 1048576 pulse.
						UserData.DEBUG_SALLARY_MAX = (UserData.DEBUG_SALLARY_MAX - 1 + 2) % 2;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						UserData.DEBUG_SALLARY_MAX = (UserData.DEBUG_SALLARY_MAX + 1 + 2) % 2;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						UserData.DEBUG_SALLARY_MAX = (UserData.DEBUG_SALLARY_MAX + 1 + 2) % 2;
					}
				}
				else if (this.select_ == 9)
				{
					// フキダシ
					int commentNum = UserData.EF_FEELPT_COMMENT_[0].Length;
					// The balloon text index wraps over row 0 of EF_FEELPT_COMMENT_; Draw_param
					// page 10 renders the selected text.
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.fukidashiIndex_ = (this.fukidashiIndex_ - 1 + commentNum) % commentNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.fukidashiIndex_ = (this.fukidashiIndex_ + 1 + commentNum) % commentNum;
					}
				}
				else if (this.select_ == 10)
				{
					// 気持ち
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The feeling value moves by 1 and is clamped to 0..100 after both keys
						// are checked, so one frame's net change is applied before the clamp.
						this.fukidashiFeel_--;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.fukidashiFeel_++;
					}

					if (this.fukidashiFeel_ < 0)
					{
						this.fukidashiFeel_ = 0;
					}

					if (this.fukidashiFeel_ >= 100)
					{
						this.fukidashiFeel_ = 100;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == DebugForm.PARAM_TEAMPLAYER)
			{
				// 選手確認
				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// CH_DATA_INDEX cycles between 0 and 1 here too. Page 11 has no row
						// navigation, so row 1 is reached only with select_ left over from an
						// earlier page.
						DebugForm.CH_DATA_INDEX = (DebugForm.CH_DATA_INDEX - 1 + 2) % 2;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.CH_DATA_INDEX = (DebugForm.CH_DATA_INDEX + 1) % 2;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						DebugForm.CH_DATA_INDEX = (DebugForm.CH_DATA_INDEX + 1) % 2;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}

			// Returns true when no exit action ran this frame.
			return true;
		}

		// ******************************************************************** 
		// Debugメソッド gameParam
		// ******************************************************************** 
		/// <summary>ゲームパラメータモードの更新</summary>
		/// <returns>処理値</returns>
		public bool Update_gameParam()
		{
			// This mode has seven pages, 0–6, with the same row-0 paging rule as param mode.
			int STATE_NUM = 7;
			if (this.state_ == 0)
			{
				// This page has sixteen rows: date, money, two match switches, one-shot cheats,
				// load check, menu open and formation count.
				int SELECT_NUM = 16;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// 年
				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The year in save slot 1 ranges over 0..100 and is displayed plus one.
						this.apdat_.save_.ints[1] = AppData.ClampMin(this.apdat_.save_.ints[1] - 1, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.apdat_.save_.ints[1] = AppData.ClampMax(this.apdat_.save_.ints[1] + 1, 100);
					}
				}

				// 月
				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The month in slot 2 wraps over 0..11 and the week in slot 3 over 0..3.
						// Both are displayed plus one; for example, stored month 11 shows as 12.
						this.apdat_.save_.ints[2] = (this.apdat_.save_.ints[2] - 1 + 12) % 12;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.apdat_.save_.ints[2] = (this.apdat_.save_.ints[2] + 1 + 12) % 12;
					}
				}

				// 週
				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.apdat_.save_.ints[3] = (this.apdat_.save_.ints[3] - 1 + 4) % 4;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.apdat_.save_.ints[3] = (this.apdat_.save_.ints[3] + 1 + 4) % 4;
					}
				}

				// お金
				if (this.select_ == 4)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Money in lngs[0] moves by 10,000 within -10,000,000..1,000,000,000, and
						// the 1048576 key adds 1,000,000 under the same cap. Draw shows it
						// comma-separated with a 万 suffix.
						this.apdat_.save_.lngs[0] = AppData.ClampMin(this.apdat_.save_.lngs[0] - 10000L, -10000000L);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.apdat_.save_.lngs[0] = AppData.ClampMax(this.apdat_.save_.lngs[0] + 10000L, 1000000000L);
					}

					if (this.canvas_.CheckKeyRepeat(1048576))
					{
						this.apdat_.save_.lngs[0] = AppData.ClampMax(this.apdat_.save_.lngs[0] + 1000000L, 1000000000L);
					}
				}

				if (this.select_ == 5)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						// These two SoccerForm switches are only ever set to 1 here; this form
						// never turns them off.
						SoccerForm.DEBUG_GAMETIMESTOP = 1;
					}
				}

				if (this.select_ == 6)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						SoccerForm.DEBUG_GAMEMODE_5KEY = 1;
					}
				}

				// 選手全員出現
				if (this.select_ == 7)
				{
					int before = DebugForm.flg_playerAll;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_playerAll = 1;
					}

					if (before != DebugForm.flg_playerAll)
					{
						// Unlike the load-check hiring, this scans pData_ from the end backwards,
						// so later entries are hired first. It also stops at 30 members and skips
						// flag bit 12.
						for (int p = this.apdat_.pData_.Length - 1; p >= 0; p--)
						{
							if (this.udat_.memberPDataist_.Size() >= 30)
							{
								break;
							}

							PlayerData pData = this.apdat_.pData_[p];
							if (BitUtil.Check(pData.flag_, 12))
							{
								continue;
							}

							PlayerData.Employ(p);
						}
					}
				}

				// 選手全員LVMAX
				if (this.select_ == 8)
				{
					int before = DebugForm.flg_playerLvMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_playerLvMax = 1;
					}

					if (before != DebugForm.flg_playerLvMax)
					{
						for (int p = 0; p < this.apdat_.pData_.Length; p++)
						{
							PlayerData pData = this.apdat_.pData_[p];
							if (BitUtil.Check(pData.flag_, 12))
							{
								continue;
							}

							// Every player without bit 12 in flag_ is set to level 30.
							pData.SetLv(30);
						}
					}
				}

				// 選手全員トレーニングポイントMAX
				if (this.select_ == 9)
				{
					int before = DebugForm.flg_playerTPMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_playerTPMax = 1;
					}

					if (before != DebugForm.flg_playerTPMax)
					{
						// Each of the five physical parameters gets +1000.
						int[] addParam = new int[5];
						for (int i = 0; i < addParam.Length; i++)
						{
							addParam[i] = 1000;
						}

						for (int p = 0; p < this.apdat_.pData_.Length; p++)
						{
							PlayerData pData = this.apdat_.pData_[p];
							if (BitUtil.Check(pData.flag_, 12))
							{
								continue;
							}

							pData.AddPhysicalParam(addParam);
						}
					}
				}

				// フォーメーションMAX
				if (this.select_ == 10)
				{
					int before = DebugForm.flg_formationMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_formationMax = 1;
					}

					if (before != DebugForm.flg_formationMax)
					{
						for (int i = 0; i < this.apdat_.formationData_.Length; i++)
						{
							FormationData fData = this.apdat_.formationData_[i];
							fData.state_ = 1;
						}
					}
				}

				// 総合力MAX
				if (this.select_ == 11)
				{
					int before = DebugForm.flg_warPMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_warPMax = 1;
					}

					if (before != DebugForm.flg_warPMax)
					{
						TeamData myTeam = this.apdat_.tData_[0];
						myTeam.AddTeamEva(1000);
					}
				}

				// 研究ポイントMAX
				if (this.select_ == 12)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.flg_researchPointMax = 0;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.flg_researchPointMax = 1;
					}

					// While this row is selected and the flag is 1, every Update call adds 10000
					// to each research category, so the points keep growing frame by frame. Moving
					// off the row or setting 0 stops it.
					if (DebugForm.flg_researchPointMax == 1)
					{
						for (int r = 0; r < this.udat_.researchPoint_.Length; r++)
						{
							this.udat_.AddResearchPoint(r, 10000);
						}
					}
				}

				// 負荷チェックモード
				if (this.select_ == 13)
				{
					// This is the same bulk setup as param page 10 row 1, guarded by the same
					// flg_loadCheck.
					int before = DebugForm.flg_loadCheck;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_loadCheck = 1;
					}

					if (before != DebugForm.flg_loadCheck)
					{
						for (int t = 0; t < this.udat_.tenants_.Length; t++)
						{
							this.udat_.tenants_[t].Init(TenantData.TENANT_ROOT[t]);
							this.udat_.tenants_[t].BuildTenant(6);
							this.udat_.tenants_[t].ChangeState(1);
						}

						for (int p = 0; p < this.apdat_.pData_.Length; p++)
						{
							if (this.udat_.memberPDataist_.Size() >= 30)
							{
								break;
							}

							PlayerData pData = this.apdat_.pData_[p];
							if (BitUtil.Check(pData.flag_, 12))
							{
								continue;
							}

							PlayerData.Employ(p);
						}

						for (int r = 0; r < this.udat_.researchPoint_.Length; r++)
						{
							this.udat_.AddResearchPoint(r, 10000);
						}

						TeamData myTeam = this.apdat_.tData_[0];
						myTeam.stadium_ = 2;
						this.udat_.tAreaRootNum_ = AppData.ClampMax(this.udat_.tAreaRootNum_ + 1, 2);
						this.apdat_.mapMain_.UpdateTrainingCoatNum();
						this.udat_.tAreaLv_ = AppData.ClampMax(this.udat_.tAreaLv_ + 1, 2);
						this.apdat_.frmGame_.SetAllDraw();
					}
				}

				// メニュー全部open
				if (this.select_ == 14)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						// Sets the flag and event bits 1 << 0 through 1 << 5 on every press, not
						// just the first.
						DebugForm.flg_menuOpen = 1;
						for (int i = 0; i < 6; i++)
						{
							this.udat_.OnEventFlg(1 << i);
						}
					}
				}

				// フォーメーション数
				if (this.select_ == 15)
				{
					// Counts the formations in state 1, adjusts the count by one, then rewrites
					// every formation so exactly the first newNum are open. For example, with 10
					// formations and 3 open at indices 2, 5 and 9, one increase opens indices 0–3
					// and closes the rest.
					int formationMax = this.apdat_.formationData_.Length;
					int openNum = 0;
					int newNum = 0;
					for (int i = 0; i < this.apdat_.formationData_.Length; i++)
					{
						FormationData fData = this.apdat_.formationData_[i];
						if (fData.state_ == 1)
						{
							openNum++;
						}
					}

					newNum = openNum;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						newNum = AppData.ClampMin(newNum - 1, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						newNum = AppData.ClampMax(newNum + 1, formationMax);
					}

					// The rewrite runs only when the count changed, so selecting the row alone
					// leaves scattered open formations as they are.
					if (openNum != newNum)
					{
						for (int i = 0; i < this.apdat_.formationData_.Length; i++)
						{
							FormationData fData = this.apdat_.formationData_[i];
							fData.state_ = 0;
							if (i < newNum)
							{
								fData.state_ = 1;
							}
						}
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 1)
			{
				// This page has sixteen rows of one-shot unlocks; each flag only goes to 1, and
				// its guarded block runs on the first press.
				int SELECT_NUM = 16;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						// The fan, support and name-value rows set fanParam_ slots 0, 1 and 2 to
						// 10000, 1000 and 10000 on every press.
						DebugForm.max_fan = 1;
						this.udat_.fanParam_[0] = 10000;
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.max_assist = 1;
						this.udat_.fanParam_[1] = 1000;
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.max_nameValue = 1;
						this.udat_.fanParam_[2] = 10000;
					}
				}

				if (this.select_ == 4)
				{
					int before = DebugForm.flg_leagueMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_leagueMax = 1;
					}

					if (before != DebugForm.flg_leagueMax)
					{
						for (int i = 0; i < this.apdat_.leagueData_.Length; i++)
						{
							LeagueData lData = this.apdat_.leagueData_[i];
							// All league data go to state 1, then event flag 1 is set.
							lData.ChangeState(1);
						}

						this.udat_.OnEventFlg(1);
					}
				}

				if (this.select_ == 5)
				{
					int before = DebugForm.flg_qmMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_qmMax = 1;
					}

					if (before != DebugForm.flg_qmMax)
					{
						for (int i = 0; i < this.apdat_.qmData_.Length; i++)
						{
							QuestMatchData qData = this.apdat_.qmData_[i];
							// Cup match data go to state 2, while the other unlock rows use state
							// 1.
							qData.ChangeState(2);
						}

						this.udat_.OnEventFlg(1);
					}
				}

				if (this.select_ == 6)
				{
					int before = DebugForm.flg_trainingMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_trainingMax = 1;
					}

					if (before != DebugForm.flg_trainingMax)
					{
						for (int i = 0; i < this.apdat_.trainingData_.Length; i++)
						{
							TrainingData tData = this.apdat_.trainingData_[i];
							tData.ChangeState(1);
						}
					}
				}

				if (this.select_ == 7)
				{
					int before = DebugForm.flg_fanPMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_fanPMax = 1;
					}

					if (before != DebugForm.flg_fanPMax)
					{
						for (int i = 0; i < this.apdat_.fanActData_.Length; i++)
						{
							FanActData faData = this.apdat_.fanActData_[i];
							faData.ChangeState(1);
						}
					}
				}

				if (this.select_ == 8)
				{
					int before = DebugForm.flg_tradeMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_tradeMax = 1;
					}

					if (before != DebugForm.flg_tradeMax)
					{
						for (int i = 0; i < this.apdat_.tradeData_.Length; i++)
						{
							TradeData trData = this.apdat_.tradeData_[i];
							trData.ChangeState(1);
						}
					}
				}

				if (this.select_ == 9)
				{
					int before = DebugForm.flg_tenantMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_tenantMax = 1;
					}

					if (before != DebugForm.flg_tenantMax)
					{
						for (int i = 0; i < this.apdat_.tenantData_.Length; i++)
						{
							TenantData tnData = this.apdat_.tenantData_[i];
							tnData.ChangeState(1);
						}
					}
				}

				if (this.select_ == 10)
				{
					int before = DebugForm.flg_sponsorMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_sponsorMax = 1;
					}

					if (before != DebugForm.flg_sponsorMax)
					{
						for (int i = 0; i < this.apdat_.sponsorData_.Length; i++)
						{
							SponsorData spData = this.apdat_.sponsorData_[i];
							spData.ChangeState(1);
						}
					}
				}

				if (this.select_ == 11)
				{
					int before = DebugForm.flg_svisorMax;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_svisorMax = 1;
					}

					if (before != DebugForm.flg_svisorMax)
					{
						for (int i = 0; i < this.apdat_.svisorData_.Length; i++)
						{
							SupervisorData svData = this.apdat_.svisorData_[i];
							svData.ChangeState(1);
						}
					}
				}

				if (this.select_ == 12)
				{
					int before = DebugForm.flg_LVMAX_svisor;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_LVMAX_svisor = 1;
					}

					if (before != DebugForm.flg_LVMAX_svisor)
					{
						for (int i = 0; i < this.apdat_.svisorData_.Length; i++)
						{
							SupervisorData svData = this.apdat_.svisorData_[i];
							// Every supervisor is set to level 9.
							svData.SetLv(9);
						}
					}
				}

				if (this.select_ == 13)
				{
					int before = DebugForm.flg_LVMAX_fanAct;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_LVMAX_fanAct = 1;
					}

					if (before != DebugForm.flg_LVMAX_fanAct)
					{
						for (int i = 0; i < this.apdat_.fanActData_.Length; i++)
						{
							FanActData faData = this.apdat_.fanActData_[i];
							// Each fan activity gets six RankUp calls.
							for (int r = 0; r < 6; r++)
							{
								FanActData.RankUp(faData);
							}
						}
					}
				}

				if (this.select_ == 14)
				{
					int before = DebugForm.flg_LVMAX_sponsor;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_LVMAX_sponsor = 1;
					}

					if (before != DebugForm.flg_LVMAX_sponsor)
					{
						for (int i = 0; i < this.apdat_.sponsorData_.Length; i++)
						{
							SponsorData spData = this.apdat_.sponsorData_[i];
							// Every sponsor's satisfaction point becomes 100.
							spData.satisfactPoint_ = 100;
						}
					}
				}

				if (this.select_ == 15)
				{
					int before = DebugForm.flg_LVMAX_tenant;
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						DebugForm.flg_LVMAX_tenant = 1;
					}

					if (before != DebugForm.flg_LVMAX_tenant)
					{
						for (int i = 0; i < this.apdat_.tenantData_.Length; i++)
						{
							TenantData tnData = this.apdat_.tenantData_[i];
							// Every tenant is set to level 5.
							tnData.SetLv(5);
						}
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 2)
			{
				// This page has eleven rows (PARAM_TEAMPLAYER gives the count): aura, formation
				// rate tuning, attack tuning, fan bonus unlock, training count and currency unit.
				int SELECT_NUM = DebugForm.PARAM_TEAMPLAYER;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// オーラMAX
				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyPulse(1048576))
					{
						// Sets every hired member's aura to 10000 and leaves the debug screen in
						// the same frame.
						for (int i = 0; i < this.udat_.memberPDataist_.Size(); i++)
						{
							PlayerData pData = (PlayerData)this.udat_.memberPDataist_.ElementAt(i);
							pData.auraPoint_ = 10000;
						}

						return this.formMan_.Pop();
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Chooses which of the three FORMATION_TYPE_RATE entries row 3 edits; Draw
						// names the three types.
						this.ch_formationId = (this.ch_formationId - 1 + 3) % 3;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_formationId = (this.ch_formationId + 1 + 3) % 3;
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Rates move by 10 within -1000..1000 and are written into Team's static
						// tables, so they apply wherever those tables are read next.
						Team.FORMATION_TYPE_RATE[this.ch_formationId] = AppData.ClampMin(Team.FORMATION_TYPE_RATE[this.ch_formationId] - 10, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Team.FORMATION_TYPE_RATE[this.ch_formationId] = AppData.ClampMax(Team.FORMATION_TYPE_RATE[this.ch_formationId] + 10, 1000);
					}
				}

				if (this.select_ == 4)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						Team.FORMATION_RATE_DEFFECNE = AppData.ClampMin(Team.FORMATION_RATE_DEFFECNE - 10, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Team.FORMATION_RATE_DEFFECNE = AppData.ClampMax(Team.FORMATION_RATE_DEFFECNE + 10, 1000);
					}
				}

				if (this.select_ == 5)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.ch_ameftoId = (this.ch_ameftoId - 1 + 3) % 3;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_ameftoId = (this.ch_ameftoId + 1 + 3) % 3;
					}
				}

				if (this.select_ == 6)
				{
					// Captures the old value so a change can be detected after the keys are
					// handled.
					int before = Team.AMEFTO_PZ[this.ch_ameftoId];
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						Team.AMEFTO_PZ[this.ch_ameftoId] = AppData.ClampMin(Team.AMEFTO_PZ[this.ch_ameftoId] - 10, -1000);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Team.AMEFTO_PZ[this.ch_ameftoId] = AppData.ClampMax(Team.AMEFTO_PZ[this.ch_ameftoId] + 10, 1000);
					}

					// 試合中のチームにも反映する
					if (before != Team.AMEFTO_PZ[this.ch_ameftoId] && this.udat_.teams_ != null && this.ch_ameftoId == this.apdat_.frmSoccer_.statusAmeftoMode_)
					{
						// A change is copied into the live team only when a match exists and the
						// edited attack type equals the soccer form's statusAmeftoMode_. Team 0
						// gets it before half time and team 1 after.
						Log.Info("■DebugForm.java update_gameParam() データ修正処理", (System.Exception)null);
						if (!this.udat_.gm_.halfTime)
						{
							this.udat_.teams_[0].amefto_pz = Team.AMEFTO_PZ[this.ch_ameftoId];
						}
						else
						{
							this.udat_.teams_[1].amefto_pz = Team.AMEFTO_PZ[this.ch_ameftoId];
						}
					}
				}

				if (this.select_ == 7)
				{
					int before = Team.AMEFTO_ONECHARGETIME_PLAYER;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						Team.AMEFTO_ONECHARGETIME_PLAYER = AppData.ClampMin(Team.AMEFTO_ONECHARGETIME_PLAYER - 10, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Team.AMEFTO_ONECHARGETIME_PLAYER = AppData.ClampMax(Team.AMEFTO_ONECHARGETIME_PLAYER + 10, 1000);
					}

					// The charge time goes to the live team on any change, with no attack-type
					// check: team 0 before half time, team 1 after.
					if (before != Team.AMEFTO_ONECHARGETIME_PLAYER && this.udat_.teams_ != null)
					{
						if (!this.udat_.gm_.halfTime)
						{
							this.udat_.teams_[0].amefto_oneChargeTime = Team.AMEFTO_ONECHARGETIME_PLAYER;
						}
						else
						{
							this.udat_.teams_[1].amefto_oneChargeTime = Team.AMEFTO_ONECHARGETIME_PLAYER;
						}
					}
				}

				if (this.select_ == 8)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						// Unlocks every fan bonus on each press.
						for (int i = 0; i < this.apdat_.fanBonus_.Length; i++)
						{
							this.apdat_.fanBonus_[i].ChangeState(1);
						}
					}
				}

				// トレーニング数
				if (this.select_ == 9)
				{
					// This is the same open-count editor as the formation row on page 0, applied
					// to training data.
					int trainingMax = this.apdat_.trainingData_.Length;
					int openNum = 0;
					int newNum = 0;
					for (int i = 0; i < this.apdat_.trainingData_.Length; i++)
					{
						TrainingData tData = this.apdat_.trainingData_[i];
						if (tData.state_ == 1)
						{
							openNum++;
						}
					}

					newNum = openNum;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						newNum = AppData.ClampMin(newNum - 1, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						newNum = AppData.ClampMax(newNum + 1, trainingMax);
					}

					if (openNum != newNum)
					{
						for (int i = 0; i < this.apdat_.trainingData_.Length; i++)
						{
							TrainingData tData = this.apdat_.trainingData_[i];
							tData.state_ = 0;
							if (i < newNum)
							{
								tData.state_ = 1;
							}
						}
					}
				}

				// 通貨単位の切り替え
				if (this.select_ == 10)
				{
					if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144) || this.canvas_.CheckKeyRepeat(1048576))
					{
						// Flips sysSave_.ints[14] between 0 and 1; Draw prints the raw number.
						this.apdat_.sysSave_.ints[14] = 1 - this.apdat_.sysSave_.ints[14];
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 3)
			{
				// This page has thirteen rows (TPP_DISPMAX reused as the count): 0 page, 1 BGM, 2
				// SE, 3–4 volumes, 5 random kick sound, 6–10 kick sounds, 11–12 shoot sounds.
				int SELECT_NUM = DebugForm.TPP_DISPMAX;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				SoundPlayer soundPlayer = SoundPlayer.GetInstance();
				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// BGMテスト
				if (this.select_ == 1)
				{
					// The BGM index wraps over the first row of SOUND_FILENAME, and a 1048576
					// pulse plays the chosen track.
					int bgmNum = AppData.SOUND_FILENAME[0].Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.ch_bgmIndex = (this.ch_bgmIndex - 1 + bgmNum) % bgmNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_bgmIndex = (this.ch_bgmIndex + 1 + bgmNum) % bgmNum;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.apdat_.PlayBgm(this.ch_bgmIndex);
					}
				}

				// SEテスト
				if (this.select_ == 2)
				{
					int seNum = AppData.SOUND_FILENAME[1].Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.ch_seIndex = (this.ch_seIndex - 1 + seNum) % seNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_seIndex = (this.ch_seIndex + 1 + seNum) % seNum;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Sound ids place all BGM first, so an SE index is offset by the BGM
						// count. For example, with 10 BGM names, SE 3 is played as id 13.
						this.apdat_.PlaySe(this.ch_seIndex + AppData.SOUND_FILENAME[0].Length);
					}
				}

				// BGM音量
				if (this.select_ == 3)
				{
					int before = this.ch_bgmVolumeIndex;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Volume steps wrap over 0..5. The player gets step × 51, so step 5 maps
						// to 255, and step 0 also mutes the channel.
						this.ch_bgmVolumeIndex = (this.ch_bgmVolumeIndex - 1 + 6) % 6;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_bgmVolumeIndex = (this.ch_bgmVolumeIndex + 1 + 6) % 6;
					}

					if (before != this.ch_bgmVolumeIndex)
					{
						this.apdat_.sysSave_.ints[3] = this.ch_bgmVolumeIndex;
						soundPlayer.SetVolume(0, this.apdat_.sysSave_.ints[3] * 51);
						soundPlayer.SetMute(0, this.apdat_.sysSave_.ints[3] == 0);
					}
				}

				// SE音量
				if (this.select_ == 4)
				{
					int before = this.ch_seVolumeIndex;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.ch_seVolumeIndex = (this.ch_seVolumeIndex - 1 + 6) % 6;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_seVolumeIndex = (this.ch_seVolumeIndex + 1 + 6) % 6;
					}

					if (before != this.ch_seVolumeIndex)
					{
						this.apdat_.sysSave_.ints[4] = this.ch_seVolumeIndex;
						soundPlayer.SetVolume(1, this.apdat_.sysSave_.ints[4] * 51);
						soundPlayer.SetMute(1, this.apdat_.sysSave_.ints[4] == 0);
						// Plays resSound_.sound[5] right after the new SE volume is applied.
						soundPlayer.Play(this.apdat_.resSound_.sound[5]);
					}
				}

				// キック音ランダム
				if (this.select_ == 5)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Flips Ball.SOUND_RANDOM between 0 and 1.
						Ball.SOUND_RANDOM = 1 - Ball.SOUND_RANDOM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						Ball.SOUND_RANDOM = 1 - Ball.SOUND_RANDOM;
					}
				}

				// キック音(パス・クリアー・センタリング・スローイン・ヘディング)
				for (int k = 0; k < this.ch_kickSound.Length; k++)
				{
					// Rows 6–10 edit ch_kickSound[0..4]; each wraps over the length of
					// Ball.SOUND_KICK.
					if (this.select_ == 6 + k)
					{
						int kickNum = Ball.SOUND_KICK.Length;
						if (this.canvas_.CheckKeyRepeat(65536))
						{
							this.ch_kickSound[k] = (this.ch_kickSound[k] - 1 + kickNum) % kickNum;
						}

						if (this.canvas_.CheckKeyRepeat(262144))
						{
							this.ch_kickSound[k] = (this.ch_kickSound[k] + 1 + kickNum) % kickNum;
						}
					}
				}

				// シュート音(kick・head)
				for (int k = 0; k < this.ch_shootSound.Length; k++)
				{
					// Rows 11–12 edit ch_shootSound[0..1], wrapping over Ball.SOUND_SHOOT.
					if (this.select_ == 11 + k)
					{
						int shootNum = Ball.SOUND_SHOOT.Length;
						if (this.canvas_.CheckKeyRepeat(65536))
						{
							this.ch_shootSound[k] = (this.ch_shootSound[k] - 1 + shootNum) % shootNum;
						}

						if (this.canvas_.CheckKeyRepeat(262144))
						{
							this.ch_shootSound[k] = (this.ch_shootSound[k] + 1 + shootNum) % shootNum;
						}
					}
				}

				// 効果音の割り当てを反映
				if (this.canvas_.CheckKeyRepeat(65536) || this.canvas_.CheckKeyRepeat(262144))
				{
					// Any left or right press on this page rewrites all of Ball's sound statics
					// from the pickers. Kick slots add 8 back and shoot slots add 15, and pass
					// entries 1 and 4 reuse slots 0 and 2. For example, picker value 3 in slot 1
					// sets SOUND_PASS[2] to 11.
					Ball.SOUND_PASS[0] = this.ch_kickSound[0] + 8;
					Ball.SOUND_PASS[1] = this.ch_kickSound[0] + 8;
					Ball.SOUND_PASS[2] = this.ch_kickSound[1] + 8;
					Ball.SOUND_PASS[3] = this.ch_kickSound[2] + 8;
					Ball.SOUND_PASS[4] = this.ch_kickSound[2] + 8;
					Ball.SOUND_PASS[5] = this.ch_kickSound[3] + 8;
					Ball.SOUND_HEAD = this.ch_kickSound[4] + 8;
					Ball.SOUND_SHOOT_KICK = this.ch_shootSound[0] + 15;
					Ball.SOUND_SHOOT_HEAD = this.ch_shootSound[1] + 15;
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 4)
			{
				// This page has thirteen rows, using TPP_DISPMAX as the count. Row 1 has no
				// handler of its own, because the match start below is not tied to a row.
				int SELECT_NUM = DebugForm.TPP_DISPMAX;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				// Keys 2 and 4 set both potentials to 30 or 1000 from any row.
				if (this.canvas_.CheckKeyRepeat(2))
				{
					this.TEST_P1_POTENTIAL = 30;
					this.TEST_P2_POTENTIAL = 30;
				}

				if (this.canvas_.CheckKeyRepeat(4))
				{
					this.TEST_P1_POTENTIAL = 1000;
					this.TEST_P2_POTENTIAL = 1000;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 2)
				{
					// Changing either team reloads both teams' potentials and formations from
					// tData_ through UpdateTestParam, replacing manual edits on both sides.
					int before = this.TEST_P1_TEAM;
					int teamNum = this.apdat_.tData_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_P1_TEAM = (this.TEST_P1_TEAM - 1 + teamNum) % teamNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_P1_TEAM = (this.TEST_P1_TEAM + 1 + teamNum) % teamNum;
					}

					if (before != this.TEST_P1_TEAM)
					{
						this.UpdateTestParam();
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_P1_POTENTIAL = AppData.ClampMin(this.TEST_P1_POTENTIAL - 10, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_P1_POTENTIAL = AppData.ClampMax(this.TEST_P1_POTENTIAL + 10, 1000);
					}
				}

				if (this.select_ == 4)
				{
					// Formation indices wrap over the formationData_ count.
					int teamNum = this.apdat_.formationData_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_P1_FORMATION = (this.TEST_P1_FORMATION - 1 + teamNum) % teamNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_P1_FORMATION = (this.TEST_P1_FORMATION + 1 + teamNum) % teamNum;
					}
				}

				if (this.select_ == 5)
				{
					int before = this.TEST_P2_TEAM;
					int teamNum = this.apdat_.tData_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_P2_TEAM = (this.TEST_P2_TEAM - 1 + teamNum) % teamNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_P2_TEAM = (this.TEST_P2_TEAM + 1 + teamNum) % teamNum;
					}

					if (before != this.TEST_P2_TEAM)
					{
						this.UpdateTestParam();
					}
				}

				if (this.select_ == 6)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_P2_POTENTIAL = AppData.ClampMin(this.TEST_P2_POTENTIAL - 10, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_P2_POTENTIAL = AppData.ClampMax(this.TEST_P2_POTENTIAL + 10, 1000);
					}
				}

				if (this.select_ == 7)
				{
					int teamNum = this.apdat_.formationData_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_P2_FORMATION = (this.TEST_P2_FORMATION - 1 + teamNum) % teamNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_P2_FORMATION = (this.TEST_P2_FORMATION + 1 + teamNum) % teamNum;
					}
				}

				if (this.select_ == 8)
				{
					// Stadium and ground indices wrap over stadiumData_ and Map.MAP_GROUND_NAME
					// respectively.
					int stadiumNum = this.apdat_.stadiumData_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_STADIUM = (this.TEST_STADIUM - 1 + stadiumNum) % stadiumNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_STADIUM = (this.TEST_STADIUM + 1 + stadiumNum) % stadiumNum;
					}
				}

				if (this.select_ == 9)
				{
					int groundNum = Map.MAP_GROUND_NAME.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.TEST_GROUND = (this.TEST_GROUND - 1 + groundNum) % groundNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.TEST_GROUND = (this.TEST_GROUND + 1 + groundNum) % groundNum;
					}
				}

				if (this.select_ == 10)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// TEST_STATE picks an entry of SoccerForm.TEST_STATE, which becomes the
						// soccer form's start state.
						DebugForm.TEST_STATE = (DebugForm.TEST_STATE - 1 + SoccerForm.TEST_STATE.Length) % SoccerForm.TEST_STATE.Length;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.TEST_STATE = (DebugForm.TEST_STATE + 1 + SoccerForm.TEST_STATE.Length) % SoccerForm.TEST_STATE.Length;
					}
				}

				if (this.select_ == 11)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.TEST_P1_POTENTIAL = 500;
						this.TEST_P2_POTENTIAL = 500;
					}
				}

				if (this.select_ == 12)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.TEST_P1_POTENTIAL = 1000;
						this.TEST_P2_POTENTIAL = 1000;
					}
				}

				// This check is not tied to a row, so a 1048576 pulse starts the test match from
				// any row. On row 0 the same press also advances the page, and on rows 11 and 12
				// the new 500 or 1000 potentials are applied in the same frame.
				if (this.canvas_.CheckKeyPulse(1048576))
				{
					TeamData ch1Team = this.apdat_.tData_[this.TEST_P1_TEAM];
					TeamData ch2Team = this.apdat_.tData_[this.TEST_P2_TEAM];

					// Writes the chosen potentials and formations into the two shared TeamData
					// entries, so the changes remain after the test match.
					ch1Team.warPotential_ = this.TEST_P1_POTENTIAL;
					ch2Team.warPotential_ = this.TEST_P2_POTENTIAL;
					ch1Team.formation_ = this.TEST_P1_FORMATION;
					ch2Team.formation_ = this.TEST_P2_FORMATION;
					SoccerForm.DEBUG_START_P1_TEAMID = this.TEST_P1_TEAM;
					SoccerForm.DEBUG_START_P2_TEAMID = this.TEST_P2_TEAM;
					this.udat_.selectFormationId_ = this.TEST_P1_FORMATION;
					// Both teams rerun SetWarParamPhysical after their potential and formation are
					// written.
					ch1Team.SetWarParamPhysical();
					ch2Team.SetWarParamPhysical();
					this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
					SoccerForm.DEBUG_START_STATE = SoccerForm.TEST_STATE[DebugForm.TEST_STATE];
					// The soccer form receives this form's udat_ and apdat_ before ChangeState is
					// called on it.
					this.apdat_.frmSoccer_.udat_ = this.udat_;
					this.apdat_.frmSoccer_.apdat_ = this.apdat_;
					this.apdat_.frmSoccer_.ChangeState(SoccerForm.TEST_STATE[DebugForm.TEST_STATE]);
					// Map loading errors are ignored. If CreateMap throws, SetAllDraw is skipped
					// but the customer count and ground are still set.
					try
					{
						Map.CreateMap(this.TEST_STADIUM, this.apdat_.stadiumData_[this.TEST_STADIUM].fileName_);
						this.apdat_.frmSoccer_.SetAllDraw();
					}
					catch (System.Exception)
					{
					}
					this.apdat_.frmSoccer_.SetCustomerNum();
					// The ground choice is stored after the map has been created.
					Map.MAP_GROUND = this.TEST_GROUND;
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 5)
			{
				if (this.PLAYER_SEB == 14)
				{
					this.temp_player.team_id_ = this.PLAYER_FRAME;
				}

				// This page has sixteen rows that edit the sprite preview drawn by Draw_player;
				// row 11 has no action.
				int SELECT_NUM = 16;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// Steps the face index down through resHumanHead_.img, skipping null
						// slots; going below 300 wraps to the last index. The page displays
						// PLAYER_FACE - 300.
						while (true)
						{
							this.PLAYER_FACE--;
							if (this.PLAYER_FACE < 300)
							{
								this.PLAYER_FACE = this.apdat_.resHumanHead_.img.Length - 1;
							}

							if (this.apdat_.resHumanHead_.img[this.PLAYER_FACE] != null)
							{
								break;
							}
						}
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						while (true)
						{
							this.PLAYER_FACE++;
							// Stepping up wraps back to 300 once the index reaches Length - 1.
							if (this.PLAYER_FACE >= this.apdat_.resHumanHead_.img.Length - 1)
							{
								this.PLAYER_FACE = 300;
							}

							if (this.apdat_.resHumanHead_.img[this.PLAYER_FACE] != null)
							{
								break;
							}
						}
					}
				}

				if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The body index wraps over 0..99 and skips bodies whose image at body +
						// 100 in resHuman2_ is null.
						while (true)
						{
							this.PLAYER_BODY--;
							if (this.PLAYER_BODY < 0)
							{
								this.PLAYER_BODY = 100 - 1;
							}

							if (this.apdat_.resHuman2_.img[this.PLAYER_BODY + 100] != null)
							{
								break;
							}
						}
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						while (true)
						{
							this.PLAYER_BODY++;
							if (this.PLAYER_BODY >= 100)
							{
								this.PLAYER_BODY = 0;
							}

							if (this.apdat_.resHuman2_.img[this.PLAYER_BODY + 100] != null)
							{
								break;
							}
						}
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// There are seventeen sprite sets, 0..16, named by Player.SEB_NAME.
						this.PLAYER_SEB = (this.PLAYER_SEB - 1 + 17) % 17;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.PLAYER_SEB = (this.PLAYER_SEB + 1 + 17) % 17;
					}
				}

				if (this.select_ == 4)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.PLAYER_DIRECT = (this.PLAYER_DIRECT - 1 + 4) % 4;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.PLAYER_DIRECT = (this.PLAYER_DIRECT + 1 + 4) % 4;
					}
				}

				if (this.select_ == 5)
				{
					// The frame limit comes from the sprite set that SEBH_TO_RESHUMANSEB maps
					// PLAYER_SEB to, keeping frames within 0..max-1.
					int sebIndex = Player.SEBH_TO_RESHUMANSEB[this.PLAYER_SEB];
					int frameNum = this.apdat_.resHuman2_.seb[sebIndex].GetMaxFrame();
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.PLAYER_FRAME = AppData.ClampMin(this.PLAYER_FRAME - 1, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.PLAYER_FRAME = AppData.ClampMax(this.PLAYER_FRAME + 1, frameNum - 1);
					}
				}

				if (this.select_ == 6)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// With animation on, Draw_player lets SetDrawParam choose the frame; with
						// it off, PLAYER_FRAME is shown.
						this.PLAYER_ANIME = 1 - this.PLAYER_ANIME;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.PLAYER_ANIME = 1 - this.PLAYER_ANIME;
					}
				}

				if (this.select_ == 7)
				{
					// off is the row of Player.body_off for this sprite set, so edits change the
					// shared offset table in place, within -100..100.
					int[] off = Player.body_off[this.PLAYER_SEB];
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						off[0] = AppData.ClampMin(off[0] - 1, -100);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						off[0] = AppData.ClampMax(off[0] + 1, 100);
					}
				}

				if (this.select_ == 8)
				{
					int[] off = Player.body_off[this.PLAYER_SEB];
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						off[1] = AppData.ClampMin(off[1] - 1, -100);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						off[1] = AppData.ClampMax(off[1] + 1, 100);
					}
				}

				if (this.select_ == 9)
				{
					// Head offsets are kept per sprite set, direction and frame, and are edited in
					// place within -100..100.
					int[] off = Player.head_off[this.PLAYER_SEB][this.PLAYER_DIRECT][this.PLAYER_FRAME];
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						off[0] = AppData.ClampMin(off[0] - 1, -100);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						off[0] = AppData.ClampMax(off[0] + 1, 100);
					}
				}

				if (this.select_ == 10)
				{
					int[] off = Player.head_off[this.PLAYER_SEB][this.PLAYER_DIRECT][this.PLAYER_FRAME];
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						off[1] = AppData.ClampMin(off[1] - 1, -100);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						off[1] = AppData.ClampMax(off[1] + 1, 100);
					}
				}

				if (this.select_ == 12)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.PLAYER_TEAM = 1 - this.PLAYER_TEAM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.PLAYER_TEAM = 1 - this.PLAYER_TEAM;
					}
				}

				// Row 13 is matched through TPP_DISPMAX, whose value is 13; it toggles the ball
				// preview.
				if (this.select_ == DebugForm.TPP_DISPMAX)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.BALL = 1 - this.BALL;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.BALL = 1 - this.BALL;
					}
				}

				if (this.select_ == 14)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The effect index wraps over Player.PLAYER_EFLIST; index 0 draws no
						// effect.
						this.PLAYER_EFINDEX = (this.PLAYER_EFINDEX - 1 + Player.PLAYER_EFLIST.Length) % Player.PLAYER_EFLIST.Length;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.PLAYER_EFINDEX = (this.PLAYER_EFINDEX + 1 + Player.PLAYER_EFLIST.Length) % Player.PLAYER_EFLIST.Length;
					}
				}

				if (this.select_ == 15)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.SHADOW = 1 - this.SHADOW;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.SHADOW = 1 - this.SHADOW;
					}
				}

				// After any change to the sprite set, the frame is clamped to the new set's last
				// frame, because Draw uses PLAYER_FRAME to index head_off and Ball.SAVING_OFF.
				int sebIndex2 = Player.SEBH_TO_RESHUMANSEB[this.PLAYER_SEB];
				if (this.PLAYER_FRAME >= this.apdat_.resHuman2_.seb[sebIndex2].GetMaxFrame())
				{
					this.PLAYER_FRAME = this.apdat_.resHuman2_.seb[sebIndex2].GetMaxFrame() - 1;
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 6)
			{
				int SELECT_NUM = 3;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					// The training area level ranges over 0..2, and any change repaints the main
					// game form.
					int before = this.udat_.tAreaLv_;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.udat_.tAreaLv_ = AppData.ClampMin(this.udat_.tAreaLv_ - 1, 0);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.udat_.tAreaLv_ = AppData.ClampMax(this.udat_.tAreaLv_ + 1, 2);
					}

					if (before != this.udat_.tAreaLv_)
					{
						this.apdat_.frmGame_.SetAllDraw();
					}
				}

				if (this.select_ == 2)
				{
					// The court count ranges over 1..2; the training court count is refreshed
					// before the repaint.
					int before = this.udat_.tAreaRootNum_;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.udat_.tAreaRootNum_ = AppData.ClampMin(this.udat_.tAreaRootNum_ - 1, 1);
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.udat_.tAreaRootNum_ = AppData.ClampMax(this.udat_.tAreaRootNum_ + 1, 2);
					}

					if (before != this.udat_.tAreaRootNum_)
					{
						this.apdat_.mapMain_.UpdateTrainingCoatNum();
						this.apdat_.frmGame_.SetAllDraw();
					}
				}

				// A 1048576 pulse on any row leaves the debug screen, including row 0 after it has
				// just advanced the page.
				if (this.canvas_.CheckKeyPulse(1048576))
				{
					return this.formMan_.Pop();
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}

			return true;
		}

		// ******************************************************************** 
		// Debugメソッド Window
		// ******************************************************************** 
		/// <summary>ウィンドウ確認モードの更新</summary>
		/// <returns>処理値</returns>
		public bool Update_window()
		{
			// This mode has six pages. Row 0 pages as in the other modes, except on page 1, where
			// the side keys always page because that page has no rows.
			int STATE_NUM = 6;
			if (this.state_ == 0)
			{
				int SELECT_NUM = 2;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					// tpp_index selects how many years back of tpplay_stock are shown.
					int itemNum = this.udat_.tpplay_stock.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.tpp_index = (DebugForm.tpp_index - 1 + itemNum) % itemNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.tpp_index = (DebugForm.tpp_index + 1 + itemNum) % itemNum;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 1)
			{
				if (this.canvas_.CheckKeyRepeat(65536))
				{
					this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(262144))
				{
					this.state_ = (this.state_ + 1) % STATE_NUM;
				}

				if (this.canvas_.CheckKeyPulse(1048576))
				{
					this.state_ = (this.state_ + 1) % STATE_NUM;
				}

				// This is the number of scroll positions that still fill a 13-row window. With 20
				// records, 20 - 13 + 1 = 8 positions (0..7); with 13 or fewer records there is
				// nothing to scroll.
				int itemNum = this.udat_.tpplay_battleRecode.Size() - DebugForm.TPP_DISPMAX + 1;
				if (itemNum > 0)
				{
					// Both directions wrap, so scrolling up from 0 jumps to the last window.
					if (this.canvas_.CheckKeyRepeat(131072))
					{
						this.tpp_scrollValue_ = (this.tpp_scrollValue_ - 1 + itemNum) % itemNum;
					}

					if (this.canvas_.CheckKeyRepeat(524288))
					{
						this.tpp_scrollValue_ = (this.tpp_scrollValue_ + 1) % itemNum;
					}
				}

				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 2)
			{
				// This page has fifteen rows of screen and scene tests; row 5 has no action.
				int SELECT_NUM = 15;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.formMan_.Pop();
					}
				}
				else if (this.select_ == 2)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Pushes a subform on top of the debug form and returns the Push result as
						// the update result.
						return this.Push(new SubForm(SubForm.TYPE_TEAMEDIT));
					}
				}
				else if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Resets the camera to MapMain's default position and mode 0 before
						// switching to the main game form.
						Camera.pos.x_ = MapMain.DEFAULT_INIT_CAMERA_POS[0];
						Camera.pos.y_ = MapMain.DEFAULT_INIT_CAMERA_POS[1];
						this.apdat_.camera.ChangeMode(0);
						this.formMan_.ChangeCurrentForm(this.apdat_.frmGame_, false);
					}
				}
				else if (this.select_ == 4)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.formMan_.ChangeCurrentForm(this.apdat_.frmTitle_, false);
					}
				}
				else if (this.select_ == 6)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Pops the debug form first, then pushes the match-end subform.
						this.formMan_.Pop();
						return this.Push(new SubForm(SubForm.TYPE_MATCHEND));
					}
				}
				else if (this.select_ == 7)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_FAN_FANACT));
					}
				}
				else if (this.select_ == 8)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_SUPERVISOR_DATA));
					}
				}
				else if (this.select_ == 9)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_TRADELIST));
					}
				}
				else if (this.select_ == 10)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_MEMBERINFO2));
					}
				}
				else if (this.select_ == DebugForm.PARAM_TEAMPLAYER)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
					}
				}
				else if (this.select_ == 12)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Rows 12–14 start the soccer form in states 9, 10 and 14 through
						// DEBUG_START_STATE. ChangeState is called directly only if the soccer
						// form already has apdat_.
						this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
						SoccerForm.DEBUG_START_STATE = 9;
						if (this.apdat_.frmSoccer_.apdat_ != null)
						{
							this.apdat_.frmSoccer_.ChangeState(9);
						}
					}
				}
				else if (this.select_ == DebugForm.TPP_DISPMAX)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
						SoccerForm.DEBUG_START_STATE = 10;
						if (this.apdat_.frmSoccer_.apdat_ != null)
						{
							this.apdat_.frmSoccer_.ChangeState(10);
						}
					}
				}
				else if (this.select_ == 14)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
						SoccerForm.DEBUG_START_STATE = 14;
						if (this.apdat_.frmSoccer_.apdat_ != null)
						{
							this.apdat_.frmSoccer_.ChangeState(14);
						}
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 3)
			{
				// This page has eleven rows of window and event tests.
				int SELECT_NUM = DebugForm.PARAM_TEAMPLAYER;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_MATCH_VICTORY));
					}
				}

				if (this.select_ == 2)
				{
					int changeSceneNum = SubForm.SCENE_CHANGE_NAME.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						// The scene change id wraps over SubForm.SCENE_CHANGE_NAME.
						this.ch_sChangeId = (this.ch_sChangeId - 1 + changeSceneNum) % changeSceneNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.ch_sChangeId = (this.ch_sChangeId + 1) % changeSceneNum;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// Leaves the debug form, then pushes a fade-out subform that carries the
						// chosen scene change id in value1_.
						this.formMan_.Pop();
						SubForm sf = new SubForm(SubForm.TYPE_FADE_OUT);
						sf.value1_ = this.ch_sChangeId;
						return this.Push(sf);
					}
				}

				if (this.select_ == 3)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.formMan_.Pop();
						// Runs event 1 after leaving the debug form; row 4 does the same with
						// event 2.
						this.apdat_.ExecEvent(1, null, null);
					}
				}

				if (this.select_ == 4)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.formMan_.Pop();
						this.apdat_.ExecEvent(2, null, null);
					}
				}

				if (this.select_ == 5)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_NEWGAME));
					}
				}

				if (this.select_ == 6)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_SUPERVISOR_YEAREND));
					}
				}

				if (this.select_ == 7)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_HUMANR_PLAYER));
					}
				}

				if (this.select_ == 8)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// チーム名と人数をイベントメッセージの中へ
						TeamData myTeam = this.apdat_.tData_[0];
						// Passes the team name and member count, joined by a tab, as the event
						// text, then pops this form.
						this.apdat_.ExecEvent(110, myTeam.name_ + "\t" + this.udat_.memberPDataist_.Size(), null);
						this.Pop();
					}
				}

				if (this.select_ == 9)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						SubForm sf = new SubForm(SubForm.TYPE_TENANT_LVUP);
						// Opens the tenant level-up window for tenant data id 5.
						sf.tenantDataId_ = 5;
						return this.Push(sf);
					}
				}

				if (this.select_ == 10)
				{
					if (this.canvas_.CheckKeyPulse(1048576))
					{
						return this.Push(new SubForm(SubForm.TYPE_INCOME));
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 4)
			{
				// This page has two rows: page and fan bonus simulation.
				int SELECT_NUM = 2;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				if (this.select_ == 1)
				{
					int bonusNum = this.apdat_.fanBonus_.Length;
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						DebugForm.chFanBonusIndex = (DebugForm.chFanBonusIndex - 1 + bonusNum) % bonusNum;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						DebugForm.chFanBonusIndex = (DebugForm.chFanBonusIndex + 1) % bonusNum;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						// A 1048576 pulse builds a fake match result for the selected bonus. It
						// pops this form, sets up team 0 against team 1, sets debug scores and
						// either potentials or counters according to termMode_, then starts the
						// soccer form at state 9.
						this.Pop();
						FanBonusData fan = this.apdat_.fanBonus_[DebugForm.chFanBonusIndex];
						this.udat_.gm_.teamId_[0] = 0;
						this.udat_.gm_.teamId_[1] = 1;
						TeamData myData = this.apdat_.tData_[this.udat_.gm_.teamId_[0]];
						TeamData enemyData = this.apdat_.tData_[this.udat_.gm_.teamId_[1]];
						if (fan.termMode_ == 0)
						{
							// 連敗
							DebugForm.debug_testscore[0] = 5;
							DebugForm.debug_testscore[1] = 0;
							myData.warPotential_ = 0;
							// The enemy potential grows with termModeIndex_; index 2 gives 50 +
							// 200 = 250.
							enemyData.warPotential_ = 50 + (100 * fan.termModeIndex_);
						}

						if (fan.termMode_ == 13 && fan.termModeIndex_ == 0)
						{
							// 連引き分け
							// 1:1 を繰り返す
							DebugForm.debug_testscore[0] = 1;
							// For termMode_ 13 the score is 1-1, and termModeIndex_ picks which
							// side gets potential 150: the enemy for index 0, team 0 for index 1.
							DebugForm.debug_testscore[1] = 1;
							myData.warPotential_ = 0;
							enemyData.warPotential_ = 150;
						}

						if (fan.termMode_ == 13 && fan.termModeIndex_ == 1)
						{
							// 連引き分け
							// 1:1 を繰り返す
							DebugForm.debug_testscore[0] = 1;
							DebugForm.debug_testscore[1] = 1;
							myData.warPotential_ = 150;
							enemyData.warPotential_ = 0;
						}

						if (fan.termMode_ == 1)
						{
							// 連勝
							DebugForm.debug_testscore[0] = 0;
							DebugForm.debug_testscore[1] = 5;
							myData.warPotential_ = 50 + (100 * fan.termModeIndex_);
							enemyData.warPotential_ = 0;
						}

						if (fan.termMode_ == 2)
						{
							// 負けない
							DebugForm.debug_testscore[0] = 5;
							DebugForm.debug_testscore[1] = 0;
							// Sets the win streak counter directly to the bonus's target value.
							this.udat_.game_winConsecutive_ = fan.termModeValue_;
						}

						if (fan.termMode_ == 15)
						{
							// 負けない（引き分け・勝利）
							DebugForm.debug_testscore[0] = 5;
							DebugForm.debug_testscore[1] = 0;
						}

						if (fan.termMode_ == 4)
						{
							// ゴールを決める
							DebugForm.debug_testscore[0] = 5;
							DebugForm.debug_testscore[1] = 5;
						}

						if (fan.termMode_ == 5)
						{
							// アシストをする
							PlayerData pData = (PlayerData)this.udat_.memberPDataist_.ElementAt(7);
							// Modes 5–8 work on member 7 of memberPDataist_, so at least eight
							// members are needed. Mode 5 appends the player's id three times to
							// the static debug_scorevec; this form only appends, so entries build
							// up across runs.
							DebugForm.debug_scorevec.AddElement(new java.lang.JInteger(pData.id_));
							DebugForm.debug_scorevec.AddElement(new java.lang.JInteger(pData.id_));
							DebugForm.debug_scorevec.AddElement(new java.lang.JInteger(pData.id_));
						}

						if (fan.termMode_ == 6)
						{
							// 指定の試合数
							PlayerData pData = (PlayerData)this.udat_.memberPDataist_.ElementAt(7);
							pData.matchNum_ = fan.termModeValue_;
						}

						if (fan.termMode_ == 7)
						{
							// ゴール数
							PlayerData pData = (PlayerData)this.udat_.memberPDataist_.ElementAt(7);
							pData.game_goalConsecutive_ = fan.termModeValue_;
						}

						if (fan.termMode_ == 8)
						{
							// シーズンゴール数
							PlayerData pData = (PlayerData)this.udat_.memberPDataist_.ElementAt(7);
							pData.game_goalTotal_ = fan.termModeValue_;
						}

						if (fan.termMode_ == 11)
						{
							// 勝利数
							SupervisorData sData = this.apdat_.svisorData_[this.udat_.selectSupervisorId_];
							// Sets the selected supervisor's win total to the target value.
							sData.winTotal_ = fan.termModeValue_;
						}

						if (fan.termMode_ == 12)
						{
							// 観客
							this.udat_.customer_total_ = fan.termModeValue_;
						}

						this.formMan_.ChangeCurrentForm(this.apdat_.frmSoccer_, false);
						// Scores are written both before and after ChangeState(9), so score_ ends
						// up holding the debug scores whatever the state change does to it.
						this.udat_.gm_.score_[0] = DebugForm.debug_testscore[0];
						this.udat_.gm_.score_[1] = DebugForm.debug_testscore[1];
						SoccerForm.DEBUG_START_STATE = 9;
						if (this.apdat_.frmSoccer_.apdat_ != null)
						{
							this.apdat_.frmSoccer_.ChangeState(9);
						}

						this.udat_.gm_.score_[0] = DebugForm.debug_testscore[0];
						this.udat_.gm_.score_[1] = DebugForm.debug_testscore[1];
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}
			else if (this.state_ == 5)
			{
				// This page has one row only, so select_ stays 0 and row 0 pages.
				int SELECT_NUM = 1;
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					this.select_ = (this.select_ - 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1 + SELECT_NUM) % SELECT_NUM;
				}

				if (this.select_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(65536))
					{
						this.state_ = (this.state_ - 1 + STATE_NUM) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyRepeat(262144))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}

					if (this.canvas_.CheckKeyPulse(1048576))
					{
						this.state_ = (this.state_ + 1) % STATE_NUM;
					}
				}

				// return
				if (this.apdat_.IsPushSoftLabel(2))
				{
					return this.formMan_.Pop();
				}
			}

			return true;
		}

		// ******************************************************************** 
		// 描画処理。
		// ******************************************************************** 
		/// <summary>モードごとの画面を描画する</summary>
		/// <param name="g">キャンバス</param>
		public override void Draw(Graphics g)
		{
			// Draws the same mode and page that Update handled, reading state_ and select_.
			if (this.mode == MODE_PARAM)
			{
				this.Draw_param(g);
			}
			else if (this.mode == MODE_GAMEPARAM)
			{
				this.Draw_gameParam(g);
			}
			else if (this.mode == MODE_WINDOW)
			{
				this.Draw_window(g);
			}
		}

		// ********************************************************
		// Drawメソッド Param
		// *******************************************************
		/// <summary>パラメータ確認モードを描画する</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_param(Graphics g)
		{
			// Each mode paints a 240×240 background in its own colour: dark red here, dark green
			// for gameParam and dark blue for window.
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(64,0,0));
			g.FillRect(0,0,240,240);
			if (this.state_ == 0)
			{
				// These are the names of the nine evaluation tables, indexed by
				// COATEVA_ROOT_INDEX.
				string[] type = new string[] { "new_offence", "new_deffence", "new_offence_Pass", "passer2", "freerun2", "守備用", "ルーズボール用", "パッサー用", "味方フリーラン用" };
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "チーム", string.Empty + (DebugForm.COATEVA_TEAM_ID) }, new string[] { "種類", string.Empty + type[DebugForm.COATEVA_ROOT_INDEX] }, new string[] { "枠" + (this.waku[DebugForm.COATEVA_WAKU]), string.Empty } };
				try
				{
					// The grid is drawn before the text rows. Exceptions, such as those raised
					// when no match teams exist, are swallowed so the text still appears.
					this.Draw_coatEva(g);
				}
				catch (System.Exception)
				{
				}

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					// Rows are 14 pixels apart starting at y 10, with labels at x 20 and values at
					// x 120; the selected row gets a ○ at x 5. Every page repeats this layout.
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 1)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 2)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 3)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 4)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 5)
			{
				// Shows league round league_setu_ + 1 and the team count.
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "リーグ更新", "　　　第" + (this.udat_.league_setu_ + 1) + "節" }, new string[] { "チーム数", "　　　" + this.udat_.league_teamNum_ } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 6)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 7)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "試合シーン(決定)", "　　　" },  new string[] { "戦力値_味方", "　　　" + (this.udat_.gm_.team_potential_[0]) }, new string[] { "戦力値_敵", "　　　" + (this.udat_.gm_.team_potential_[1]) }, new string[] { "ﾌｫｰﾒｰｼｮﾝ_味方", "　　　" }, new string[] { "ﾌｫｰﾒｰｼｮﾝ_敵", "　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 8)
			{
				// pos and depth show the part selected on page 8 of Update_param, read from the
				// same Map tables.
				int[] pos = null;
				if (this.GOAL == 0)
				{
					pos = Map.GOAL1_PARTS_POS[this.GOAL_INDEX];
				}

				if (this.GOAL == 1)
				{
					pos = Map.GOAL2_PARTS_POS[this.GOAL_INDEX];
				}

				int grY = 0;
				if (this.GOAL == 0)
				{
					grY = Map.GOAL1_PARTS_GRA[this.GOAL_INDEX][2];
				}

				if (this.GOAL == 1)
				{
					grY = Map.GOAL2_PARTS_GRA[this.GOAL_INDEX][2];
				}

				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "GOAL", "　　　" + (this.GOAL) }, new string[] { "GOAL_INDEX", "　　　" + Map.GOAL_PARTS_NAME[this.GOAL_INDEX] }, new string[] { "OX", "　　　" + (pos[0]) }, new string[] { "OY", "　　　" + (pos[1]) }, new string[] { "depth", "　　　" + (grY) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}

				// Draws the goal preview after the text rows.
				this.Draw_goal(g);
			}
			else if (this.state_ == 9)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}

				this.Draw_goalMini(g);
			}
			else if (this.state_ == 10)
			{
				string talkStr = AppData.talks_[DebugForm.ch_talks];
				string[] tArray = StringUtil.Split(talkStr, "\t");

				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "負荷チェック", "　　　" + (this.on_off[DebugForm.flg_loadCheck]) }, new string[] { "ＦＰＳ表示", "　　　" + (this.on_off[game.UserData.DEBUG_DISPFPS]) }, new string[] { "新聞チェック", string.Empty + (DebugForm.ch_news) + "/" + (this.apdat_.newsTitles_.Length - 1) + ":" + (this.apdat_.newsTitles_[DebugForm.ch_news]) }, new string[] { "会話文チェック", string.Empty + (DebugForm.ch_talks) + "/" + (AppData.talks_.Length - 1) }, new string[] { "ｲﾍﾞﾝﾄﾒｯｾｰｼﾞﾁｪｯｸ", string.Empty + (DebugForm.ch_eventMsgs) + "/" + (this.apdat_.eventMsgs_.Length - 1) }, new string[] { "ﾎﾟｯﾌﾟｱｯﾌﾟﾁｪｯｸ", "　　" + (DebugForm.ch_popUp + 1) + ":" + game.UserData.POPUP_MEM[DebugForm.ch_popUp] }, new string[] { "ゲーム要素open", "　　" + (this.on_off[DebugForm.ch_elements]) }, new string[] { "給料MAX", "　　" + (this.on_off[game.UserData.DEBUG_SALLARY_MAX]) }, new string[] { "フキダシ(" + (this.fukidashiIndex_) + "/" + (game.UserData.EF_FEELPT_COMMENT_[0].Length - 1) + ")", string.Empty }, new string[] { "気持ち" + (this.fukidashiFeel_) + "%", string.Empty } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					int ly = 10 + (i * 14);
					g.DrawString(strs[i][0], 20, ly);
					g.DrawString(strs[i][1], 120, ly);
					if (this.select_ == i)
					{
						g.DrawString("○", 5, ly);
					}

					// フキダシと気持ちの表示
					if (i == 8)
					{
						// The balloon preview is drawn while row 8 renders and the feeling gauge
						// while row 9 renders, each offset below its row at x 160.
						string msg = game.UserData.EF_FEELPT_COMMENT_[0][this.fukidashiIndex_];
						this.apdat_.DrawFukidashiBalloon(g, msg, 160, ly + 20, SubForm.SC_WINDOW_BLUE);
					}

					if (i == 9)
					{
						// Draws the feeling gauge for fukidashiFeel_ (0..100), passing 78 as
						// given.
						this.apdat_.DrawFukidashiKimochi(g, 160, ly + 20 + 8, this.fukidashiFeel_, 78);
					}
				}
			}
			else if (this.state_ == DebugForm.PARAM_TEAMPLAYER)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "このデバッグ機能は現在使えません", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
		}

		// ********************************************************
		// Drawメソッド gameParam
		// *******************************************************
		/// <summary>ゲームパラメータモードを描画する</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_gameParam(Graphics g)
		{
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,64,0));
			g.FillRect(0,0,240,240);
			if (this.state_ == 0)
			{
				// フォーメーション
				int fomationNum = 0;
				// Counts open formations (state_ 1) for the last row.
				for (int i = 0; i < this.apdat_.formationData_.Length; i++)
				{
					FormationData fData = this.apdat_.formationData_[i];
					if (fData.state_ == 1)
					{
						fomationNum++;
					}
				}

				// Stored year, month and week are shown plus one.
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "    0:window" }, new string[] { "年", "　　" + (this.apdat_.save_.ints[1] + 1) }, new string[] { "月", "　　" + (this.apdat_.save_.ints[2] + 1) }, new string[] { "週", "　　" + (this.apdat_.save_.ints[3] + 1) }, new string[] { "お金(決定+)", "　　" + (AppData.CommaSeparate(this.apdat_.save_.lngs[0])) + "万" }, new string[] { "試合時間_STOP", "　　" + (this.on_off[SoccerForm.DEBUG_GAMETIMESTOP]) }, new string[] { "試合速度_5KEY", "　　" + (this.on_off[SoccerForm.DEBUG_GAMEMODE_5KEY]) }, new string[] { "f_選手全員出現", "　　　　" + (this.on_off[DebugForm.flg_playerAll]) }, new string[] { "f_選手全員LVMAX", "　　　　" + (this.on_off[DebugForm.flg_playerLvMax]) }, new string[] { "f_選手全員ﾄﾚｰﾆﾝｸﾞP_MAX", "　　　　" + (this.on_off[DebugForm.flg_playerTPMax]) }, new string[] { "f_ﾌｫｰﾒｰｼｮﾝMAX", "　　　　" + (this.on_off[DebugForm.flg_formationMax]) }, new string[] { "f_総合力MAX", "　　　　" + (this.on_off[DebugForm.flg_warPMax]) }, new string[] { "研究ﾎﾟｲﾝﾄMAX", "　　　　" + (this.on_off[DebugForm.flg_researchPointMax]) }, new string[] { "負荷ﾁｪｯｸﾓｰﾄﾞ", "　　　　" + (this.on_off[DebugForm.flg_loadCheck]) }, new string[] { "ﾒﾆｭｰ全部open", "　　　　" + (this.on_off[DebugForm.flg_menuOpen]) }, new string[] { "ﾌｫｰﾒｰｼｮﾝ数", "　　　　" + (fomationNum) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 1)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "    0:window" },  new string[] { "max_ファン", "　　　" + (this.on_off[DebugForm.max_fan]) }, new string[] { "max_応援", "　　　" + (this.on_off[DebugForm.max_assist]) }, new string[] { "max_知名度", "　　　" + (this.on_off[DebugForm.max_nameValue]) }, new string[] { "f_ﾘｰｸﾞ戦MAX", "　　　" + (this.on_off[DebugForm.flg_leagueMax]) }, new string[] { "f_ｶｯﾌﾟ戦MAX", "　　　" + (this.on_off[DebugForm.flg_qmMax]) }, new string[] { "f_ﾄﾚｰﾆﾝｸﾞMAX", "　　　" + (this.on_off[DebugForm.flg_trainingMax]) }, new string[] { "f_地域活動MAX", "　　　" + (this.on_off[DebugForm.flg_fanPMax]) }, new string[] { "f_ﾄﾚｰﾄﾞMAX", "　　　" + (this.on_off[DebugForm.flg_tradeMax]) }, new string[] { "f_施設MAX", "　　　" + (this.on_off[DebugForm.flg_tenantMax]) }, new string[] { "f_ｽﾎﾟﾝｻｰMAX", "　　　" + (this.on_off[DebugForm.flg_sponsorMax]) }, new string[] { "f_監督MAX", "　　　" + (this.on_off[DebugForm.flg_svisorMax]) }, new string[] { "監督LV_MAX", "　　　" + (this.on_off[DebugForm.flg_LVMAX_svisor]) }, new string[] { "地域活動RANK_MAX", "　　　" + (this.on_off[DebugForm.flg_LVMAX_fanAct]) }, new string[] { "ｽﾎﾟﾝｻｰ満足度_MAX", "　　　" + (this.on_off[DebugForm.flg_LVMAX_sponsor]) }, new string[] { "施設LV_MAX", "　　　" + (this.on_off[DebugForm.flg_LVMAX_tenant]) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 2)
			{
				string[] type = new string[] { "通常", "攻め重視", "守り重視" };
				string[] type2 = new string[] { "通常", "ﾄﾞﾘﾌﾞﾙ主体", "ﾛﾝｸﾞﾊﾟｽ主体" };
				int trainingNum = 0;
				for (int i = 0; i < this.apdat_.trainingData_.Length; i++)
				{
					TrainingData tData = this.apdat_.trainingData_[i];
					if (tData.state_ == 1)
					{
						trainingNum++;
					}
				}

				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "オーラMAX", string.Empty }, new string[] { "ﾌｫｰﾒｰｼｮﾝﾀｲﾌﾟ", string.Empty + (type[this.ch_formationId]) }, new string[] { "ﾀｲﾌﾟ別の補正値", string.Empty + (Team.FORMATION_TYPE_RATE[this.ch_formationId]) }, new string[] { "守備の補正", string.Empty + (Team.FORMATION_RATE_DEFFECNE) }, new string[] { "攻めのﾀｲﾌﾟ", "　　　　" + (type2[this.ch_ameftoId]) }, new string[] { "攻め:距離test", "　　　　" + (Team.AMEFTO_PZ[this.ch_ameftoId]) }, new string[] { "攻め:TIMEtest", "　　　　" + (Team.AMEFTO_ONECHARGETIME_PLAYER) }, new string[] { "チームの歴史", "　　　　" }, new string[] { "ﾄﾚｰﾆﾝｸﾞ数", "　　　　" + (trainingNum) }, new string[] { "通貨単位の切り替え", "　　　　" + (this.apdat_.sysSave_.ints[14]) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 3)
			{
				// Sound names are looked up in the SE list by turning picker slots back into sound
				// ids and subtracting the BGM count. For example, with 5 BGM names, kick slot 0
				// reads SE row 0 + 8 - 5 = 3.
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "BGM_テスト", string.Empty + (AppData.SOUND_FILENAME[0][this.ch_bgmIndex]) }, new string[] { "SE_テスト", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_seIndex]) }, new string[] { "BGM音量", string.Empty + (this.ch_bgmVolumeIndex) }, new string[] { "SE音量", string.Empty + (this.ch_seVolumeIndex) }, new string[] { "ｷｯｸ音ﾗﾝﾀﾞﾑ", string.Empty + (this.on_off[Ball.SOUND_RANDOM]) }, new string[] { "ﾊﾟｽ", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_kickSound[0] + 8 - AppData.SOUND_FILENAME[0].Length]) }, new string[] { "ｸﾘｱｰ", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_kickSound[1] + 8 - AppData.SOUND_FILENAME[0].Length]) }, new string[] { "ｾﾝﾀﾘﾝｸﾞ", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_kickSound[2] + 8 - AppData.SOUND_FILENAME[0].Length]) }, new string[] { "ｽﾛｰｲﾝ", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_kickSound[3] + 8 - AppData.SOUND_FILENAME[0].Length]) }, new string[] { "ﾍﾃﾞｨﾝｸﾞ", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_kickSound[4] + 8 - AppData.SOUND_FILENAME[0].Length]) }, new string[] { "ｼｭｰﾄ_kick", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_shootSound[0] + 15 - AppData.SOUND_FILENAME[0].Length]) }, new string[] { "ｼｭｰﾄ_head", string.Empty + (AppData.SOUND_FILENAME[1][this.ch_shootSound[1] + 15 - AppData.SOUND_FILENAME[0].Length]) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 4)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "試合スタート", "　　　" }, new string[] { "Ｐ１チーム", "　　　" + (this.apdat_.tData_[this.TEST_P1_TEAM].name_) }, new string[] { "Ｐ１戦力値", "　　　" + (this.TEST_P1_POTENTIAL) }, new string[] { "Ｐ１ﾌｫｰﾒｰｼｮﾝ", "　　　" + (this.apdat_.formationData_[this.TEST_P1_FORMATION].name_) }, new string[] { "Ｐ２チーム", "　　　" + (this.apdat_.tData_[this.TEST_P2_TEAM].name_) }, new string[] { "Ｐ２戦力値", "　　　" + (this.TEST_P2_POTENTIAL) }, new string[] { "Ｐ２ﾌｫｰﾒｰｼｮﾝ", "　　　" + (this.apdat_.formationData_[this.TEST_P2_FORMATION].name_) }, new string[] { "スタジアム", "　　　" + (this.apdat_.stadiumData_[this.TEST_STADIUM].name_) }, new string[] { "スタジアムの土", "　　　" + (Map.MAP_GROUND_NAME[this.TEST_GROUND]) }, new string[] { "test_state", "　　　" }, new string[] { "両チーム戦力500(決定)", "　　　" }, new string[] { "両チーム戦力1000(決定)", "　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 5)
			{
				// body and head refer to the live offset-table rows edited on this page.
				int[] body = Player.body_off[this.PLAYER_SEB];
				int[] head = Player.head_off[this.PLAYER_SEB][this.PLAYER_DIRECT][this.PLAYER_FRAME];
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "face", string.Empty + ((this.PLAYER_FACE - 300)) }, new string[] { "body", string.Empty + (this.PLAYER_BODY) }, new string[] { "seb", string.Empty + (Player.SEB_NAME[this.PLAYER_SEB]) }, new string[] { "direct", string.Empty + (this.PLAYER_DIRECT) }, new string[] { "frame", string.Empty + (this.PLAYER_FRAME) }, new string[] { "anime", string.Empty + (this.on_off[this.PLAYER_ANIME]) }, new string[] { "body_ox", string.Empty + (body[0]) }, new string[] { "body_oy", string.Empty + (body[1]) }, new string[] { "head_ox", string.Empty + (head[0]) }, new string[] { "head_oy", string.Empty + (head[1]) }, new string[] { "head_f", string.Empty }, new string[] { "team", string.Empty + (this.PLAYER_TEAM) }, new string[] { "ball", string.Empty + (this.on_off[this.BALL]) }, new string[] { "eff", string.Empty + (Player.PLAYER_EFLIST_NAME[this.PLAYER_EFINDEX]) }, new string[] { "shadow", string.Empty + (this.on_off[this.SHADOW]) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}

				// The sprite preview is drawn last, in the box Draw_player fills around (194, 58).
				this.Draw_player(g);
			}
			else if (this.state_ == 6)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "メイン画面_練習環境Lv", "　　　" + (this.udat_.tAreaLv_) }, new string[] { "メイン画面_コート数", "　　　" + (this.udat_.tAreaRootNum_) } };
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
		}

		// ********************************************************
		// Drawメソッド Window
		// *******************************************************
		/// <summary>ウィンドウ確認モードを描画する</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_window(Graphics g)
		{
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,0,64));
			g.FillRect(0,0,240,240);
			if (this.state_ == 0)
			{
				// 年別の記録
				int[] data = this.udat_.tpplay_stock[DebugForm.tpp_index];

				// data holds one year's totals in the order labelled: funds, wins, draws, losses,
				// four research values and team rating.
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "チェック年数", "　　　" + DebugForm.tpp_index + "年前" }, new string[] { "t_資金", "　　　" + (data[0]) }, new string[] { "t_勝ち", "　　　" + (data[1]) }, new string[] { "t_引分", "　　　" + (data[2]) }, new string[] { "t_負け", "　　　" + (data[3]) }, new string[] { "t_研究_ﾌｧﾝ", "　　　" + (data[4]) }, new string[] { "t_研究_ｱｲﾃﾞｱ", "　　　" + (data[5]) }, new string[] { "t_研究_ﾌｨｼﾞｶﾙ", "　　　" + (data[6]) }, new string[] { "t_研究_戦術", "　　　" + (data[7]) }, new string[] { "t_ﾁｰﾑ評価", "　　　" + (data[8]) } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));

					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 1)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "試合No  対戦相手      スコア  結果", "　　　　" }, };
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
				}
				// Record rows start at y 38, below the two header rows, and show at most
				// TPP_DISPMAX entries from tpp_scrollValue_.
				int py = 38;
				int ebmY = 0;
				for (int i = this.tpp_scrollValue_; i < this.udat_.tpplay_battleRecode.Size(); i++)
				{
					int k = i - this.tpp_scrollValue_;
					if (k >= DebugForm.TPP_DISPMAX)
					{
						break;
					}

					int[] bdat = (int[])this.udat_.tpplay_battleRecode.ElementAt(i);
					// bdat[1] packs the opponent and score as team × 10000 + own × 100 + enemy.
					// For example, 30201 gives team 3 and a 2-1 score.
					int sideInfo = bdat[1];
					int teamNo = sideInfo / 10000;
					int myScore = sideInfo / 100 % 100;
					int enemyScore = sideInfo % 100;
					ebmY = py + (k * 14);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));

					// bdat[0] is drawn as the match number; the trailing 4 and 2 arguments are
					// passed to DrawString as given.
					g.DrawString("" + bdat[0], 47, ebmY, 4);

					TeamData td = this.apdat_.tData_[teamNo];
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
					g.DrawString(td.name_, 66, ebmY);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
					g.DrawString(myScore + "-" + enemyScore, 166, ebmY, 2);
					string resultStr = string.Empty;
					// A win shows a blue ○, a draw a white △ and a loss a red ×.
					if (myScore > enemyScore)
					{
						g.SetColor(SubForm.SC_WINDOW_BLUE);
						resultStr = "○";
					}
					else if (myScore == enemyScore)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
						resultStr = "△";
					}
					else
					{
						g.SetColor(SubForm.SC_WINDOW_RED);
						resultStr = "×";
					}

					g.DrawString(resultStr, 206, ebmY);
				}

				// Draws a scrollbar at x 226 spanning 181 pixels, fed the scroll position, the
				// last record index and the window size.
				this.apdat_.DrawVerticalScroll2(g, 226, 38, 3, 181, this.tpp_scrollValue_, this.udat_.tpplay_battleRecode.Size() - 1, DebugForm.TPP_DISPMAX);
			}
			else if (this.state_ == 2)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "試合の画面遷移テスト(決定)", "　　　" }, new string[] { "新編集画面テスト(決定)", "　　　" }, new string[] { "メイン画面テスト(決定)", "　　　" }, new string[] { "タイトル(決定)", "　　　" }, new string[] { "他の試合結果(決定)", "　　　" }, new string[] { "試合終了(決定)", "　　　" }, new string[] { "ファン活動(決定)", "　　　" }, new string[] { "監督(決定)", "　　　" }, new string[] { "ﾄﾚｰﾄﾞﾘｽﾄ(決定)", "　　　" }, new string[] { "ﾒﾝﾊﾞｰ一覧(決定)", "　　　" }, new string[] { "ﾎﾞｰﾅｽ画面のﾁｪｯｸ(決定)_選手", "　　　" }, new string[] { "ﾎﾞｰﾅｽ画面のﾁｪｯｸ(決定)_ﾌｧﾝ", "　　　" }, new string[] { "ﾎﾞｰﾅｽ画面のﾁｪｯｸ(決定)_収支情報", "　　　" }, new string[] { "ﾎﾞｰﾅｽ画面のﾁｪｯｸ(決定)_選手new[", "　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 3)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "優勝シーン", "　　　" }, new string[] { "シーン切り替え", "　　　" + SubForm.SCENE_CHANGE_NAME[this.ch_sChangeId] }, new string[] { "イベント_喜び", "　　　" }, new string[] { "イベント_悲しみ", "　　　" }, new string[] { "ゲームスタート", "　　　" }, new string[] { "年末人事_監督", "　　　" }, new string[] { "年末人事_選手", "　　　" }, new string[] { "年末人事", "　　　" }, new string[] { "施設のLVUP", "　　　" }, new string[] { "収支報告", "　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 4)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" }, new string[] { "ﾌｧﾝﾎﾞｰﾅｽのﾁｪｯｸ", "　　　" + this.apdat_.fanBonus_[DebugForm.chFanBonusIndex].message_ } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}
			}
			else if (this.state_ == 5)
			{
				string[][] strs = new string[][] { new string[] { "<< 次のページへ" + this.state_ + " >> ", "　　　　" } };

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int i = 0; i < strs.Length; i++)
				{
					g.DrawString(strs[i][0], 20, 10 + (i * 14));
					g.DrawString(strs[i][1], 120, 10 + (i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5, 10 + (i * 14));
					}
				}

				// 保存された文字列を行ごとに表示
				string talkStr = this.apdat_.sysSave_.strs[DebugForm.PARAM_TEAMPLAYER];
				// Shows system save string 11 (PARAM_TEAMPLAYER used as the index) one line per
				// newline, starting one row below the header.
				string[] speakLines = StringUtil.Split(talkStr, "\n");
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
				for (int k = 0; k < speakLines.Length; k++)
				{
					g.DrawString(speakLines[k], 20, 10 + (k * 14) + 14);
				}
			}
		}

		/// <summary>再開処理</summary>
		/// <returns>処理値</returns>
		public override bool Resume()
		{
			// There is nothing to restore when the form becomes current again.
			return true;
		}

		// ******************************************************************** 
		// Debug描画メソッド。
		// ******************************************************************** 
		/// <summary>コート評価と選手の位置を表示する</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_coatEva(Graphics g)
		{
			// Paints the selected evaluation table as a coloured chip grid, then overlays the
			// passer, the two formation bands, the attack target line and the players. It reads
			// udat_.teams_ and udat_.ball_, and Draw_param calls it inside a try.
			int[][] array = null;
			// mTeam is the chosen team and eTeam the other one, found by 1 - id.
			Team mTeam = this.udat_.teams_[DebugForm.COATEVA_TEAM_ID];
			Team eTeam = this.udat_.teams_[1 - DebugForm.COATEVA_TEAM_ID];
			if (DebugForm.COATEVA_ROOT_INDEX == 0)
			{
				array = mTeam.coatEva_new_offence;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 1)
			{
				array = mTeam.coatEva_new_deffence;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 2)
			{
				array = mTeam.coatEva_new_offence_passer;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 3)
			{
				array = mTeam.coatEva_passer2;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 4)
			{
				array = mTeam.coatEva_freeRun2;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 5)
			{
				array = mTeam.coatEva_defence;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 6)
			{
				array = mTeam.coatEva_looseBall;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 7)
			{
				array = mTeam.coatEva_passer;
			}
			else if (DebugForm.COATEVA_ROOT_INDEX == 8)
			{
				array = mTeam.coatEva_freeRun;
			}

			// Each chip is 10 pixels, and the grid is centred on x 120. With 9 chips across, 9 / 2
			// × 10 = 40, so ox is 80 and the grid spans 80..170.
			int CLSL = 10;
			int ox = 120 - (Map.MAPCHIP_COAT_WNUM / 2 * CLSL);
			int oy = 60;
			int wrX = 0;
			int wrY = 0;
			int whY = 0;
			int col = 0;
			// Rows are drawn from the highest index down while whY counts screen rows up from 0,
			// so the top screen row shows the last table row.
			for (wrY = Map.MAPCHIP_COAT_HNUM - 1; 0 <= wrY; wrY--)
			{
				for (wrX = 0; wrX < Map.MAPCHIP_COAT_WNUM; wrX++)
				{
					col = array[wrY][wrX];
					// Values below 20 are blue, below 40 cyan, below 60 green, below 80 yellow,
					// and anything else red; for example, 55 is green.
					if (col < 20)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,0,255));
					}
					else if (col < 40)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,255,255));
					}
					else if (col < 60)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,255,0));
					}
					else if (col < 80)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
					}
					else
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,0,0));
					}

					int cx = ox + (wrX * CLSL);
					int cy = oy + (whY * CLSL);
					g.FillRect(cx,cy,CLSL,CLSL);
				}

				whY++;
			}

			if (DebugForm.COATEVA_WAKU == 0)
			{
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(128,128,128));
				// The grey outlines are the same for every cell, so this loop can use wrY without
				// flipping it.
				for (wrY = Map.MAPCHIP_COAT_HNUM - 1; 0 <= wrY; wrY--)
				{
					for (wrX = 0; wrX < Map.MAPCHIP_COAT_WNUM; wrX++)
					{
						int cx = ox + (wrX * CLSL);
						int cy = oy + (wrY * CLSL);
						g.DrawRect(cx,cy,CLSL,CLSL);
					}
				}
			}

			// パサーの位置
			Player passer = mTeam.GetPasser();
			// Falls back to the other team's passer when the chosen team has none.
			if (passer == null)
			{
				passer = eTeam.GetPasser();
			}

			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,0,0));
			if (passer != null)
			{
				int cx = ox + (passer.address_[0] * CLSL);
				// The passer's chip row is flipped to match the grid; with 12 rows, address row 0
				// lands on screen row 11.
				int cy = oy + ((Map.MAPCHIP_COAT_HNUM - 1 - passer.address_[1]) * CLSL);
				g.DrawRect(cx,cy,CLSL,CLSL);
			}

			// ボールを持っているチーム
			int id_ = -1;
			// The overlays below need a team tied to the ball: the current owner, otherwise the
			// last owner. With neither, drawing stops here.
			if (this.udat_.ball_.owner_ != null)
			{
				id_ = this.udat_.ball_.owner_.team_id_;
			}
			else if (this.udat_.ball_.lastOwner_ != null)
			{
				id_ = this.udat_.ball_.lastOwner_.team_id_;
			}

			if (id_ == -1)
			{
				return;
			}

			Team maTeam = this.udat_.teams_[0];
			Team enTeam = this.udat_.teams_[1];
			int drawX1 = ox;
			int drawX2 = ox + (Map.MAPCHIP_COAT_WNUM * CLSL);

			// チーム2の陣形の範囲
			int drawY1 = (int) game.GameUtil.RateConvert(enTeam.fPos_[1] + enTeam.fPos_[3] / 2, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
			// fPos_[1] and fPos_[3] are the band's centre and height in world z. The arguments
			// pair z 900 with the grid top oy and -900 with its bottom, and the rectangle spans
			// the full grid width plus 2 pixels on each side.
			int drawY2 = (int) game.GameUtil.RateConvert(enTeam.fPos_[1] - enTeam.fPos_[3] / 2, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
			drawX1 = drawX1 - 2;
			drawX2 = drawX2 + 2;
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,168,255));
			g.DrawRect(drawX1, drawY1, drawX2 - drawX1, drawY2 - drawY1);
			// A second, inset rectangle thickens the outline to 2 pixels.
			g.DrawRect(drawX1 + 1, drawY1 + 1, drawX2 - drawX1 - 2, drawY2 - drawY1 - 2);

			// チーム1の陣形の範囲
			drawX1 = ox;
			drawX2 = ox + (Map.MAPCHIP_COAT_WNUM * CLSL);
			drawY1 = (int) game.GameUtil.RateConvert(maTeam.fPos_[1] + maTeam.fPos_[3] / 2, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
			drawY2 = (int) game.GameUtil.RateConvert(maTeam.fPos_[1] - maTeam.fPos_[3] / 2, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,206,16));
			g.DrawRect(drawX1, drawY1, drawX2 - drawX1, drawY2 - drawY1);
			g.DrawRect(drawX1 + 1, drawY1 + 1, drawX2 - drawX1 - 2, drawY2 - drawY1 - 2);

			// 攻めの目標ライン
			int amefotoDrawX1 = ox;
			int amefotoDrawX2 = ox + (Map.MAPCHIP_COAT_WNUM * CLSL);
			// The target line uses the z of the chosen team's first amefto_goalPos_ entry.
			int amefotoDrawY = (int) game.GameUtil.RateConvert(mTeam.amefto_goalPos_[0].z_, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
			// The colour alternates every 2 frames: yellow and light green for team 0, blue shades
			// otherwise. frame_ wraps to 0 before it can reach int.MaxValue (int.MaxValue - 1 + 1
			// → 0), so the modulo never sees a negative value.
			if ((this.frame_ % 4) < 2)
			{
				if (mTeam.team_id_ == 0)
				{
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
				}
				else
				{
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,0,255));
				}
			}
			else if (mTeam.team_id_ == 0)
			{
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(200,255,100));
			}
			else
			{
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(100,100,255));
			}

			if (id_ != -1)
			{
				g.DrawLine(amefotoDrawX1, amefotoDrawY, amefotoDrawX2, amefotoDrawY, 1);
				g.DrawLine(amefotoDrawX1, amefotoDrawY + 1, amefotoDrawX2, amefotoDrawY + 1, 1);
			}

			int playerSize = 6;
			// Team 1 is drawn first so team 0's orange dots sit on top.
			for (int t = this.udat_.teams_.Length - 1; 0 <= t; t--)
			{
				for (int p = 0; p < this.udat_.teams_[t].players_.Length; p++)
				{
					Player player = this.udat_.teams_[t].players_[p];
					// World x -450..450 maps across the grid width and z 900..-900 down its
					// height, the same mapping used for the bands.
					int drawX = (int) game.GameUtil.RateConvert(player.pos_.x_, -450f, 450f, ox, ox + (Map.MAPCHIP_COAT_WNUM * CLSL), true);
					int drawY = (int) game.GameUtil.RateConvert(player.pos_.z_, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
					if (t == 1)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,128,128));
					}
					else
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,122,0));
					}

					g.FillArc(drawX, drawY, playerSize, playerSize, 0f, 359f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,0,0));
					g.DrawArc(drawX, drawY, playerSize - 1, playerSize - 1, 0, 359, 1);
					// Players with bit 4 of flag_ get a larger magenta disc drawn over their dot.
					if (BitUtil.Check(player.flag_, 4))
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,0,255));
						g.FillArc(drawX - 2, drawY - 2, playerSize + 4, playerSize + 4, 0f, 359f);
					}
				}
			}
		}

		/// <summary>選手の移動範囲を表示する</summary>
		/// <param name="g">キャンバス</param>
		/// <param name="team_id">チームのID</param>
		/// <param name="p_id">選手のID</param>
		public void Draw_moveArea(Graphics g, int team_id, int p_id)
		{
			// Shows one team's formation band and one player's assigned chips over a white grid,
			// using the corner arrays allocated in Init.
			Team team = this.udat_.teams_[team_id];
			int CLSL = 10;
			int ox = 120 - (Map.MAPCHIP_COAT_WNUM / 2) * CLSL;
			int oy = 60;
			for (int wrY = Map.MAPCHIP_COAT_HNUM - 1; 0 <= wrY; wrY--)
			{
				for (int wrX = 0; wrX < Map.MAPCHIP_COAT_WNUM; wrX++)
				{
					int cx = ox + (wrX * CLSL);
					int cy = oy + (wrY * CLSL);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,255));
					g.DrawRect(cx, cy, CLSL, CLSL);
				}
			}

			// フォーメーションの範囲
			this.formationRect_global_pos[0].x_ = team.fPos_[0] - team.fPos_[2] / 2;
			// Corners are built from centre fPos_[0], fPos_[1] and size fPos_[2], fPos_[3]: corner
			// 0 is min x/max z, 1 is max x/max z, 2 is max x/min z and 3 is min x/min z.
			this.formationRect_global_pos[0].z_ = team.fPos_[1] + team.fPos_[3] / 2;
			this.formationRect_global_pos[1].x_ = team.fPos_[0] + team.fPos_[2] / 2;
			this.formationRect_global_pos[1].z_ = team.fPos_[1] + team.fPos_[3] / 2;
			this.formationRect_global_pos[2].x_ = team.fPos_[0] + team.fPos_[2] / 2;
			this.formationRect_global_pos[2].z_ = team.fPos_[1] - team.fPos_[3] / 2;
			this.formationRect_global_pos[3].x_ = team.fPos_[0] - team.fPos_[2] / 2;
			this.formationRect_global_pos[3].z_ = team.fPos_[1] - team.fPos_[3] / 2;
			for (int i = 0; i < this.formationRect_global_pos.Length; i++)
			{
				// Converts each corner with the same world-to-grid mapping as Draw_coatEva.
				this.formationRect_camera_pos[i][0] = (int) game.GameUtil.RateConvert(this.formationRect_global_pos[i].x_, -450f, 450f, ox, ox + (Map.MAPCHIP_COAT_WNUM * CLSL), true);
				this.formationRect_camera_pos[i][1] = (int) game.GameUtil.RateConvert(this.formationRect_global_pos[i].z_, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
			}

			// Fills the band in translucent red, taking the width from corners 0→1 and the height
			// from corners 0→2.
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,0,0,128));
			g.FillRect(this.formationRect_camera_pos[0][0], this.formationRect_camera_pos[0][1], this.formationRect_camera_pos[1][0] - this.formationRect_camera_pos[0][0], this.formationRect_camera_pos[2][1] - this.formationRect_camera_pos[0][1]);

			// 指定した選手の担当範囲
			for (int p = 0; p < team.players_.Length; p++)
			{
				Player player = team.players_[p];
				if (p == p_id)
				{
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0,255,0,220));
					// Fills chips for the chosen player from the row of formation_address_ corner
					// 0 down to corner 3 and from the column of corner 0 to corner 1, flipping
					// rows the same way as the passer marker.
					for (int yyy = player.formation_address_[0][1]; yyy >= player.formation_address_[3][1]; yyy--)
					{
						for (int xxx = player.formation_address_[0][0]; xxx <= player.formation_address_[1][0]; xxx++)
						{
							int cx = ox + (xxx * CLSL);
							int cy = oy + ((Map.MAPCHIP_COAT_HNUM - yyy - 1) * CLSL);
							g.FillRect(cx,cy,CLSL,CLSL);
						}
					}
				}
			}

			// 選手の位置
			int playerSize = 6;
			for (int p = 0; p < team.players_.Length; p++)
			{
				Player player = team.players_[p];
				int drawX = (int) game.GameUtil.RateConvert(player.pos_.x_, -450f, 450f, ox, ox + (Map.MAPCHIP_COAT_WNUM * CLSL), true);
				int drawY = (int) game.GameUtil.RateConvert(player.pos_.z_, 900f, -900f, oy, oy + (Map.MAPCHIP_COAT_HNUM * CLSL), true);
				// Players with flag bit 4 get a magenta disc drawn before their yellow dot, so it
				// shows as a ring around it.
				if (BitUtil.Check(player.flag_, 4))
				{
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,0,255));
					g.FillArc(drawX - 2, drawY - 2, playerSize + 4, playerSize + 4, 0f, 359f);
				}

				// yellow
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
				g.FillArc(drawX, drawY, playerSize, playerSize, 0f, 359f);
			}
		}

		/// <summary>選手の表示確認</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_player(Graphics g)
		{
			// Draws a test player inside a grey 50-pixel box at (194, 58), with an optional ball,
			// shadow and effect ordered by depth.
			int seb = this.PLAYER_SEB;
			int direct = this.PLAYER_DIRECT;
			int face = this.PLAYER_FACE - 300;
			int body = this.PLAYER_BODY;
			// Sprite set 14 uses body images 100 higher, the same slots the body picker checks.
			if (seb == 14)
			{
				body = body + 100;
			}

			this.temp_player.direct_ = direct;
			// sebCnt_ advances on every draw and wraps before it can reach int.MaxValue.
			this.temp_player.sebCnt_ = (this.temp_player.sebCnt_ + 1) % int.MaxValue;
			if (this.PLAYER_ANIME == 1)
			{
				this.temp_player.flag_ = BitUtil.On(this.temp_player.flag_, 2);
			}
			else
			{
				this.temp_player.flag_ = BitUtil.Off(this.temp_player.flag_, 2);
			}

			this.temp_player.team_id_ = this.PLAYER_TEAM;
			this.temp_player.role_ = 3;
			int frame = 0;
			if (this.PLAYER_ANIME == 1)
			{
				// With animation on, -1 is passed for the frame and the frame returned by
				// SetDrawParam is the one drawn.
				frame = this.temp_player.SetDrawParam(face, body, seb, -1);
			}
			else
			{
				frame = this.temp_player.SetDrawParam(face, body, seb, this.PLAYER_FRAME);
			}

			int dx = 194;
			int dy = 58;
			int size = 50;
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(200,200,200));
			g.FillRect(dx - (size / 2), dy - (size / 2), size, size);

			// ZSORT
			if (this.sortDraw.Size() > 0)
			{
				// The depth list is rebuilt on every draw.
				this.sortDraw.RemoveAllElements();
			}

			// Each entry is {kind, depth}: 0 is the player at dy + draw_param[6], 1 the ball at
			// dy, 2 the shadow at -1000 and 3 the effect at 1000000. So the shadow always sorts
			// first and the effect last.
			int pDY = dy + this.temp_player.draw_param[6];
			this.sortDraw.AddElement(new int[] { 0, pDY });
			int ballX = 0;
			int ballY = 0;
			int ballDY;
			if (this.BALL == 1)
			{
				ballDY = dy;
				// The ball offset comes from Ball.SAVING_OFF, indexed by PLAYER_TEAM and
				// PLAYER_FRAME.
				ballX = Ball.SAVING_OFF[this.PLAYER_TEAM][this.PLAYER_FRAME][0];
				ballY = Ball.SAVING_OFF[this.PLAYER_TEAM][this.PLAYER_FRAME][1];
				this.sortDraw.AddElement(new int[] { 1, ballDY });
			}

			int shadowX = 0;
			int shadowY = 0;
			int shadowDY;
			if (this.SHADOW == 1)
			{
				shadowDY = -1000;
				// Shadow and effect offsets are read from UserData.TEST_VALUE1 and TEST_VALUE2
				// after the three UserData calls.
				game.UserData.Update_45v1();
				game.UserData.Update_78v2();
				game.UserData.PrintOut();
				shadowX = game.UserData.TEST_VALUE1;
				shadowY = game.UserData.TEST_VALUE2;
				this.sortDraw.AddElement(new int[] { 2, shadowDY });
			}

			int effX = 0;
			int effY = 0;
			if (this.PLAYER_EFINDEX != 0)
			{
				int effDY = 1000000;
				game.UserData.Update_45v1();
				game.UserData.Update_78v2();
				game.UserData.PrintOut();
				effX = game.UserData.TEST_VALUE1;
				effY = game.UserData.TEST_VALUE2;
				this.sortDraw.AddElement(new int[] { 3, effDY });
			}

			// BubbleSort
			for (int i = 0; i < this.sortDraw.Size() - 1; i++)
			{
				// Exchange sort by ascending depth: for each i, any later entry with a smaller
				// depth swaps into position i. For example, with draw_param[6] of 12, the player
				// at 70 and the ball at 58 end up ordered ball, player.
				for (int j = this.sortDraw.Size() - 1; j > i; j--)
				{
					int[] a = (int[])this.sortDraw.ElementAt(i);
					int[] b = (int[])this.sortDraw.ElementAt(j);
					if (b[1] < a[1])
					{
						this.sortDraw.SetElementAt(b, i);
						this.sortDraw.SetElementAt(a, j);
					}
				}
			}

			// Entries are drawn in sorted order, so later entries paint over earlier ones.
			for (int i = 0; i < this.sortDraw.Size(); i++)
			{
				int[] a = (int[])this.sortDraw.ElementAt(i);
				if (a[0] == 0)
				{
					this.temp_player.Draw(g, dx, dy, frame, false);
				}
				else if (a[0] == 1)
				{
					// ボール
					this.apdat_.DrawSeb(g, dx + ballX, dy + ballY, this.apdat_.resCom2_.seb[0], this.apdat_.resCom2_.img[2], 0);
				}
				else if (a[0] == 2)
				{
					// 影
					this.apdat_.DrawSeb(g, dx + shadowX, dy + shadowY, this.apdat_.resCom2_.seb[0], this.apdat_.resCom2_.img[2], 4);
				}
				else if (a[0] == 3)
				{
					// エフェクト
					this.apdat_.DrawSeb(g, dx + effX, dy + effY, this.apdat_.resCom2_.seb[6], this.apdat_.resCom2_.img[9], 0);
				}
			}
		}

		/// <summary>試合用ゴールのパーツを表示する</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_goal(Graphics g)
		{
			// Rebuilds apdat_'s z-sort list with the parts of the chosen match goal, anchored at
			// (120, 160) plus a per-goal offset, then draws the list.
			this.apdat_.ClearZSortObjects();
			int x = 0;
			int y = 0;
			int gd = 0;
			int m_offcamx = -13;
			int m_offcamy = 17;
			this.camera_pos[0] = 120;
			this.camera_pos[1] = 160;
			if (this.GOAL == 0)
			{
				for (int i = 0; i < Map.GOAL1_PARTS_POS.Length; i++)
				{
					// Goal 1 uses offset (-13, 17). A part at (10, -5) lands at (117, 172), and
					// its depth is 172 plus the part's column-2 value.
					x = this.camera_pos[0] + Map.GOAL1_PARTS_POS[i][0] + m_offcamx;
					y = this.camera_pos[1] + Map.GOAL1_PARTS_POS[i][1] + m_offcamy;
					gd = this.camera_pos[1] + Map.GOAL1_PARTS_POS[i][1] + m_offcamy + Map.GOAL1_PARTS_GRA[i][2];
					this.apdat_.InsertGameObject(8, 0, gd, Map.GOAL1_PARTS_GRA[i][0], Map.GOAL1_PARTS_GRA[i][1], 0, x, y, false, 0);
					if (i == this.GOAL_INDEX)
					{
						Image img = this.apdat_.resCom2_.img[Map.GOAL1_PARTS_GRA[i][0]];
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
						// The selected part gets a yellow box the size of its image, centred on x
						// with its bottom edge at y.
						g.DrawRect(x - (img.GetWidth() / 2), y - img.GetHeight(), img.GetWidth(), img.GetHeight());
					}
				}
			}

			// Goal 2 uses offset (12, 1). Only one of the two loops runs, since GOAL is either 0
			// or 1.
			m_offcamx = 12;
			m_offcamy = 1;
			if (this.GOAL == 1)
			{
				for (int i = 0; i < Map.GOAL2_PARTS_POS.Length; i++)
				{
					x = this.camera_pos[0] + Map.GOAL2_PARTS_POS[i][0] + m_offcamx;
					y = this.camera_pos[1] + Map.GOAL2_PARTS_POS[i][1] + m_offcamy;
					gd = this.camera_pos[1] + Map.GOAL2_PARTS_POS[i][1] + m_offcamy + Map.GOAL2_PARTS_GRA[i][2];
					this.apdat_.InsertGameObject(8, 0, gd, Map.GOAL2_PARTS_GRA[i][0], Map.GOAL2_PARTS_GRA[i][1], 0, x, y, false, 0);
					if (i == this.GOAL_INDEX)
					{
						Image img = this.apdat_.resCom2_.img[Map.GOAL2_PARTS_GRA[i][0]];
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
						g.DrawRect(x - (img.GetWidth() / 2), y - img.GetHeight(), img.GetWidth(), img.GetHeight());
					}
				}
			}

			// Draws everything queued above in depth order.
			this.apdat_.DrawZSortObjects(g, true);
		}

		/// <summary>メイン画面用ゴールのパーツを表示する(ミニ)</summary>
		/// <param name="g">キャンバス</param>
		public void Draw_goalMini(Graphics g)
		{
			// Works the same way as Draw_goal but reads the MapMain tables edited on page 9.
			this.apdat_.ClearZSortObjects();
			int x = 0;
			int y = 0;
			int gd = 0;
			int m_offcamx = -13;
			int m_offcamy = 17;
			this.camera_pos[0] = 120;
			this.camera_pos[1] = 160;
			if (this.GOAL == 0)
			{
				for (int i = 0; i < MapMain.GOAL1_PARTS_POS.Length; i++)
				{
					x = this.camera_pos[0] + MapMain.GOAL1_PARTS_POS[i][0] + m_offcamx;
					y = this.camera_pos[1] + MapMain.GOAL1_PARTS_POS[i][1] + m_offcamy;
					gd = this.camera_pos[1] + MapMain.GOAL1_PARTS_POS[i][1] + m_offcamy + MapMain.GOAL1_PARTS_GRA[i][2];
					this.apdat_.InsertGameObject(8, 0, gd, MapMain.GOAL1_PARTS_GRA[i][0], MapMain.GOAL1_PARTS_GRA[i][1], 0, x, y, false, 0);
					if (i == this.GOAL_INDEX)
					{
						Image img = this.apdat_.resCom2_.img[MapMain.GOAL1_PARTS_GRA[i][0]];
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
						g.DrawRect(x - (img.GetWidth() / 2), y - img.GetHeight(), img.GetWidth(), img.GetHeight());
					}
				}
			}

			m_offcamx = 12;
			m_offcamy = 1;
			if (this.GOAL == 1)
			{
				for (int i = 0; i < MapMain.GOAL2_PARTS_POS.Length; i++)
				{
					x = this.camera_pos[0] + MapMain.GOAL2_PARTS_POS[i][0] + m_offcamx;
					y = this.camera_pos[1] + MapMain.GOAL2_PARTS_POS[i][1] + m_offcamy;
					gd = this.camera_pos[1] + MapMain.GOAL2_PARTS_POS[i][1] + m_offcamy + MapMain.GOAL2_PARTS_GRA[i][2];
					this.apdat_.InsertGameObject(8, 0, gd, MapMain.GOAL2_PARTS_GRA[i][0], MapMain.GOAL2_PARTS_GRA[i][1], 0, x, y, false, 0);
					if (i == this.GOAL_INDEX)
					{
						Image img = this.apdat_.resCom2_.img[MapMain.GOAL2_PARTS_GRA[i][0]];
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255,255,0));
						g.DrawRect(x - (img.GetWidth() / 2), y - img.GetHeight(), img.GetWidth(), img.GetHeight());
					}
				}
			}

			this.apdat_.DrawZSortObjects(g, true);
		}

		/// <summary>テスト試合のパラメータを選択中のチームの値で更新する</summary>
		public void UpdateTestParam()
		{
			// TEST_P1_TEAM and TEST_P2_TEAM must be valid tData_ indices; both potentials and both
			// formations are overwritten from the two teams.
			TeamData own = this.apdat_.tData_[this.TEST_P1_TEAM];
			TeamData enemy = this.apdat_.tData_[this.TEST_P2_TEAM];
			this.TEST_P1_POTENTIAL = own.warPotential_;
			this.TEST_P2_POTENTIAL = enemy.warPotential_;
			this.TEST_P1_FORMATION = own.formation_;
			this.TEST_P2_FORMATION = enemy.formation_;
		}

		// *** setter/getter ********************************************
		/// <summary>タッチの値を取得する</summary>
		/// <param name="type">種類</param>
		/// <param name="index">インデックス</param>
		/// <returns>タッチの値</returns>
		public override int GetTouchValue(int type, int index)
		{
			// This form defines no touch values and always returns 0.
			return 0;
		}

		/// <summary>タッチの値を変更する</summary>
		/// <param name="type">種類</param>
		/// <param name="value">値</param>
		public override void SetTouchValue(int type, int value)
		{
		}
	}
}
