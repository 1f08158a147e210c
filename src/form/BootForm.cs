/*
 * Runs the app's boot sequence. Init prepares the save data and the loading-screen resources, then
 * starts a worker thread whose Run moves state_ from boot, through optional server registration
 * and data loading, to finish, or to the error state when a step fails. Update runs on the form's
 * own loop and reacts to the state the worker leaves behind: it shows an error dialog, starts a
 * version-up, or switches to the title form. Draw reads the same state_, loadCnt_ and loadMax_ to
 * paint an animated loading box with a progress bar. These fields are shared between the two
 * threads without any locking.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.util;
using game;
using data;
using main;
using java.lang;
using java.io;
using java.util;
using bririlin.common.cfg;
using Object = bririlin.reserved.Object;

namespace form
{
/// <summary>
/// The form is also the JRunnable passed to its own worker thread, so Run executes off the form
/// loop while Update and Draw keep running.
/// </summary>
public class BootForm : MyFormBase , JRunnable {
  /// <summary>
  /// WAIT sets three timings: the key double-press interval, the number of frames between loading
  /// dots, and a quarter of the frame_wait period (WAIT * 4 = 16 frames).
  /// </summary>
  const int WAIT = 4;
  /// <summary>
  /// Index of the animation sequence in resLoad_.seb that drives the loading box.
  /// </summary>
  const int RESLOAD_SEB_LOAD = 0;
  /// <summary>
  /// State values also serve as row indexes into softLabels_, which has one row for each of the six
  /// states.
  /// </summary>
  const int STATE_BOOT = 0;
  const int STATE_LOAD = 1;
  const int STATE_REGIST = 2;
  const int STATE_ERROR = 3;
  const int STATE_FINISH = 4;
  const int STATE_VERSIONUP = 5;
  const int ANIME_LEFT_X = 66;//加载动画范围(左)
  const int ANIME_RIGHT_X = 174;//加载动画范围(右)
  const int ANIME_ONEWAY_TIME = 20;//加载动画往复一个周期的时间
  const int ANIME_KICK_TIME = 5;//加载动画的脚踢环境判断

  int frame_;
  int loop_;
  /// <summary>
  /// Countdown in 50 ms ticks that Run spends after loading; while it is non-zero, Draw adds no
  /// dots.
  /// </summary>
  int bowWait_;
  /// <summary>
  /// loadMax_ and loadCnt_ are written by the worker thread and read by Draw to size the progress
  /// bar.
  /// </summary>
  int loadMax_;
  int loadCnt_;
  int frame_wait;
  int frame_main;
  /// <summary>
  /// Raw registration reply; its second newline-separated line is parsed as the server's app
  /// version.
  /// </summary>
  byte[] regist_;
  /// <summary>
  /// Set once the in-game error dialog has been pushed, so later error frames only clear the forms.
  /// </summary>
  SubForm dialog_;
  /// <summary>
  /// error_ and e_ are recorded by Run before it switches to STATE_ERROR; Update shows the message
  /// and hands the exception to SpForm.
  /// </summary>
  string error_;
  JThread th_;
  System.Exception e_;
  /// <summary>
  /// Resource set used only by the loading screen; Finish disposes it.
  /// </summary>
  ResourceManager resLoad_;
  int state_;
  /// <summary>
  /// Makes the DoCallAD call in Update happen once per form instance.
  /// </summary>
  bool isSend;
  /// <summary>
  /// Animation state for LoadBox: mode 1 makes the ball fly in an arc, and anime_ballY is the value
  /// that arc is computed from.
  /// </summary>
  int anime_mode;
  int anime_ballY;
  int anime_cnt;

  public BootForm() : base(0) {
  }

  public override string ToString() {
    return "BootForm:" + state_;
  }

  /// <summary>
  /// When LoadSystem fails, the record stores are created and default save data is written before
  /// anything else reads apdat_. A failure to read load.dat is only logged, which leaves resLoad_
  /// created but possibly not loaded. The worker thread is started last, after state_ is
  /// STATE_BOOT, because Run branches on that state.
  /// </summary>
  public override bool Init() {
    base.Init();

    if (!apdat_.LoadSystem()) {
      InitApp();
    }
    canvas_.SetKeyRepeatInterval(10);
    canvas_.SetKeyDoubleInterval(WAIT);
    try {
      resLoad_ = new ResourceManager();
      resLoad_.Load(Storage.Read(3, false, "load.dat"), 3);
    } catch (System.Exception ex) {
      Log.Info(ex);
    }
    Graphics.SetAutoTextLayout(true);
    loop_ = 0;
    bowWait_ = 0;
    ChangeState(STATE_BOOT);
    error_ = null;
    regist_ = null;
    th_ = new JThread(this);
    th_.Start();
    app_.ResetOrientation();

    return true;
  }

  /// <summary>
  /// Every row is {0, 0}, so every state shows AppData.softLabels_[0] on both soft keys.
  /// </summary>
  static readonly int[][] softLabels_ = {
    new int[]{ 0, 0 },
    new int[]{ 0, 0 },
    new int[]{ 0, 0 },
    new int[]{ 0, 0 },
    new int[]{ 0, 0 },
    new int[]{ 0, 0 }
  };
  /// <summary>
  /// Turns the worker's final state into navigation. While the worker is still busy, none of the
  /// state branches match, and the method only advances the counters and throttles the loop.
  /// </summary>
  public override bool Update() {
    base.Update();
    if (resLoad_ != null) {
      // Advances the loading animation by one frame per update, independently of Draw.
      resLoad_.seb[RESLOAD_SEB_LOAD].Frame();
    }
    if (canvas_.CheckKeyPulse(2)) {
      Config.SHOW_DEBUG = !Config.SHOW_DEBUG;
    }

    // frame_wait cycles through 0..15 and controls the dot count in Draw; frame_main wraps before
    // it can overflow.
    frame_wait = (frame_wait + 1) % (WAIT * 4);
    frame_main = (frame_main + 1) % System.Int32.MaxValue;

    if (state_ == STATE_ERROR){
      // Once the error dialog exists, every frame clears the form stack; holding the key with bit
      // 2048 pushes SpForm carrying the caught exception.
      if (dialog_ != null) {
        formMan_.RemoveAllForms();
        if ((canvas_.GetKeypadState() & 2048) != 0) {
          formMan_.Push(new SpForm(e_));
        }
        return true;
      }else if (apdat_.resCom2_ != null) {
        dialog_ = SubForm.MakeDialog(error_);
        return formMan_.Push(dialog_);
      }else{
	      if (Jp())
	      {
	    	  Dialog dlg = new Dialog(0, "ｴﾗｰ");
	    	  dlg.SetText(error_);
	    	  dlg.Show();
	      }
	      else
	      {
	    	  Dialog dlg = new Dialog(0, main.AppData.resourceString[7]);
	          dlg.SetText(error_);
	          dlg.Show();
	      }
        formMan_.RemoveAllForms();        
        if ((canvas_.GetKeypadState() & 2048) != 0) {
          formMan_.Push(new SpForm(e_));
        }
        return true;
      }
    }else if (state_ == STATE_VERSIONUP){
      // This branch is reached one update after the FINISH branch below has pushed the version-up
      // dialog.
      Canvas.VersionUp ( Config.URL_VERSIONUP );
      return formMan_.RemoveAllForms();
    }else if (state_ == STATE_FINISH) {
      // A null reply means registration did not run during this boot, so the title opens directly.
      if (regist_ == null) {
        formMan_.ChangeCurrentForm(apdat_.frmTitle_ , false);
      }else{
        bool verUp = false;
        try {
          string[] args = StringUtil.Split(JString.New(regist_), "\n");
          verUp = JInteger.ParseInt(args[1]) > AppData.APPLI_VERSION;
        } catch (System.Exception) {
          // A reply without a version line leads to the title, as Run already allows.
        }
        //ver upが必要な場合
        if ( verUp ){
          // Setting the countdown to 1 makes the next boot decrement it to 0, so registration runs
          // again.
          apdat_.sysSave_.ints[5] = 1;
          apdat_.SaveSystem();
          formMan_.Push ( SubForm.MakeDialog (  "ｱﾌﾟﾘのﾊﾞｰｼﾞｮﾝｱｯﾌﾟを行います" ) );
          ChangeState(STATE_VERSIONUP);
        }else{
          formMan_.ChangeCurrentForm(apdat_.frmTitle_ , false);
        }
      }
    }

    // Sleeps 50 ms on every update, which paces both this loop and the frame_wait dots.
    JThread.Sleep(50);
    
	if (GameDefines.IsForeign == 1 && !this.isSend)
	{
		TalkingDataGA.DoCallAD(string.Empty);
		this.isSend = true;
	}

    return true;
  }

  /// <summary>
  /// Fills the screen black, stretches a 5x240 strip of img[1] over it, then centres a 240x240
  /// layout; on a 480x800 view the origin becomes (120, 280).
  /// </summary>
  public void SmartBeginPaint(Graphics g) {
    g.SetOrigin(0, 0);
    int w = view_.GetGameWidth();
    int h = view_.GetGameHeight();

    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
    g.FillRect(0, 0, w, h);
    g.DrawScaledImage(resLoad_.img[1],
    		0, 0, w, h,
        0, 0, 5, 240);
    g.SetOrigin((w - 240) / 2, (h - 240) / 2);
  }
  /// <summary>
  /// STATE_BOOT draws only the background; LOAD and REGIST draw the loading box, and only LOAD
  /// draws a progress bar.
  /// </summary>
  public override void Draw(Graphics g) {
    base.Draw(g);
    SmartBeginPaint(g);

    if (state_ == STATE_BOOT) {
    }else if (state_ == STATE_LOAD) {
      string str = LT("ｱﾌﾟﾘ起動中");
      // Adds one dot for every WAIT frames after the first: frame_wait 13 gives i = 4, 8 and 12,
      // so three dots, which is the most possible because frame_wait never goes above 15.
      for (int i = WAIT; i < frame_wait && bowWait_ == 0; i += WAIT) {
        str += ".";
      }
      LoadBox(g, str, loadCnt_, loadMax_);
    }else if (state_ == STATE_REGIST) {
      string str = "";
      if (Jp())
    	  str = LT("認証中");
      else
    	  str = main.AppData.resourceString[6];
      for (int i = WAIT; i < frame_wait && bowWait_ == 0; i += WAIT) {
        str += ".";
      }
      // Passing num = 0 hides the progress bar and keeps LoadBox from dividing by zero.
      LoadBox(g, str, 0, 0);
    }
    // Restores the origin moved by SmartBeginPaint so that later drawing is not offset.
    g.SetOrigin(0, 0);
  }
  public override bool Resume() {
    base.Resume();

    return true;
  }
  /// <summary>
  /// Disposes only the loading-screen resources; the data loaded into apdat_ stays in place.
  /// </summary>
  public override bool Finish() {
    base.Finish();
    if (resLoad_ != null) {
      resLoad_.Dispose();
    }
    resLoad_ = null;

    return true;
  }

  /// <summary>
  /// Uses resLoad_ images and its animation sequence without a null check, so it depends on Init
  /// having loaded load.dat.
  /// </summary>
  public void LoadBox(Graphics g, string str, int cnt, int num) {
    g.DrawImage(resLoad_.img[0], 43, 90);
    resLoad_.seb[RESLOAD_SEB_LOAD].DrawFrame(g, 120, 236,
        resLoad_.img, 5, -1);
    int x = 0, y = 91;
    // anime_cnt counts calls to LoadBox; cal runs from 0 to 39, and the ball travels one way in
    // each half of that cycle.
    anime_cnt = ( anime_cnt + 1 ) % int.MaxValue;
	int cal = anime_cnt % 40;
	// At cal 0 and cal 20, except on the very first call, a new flight mode and a new negative arc
	// value are picked for the next pass.
	if ( cal % ANIME_ONEWAY_TIME == 0 && anime_cnt != 0 ){
	  anime_mode = GameUtil.Random(2);
	  anime_ballY = -( GameUtil.Random(25) + 5 );
	}
    // The left kicker shows its kick frame for cal 0..4 and the right kicker for cal 20..24, which
    // are the two ends of the ball's travel.
    if ( cal < ANIME_KICK_TIME )
      resLoad_.seb[RESLOAD_SEB_LOAD].DrawFrame(g, 58, y, resLoad_.img, 1, -1);
    else
      resLoad_.seb[RESLOAD_SEB_LOAD].DrawFrame(g, 58, y, resLoad_.img, 0, -1);
    if ( cal >= ANIME_ONEWAY_TIME && cal < ANIME_ONEWAY_TIME + ANIME_KICK_TIME )
      resLoad_.seb[RESLOAD_SEB_LOAD].DrawFrame(g, 182, y, resLoad_.img, 3, -1);
    else
      resLoad_.seb[RESLOAD_SEB_LOAD].DrawFrame(g, 182, y, resLoad_.img, 2, -1);
    // The ball's x comes from |cal - 20|, which is 20 at cal 0 and 0 at cal 20, mapped between
    // ANIME_LEFT_X and ANIME_RIGHT_X.
    int ball_x = GameUtil.RateConvert( JMath.Abs( cal - ANIME_ONEWAY_TIME ), ANIME_ONEWAY_TIME, 0, ANIME_LEFT_X, ANIME_RIGHT_X, true );
    int ball_y = y;
    if ( anime_mode == 1 ){
      float vSpeed = GameUtil.SetVStop ( anime_ballY, 10 );
      float aSpeed = GameUtil.SetAStop ( anime_ballY, 10 );
      // st is the same distance from the turning point; the height is clamped so the ball never
      // drops below the kickers' line y.
      int st = JMath.Abs( cal - ANIME_ONEWAY_TIME );
      ball_y = (int)(vSpeed * st + aSpeed * st * (st+1) / 2) + y;
      if ( ball_y > y ) ball_y = y;
    }
    resLoad_.seb[RESLOAD_SEB_LOAD].DrawFrame(g, ball_x, ball_y, resLoad_.img, 4, -1);
    // Bar width is cnt * 60 / num pixels; a complete Load brings loadCnt_ to 26 of 30, which draws
    // 52 of the 60 pixels.
    if (num > 0) {
      x = 85; y = 129;
      int step = 60;
      g.SetColor(Graphics.GetColorOfRGB(169, 33, 0));
      g.FillRect(x, y + 1, cnt * step / num, 4);
      g.SetColor(Graphics.GetColorOfRGB(255, 104, 122));
      g.FillRect(x, y, cnt * step / num, 1);
      g.SetColor(Graphics.GetColorOfRGB(255, 25, 51));
      g.FillRect(x, y + 1, cnt * step / num, 1);
      g.SetColor(Graphics.GetColorOfRGB(255, 7, 37));
      g.FillRect(x, y + 2, cnt * step / num, 1);
      g.SetColor(Graphics.GetColorOfRGB(246, 0, 29));
      g.FillRect(x, y + 3, cnt * step / num, 1);
    }
    // The label is drawn twice, first a dark copy and then a light copy one pixel higher, giving a
    // shadow.
    x = 83; y = 112;
    g.SetColor(Graphics.GetColorOfRGB(55, 51, 35));
    g.DrawString(str, x, y);
    g.SetColor(Graphics.GetColorOfRGB(221, 221, 221));
    g.DrawString(str, x, y - 1);
  }

  /// <summary>
  /// Resets frame_wait so the dots start from none after each state change.
  /// </summary>
  void ChangeState(int state) {
    int[] labels = softLabels_[state];
    SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);
    state_ = state;
    frame_wait = 0;
  }

  /// <summary>
  /// Called from Init when LoadSystem fails. Store 0 receives five AddRecord calls, one with 8192
  /// and four with 46080; the finally block closes the store even if a call throws, and default
  /// system data is then initialised and saved.
  /// </summary>
  void InitApp() {
    RecordStore.CreateRecordStore();
    MonkeyForBanhao.IsCreateRecordStoreOK = true;
    RecordStore rs = null;
    try {
      rs = RecordStore.OpenRecordStore(0);
      rs.AddRecord(8192);
      rs.AddRecord(46080);
      rs.AddRecord(46080);
      rs.AddRecord(46080);
      rs.AddRecord(46080);
    } finally {
      if (rs != null) {
        rs.CloseRecordStore();
      }
      rs = null;
    }
    apdat_.InitSystemSaveData();
    apdat_.SaveSystem();
  }

  /// <summary>
  /// Runs on the worker thread. The state checks are sequential ifs, so a single call passes
  /// through BOOT, then REGIST when chosen, then LOAD, and ends in FINISH. Any failure records
  /// error_ and e_, switches to STATE_ERROR and returns. The finally block clears th_ in every
  /// case.
  /// </summary>
  public void Run() {
    loadMax_ = 0;
    loadCnt_ = 0;
    try {
      if (state_ == STATE_BOOT) {
        JSystem.Gc();
        try {
          // ints[0] keeps the highest app version that has run; it is only ever raised.
          if ( apdat_.sysSave_.ints[0] < AppData.APPLI_VERSION ){
            apdat_.sysSave_.ints[0] = AppData.APPLI_VERSION;
            apdat_.SaveSystem();
          }
          int state = STATE_LOAD;
          ChangeState(state);
          // ints[5] is a boot countdown. After a registration it is 30, so the thirtieth boot
          // after that brings it to 0 and registration runs again.
          apdat_.sysSave_.ints[5]--;
          apdat_.SaveSystem();
          if (apdat_.sysSave_.ints[5] <= 0 &&
            Config.REGIST_ENABLE)
            ChangeState(STATE_REGIST);
          else
            ChangeState(STATE_LOAD);
        } catch(System.Exception ex) {

          if (Config.PRINT) {
            Log.Info(ex);
          }
          e_ = ex;
          error_ = "読み込みに失敗しました。";
          ChangeState(STATE_ERROR);
          return;
        }
      }
      if (state_ == STATE_REGIST) {
        try {
    		// On success the countdown restarts at 30, and loading follows in the same call.
    		regist_ = apdat_.CgiRegist("-1","0");
          apdat_.sysSave_.ints[5] = 30;
          apdat_.SaveSystem();
          ChangeState(STATE_LOAD);
        } catch(System.Exception ex) {

          if (Config.PRINT) {
            Log.Info(ex);
          }
          e_ = ex;
          // The error text here comes from the HTTP layer rather than the fixed load-failure
          // message.
          error_ = apdat_.GetHttpErrorText();
          ChangeState(STATE_ERROR);
          return;
        }
      }
      if (state_ == STATE_LOAD) {
        try {
          // Load catches most of its own exceptions, so this branch only sees what escapes Load or
          // SaveSystem.
          Load();
          apdat_.SaveSystem();
        } catch(System.Exception ex) {

          if (Config.PRINT) {
            Log.Info(ex);
          }
          e_ = ex;
          error_ = "読み込みに失敗しました。";
          ChangeState(STATE_ERROR);
          return;
                   }
      }
      try {
        // After loading, Run waits WAIT + 1 = 5 ticks of 50 ms, about 250 ms. It finishes at once
        // when the reply asks for a newer version or cannot be parsed.
        bowWait_ = WAIT + 1;
                if (regist_ != null) {
                   string[] args = StringUtil.Split(JString.New(regist_), "\n");
                   //ver upが必要な場合は直ぐに移動
                   if ( JInteger.ParseInt(args[1]) > AppData.APPLI_VERSION ){
                     bowWait_ = 0;
                   }
                }
      } catch(System.Exception) {
        bowWait_ = 0;
      }
      while (bowWait_ > 0) {
        try{
          JThread.Sleep(50);
        }catch ( System.Threading.ThreadAbortException ){}
        bowWait_--;
        // A pulse of key bit 1048576 cuts the wait short.
        if (canvas_.CheckKeyPulse(1048576)) {
          bowWait_ = 0;
        }
      }
      // Setting FINISH last hands control to Update, which then opens the title or starts the
      // version-up.
      ChangeState(STATE_FINISH);
    } finally {
      th_ = null;
    }
  }

  /// <summary>
  /// Resumes a file download into record store 1. ints[2] is the index of the next file, and the
  /// store is first cut back to dateFileHead_[ints[2]] records, which drops any records written
  /// past that point. Each file is fetched, its parts are appended as records, and ints[2] is
  /// advanced and saved, so a restart continues with the next file.
  /// </summary>
  public void Download() {
    string[] FILENAMES = AppData.strDatFileName_;
    RecordStore rs = RecordStore.OpenRecordStore(1);
    int start = AppData.dateFileHead_[apdat_.sysSave_.ints[2]];
    // If the store already holds fewer records than start, num is negative and nothing is removed.
    int num = rs.GetNumRecords() - start;
    for (int i = 0; i < num; i++) {
      rs.RemoveLastRecord();
    }
    // Progress counts two steps per file plus one per record, measured against FILENAMES.Length *
    // 2 + 12; with 3 files the maximum is 18.
    loadMax_ = FILENAMES.Length * 2 + 12;
    loadCnt_ = apdat_.sysSave_.ints[2] * 2 + rs.GetNumRecords();
    for (int i = apdat_.sysSave_.ints[2]; i < FILENAMES.Length; i++) {
      byte[][] dat = apdat_.PhpDlFile(null, FILENAMES[i]);
      loadCnt_++;
      for (int j = 0; j < dat.Length; j++) {
        rs.AddRecord(dat[j]);
        loadCnt_++;
      }
      loadCnt_++;
      apdat_.sysSave_.ints[2]++;
      apdat_.SaveSystem();
    }
    rs.CloseRecordStore();


    // After every file is stored, ints[1] is updated through BitUtil.On with argument 1 and saved.
    apdat_.sysSave_.ints[1] = BitUtil.On(apdat_.sysSave_.ints[1], 1);
    apdat_.SaveSystem();
    JThread.Sleep(100);
    if (Config.PRINT) {
      Log.Info("ダウンロード=" + loadCnt_ + "/" + loadMax_);
    }
  }

  /// <summary>
  /// Builds every game table from the archive in record 6 of store 1, then the shared resource
  /// managers, and finally runs the dependent Load2 setup steps. loadCnt_ rises by one per step for
  /// the progress bar.
  /// </summary>
  public void Load() {
	// CreateAllClass constructs one instance of each listed class and discards it, so any
	// constructor or static initialiser work runs before loading and again after it.
	CreateAllClass();
    loadMax_ = 30;
    loadCnt_ = 0;
    if (apdat_.resCom2_ != null) {
      apdat_.resCom2_.Dispose();
    }
	
    loadCnt_++;
    JarInflater ji = null;
    try {
      RecordStore rs = RecordStore.OpenRecordStore(1);
      byte[] data = rs.ReadRecord(6);
      rs.CloseRecordStore();
      ji = new JarInflater(data);

      // Each table is read as a string array, and each element becomes one data object, so every
      // table array has the same length as its string array.
      string[] names = StringUtil.LoadStringArray(ji, "player.txt");
      apdat_.pData_ = new PlayerData[names.Length];
      for (int i = 0; i < apdat_.pData_.Length; i++) {
        apdat_.pData_[i] = new PlayerData(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "team.txt");
      apdat_.tData_ = new TeamData[names.Length];
      for (int i = 0; i < apdat_.tData_.Length; i++) {
        apdat_.tData_[i] = new TeamData(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "supervisor.txt");
      apdat_.svisorData_ = new SupervisorData[names.Length];
      for (int i = 0; i < apdat_.svisorData_.Length; i++) {
        apdat_.svisorData_[i] = new SupervisorData(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "formation.txt");
      apdat_.formationData_ = new FormationData[names.Length];
      for (int i = 0; i < apdat_.formationData_.Length; i++) {
        apdat_.formationData_[i] = new FormationData(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "mapchip_match.txt");
      apdat_.mapchipMatch_ = new MapchipMatch[names.Length];
      for (int i = 0; i < apdat_.mapchipMatch_.Length; i++) {
        apdat_.mapchipMatch_[i] = new MapchipMatch(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "mapchip_main.txt");
      apdat_.mapchipMain_ = new MapchipMain[names.Length];
      for (int i = 0; i < apdat_.mapchipMain_.Length; i++) {
        apdat_.mapchipMain_[i] = new MapchipMain(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "stadium.txt");
      apdat_.stadiumData_ = new StadiumData[names.Length];
      for (int i = 0; i < apdat_.stadiumData_.Length; i++) {
        apdat_.stadiumData_[i] = new StadiumData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "fanActData.txt");
      apdat_.fanActData_ = new FanActData[names.Length];
      for (int i = 0; i < apdat_.fanActData_.Length; i++) {
        apdat_.fanActData_[i] = new FanActData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "sponsorData.txt");
      apdat_.sponsorData_ = new SponsorData[names.Length];
      for (int i = 0; i < apdat_.sponsorData_.Length; i++) {
        apdat_.sponsorData_[i] = new SponsorData(names[i]);
      }

      loadCnt_++;

      names = StringUtil.LoadStringArray(ji, "fanBonus.txt");
      apdat_.fanBonus_ = new FanBonusData[names.Length];
      for(int i = 0;i < apdat_.fanBonus_.Length;i++) {
        apdat_.fanBonus_[i] = new FanBonusData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "questMatch.txt");
      apdat_.qmData_ = new QuestMatchData[names.Length];
      for(int i = 0;i < apdat_.qmData_.Length;i++) {
        apdat_.qmData_[i] = new QuestMatchData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "tenantData.txt");
      apdat_.tenantData_ = new TenantData[names.Length];
      for(int i = 0;i < apdat_.tenantData_.Length;i++) {
        apdat_.tenantData_[i] = new TenantData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "tradePlayer.txt");
      apdat_.tradeData_ = new TradeData[names.Length];
      for(int i = 0;i < apdat_.tradeData_.Length;i++) {
        apdat_.tradeData_[i] = new TradeData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "trainingData.txt");
      apdat_.trainingData_ = new TrainingData[names.Length];
      for(int i = 0;i < apdat_.trainingData_.Length;i++) {
        apdat_.trainingData_[i] = new TrainingData(names[i]);
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "leagueData.txt");
      apdat_.leagueData_ = new LeagueData[names.Length];
      for(int i = 0;i < apdat_.leagueData_.Length;i++) {
        apdat_.leagueData_[i] = new LeagueData(names[i]);
      }

      loadCnt_++;
      InputStream stream = null;
      try {
        stream = ji.GetInputStream("manual.txt");
        byte[] bs = StreamUtil.Read(stream);
        // The manual, talk and event-message texts are whole files split on '|' into one string
        // per entry.
        apdat_.manualTexts_ = StringUtil.Split(JString.New(bs), "|");
      }
      finally {
        if (stream != null) {
          stream.Close();
        }
        stream = null;
      }

      loadCnt_++;
      try {
        stream = ji.GetInputStream("talk.txt");
        byte[] bs = StreamUtil.Read(stream);
        AppData.talks_ = StringUtil.Split(JString.New(bs), "|");
      }
      finally {
        if (stream != null) {
          stream.Close();
        }
        stream = null;
      }

      loadCnt_++;
      try {
        stream = ji.GetInputStream("news.txt");
        byte[] bs = StreamUtil.Read(stream);
        // news.txt holds '|'-separated records with tab-separated fields for type, title and text;
        // a record with fewer than three fields throws and ends the table loading at this point.
        string[] newss = StringUtil.Split(JString.New(bs), "|");
        apdat_.newsTypes_ = new int[newss.Length];
        apdat_.newsTitles_ = new string[newss.Length];
        apdat_.newsTexts_ = new string[newss.Length];
        for (int i = 0; i < newss.Length; i++) {
          string[] news = StringUtil.Split(newss[i], "\t");
          apdat_.newsTypes_[i] = JInteger.ParseInt(news[0]);
          apdat_.newsTitles_[i] = news[1];
          apdat_.newsTexts_[i] = news[2];
        }
      }
      finally {
        if (stream != null) {
          stream.Close();
        }
        stream = null;
      }

      loadCnt_++;
      try {
        stream = ji.GetInputStream("evtmsgs.txt");
        byte[] bs = StreamUtil.Read(stream);
        apdat_.eventMsgs_ = StringUtil.Split(JString.New(bs), "|");
      }
      finally {
        if (stream != null) {
          stream.Close();
        }
        stream = null;
      }

      loadCnt_++;
      names = StringUtil.LoadStringArray(ji, "events.txt");
      apdat_.eventData_ = new EventData[names.Length];
      for (int i = 0; i < names.Length; i++) {
        apdat_.eventData_[i] = new EventData(names[i]);
      }
      // The event table is replaced by whatever array AdjustDataList returns.
      apdat_.eventData_ = (EventData[])apdat_.AdjustDataList(apdat_.eventData_, 1);

      loadCnt_++;
      try {
        stream = ji.GetInputStream("talk_specialChara.txt");
        byte[] bs = StreamUtil.Read(stream);
        // Each line of talk_specialChara.txt carries tab-separated id, name and image index, which
        // go into the UserData singleton.
        string[] TalkSpecInfo = StringUtil.Split(JString.New(bs), "\n");
        UserData.GetInstance().TALK_SCHARA_ID = new int[TalkSpecInfo.Length];
        UserData.GetInstance().TALK_SCHARA_NAME = new string[TalkSpecInfo.Length];
        UserData.GetInstance().TALK_SCHARA_IMGINDEX = new int[TalkSpecInfo.Length];
        for (int i = 0; i < TalkSpecInfo.Length; i++) {
          string[] TalkSpecDetail = StringUtil.Split(TalkSpecInfo[i], "\t");
          UserData.GetInstance().TALK_SCHARA_ID[i] = JInteger.ParseInt(TalkSpecDetail[0]);
          UserData.GetInstance().TALK_SCHARA_NAME[i] = TalkSpecDetail[1];
          UserData.GetInstance().TALK_SCHARA_IMGINDEX[i] = JInteger.ParseInt(TalkSpecDetail[2]);
        }
      }
      finally {
        if (stream != null) {
          stream.Close();
        }
        stream = null;
      }

      loadCnt_++;
    }
    catch(System.Exception ex) {
        bririlin.unity.util.Log.Info(ex);
      if (Config.PRINT) {
        Log.Info("■BootForm.java load() loadCnt_ = " + loadCnt_);
      }
      if (Config.PRINT) {
        Log.Info("■BootForm.java load() xlsデータの読み込みでエラー");
      }
    }
    finally {
      // The archive is closed whether or not the tables loaded.
      if (ji != null) {
        ji.Close();
      }
      ji = null;
    }
    // Each resource manager is disposed before it is replaced; a failure here is only logged, and
    // the managers after it are not replaced in this call.
    try {
      if(apdat_.resCom2_ != null) {
        apdat_.resCom2_.Dispose();
      }
      apdat_.resCom2_ = new ResourceManager();
      // Once resCom2_ is set, Update can use the in-game error dialog.
      apdat_.resCom2_.Load(RecordStore.ReadRecord(1, 1), 3);
      loadCnt_++;
      if(apdat_.resHuman2_ != null) {
        apdat_.resHuman2_.Dispose();
      }
      apdat_.resHuman2_ = new ResourceManager();
      apdat_.resHuman2_.Load(RecordStore.ReadRecord(1, 9), 3);

      loadCnt_++;
      if(apdat_.resHumanHead_ != null) {
        apdat_.resHumanHead_.Dispose();
      }
      apdat_.resHumanHead_ = new ResourceManager();
      apdat_.resHumanHead_.Load(RecordStore.ReadRecord(1, 10), 3);
      
      loadCnt_++;
      if(apdat_.resEvent_ != null) {
        apdat_.resEvent_.Dispose();
      }
      apdat_.resEvent_ = new ResourceManager();
      apdat_.resEvent_.Load(RecordStore.ReadRecord(1, 3), 3);

      loadCnt_++;
      apdat_.resSound_ = new ResourceManager();
      apdat_.resSound_.Load(AppData.RSFILENAMESS[1][11], 3);

      // BGM entries loop (-1) with sound type 0; SE entries get sound type 1.
      for (int i = 0; i < AppData.BGM.Length; i++) {
        apdat_.resSound_.sound[AppData.BGM[i]].SetLoop(-1);
        apdat_.resSound_.sound[AppData.BGM[i]].SetSoundType(0);
      }
      for (int i = 0; i < AppData.SE.Length; i++) {
        apdat_.resSound_.sound[AppData.SE[i]].SetSoundType(1);
      }
    }
    catch(System.Exception ex) {
          bririlin.unity.util.Log.Info(ex);
      if (Config.PRINT) {
        Log.Info("■BootForm.java load() リソースデータ読み込みでエラー");
      }
    }
    if (Config.DEBUG_CMD) {
      Log.Info("■BootForm.java load() loadCnt_ = " + loadCnt_);
    }
    // These post-load steps run outside the try blocks, so an exception from them propagates to
    // Run and shows the load error.
    TenantData.Load2();
    FanBonusData.Load2();
    Map.Load2();
    MapMain.Load2();
    TrainingData.Load2();
    MapMain.CreateMap();
    UserData.GetInstance().ProcCommonMethod();
    
    CreateAllClass();
  }

  /// <summary>
  /// Reads the second line of the score reply as a comma-separated list and writes its first two
  /// values into the system save. Empty fields are filled with 0 first: ",5,," becomes "0,5,,",
  /// then "0,5,,0", then "0,5,0,0".
  /// </summary>
  public void UpdateScoreFromNetwork() {
    byte[] dat = apdat_.CgiGetScore("0,1");
    string str = StringUtil.Split(JString.New(dat), "\n")[1];
    //mはじめの文字とおしまいの文字、",,"が入ってるとこは"0"
    if (str.StartsWith(","))
      str = "0" + str;
    if (str.EndsWith(","))
      str += '0';
    if (str.IndexOf(",,") != -1) {
      str = StringUtil.Replace(str, ",,", ",0,");
    }
    string[] scs = StringUtil.Split(str, ",");
    // Only indexes 0 and 1 are used. For "0,5,0,0", entry 0 resets lngs[0] and lngs[1] to 0, and
    // entry 1 stores 5 in lngs[2] and lngs[3] and sets the previous-score label.
    for (int i = 0; i < scs.Length; i++) {
      if (StringEx.Length(scs[i]) == 0 ||
        JLong.ParseLong(scs[i]) == 0) {
        if (i == 0) {
          apdat_.sysSave_.lngs[0] = 0;
          apdat_.sysSave_.lngs[1] = 0;
        }else if (i == 1) {
          // A zero or empty second score falls back to 5000 in lngs[2] and 0 in lngs[3].
          apdat_.sysSave_.lngs[2] = 5000L;
          apdat_.sysSave_.lngs[3] = 0L;
        }
      }else{
        long score = JLong.ParseLong(scs[i]);
        if (i == 0) {
          apdat_.sysSave_.lngs[0] = score;
          apdat_.sysSave_.lngs[1] = score;
          apdat_.sysSave_.strs[0] = "[以前のスコア]";
        }else if (i == 1) {
          apdat_.sysSave_.lngs[2] = score;
          apdat_.sysSave_.lngs[3] = score;
          apdat_.sysSave_.strs[1] = "[以前のスコア]";
        }
      }
    }
    apdat_.SaveSystem();
  }

  /// <summary>
  /// Splits a stored file into chunks, each preceded by a four-byte length read with ReadInt. A
  /// 10-byte file whose first four bytes ReadInt reads as 2 yields a two-byte chunk, then an empty
  /// chunk for the final zero length. An empty file yields one empty array, and a read error is
  /// logged and returns null.
  /// </summary>
  public byte[][] DivServerData(string url) {
    byte[][] ret = null;
    int len = 0; int index = 0;
    // flag is never cleared, so every chunk is read with a length prefix.
    bool flag = true;
    DataInputStream dis = null;
    try {
      byte[] dat = Storage.Read(3, false, url);
      dis = new DataInputStream(new ByteArrayInputStream(dat));
      len = dat.Length;
      Vector v = new Vector();
      while (index < len) {
        int size = len - index;
        if (flag) {
          size = dis.ReadInt();
          index += 4;
        }
        byte[] dat2 = new byte[size];
        dis.Read(dat2);
        v.AddElement(dat2);
        index += dat2.Length;
      }
      if (v.Size() == 0) {
        ret = new byte[][] { new byte[0] };
      }else {
        ret = new byte[v.Size()][];
      }
      for (int i = 0; i < v.Size(); i++) {
        ret[i] = (byte[])v.ElementAt(i);
      }

    }
    catch(System.Exception ex) {
      Log.Info(ex);
    }
    finally {
      if (dis != null) {
        try {
          dis.Close();
        }catch (System.Exception) {
        }
      }
      dis = null;
    }
    return ret;
  }
  /// <summary>
  /// Creates a new BootForm and FormManager along with the data and game classes; Camera and
  /// UserData are fetched through GetInstance rather than constructed.
  /// </summary>
  private void CreateAllClass(){
    BaseData baseData = new BaseData();
    EventData eventData = new EventData();
    FanActData fanActData = new FanActData();
    FanBonusData fanBonusData = new FanBonusData();
    FormationData formationData = new FormationData();
    LeagueData leagueData = new LeagueData();
    MapchipMain mapchipMain = new MapchipMain();
    MapchipMatch mapchipMatch = new MapchipMatch();
    PlayerData playerData = new PlayerData();
    QuestMatchData questMatchData = new QuestMatchData();
    SponsorData sponsorData = new SponsorData();
    StadiumData stadiumData = new StadiumData();
    SupervisorData supervisorData = new SupervisorData();
    TeamData teamData = new TeamData();
    TenantData tenantData = new TenantData();
    TradeData tradeData = new TradeData();
    TrainingData trainingData = new TrainingData();
    BootForm bootForm = new BootForm();
    DebugForm debugForm = new DebugForm();
    FormManager formManager = new FormManager();
    GameForm gameForm = new GameForm();
    RankForm rankForm = new RankForm();
    SoccerForm soccerForm = new SoccerForm();
    SubForm subForm = new SubForm();
    TitleForm titleForm = new TitleForm();
    Ball ball = new Ball();
    Camera camera = Camera.GetInstance();
    DelayEvent delayEvent = new DelayEvent();
    GameManager gameManager = new GameManager();
    GameUtil gameUtil = new GameUtil();
    Map map = new Map();
    MapMain mapMain = new MapMain();
    MapObject mapObject = new MapObject();
    Player player = new Player(0);
    TArea tArea = new TArea();
    TBall tBall = new TBall(0);
    Team team = new Team();
    Tenant tenant = new Tenant(0);
    TGroupArea tGroupArea = new TGroupArea(0, null);
    TPlayer tPlayer = new TPlayer(1);
    UserData userData = UserData.GetInstance();
    
  }
  /// <summary>
  /// Touch input has no effect on the boot screen: reads return 0 and writes are ignored.
  /// </summary>
  public override int GetTouchValue(int type, int index) {
    return 0;
  }
  public override void SetTouchValue(int type, int value) {
  }
  public override int GetHashCode()
  {
    return base.GetHashCode();
  }
}
}
