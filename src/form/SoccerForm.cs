/*
 * Runs one soccer match screen as a state machine: a stadium intro with a camera pan, lineup
 * editing, live play, then a chain of post-match screens for fan bonus, experience, research
 * points, income and league results, before control returns to the main game form. ChangeState
 * does each state's entry work and resets stateCnt_. _update advances the current state once per
 * sub-step, and _draw picks that state's overlay. Match data lives in the shared udat_ and apdat_
 * objects. Map and sprites are rendered into a scaled offscreen image through callbacks. Init must
 * run before Update or Draw, and Finish releases what Init loaded.
 */
using System;
using System.Linq;
using game;
using data;
using java.util;
using main;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.graphics;
using bririlin.unity.util;
using bririlin.unity.form;
using surface;
using bririlin.common.cfg;

using Log = bririlin.unity.util.Log;

namespace form {
    public class SoccerForm : MyFormBase {
        /// <summary>
        /// Index 1 (30) is the countdown loaded into statusAmeftoCnt_ whenever the play-style panel
        /// opens or changes. _draw scales the elapsed part (30 minus the countdown) from 20..30
        /// onto a 0..110 pixel offset. The panel therefore sits still for 20 ticks after the last
        /// input, then slides right out of view over the last 10.
        /// </summary>
        public static readonly int[] STATUS_AMEFTO_ANIME = new int[] {
            20, 30
        };
        /// <summary>
        /// Labels indexed by statusAmeftoMode_, which stays in 0..2 because mode changes wrap
        /// modulo 3. The label is drawn in the slide-in panel.
        /// </summary>
        public static readonly String[] STATUS_AMEFTO_NAME = new String[] {
            "通常", 
            "ﾄﾞﾘﾌﾞﾙ中心", 
            "ﾛﾝｸﾞﾊﾟｽ中心"
        };
        public static readonly int[] STATUS_AMEFTO_COLOR = new int[] {
            Graphics.GetColorOfRGB(0, 0, 0), 
            Graphics.GetColorOfRGB(255, 255, 84), 
            Graphics.GetColorOfRGB(31, 143, 255)
        };
        /// <summary>
        /// Play-style modes. Choosing LONGPASS or DRIBBLE in _update fires a one-time event (139 or
        /// 140) the first time that mode is chosen.
        /// </summary>
        public const int STATUS_AMEFTO_NORMAL = 0;
        public const int STATUS_AMEFTO_DRIBBLE = 1;
        public const int STATUS_AMEFTO_LONGPASS = 2;
        /// <summary>
        /// Values are used both as state_ and as row indexes into softLabels_. The flow after the
        /// match is MATCHEND, MATCHEND2, BONUS_FAN, BONUS_NP_LV, BONUS_NP_TRAINING, BONUS_INCOME,
        /// BONUS_INCOME2, then BONUS_MATCH_ELSE for league matches or MATCHFINISH otherwise, ending
        /// in MATCHFINISH2. Before the match it runs STADIUM, STADIUM_FADEOUT, EDIT, MAIN.
        /// </summary>
        public const int STATE_MAIN = 0;
        public const int STATE_PRI_MAIN = 1;
        public const int STATE_MATCHEND = 2;
        public const int STATE_MATCHEND2 = 3;
        public const int STATE_MATCHFINISH = 4;
        public const int STATE_MATCHFINISH2 = 5;
        public const int STATE_EDIT = 6;
        public const int STATE_STADIUM = 7;
        public const int STATE_STADIUM_FADEOUT = 8;
        public const int STATE_BONUS_FAN = 9;
        public const int STATE_BONUS_INCOME = 10;
        public const int STATE_BONUS_INCOME2 = 11;
        public const int STATE_BONUS_MATCH_ELSE = 12;
        public const int STATE_BONUS_LEAGUE = 13;
        public const int STATE_BONUS_NP_LV = 14;
        public const int STATE_BONUS_NP_POPULAR = 15;
        public const int STATE_BONUS_NP_TRAINING = 16;
        /// <summary>
        /// Element 0 of every int[] in script_ holds one of these codes. The remaining elements are
        /// laid out by the matching AddCommand method, and Script dispatches on this code.
        /// </summary>
        public const int SCR_EVENT = 0;
        public const int SCR_WAIT = 1;
        public const int SCR_SCENE = 2;
        public const int SCR_SPECIAL = 3;
        public const int SCR_CARD = 4;
        public const int SCR_GM_CHANGESTATE = 5;
        /// <summary>
        /// Ticks spent in STATE_STADIUM_FADEOUT before switching to STATE_EDIT. The black overlay
        /// in _draw is already fully opaque at tick 17, so the last 8 ticks hold a black screen.
        /// </summary>
        public const int STADIUM_CAMERA_FADETIME = 25;
        /// <summary>
        /// Loaded into a player's temp_anime on level-up and counted down once per tick.
        /// Draw_newPlayerLv maps 12..0 to a digit offset of -12..0, so the new level rolls down
        /// into place.
        /// </summary>
        public const int PBONUS_NP_LV_SANIME = 12;
        /// <summary>
        /// Indexes into TBAR_SX and TBAR_W. These select which slice of the top-bar image
        /// Draw_topBarParts copies.
        /// </summary>
        public const int TBARTYPE_BLACK = 0;
        public const int TBARTYPE_T1 = 1;
        public const int TBARTYPE_T1_NAME = 2;
        public const int TBARTYPE_CENTER = 3;
        public const int TBARTYPE_T2_NAME = 4;
        public const int TBARTYPE_T2 = 5;
        public const int TBARTYPE_SIDE = 6;
        /// <summary>
        /// CUSTOMER_MAX is the top of the away-crowd scale in SetCustomerNum, where the away team's
        /// fan_ range 0..1000 is mapped onto 0..100000.
        /// </summary>
        public const int CUSTOMER_MIN = 0;
        public const int CUSTOMER_MAX = 100000;
        public UserData udat_;
        public int game_sec;
        public int game_sec_old;
        public bool flg_priCustomerInStore;
        /// <summary>
        /// One row per state value (22 rows, all non-null). Each pair indexes AppData.softLabels_
        /// for the two soft keys set in ChangeState. State 0 (MAIN) gets label 4, which _update
        /// checks to open the menu. States 14 to 16 get label 6, which toggles bonus_softKey
        /// between faces and names.
        /// </summary>
        public static readonly int[][] softLabels_ = new int[][] {new int[] {0, 4}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {6, 0}, new int[] {6, 0}, new int[] {6, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}, new int[] {0, 0}};
        /// <summary>
        /// Taken from the home side's TeamData in Init. It indexes STADIUM_CAERA_BASE_POS, which
        /// has three rows, and picks the crowd cap in SetCustomerNum, so Init sets it before
        /// SetCustomerNum runs.
        /// </summary>
        public int stadiumId_;
        /// <summary>
        /// Player shown in the bottom-left status panel; null hides the panel. SetStatusPlayer
        /// refreshes it and then holds a non-null pick for 5 ticks through statusPlayerChangeWait_.
        /// </summary>
        public Player statusPlayer_;
        public int statusPlayerChangeWait_;
        public int statusAmeftoMode_;
        public int statusAmeftoCnt_;
        /// <summary>
        /// stateCnt_ is reset to 0 by ChangeState and incremented once per _update call. When
        /// Update runs several sub-steps per frame, every tick-based timeline here advances that
        /// many times faster.
        /// </summary>
        public int state_;
        public int stateCnt_;
        private SubForm dialog_ = null;
        /// <summary>
        /// Created once in Init and pushed when soft label 4 is pressed in STATE_MAIN. The same
        /// instance is reused on every push.
        /// </summary>
        private SubForm menu_ = null;
        private int frame_ = 0;
        public long proc_time = 0;
        public long draw_time = 0;
        /// <summary>
        /// The pinch value may run up to 40 past the maximum scale. OnTouchCamera subtracts 40 from
        /// any value above 100, but not below 100. This creates a snap zone: pinch values 100..140
        /// all give scale 100. The default 120 gives 100, and 150 gives 110.
        /// </summary>
        public const int PINCH_SACLE_PADDING = 40;
        /// <summary>
        /// The viewport rectangle below the 21-pixel top bar. Draw resets VIEW_W and VIEW_H from
        /// the view size each frame. RenderGameScreen and UpdateOffscreen temporarily swap in the
        /// scaled world size, so these statics hold different meanings during offscreen drawing.
        /// </summary>
        public static int BOTTOM_INFO_BAR = 1 * (0);
        public static int VIEW_X = 1 * (0);
        public static int VIEW_Y = 1 * (21);
        public static int VIEW_W = 1 * (240);
        public static int VIEW_H = 1 * (240 - VIEW_Y - BOTTOM_INFO_BAR);
        /// <summary>
        /// Zoom in percent, with 100 meaning one world pixel per screen pixel. GetGameWidth and
        /// GetGameHeight divide by it, so scale_ must be non-zero before any rendering callback
        /// runs. Init sets it to 100 before InitOffscreen for that reason.
        /// </summary>
        public int scale_;
        public int pinchScaleValue_;
        /// <summary>
        /// Created by InitOffscreen with this form's callbacks and disposed in Finish. It is
        /// static, so only one match screen can own it at a time. Its image is stretched over the
        /// viewport in Draw_main and the edit and stadium branches of _draw.
        /// </summary>
        public static Offscreen offGameScreen_ = null;
        private static bool resetOffscreen_ = false;
        public bool buildTrackX_ = false;
        public bool buildTrachY_ = false;
        public bool isBuildTrack_ = false;
        public int buildDownX_ = 0;
        public int buildDownY_ = 0;
        public bool buildLock_ = false;
        public int touchBuildDragFrame_ = 0;
        public bool touchSkip_ = false;
        public bool autoSave_ = false;
        public int editCursorMode = 0;
        public int editTeam = 0;
        public int[] editCursor = new int[7];
        public int[] editStock = new int[7];
        /// <summary>
        /// FIFO of script commands. Only the head is inspected; Script removes finished entries
        /// from index 0.
        /// </summary>
        public Vector script_;
        public const int ECM_MAINMENU = 0;
        public const int ECM_MEMBER = 1;
        public const int ECM_MEMBER2 = 2;
        public const int ECM_FORMATION_T1 = 3;
        public const int ECM_FORMATION_T2 = 4;
        public const int ECM_COAT = 5;
        public const int ECM_COAT2 = 6;
        public const int ECM_END = 7;
        public int bonus_p_cnt = 0;
        public int bonus_p_index = 0;
        public Vector bonus_p_list = new Vector();
        /// <summary>
        /// Button choice on the bonus screens: 0 is the "next" button and 1 is the score view in
        /// STATE_BONUS_NP_LV. Touch buttons write it through SetTouchValue under type 0x00020000,
        /// and GetTouchValue reads it back the same way.
        /// </summary>
        public int select_ = 0;
        public int select2_ = 0;
        public int scrollValue_;
        /// <summary>
        /// bonus_f_cnt is the tick within the current fan-bonus entry's 144-tick animation.
        /// bonus_f_index is the entry being shown; once it reaches the list size, Draw_bonusFan
        /// draws nothing.
        /// </summary>
        public int bonus_f_cnt = 0;
        public int bonus_f_index = 0;
        /// <summary>
        /// Running fan values shown on screen. The temp_ values are the starting evaluations plus
        /// the deltas of every entry already shown. The temp_add values are the current entry's
        /// deltas, so the bars animate from temp_ to temp_ + temp_add.
        /// </summary>
        public int temp_fan = 0;
        public int temp_assist = 0;
        public int temp_nameValue = 0;
        public int temp_addFan = 0;
        public int temp_addAssist = 0;
        public int temp_addNameValue = 0;
        /// <summary>
        /// bonus_in_cnt runs 0..130 along BONUS_IN_CYCLE, and each row of the income table counts
        /// up in its own slice of that timeline.
        /// </summary>
        public int bonus_in_cnt = 0;
        public int bonus_in_index = 0;
        /// <summary>
        /// Income table filled in ChangeState(STATE_BONUS_INCOME). Column 0 holds income and column
        /// 1 holds expense. Rows 0 to 4 are ticket, prize, goods, sponsor and salary. Rows 0 to 3
        /// use only column 0, and the salary row uses only column 1.
        /// </summary>
        public int[][] bonus_in_param = JTool.MakeArray<int[][]>(new int[] {6, 2});
        /// <summary>
        /// 0 shows faces and role icons on the player grids, 1 shows names. Soft label 6 flips it
        /// in the three player bonus states.
        /// </summary>
        public int bonus_softKey = 0;
        public int bonus_sponsorNum;
        /// <summary>
        /// Per-match rewards computed on entry to STATE_BONUS_NP_LV from the opponent's
        /// warPotential_. They are written in uppercase like constants but are recalculated every
        /// match.
        /// </summary>
        public int PBONUS_NP_LV_ADDEXP;
        public int PBONUS_NP_LV_GETPOPULAR;
        public int PBONUS_NP_LV_GETTRAINING;
        public static long CH_MEMORY_SUM = 0;
        public static long CH_MEMORY_OLD = 0;
        /// <summary>
        /// Counts STATE_STADIUM ticks separately from stateCnt_. The skip input in _update jumps
        /// stateCnt_ forward, but the bottom info panel keeps animating from this counter. It is
        /// reset only on entry to STATE_STADIUM and is not advanced during the fade-out.
        /// </summary>
        public int stadiumMoveCnt_;
        private bool debugProStop_;
        internal int COAT_X = 131;
        internal int COAT_Y = 10;
        public const int E_F_W = 1 * (9);
        public const int E_F_H = 1 * (9);
        public const int E_F_OFFY = 1 * 10;
        public const int E_GRASS_W = 1 * (10);
        public const int E_GRASS_H = 1 * (10);
        public static readonly int[] BONUS_P_CYCLE = new int[] {20, 50, 70, 95};
        /// <summary>
        /// Fan-bonus phases in ticks. Figures walk in over 0..30, stand until 42, act until 102,
        /// stand until 114, then walk out until 144, when the next entry starts. BONUS_F_CYCLE_MAIN
        /// values are offsets from tick 30: the delta badges settle at 30+25=55, and the bar values
        /// animate from 30+40=70 to 30+55=85.
        /// </summary>
        public static readonly int[] BONUS_F_CYCLE = new int[] {30, 42, 102, 114, 144};
        public static readonly int[] BONUS_F_CYCLE_MAIN = new int[] {25, 40, 55, 60};
        /// <summary>
        /// Row n of the income table counts up between BONUS_IN_CYCLE[n-1] and BONUS_IN_CYCLE[n];
        /// row 0 starts at 0. For example, prize money counts over ticks 22..44 and salaries over
        /// 88..110. Tick 130 ends the animation and triggers the money transfer.
        /// </summary>
        public static readonly int[] BONUS_IN_CYCLE = new int[] {22, 44, 66, 88, 110, 130};
        /// <summary>
        /// The stadium camera holds the start position until tick 20, pans to the end position
        /// until 185, and holds there until 205, when the fade-out begins.
        /// </summary>
        public static readonly int[] STADIUM_CAMERA_TIME = new int[] {20, 185, 205};
        /// <summary>
        /// Per stadium, a start and end camera position. Each row pans x from -480 to 0 and y down
        /// by exactly 240 (for example -171 to 69), so every stadium gets the same pan distance
        /// from a different height.
        /// </summary>
        public static readonly Vector3D[][] STADIUM_CAERA_BASE_POS = new Vector3D[][] {
            new Vector3D[] {new Vector3D(-480f, -171f, 0f), new Vector3D(0f, 69f, 0f)}, 
            new Vector3D[] {new Vector3D(-480f, -210f, 0f), new Vector3D(0f, 30f, 0f)}, 
            new Vector3D[] {new Vector3D(-480f, -143f, 0f), new Vector3D(0f, 97f, 0f)}
        };
        /// <summary>
        /// Bottom info timeline on stadiumMoveCnt_. Placeholders show until 20, random flickering
        /// numbers until 65, then the real crowd counts with cheering. The attendance bar animates
        /// from 95 to 115. The skip input works only from tick 65.
        /// </summary>
        public static readonly int[] STADIUM_BTMINFO_TIME = new int[] {20, 65, 95, 115};
        /// <summary>
        /// Experience screen timeline. The header total counts up over 0..40, the per-player bars
        /// fill over 55..95, and at tick 95 experience is committed and the buttons become active.
        /// </summary>
        public static readonly int[] PBONUS_NP_LV_TIME = new int[] {0, 40, 55, 95};
        /// <summary>
        /// Popularity screen timeline. The gain badge drops in over 10..22 and holds until 47, then
        /// each value counts up until 77.
        /// </summary>
        public static readonly int[] PBONUS_NP_LV_POPULAR = new int[] {10, 22, 47, 77};
        /// <summary>
        /// Research reveal starts at tick 10, with each of the 11 players delayed a further 16
        /// ticks. 232 = 10 + 10*16 + 62 is the tick at which the last player's reveal ends, so
        /// skipping jumps straight there.
        /// </summary>
        public static readonly int[] PBONUS_NP_LV_TRAINING1 = new int[] {10, 232};
        /// <summary>
        /// Per-player reveal: waiting dots for 42 ticks, then the research icon slides in over
        /// ticks 42..62.
        /// </summary>
        public static readonly int[] PBONUS_NP_LV_T_GET = new int[] {42, 62};
        public static int DISP_COPAREA = 1;
        public static int FLG_PROCESSTIME = 0;
        public static int SHOW_FPS = 1 * (1);
        public static int SHOW_MEMORY = 1 * (0);
        public static int SHOW_PDTIME = 1 * (1);
        public static int SHOW_DRAWNUM = 0;
        public static int SHOW_DEBUGDRAW = 0;
        public static int SHOW_DEBUGDRAW2 = 0;
        public static int DEBUG_GK_MODE = 0;
        /// <summary>
        /// Derived once from DEBUG_GK_MODE during static initialisation. Changing DEBUG_GK_MODE
        /// later does not update it.
        /// </summary>
        public static int DEBUG_PLAYER_NOTACT = DEBUG_GK_MODE == 1 ? 1 : 0;
        public static int DEBUG_PASSSTOP_MODE = 0;
        public static int DEBUG_1KEYSTOP_MODE = 0;
        public static int DEBUG_WALLREFRECT = 0;
        public static int DEBUG_3KEY_KICKTEST = 1 * (1);
        public static int DEBUG_BALLTEST_MODE = 0;
        public static int DEBUG_BALLPLAYER = 0;
        public static int DEBUG_1KEYSTOP_MODE2 = 1;
        public static int DEBUG_8KEY_FAST = 1;
        public static int DEBUG_SCREENTRAVEL = 0;
        /// <summary>
        /// -1 means a normal start through STATE_STADIUM. Any other value makes Init jump straight
        /// to that state with DebugForm's scores, and Init puts the value back to -1 afterwards so
        /// the next match starts normally.
        /// </summary>
        public static int DEBUG_START_STATE = -1;
        /// <summary>
        /// A value other than -1 in either field makes Init override the two team ids, and makes
        /// ChangeState(STATE_MAIN) call StartSoccerForm(false) instead of true.
        /// </summary>
        public static int DEBUG_START_P1_TEAMID = -1;
        public static int DEBUG_START_P2_TEAMID = -1;
        public static int DEBUG_GAMETIMESTOP = 0;
        public static int DEBUG_GAMEMODE_5KEY = 0;
        public static readonly int[] TEST_STATE = new int[] {0, 6, 7};
        public SoccerForm() : base(2) {
        }
        public override String ToString() {
            return "SoccerForm:" + state_;
        }
        /// <summary>
        /// Must run before the first Update or Draw. It loads map resources, builds the map for the
        /// home side's stadium, computes the crowd and creates the offscreen. The order matters:
        /// stadiumId_ feeds SetCustomerNum, and scale_ must be set before InitOffscreen.
        /// </summary>
        public override bool Init() {
            base.Init();
            udat_ = UserData.GetInstance();
            menu_ = new SubForm(SubForm.TYPE_MAIN_MENU_SOCCER, 1, 24);
            script_ = new Vector();
            // The debug override uses the second value of the next league fixture for the current
            // round as the third argument to SetBattleTeamId.
            if (DEBUG_START_P1_TEAMID != -1 || DEBUG_START_P2_TEAMID != -1) {
                int[] league_setuarr = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
                udat_.gm_.SetBattleTeamId(DEBUG_START_P1_TEAMID, DEBUG_START_P2_TEAMID, league_setuarr[1]);
            }
            apdat_.camera.ChangeMode(2);
            // The scorer list is emptied after StartSoccerMatch, so goals from an earlier match
            // are not carried into this one. In the debug branch it is refilled from DebugForm.
            udat_.gm_.StartSoccerMatch();
            if (udat_.gm_.scorerListUserTeam.Size() > 0) {
                udat_.gm_.scorerListUserTeam.RemoveAllElements();
            }
            int state = STATE_STADIUM;
            if (DEBUG_START_STATE == -1) {
                ChangeState(state);
            } else {
                udat_.gm_.score_[0] = DebugForm.debug_testscore[0];
                udat_.gm_.score_[1] = DebugForm.debug_testscore[1];
                for (int n = 0; n < DebugForm.debug_scorevec.Size(); n++) {
                    JInteger pdat = (JInteger) DebugForm.debug_scorevec.ElementAt(n);
                    udat_.gm_.scorerListUserTeam.AddElement(pdat);
                }
                ChangeState(DEBUG_START_STATE);
                DEBUG_START_STATE = -1;
            }
            // The previous resource manager is disposed before it is replaced, so two loaded
            // copies are never held at once. Finish disposes both managers again and nulls the
            // references.
            if (apdat_.resMapChip_ != null) {
                apdat_.resMapChip_.Dispose();
            }
            apdat_.resMapChip_ = new bririlin.unity.ui.ResourceManager(null, null, null, null, null, null, null);
            apdat_.resMapChip_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 4), 3);
            if (apdat_.resMapObject_ != null) {
                apdat_.resMapObject_.Dispose();
            }
            apdat_.resMapObject_ = new bririlin.unity.ui.ResourceManager(null, null, null, null, null, null, null);
            apdat_.resMapObject_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 5), 3);
            // homeAway_ 0 takes the stadium of team slot 0, otherwise of slot 1. If the lookup or
            // map creation throws, the exception is only logged and Init continues, so stadiumId_
            // keeps whatever value was last assigned.
            try {
                TeamData td = null;
                if (udat_.gm_.homeAway_ == 0) {
                    td = apdat_.tData_[udat_.gm_.teamId_[0]];
                } else {
                    td = apdat_.tData_[udat_.gm_.teamId_[1]];
                }
                stadiumId_ = td.stadium_;
                game.Map.CreateMap(stadiumId_, apdat_.stadiumData_[stadiumId_].fileName_);
                SetAllDraw();
            } catch (System.Exception ex) {
                Log.Info(ex);
            }
            SetCustomerNum();
            // Pinch value 120 maps to scale 100 through the 40-point padding in OnTouchCamera, so
            // the first pinch starts from the current zoom.
            scale_ = 100;
            pinchScaleValue_ = 120;
            InitOffscreen();
            SoundPlayer player = bririlin.unity.ui.SoundPlayer.GetInstance();
            // The stored sound level is multiplied by 51, so a level of 5 gives 255.
            player.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
            return true;
        }
        /// <summary>
        /// Sizes the offscreen for the smallest zoom. GetScaleMin never goes below 60, so the world
        /// area is at most 100/60 of the view, and the extra 1 covers integer truncation. A
        /// 240-pixel-wide view gives a 401-pixel-wide buffer.
        /// </summary>
        public void GameScreenLayout(out int width, out int height, out Image.Format format, out Image.Filter filterMode) {
            width = view_.GetGameWidth() * 100 / 60 + 1;
            height = view_.GetGameHeight() * 100 / 60 + 1;
            format = Image.Format.ARGB32;
            filterMode = Image.Filter.Point;
        }
        /// <summary>
        /// Static-render callback. It empties the z-sort list and clears resetOffscreen_, and
        /// always reports success.
        /// </summary>
        public bool StaticRender(bririlin.unity.ui.Graphics g, Offscreen offscreen) {
            apdat_.ClearZSortObjects();
            resetOffscreen_ = false;
            return true;
        }
        /// <summary>
        /// Main offscreen callback. VIEW_W and VIEW_H are swapped to the scaled world size so the
        /// camera draw centre matches the buffer. In the edit and stadium states teams, ball and
        /// effects are left out and only the map and its z-sorted objects are drawn.
        /// </summary>
        public bool RenderGameScreen(bririlin.unity.ui.Graphics g, bririlin.unity.graphics.Offscreen offscreen) {
            VIEW_W = GetGameWidth();
            VIEW_H = GetGameHeight();
            Camera.SetDrawCenter(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            UpdateOffscreen(g);
            bool uix_draw = true;
            if (state_ == STATE_EDIT || state_ == STATE_STADIUM || state_ == STATE_STADIUM_FADEOUT) {
                uix_draw = false;
            }
            g.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            Seb.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            if (uix_draw) {
                apdat_.ClearZSortObjects();
                apdat_.map_.Draw(g, false);
                for (int n = 0; n < udat_.teams_.Length; n++) {
                    udat_.teams_[n].Draw(g, false);
                }
                udat_.ball_.Draw(g);
                apdat_.DrawZSortObjects(g, false);
                apdat_.DrawEffect(g);
            } else {
                apdat_.ClearZSortObjects();
                apdat_.map_.Draw(g, false);
                apdat_.DrawZSortObjects(g, false);
            }
            Seb.ClearClip();
            g.ClearClip();
            return true;
        }
        public override bool Resume() {
            return true;
        }
        /// <summary>
        /// Undoes Init: both resource managers and the static offscreen are disposed and nulled,
        /// and the map and teams are dropped before the collector is requested. Any draw after this
        /// call would find a null map.
        /// </summary>
        public override bool Finish() {
            if (apdat_.resMapChip_ != null) {
                apdat_.resMapChip_.Dispose();
            }
            apdat_.resMapChip_ = null;
            if (apdat_.resMapObject_ != null) {
                apdat_.resMapObject_.Dispose();
            }
            apdat_.resMapObject_ = null;
            if (offGameScreen_ != null) {
                offGameScreen_.Dispose();
                offGameScreen_ = null;
            }
            apdat_.map_ = null;
            udat_.teams_ = null;
            JSystem.Gc();
            return true;
        }
        /// <summary>
        /// Only flags a full redraw; the buffer itself is kept and repainted on the next render
        /// pass.
        /// </summary>
        public void ResetOffscreen() {
            SetAllDraw();
        }
        /// <summary>
        /// Resets the cached top-bar values to -1, and money to int.MinValue, so none can match a
        /// real value. The next top-bar pass therefore redraws every field.
        /// </summary>
        private void InitOffscreen() {
            offGameScreen_ = Offscreen.CreateOffscreen(RenderGameScreen, StaticRender, GameScreenLayout, 0);
            apdat_.offSeason_ = -1;
            apdat_.offYear_ = -1;
            apdat_.offMonth_ = -1;
            apdat_.offWeek_ = -1;
            apdat_.offHour_ = -1;
            apdat_.offSec_ = -1;
            apdat_.offMoney_ = (int) -2147483648;
            apdat_.offScore1_ = -1;
            apdat_.offScore2_ = -1;
        }
        private int offscreenDayTime_ = -1;
        private String offscreenDayTimeString_ = "";
        private long offscreenMoney_ = 0;
        private String offscreenMoneyString_ = "0";
        /// <summary>
        /// Adds 30 pixels to each team-name segment when the view is wider than 240; otherwise the
        /// bar uses its natural 240-pixel layout.
        /// </summary>
        public int GetTopBarOffN() {
            var out_n = 0;
            if (surface.GameView.GetInstance().GetGameWidth() > 240) {
                out_n = 30;
            }
            return out_n;
        }
        /// <summary>
        /// Returns an x position in the top bar by walking the parts from the left. Type 1 gives
        /// its left edge, types 2 and 4 give the centre of the name segments, and any other type
        /// gives the left edge of part 5. For a 300-pixel view, n = 30 and the side gap is 0. Type
        /// 2 gives 14 + 15 + 43 = 72, type 4 gives 171 + 15 + 43 = 229, and part 5 starts at 286.
        /// </summary>
        public int GetDrawTBAROff(int type) {
            int n = GetTopBarOffN();
            int wx = AppData.ClampMin((view_.GetGameWidth() - (240 + n * 2)) / 2, 0);
            if (type == 1) {
                return wx;
            }
            wx += TBAR_W[1];
            if (type == 2) {
                return wx + n / 2 + 43;
            }
            wx += TBAR_W[2] + n;
            wx += TBAR_W[3];
            if (type == 4) {
                return wx + n / 2 + 43;
            }
            wx += TBAR_W[4] + n;
            if (type == 5) {
                return wx;
            }
            return wx;
        }
        /// <summary>
        /// Source x positions in image 32 for each TBARTYPE slice. TBAR_W holds the natural widths,
        /// and parts 1 to 5 add up to 14 + 85 + 42 + 85 + 14 = 240, the base bar width.
        /// </summary>
        public static readonly int[] TBAR_SX = new int[] {
            99, 
            0, 
            14, 
            99, 
            141, 
            226, 
            1
        };
        public static readonly int[] TBAR_W = new int[] {
            17, 
            14, 
            85, 
            42, 
            85, 
            14, 
            12
        };
        /// <summary>
        /// Strips uncovered by a scroll copy, in the order top, right, bottom, left. Each entry
        /// holds a thickness in pixels and is reused on every call.
        /// </summary>
        private int[] offUpdateSRect = new int[4];
        public void Draw_topBarParts(bririlin.unity.ui.Graphics g, int type, int dx) {
            Draw_topBarParts(g, type, dx, TBAR_W[type]);
        }
        /// <summary>
        /// Copies a 20-pixel-high slice, VIEW_Y - 1, from image 32. The black, name and side slices
        /// are tiled when the requested width exceeds their natural width: a width-30 side slice is
        /// drawn as 12, 12 and 6. Parts 1 and 5 also get a 3-pixel edge cap one pixel outside their
        /// outer side.
        /// </summary>
        public void Draw_topBarParts(bririlin.unity.ui.Graphics g, int type, int dx, int w) {
            int vy = VIEW_Y - 1;
            if (type == 0) {
                if (w <= TBAR_W[type]) {
                    g.DrawImage(apdat_.resCom2_.img[32], dx, 0, TBAR_SX[type], 0, w, vy);
                } else {
                    int tw = w;
                    int tx = 0;
                    while (tw > 0) {
                        int w2 = AppData.Clamp(tw, 1, TBAR_W[type]);
                        g.DrawImage(apdat_.resCom2_.img[32], dx + tx, 0, TBAR_SX[type], 0, w2, vy);
                        tw -= w2;
                        tx += w2;
                    }
                }
            } else if (type == 1 || type == 5 || type == 3) {
                g.DrawImage(apdat_.resCom2_.img[32], dx, 0, TBAR_SX[type], 0, w, vy);
                if (type == 1) {
                    g.DrawImage(apdat_.resCom2_.img[32], dx - 1, 0, TBAR_SX[type] + 1, 0, 3, vy);
                } else if (type == 5) {
                    g.DrawImage(apdat_.resCom2_.img[32], dx - 1 + w, 0, TBAR_SX[type] + 1, 0, 3, vy);
                }
            } else if (type == 2 || type == 4) {
                if (w <= TBAR_W[type]) {
                    g.DrawImage(apdat_.resCom2_.img[32], dx, 0, TBAR_SX[type], 0, w, vy);
                } else {
                    int tw = w;
                    int tx = 0;
                    while (tw > 0) {
                        int w2 = AppData.Clamp(tw, 1, TBAR_W[type]);
                        g.DrawImage(apdat_.resCom2_.img[32], dx + tx, 0, TBAR_SX[type], 0, w2, vy);
                        tw -= w2;
                        tx += w2;
                    }
                }
            } else if (type == 6) {
                if (w <= TBAR_W[type]) {
                    g.DrawImage(apdat_.resCom2_.img[32], dx, 0, TBAR_SX[type], 0, w, vy);
                } else {
                    int tw = w;
                    int tx = 0;
                    while (tw > 0) {
                        int w2 = AppData.Clamp(tw, 1, TBAR_W[type]);
                        g.DrawImage(apdat_.resCom2_.img[32], dx + tx, 0, TBAR_SX[type], 0, w2, vy);
                        tw -= w2;
                        tx += w2;
                    }
                }
            }
        }
        /// <summary>
        /// Returns null on an empty queue; otherwise returns the head without removing it.
        /// </summary>
        public int[] GetFirstScript() {
            if (script_.Size() == 0) {
                return null;
            }
            return (int[]) script_.FirstElement();
        }
        public void ClearScript() {
            script_.RemoveAllElements();
        }
        public void AddCommandWait(int wait) {
            script_.AddElement(new int[] {SCR_WAIT, wait});
        }
        public void AddCommandEvent(int evtId) {
            script_.AddElement(new int[] {SCR_EVENT, evtId});
        }
        public void AddCommandScene(int on) {
            script_.AddElement(new int[] {SCR_SCENE, on});
        }
        /// <summary>
        /// A null argument list is treated as empty, so the command becomes just [SCR_SPECIAL].
        /// Otherwise the arguments follow the code from index 1.
        /// </summary>
        public void AddCommandSpecial(int[] arg) {
            if (arg == null) {
                arg = new int[0];
            }
            int[] rarg = new int[arg.Length + 1];
            rarg[0] = SCR_SPECIAL;
            if (arg.Length > 0) {
                JSystem.Arraycopy(arg, 0, rarg, 1, arg.Length);
            }
            script_.AddElement(rarg);
        }
        /// <summary>
        /// Layout is [SCR_CARD, counter, card, team, p_id]. The counter starts at 0 and is advanced
        /// by Script each tick while the command sits at the head.
        /// </summary>
        public void AddCommandCard(int card, int team, int p_id) {
            script_.AddElement(new int[] {SCR_CARD, 0, card, team, p_id});
        }
        public void AddCommandGMChangeState(int gm_state) {
            script_.AddElement(new int[] {SCR_GM_CHANGESTATE, gm_state});
        }
        /// <summary>
        /// Runs from the head of the queue. Waits, events and specials are removed and end this
        /// call, so at most one of them runs per tick, and a wait pushes a wait sub-form. Scene and
        /// state-change commands are removed and the loop continues, so several can run in one
        /// call. A card command stays at the head and blocks later commands until its counter
        /// reaches the last WAIT_CARD value.
        /// </summary>
        public void Script() {
            while (script_.Size() > 0) {
                int[] arg = GetFirstScript();
                int cmd = arg[0];
                if (cmd == SCR_WAIT) {
                    Push(SubForm.MakeWait(arg[1]));
                    script_.RemoveElementAt(0);
                } else if (cmd == SCR_EVENT) {
                    script_.RemoveElementAt(0);
                } else if (cmd == SCR_SCENE) {
                    script_.RemoveElementAt(0);
                    continue;
                } else if (cmd == SCR_SPECIAL) {
                    script_.RemoveElementAt(0);
                } else if (cmd == SCR_CARD) {
                    // On the card command's first tick, udat_.gm_ is switched to state 10 and
                    // given the card details and a random animation pattern. When the counter
                    // later reaches the end, udat_.gm_ is put back to state 0.
                    if (arg[1] == 0) {
                        udat_.gm_.ChangeState(10);
                        udat_.gm_.time_card = arg[2];
                        udat_.gm_.time_team = arg[3];
                        udat_.gm_.time_pId = arg[4];
                        udat_.gm_.time_animePattern = GameUtil.Random(4);
                    }
                    arg[1]++;
                    if (arg[1] >= GameManager.WAIT_CARD[GameManager.WAIT_CARD.Length - 1]) {
                        udat_.gm_.ChangeState(0);
                        script_.RemoveElementAt(0);
                        continue;
                    }
                } else if (cmd == SCR_GM_CHANGESTATE) {
                    udat_.gm_.ChangeState(arg[1]);
                    script_.RemoveElementAt(0);
                    continue;
                }
                break;
            }
        }
        /// <summary>
        /// The soft labels are set before state_ changes. Entry work below may call ChangeState
        /// again; an empty fan-bonus list, for example, goes straight on to STATE_BONUS_NP_LV. In
        /// that case the inner call's labels, counter and setup are the ones that remain.
        /// </summary>
        public void ChangeState(int state) {
            int[] sl = softLabels_[state];
            if (sl != null) {
                SetSoftLabel(AppData.softLabels_[sl[0]], AppData.softLabels_[sl[1]], null, null);
            }
            state_ = state;
            stateCnt_ = 0;
            if (state_ == STATE_MAIN) {
                if (DEBUG_START_P1_TEAMID == -1 && DEBUG_START_P2_TEAMID == -1) {
                    udat_.gm_.StartSoccerForm(true);
                } else {
                    udat_.gm_.StartSoccerForm(false);
                }
                SetAllDraw();
                int pt_job_join = udat_.GetMatchInfoJoin();
                // Music 3 is the default. It becomes 2 for a deciding league match (join 0), or
                // for a quest match (join 1) whose data has flag bit 2 set and that is also a
                // deciding match.
                int bgm = 3;
                if (pt_job_join == 0) {
                    if (LeagueData.IsVictoryMatch()) {
                        bgm = 2;
                    }
                } else if (pt_job_join == 1) {
                    QuestMatchData qmDat = apdat_.qmData_[udat_.selectQmId_];
                    if (bririlin.unity.util.BitUtil.Check(qmDat.flag_, 2) && QuestMatchData.IsVictoryQuestMatch()) {
                        bgm = 2;
                    }
                }
                apdat_.PlayBgm(bgm);
                drawTopBar = false;
            } else if (state_ == STATE_EDIT) {
                // Rebuilds the list of formations available for editing, keeping those whose
                // state_ is 1. The cursor moves to the currently selected formation only if it is
                // in that list; otherwise et_cur[1] keeps its old value.
                if (udat_.editTest_formation.Size() > 0) {
                    udat_.editTest_formation.RemoveAllElements();
                }
                for (int n = 0; n < apdat_.formationData_.Length; n++) {
                    FormationData fd = apdat_.formationData_[n];
                    if (fd.state_ == 1) {
                        udat_.editTest_formation.AddElement(apdat_.formationData_[n]);
                    }
                }
                FormationData selectFd = apdat_.formationData_[udat_.selectFormationId_];
                int selectIndex = udat_.editTest_formation.IndexOf(selectFd);
                if (selectIndex != -1) {
                    udat_.et_cur[1] = selectIndex;
                }
                for (int n = 0; n < editCursor.Length; n++) {
                    editCursor[n] = 0;
                }
                udat_.SetEditForPos(true);
                udat_.et_cur[0] = 1;
                apdat_.PlayBgm(1);
                TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
                udat_.SetPlayerParam(td2.warP_paramPhysical_, td2.warP_paramPhysical_);
                SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
            } else if (state_ == STATE_STADIUM) {
                stadiumMoveCnt_ = 0;
                SetAllDraw();
            } else if (state_ == STATE_BONUS_FAN) {
                // ChBonusEvent refills the fan-bonus list after it is cleared. Each entry is an
                // object[]: a name, a window width, an int[] whose elements 0 to 2 are the fan,
                // assist and name-value deltas, a type, player ids, and a flag. The display starts
                // from the current evaluations with the first entry's deltas pending.
                if (FanBonusData.bonus_f_data1.Size() > 0) {
                    FanBonusData.bonus_f_data1.RemoveAllElements();
                }
                bonus_f_cnt = 0;
                bonus_f_index = 0;
                FanBonusData.ChBonusEvent();
                if (FanBonusData.bonus_f_data1.Size() == 0) {
                    ChangeState(STATE_BONUS_NP_LV);
                } else {
                    temp_fan = FanActData.GetFanEva(0);
                    temp_assist = FanActData.GetFanEva(1);
                    temp_nameValue = FanActData.GetFanEva(2);
                    object[] pvalue = (object[]) FanBonusData.bonus_f_data1.ElementAt(0);
                    int[] param_add = (int[]) pvalue[2];
                    temp_addFan = param_add[0];
                    temp_addAssist = param_add[1];
                    temp_addNameValue = param_add[2];
                }
            } else if (state_ == STATE_BONUS_INCOME) {
                // The ticket row is price times home crowd divided by 10000. A price of 2000 with
                // 15000 spectators gives 3000 in the table's unit.
                bonus_in_param[0][0] = udat_.ticketPrice_ * customerNum[0] / 10000;
                bonus_in_param[0][1] = 0;
                bonus_in_param[1][0] = GetMatchPrice();
                bonus_in_param[1][1] = 0;
                bonus_in_param[2][0] = GetGoodsPrice();
                bonus_in_param[2][1] = 0;
                bonus_in_param[3][0] = GetSponsorPrice();
                bonus_in_param[3][1] = 0;
                bonus_in_param[4][0] = 0;
                bonus_in_param[4][1] = GetPlayersSalary();
                bonus_in_cnt = 0;
                bonus_in_index = 0;
                bonus_softKey = 0;
                bonus_sponsorNum = GetSponsorNum();
            } else if (state_ == STATE_BONUS_NP_LV) {
                // Snapshots each member's real level and experience into temp_ fields. The
                // animation then runs on copies, and the real values change only at tick 95.
                for (int n = 0; n < udat_.memberPDataist_.Size(); n++) {
                    PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    pd.temp_lv = pd.lv_;
                    pd.temp_exp = pd.exp_;
                    pd.temp_anime = 0;
                    pd.temp_lvUp = false;
                }
                TeamData td1 = apdat_.tData_[udat_.gm_.teamId_[0]];
                TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
                // Base experience maps opponent potential 50..700 onto 150..2200, and the outer
                // Clamp keeps it within 150..5000. It is halved for a draw and quartered for a
                // loss. Potential 375, the middle of the range, gives 1175, and a draw makes it
                // 587.
                PBONUS_NP_LV_ADDEXP = GameUtil.RateConvert(td2.warPotential_, 50, 700, 150, 2200, false);
                PBONUS_NP_LV_ADDEXP = AppData.Clamp(PBONUS_NP_LV_ADDEXP, 150, 5000);
                if (udat_.gm_.score_[0] == udat_.gm_.score_[1]) {
                    PBONUS_NP_LV_ADDEXP /= 2;
                } else if (udat_.gm_.score_[0] < udat_.gm_.score_[1]) {
                    PBONUS_NP_LV_ADDEXP /= 4;
                }
                PBONUS_NP_LV_GETPOPULAR = GameUtil.RateConvert(td2.warPotential_, 50, 700, 0, 15, false);
                PBONUS_NP_LV_GETTRAINING = GameUtil.RateConvert(td2.warPotential_, 50, 700, 5, 15, false);
                // The spread of raw action scores across the squad becomes the input range for the
                // rescaling below. The lowest scorer gets scoreMin and the highest gets scoreMax.
                int minScore = int.MaxValue;
                int maxScore = 0;
                for (int n = 0; n < udat_.memberPDataist_.Size(); n++) {
                    PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    if (minScore > pd.actscoreSum_) {
                        minScore = pd.actscoreSum_;
                    }
                    if (maxScore < pd.actscoreSum_) {
                        maxScore = pd.actscoreSum_;
                    }
                }
                int result = 0;
                if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
                    result = 0;
                } else if (udat_.gm_.score_[0] == udat_.gm_.score_[1]) {
                    result = 1;
                } else {
                    result = 2;
                }
                // resultRate is 100, 80 or 60 for win, draw or loss. wpRate maps the potential
                // difference +100..-100 onto 80..120. eva averages the two and adds a small random
                // shift. With a win and equal potentials eva is about 100, so scores range from
                // about 30 for the weakest player to 100 for the best.
                int resultRate = 100 - result * 20;
                int wpDiff = td1.warPotential_ - td2.warPotential_;
                int wpRate = GameUtil.RateConvert(wpDiff, 100, -100, 80, 120, true);
                int eva = resultRate / 2 + wpRate / 2 + GameUtil.Random(10) - 5;
                int scoreMax = GameUtil.RateConvert(eva, 0, 100, 0, 100, true);
                int scoreMin = GameUtil.RateConvert(eva, 0, 100, 0, 30, true);
                for (int n = 0; n < udat_.memberPDataist_.Size(); n++) {
                    PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    pd.actscoreScore_ = GameUtil.RateConvert(pd.actscoreSum_, minScore, maxScore, scoreMin, scoreMax, true);
                }
            } else if (state_ == STATE_BONUS_NP_TRAINING) {
                // Research rewards are prepared for the first 11 members only, so the member list
                // must hold at least 11 entries.
                SupervisorData supDat = apdat_.svisorData_[udat_.selectSupervisorId_];
                for (int n = 0; n < 11; n++) {
                    PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    supDat.SetResearchData(udat_.game_matchEva_, pd);
                }
            }
        }
        /// <summary>
        /// Each frame may run several logic sub-steps. Two run when the saved option at index 13 is
        /// 1, but only during STATE_MAIN. Debug builds can force 2, 10 or 20 with keys. The camera
        /// position updates once per frame, and the sub-step loop stops early when _update returns
        /// true after pushing a form.
        /// </summary>
        public override bool Update() {
            long time = JSystem.CurrentTimeMillis();
            frame_ = (frame_ + 1) % (int) 2147483647;
            int PT_RATIO = 1;
            if (apdat_.save_.ints[13] == 1) {
                PT_RATIO = 2;
            }
            if (state_ != 0) {
                PT_RATIO = 1;
            }
            {
                if (Config.DEBUG_CMD || Config.PTW) {
                    if (canvas_.CheckKeyState(16)) {
                        PT_RATIO = 2;
                    } else if (canvas_.CheckKeyState(32)) {
                        PT_RATIO = 20;
                    } else if (canvas_.CheckKeyState(64)) {
                        PT_RATIO = 10;
                    }
                    if (DEBUG_GAMEMODE_5KEY == 1) {
                        PT_RATIO = 20;
                    }
                }
            }
            if (Config.DEBUG_CMD) {
                if (canvas_.CheckKeyRepeat(2)) {
                    SHOW_DEBUGDRAW = 1 - SHOW_DEBUGDRAW;
                }
                if (canvas_.CheckKeyRepeat(4)) {
                    SHOW_DEBUGDRAW2 = 1 - SHOW_DEBUGDRAW2;
                }
            }
            if (state_ == STATE_MAIN) {
                apdat_.camera.Update_pos();
            }
            for (int n = 0; n < PT_RATIO; n++) {
                if (_update(n)) {
                    break;
                }
            }
            proc_time = (long) JSystem.CurrentTimeMillis() - time;
            return true;
        }
        /// <summary>
        /// One logic tick. It advances stateCnt_, runs the script queue and effects, then the
        /// current state's step. It returns true only when it pushes a form, which makes Update
        /// skip the remaining sub-steps.
        /// </summary>
        private bool _update(int frameCount) {
            if (Config.DEBUG_CMD && canvas_.CheckKeyPulse(1)) {
                return formMan_.Push(new DebugForm());
            }
            stateCnt_ = (stateCnt_ + 1) % (int) 2147483647;
            Script();
            apdat_.UpdateEffect();
            if (state_ == STATE_MAIN) {
                Update_main();
                SetStatusPlayer();
                // Aura activation needs a full gauge (10000), the player's flag bit 262144 clear,
                // and udat_.gm_ in state 0.
                if (statusPlayer_ != null && canvas_.CheckKeyRepeat(1048576)) {
                    PlayerData pd = apdat_.pData_[statusPlayer_.pData_id_];
                    if (pd.auraPoint_ == 10000 && !bririlin.unity.util.BitUtil.Check(statusPlayer_.flag_, 262144) && udat_.gm_.state_ == 0) {
                        pd.Start_aura(statusPlayer_);
                    }
                }
                // Team slot 1 is used in the second half and slot 0 in the first half. The same
                // rule picks which team's amefto_pz changes below.
                Team myTeam = udat_.teams_[udat_.gm_.halfTime ? 1 : 0];
                for (int n = 0; n < myTeam.players_.Length; n++) {
                    Player player = myTeam.players_[n];
                    PlayerData pd = apdat_.pData_[player.pData_id_];
                    pd.Update_aura(player);
                }
                // The panel countdown pauses while udat_.gm_ is in state 1.
                if (udat_.gm_.state_ != 1 && statusAmeftoCnt_ > 0) {
                    statusAmeftoCnt_--;
                }
                int old_statusAmeftoMode = statusAmeftoMode_;
                {
                    // While the panel is hidden, the first left or right press only opens it.
                    // Presses while it is open cycle the mode with wraparound, so left from 0
                    // gives 2. Any mode change reapplies the team's setting from Team.AMEFTO_PZ
                    // and restarts the 30-tick countdown.
                    if (statusAmeftoCnt_ == 0) {
                        if (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144)) {
                            statusAmeftoCnt_ = STATUS_AMEFTO_ANIME[1];
                        }
                    } else {
                        if (canvas_.CheckKeyRepeat(65536)) {
                            statusAmeftoMode_ = (statusAmeftoMode_ - 1 + 3) % 3;
                        }
                        if (canvas_.CheckKeyRepeat(262144)) {
                            statusAmeftoMode_ = (statusAmeftoMode_ + 1 + 3) % 3;
                        }
                    }
                    if (old_statusAmeftoMode != statusAmeftoMode_) {
                        if (!udat_.gm_.halfTime) {
                            udat_.teams_[0].amefto_pz = Team.AMEFTO_PZ[statusAmeftoMode_];
                        } else {
                            udat_.teams_[1].amefto_pz = Team.AMEFTO_PZ[statusAmeftoMode_];
                        }
                        statusAmeftoCnt_ = STATUS_AMEFTO_ANIME[1];
                        if (statusAmeftoMode_ == STATUS_AMEFTO_LONGPASS) {
                            if (!apdat_.CheckAlreadyEvent(139)) {
                                apdat_.ExecEvent(139, null, null);
                            }
                        } else if (statusAmeftoMode_ == STATUS_AMEFTO_DRIBBLE) {
                            if (!apdat_.CheckAlreadyEvent(140)) {
                                apdat_.ExecEvent(140, null, null);
                            }
                        }
                    }
                }
                if (Config.DEBUG_CMD && canvas_.CheckKeyPulse(128)) {
                    AddCommandCard(GameUtil.Random(2), 0, 0);
                }
                if (apdat_.IsPushSoftLabel(4)) {
                    return Push(menu_);
                }
            } else if (state_ == STATE_PRI_MAIN) {
                if (stateCnt_ >= 2) {
                    ChangeState(STATE_MAIN);
                }
            } else if (state_ == STATE_MATCHEND) {
                // matchResult_ counts wins, draws and losses in elements 0, 1 and 2, based on the
                // final score.
                if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
                    udat_.matchResult_[0]++;
                } else if (udat_.gm_.score_[0] < udat_.gm_.score_[1]) {
                    udat_.matchResult_[2]++;
                } else {
                    udat_.matchResult_[1]++;
                }
                udat_.matchGetGoalTotal_ += udat_.gm_.score_[0];
                int pt_job_join = udat_.GetMatchInfoJoin();
                if (pt_job_join == 0) {
                    udat_.Update_league();
                }
                udat_.Update_gameParam();
                // The state moves on to MATCHEND2 before the sub-forms are pushed. On every path
                // the match-end form is pushed last, after any victory forms.
                ChangeState(STATE_MATCHEND2);
                if (pt_job_join == 0) {
                    if (LeagueData.IsVictoryLeague()) {
                        Push(new SubForm(SubForm.TYPE_FADE_OUT2));
                        Push(new SubForm(SubForm.TYPE_MATCH_VICTORY));
                    }
                } else if (pt_job_join == 1) {
                    QuestMatchData qmDat = apdat_.qmData_[udat_.selectQmId_];
                    if (bririlin.unity.util.BitUtil.Check(qmDat.flag_, 2) && QuestMatchData.IsVictoryQuestMatch()) {
                        Push(new SubForm(SubForm.TYPE_FADE_OUT2));
                        Push(new SubForm(SubForm.TYPE_MATCH_VICTORY));
                    }
                }
                Push(new SubForm(SubForm.TYPE_MATCHEND));
            } else if (state_ == STATE_MATCHEND2) {
                // Uses one tick to go from MATCHEND2 to the first bonus screen.
                ChangeState(STATE_BONUS_FAN);
            } else if (state_ == STATE_MATCHFINISH) {
                // Resets the match week and bus data and returns the camera to the map view.
                // League matches then advance the round counter and run the league finish, and
                // other matches run the quest update. Both set matchFlgVictory_ when the deciding
                // match was won.
                udat_.matchInfoWeek_ = 0;
                udat_.Init_bus();
                apdat_.camera.SetMapMainBasePos();
                int pt_job_join = udat_.GetMatchInfoJoin();
                if (pt_job_join == 0) {
                    if (LeagueData.IsVictoryLeague()) {
                        udat_.matchFlgVictory_ = 1;
                    }
                    udat_.league_setu_++;
                    udat_.League_finish();
                } else {
                    if (QuestMatchData.IsVictoryQuestMatch()) {
                        udat_.matchFlgVictory_ = 1;
                    }
                    udat_.Qm_update();
                }
                ChangeState(STATE_MATCHFINISH2);
            } else if (state_ == STATE_MATCHFINISH2) {
                // Hands control back to the main game form in its state 0. This form is left
                // behind and is not advanced further here.
                formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                apdat_.frmGame_.ChangeState(0);
            } else if (state_ == STATE_EDIT) {
                apdat_.resCom2_.seb[61].Frame();
                apdat_.resCom2_.seb[60].Frame();
                apdat_.resCom2_.seb[62].Frame();
                // Update_edit returning true means editing is finished, and play starts.
                if (udat_.Update_edit(true)) {
                    ChangeState(STATE_MAIN);
                }
            } else if (state_ == STATE_STADIUM) {
                stadiumMoveCnt_++;
                SetAllDraw();
                // The camera pan interpolates x and y separately between the stadium's two
                // positions. At tick 102, about halfway through 20..185, x is near -240.
                if (stateCnt_ < STADIUM_CAMERA_TIME[0]) {
                    Camera.pos.Set(STADIUM_CAERA_BASE_POS[stadiumId_][0]);
                } else if (stateCnt_ < STADIUM_CAMERA_TIME[1]) {
                    Camera.pos.x_ = GameUtil.RateConvert((float) stateCnt_, (float) STADIUM_CAMERA_TIME[0], (float) STADIUM_CAMERA_TIME[1], STADIUM_CAERA_BASE_POS[stadiumId_][0].x_, STADIUM_CAERA_BASE_POS[stadiumId_][1].x_, true);
                    Camera.pos.y_ = GameUtil.RateConvert((float) stateCnt_, (float) STADIUM_CAMERA_TIME[0], (float) STADIUM_CAMERA_TIME[1], STADIUM_CAERA_BASE_POS[stadiumId_][0].y_, STADIUM_CAERA_BASE_POS[stadiumId_][1].y_, true);
                } else {
                    Camera.pos.Set(STADIUM_CAERA_BASE_POS[stadiumId_][1]);
                }
                // Skipping works only after the real crowd numbers appear at tick 65. It jumps to
                // tick 205, so the fade-out starts on the check just below.
                if (canvas_.CheckKeyPulse(1048576)) {
                    if (stateCnt_ >= STADIUM_BTMINFO_TIME[1]) {
                        stateCnt_ = STADIUM_CAMERA_TIME[2];
                    }
                }
                if (stateCnt_ >= STADIUM_CAMERA_TIME[2]) {
                    ChangeState(STATE_STADIUM_FADEOUT);
                }
            } else if (state_ == STATE_STADIUM_FADEOUT) {
                // Once the fade ends, the camera is put at the screen projection of the world
                // origin before editing begins.
                if (stateCnt_ >= STADIUM_CAMERA_FADETIME) {
                    ChangeState(STATE_EDIT);
                    Vector3D pos = new Vector3D();
                    int[] result = new int[2];
                    Camera.ConvertGlobalToScreen(pos, result);
                    Camera.pos.x_ = result[0];
                    Camera.pos.y_ = result[1];
                }
            } else if (state_ == STATE_BONUS_FAN) {
                // The first press jumps to tick 67, where the figures are acting and the badges
                // have settled. A later press jumps to the end of the entry.
                if (canvas_.CheckKeyPulse(1048576)) {
                    if (bonus_f_cnt < BONUS_F_CYCLE[1] + BONUS_F_CYCLE_MAIN[0]) {
                        bonus_f_cnt = BONUS_F_CYCLE[1] + BONUS_F_CYCLE_MAIN[0];
                    } else {
                        bonus_f_cnt = BONUS_F_CYCLE[BONUS_F_CYCLE.Length - 1];
                    }
                }
                bonus_f_cnt++;
                // At the end of each entry its deltas are folded into the running values and the
                // next entry's deltas are loaded. After the last entry the state moves on and
                // every entry's deltas are applied for real.
                if (bonus_f_cnt >= BONUS_F_CYCLE[BONUS_F_CYCLE.Length - 1]) {
                    bonus_f_cnt = 0;
                    bonus_f_index++;
                    if (bonus_f_index < FanBonusData.bonus_f_data1.Size()) {
                        temp_fan += temp_addFan;
                        temp_assist += temp_addAssist;
                        temp_nameValue += temp_addNameValue;
                        object[] pvalue = (object[]) FanBonusData.bonus_f_data1.ElementAt(bonus_f_index);
                        int[] param_add = (int[]) pvalue[2];
                        temp_addFan = param_add[0];
                        temp_addAssist = param_add[1];
                        temp_addNameValue = param_add[2];
                    }
                    if (bonus_f_index >= FanBonusData.bonus_f_data1.Size()) {
                        ChangeState(STATE_BONUS_NP_LV);
                        for (int n = 0; n < FanBonusData.bonus_f_data1.Size(); n++) {
                            object[] pvalue = (object[]) FanBonusData.bonus_f_data1.ElementAt(n);
                            int[] param_add = (int[]) pvalue[2];
                            int param_type = ((JInteger) pvalue[3]).IntValue();
                            int[] param_ids = (int[]) pvalue[4];
                            int param_ids_og = ((JInteger) pvalue[5]).IntValue();
                            FanActData.AddFanParam(param_add[0], 0);
                            FanActData.AddFanParam(param_add[1], 1);
                            FanActData.AddFanParam(param_add[2], 2);
                            int fanEva = FanActData.GetFanEva(0);
                            // Entries whose flag element is 1 also raise the listed players'
                            // popularity, by 1 for type 0 and by 3 for type 1.
                            if (param_ids_og == 1) {
                                if (param_type == 0) {
                                    for (int m = 0; m < param_ids.Length; m++) {
                                        PlayerData pd = apdat_.pData_[param_ids[m]];
                                        pd.AddPopular(1);
                                    }
                                } else if (param_type == 1) {
                                    for (int m = 0; m < param_ids.Length; m++) {
                                        PlayerData pd = apdat_.pData_[param_ids[m]];
                                        pd.AddPopular(3);
                                    }
                                }
                            }
                        }
                    }
                }
            } else if (state_ == STATE_BONUS_INCOME) {
                // A press jumps straight to the end of the count-up.
                if (canvas_.CheckKeyPulse(1048576)) {
                    bonus_in_cnt = BONUS_IN_CYCLE[BONUS_IN_CYCLE.Length - 1];
                }
                // A row whose income and expense are both 0 is skipped by jumping the counter to
                // its end. If prize money is 0/0 and the counter is at 30, it jumps to 44.
                for (int n = 0; n < BONUS_IN_CYCLE.Length; n++) {
                    if (bonus_in_cnt < BONUS_IN_CYCLE[n]) {
                        if (bonus_in_param[n][0] == 0 && bonus_in_param[n][1] == 0) {
                            bonus_in_cnt = BONUS_IN_CYCLE[n];
                        }
                        break;
                    }
                }
                bonus_in_cnt++;
                if (bonus_in_cnt >= BONUS_IN_CYCLE[BONUS_IN_CYCLE.Length - 1]) {
                    bonus_in_index++;
                    // The jump to INCOME2 and the money transfer happen once, at the end of the
                    // count-up. Rows 0 to 2 go to account 0, the sponsor row to account 2, the
                    // salary row to account 3, and anything further to account 4.
                    if (bonus_in_index >= 1) {
                        ChangeState(STATE_BONUS_INCOME2);
                        for (int n = 0; n < bonus_in_param.Length; n++) {
                            if (n == 0 || n == 1 || n == 2) {
                                apdat_.AddMoney(bonus_in_param[n][0], 0);
                                apdat_.SubMoney(bonus_in_param[n][1], 0);
                            } else if (n == 3) {
                                apdat_.AddMoney(bonus_in_param[n][0], 2);
                                apdat_.SubMoney(bonus_in_param[n][1], 2);
                            } else if (n == 4) {
                                apdat_.AddMoney(bonus_in_param[n][0], 3);
                                apdat_.SubMoney(bonus_in_param[n][1], 3);
                            } else {
                                apdat_.AddMoney(bonus_in_param[n][0], 4);
                                apdat_.SubMoney(bonus_in_param[n][1], 4);
                            }
                        }
                    }
                }
            } else if (state_ == STATE_BONUS_INCOME2) {
                apdat_.resCom2_.seb[60].Frame();
                // Confirming with the "next" button goes to the league result screen for league
                // matches (join 0), and straight to MATCHFINISH otherwise.
                if (canvas_.CheckKeyPulse(1048576) && select_ == 0) {
                    ChangeState(STATE_BONUS_MATCH_ELSE);
                    int pt_job_join = udat_.GetMatchInfoJoin();
                    if (pt_job_join == 0) {
                        ChangeState(STATE_BONUS_MATCH_ELSE);
                    } else {
                        ChangeState(STATE_MATCHFINISH);
                    }
                }
            } else if (state_ == STATE_BONUS_MATCH_ELSE) {
                apdat_.resCom2_.seb[60].Frame();
                // The league-info sub-form is pushed after the state change, so it shows while the
                // finish logic runs on the next tick.
                if (canvas_.CheckKeyPulse(1048576) && select_ == 0) {
                    ChangeState(STATE_MATCHFINISH);
                    Push(new SubForm(SubForm.TYPE_LEAGUEINFO, 1));
                }
            } else if (state_ == STATE_BONUS_NP_LV) {
                apdat_.resCom2_.seb[60].Frame();
                for (int n = 0; n < udat_.memberPDataist_.Size(); n++) {
                    PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                    if (pd.temp_anime > 0) {
                        pd.temp_anime--;
                    }
                }
                // Each tick adds the difference between the scaled totals at t-1 and t. The steps
                // therefore add up to exactly PBONUS_NP_LV_ADDEXP over ticks 55..95. When temp_exp
                // exceeds the next-level requirement, the remainder carries over, the displayed
                // level rises (capped at 30), and the roll animation starts.
                if (stateCnt_ >= PBONUS_NP_LV_TIME[2] && stateCnt_ < PBONUS_NP_LV_TIME[3]) {
                    for (int m = 0; m < udat_.memberPDataist_.Size(); m++) {
                        PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(m);
                        int temp_exp_old = GameUtil.RateConvert(stateCnt_ - 1, PBONUS_NP_LV_TIME[2], PBONUS_NP_LV_TIME[3], 0, PBONUS_NP_LV_ADDEXP, true);
                        int temp_exp_nnew = GameUtil.RateConvert(stateCnt_, PBONUS_NP_LV_TIME[2], PBONUS_NP_LV_TIME[3], 0, PBONUS_NP_LV_ADDEXP, true);
                        int temp_exp_save = temp_exp_nnew - temp_exp_old;
                        pd.temp_exp += temp_exp_save;
                        int nextexp = PlayerData.GetNextLvUpExp(pd.temp_lv);
                        if (pd.temp_exp > nextexp) {
                            pd.temp_exp -= nextexp;
                            pd.temp_lv = AppData.ClampMax(pd.temp_lv + 1, 30);
                            pd.temp_lvUp = true;
                            pd.temp_anime = PBONUS_NP_LV_SANIME;
                        }
                    }
                }
                if (stateCnt_ >= PBONUS_NP_LV_TIME[3]) {
                    if (canvas_.CheckKeyRepeat(65536)) {
                        select_ = (select_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(262144)) {
                        select_ = (select_ + 1) % 2;
                    }
                }
                // At tick 95 the real experience is granted to the first 11 members, and the temp_
                // copies are synced to the result. A level change that the preview missed still
                // lights the level-up mark.
                if (stateCnt_ == PBONUS_NP_LV_TIME[3]) {
                    for (int n = 0; n < 11; n++) {
                        PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                        pd.AddExp(PBONUS_NP_LV_ADDEXP, false);
                        pd.temp_exp = pd.exp_;
                        if (pd.temp_lv != pd.lv_) {
                            pd.temp_lvUp = true;
                        }
                        pd.temp_lv = pd.lv_;
                    }
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    // A press before tick 95 sets the counter to 94, so the next tick lands
                    // exactly on the commit at 95. After that, only "next" (select_ 0) leaves the
                    // screen; select_ 1 just switches the grid to scores.
                    if (stateCnt_ < PBONUS_NP_LV_TIME[3]) {
                        stateCnt_ = PBONUS_NP_LV_TIME[3] - 1;
                    } else if (stateCnt_ >= PBONUS_NP_LV_TIME[3]) {
                        if (select_ == 0) {
                            ChangeState(STATE_BONUS_NP_TRAINING);
                        }
                    }
                } else if (apdat_.IsPushSoftLabel(6)) {
                    bonus_softKey = 1 - bonus_softKey;
                }
            } else if (state_ == STATE_BONUS_NP_POPULAR) {
                apdat_.resCom2_.seb[60].Frame();
                if (canvas_.CheckKeyPulse(1048576)) {
                    // A press before tick 77 jumps to 76. After that, confirming grants
                    // PBONUS_NP_LV_GETPOPULAR to every member and moves to training.
                    if (stateCnt_ < PBONUS_NP_LV_POPULAR[3]) {
                        stateCnt_ = PBONUS_NP_LV_POPULAR[3] - 1;
                    } else if (select_ == 0) {
                        for (int n = 0; n < udat_.memberPDataist_.Size(); n++) {
                            PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                            pd.AddPopular(PBONUS_NP_LV_GETPOPULAR);
                        }
                        ChangeState(STATE_BONUS_NP_TRAINING);
                    }
                } else if (apdat_.IsPushSoftLabel(6)) {
                    bonus_softKey = 1 - bonus_softKey;
                }
            } else if (state_ == STATE_BONUS_NP_TRAINING) {
                apdat_.resCom2_.seb[60].Frame();
                if (canvas_.CheckKeyPulse(1048576)) {
                    // A press before tick 232 jumps to the end of all reveals. Confirming then
                    // adds each of the first 11 players' research reward, skipping players whose
                    // reward type is -1, and moves to the income screen.
                    if (stateCnt_ < PBONUS_NP_LV_TRAINING1[1]) {
                        stateCnt_ = PBONUS_NP_LV_TRAINING1[1];
                    } else if (select_ == 0) {
                        for (int i = 0; i < 11; i++) {
                            PlayerData pd = ((PlayerData) udat_.memberPDataist_.ElementAt(i));
                            if (pd.bonus_research[0] == -1) {
                                continue;
                            }
                            udat_.AddResearchPoint(pd.bonus_research[0], pd.bonus_research[1]);
                        }
                        ChangeState(STATE_BONUS_INCOME);
                    }
                } else if (apdat_.IsPushSoftLabel(6)) {
                    bonus_softKey = 1 - bonus_softKey;
                }
            }
            return false;
        }
        private bool drawTopBar = false;
        /// <summary>
        /// Order matters for one simulation tick: the ball moves first, then the teams react, then
        /// collisions are resolved before udat_.gm_ updates the match. Always returns false.
        /// </summary>
        public bool Update_main() {
            udat_.ball_.Update();
            for (int n = 0; n < udat_.teams_.Length; n++) {
                udat_.teams_[n].Update();
            }
            udat_.gm_.Collision();
            udat_.gm_.Update();
            return false;
        }
        /// <summary>
        /// Draws the team bar: side filler, the five bar parts, the two uniform badges, the team
        /// names and the score digits. all_update resets every cached value to -1 so all fields
        /// redraw. Each score is redrawn only when it differs from its cached value.
        /// </summary>
        public void UpdateOffscreenTopBar(bririlin.unity.ui.Graphics g, bool all_update) {
            if (all_update) {
                apdat_.offYear_ = -1;
                apdat_.offMonth_ = -1;
                apdat_.offHour_ = -1;
                apdat_.offSec_ = -1;
                apdat_.offMoney_ = -1;
                apdat_.offWeatherAlpha_ = -1;
                apdat_.offScore1_ = -1;
                apdat_.offScore2_ = -1;
            }
            TeamData td1 = apdat_.tData_[udat_.gm_.teamId_[0]];
            TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
            surface.GameView gv = surface.GameView.GetInstance();
            int tn = GetTopBarOffN();
            int wx = AppData.ClampMin((gv.GetGameWidth() - (240 + tn * 2)) / 2, 0);
            // On views wider than 240 + 2n, both side gaps are filled with the tiled side slice.
            if (wx > 0) {
                Draw_topBarParts(g, 6, 0, wx);
                Draw_topBarParts(g, 6, gv.GetGameWidth() - wx, wx);
            }
            int tx1 = wx;
            Draw_topBarParts(g, 1, wx, TBAR_W[1]);
            wx += TBAR_W[1];
            int tx2 = wx;
            Draw_topBarParts(g, 2, wx, TBAR_W[2] + tn);
            wx += TBAR_W[2] + tn;
            Draw_topBarParts(g, 3, wx, TBAR_W[3]);
            wx += TBAR_W[3];
            int t2x2 = wx;
            Draw_topBarParts(g, 4, wx, TBAR_W[4] + tn);
            wx += TBAR_W[4] + tn;
            int t2x1 = wx;
            Draw_topBarParts(g, 5, wx, TBAR_W[5]);
            wx += TBAR_W[5];
            apdat_.DrawSeb(g, tx1 + 1, 4, apdat_.resCom2_.seb[28], apdat_.resCom2_.img[33], udat_.selectUniform_);
            apdat_.DrawSeb(g, t2x1 + 1, 4, apdat_.resCom2_.seb[28], apdat_.resCom2_.img[33], td2.uniform_);
            g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
            g.DrawString(td1.name_, tx2 + tn / 2 + 43, 4, 2);
            g.DrawString(td2.name_, t2x2 + tn / 2 + 43, 4, 2);
            int px = 0;
            int py = 0;
            if (apdat_.offScore1_ != udat_.gm_.score_[0] || apdat_.offScore2_ != udat_.gm_.score_[1]) {
                apdat_.offScore1_ = udat_.gm_.score_[0];
                px = gv.GetGameWidth() / 2 - 13;
                py = 4;
                g.DrawImage(apdat_.resCom2_.img[32], gv.GetGameWidth() / 2 - 21, 3, 99, 3, 17, 16);
                {
                    // The home score uses digit set 31 while it leads and set 30 otherwise. The
                    // away score always uses set 30.
                    if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
                        apdat_.DrawNumImage(g, 31, udat_.gm_.score_[0], px, py, 0, 2);
                    } else {
                        apdat_.DrawNumImage(g, 30, udat_.gm_.score_[0], px, py, 0, 2);
                    }
                }
            }
            {
                if (apdat_.offScore2_ != udat_.gm_.score_[1]) {
                    apdat_.offScore2_ = udat_.gm_.score_[1];
                    px = gv.GetGameWidth() / 2 + 13;
                    py = 4;
                    g.DrawImage(apdat_.resCom2_.img[32], gv.GetGameWidth() / 2 + 4, 3, 124, 3, 17, 16);
                    apdat_.DrawNumImage(g, 30, udat_.gm_.score_[1], px, py, 0, 2);
                }
            }
        }
        /// <summary>
        /// Draws one clock hand from the centre. The sine term is subtracted because screen y grows
        /// downward.
        /// </summary>
        private void Draw_watch(bririlin.unity.ui.Graphics g, int cx, int cy, double len, int angle) {
            float c = GameUtil.Cos(angle);
            float s = GameUtil.Sin(angle);
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            g.DrawLine(cx, cy, cx + (int) (len * c), cy - (int) (len * s), 1);
        }
        /// <summary>
        /// Redraws the offscreen world view. It compares the camera with its last drawn position,
        /// repaints the background and map inside the scaled viewport, then draws the z-sorted
        /// objects. The previous VIEW_W and VIEW_H are restored at the end, so other code keeps
        /// seeing screen-sized values.
        /// </summary>
        public void UpdateOffscreen(bririlin.unity.ui.Graphics g) {
            int uix_relock_step = 0;
            if (Camera.old_pos.x_ != Camera.pos.x_ || Camera.old_pos.y_ != Camera.pos.y_) {
                uix_relock_step = 1;
                if (DISP_COPAREA == 0) {
                    uix_relock_step = 2;
                }
            }
            if (flg_allDraw) {
                flg_allDraw = false;
                uix_relock_step = 2;
            }
            int old_gw = VIEW_W;
            int old_gh = VIEW_H;
            VIEW_W = GetGameWidth();
            VIEW_H = GetGameHeight();
            Camera.SetDrawCenter(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            g.ClipRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, true);
            Seb.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            apdat_.ClearZSortObjects();
            uix_relock_step = 2;
            if (uix_relock_step == 2) {
                g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
                g.FillRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
                apdat_.map_.Draw(g, true);
                Camera.old_pos.x_ = Camera.pos.x_;
                Camera.old_pos.y_ = Camera.pos.y_;
            } else {
                // Scroll path: the previous image is shifted by the camera delta and only the
                // uncovered strips are refilled. A camera move of +5 in x gives a = -5, so the
                // image moves left and a 5-pixel strip on the right is repainted.
                g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
                int tmp = (int) Camera.pos.x_;
                int tmp2 = (int) Camera.old_pos.x_;
                int a = -(tmp - tmp2);
                tmp = (int) Camera.pos.y_;
                tmp2 = (int) Camera.old_pos.y_;
                int b = (tmp - tmp2);
                Camera.old_pos.x_ = Camera.pos.x_;
                Camera.old_pos.y_ = Camera.pos.y_;
                g.CopyArea(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, a, b);
                for (int n = 0; n < offUpdateSRect.Length; n++) {
                    offUpdateSRect[n] = 0;
                }
                if (a > 0) {
                    offUpdateSRect[3] = a;
                } else {
                    offUpdateSRect[1] = -a;
                }
                if (b > 0) {
                    offUpdateSRect[0] = b;
                } else {
                    offUpdateSRect[2] = -b;
                }
                int BG_COLOR = Graphics.GetColorOfRGB(128, 210, 255);
                if (offUpdateSRect[0] > 0) {
                    g.SetColor(BG_COLOR);
                    g.FillRect(0, VIEW_Y, 240, offUpdateSRect[0]);
                }
                if (offUpdateSRect[1] > 0) {
                    g.SetColor(BG_COLOR);
                    g.FillRect(VIEW_W - offUpdateSRect[1], VIEW_Y, offUpdateSRect[1], VIEW_H);
                }
                if (offUpdateSRect[2] > 0) {
                    g.SetColor(BG_COLOR);
                    g.FillRect(0, VIEW_Y + VIEW_H - offUpdateSRect[2], 240, offUpdateSRect[2]);
                }
                if (offUpdateSRect[3] > 0) {
                    g.SetColor(BG_COLOR);
                    g.FillRect(VIEW_X, VIEW_Y, offUpdateSRect[3], VIEW_H);
                }
                apdat_.map_.Draw_copyArea(g, offUpdateSRect);
            }
            apdat_.DrawZSortObjects(g, true);
            Seb.ClearClip();
            g.PopClip();
            VIEW_W = old_gw;
            VIEW_H = old_gh;
        }
        private bool flg_allDraw = false;
        /// <summary>
        /// Syncing old_pos here means the next render sees no camera delta. The redraw flag alone
        /// decides that a full repaint happens.
        /// </summary>
        public void SetAllDraw() {
            flg_allDraw = true;
            Camera.old_pos.Set(Camera.pos);
        }
        /// <summary>
        /// Recomputes the screen-sized viewport and keeps scale_ inside the allowed range, which
        /// may change after a resize. On a wide view the minimum is 75, so a stored 60 becomes 75
        /// and triggers a full redraw.
        /// </summary>
        public override void Draw(Graphics g) {
            VIEW_W = view_.GetGameWidth() - VIEW_X;
            VIEW_H = view_.GetGameHeight() - VIEW_Y;
            int new_scale = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
            if (new_scale != scale_) {
                SetScale(new_scale);
            }
            try {
                _draw(g);
            } catch (System.Exception ex) {
                throw ex;
            }
        }
        /// <summary>
        /// Layers the frame. The live match view is drawn for all states except the stadium, edit
        /// and finish states. Each state's overlay follows, and the team bar is always drawn last.
        /// </summary>
        public void _draw(Graphics g) {
            surface.GameView gv = surface.GameView.GetInstance();
            Camera.SetDrawCenter(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            if (state_ != STATE_STADIUM && state_ != STATE_STADIUM_FADEOUT && state_ != STATE_EDIT && state_ != STATE_MATCHFINISH && state_ != STATE_MATCHFINISH2) {
                Draw_main(g);
            }
            int old_origin_x = g.GetOriginX();
            int old_origin_y = g.GetOriginY();
            // Bonus screens are laid out in a fixed 240×240 box. The origin moves to centre it, so
            // a 300-pixel view shifts everything right by 30, and a dark backdrop is drawn first.
            if (state_ == STATE_BONUS_FAN || state_ == STATE_BONUS_INCOME || state_ == STATE_BONUS_INCOME2 || state_ == STATE_BONUS_MATCH_ELSE || state_ == STATE_BONUS_LEAGUE || state_ == STATE_BONUS_NP_LV || state_ == STATE_BONUS_NP_POPULAR || state_ == STATE_BONUS_NP_TRAINING) {
                int xx = (gv.GetGameWidth() - 240) / 2;
                int yy = (gv.GetGameHeight() - 240) / 2;
                g.SetOrigin(xx, yy);
                SubForm.Draw_backBlackAlpha(g);
            }
            if (state_ == STATE_MAIN) {
                // While a camera drag started by the first touch is still running, the touch area
                // covers a huge rectangle so the drag keeps working outside the viewport.
                // Otherwise it covers only the viewport.
                if (gv.CheckFirstTouch(17)) {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(40));
                } else {
                    surface.GameView.AddTouch(g, 17, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, 0, TouchOption.Drag(1, 1));
                }
                // The mode panel is drawn with its slide offset. Its two arrow touch areas move
                // with it, so they leave the screen together with the panel.
                if (statusAmeftoCnt_ > 0) {
                    int ameftoCntDraw = STATUS_AMEFTO_ANIME[1] - statusAmeftoCnt_;
                    int drawIn = GameUtil.RateConvert(ameftoCntDraw, STATUS_AMEFTO_ANIME[0], STATUS_AMEFTO_ANIME[1], 0, 110, true);
                    g.DrawImage(apdat_.resCom2_.img[91], gv.GetGameWidth() - 103 + drawIn, 22);
                    surface.GameView.AddTouch(g, 1, gv.GetGameWidth() - 99 + drawIn, 33, apdat_.resCom2_.seb[24], 0, 16);
                    surface.GameView.AddTouch(g, 1, gv.GetGameWidth() - 9 + drawIn, 33, apdat_.resCom2_.seb[24], 1, 18);
                    g.SetColor(Graphics.GetColorOfRGB(245, 255, 139));
                    g.DrawString(STATUS_AMEFTO_NAME[statusAmeftoMode_], gv.GetGameWidth() - 52 + drawIn, 22 + 5, 2);
                } else {
                    surface.GameView.AddTouch(g, 2, gv.GetGameWidth() - 120, 0, 120, 60, 0x00010012);
                }
                if (statusPlayer_ != null) {
                    int swidth = gv.GetSideSoftWidth();
                    PlayerData pd = apdat_.pData_[statusPlayer_.pData_id_];
                    bool pd_isNowAura = false;
                    if (pd.auraPoint_ == 10000) {
                        pd_isNowAura = true;
                    }
                    // With a full aura gauge during normal play, a prompt bobs one pixel every 5
                    // frames. The lower half of the screen becomes a touch area carrying type
                    // 0x00020000.
                    if (pd_isNowAura && udat_.gm_.state_ == 0) {
                        g.DrawImage(apdat_.resCom2_.img[55], 2 + swidth, VIEW_Y + VIEW_H - 29 - statusPlayer_.frame_ % 10 / 5);
                        apdat_.DrawSeb(g, 87 + swidth, VIEW_Y + VIEW_H - 23, apdat_.resCom2_.seb[49], apdat_.resCom2_.img[53], 0);
                        if (statusPlayer_.frame_ % 10 / 5 == 1) {
                            apdat_.DrawSeb(g, 94 + swidth, VIEW_Y + VIEW_H - 17, apdat_.resCom2_.seb[49], apdat_.resCom2_.img[53], 1);
                        }
                        surface.GameView.AddTouch(g, 2, 0, gv.GetGameHeight() / 2, gv.GetGameWidth(), gv.GetGameHeight() / 2, 0x00020000);
                    }
                }
                // Which half is being played is shown for the first 50 ticks of the state.
                if (stateCnt_ < 50) {
                    if (!udat_.gm_.halfTime) {
                        apdat_.DrawSeb(g, 77, 21, apdat_.resCom2_.seb[105], apdat_.resCom2_.img[189], 0);
                    } else {
                        apdat_.DrawSeb(g, 77, 21, apdat_.resCom2_.seb[105], apdat_.resCom2_.img[189], 1);
                    }
                }
                if (udat_.gm_.state_ == 8) {
                    surface.GameView.AddTouch(2);
                }
            } else if (state_ == STATE_PRI_MAIN) {
                Draw_topBar(g);
            } else if (state_ == STATE_EDIT) {
                g.DrawScaledImage(offGameScreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
                g.DrawImage(apdat_.resCom2_.img[32], 0, 20, 0, 20, 81, 13);
                if (!udat_.gm_.halfTime) {
                    apdat_.DrawSeb(g, 4, 20, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[52], 0);
                } else {
                    apdat_.DrawSeb(g, 4, 20, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[52], 1);
                }
                // The clock shows whole seconds as minutes, a separator, and two second digits. A
                // game time of 754 displays as 12:34.
                int iti = (int) udat_.gm_.gameTime_;
                int xi = 41;
                int yi = 21;
                apdat_.DrawNumImage(g, 29, iti / 60, xi, yi, 0, 4);
                apdat_.DrawSeb(g, xi, yi, apdat_.resCom2_.seb[29], apdat_.resCom2_.img[101], 10);
                apdat_.DrawNumImage(g, 29, iti % 60 / 10, xi + 13, yi, 0, 4);
                apdat_.DrawNumImage(g, 29, iti % 60 % 10, xi + 21, yi, 0, 4);
                int xx = (gv.GetGameWidth() - 240) / 2;
                int yy = (gv.GetGameHeight() - 240) / 2;
                g.SetOrigin(xx, yy);
                udat_.Draw_edit(g, true);
                udat_.Draw_edit2(g, true);
                g.SetOrigin(old_origin_x, old_origin_y);
            } else if (state_ == STATE_STADIUM || state_ == STATE_STADIUM_FADEOUT) {
                g.DrawScaledImage(offGameScreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
                g.DrawImage(apdat_.resCom2_.img[32], 0, 20, 0, 20, 81, 13);
                if (!udat_.gm_.halfTime) {
                    apdat_.DrawSeb(g, 4, 20, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[52], 0);
                } else {
                    apdat_.DrawSeb(g, 4, 20, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[52], 1);
                }
                int iti = (int) udat_.gm_.gameTime_;
                int xi = 41;
                int yi = 21;
                apdat_.DrawNumImage(g, 29, iti / 60, xi, yi, 0, 4);
                apdat_.DrawSeb(g, xi, yi, apdat_.resCom2_.seb[29], apdat_.resCom2_.img[101], 10);
                apdat_.DrawNumImage(g, 29, iti % 60 / 10, xi + 13, yi, 0, 4);
                apdat_.DrawNumImage(g, 29, iti % 60 % 10, xi + 21, yi, 0, 4);
                Draw_stadiumCamera(g);
                // The black overlay fades from 0 to 255 alpha over ticks 0..17 of the 25-tick
                // fade, starting just above the viewport.
                if (state_ == STATE_STADIUM_FADEOUT) {
                    int cnt = stateCnt_;
                    {
                        int alpha = GameUtil.RateConvert(stateCnt_, 0, 17, 0, 255, true);
                        if (alpha >= 0 && cnt >= 0) {
                            int yy = VIEW_Y - 3;
                            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, alpha));
                            g.FillRect(0, yy, gv.GetGameWidth(), gv.GetGameHeight() - yy);
                            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                        }
                    }
                }
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            } else if (state_ == STATE_BONUS_FAN) {
                Draw_bonusFan(g);
            } else if (state_ == STATE_BONUS_INCOME || state_ == STATE_BONUS_INCOME2) {
                Draw_bonusIncome(g);
            } else if (state_ == STATE_BONUS_MATCH_ELSE) {
                Draw_matchElse(g);
            } else if (state_ == STATE_BONUS_NP_LV) {
                Draw_newPlayerLv(g);
            } else if (state_ == STATE_BONUS_NP_POPULAR) {
                Draw_newPlayerPopular(g);
            } else if (state_ == STATE_BONUS_NP_TRAINING) {
                Draw_newPlayerReserach(g);
            }
            // The bonus-box origin shift is undone after the overlay, so the team bar is drawn in
            // screen coordinates.
            if (state_ == STATE_BONUS_FAN || state_ == STATE_BONUS_INCOME || state_ == STATE_BONUS_INCOME2 || state_ == STATE_BONUS_MATCH_ELSE || state_ == STATE_BONUS_LEAGUE || state_ == STATE_BONUS_NP_LV || state_ == STATE_BONUS_NP_POPULAR || state_ == STATE_BONUS_NP_TRAINING) {
                g.SetOrigin(old_origin_x, old_origin_y);
            }
            // The team bar is redrawn every frame with all caches reset, so the score digits
            // always appear on top of the current frame.
            UpdateOffscreenTopBar(g, true);
        }
        /// <summary>
        /// Draws the live match view: the scaled offscreen image, the optional minimap, the status
        /// panel, udat_.gm_'s own overlay, and the half label with the clock. draw_time measures
        /// this method for the debug readout.
        /// </summary>
        public void Draw_main(Graphics g) {
            long time = JSystem.CurrentTimeMillis();
            g.DrawScaledImage(offGameScreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
            if (apdat_.save_.ints[12] == 1) {
                apdat_.map_.Draw_miniMap(g);
            }
            if (statusPlayer_ != null) {
                int swidth = view_.GetSideSoftWidth();
                PlayerData pd = apdat_.pData_[statusPlayer_.pData_id_];
                if (Jp()) {
                    g.DrawImage(apdat_.resCom2_.img[56], 0 + swidth, VIEW_Y + VIEW_H - 20);
                } else {
                    int w00 = 15;
                    g.DrawImage(apdat_.resCom2_.img[56], 0 + swidth, VIEW_Y + VIEW_H - 20, 0, 0, 80, 20);
                    g.DrawImage(apdat_.resCom2_.img[56], 0 + swidth + 80, VIEW_Y + VIEW_H - 20, 102 - (22 + w00), 0, 22 + w00, 20);
                }
                // The face is clipped to a 20×19 box so only that part of the figure shows in the
                // panel.
                g.ClipRect(0 + swidth, VIEW_Y + VIEW_H - 20, 20, 19, true);
                udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.faceImg_, 0, 1);
                udat_.DrawDispPlayer(g, 10 + swidth, VIEW_Y + VIEW_H + 3);
                g.PopClip();
                // The aura gauge is a 17-pixel bar filled from the bottom in proportion to
                // auraPoint_ out of 10000. 5000 points fills about half of it.
                int yNow = GameUtil.RateConvert(pd.auraPoint_, 0, 10000, 0, 17, true);
                g.DrawImage(apdat_.resCom2_.img[54], 18 + swidth, VIEW_Y + VIEW_H - 1 - yNow, 0, 17 - yNow, 2, yNow);
                apdat_.DrawSeb(g, 23 + swidth, VIEW_Y + VIEW_H - 15, apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51], statusPlayer_.role_);
                PlayerData playerDat = apdat_.pData_[statusPlayer_.pData_id_];
                g.SetColor(Graphics.GetColorOfRGB(246, 255, 225));
                g.DrawString(playerDat.name_, 47 + swidth, VIEW_Y + VIEW_H - 15);
            }
            udat_.gm_.Draw(g);
            int titleY = 21;
            g.DrawImage(apdat_.resCom2_.img[32], 0, titleY, 0, 20, 81, 13);
            if (!udat_.gm_.halfTime) {
                apdat_.DrawSeb(g, 4, titleY, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[52], 0);
            } else {
                apdat_.DrawSeb(g, 4, titleY, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[52], 1);
            }
            int it = (int) udat_.gm_.gameTime_;
            int x = 41;
            apdat_.DrawNumImage(g, 29, it / 60, x, titleY + 1, 0, 4);
            apdat_.DrawSeb(g, x, titleY + 1, apdat_.resCom2_.seb[29], apdat_.resCom2_.img[101], 10);
            apdat_.DrawNumImage(g, 29, it % 60 / 10, x + 13, titleY + 1, 0, 4);
            apdat_.DrawNumImage(g, 29, it % 60 % 10, x + 21, titleY + 1, 0, 4);
            apdat_.camera.DrawTest(g);
            draw_time = JSystem.CurrentTimeMillis() - time;
            if (Config.DEBUG_CMD && UserData.DEBUG_DISPFPS == 1) {
                apdat_.DrawNumImage(g, 23, "", FormManager.GetInstance().GetFps(), "", 5, 25, 0);
            }
            if (Config.DEBUG_CMD && SHOW_DEBUGDRAW2 == 1) {
                if (SHOW_FPS == 1) {
                    apdat_.DrawNumImage(g, 23, "", FormManager.GetInstance().GetFps(), "", 5, 25, 0);
                }
                if (SHOW_PDTIME == 1) {
                    apdat_.DrawNumImage(g, 23, "", proc_time, "", 5, 40, 0);
                    apdat_.DrawNumImage(g, 23, "", draw_time, "", 5, 55, 0);
                }
            }
        }
        /// <summary>
        /// Picks whose details the status panel shows. A non-null pick is kept for 5 ticks. In
        /// udat_.gm_ state 8 it is the last kicker of the side whose turn it is. Otherwise it
        /// depends on the half and gameState_: the passer, the player with actId_ 2, or the first
        /// receiver. The two halves use team slots 0 and 1 mirrored.
        /// </summary>
        public void SetStatusPlayer() {
            if (statusPlayerChangeWait_ > 0) {
                statusPlayerChangeWait_--;
                return;
            }
            statusPlayer_ = null;
            if (udat_.gm_.state_ == 8) {
                if (!udat_.gm_.halfTime && udat_.gm_.gameState_ == 1) {
                    statusPlayer_ = udat_.teams_[0].players_[udat_.teams_[0].lastKickeer_];
                } else if (udat_.gm_.halfTime && udat_.gm_.gameState_ == 0) {
                    statusPlayer_ = udat_.teams_[1].players_[udat_.teams_[1].lastKickeer_];
                }
                return;
            } else {
                if (!udat_.gm_.halfTime) {
                    if (udat_.gm_.gameState_ == 0) {
                        statusPlayer_ = udat_.teams_[0].GetPasser();
                    } else if (udat_.gm_.gameState_ == 1) {
                        for (int n = 0; n < udat_.teams_[0].players_.Length; n++) {
                            if (udat_.teams_[0].players_[n].actId_ == 2) {
                                statusPlayer_ = udat_.teams_[0].players_[n];
                                break;
                            }
                        }
                    } else {
                        if (udat_.teams_[0].players_receive_.Size() > 0) {
                            statusPlayer_ = (Player) udat_.teams_[0].players_receive_.FirstElement();
                        }
                    }
                } else {
                    if (udat_.gm_.gameState_ == 0) {
                        for (int n = 0; n < udat_.teams_[1].players_.Length; n++) {
                            if (udat_.teams_[1].players_[n].actId_ == 2) {
                                statusPlayer_ = udat_.teams_[1].players_[n];
                                break;
                            }
                        }
                    } else if (udat_.gm_.gameState_ == 1) {
                        statusPlayer_ = udat_.teams_[1].GetPasser();
                    } else {
                        if (udat_.teams_[1].players_receive_.Size() > 0) {
                            statusPlayer_ = (Player) udat_.teams_[1].players_receive_.FirstElement();
                        }
                    }
                }
            }
            if (statusPlayer_ != null) {
                statusPlayerChangeWait_ = 5;
            }
            // Ids below 22 or beyond the player table are rejected. The 5-tick hold is set before
            // this check, so a rejected pick leaves the panel empty for those ticks.
            if (statusPlayer_ != null) {
                int n = statusPlayer_.pData_id_;
                if (n < 22 || n >= apdat_.pData_.Length) {
                    statusPlayer_ = null;
                }
            }
        }
        /// <summary>
        /// Draws the stadium intro panel: the stadium name, the attendance bar, both sides' figures
        /// and the two crowd counts. Each part follows the STADIUM_BTMINFO_TIME phases on
        /// stadiumMoveCnt_.
        /// </summary>
        public void Draw_stadiumCamera(bririlin.unity.ui.Graphics g) {
            surface.GameView gv = surface.GameView.GetInstance();
            int x, y;
            int wy, wx;
            wx = gv.GetGameWidth() / 2 - 87;
            wy = gv.GetGameHeight() - 60 - 18;
            g.SetColor(Graphics.GetColorOfRGB(46, 168, 59));
            g.FillRect(wx, wy, 42 * 4 + 6, 18 + 50 + 4);
            TeamData td = apdat_.tData_[udat_.gm_.teamId_[0]];
            TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
            y = 39;
            apdat_.frmGame_.Draw_stadiumName(g, y, gv.GetGameWidth() / 2);
            g.DrawImage(apdat_.resCom2_.img[159], wx + 5 - 1, wy + 3 - 1, 0, 0, 166, 12);
            // The bar sits at half width, 82 of 164, until tick 95. It then moves to the home
            // share of the total crowd by tick 115. With 30000 home and 10000 away spectators, it
            // ends at 123 pixels.
            if (stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[2]) {
                g.DrawImage(apdat_.resCom2_.img[159], wx + 5, wy + 3, 1, 12, 82, 10);
            } else {
                int oW = 82;
                int nW = 0;
                int drawW = 0;
                nW = GameUtil.RateConvert(customerNum[0], 0, customerNum[0] + customerNum[1], 0, 82 * 2, true);
                drawW = GameUtil.RateConvert(stadiumMoveCnt_, STADIUM_BTMINFO_TIME[2], STADIUM_BTMINFO_TIME[3], oW, nW, true);
                g.DrawImage(apdat_.resCom2_.img[159], wx + 5, wy + 3, 1, 12, drawW, 10);
            }
            g.SetColor(Graphics.GetColorOfRGB(251, 251, 97));
            g.DrawString2("観客数", gv.GetGameWidth() / 2, wy + 4 + 13, 2);
            g.DrawImage(apdat_.resCom2_.img[161], gv.GetGameWidth() / 2 + 50, wy + 15);
            // Home figures cheer, alternating every 5 ticks, once the real numbers show and the
            // home crowd is at least as large as the away crowd. Away figures cheer when their
            // crowd is at least as large as the home crowd, so on a tie both sides cheer.
            int ahn = stateCnt_ % 10 / 5;
            if (stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[1] || customerNum[0] < customerNum[1]) {
                ahn = 0;
            }
            for (int i = 0; i < 2; i++) {
                if (ahn == 0) {
                    udat_.SetDispPlayerData(0, td.bodyImg_, td.memberFaceId_[i], ahn, 1);
                } else {
                    udat_.SetDispPlayerData(4, td.bodyImg_, td.memberFaceId_[i], 0, 1);
                }
                udat_.DrawDispPlayer(g, gv.GetGameWidth() / 2 - 54 + i * 20, wy + 1 + 51);
            }
            ahn = stadiumMoveCnt_ % 10 / 5;
            if (stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[1] || customerNum[1] < customerNum[0]) {
                ahn = 0;
            }
            for (int i = 0; i < 2; i++) {
                if (ahn == 0) {
                    udat_.SetDispPlayerData(0, td2.bodyImg_, td2.memberFaceId_[i], ahn, 2);
                } else {
                    udat_.SetDispPlayerData(4, td2.bodyImg_, td2.memberFaceId_[i], 0, 2);
                }
                udat_.DrawDispPlayer(g, gv.GetGameWidth() / 2 + 23 + i * 20, wy + 1 + 51);
            }
            if (stadiumMoveCnt_ >= STADIUM_BTMINFO_TIME[1] && customerNum[0] >= customerNum[1]) {
                g.DrawImage(apdat_.resCom2_.img[160], gv.GetGameWidth() / 2 - 66, wy + 2 + 18);
            }
            y = wy + 1 + 57;
            // Before tick 20 placeholders are shown; between 20 and 65 random numbers below one
            // million flicker. After that the real counts appear.
            if (stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[0]) {
                x = gv.GetGameWidth() / 2 - 45;
                apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 15);
                x = gv.GetGameWidth() / 2 + 40 + 1;
                apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 15);
            } else if (stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[1]) {
                int RT = GameUtil.Random(1000000);
                x = gv.GetGameWidth() / 2 - 8;
                apdat_.DrawNumImageComma(g, 78, RT, x - 12, y, 0, 0, 4);
                RT = GameUtil.Random(1000000);
                x = gv.GetGameWidth() / 2 + 74;
                apdat_.DrawNumImageComma(g, 78, RT, x - 12, y, 0, 0, 4);
            } else {
                x = gv.GetGameWidth() / 2 - 8;
                apdat_.DrawNumImageComma(g, 78, customerNum[0], x - 12, y, 0, 0, 4);
                x = gv.GetGameWidth() / 2 + 74;
                apdat_.DrawNumImageComma(g, 78, customerNum[1], x - 12, y, 0, 0, 4);
            }
            if (stadiumMoveCnt_ >= STADIUM_BTMINFO_TIME[0]) {
                x = gv.GetGameWidth() / 2 - 8;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                apdat_.DrawSeb(g, x - 11, y, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
                x = gv.GetGameWidth() / 2 + 74;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                apdat_.DrawSeb(g, x - 11, y, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
            }
        }
        /// <summary>
        /// Draws one fan-bonus entry. The upper half shows the match header and the entry's name
        /// window, with a row of figures walking in, acting and walking out. The lower half shows
        /// three stat rows whose values slide from old to new, each with a rising delta badge.
        /// Nothing is drawn once every entry has been shown.
        /// </summary>
        public void Draw_bonusFan(bririlin.unity.ui.Graphics g) {
            if (bonus_f_index >= FanBonusData.bonus_f_data1.Size()) {
                return;
            }
            object[] pval = (object[]) FanBonusData.bonus_f_data1.ElementAt(bonus_f_index);
            String name = (String) pval[0];
            int type = ((JInteger) pval[1]).IntValue();
            int[] param = (int[]) pval[2];
            int fanParam = ((JInteger) pval[3]).IntValue();
            int[] players = (int[]) pval[4];
            int type2 = ((JInteger) pval[5]).IntValue();
            int x = 0;
            int y = 0;
            int x2 = 0;
            int y2 = 0;
            g.SetColor(Graphics.GetColorOfRGB(162, 204, 153, 128));
            g.FillRect(5, 34, 231, 199);
            g.SetColor(Graphics.GetColorOfRGB(106, 129, 78, 128));
            g.DrawRect(7, 36, 226, 194);
            g.SetColor(Graphics.GetColorOfRGB(108, 158, 107, 128));
            g.FillRect(8, 37, 225, 193);
            g.SetColor(Graphics.GetColorOfRGB(178, 236, 179, 128));
            g.FillRect(10, 94, 220, 80);
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            for (int n = 0; n < 3; n++) {
                udat_.gm_.Draw_timeMessageWindow(g, 40 + 17 * n, 222, n % 2, 0x78);
            }
            for (int n = 0; n < 3; n++) {
                udat_.gm_.Draw_timeMessageWindow(g, 176 + 17 * n, 222, 1 - n % 2, 0x78);
            }
            TeamData td1 = apdat_.tData_[udat_.gm_.teamId_[0]];
            TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
            x2 = 0x2b;
            {
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                g.DrawString("試合ボーナス", 120, x2, 2);
            }
            x2 += 0x11;
            {
                g.DrawString(td1.name_, 60, x2, 2);
                g.DrawString(td2.name_, 180, x2, 2);
            }
            x2 += 0x11;
            apdat_.DrawNumImage(g, 30, udat_.gm_.score_[0], 60, x2, 0, 2);
            apdat_.DrawNumImage(g, 30, udat_.gm_.score_[1], 180, x2, 0, 2);
            apdat_.DrawSeb(g, 116, x2, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 15);
            x2 = 120;
            y2 = 97;
            // The name window's width comes from the entry's second element.
            int wwidth = type;
            {
                g.SetColor(Graphics.GetColorOfRGB(223, 223, 220));
                g.DrawRect(x2 - wwidth / 2, y2, wwidth - 1, 19);
                g.SetColor(Graphics.GetColorOfRGB(153, 152, 145));
                g.DrawRect(x2 - wwidth / 2 + 1, y2 + 1, wwidth - 1 - 2, 19 - 2);
                g.SetColor(Graphics.GetColorOfRGB(224, 255, 255));
                g.FillRect(x2 - wwidth / 2 + 2, y2 + 2, wwidth - 1 - 3, 19 - 3);
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString(name, 120, y2 + 4, 2);
            }
            if (type2 == 1) {
                g.DrawImage(apdat_.resCom2_.img[177], 88, 119);
            }
            {
                g.ClipRect(14, 84, 211, 94, true);
                // The figure count is element 3 of the entry's parameter array. Spacing shrinks
                // from 5 pixels at 3 figures to 1 pixel at 7. Five figures get a spacing of 3 and
                // a row width of 5*14 + 4*3 = 82.
                int pnum = param[3];
                int plWidth = GameUtil.RateConvert(pnum, 3, 7, 5, 1, true);
                int joinW = pnum * 14 + (pnum - 1) * plWidth;
                int plY = 0;
                y2 = 163;
                if (bonus_f_cnt < BONUS_F_CYCLE[0]) {
                    x = GameUtil.RateConvert(bonus_f_cnt, 0, BONUS_F_CYCLE[0], 7 - joinW / 2, 120, true);
                    y = y2;
                    x2 = 10;
                    y2 = bonus_f_cnt % 16 / 4;
                } else if (bonus_f_cnt < BONUS_F_CYCLE[1]) {
                    x = 120;
                    y = y2;
                    x2 = 0;
                    y2 = 0;
                } else if (bonus_f_cnt < BONUS_F_CYCLE[2]) {
                    x = 120;
                    int pw = param[4];
                    {
                        // Acting pose from element 4 of the parameter array. Pose 0 hops on a
                        // 20-tick cycle, 14 ticks moving and 6 standing, and never drops below the
                        // baseline. Pose 1 holds a fixed pose one pixel higher. Pose 2 steps
                        // through the kick animation frames.
                        if (pw == 0) {
                            int mv = 14;
                            int st = 6;
                            int rt = (bonus_f_cnt - BONUS_F_CYCLE[1]) % (mv + st);
                            rt -= st / 2;
                            float v = GameUtil.SetVStop(-10, mv / 2);
                            float a = GameUtil.SetAStop(-10, mv / 2);
                            y = (int) (y2 + v * rt + a * rt * (rt + 1) / 2);
                            if (y > y2) {
                                y = y2;
                            }
                            if (y < y2) {
                                x2 = 3;
                            } else {
                                x2 = 0;
                            }
                            y2 = 0;
                        } else if (pw == 1) {
                            y = y2;
                            x2 = 11;
                            y2 = 0;
                            plY = -1;
                        } else if (pw == 2) {
                            y = y2;
                            x2 = 1;
                            int rt = (bonus_f_cnt - BONUS_F_CYCLE[1]) % game.Player.SEB_H_KICK_ANIME[game.Player.SEB_H_KICK_ANIME.Length - 1];
                            if (rt < game.Player.SEB_H_KICK_ANIME[0]) {
                                y2 = 0;
                            } else if (rt < game.Player.SEB_H_KICK_ANIME[1]) {
                                y2 = 1;
                            } else if (rt < game.Player.SEB_H_KICK_ANIME[2]) {
                                y2 = 2;
                            }
                        }
                    }
                } else if (bonus_f_cnt < BONUS_F_CYCLE[3]) {
                    x = 120;
                    y = y2;
                    x2 = 0;
                    y2 = 0;
                } else if (bonus_f_cnt < BONUS_F_CYCLE[4]) {
                    x = GameUtil.RateConvert(bonus_f_cnt, BONUS_F_CYCLE[3], BONUS_F_CYCLE[4], 120, 232 + joinW / 2, true);
                    y = y2;
                    x2 = 10;
                    y2 = bonus_f_cnt % 16 / 4;
                }
                int faceImg = 0;
                int cloImg = 0;
                int x2old = x2;
                for (int n = 0; n < pnum; n++) {
                    x2 = x2old;
                    if (fanParam == 0 || fanParam == 1) {
                        PlayerData pd = apdat_.pData_[players[n]];
                        faceImg = pd.faceImg_;
                        cloImg = udat_.selectUniform_;
                    } else if (fanParam == 2) {
                        SupervisorData supDat = apdat_.svisorData_[udat_.selectSupervisorId_];
                        faceImg = supDat.headImg_;
                        cloImg = supDat.bodyImg_;
                        // When the figures stand for the supervisor (fanParam 2), the walk pose 10
                        // is swapped for 0 and the hop pose 3 for 16.
                        if (x2 == 10) {
                            x2 = 0;
                        } else if (x2 == 3) {
                            x2 = 16;
                        }
                    }
                    apdat_.DrawSeb(g, x - joinW / 2 + 7 + n * (14 + plWidth) - 1, y2old(y2, y, plY), apdat_.resCom2_.seb[0], apdat_.resCom2_.img[2], 4);
                    udat_.SetDispPlayerData(x2, cloImg, faceImg, y2, 1);
                    udat_.DrawDispPlayer(g, x - joinW / 2 + 7 + n * (14 + plWidth), y);
                }
                g.PopClip();
            }
            {
                y2 = 174;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                x = 18;
                for (int n = 0; n < FanActData.element_name2.Length; n++) {
                    y = y2 + 4 + n * 17;
                    {
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                        if (!En()) {
                            g.DrawString(FanActData.element_name[n], x + 18, y + 2);
                        } else {
                            g.DrawString(FanActData.element_name[n], x + 18 - 12, y + 2);
                        }
                        g.SetColor(Graphics.GetColorOfRGB(37, 193, 173));
                        g.FillRect(x + 64, y, 87, 14);
                        int fanrateOld = 0;
                        int fanrateNew = 0;
                        x2 = 35 + 106;
                        if (n == 0) {
                            fanrateOld = FanActData.GetFanDispParam(temp_fan, 0);
                            fanrateNew = FanActData.GetFanDispParam(temp_fan + temp_addFan, 0);
                            int param5 = 0;
                            // Displayed values hold the old figure until tick 70, interpolate
                            // until tick 85, then show the new figure.
                            if (bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1]) {
                                param5 = fanrateOld;
                            } else if (bonus_f_cnt >= BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1] && bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[2]) {
                                param5 = GameUtil.RateConvert(bonus_f_cnt - (BONUS_F_CYCLE[0]), BONUS_F_CYCLE_MAIN[1], BONUS_F_CYCLE_MAIN[2], fanrateOld, fanrateNew, true);
                            } else {
                                param5 = fanrateNew;
                            }
                            if (Jp()) {
                                apdat_.DrawNumImageComma(g, 78, param5, x2 + 14 - 2, y + 2, 0, 0, 4);
                                apdat_.DrawSeb(g, x2 + 15, y + 3, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
                            } else {
                                apdat_.DrawNumImageComma(g, 78, param5, x2 + 14 - 2 + 10, y + 2, 0, 0, 4);
                                apdat_.DrawSeb(g, x2 + 15 + 10, y + 3, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
                            }
                        } else if (n == 1) {
                            fanrateOld = FanActData.GetFanDispParam(temp_assist, 1);
                            fanrateNew = FanActData.GetFanDispParam(temp_assist + temp_addAssist, 1);
                            int wb = 52;
                            int wb2 = 0;
                            int param6 = 0;
                            if (bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1]) {
                                param6 = fanrateOld;
                            } else if (bonus_f_cnt >= BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1] && bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[2]) {
                                param6 = GameUtil.RateConvert(bonus_f_cnt - (BONUS_F_CYCLE[0]), BONUS_F_CYCLE_MAIN[1], BONUS_F_CYCLE_MAIN[2], fanrateOld, fanrateNew, true);
                            } else {
                                param6 = fanrateNew;
                            }
                            apdat_.DrawNumImage(g, 78, param6, x2 + 22, y + 2, 0, 4);
                            wb2 = GameUtil.RateConvert(param6, 0, 100, 0, wb - 2, true);
                            g.DrawImage(apdat_.resCom2_.img[129], x2 + 48 - 101, y + 4 - 2, 0, 0, 52, 10);
                            g.DrawImage(apdat_.resCom2_.img[129], x2 + 48 + 1 - 101, y + 5 - 2, 1, 10, wb2, 8);
                        } else if (n == 2) {
                            fanrateOld = FanActData.GetFanDispParam(temp_nameValue, 2);
                            fanrateNew = FanActData.GetFanDispParam(temp_nameValue + temp_addNameValue, 2);
                            int param7 = 0;
                            if (bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1]) {
                                param7 = fanrateOld;
                            } else if (bonus_f_cnt >= BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1] && bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[2]) {
                                param7 = GameUtil.RateConvert(bonus_f_cnt - (BONUS_F_CYCLE[0]), BONUS_F_CYCLE_MAIN[1], BONUS_F_CYCLE_MAIN[2], fanrateOld, fanrateNew, true);
                            } else {
                                param7 = fanrateNew;
                            }
                            if (Jp()) {
                                apdat_.DrawNumImage(g, 78, param7, x2 - 18, y + 2, 0, 2);
                            } else {
                                apdat_.DrawNumImage(g, 78, param7, x2 + 22, y + 2, 0, 4);
                            }
                        }
                        if (bonus_f_cnt >= BONUS_F_CYCLE[0]) {
                            int defRate = fanrateNew - fanrateOld;
                            if (defRate == 0) {
                                continue;
                            }
                            // Each delta badge rises 12 ticks before settling, started 10, 5 and 0
                            // ticks earlier for rows 0, 1 and 2. The three rows begin moving at
                            // ticks 33, 38 and 43 and all land by tick 55. A row with no change
                            // gets no badge.
                            if (bonus_f_cnt < BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[0]) {
                                int moveCnt = 12;
                                int waitCnt = 10 - 5 * n;
                                int mCnt = bonus_f_cnt - BONUS_F_CYCLE[0] - (BONUS_F_CYCLE_MAIN[0] - waitCnt - moveCnt);
                                if (mCnt >= 0) {
                                    float v = GameUtil.SetVStop(-6, moveCnt / 2);
                                    float a = GameUtil.SetAStop(-6, moveCnt / 2);
                                    y2 = (int) (y + 2 + v * mCnt + a * mCnt * (mCnt + 1) / 2);
                                    if (y2 >= y + 2) {
                                        y2 = y + 2;
                                    }
                                    SubForm.Draw_upParam(g, 35, x + 201, y2, defRate);
                                }
                            } else {
                                SubForm.Draw_upParam(g, 35, x + 201, y + 2, defRate);
                            }
                        }
                    }
                }
            }
            surface.GameView.AddTouch(2);
        }
        /// <summary>
        /// Returns 164 + plY, one pixel below the figures' baseline of 163. The other parameters do
        /// not affect the result.
        /// </summary>
        private static int y2old(int baseY, int y, int plY) {
            return 163 + 1 + plY;
        }
        /// <summary>
        /// Draws the income table. Each row counts up in its own slice of the timeline and shows 0
        /// before its slice. The salary row is drawn in red from its expense column.
        /// </summary>
        public void Draw_bonusIncome(bririlin.unity.ui.Graphics g) {
            apdat_.DrawWindow(g, 228, 204, 0, "収支情報");
            apdat_.DrawBox(g, 15, 55, 225, 0xc9);
            int y = 0;
            int x = 0;
            int y2 = 0;
            bririlin.unity.ui.Font fontHRG2 = g.GetFont(null);
            String customerString = "観客数";
            // The crowd line is centred from the label width plus 8 pixels per digit and fixed
            // spacing, so longer numbers shift the whole line left.
            int Wd2 = fontHRG2.StringWidth(customerString) + 10 + AppData.GetFig(customerNum[0]) * 8 + 10 + 8;
            if (En()) {
                Wd2 -= 18;
            }
            y = 51;
            g.SetColor(SubForm.SC_WINDOW_BLUE);
            g.DrawString(customerString, 120 - Wd2 / 2, y);
            y2 = y;
            apdat_.DrawNumImageComma(g, 78, customerNum[0], 120 - Wd2 / 2 + (fontHRG2.StringWidth(customerString) + 10), y2 + 1, 0, 0, 1);
            apdat_.DrawSeb(g, 120 - Wd2 / 2 + 46 + (AppData.GetFig(customerNum[0]) * 8 + 10), y2 + 2, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[105], 18);
            x = 20;
            y = 72;
            g.SetColor(SubForm.SC_WINDOW_BLUE);
            g.DrawString("項目一覧", 42, y);
            g.DrawString("収支", 120 + 71, y, 2);
            g.SetColor(Graphics.GetColorOfRGB(146, 184, 247));
            g.DrawLine(x, y + 12 + 2, x + 210 - 12, y + 12 + 2, 1);
            x = 20;
            y = 95;
            string[] incomes = new [] {"チケット", "賞金", "ｸﾞｯｽﾞ販売", "ｽﾎﾟﾝｻｰ", "選手給料"};
            int wnx = 96 + 120;
            for (int n = 0; n < 5; n++) {
                y2 = y + 18 * n;
                String str = LT(incomes[n]);
                if (n == 3) {
                    str += LT("", bonus_sponsorNum);
                }
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString(str, x, y2);
                if (n == 0) {
                    if (!En()) {
                        SubForm.Draw_multiParam(g, 35, x + 51, y2 + 1, udat_.ticketPrice_, 1);
                        int w = AppData.GetFig(udat_.ticketPrice_) * 8 + 8 + 5;
                        apdat_.DrawSeb(g, x + 51 + w, y2 + 1, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 12);
                    } else {
                        apdat_.DrawSeb(g, x + 51, y2 + 1, apdat_.resCom2_.seb[35], apdat_.resCom2_.img[103], 16);
                        apdat_.DrawMoney(g, 35, udat_.ticketPrice_ / 100, x + 51 + 10 + 4, y2 + 1, 0, 0, 1, false);
                    }
                }
                if (n != 4) {
                    g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                    g.DrawLine(x, y2 + 12 + 2, x + 210 - 12, y2 + 12 + 2, 1);
                }
                {
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    if (n == 0) {
                        if (bonus_in_cnt < BONUS_IN_CYCLE[n]) {
                            int v1 = GameUtil.RateConvert(bonus_in_cnt, 0, BONUS_IN_CYCLE[n], 0, bonus_in_param[n][0], true);
                            g.SetColor(SubForm.SC_WINDOW_BLUE);
                            g.DrawString(YEN("万", v1), wnx, y2, 4);
                        } else {
                            g.SetColor(SubForm.SC_WINDOW_BLUE);
                            g.DrawString(YEN("万", bonus_in_param[n][0]), wnx, y2, 4);
                        }
                    } else if (bonus_in_cnt < BONUS_IN_CYCLE[n - 1]) {
                        if (n == 4) {
                            g.SetColor(SubForm.SC_WINDOW_RED);
                        } else {
                            g.SetColor(SubForm.SC_WINDOW_BLUE);
                        }
                        g.DrawString(YEN("万", 0), wnx, y2, 4);
                    } else if (bonus_in_cnt >= BONUS_IN_CYCLE[n - 1] && bonus_in_cnt < BONUS_IN_CYCLE[n]) {
                        int v1 = GameUtil.RateConvert(bonus_in_cnt, BONUS_IN_CYCLE[n - 1], BONUS_IN_CYCLE[n], 0, bonus_in_param[n][0], true);
                        int v2 = GameUtil.RateConvert(bonus_in_cnt, BONUS_IN_CYCLE[n - 1], BONUS_IN_CYCLE[n], 0, bonus_in_param[n][1], true);
                        if (n == 4) {
                            g.SetColor(SubForm.SC_WINDOW_RED);
                            g.DrawString(YEN("万", v2), wnx, y2, 4);
                        } else {
                            g.SetColor(SubForm.SC_WINDOW_BLUE);
                            g.DrawString(YEN("万", v1), wnx, y2, 4);
                        }
                    } else {
                        if (n == 4) {
                            g.SetColor(SubForm.SC_WINDOW_RED);
                            g.DrawString(YEN("万", bonus_in_param[n][1]), wnx, y2, 4);
                        } else {
                            g.SetColor(SubForm.SC_WINDOW_BLUE);
                            g.DrawString(YEN("万", bonus_in_param[n][0]), wnx, y2, 4);
                        }
                    }
                }
            }
            x = 20;
            y = 189;
            g.SetColor(Graphics.GetColorOfRGB(146, 184, 247));
            g.DrawLine(x, y - 4, x + 210 - 12, y - 4, 1);
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            g.DrawString("合計", x, y);
            int bcnt2 = 0;
            // bcnt2 is the first row still counting, or the last index once the count-up ends. The
            // total adds only completed rows: at tick 50 only ticket and prize are summed, and
            // after tick 130 all rows are summed.
            for (int n = 0; n < BONUS_IN_CYCLE.Length; n++) {
                if (bonus_in_cnt < BONUS_IN_CYCLE[n] || n == BONUS_IN_CYCLE.Length - 1) {
                    bcnt2 = n;
                    break;
                }
            }
            int totalBalance = 0;
            for (int n = 0; n < bcnt2; n++) {
                if (bcnt2 >= bonus_in_param.Length) {
                    break;
                }
                totalBalance += bonus_in_param[n][0];
                totalBalance -= bonus_in_param[n][1];
            }
            if (totalBalance >= 0) {
                g.SetColor(SubForm.SC_WINDOW_BLUE);
            } else {
                g.SetColor(SubForm.SC_WINDOW_RED);
            }
            g.DrawString(YEN("万", totalBalance), wnx, y, 4);
            if (state_ == STATE_BONUS_INCOME2) {
                x = 120;
                y = 214;
                if (select_ == 0) {
                    g.SetColor(SubForm.SC_WINDOW_SELECT);
                    g.FillRect(x - 20, y, 40, 16);
                }
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("次へ", x, y + 2, 2);
                if (select_ == 0 && state_ == STATE_BONUS_INCOME2) {
                    apdat_.resCom2_.seb[60].Draw(g, x - 20 - 4, y + 9, apdat_.resCom2_.img, -1);
                }
            }
            surface.GameView.AddTouch(2);
        }
        /// <summary>
        /// Writes the team names at the top-bar name centres. Both names are bright during the
        /// match and stadium states. Otherwise one side is greyed: the home name when udat_.phase_
        /// equals the experience or popularity state value, and the away name in every other case.
        /// </summary>
        private void Draw_topBar(bririlin.unity.ui.Graphics g) {
            TeamData td1 = apdat_.tData_[udat_.gm_.teamId_[0]];
            TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
            int y = 4;
            int x = GetDrawTBAROff(2);
            int x2 = GetDrawTBAROff(4);
            bririlin.unity.ui.Graphics g2 = g;
            if (state_ == STATE_MAIN || state_ == STATE_PRI_MAIN || state_ == STATE_STADIUM || state_ == STATE_STADIUM_FADEOUT) {
                g2.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
                g2.DrawString(td1.name_, x, y, 2);
                g2.DrawString(td2.name_, x2, y, 2);
            } else if (udat_.phase_ == STATE_BONUS_NP_LV || udat_.phase_ == STATE_BONUS_NP_POPULAR) {
                g2.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
                g2.DrawString(td1.name_, x, y, 2);
                g2.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
                g2.DrawString(td2.name_, x2, y, 2);
            } else {
                g2.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
                g2.DrawString(td1.name_, x, y, 2);
                g2.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
                g2.DrawString(td2.name_, x2, y, 2);
            }
            UpdateOffscreenTopBar(g, false);
        }
        /// <summary>
        /// Shows the round's results. If there is no next fixture, only the final-round label is
        /// drawn. Each pairing row gives winners brown text and the large digit set, and losers and
        /// draws grey. Team data index 0 gets a highlight box and blue text.
        /// </summary>
        public void Draw_matchElse(bririlin.unity.ui.Graphics g) {
            apdat_.DrawWindow(g, 228, 204, 0, "試合結果");
            apdat_.DrawBox(g, 15, 55, 225, 0xc9);
            int y = 0;
            int x = 0;
            int y2 = 0;
            int[] league_setuarr = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
            if (league_setuarr == null) {
                y = 50;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("終節", 120 - 69, y, 2);
                return;
            }
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            {
                y = 51;
                g.DrawString(LT("第<0>節", udat_.league_setu_ + 1), 120, y, 2);
                y = 72;
                bool p1IsWin = false;
                bool p2IsWin = false;
                for (int n = 0; n < udat_.league_fightCombi_.Length; n++) {
                    p1IsWin = false;
                    p2IsWin = false;
                    if (udat_.league_fightResult_[n][0] > udat_.league_fightResult_[n][1]) {
                        p1IsWin = true;
                    }
                    if (udat_.league_fightResult_[n][0] < udat_.league_fightResult_[n][1]) {
                        p2IsWin = true;
                    }
                    y2 = y + 20 * n;
                    LeagueData ldat = apdat_.leagueData_[udat_.selectLeagueId_];
                    int t1 = udat_.league_fightCombi_[n][0];
                    int t2 = udat_.league_fightCombi_[n][1];
                    int i1 = ldat.matchEnemy_[t1];
                    int i2 = ldat.matchEnemy_[t2];
                    TeamData td1 = apdat_.tData_[i1];
                    TeamData td2 = apdat_.tData_[i2];
                    apdat_.DrawSeb(g, 20, y2, apdat_.resCom2_.seb[28], apdat_.resCom2_.img[33], td1.uniform_);
                    apdat_.DrawSeb(g, 209, y2, apdat_.resCom2_.seb[28], apdat_.resCom2_.img[33], td2.uniform_);
                    if (i1 == 0) {
                        g.SetColor(Graphics.GetColorOfRGB(210, 255, 158));
                        g.FillRect(32, y2 - 2, 60, 16);
                        g.SetColor(Graphics.GetColorOfRGB(67, 72, 255));
                    } else if (p1IsWin) {
                        g.SetColor(Graphics.GetColorOfRGB(92, 51, 31));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(144, 144, 144));
                    }
                    g.DrawString(td1.name2_, 92 - 30, y2, 2);
                    if (i2 == 0) {
                        g.SetColor(Graphics.GetColorOfRGB(210, 255, 158));
                        g.FillRect(148, y2 - 2, 60, 16);
                        g.SetColor(Graphics.GetColorOfRGB(67, 72, 255));
                    } else if (p2IsWin) {
                        g.SetColor(Graphics.GetColorOfRGB(92, 51, 31));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(144, 144, 144));
                    }
                    g.DrawString(td2.name2_, 148 + 30, y2, 2);
                    if (p1IsWin) {
                        apdat_.DrawNumImage(g, 35, udat_.league_fightResult_[n][0], 106, y2 + 2, 0, 2);
                    } else {
                        apdat_.DrawNumImage(g, 78, udat_.league_fightResult_[n][0], 106, y2 + 2, 0, 2);
                    }
                    if (p2IsWin) {
                        apdat_.DrawNumImage(g, 35, udat_.league_fightResult_[n][1], 135, y2 + 2, 0, 2);
                    } else {
                        apdat_.DrawNumImage(g, 78, udat_.league_fightResult_[n][1], 135, y2 + 2, 0, 2);
                    }
                    apdat_.DrawSeb(g, 116, y2 + 2, apdat_.resCom2_.seb[78], apdat_.resCom2_.img[103], 15);
                }
                x = 120;
                y = 214;
                if (select_ == 0) {
                    g.SetColor(SubForm.SC_WINDOW_SELECT);
                    g.FillRect(x - 20, y, 40, 16);
                }
                surface.GameView.AddTouch(2);
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("次へ", x, y + 2, 2);
                if (select_ == 0) {
                    apdat_.resCom2_.seb[60].Draw(g, x - 20 - 4, y + 9, apdat_.resCom2_.img, -1);
                }
            }
        }
        /// <summary>
        /// Draws the experience screen on an 11-player grid of two columns with six rows. Player n
        /// sits in column n/6 and row n%6, so player 7 is at x 119, y 93. With select_ 0 it shows
        /// animated levels and experience bars; with select_ 1 it shows each player's match score.
        /// </summary>
        public void Draw_newPlayerLv(bririlin.unity.ui.Graphics g) {
            apdat_.DrawWindow(g, 228, 204, 0, "ボーナス");
            apdat_.DrawBox(g, 15, 55, 225, 0xc9);
            int y = 0;
            int x = 0;
            int y2 = 0;
            int x2 = 0;
            y = 51;
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            apdat_.DrawExp(g, 81, y + 2);
            g.DrawString("獲得", 140, y);
            int TEMP_RE_VALUE = GameUtil.RateConvert(stateCnt_, PBONUS_NP_LV_TIME[0], PBONUS_NP_LV_TIME[1], 0, PBONUS_NP_LV_ADDEXP, true);
            apdat_.DrawNumImage(g, 35, "", TEMP_RE_VALUE, "", 120, y + 1, 0, 2);
            x = 19;
            y = 70;
            for (int n = 0; n < 11; n++) {
                x2 = x + (n / 6) * 100;
                y2 = y + (n % 6) * (25 - 2);
                PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                g.DrawRect(x2, y2, 100, 25 - 2);
                if (bonus_softKey == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(192, 212, 153));
                    g.FillRect(x2 + 5, y2 + 4, 16, 16);
                    g.SetColor(Graphics.GetColorOfRGB(233, 240, 219));
                    g.DrawRect(x2 + 5, y2 + 4, 15, 15);
                    g.ClipRect(x2 + 5, y2 + 4, 13, 15, true);
                    udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.faceImg_, 0, 1);
                    udat_.DrawDispPlayer(g, x2 + 13, y2 + 25);
                    g.PopClip();
                    apdat_.DrawSeb(g, x2 + 21, y2 + 6, apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51], pd.role_);
                } else {
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    SubForm.SetFontSize(g, 10);
                    if (!En()) {
                        g.DrawString(pd.name_, x2 + 5 + 1, y2 + 5 + 1);
                    } else {
                        g.DrawString(pd.name_, x2 + 5 + 1 - 2, y2 + 5 + 1 + 1);
                    }
                    SubForm.ResetFontSize(g);
                }
                if (select_ == 0) {
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    apdat_.DrawLv(g, LT("Lv") + ":", x2 + 50, y2 + 4);
                    if (pd.temp_anime > 0) {
                        Graphics g2 = g;
                        int ay = GameUtil.RateConvert(pd.temp_anime, 12, 0, -12, 0, true);
                        // When the new level ends in 0, both digits change, as from 19 to 20, so
                        // the whole number rolls in. Otherwise the tens digit stays still and only
                        // the units area is clipped and rolled.
                        if (pd.temp_lv % 10 == 0) {
                            g2.ClipRect(x2 + 89 - 20, y2 + 4, 20, 12, true);
                            apdat_.DrawNumImage(g2, 79, "", pd.temp_lv, "", x2 + 89, y2 + 4 + ay, 0, 4);
                            g2.PopClip();
                        } else {
                            if (pd.temp_lv / 10 > 0) {
                                apdat_.DrawNumImage(g2, 79, "", pd.temp_lv / 10, "", x2 + 89 - 10, y2 + 4, 0, 4);
                            }
                            g2.ClipRect(x2 + 89 - 10, y2 + 4, 10, 12, true);
                            apdat_.DrawNumImage(g2, 79, "", pd.temp_lv, "", x2 + 89, y2 + 4 + ay, 0, 4);
                            g2.PopClip();
                        }
                    } else {
                        apdat_.DrawNumImage(g, 79, "", pd.temp_lv, "", x2 + 89, y2 + 4, 0, 4);
                    }
                    int min = 0;
                    int max = PlayerData.GetNextLvUpExp(pd.temp_lv);
                    int e2 = 0;
                    // The experience bar is 42 pixels wide, in proportion to progress toward the
                    // next level.
                    e2 = GameUtil.RateConvert(pd.temp_exp, min, max, 0, 42, true);
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    g.FillRect(x2 + 50, y2 + 15 + 2, 44, 4);
                    g.SetColor(Graphics.GetColorOfRGB(10, 149, 46));
                    g.DrawRect(x2 + 50, y2 + 15 + 2, 43, 3);
                    g.SetColor(Graphics.GetColorOfRGB(92, 255, 7));
                    g.FillRect(x2 + 50 + 1, y2 + 15 + 2 + 1, e2, 2);
                } else {
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    if (!En()) {
                        apdat_.DrawNumImage(g, 79, "", pd.actscoreScore_, "", x2 + 62 + 2 + 16, y2 + 6, 0, 4);
                        g.DrawString("点", x2 + 62 + 2 + 16 + 2, y2 + 6);
                    } else {
                        apdat_.DrawNumImage(g, 79, "", pd.actscoreScore_, "", x2 + 62 + 2 + 16 - 2, y2 + 6, 0, 4);
                        g.DrawString("点", x2 + 62 + 2 + 16 + 2 - 2, y2 + 6);
                    }
                }
                if (pd.temp_lvUp) {
                    if (stateCnt_ % 20 / 10 == 0) {
                        apdat_.resCom2_.DrawSeb(g, x2 + 23, y2 + 25 - 1, 94, 0);
                    }
                }
            }
            x = 80;
            y = 214;
            if (select_ == 0) {
                g.SetColor(SubForm.SC_WINDOW_SELECT);
                g.FillRect(x - 20, y, 40, 16);
            }
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            g.DrawString("次へ", x, y + 2, 2);
            if (select_ == 0 && stateCnt_ >= PBONUS_NP_LV_TIME[3]) {
                apdat_.resCom2_.seb[60].Draw(g, x - 20 - 4, y + 9, apdat_.resCom2_.img, -1);
            }
            if (!En()) {
                x = 160;
                if (select_ == 1) {
                    g.SetColor(SubForm.SC_WINDOW_SELECT);
                    g.FillRect(x - 20, y, 40, 16);
                }
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("採点", x, y + 2, 2);
            } else {
                x = 160 + 10;
                if (select_ == 1) {
                    g.SetColor(SubForm.SC_WINDOW_SELECT);
                    g.FillRect(x - 25, y, 30 + 20, 16);
                }
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("採点", x, y + 2, 2);
            }
            if (select_ == 1 && stateCnt_ >= PBONUS_NP_LV_TIME[3]) {
                apdat_.resCom2_.seb[60].Draw(g, x - 20 - 4, y + 9, apdat_.resCom2_.img, -1);
            }
            // Before tick 95 the whole screen is one touch area, so any touch can skip. Afterwards
            // there are two button areas whose touch type includes 0x00020000, and the masking in
            // SetTouchValue routes it to select_.
            if (stateCnt_ < PBONUS_NP_LV_TIME[3]) {
                surface.GameView.AddTouch(2);
            } else {
                int xnn = 50;
                for (int n = 0; n < 2; n++) {
                    x2 = (80 - xnn / 2) + 80 * n;
                    surface.GameView.AddTouch(g, 3, x2 + SubForm.DLGSEL_TRECT[n][0], y + SubForm.DLGSEL_TRECT[n][1], xnn + SubForm.DLGSEL_TRECT[n][2], 16 + SubForm.DLGSEL_TRECT[n][3], 0x00020000 | n);
                }
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
        }
        /// <summary>
        /// Draws the popularity screen on the same 11-player grid. The gain badge drops into a
        /// clipped box over ticks 10..22. From tick 47 each value counts from its current
        /// popularity to popularity plus the gain by tick 77.
        /// </summary>
        public void Draw_newPlayerPopular(bririlin.unity.ui.Graphics g) {
            apdat_.DrawWindow(g, 228, 204, 0, "ボーナス");
            apdat_.DrawBox(g, 15, 55, 225, 0xc9);
            int y = 0;
            int x = 0;
            int y2 = 0;
            int x2 = 0;
            y = 51;
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            g.DrawString("人気UP", 120, y, 2);
            x = 19;
            y = 70;
            for (int n = 0; n < 11; n++) {
                x2 = x + (n / 6) * 100;
                y2 = y + (n % 6) * (25 - 2);
                PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                g.DrawRect(x2, y2, 100, 25 - 2);
                if (bonus_softKey == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(192, 212, 153));
                    g.FillRect(x2 + 5, y2 + 4, 16, 16);
                    g.SetColor(Graphics.GetColorOfRGB(233, 240, 219));
                    g.DrawRect(x2 + 5, y2 + 4, 15, 15);
                    g.ClipRect(x2 + 5, y2 + 4, 13, 15, true);
                    udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.faceImg_, 0, 1);
                    udat_.DrawDispPlayer(g, x2 + 13, y2 + 25);
                    g.PopClip();
                    apdat_.DrawSeb(g, x2 + 21, y2 + 6, apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51], pd.role_);
                } else {
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    g.DrawString(pd.name_, x2 + 5 + 1, y2 + 5 + 1);
                }
                if (select_ == 0) {
                    if (stateCnt_ < PBONUS_NP_LV_POPULAR[0]) {
                    } else if (stateCnt_ >= PBONUS_NP_LV_POPULAR[0] && stateCnt_ < PBONUS_NP_LV_POPULAR[2]) {
                        int pv = GameUtil.RateConvert(stateCnt_, PBONUS_NP_LV_POPULAR[0], PBONUS_NP_LV_POPULAR[1], -12, 0, true);
                        g.ClipRect(x2 + 52, y2 + 5, 40, 16, true);
                        SubForm.Draw_upParam(g, 35, x2 + 89, y2 + 7 + pv, PBONUS_NP_LV_GETPOPULAR);
                        g.PopClip();
                    } else {
                        int pv = GameUtil.RateConvert(stateCnt_, PBONUS_NP_LV_POPULAR[2], PBONUS_NP_LV_POPULAR[3], pd.popularP_, pd.popularP_ + PBONUS_NP_LV_GETPOPULAR, true);
                        apdat_.DrawNumImage(g, 35, "", pv, "", x2 + 89, y2 + 7, 0, 4);
                    }
                } else {
                    apdat_.DrawNumImage(g, 30, "", pd.actscoreScore_, "", x2 + 62 + 2 + 16, y2 + 6, 0, 4);
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    g.DrawString("点", x2 + 62 + 2 + 16 + 2, y2 + 6);
                }
            }
            x = 120;
            y = 214;
            if (select_ == 0) {
                g.SetColor(SubForm.SC_WINDOW_SELECT);
                g.FillRect(x - 20, y, 40, 16);
            }
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            g.DrawString("次へ", x, y + 2, 2);
            if (select_ == 0) {
                apdat_.resCom2_.seb[60].Draw(g, x - 20 - 4, y + 9, apdat_.resCom2_.img, -1);
            }
        }
        /// <summary>
        /// Draws the research screen on the same grid. Each player's reveal starts 16 ticks after
        /// the previous one. Up to three waiting dots appear over 42 ticks, then the reward icon
        /// and amount slide down into a clipped box. Players whose reward type is -1 show a
        /// different image instead.
        /// </summary>
        public void Draw_newPlayerReserach(bririlin.unity.ui.Graphics g) {
            apdat_.DrawWindow(g, 228, 204, 0, "ボーナス");
            apdat_.DrawBox(g, 15, 55, 225, 0xc9);
            int y = 0;
            int x = 0;
            int y2 = 0;
            int x2 = 0;
            y = 51;
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            g.DrawString("研究ﾎﾟｲﾝﾄの獲得", 120, y, 2);
            x = 19;
            y = 70;
            for (int n = 0; n < 11; n++) {
                x2 = x + (n / 6) * 100;
                y2 = y + (n % 6) * (25 - 2);
                PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                g.DrawRect(x2, y2, 100, 25 - 2);
                if (bonus_softKey == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(192, 212, 153));
                    g.FillRect(x2 + 5, y2 + 4, 16, 16);
                    g.SetColor(Graphics.GetColorOfRGB(233, 240, 219));
                    g.DrawRect(x2 + 5, y2 + 4, 15, 15);
                    g.ClipRect(x2 + 5, y2 + 4, 13, 15, true);
                    udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.faceImg_, 0, 1);
                    udat_.DrawDispPlayer(g, x2 + 13, y2 + 25);
                    g.PopClip();
                    apdat_.DrawSeb(g, x2 + 21, y2 + 6, apdat_.resCom2_.seb[47], apdat_.resCom2_.img[51], pd.role_);
                } else {
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    SubForm.SetFontSize(g, 9);
                    if (!En()) {
                        g.DrawString(pd.name_, x2 + 5 + 1, y2 + 5 + 1);
                    } else {
                        g.DrawString(pd.name_, x2 + 5 + 1 - 4, y2 + 5 + 1 + 1);
                    }
                    SubForm.ResetFontSize(g);
                }
                if (select_ == 0) {
                    g.DrawImage(apdat_.resCom2_.img[165], x2 + 40 + 3, y2 + 2);
                    int nenn = stateCnt_ - PBONUS_NP_LV_TRAINING1[0] - n * 16;
                    if (nenn < 0) {
                        continue;
                    } else if (nenn < PBONUS_NP_LV_T_GET[0]) {
                        int rc = GameUtil.RateConvert(nenn, 0, PBONUS_NP_LV_T_GET[0], 0, 4, true);
                        if (rc >= 4) {
                            rc = 3;
                        }
                        g.SetColor(SubForm.SC_WINDOW_BLACK);
                        for (int i = 0; i < rc; i++) {
                            g.DrawString("・", x2 + 56 + i * 12, y2 + 7);
                        }
                    } else {
                        if (pd.bonus_research[0] != -1) {
                            int ry = GameUtil.RateConvert(nenn, PBONUS_NP_LV_T_GET[0], PBONUS_NP_LV_T_GET[1], -20, 0, true);
                            g.ClipRect(x2 + 40 + 3, y2 + 2, 56, 20, true);
                            apdat_.DrawSeb(g, x2 + 52, y2 + 4 + ry, apdat_.resCom2_.seb[83], apdat_.resCom2_.img[94], pd.bonus_research[0]);
                            apdat_.DrawNumImage(g, 78, pd.bonus_research[1], x2 + 82, y2 + 7 + ry, 0, 2);
                            g.PopClip();
                            g.DrawImage(apdat_.resCom2_.img[163], x2 + 62, y2 + 2 + 12 + 2);
                        } else {
                            g.DrawImage(apdat_.resCom2_.img[164], x2 + 47, y2 + 7 - 1);
                        }
                    }
                } else {
                    apdat_.DrawNumImage(g, 79, "", pd.actscoreScore_, "", x2 + 62 + 2 + 16, y2 + 6, 0, 4);
                    g.SetColor(SubForm.SC_WINDOW_BLACK);
                    g.DrawString("点", x2 + 62 + 2 + 16 + 2, y2 + 6);
                }
            }
            x = 120;
            y = 214;
            if (select_ == 0) {
                g.SetColor(SubForm.SC_WINDOW_SELECT);
                g.FillRect(x - 20, y, 40, 16);
            }
            g.SetColor(SubForm.SC_WINDOW_BLACK);
            g.DrawString("次へ", x, y + 2, 2);
            if (select_ == 0) {
                apdat_.resCom2_.seb[60].Draw(g, x - 20 - 4, y + 9, apdat_.resCom2_.img, -1);
            }
            surface.GameView.AddTouch(2);
        }
        /// <summary>
        /// Home crowd is the ideal sales figure times the ticket sales rate, converted to a head
        /// count through the ticket price, so ticketPrice_ must be non-zero. Away crowd comes from
        /// the opponent's fan_. Both get a random spread of about -10% to +10%, are capped by
        /// stadium (40000, 20000, otherwise no cap) and are rounded down to a multiple of 10, so
        /// 12345 becomes 12340.
        /// </summary>
        public void SetCustomerNum() {
            int evaCus = GetEvaCumstomer(true);
            int idealSalse = udat_.GetIdealSalse(evaCus);
            float ticketSalseRate = udat_.GetTicketSalseRate(evaCus);
            int nand = (int) (idealSalse * ticketSalseRate);
            // The product is widened to long before multiplying by 10000, so large sales figures
            // do not overflow int.
            long nxm = (long) nand * 10000 / udat_.ticketPrice_;
            customerNum[0] = (int) nxm;
            TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
            customerNum[1] = GameUtil.RateConvert(td2.fan_, 0, 1000, 0, CUSTOMER_MAX, true);
            customerNum[0] = (customerNum[0] - customerNum[0] * 10 / 100) + customerNum[0] * GameUtil.Random(20) / 100;
            customerNum[1] = (customerNum[1] - customerNum[1] * 10 / 100) + customerNum[1] * GameUtil.Random(20) / 100;
            int maxCust = 0;
            if (stadiumId_ == 0) {
                maxCust = 40000;
            } else if (stadiumId_ == 1) {
                maxCust = 20000;
            } else {
                maxCust = 2147483647;
            }
            customerNum[0] = AppData.ClampMax(customerNum[0], maxCust);
            customerNum[1] = AppData.ClampMax(customerNum[1], maxCust);
            customerNum[0] -= customerNum[0] % 10;
            customerNum[1] -= customerNum[1] % 10;
        }
        /// <summary>
        /// Holds the home and away crowd counts. They are set in Init through SetCustomerNum and
        /// read by the ticket and goods income, the stadium panel and the income screen.
        /// </summary>
        public int[] customerNum = new int[2];
        private static readonly float w_fan = 0.5f;
        private static readonly float w_assist_home = 0.15f;
        private static readonly float w_assist_away = 0.05f;
        private static readonly float w_nameValue = 0.1f;
        private static readonly float w_enemyWP = 0.05f;
        private static readonly float w_sumPopular = 0.1f;
        /// <summary>
        /// Weighted crowd score. Fan evaluation counts 0.5, name value 0.1, opponent potential 0.05
        /// (only for a match) and average popularity of the first 11 players 0.1, with the sum
        /// divided by 0.75. Inputs 400, 200, 300 and 50 give 240 / 0.75 = 320.
        /// </summary>
        public int GetEvaCumstomer(bool isMatch) {
            // The shared objects are fetched on demand, so this can run before Init has assigned
            // them.
            if (udat_ == null) {
                udat_ = (UserData.GetInstance());
            }
            if (apdat_ == null) {
                apdat_ = (AppData.GetInstance());
            }
            TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
            int totalP = 0;
            for (int n = 0; n < 11; n++) {
                PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                totalP += pd.popularP_;
            }
            int par1 = FanActData.GetFanEvaToCommonValue(0);
            int par2 = FanActData.GetFanEvaToCommonValue(1);
            int par3 = FanActData.GetFanEvaToCommonValue(2);
            int par4 = 0;
            int par5 = totalP / 11;
            if (isMatch) {
                par4 = td2.warPotential_;
            }
            float rateFan = 0;
            // The fan term is scaled by the assist value (0..1000): down to 0.75 at home in a
            // match, and down to 0.5 otherwise.
            if (isMatch && udat_.gm_.homeAway_ == 0) {
                rateFan = GameUtil.RateConvert((float) par2, 0f, 1000f, 0.75f, 1f, true);
                par1 = (int) (par1 * rateFan);
            } else {
                rateFan = GameUtil.RateConvert((float) par2, 0f, 1000f, 0.5f, 1f, true);
                par1 = (int) (par1 * rateFan);
            }
            int riooo = (int) ((w_fan * par1 + w_nameValue * par3 + w_enemyWP * par4 + w_sumPopular * par5) / (w_fan + w_nameValue + w_enemyWP + w_sumPopular));
            return riooo;
        }
        /// <summary>
        /// A win adds the match prize, and a deciding victory adds the victory prize, from league
        /// or quest data depending on the join value. Any other join value gives 0.
        /// </summary>
        public int GetMatchPrice() {
            int pt_job_join = udat_.GetMatchInfoJoin();
            int ris = 0;
            if (pt_job_join == 0) {
                LeagueData ldat = apdat_.leagueData_[udat_.selectLeagueId_];
                if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
                    ris += ldat.matchPrize_;
                }
                if (LeagueData.IsVictoryLeague()) {
                    ris += ldat.victoryPrize_;
                }
                return ris;
            }
            if (pt_job_join == 1) {
                QuestMatchData qmDat = apdat_.qmData_[udat_.selectQmId_];
                if (udat_.gm_.score_[0] > udat_.gm_.score_[1]) {
                    ris += qmDat.matchPrize_;
                }
                if (QuestMatchData.IsVictoryQuestMatch()) {
                    ris += qmDat.victoryPrize_;
                }
                return ris;
            }
            return 0;
        }
        /// <summary>
        /// Goods income exists only while a goods tenant is placed. It is the home crowd times the
        /// tenant's income rate divided by 10000.
        /// </summary>
        public int GetGoodsPrice() {
            bool flg = false;
            for (int n = 0; n < udat_.tenants_.Length; n++) {
                Tenant te = udat_.tenants_[n];
                if (te.tenantDataId_ == TenantData.TENANT_ID_GOODS) {
                    flg = true;
                    break;
                }
            }
            if (!flg) {
                return 0;
            }
            TenantData goodsDat = apdat_.tenantData_[TenantData.TENANT_ID_GOODS];
            float rate = goodsDat.GetGoodsIncomeRate();
            int ris = (int) (customerNum[0] * rate / 10000);
            return ris;
        }
        /// <summary>
        /// Adds income from every sponsor in state 2. GetSponsorNum below counts the same set, so
        /// the two must use the same test.
        /// </summary>
        public int GetSponsorPrice() {
            if (apdat_ == null) {
                apdat_ = (AppData.GetInstance());
            }
            int ris = 0;
            for (int n = 0; n < apdat_.sponsorData_.Length; n++) {
                SponsorData sDat = apdat_.sponsorData_[n];
                if (sDat.state_ == 2) {
                    ris += sDat.GetIncome();
                }
            }
            return ris;
        }
        public int GetSponsorNum() {
            int ris = 0;
            for (int n = 0; n < apdat_.sponsorData_.Length; n++) {
                SponsorData sDat = apdat_.sponsorData_[n];
                if (sDat.state_ == 2) {
                    ris++;
                }
            }
            return ris;
        }
        /// <summary>
        /// Salary is summed over the first 11 members, the same players who receive the match
        /// rewards.
        /// </summary>
        public int GetPlayersSalary() {
            int risPSalary = 0;
            for (int n = 0; n < 11; n++) {
                PlayerData pd = (PlayerData) udat_.memberPDataist_.ElementAt(n);
                risPSalary += pd.GetSallay();
            }
            return risPSalary;
        }
        private int[] getScaleRange_tmp = new int[2];
        /// <summary>
        /// Returns a shared array that the next call overwrites, so callers must read both values
        /// right away.
        /// </summary>
        private int[] GetScaleRange() {
            getScaleRange_tmp[0] = GetScaleMin();
            getScaleRange_tmp[1] = GetScaleMax();
            return getScaleRange_tmp;
        }
        /// <summary>
        /// The wide-view minimum of 75 and the narrow minimum of 60 both stay at or above the 60
        /// assumed by GameScreenLayout when it sizes the buffer.
        /// </summary>
        private int GetScaleMin() {
            if (view_.GetGameWidth() > 240) {
                return 75;
            } else {
                return 60;
            }
        }
        private int GetScaleMax() {
            return 200;
        }
        /// <summary>
        /// Clamps to the allowed range, and a full offscreen redraw happens only when the value
        /// actually changes.
        /// </summary>
        private void SetScale(int scale) {
            int[] sminmax = GetScaleRange();
            scale = AppData.Clamp(scale, sminmax[0], sminmax[1]);
            if (scale == scale_) {
                return;
            }
            scale_ = scale;
            ResetOffscreen();
        }
        /// <summary>
        /// Converts the viewport into world pixels at the current zoom. A 240-pixel width at scale
        /// 120 shows 200 world pixels.
        /// </summary>
        public int GetGameWidth() {
            return (view_.GetGameWidth() - VIEW_X) * 100 / scale_;
        }
        public int GetGameHeight() {
            return (view_.GetGameHeight() - VIEW_Y) * 100 / scale_;
        }
        /// <summary>
        /// Only the upper 16 bits of the type select the value. Type 0x00020000 reads select_, and
        /// 0x00040000 reads udat_'s scroll value while editing and this form's own value otherwise.
        /// </summary>
        public override int GetTouchValue(int type, int index) {
            type = (int) (type & 0xFFFF0000L);
            switch (type) {
            default:         return base.GetTouchValue(type, index);
            case (int) 0x00020000: 
                return select_;
            
            case (int) 0x00040000: 
                if (state_ == STATE_EDIT) {
                    return udat_.scrollValue_;
                } else {
                    return scrollValue_;
                }

            }
        }
        /// <summary>
        /// Writes use the same masking. Type 0x00040000 always writes this form's scrollValue_,
        /// even while editing.
        /// </summary>
        public override void SetTouchValue(int type, int value) {
            type = (int) (type & 0xFFFF0000L);
            switch (type) {
            default:         base.SetTouchValue(type, value);
                break;
            case (int) 0x00020000: 
                select_ = value;
                break;
            
            case (int) 0x00040000: 
                scrollValue_ = value;
                break;

            }
        }
        /// <summary>
        /// Touches on component 17, the camera drag area registered in _draw, are handled here and
        /// return false. Every other touch returns true.
        /// </summary>
        public override bool OnTouchEvent(bririlin.unity.surface.TouchEvent e) {
            if (e.component.id == 17) {
                OnTouchCamera(e.type, e.component.value, e);
                return false;
            }
            return true;
        }
        internal Vector3D touchCameraSpeed_ = new Vector3D();
        internal Vector3D touchCameraDecimal_ = new Vector3D();
        internal FastVector touchCameraPoint_ = new FastVector();
        internal bool touchDragCamera_ = false;
        internal bool touchBuildDrag_ = false;
        /// <summary>
        /// Touch deltas are converted to world units by dividing by the zoom. Event type 1 sets the
        /// camera speed from the offset to the first recorded point, but only while a drag is
        /// active. Event type 12 is a pinch: it accumulates into pinchScaleValue_, applies the snap
        /// zone at 100, updates the zoom and ends any camera drag.
        /// </summary>
        public void OnTouchCamera(int type, int v, bririlin.unity.surface.TouchEvent e) {
            float touchX = e.dx * 100 / scale_;
            float touchY = e.dy * 100 / scale_;
            switch (type) {
            case 1: 
                if (touchCameraPoint_.Size() > 0 && touchDragCamera_) {
                    int[] prev = (int[]) touchCameraPoint_.FirstElement();
                    touchCameraSpeed_.Set((int) touchX - prev[0], 0, (int) touchY - prev[1]);
                    touchCameraDecimal_.Set(0, 0, 0);
                }
                break;
            
            case 12: 
                touchBuildDrag_ = false;
                pinchScaleValue_ = AppData.Clamp(pinchScaleValue_ + e.pinch, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
                int util_requestScale = pinchScaleValue_;
                if (util_requestScale > 100) {
                    util_requestScale = AppData.ClampMin(util_requestScale - PINCH_SACLE_PADDING, 100);
                }
                SetScale(util_requestScale);
                touchDragCamera_ = false;
                break;

            }
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
