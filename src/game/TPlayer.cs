/*
 * Drives one player in training scenes: each action is queued as an int[] command whose first
 * element is an SCR_ code. Script, called once per frame from Update_trainings, runs commands from
 * the front of script_ until one has to wait for a later frame. Handlers often queue their own
 * follow-up commands, so drills such as passing, lifting, dribbling round corners, shooting from a
 * waiting line, goalkeeping or running laps keep themselves going. The group area in tGroupArea_
 * supplies the balls, court geometry, the waypoint list traPos_ and the shared waiting list
 * older_vec. Draw_training and Draw_svisor turn the state into drawing requests, and Serialize and
 * Deserialize store and restore it in one fixed field order.
 */
using System;
using System.Linq;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using java.lang;
using java.util;
using java.io;
using game;
using main;

namespace game
{
/// <summary>
/// A Player subclass whose training behaviour comes entirely from the command queue script_;
/// Init_training or Deserialize has to run before Script or drawing, since they allocate the Vector
/// and arrays the handlers read.
/// </summary>
public class TPlayer : Player
{

    //	SCR_ 行動
	public const int SCR_MOVE					= 0;	// 移動フレーム数（一定速度×フレーム数の移動）
	/// <summary>
	/// Command codes stored in element 0 of each script_ entry; Script compares buf[0] against
	/// them, and any further elements are arguments, e.g. SCR_TRA_RUNNING carries its target corner
	/// in buf[1]. A code with no branch in Script is neither run nor removed.
	/// </summary>
	public const int SCR_WAIT					= 1;	// 待機フレーム数
	public const int SCR_CHANGE_STATE			= 2;	// 状態変化（for script）
	public const int SCR_CHANGE_SEB				= 3;	// セブンの動き変更
	public const int SCR_CHANGE_DIRECT			= 4;	// 方向変更
	public const int SCR_FLAG					= 5;	// フラグ変更
	public const int SCR_FLAG_ON				= 6;	// フラグON
	public const int SCR_FLAG_OFF				= 7;	// フラグOFF
	public const int SCR_KICK					= 8;	// ボールキック
	public const int SCR_SAVING					= 9;	// セービング
	public const int SCR_SLIDING				= 10;	// スライディング
	public const int SCR_HEAD					= 11;	// ヘディング
	public const int SCR_VOLLEY					= 12;	// ボレー
	public const int SCR_THROWIN				= 13;	// スローイン
	public const int SCR_GOAL_GLAD				= 14;	// ゴール喜び
	public const int SCR_GOAL_SAD				= 15;	// ゴール悲しみ
	public const int SCR_DOWN					= 16;	// 転倒
	public const int SCR_TRA_MOVEGOALPOS		= 17;	// トレゴールポジションまで移動
	public const int SCR_TRA_MOVEGOALPOS_SET	= 18;	// トレゴールポジション設定
	public const int SCR_TRA_BALLPASS			= 19;	// トレボールパス
	public const int SCR_TRA_BALLWAIT			= 20;	// トレボール待ち
	public const int SCR_TRA_BALLCHASE			= 21;	// トレボール追いかける
	public const int SCR_TRA_LIFTING			= 22;	// トレボールリフティング
	public const int SCR_TRA_LIFTING_BALLCHASE	= 23;	// トレボールリフティング追いかける
	public const int SCR_TRA_DRIBBLE			= 24;	// トレボールドリブル
	public const int SCR_TRA_DRIBBLE_OLDER		= 25;	// トレボールドリブル送り込み
	public const int SCR_TRA_DRIBBLE_OLDERREGIST= 26;	// トレボールドリブル送るやつをレジスト
	public const int SCR_TRA_SHOOT				= 27;	// トレボールシュート
	public const int SCR_TRA_SHOOT_OLDER		= 28;	// トレボールシュート送り込み
	public const int SCR_TRA_SHOOT_OLDERREGIST	= 29;	// トレボールシュート送るやつをレジスト
	public const int SCR_TRA_SHOOT_GK			= 30;	// トレボールシュートGK
	public const int SCR_TRA_SHOOT_SAVING		= 31;	// トレボールシュートポジション修正
	public const int SCR_TRA_RUNNING_REGIST		= 32;	// トレ走り始め
	public const int SCR_TRA_RUNNING			= 33;	// トレ走り
	public const int SCR_TRA_GET_TPOINT			= 34;	// トレポイントゲット
	public const int SCR_TRA_TENANT_IN			= 35;	// トレ店子育成入る
	public const int SCR_TRA_SVISOR_ACT			= 36;	// トレ監督の行動

	//	トレにつかう、IDオプション
	public const int TID_ID			= 0;	// ID
	/// <summary>
	/// Indexes into trainingId_ and oldTrainingId_, which both hold TID_MAX entries; TID_ID is the
	/// player's own id used by drawing, EXP effects and ball ownership checks, while SetTrainingId
	/// rewrites the other four.
	/// </summary>
	public const int TID_AREA		= 1;	// エリアID
	public const int TID_ROOT		= 2;	// ルートID
	public const int TID_GROUPAREA	= 3;	// グループエリアID
	public const int TID_GROUP		= 4;	// グループID
	public const int TID_MAX		= 5;	// 最大数

	//	リフティングの終了場所
	public const int LIFT_LEFTKICK	= 0;
	/// <summary>
	/// Lift kinds 0 to 2 index the columns of LIFTING_TIME and the entries of LIFTING_POS; the
	/// lifting handler draws lift_id with Random(3) or forces LIFT_FAIL for a drop, and LIFT_AY is
	/// the per-frame vertical acceleration given to the ball in both cases.
	/// </summary>
	public const int LIFT_RIGHTKICK	= 1;
	public const int LIFT_HEAD		= 2;
	public const int LIFT_END		= 3;
	public const int LIFT_FAIL		= -1;
	//	リフティング中のボールの加速度
	public const float LIFT_AY	= -0.45f;

	//	コーナー
	public const int CORN_NUM = 4;
	/// <summary>
	/// CORN_LEN_X and CORN_LEN_Z scale CORN_AROUND_POS, CORN_LEN_X is also the spacing between
	/// players in the waiting lines, GOAL_W offsets the two points walked to after a dribble round,
	/// and CORN_NUM is the corner count for dribbling and running.
	/// </summary>
	public const float CORN_LEN_X = 20;
	public const float CORN_LEN_Z = 40;
	public const float GOAL_W = 80; //ゴールの幅
	public const float GOAL_H = 24; //ゴールの高さ

	//	適正ポイント未満のスタミナプライオリティ
	public const int TRAININT_PRIORITY_STAMEM = 40;
	/// <summary>
	/// TRAININT_PRIORITY_SUB's value 100 is the bound passed to GameUtil.Random in the chance
	/// checks, and minus one it is the upper rate bound used in CollisionSaving.
	/// </summary>
	public const int TRAININT_PRIORITY_SUB = 100;

	//	ボール取得の種類
	public const int GB_TYPE_PASS			= 0;
	/// <summary>
	/// Passed as the second argument of tGroupArea_.GetBall, and for passes of SetPassDataTraining;
	/// each handler passes the kind matching its drill step.
	/// </summary>
	public const int GB_TYPE_PASS_WAIT		= 1;
	public const int GB_TYPE_PASS_FAIL		= 2;
	public const int GB_TYPE_LIFTING		= 3;
	public const int GB_TYPE_LIFTING_FAIL	= 4;
	public const int GB_TYPE_DRIBBLE_END	= 5;
	public const int GB_TYPE_DRIBBLE_OLDER	= 6;
	public const int GB_TYPE_SHOOT			= 7;
	public const int GB_TYPE_SHOOT_OLDER	= 8;

	/// <summary>
	/// Frames a lifted ball stays in the air, indexed [previous lift kind][next lift kind]: the
	/// lifting handler uses its buf[1] argument as the row and the new lift_id as the column, e.g.
	/// left kick then right kick gives 24 frames, and a header gives 16 after a kick or 10 after
	/// another header.
	/// </summary>
	public static readonly int[][]LIFTING_TIME =
	{
		new int[]{ 20, 24, 16 },
		new int[]{ 24, 20, 16 },
		new int[]{ 16, 16, 10 }
	};
	/// <summary>
	/// Lift targets relative to the player, indexed by lift kind: x −10 or +10 at height 7 for the
	/// two kicks and straight above at height 22 for a header; only x and y are used, since the
	/// ball's z speed is set to 0.
	/// </summary>
	public static readonly Vector3D[] LIFTING_POS =
	{
		new Vector3D(-10, 7, 0),
		new Vector3D(10, 7, 0),
		new Vector3D( 0, 22, 0)
	};

	/// <summary>
	/// Four waypoints around one dribble corner, each with two variants that SCR_TRA_DRIBBLE blends
	/// by paramPhysical_[2]; the second variant pulls points 1 to 3 in towards the corner, e.g.
	/// point 1 goes from (−20, −40) to about (−14.1, −14.1), so a higher value takes a tighter
	/// turn. Offsets are added to tGroupArea_.traPos_[dcorn], with z mirrored on odd corners.
	/// </summary>
	public static readonly Vector3D[][]CORN_AROUND_POS =
	{
		new Vector3D[]{ new Vector3D(-CORN_LEN_X, 0, 0), new Vector3D(-CORN_LEN_X, 0, 0) },
		new Vector3D[]{ new Vector3D(-CORN_LEN_X, 0, -CORN_LEN_Z), new Vector3D(-CORN_LEN_X*( float )JMath.Cos(System.Math.PI/4), 0, -CORN_LEN_Z*( float )JMath.Sin(System.Math.PI/4)/2) },
		new Vector3D[]{ new Vector3D(0, 0, -CORN_LEN_Z), new Vector3D(0, 0, -CORN_LEN_X) },
		new Vector3D[]{ new Vector3D(CORN_LEN_X, 0, -CORN_LEN_Z), new Vector3D(CORN_LEN_X*( float )JMath.Cos(System.Math.PI/4), 0, -CORN_LEN_Z*( float )JMath.Sin(System.Math.PI/4)/2) }
	};

	//	トレで使用するポイント
	public static int[] TEMP_TPOINT_UP = new int[ 5 ];

	/*	影の座標	*/
	static int[] camera_pos_shadow = new int[2];
	/*	スライディングの座標	*/
	static int[] camera_pos_sliding = new int[2];

	public TPlayer( int obj_type ) : base( obj_type )
	{
	}

	/// <summary>
	/// Sets up a freshly built player for training: singletons are cached, pDataId picks the record
	/// in apdat_.pData_ whose role_ is copied last, and pId becomes both p_id_ and
	/// trainingId_[TID_ID]. The queue starts empty, counters at 0 and the action at SCR_MOVE.
	/// </summary>
	public void Init_training( int pId, int pDataId )
	{
		apdat_	= AppData.GetInstance();
		canvas_	= Canvas.GetInstance();
		udat_	= UserData.GetInstance();

		pData_id_		= pDataId;

		trainingId_	= new int[TID_MAX];
		trainingId_[ TID_ID ]		= pId;
		// oldTrainingId_ starts all zero and is only filled by SetTrainingId.
		oldTrainingId_	= new int[TID_MAX];

		p_id_			= pId;
		role_			= 0;
		frame_			= 0;
		direct_			= 0;
		seb_			= 0;
		faceImg_		=  0;
		bodyImg_		=  TRAININT_PRIORITY_SUB;
		script_			= new Vector();
		pos_			= new Vector3D();
		shadowPos_	= new Vector3D();
		goalPos_		= new Vector3D();
		formationGo_	= new Vector3D();
		v_				= new Vector3D();
		formation_		= new int[2];
		formation_param_	= JTool.MakeArray<int[][]>( new int[]{ 5, 2} );
		formation_address_	= JTool.MakeArray<int[][]>( new int[]{ 5, 2} );
		address_		= new int[2];
		mostEvaAddres_	= new int[2];
		screen_pos_	= new int[2];
		notMoveCnt_	= 0;
		flag_ = 0;
		state_ = 0;
		stateCnt_ = 0;
		actId_ = SCR_MOVE;
		
		coliState_ = 0;
		coliBallState_ = 0;
		// flag_ is cleared above and only flag 2 is then set, the same flag SCR_CHANGE_SEB,
		// EndTrainingScript and StopTraining turn on.
		flag_	= BitUtil.On( flag_, 2 );

		physical_hp_ = data.PlayerData.GetPhysicalHpMax( this );

		directBox_ = new int[4];
		role_ = apdat_.pData_[pDataId].role_;
	}

	/// <summary>
	/// トレID設定
	/// </summary>
	public void SetTrainingId( int rootId, int areaId, int groupAreaId, int groupId )
	{
		//	古いIDを保存
		oldTrainingId_[ TID_ROOT]		= trainingId_[ TID_ROOT ];
		// Old values are copied before the new ones are written, so oldTrainingId_ holds the ids
		// from before this call; the TID_ID slot is left alone in both arrays.
		oldTrainingId_[ TID_AREA]		= trainingId_[ TID_AREA ];
		oldTrainingId_[ TID_GROUPAREA]	= trainingId_[ TID_GROUPAREA ];
		oldTrainingId_[ TID_GROUP]		= trainingId_[ TID_GROUP ];

		//	新しいIDに変更
		trainingId_[ TID_ROOT ]			= rootId;
		trainingId_[ TID_AREA ]			= areaId;
		trainingId_[ TID_GROUPAREA ]	= groupAreaId;
		trainingId_[ TID_GROUP ]		= groupId;
	}

	/// <summary>
	/// シリアライズ対象
	/// </summary>
	public void Serialize( OutputStream os )
	{
		// Writes the state in a fixed order that Deserialize reads back field for field; values
		// written with WriteShort are cast to short, so they must fit in 16 bits to come back
		// unchanged, and any field added here has to be added at the same place there.
		StreamUtil.WriteShort( os, ( short )obj_type_ );
		StreamUtil.WriteShort( os, ( short )pData_id_ );
		StreamUtil.WriteShort( os, ( short )p_id_ );
		StreamUtil.WriteShort( os, ( short )team_id_ );
		StreamUtil.WriteShort( os, ( short )tData_id_ );
		StreamUtil.WriteShort( os, ( short )role_ );
		StreamUtil.WriteInt( os, frame_ );
		StreamUtil.WriteShort( os, ( short )direct_ );
		StreamUtil.WriteShort( os, ( short )seb_ );
		StreamUtil.WriteInt( os, sebCnt_ );
		StreamUtil.WriteShort( os, ( short )faceImg_ );
		StreamUtil.WriteShort( os, ( short )bodyImg_ );
		// The queue is stored as a count, then for each entry its length followed by its ints, so
		// commands of any length, including pending waits with their remaining frame count, are
		// restored as they stood.
		StreamUtil.WriteShort( os, ( short )script_.Size() );
		for( int i = 0 ; i < script_.Size() ; i++ )
		{
			int[] buf = ( int[] )script_.ElementAt( i );
			StreamUtil.WriteShort( os, ( short )buf.Length );
			for( int j = 0 ; j < buf.Length ; j++ )
			{
				StreamUtil.WriteInt( os, buf[ j ] );
			}
		}
		StreamUtil.WriteVector3D( os, pos_ );
		StreamUtil.WriteVector3D( os, shadowPos_ );
		StreamUtil.WriteVector3D( os, goalPos_ );
		StreamUtil.WriteVector3D( os, v_ );
		StreamUtil.WriteShort( os, ( short )address_[ 0 ] );
		StreamUtil.WriteShort( os, ( short )address_[ 1 ] );
		StreamUtil.WriteInt( os, screen_pos_[ 0 ] );
		StreamUtil.WriteInt( os, screen_pos_[ 1 ] );
		StreamUtil.WriteInt( os, flag_ );
		StreamUtil.WriteShort( os, ( short )state_ );
		StreamUtil.WriteInt( os, stateCnt_ );
		StreamUtil.WriteShort( os, ( short )dcorn );
		StreamUtil.WriteShort( os, ( short )dpoint );
		StreamUtil.WriteVector3D( os, seb_startPos );
		StreamUtil.WriteVector3D( os, seb_v );
		StreamUtil.WriteFloat( os, seb_ay );
		
		// Both id arrays are written in full, TID_MAX ints each, with no length prefix;
		// Deserialize relies on that fixed size.
		for( int i = 0 ; i < trainingId_.Length ; i++ )
		{
			StreamUtil.WriteInt( os, trainingId_[ i ] );
		}
		for( int i = 0 ; i < oldTrainingId_.Length ; i++ )
		{
			StreamUtil.WriteInt( os, oldTrainingId_[ i ] );
		}

		StreamUtil.WriteInt( os, useTenantCnt_ );
		StreamUtil.WriteInt( os, trainingPriority_ );
	}

	/// <summary>
	/// デシリアライズ対象
	/// </summary>
	public void Deserialize( InputStream stream )
	{
		// Must mirror Serialize exactly; a change in the order or width of one field shifts every
		// field read after it.
		obj_type_ = StreamUtil.ReadShort( stream );
		pData_id_ = StreamUtil.ReadShort( stream );
		p_id_ = StreamUtil.ReadShort( stream );
		team_id_ = StreamUtil.ReadShort( stream );
		tData_id_ = StreamUtil.ReadShort( stream );
		role_ = StreamUtil.ReadShort( stream );
		frame_ = StreamUtil.ReadInt( stream );
		direct_ = StreamUtil.ReadShort( stream );
		seb_ = StreamUtil.ReadShort( stream );
		sebCnt_ = StreamUtil.ReadInt( stream );
		faceImg_ = StreamUtil.ReadShort( stream );
		bodyImg_ = StreamUtil.ReadShort( stream );
		// A new queue replaces the current one, so commands queued before the call are dropped.
		script_ = new Vector();
		int len = StreamUtil.ReadShort( stream );
		for( int i = 0 ; i < len ; i++ )
		{
			int len2 = StreamUtil.ReadShort( stream );
			int[] buf = new int[ len2 ];
			for( int j = 0 ; j < len2 ; j++ )
			{
				buf[ j ] = StreamUtil.ReadInt( stream );
			}
			script_.AddElement( buf );
		}
		pos_ = StreamUtil.ReadVector3D( stream );
		shadowPos_ = StreamUtil.ReadVector3D( stream );
		goalPos_ = StreamUtil.ReadVector3D( stream );
		v_ = StreamUtil.ReadVector3D( stream );
		// address_ and screen_pos_ are reallocated before filling; other arrays set up in
		// Init_training, such as the formation data and directBox_, are not touched here.
		address_ = new int[2];
		screen_pos_ = new int[2];
		address_[ 0 ] = StreamUtil.ReadShort( stream );
		address_[ 1 ] = StreamUtil.ReadShort( stream );
		screen_pos_[ 0 ] = StreamUtil.ReadInt( stream );
		screen_pos_[ 1 ] = StreamUtil.ReadInt( stream );
		flag_ = StreamUtil.ReadInt( stream );
		state_ = StreamUtil.ReadShort( stream );
		stateCnt_ = StreamUtil.ReadInt( stream );
		dcorn = StreamUtil.ReadShort( stream );
		dpoint = StreamUtil.ReadShort( stream );
		seb_startPos = StreamUtil.ReadVector3D( stream );
		seb_v = StreamUtil.ReadVector3D( stream );
		seb_ay = StreamUtil.ReadFloat( stream );

		// Rebuilt at TID_MAX entries whatever their previous size, matching the fixed count
		// Serialize writes.
		trainingId_ = new int[TID_MAX];
		oldTrainingId_ = new int[TID_MAX];
		for( int i = 0 ; i < trainingId_.Length ; i++ )
		{
			trainingId_[ i ] = StreamUtil.ReadInt( stream );
		}
		for( int i = 0 ; i < oldTrainingId_.Length ; i++ )
		{
			oldTrainingId_[ i ] = StreamUtil.ReadInt( stream );
		}

		useTenantCnt_ = StreamUtil.ReadInt( stream );
		trainingPriority_ = StreamUtil.ReadInt( stream );

		// Reads apdat_, which Init_training assigns; the restored pData_id_ picks the data record,
		// which is then linked back to this player through SetGameData.
		var player = apdat_.pData_[ pData_id_ ];
		player.SetGameData( this );
	}

	/// <summary>
	/// デシリアライズ対象
	/// </summary>
	public void Deserialize2( )
	{
	}

	/// <summary>
	/// ★トレ★ゴールの位置まで移動
	/// </summary>
	public void AddCommandTrainigMoveGoalPos()
	{
		// Each AddCommand helper wraps its SCR_ code and arguments in a new int[] for AddCommand;
		// the matching branch in Script reads the same layout, so argument order here must match
		// the buf indexes used there.
		AddCommand( new int[]{ SCR_TRA_MOVEGOALPOS } );
	}

	/// <summary>
	/// ★トレ★ゴールの位置まで移動
	/// </summary>
	public void AddCommandTrainigMoveGoalPosSet( int x, int z )
	{
		// x and z go into buf[1] and buf[2] and are copied into goalPos_ before moving, unlike
		// SCR_TRA_MOVEGOALPOS, which walks to whatever goalPos_ already holds.
		AddCommand( new int[]{ SCR_TRA_MOVEGOALPOS_SET, x, z } );
	}
	/// <summary>
	/// ★トレ★ボールパス
	/// </summary>
	public void AddCommandTrainingBallKick()
	{
		AddCommand( new int[]{ SCR_TRA_BALLPASS } );
	}

	/// <summary>
	/// ★トレ★ボール待ちにゃん
	/// </summary>
	public void AddCommandTrainingBallWait()
	{
		AddCommand( new int[]{ SCR_TRA_BALLWAIT } );
	}

	/// <summary>
	/// ★トレ★ボール追いかけるにゃん
	/// </summary>
	public void AddCommandTrainingBallChase()
	{
		AddCommand( new int[]{ SCR_TRA_BALLCHASE } );
	}

	/// <summary>
	/// ★トレ★店子育成入店
	/// </summary>
	public void AddCommandTenantIn()
	{
		// The handler sets flag 1, which also makes both draw methods skip this player.
		AddCommand( new int[]{ SCR_TRA_TENANT_IN } );
	}

	/// <summary>
	/// ★トレ★店子の監督の行動コマンド
	/// </summary>
	public void AddCommandSvisorAct()
	{
		// The handler queues this command again itself, so once started the supervisor keeps
		// wandering until the queue is cleared.
		AddCommand( new int[]{ SCR_TRA_SVISOR_ACT } );
	}

	/// <summary>
	/// ★トレ★選択したリフティング系
	/// </summary>
	public void AddCommandLifting( int lift_id )
	{
		// lift_id is the kind of the previous touch and becomes the row of LIFTING_TIME in the
		// handler; after a drop 0 is passed, so the next lift is timed as following a left kick.
		AddCommand( new int[]{ SCR_TRA_LIFTING, lift_id } );
	}

	/// <summary>
	/// ★トレ★ボールリフティングを追いかけるにゃん
	/// </summary>
	public void AddCommandLiftingBallChase()
	{
		AddCommand( new int[]{ SCR_TRA_LIFTING_BALLCHASE } );
	}

	/// <summary>
	/// ★トレ★ドリブル
	/// </summary>
	public void AddCommandDribble()
	{
		AddCommand( new int[]{ SCR_TRA_DRIBBLE } );
	}

	/// <summary>
	/// ★トレ★ドリブル送り込み
	/// </summary>
	public void AddCommandDribbleOlder()
	{
		AddCommand( new int[]{ SCR_TRA_DRIBBLE_OLDER } );
	}

	/// <summary>
	/// ★トレ★ドリブル送るやつをレジスト
	/// </summary>
	public void AddCommandDribbleOlderRegist()
	{
		// Registration is a separate command queued before the walk, so the player is already in
		// tGroupArea_.older_vec when SCR_TRA_DRIBBLE_OLDER first looks up its index; the shooting
		// pair works the same way.
		AddCommand( new int[]{ SCR_TRA_DRIBBLE_OLDERREGIST } );
	}

	/// <summary>
	/// ★トレ★シュート
	/// </summary>
	public void AddCommandShoot()
	{
		AddCommand( new int[]{ SCR_TRA_SHOOT } );
	}

	/// <summary>
	/// ★トレ★シュート送り込み
	/// </summary>
	public void AddCommandShootOlder()
	{
		AddCommand( new int[]{ SCR_TRA_SHOOT_OLDER } );
	}

	/// <summary>
	/// ★トレ★シュート送るやつをレジスト
	/// </summary>
	public void AddCommandShootOlderRegist()
	{
		AddCommand( new int[]{ SCR_TRA_SHOOT_OLDERREGIST } );
	}

	/// <summary>
	/// ★トレ★シュートGK
	/// </summary>
	public void AddCommandShootGK()
	{
		AddCommand( new int[]{ SCR_TRA_SHOOT_GK } );
	}
	
	/// <summary>
	/// ★トレ★シュートセービングでポジション修正
	/// </summary>
	public void AddCommandTraSaving()
	{
		AddCommand( new int[]{ SCR_TRA_SHOOT_SAVING } );
	}

	/// <summary>
	/// ★トレ★走り始め
	/// </summary>
	public void AddCommandRunningRegist()
	{
		AddCommand( new int[]{ SCR_TRA_RUNNING_REGIST } );
	}

	/// <summary>
	/// ★トレ★走る
	/// </summary>
	/// <param name="next_point">次に向かう角</param>
	public void AddCommandRunning( int next_point)
	{
		AddCommand( new int[]{ SCR_TRA_RUNNING, next_point } );
	}

	/// <summary>
	/// ★トレ★ポイント取得
	/// </summary>
	public void AddCommandGetTPoint()
	{
		// The handler pays out stocked EXP through UpdateStockExp and adds the EXP and level-up
		// effects.
		AddCommand( new int[]{ SCR_TRA_GET_TPOINT } );
	}

	/// <summary>
	/// スクリプト実行
	/// </summary>
	public override bool Script()
	{
		// Each pass handles the command at the front; a handler that finishes removes it and
		// continues, so several instant commands (state, animation, direction and flag changes)
		// run in the same frame, while a handler that must wait leaves it in place and falls
		// through to the break after the finally block, ending this frame's work.
		while( script_.Size() > 0 )
		{
			try
			{
				// insertScriptIndex_ is 1 only while a handler runs; the finally block resets it
				// to -1 on every exit, including continue and the early return.
				insertScriptIndex_ = 1;

				int[] buf = GetFirstScript();
				int cmd = buf[0];
				// SCR_WAIT layout: buf[1] frames left and buf[2] == 1 to set flag 1, which hides
				// the player in both draw methods, on each waiting frame. The count is decremented
				// in place, e.g. 3 stays queued for two frames, reaches 0 on the third, is
				// removed, and the next command runs that same frame.
				if( cmd==SCR_WAIT ) // 待機
				{
					if( buf[2]==1 ) {
						flag_ = BitUtil.On( flag_, 1 );
					}
					buf[1]--;
					if( buf[1] <= 0 ) {
						script_.RemoveElementAt( 0 );
						continue;
					}
				}
				else if( cmd==SCR_CHANGE_STATE )
				{
					ChangeState( buf[1] );
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_CHANGE_SEB )
				{
					// Resetting sebCnt_ and frame_ makes the arc formulas in the dive, header and
					// celebration branches count from the frame this animation starts.
					seb_ = buf[1];
					sebCnt_ = 0;
					frame_	= 0;
					flag_ = BitUtil.On( flag_, 2 );
					
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_CHANGE_DIRECT )
				{
					direct_ = buf[1];
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_FLAG )
				{
					// SCR_FLAG replaces the whole flag word, while SCR_FLAG_ON and SCR_FLAG_OFF
					// combine buf[1] with the current flags through BitUtil.
					flag_ = buf[1];
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_FLAG_ON )
				{
					flag_ = BitUtil.On( flag_, buf[1] );
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_FLAG_OFF )
				{
					flag_ = BitUtil.Off( flag_, buf[1] );
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_SAVING ) // セービング中
				{
					// Dive: until frame T0 = SEB_H_SAVING_ANIME[0] the player moves at seb_v from
					// seb_startPos; height is the sum of seb_v.y_ plus seb_ay added each frame,
					// which closes to vy*t + ay*t*(t+1)/2, e.g. vy 4, ay −0.5 and t 4 give 16 − 5
					// = 11.
					if( sebCnt_ < SEB_H_SAVING_ANIME[0] )
					{	// 飛び出して
						pos_.x_	= seb_startPos.x_ + seb_v.x_ * sebCnt_;
						pos_.z_	= seb_startPos.z_ + seb_v.z_* sebCnt_;
						pos_.y_	= seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * ( sebCnt_ + 1 ) / 2;
					}
					else
					{	// ピーク時間以後は、スライディング状態
						// After T0 the horizontal speed drops to a third and height is clamped at
						// 0, e.g. vx 6, T0 10 and frame 13 give x = start + 60 + 2*3 = start + 66.
						pos_.x_	= seb_startPos.x_ + seb_v.x_ * SEB_H_SAVING_ANIME[0] + seb_v.x_ / 3 * ( sebCnt_ - SEB_H_SAVING_ANIME[0] );
						pos_.z_	= seb_startPos.z_ + seb_v.z_ * SEB_H_SAVING_ANIME[0] + seb_v.z_ / 3 * ( sebCnt_ - SEB_H_SAVING_ANIME[0] );
						pos_.y_	= seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * ( sebCnt_ + 1 ) / 2;
						if( pos_.y_ < 0 ) {
							pos_.y_ = 0;
						}
					}

					// The dive ends on the last entry of SEB_H_SAVING_ANIME by clearing flag 8,
					// the flag the goalkeeper branch sets when it starts a dive.
					if( sebCnt_ >= SEB_H_SAVING_ANIME[ SEB_H_SAVING_ANIME.Length - 1 ] )
					{	// セブン終了
						flag_ = BitUtil.Off( flag_, 8 );		

						script_.RemoveElementAt( 0 );
						continue;
					}
				}
				else if( cmd==SCR_SLIDING ) // スライディング中
				{
					// Sliding advances by seb_v each frame only before the first entry of
					// SEB_H_SLIDING_ANIME; the command then waits until the last entry and clears
					// flags 48.
					if( sebCnt_ < SEB_H_SLIDING_ANIME[0] )
					{	// スライディング中は前に移動する
						pos_.x_ += seb_v.x_;
						pos_.z_ += seb_v.z_;
					}

					if( sebCnt_ >= SEB_H_SLIDING_ANIME[ SEB_H_SLIDING_ANIME.Length - 1 ] )
					{	// セブン終了
						flag_ = BitUtil.Off( flag_, 48 );		

						script_.RemoveElementAt( 0 );
						continue;
					}
				}
				else if( cmd==SCR_HEAD ) // ヘディング中
				{
					// Header jump uses the same per-frame arc as the dive with no horizontal
					// motion; y is clamped to 0 only on the ending frame.
					pos_.y_	= seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * ( sebCnt_ + 1 ) / 2;
					if( sebCnt_ >= SEB_H_HEAD_ANIME[ SEB_H_HEAD_ANIME.Length - 1 ] )
					{	// セブン終了
						flag_ = BitUtil.Off( flag_, 64 );		
						if( pos_.y_ < 0 ) {
							pos_.y_ = 0;
						}

						script_.RemoveElementAt( 0 );
						continue;
					}
				}
				else if( cmd==SCR_VOLLEY ) // ボレー中
				{
					// Volley, throw-in and sad-goal commands are removed on their first frame
					// without changing any state.
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_THROWIN ) // スローイン
				{
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_GOAL_GLAD ) // ゴール喜び
				{
					// The celebration is never removed here: cnt repeats every
					// SEB_H_GOALGLAD_ANIME[1] frames, so the arc from SetVStop and SetAStop with 8
					// and half of SEB_H_GOALGLAD_ANIME[0] restarts each cycle until the queue is
					// cleared.
					int cnt = sebCnt_ % SEB_H_GOALGLAD_ANIME[ 1 ];
					float vy = GameUtil.SetVStop( 8.0f, SEB_H_GOALGLAD_ANIME[ 0 ] / 2 );
					float ay = GameUtil.SetAStop( 8.0f, SEB_H_GOALGLAD_ANIME[ 0 ] / 2 );
					pos_.y_	= vy * cnt + ay * cnt * ( cnt + 1 ) / 2;
					if( pos_.y_ < 0 ) {
						pos_.y_ = 0;
					}
				}
				else if( cmd==SCR_GOAL_SAD ) // ゴール悲しみ
				{
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_MOVEGOALPOS ) // ☆トレ★ゴールの位置まで移動
				{
					//	プレイヤーとゴールポジションの当たり判定でゴールポジションへ移動終了
					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					// Arrival is an overlap of the player's rectangle with the goal-position
					// rectangle, both from udat_ collision data set 5, not an exact match, so the
					// walk ends as soon as the two boxes touch.
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
					{
						script_.RemoveElementAt( 0 );
						continue;
					}
					else
					{
						//	ゴールポジションへ移動
						int speed = 50;
						// Speed is 50, raised to 60 with avoid on while a group area exists and
						// its state_ is not 12; the null check lets this command run for players
						// without a group area.
						bool avoid = false;
						if( tGroupArea_ != null && tGroupArea_.state_ != 12 )
						{
							speed += 10; // 小走り
							avoid = true; // 避ける
						}

						Move( goalPos_, -1, speed, avoid );
					}
				}
				else if( cmd==SCR_TRA_MOVEGOALPOS_SET) //★トレ★ゴールの位置設定
				{
					// Same as SCR_TRA_MOVEGOALPOS once the target is overwritten from buf[1] and
					// buf[2]; goalPos_.y_ is left as it was.
					goalPos_.x_ = buf[1];
					goalPos_.z_ = buf[2];

					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) ) 
					{
						script_.RemoveElementAt( 0 );
						continue;
					}
					else
					{
						//	ゴールポジションへ移動
						int speed = 50;
						bool avoid = false;
						if( tGroupArea_ != null && tGroupArea_.state_ != 12 )
						{
							speed += 10; // 小走り
							avoid = true; // 避ける
						}

						Move( goalPos_, -1, speed, avoid );
					}
				}
				else if( cmd==SCR_TRA_BALLPASS )	//★トレ★ボールパス
				{	
					// Pass drill: the ball is given pass data and released, then the kick
					// animation, an EXP payout on a draw under 8, a wait as long as the kick
					// animation, the return to animation 0 and a wait for the next ball are queued
					// in that order.
					TBall ball = tGroupArea_.GetBall( this, GB_TYPE_PASS );
					ball.SetPassDataTraining( this, GB_TYPE_PASS, false );

					ball.ReleaseBall( this );

					AddCommandChangeSeb( 1 );	//パス

					if( GameUtil.Random( TRAININT_PRIORITY_SUB ) < 8 )
					{
						AddCommandGetTPoint();	//★トレ★ポイント取得
					}

					AddCommandWait( SEB_H_KICK_ANIME[ SEB_H_KICK_ANIME.Length-1 ] );	// 待機時間
					AddCommandChangeSeb( 0 );	// アニメ終了
					AddCommandTrainingBallWait();	// ボール待ち

					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_BALLWAIT )	//★トレ★ボール待ち
				{	
					// Nothing happens until a ball with flag 8 overlaps the player; the ball is
					// then received and either fumbled on a draw under 10 or passed on after
					// Random(10) + 4 frames.
					TBall ball = tGroupArea_.GetBall( this, GB_TYPE_PASS_WAIT );
					if( BitUtil.Check( ball.flag_, 8 ) ) 
					{	// ボールが使用中・移動中

						int[] col1 = Player.udat_.GetCollisionData( 0, 0 );
						int[] col2 = Player.udat_.GetCollisionData( 1, 1 );
						if( GameUtil.ChRectHitRect( pos_.x_+col1[0], pos_.z_+col1[1], col1[2], col1[3],
									ball.pos_.x_+col2[0], ball.pos_.z_+col2[1], col2[2], col2[3], true ) )
						{	//★ボールをけった人が受け取る範囲に来たとし
							ball.ReceiveBall( this );
							if( GameUtil.Random( TRAININT_PRIORITY_SUB ) < 10 )
							{
								// Fumble: the ball is released with doubled receive_wait and
								// launched at speed 7 in a random direction at an upward angle of
								// Random(20) + 10 degrees, split by sines and cosines into v, vx
								// and vz; the player waits 14 frames, chases it, walks to its own
								// spot and faces the goal before passing.
								ball.ReleaseBall( this );
								ball.receive_wait *= 2;

								int dir = GameUtil.Random( 360 );
								int ang = GameUtil.Random( 20 )+10;
								float v = 7 * GameUtil.Sin( ang );
								float vx = 7 * GameUtil.Cos( ang ) * GameUtil.Cos( dir );
								float vz = 7 * GameUtil.Cos( ang ) * GameUtil.Sin( dir );
								ball.v_.Set( vx, v, vz );
								ball.a_.Set( 0, LIFT_AY, 0);

								AddCommandWait( 14 );	// 待機時間

								AddCommandTrainingBallChase();	// ボールを追いかける

								//次狙うゴールポジションへ短い距離移動
								int goal_pos_x = ( int )GameUtil.RateConvert( ( 10 + trainingId_[ TID_GROUP ] * 80 ), 0, 99, tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2, tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2, true );
								int goal_pos_z = ( int )tGroupArea_.centerPos_.z_;
								AddCommandTrainigMoveGoalPosSet( goal_pos_x, goal_pos_z ); // ★トレ★ゴールの位置設定

								//ゴールを見る
								int role = 1 + 2 * trainingId_[ TID_GROUP ];
								AddCommandChangeDirect( role );

								AddCommandWait( GameUtil.Random( 10 ) + 4 );	// 待機時間
								AddCommandTrainingBallKick();	// ボールキック
							}
							else
							{
								AddCommandWait( GameUtil.Random( 10 ) + 4 );	// 待機時間
								AddCommandTrainingBallKick();	// ボールキック
							}
							script_.RemoveElementAt( 0 );
							continue;
						}
					}
				}
				else if( cmd==SCR_TRA_BALLCHASE ) // ☆ボールを追いかける移動
				{
					// Walks toward the ball until their rectangles overlap; on overlap the ball is
					// received only when its flag 8 is set, otherwise the player stands still and
					// checks again next frame.
					TBall ball = tGroupArea_.GetBall( this, GB_TYPE_PASS_FAIL );
					int[] col1 = Player.udat_.GetCollisionData( 0, 0 );
					int[] col2 = Player.udat_.GetCollisionData( 1, 1 );
					if( GameUtil.ChRectHitRect( pos_.x_+col1[0], pos_.z_+col1[1], col1[2], col1[3],
								ball.pos_.x_+col2[0], ball.pos_.z_+col2[1], col2[2], col2[3], true ) )
					{	//★ボールをけった人が受け取る範囲に来たとし
						if( BitUtil.Check( ball.flag_, 8 ) ) 
						{	//	ボールが使用中・移動中
							ball.ReceiveBall( this );
							script_.RemoveElementAt( 0 );
							continue;
						}
					}
					else
					{
						Move( ball.pos_, -1 );
					}
				}
				else if(cmd==SCR_TRA_LIFTING) // ☆トレ☆リフティング
				{
					// Lift drill: each command schedules one touch. A draw under 10 turns it into
					// a drop; otherwise a second draw under 8 queues an EXP payout, so a drop
					// never pays out.
					TBall ball = tGroupArea_.GetBall( this, GB_TYPE_LIFTING );

					int lift_id = GameUtil.Random( 3 );

					if( GameUtil.Random( TRAININT_PRIORITY_SUB ) < 10 )
					{	//	リフティング失敗
						lift_id = LIFT_FAIL;
					}
					else if( GameUtil.Random( TRAININT_PRIORITY_SUB ) < 8 )
					{
						AddCommandGetTPoint();	//★トレ★ポイント取得
					}

					int flying_time = 10;

					if( lift_id != LIFT_FAIL )
					{
						// The flight time T comes from LIFTING_TIME[previous][next], and by solves
						// y0 + by*T + LIFT_AY*T*(T+1)/2 = target height, e.g. ball at 7, left then
						// right kick, T 24: by = 0 − (−0.45)*25/2 = 5.625. vx covers the
						// horizontal gap in T frames.
						flying_time = LIFTING_TIME[ buf[ 1 ] ][ lift_id ];
						float by = ( LIFTING_POS[ lift_id ].y_ - ball.pos_.y_ ) / flying_time - LIFT_AY * ( flying_time + 1 ) / 2;
						//	選手の位置と前の場所との差分で速度を求める
						float vx = ( LIFTING_POS[ lift_id ].x_ + pos_.x_ - ball.pos_.x_ ) / flying_time;
						ball.v_.Set( vx, by, 0 );
						ball.a_.Set( 0, LIFT_AY, 0 );
					}
					else
					{	//	リフティング失敗
						int dir = GameUtil.Random( 360 );
						int ang = GameUtil.Random( 60 ) - 45; // -45 <= ang < 15
						float v = 7 * GameUtil.Sin( ang );
						float vx = 7 * GameUtil.Cos( ang ) * GameUtil.Cos( dir );
						float vz = 7 * GameUtil.Cos( ang ) * GameUtil.Sin( dir );
						ball.v_.Set( vx, v, vz );
						ball.a_.Set( 0, LIFT_AY, 0 );
					}

					// For both kicks the queued steps add up to T + 5 frames before the next lift:
					// T − (K − 1) frames of wait, a turn, 5 frames, the kick animation for K − 1
					// frames and the return to animation 0, where K is the last SEB_H_KICK_ANIME
					// entry. The player faces 2 before a left kick and 1 before a right one.
					if( lift_id==LIFT_LEFTKICK )
					{
						AddCommandWait( flying_time - ( SEB_H_KICK_ANIME[ SEB_H_KICK_ANIME.Length-1 ] - 1) );	// 待機時間
						AddCommandChangeDirect( 2 );
						AddCommandWait( 5 );
						AddCommandChangeSeb( 1 );	// 始動キック
						AddCommandWait( SEB_H_KICK_ANIME[ SEB_H_KICK_ANIME.Length-1 ] - 1);	// 待機時間
						AddCommandChangeSeb( 0 );	// アニメ終了
						AddCommandLifting( lift_id );
					}
					else if( lift_id==LIFT_RIGHTKICK )
					{
						AddCommandWait( flying_time - ( SEB_H_KICK_ANIME[ SEB_H_KICK_ANIME.Length-1 ] - 1) );	// 待機時間
						AddCommandChangeDirect( 1 );
						AddCommandWait( 5 );
						AddCommandChangeSeb( 1 );	// 始動キック
						AddCommandWait( SEB_H_KICK_ANIME[ SEB_H_KICK_ANIME.Length-1 ] - 1);	// 待機時間
						AddCommandChangeSeb( 0 );	// アニメ終了
						AddCommandLifting( lift_id );
					}
					else if( lift_id==LIFT_HEAD )
					{
						// The header also totals T + 5 frames: T − 9 frames of wait, then flag 2
						// is off for the 14 frames before the next lift and back on after.
						AddCommandWait( flying_time - 14 + 5 );	// 待機時間
						AddCommandFlagOff( 2 );

						AddCommandWait( 14 );	// 待機時間
						AddCommandFlagOn( 2 );
						AddCommandLifting( lift_id );
					}
					else if( lift_id==LIFT_FAIL )
					{
						// Drop: the lifting flag is cleared and the ball released with doubled
						// receive_wait; the player waits 14 frames, chases it, walks to a
						// centre-line spot at rate SCR_TRA_SHOOT_GK + group * 40, i.e. 30 or 70,
						// and then resumes lifting facing direction 2.
						flag_ = BitUtil.Off( flag_, FLG_TRA_LIFTING);	//リフティングをやめて
						ball.ReleaseBall( this );
						ball.receive_wait *= 2;

						AddCommandWait( 14 );	// 待機時間
						AddCommandLiftingBallChase();	// ★トレ★リフティングしたやつを追いかける

						//次狙うゴールポジションへ短い距離移動
						int goal_pos_x = ( int )GameUtil.RateConvert( ( SCR_TRA_SHOOT_GK + trainingId_[ TID_GROUP ] * 40 ), 0, 99, tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2, tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2, true );
						int goal_pos_z = ( int )tGroupArea_.centerPos_.z_;
						AddCommandTrainigMoveGoalPosSet( goal_pos_x, goal_pos_z ); // ★トレ★ゴールの位置設定

						AddCommandFlagOn( FLG_TRA_LIFTING);	//リフティングにもどる
						AddCommandChangeDirect( 2 );
						AddCommandLifting( 0 );	// ボールに一番近い一番目をリフティング
					}
					
					// Lifting is removed on the frame it runs; the queued steps carry all the
					// timing.
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_LIFTING_BALLCHASE ) // ☆ボールリフティングを追いかける移動
				{
					TBall ball = tGroupArea_.GetBall( this, GB_TYPE_LIFTING_FAIL );
					int[] col1 = Player.udat_.GetCollisionData( 0, 0 );
					int[] col2 = Player.udat_.GetCollisionData( 1, 1 );
					if( GameUtil.ChRectHitRect( pos_.x_+col1[0], pos_.z_+col1[1], col1[2], col1[3],
								ball.pos_.x_+col2[0], ball.pos_.z_+col2[1], col2[2], col2[3], true ) )
					{	//★ボールをけった人が受け取る範囲に来たとし
						if( BitUtil.Check( ball.flag_, 8 ) ) 
						{	//	ボールが使用中・移動中
							ball.ReceiveBall( this );
							script_.RemoveElementAt( 0 );
							continue;
						}
					}
					else
					{
						Move( ball.pos_, -1 );
					}
				}
				else if( cmd==SCR_TRA_DRIBBLE ) // ☆トレ★ドリブル
				{
					// Dribble round four traPos_ corners with four waypoints each;
					// paramPhysical_[2] in 0..1000 blends the two CORN_AROUND_POS variants through
					// GameUtil.RateConvert, and the offset is added to corner dcorn with z negated
					// on odd corners so the path mirrors on that side.
					data.PlayerData d = apdat_.pData_[ pData_id_ ];
					int speed = d.paramPhysical_[ 2 ];
					float goal_vx = GameUtil.RateConvert( speed, 0, 1000, CORN_AROUND_POS[ dpoint ][ 0 ].x_, CORN_AROUND_POS[ dpoint ][ 1 ].x_, true );
					float goal_vz = GameUtil.RateConvert( speed, 0, 1000, CORN_AROUND_POS[ dpoint ][ 0 ].z_, CORN_AROUND_POS[ dpoint ][ 1 ].z_, true );
					goalPos_.Set( tGroupArea_.traPos_[ dcorn ] );
					goalPos_.x_ += goal_vx;
					if( dcorn%2==0 )
						goalPos_.z_ += goal_vz;
					else
						goalPos_.z_ += -goal_vz;

					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
					{	//★ゴールポジションに来たら
						// Each arrival advances dpoint; after point 3 it wraps to 0 and the next
						// corner begins, so a round is 16 waypoints. After the fourth corner the
						// ball is released with flag 1 set, an EXP payout and registration in
						// older_vec are queued, the player walks to two points GOAL_W past
						// traPos_[0] in z and then joins the waiting line.
						dpoint++;
						if( dpoint == CORN_AROUND_POS.Length )
						{
							dpoint = 0;
							dcorn++;
							if( dcorn == CORN_NUM )
							{
								TBall ball = tGroupArea_.GetBall( this, GB_TYPE_DRIBBLE_END );

								//	ボールを解放してうごかす
								ball.ReleaseBall( this );
								ball.flag_ = BitUtil.On( ball.flag_, 1 );

								AddCommandGetTPoint();	//★トレ★ポイント取得
								AddCommandDribbleOlderRegist(); // ★トレ★ドリブル送り込み

								AddCommandTrainigMoveGoalPosSet( ( int )( tGroupArea_.traPos_[ tGroupArea_.traPos_.Length - 1 ].x_ + CORN_LEN_X ),  ( int )( tGroupArea_.traPos_[ 0 ].z_ + GOAL_W ) );
								AddCommandTrainigMoveGoalPosSet( ( int )( tGroupArea_.traPos_[ 0 ].x_ - CORN_LEN_X ),  ( int )( tGroupArea_.traPos_[ 0 ].z_ + GOAL_W ) );
								AddCommandDribbleOlder(); // ★トレ★ドリブル送り込み
								script_.RemoveElementAt( 0 );
								continue;
							}
						}
					}
					else
					{
						Move( goalPos_, -1 );
					}
				}
				else if( cmd==SCR_TRA_DRIBBLE_OLDER ) // ☆トレ★ドリブル送り込み
				{
					// Waiting line shared through tGroupArea_.older_vec: index num puts the spot
					// CORN_LEN_X before traPos_[0] in x and num * 20 along z, e.g. num 2 waits 40
					// past traPos_[0].z. Only num 0 takes the ball, and only while trainingWait_
					// is 0 or less.
					int num = tGroupArea_.older_vec.IndexOf( this );

					goalPos_.Set( tGroupArea_.traPos_[ 0 ] );
					goalPos_.x_ -= CORN_LEN_X;
					goalPos_.z_ += num * CORN_LEN_X;

					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
					{	//★ゴールポジションに来たら待つにゃん

						//向きを変える
						direct_ = 2;

						if( num==0 && tGroupArea_.trainingWait_ <= 0 )
						{
							TBall ball = tGroupArea_.GetBall( this, GB_TYPE_DRIBBLE_OLDER );
							// With no ball available the method returns true at once and this
							// command stays queued to try again next frame; the finally block
							// still resets insertScriptIndex_.
							if( ball == null ) {
								return true;
							}

							ball.ReceiveBall( this );
							ball.flag_ = BitUtil.Off( ball.flag_, 1 );
							// Removing index 0 moves every other waiter up one place, so each
							// computes a closer spot on its next frame; trainingWait_ is set to 40
							// here, and the next start needs it at 0 or below.
							tGroupArea_.older_vec.RemoveElementAt( num );
							tGroupArea_.trainingWait_ = 40;

							// A new round starts from corner 0, point 0.
							dcorn = 0;
							dpoint = 0;

							AddCommandDribble(); // ★トレ★ドリブル

							script_.RemoveElementAt( 0 );
							continue;
						}
					}
					else
					{
						Move( goalPos_, -1 );
					}
				}
				else if( cmd==SCR_TRA_DRIBBLE_OLDERREGIST ) // ☆トレ★ドリブル送るやつをレジスト
				{
					tGroupArea_.older_vec.AddElement( this ); // レジスト

					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_SHOOT ) // ☆トレ★シュート
				{
					//シュートする
					TBall ball = tGroupArea_.GetBall( this, GB_TYPE_SHOOT );
					// Shoot drill: the ball is shot toward traPos_[2] and released, and the kicker
					// plays the kick animation, waits 6 frames, gets an EXP payout and joins the
					// shooting line.
					ball.SetShoot( this, tGroupArea_.traPos_[ 2 ] );
					ball.ReleaseBall( this );

					//始動キックする
					AddCommandChangeSeb( 1 );	//キック

					AddCommandWait( SEB_H_KICK_ANIME[ SEB_H_KICK_ANIME.Length-1 ] );	// 待機時間
					AddCommandChangeSeb( 0 );	// アニメ終了

					AddCommandWait( 6 );

					AddCommandGetTPoint();	//★トレ★ポイント取得

					AddCommandShootOlderRegist(); // ★トレ★シュート送り込み
					AddCommandShootOlder(); // ★トレ★シュート送り込み

					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_SHOOT_OLDER ) // ☆トレ★シュート送り込み
				{
					// Shooting line: the spot is traPos_[0] moved num * 20 back in x, e.g. num 3
					// waits 60 back. Waiters face direction 1, while the first faces 0 or 2
					// depending on whether traPos_[1] has a larger z than traPos_[0].
					int num = tGroupArea_.older_vec.IndexOf( this );
					
					goalPos_.Set( tGroupArea_.traPos_[ 0 ] );
					goalPos_.x_ -= num * CORN_LEN_X;

					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
					{	//★ゴールポジションに来たら待つにゃん

						//向きを変える
						direct_ = 1;
						if( num==0 )
						{	//	一人目だったら
							if( tGroupArea_.traPos_[ 1 ].z_ > tGroupArea_.traPos_[ 0 ].z_ )
							{
								direct_ = 0;
							}
							else
							{
								direct_ = 2;
							}
						}

						// The first waiter takes the ball once trainingWait_ is 0 or less, leaves
						// the line, sets the wait to 50, walks to traPos_[1], faces 0 for an even
						// area id or 2 for an odd one, waits 12 frames and shoots, which brings it
						// back into the line.
						if( num==0 &&
							tGroupArea_.trainingWait_ <= 0 )
						{
							TBall ball = tGroupArea_.GetBall( this, GB_TYPE_SHOOT_OLDER );
							ball.ReceiveBall( this );
							ball.flag_ = BitUtil.Off( ball.flag_, 1 );
							tGroupArea_.older_vec.RemoveElementAt( num );
							tGroupArea_.trainingWait_ = 50;

							//ポジション修正
							int role = 0;
							if( ( trainingId_[ TID_AREA ] % 2 ) == 1)
							{
								role = 2;
							}
							AddCommandTrainigMoveGoalPosSet( ( int )tGroupArea_.traPos_[ 1 ].x_, ( int )tGroupArea_.traPos_[ 1 ].z_ );
							AddCommandChangeDirect( role );

							AddCommandWait( 12 );
							AddCommandShoot(); // ★トレ★シュート

							script_.RemoveElementAt( 0 );
							continue;
						}
					}
					else
					{
						Move( goalPos_, -1 );
					}
				}
				else if( cmd==SCR_TRA_SHOOT_OLDERREGIST ) // ☆トレ★シュート送るやつをレジスト
				{
					tGroupArea_.older_vec.AddElement( this ); // レジスト
					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_SHOOT_GK ) // ☆★トレ★シュートGK★☆
				{
					//ゴールに向かってくるボールを判定
					for( int i = 0; i < tGroupArea_.tBallList_.Size(); i++ )
					{
						// Each ball in tBallList_ is checked in turn; balls for which
						// ChBallDirectHere is false are skipped.
						TBall ball = ( TBall )tGroupArea_.tBallList_.ElementAt( i );
						if( !ball.ChBallDirectHere( this ) )
						{
							continue;
						}

						//1秒以内における当たり判定
						int time = ball.GetToGoalLineTime( this );
						// A dive starts when GetToGoalLineTime is above 0 and below half of
						// SEB_H_SAVING_ANIME[0] in integer math, e.g. 15 gives 75 / 10 = 7, so
						// times 1 to 6.
						if( time > 0 &&
							time < SEB_H_SAVING_ANIME[ 0 ] * 5 / 10 )
						{	//入っていたらセービング

							// Flag 8 marks the dive; the animation switch and SCR_TRA_SHOOT_SAVING
							// are queued, and since SCR_CHANGE_SEB resets sebCnt_, the dive frames
							// count from that switch while seb_startPos keeps the take-off point
							// set here.
							flag_ = BitUtil.On( flag_, 8 );	// フラグON

							AddCommandChangeSeb( 14 );	// 飛び出しアニメ
							AddCommandTraSaving();
	
							seb_startPos.Set( pos_ );
							seb_v.y_ = GameUtil.SetVStop( 10 , SEB_H_SAVING_ANIME[ 0 ] / 2 );
							seb_ay = GameUtil.SetAStop( 10, SEB_H_SAVING_ANIME[ 0 ] / 2 );
							// Horizontal speed aims at ball.g1.x_ within half the first animation
							// entry and z speed is 0, so now_v is the absolute x speed; it is
							// scaled down to half of GetKeeperJampMax, e.g. 12 units over 6 frames
							// gives 2, which a cap of 1.5 cuts to 1.5. The facing test below uses
							// now_v from before the cap.
							seb_v.x_ = ( ball.g1.x_ - pos_.x_ ) / ( SEB_H_SAVING_ANIME[ 0 ] / 2 );
							seb_v.z_ = 0;
							float now_v = ( float )JMath.Sqrt( seb_v.x_ * seb_v.x_ + seb_v.z_ * seb_v.z_ );
							float max_v = ( data.PlayerData.GetKeeperJampMax( this ) )/ 2f;

							if( now_v > max_v )
							{	//ジャンプ力測定値内に収める
								seb_v.x_ = seb_v.x_ * max_v / now_v;
								seb_v.z_ = seb_v.z_ * max_v / now_v;
							}

							// Below 1.5 the keeper faces the field, 2 when tArea_.pId_ is 2 and 0
							// otherwise; faster dives face 3 toward negative x and 1 toward
							// positive x.
							if( now_v < 1.5f )
							{	// 1.5未満（正面飛）だったら、正面を向く
								if( tGroupArea_.tArea_.pId_ == 2 )
								{
									direct_ = 2;
								}
								else
								{
									direct_ = 0;
								}
							}
							else
							{	// 左右に飛んだら、飛んだ方向に合わせて向きを変える
								if( seb_v.x_ < 0 )
								{
									direct_ = 3;
								}
								else
								{
									direct_ = 1;
								}
							}
							script_.RemoveElementAt( 0 );
							// This break leaves only the ball loop: flag 8 is now set, so the walk
							// below is skipped, and the outer loop then ends the frame with the
							// dive queued for the next one.
							break;
						}
					}

					//	ボールと関係がなければ、ゴール前に向かう
					if( !BitUtil.Check( flag_ , 8 ))
					{
						// With no dive, the keeper walks to 30 in front of the goal-line centre
						// traPos_[2], toward negative z when tArea_.pId_ is 2, and faces the field
						// on arrival; this command stays queued until a dive starts.
						int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
						int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
						goalPos_.Set( tGroupArea_.traPos_[ 2 ] );
						if( tGroupArea_.tArea_.pId_ == 2 )
						{	// traPos_[ 2 ]はゴールラインの真ん中だから前に
							goalPos_.z_ += -30;
						}
						else
						{
							goalPos_.z_ += 30;
						}

						if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
						{
							if( tGroupArea_.tArea_.pId_ == 2 )
							{	//	正面を向く
								direct_ = 2;
							}
							else
							{
								direct_ = 0;
							}
						}
						else
						{
							Move( goalPos_, -1 );
						}
					}

				}
				else if( cmd==SCR_TRA_SHOOT_SAVING ) // ☆★トレ★シュートセービング★☆
				{
					//セービングしている最中にボールと当たり判定をしたら、弾く方向を変更も含める
					if( BitUtil.Check( flag_, 8 ) && !BitUtil.Check( flag_, 4 ) )
					{
						// While diving without flag 4, every ball heading here is checked for a
						// catch or deflection in CollisionSaving.
						for( int i = 0; i < tGroupArea_.tBallList_.Size(); i++ )
						{
							TBall ball = ( TBall )tGroupArea_.tBallList_.ElementAt( i );
							if( !ball.ChBallDirectHere( this ) )
							{
								continue;
							}

							CollisionSaving( ball );
						}
					}

					// Same dive arc as the SCR_SAVING branch.
					if( sebCnt_ < SEB_H_SAVING_ANIME[0] )
					{	// 飛び出して
						pos_.x_	= seb_startPos.x_ + seb_v.x_ * sebCnt_;
						pos_.z_	= seb_startPos.z_ + seb_v.z_* sebCnt_;
						pos_.y_	= seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * ( sebCnt_ + 1 ) / 2;
					}
					else
					{	// ピーク時間以後は、スライディング状態
						pos_.x_	= seb_startPos.x_ + seb_v.x_ * SEB_H_SAVING_ANIME[0] + seb_v.x_ / 3 * ( sebCnt_ - SEB_H_SAVING_ANIME[0] );
						pos_.z_	= seb_startPos.z_ + seb_v.z_ * SEB_H_SAVING_ANIME[0] + seb_v.z_ / 3 * ( sebCnt_ - SEB_H_SAVING_ANIME[0] );
						pos_.y_	= seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * ( sebCnt_ + 1 ) / 2;
						if( pos_.y_ < 0 ) {
							pos_.y_ = 0;
						}
					}

				//	ボールをもたせているか
					TBall have_ball = null;
					// With flag 4 set, the loop stops at the ball whose t_owner_ has this player's
					// TID_ID, and that ball is released when the dive ends.
					if( BitUtil.Check( flag_, 4 ) )
					{
						for( int i = 0; i < tGroupArea_.tBallList_.Size(); i++ )
						{
							have_ball = ( TBall )tGroupArea_.tBallList_.ElementAt( i );
							if( have_ball.t_owner_ != null )
							{
								if( have_ball.t_owner_.trainingId_[ TID_ID ] == trainingId_[ TID_ID ] )
								{	//	ボールをもっていた
									break;
								}
							}
						}
					}

					// On the last animation entry the keeper gets an EXP payout, drops the held
					// ball, clears flag 8, returns to animation 0 and goes back to
					// SCR_TRA_SHOOT_GK.
					if( sebCnt_ >= SEB_H_SAVING_ANIME[ SEB_H_SAVING_ANIME.Length - 1 ] )
					{	// セブン終了
						AddCommandGetTPoint();	//★トレ★ポイント取得

						if( have_ball != null )
						{
							have_ball.ReleaseBall( this );
						}
						flag_ = BitUtil.Off( flag_, 8 );	// フラグOFF

						AddCommandChangeSeb( 0 );	// アニメ終了
						AddCommandShootGK();

						script_.RemoveElementAt( 0 );
						continue;
					}
				}
				else if( cmd==SCR_TRA_RUNNING_REGIST ) // ☆トレ★走り始め
				{
					// Running laps: seb_ 10 is set, then the position is classed against the
					// court, pt for x (0 before the left edge, 1 inside, 2 at or past the right
					// edge) and pw for z (0 at or past the +z edge, 1 inside, 2 before the −z
					// edge).
					seb_ = 10;

					//★　選手の位置取得　★
					int pt = 0;
					int pw = 0;
					if( pos_.x_ >= tGroupArea_.centerPos_.x_+tGroupArea_.coatW_/2 )
					{	// ゴールラインを抜けたところ
						pt = 2;
					}
					else if( pos_.x_ > tGroupArea_.centerPos_.x_-tGroupArea_.coatW_/2 )
					{	// ゴールラインより手前
						pt = 1;
					}
					else
					{	// さらに手前
						pt = 0;
					}

					//	右側か左側か
					if( pos_.z_ >= tGroupArea_.centerPos_.z_+tGroupArea_.coatH_/2 )
					{	// 右側
						pw = 0;
					}
					else if( pos_.z_ > tGroupArea_.centerPos_.z_-tGroupArea_.coatH_/2 )
					{	// 中央
						pw = 1;
					}
					else
					{	// 左側
						pw = 2;
					}

					// goalPos_ is the position clamped onto the court rectangle, so a player
					// already inside gets its own position and arrives at once.
					if( pt == 0 )
					{
						goalPos_.x_ = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
					}
					else if( pt == 1 )
					{
						goalPos_.x_ = pos_.x_;
					}
					else
					{
						goalPos_.x_ = tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2;
					}

					if( pw == 0 )
					{
						goalPos_.z_ = tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2;
					}
					else if( pw == 1 )
					{
						goalPos_.z_ = pos_.z_;
					}
					else
					{
						goalPos_.z_ = tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2;
					}

					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
					{	//★ゴールポジションに来たら
						// message = pt + pw * 3 picks the first corner from the side the player is
						// on, e.g. past the right edge and inside in z gives 2 + 3 = 5, corner 1;
						// 4, inside the court, picks a random corner.
						int message =  pt + pw * 3;
						int run_next_point = 0;
						if( message == 0x01 || message == 0x02 )
						{
							run_next_point = 0;
						}
						else if( message == 0x00 || message == 0x03 )
						{
							run_next_point = 3;
						}
						else if( message == 0x06 || message == 0x07 )
						{
							run_next_point = 2;
						}
						else if( message == 0x08 || message == 0x05 )
						{
							run_next_point = 1;
						}
						else 
						{
							run_next_point = GameUtil.Random( CORN_NUM );
						}

						//順番に動くように目的地設定
						if( run_next_point == 0 )
						{
							// The queued walk goes to the court edge on the way to that corner: 0
							// and 2 keep x and go to the +z or −z edge, 1 and 3 keep z and go to
							// the right or left edge.
							AddCommandTrainigMoveGoalPosSet( ( int )pos_.x_, ( int )( tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2 ));
						}
						else if( run_next_point == 1 )
						{
							AddCommandTrainigMoveGoalPosSet( ( int )( tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2 ), ( int )pos_.z_ );
						}
						else if( run_next_point == 2 )
						{
							AddCommandTrainigMoveGoalPosSet( ( int )pos_.x_, ( int )( tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2 ));
						}
						else if( run_next_point == 3 )
						{
							AddCommandTrainigMoveGoalPosSet( ( int )( tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2 ), ( int )pos_.z_ );
						}
						AddCommandRunning( run_next_point ); // ★トレ★走る

						script_.RemoveElementAt( 0 );
						continue;
					}
					else
					{
						Move( goalPos_, -1 );
					}
				}
				else if( cmd==SCR_TRA_RUNNING ) // ☆トレ★走る
				{
					//	目的の角を設定
					if( buf[1] == 0 )
					{
						// Corners: 0 is (left, +z), 1 (right, +z), 2 (right, −z) and 3 (left, −z).
						goalPos_.x_ = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
						goalPos_.z_ = tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2;
					}
					else if( buf[1] == 1 )
					{
						goalPos_.x_ = tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2;
						goalPos_.z_ = tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2;
					}
					else if( buf[1] == 2 )
					{
						goalPos_.x_ = tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2;
						goalPos_.z_ = tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2;
					}
					else if( buf[1] == 3 )
					{
						goalPos_.x_ = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
						goalPos_.z_ = tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2;
					}

					int[] colPlayer = Player.udat_.GetCollisionData( 0, 5 );
					int[] colGoalPos = Player.udat_.GetCollisionData( 1, 5 );
					if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
															goalPos_.x_+colGoalPos[0], goalPos_.z_+colGoalPos[1], colGoalPos[2], colGoalPos[3], true ) )
					{	//★角に来たら次の角へ
						// On arrival the next corner is buf[1] − 1, with +4 keeping it
						// non-negative, so the lap runs 0, 3, 2, 1, 0 and pays EXP at each corner;
						// the command requeues itself with no end.
						int next_point = ( buf[1] - 1 + 4 ) % 4;
						AddCommandGetTPoint();	//★トレ★ポイント取得
						AddCommandRunning( next_point ); // ★トレ★走る

						script_.RemoveElementAt( 0 );
						continue;
					}
					else
					{
						Move( goalPos_, -1 );
					}
				}
				else if( cmd==SCR_TRA_GET_TPOINT ) // ☆トレ★ポイント取得
				{	
					// Stocked EXP is paid through UpdateStockExp; the EXP effect is shown only for
					// a positive amount, and the level-up effect when lv_ changed during the call.
					data.PlayerData d = apdat_.pData_[ pData_id_ ];
					int old_lv = d.lv_;

					int exp = d.UpdateStockExp();
					if( exp > 0 ) {
						apdat_.AddEffectExpUp( trainingId_[ TID_ID ], exp ); // EXP上昇エフェクト
					}

					if( old_lv != d.lv_ ) { // レベルが上がっていたら
						apdat_.AddEffectLvUp( AppData.EFF_EXPUP_TIME[ 1 ], trainingId_[ TID_ID ] );
					}

					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_TENANT_IN ) // ☆店子育成入店
				{	
					flag_ = BitUtil.On( flag_, 1 );
					udat_.SetTenantIn( this );

					script_.RemoveElementAt( 0 );
					continue;
				}
				else if( cmd==SCR_TRA_SVISOR_ACT ) // ★トレ★店子の監督のコマンド
				{	
					// The supervisor wanders: one draw sets both x and z through
					// GameUtil.RateConvert between MOVE_POINT[8] and MOVE_POINT[9], then it waits
					// 25 + Random(30) frames, on a draw under 30 turns to a random direction and
					// waits again, and queues this command anew.
					int rnd = GameUtil.Random( TRAININT_PRIORITY_SUB );
					float x = GameUtil.RateConvert( rnd, 0, 99, MapMain.MOVE_POINT[8].x_, MapMain.MOVE_POINT[9].x_, true );
					float z = GameUtil.RateConvert( rnd, 0, 99, MapMain.MOVE_POINT[8].z_, MapMain.MOVE_POINT[9].z_, true );
					AddCommandTrainigMoveGoalPosSet( ( int )x, ( int )z ); // ★トレ★ゴールの位置設定
					AddCommandWait( 25 + GameUtil.Random( 30 ) );	// 待機時間
					if( GameUtil.Random( TRAININT_PRIORITY_SUB ) < 30 )
					{
						AddCommandChangeDirect( GameUtil.Random( 4 ) );	// 向き変更
						AddCommandWait( 20 + GameUtil.Random( 10 ) );	// 待機時間
					}
					AddCommandSvisorAct();	//監督のコマンドを選択する

					script_.RemoveElementAt( 0 );
					continue;
				}
			}
			finally
			{
				insertScriptIndex_ = -1;			
			}
			break;
		}

		// true is returned only from the dribble-line branch when no ball is available; every
		// other exit returns false.
		return false;
	}

	/// <summary>
	/// Both counters advance before Script, so commands see this frame's sebCnt_; the modulo wraps
	/// them to 0 when they reach int.MaxValue instead of overflowing. screen_pos_ is refreshed
	/// after Script from the moved position.
	/// </summary>
	public void Update_trainings()
	{
		frame_		= (frame_ + 1) % int.MaxValue;
		sebCnt_	= (sebCnt_ + 1) % int.MaxValue;

		// スクリプト処理
		Script();

		// スクリーン座標更新
		Camera.ConvertGlobalToScreen( pos_, screen_pos_ );
	}
	
	/// <summary>
	/// Queues drawing requests through apdat_.InsertGameObject rather than drawing with g: a
	/// shadow, an extra sprite while sliding, then the player sprite, all with priority prio from
	/// the shadow's camera y + 1.
	/// </summary>
	public void Draw_training(Graphics g)
	{
		// 遠くにいる場合は無視
		if( BitUtil.Check( flag_, 1 ) )
		{
			// Flag 1 hides the player; it is set by waits with buf[2] == 1 and by entering the
			// tenant.
			return;
		}
		
		// camera_pos and the static buffers are overwritten on each call, so their contents hold
		// only until the next player is drawn.
		Camera.ConvertGlobalToCamera( pos_, camera_pos );

		shadowPos_.x_ = pos_.x_;
		shadowPos_.z_ = pos_.z_;
		Camera.ConvertGlobalToCamera( shadowPos_, camera_pos_shadow );
		// Culled when the 14 by 20 box above the feet, centred on camera x, misses the view
		// rectangle.
		if( !GameUtil.ChRectHitRect( camera_pos[ 0 ]-7,
									  camera_pos[ 1 ]-20,
									  14, 20,
									  form.GameForm.VIEW_X, form.GameForm.VIEW_Y,
									  form.GameForm.VIEW_W, form.GameForm.VIEW_H, false ) ) {
			return;
		}
		
		int prio = camera_pos_shadow[ 1 ] + 1;
		bool game = false;
		int S_SEB_L_STAND_Y_OFFSET = 1;
		// For seb_ 11 the shadow gets no y offset instead of 1.
		if( seb_ == 11 )
		{
			S_SEB_L_STAND_Y_OFFSET = 0; //空中で影をさすように
		}
		apdat_.InsertGameObject( 8, 0, prio, 2, 0, 4, camera_pos_shadow[ 0 ], camera_pos_shadow[ 1 ]+S_SEB_L_STAND_Y_OFFSET, game, ( int )0 );
		if( seb_ == 5 )
		{	//スライディングは影と少しづらして表示する
			// The sliding sprite sits at the take-off point seb_startPos with frame sebCnt_ / 3
			// and is drawn only for frames 0 to 2, i.e. sebCnt_ 0 to 8.
			int anime = sebCnt_/3; //３フレームで１コマ進んでいってる
			//	さらにスライディング終了１２フレームを超えてはいけない
			if( anime < 3 )
			{
				Camera.ConvertGlobalToCamera( seb_startPos, camera_pos_sliding );
				apdat_.InsertGameObject( 8, 0, prio, 10, 7, anime, camera_pos_sliding[ 0 ], camera_pos_sliding[ 1 ]+S_SEB_L_STAND_Y_OFFSET, game, ( int )0 );
			}
		}

		int draw_param = SetDrawParam( seb_, -1 );
		apdat_.InsertGameObject( 2, trainingId_[TID_ID],
								prio, 0, 0, 0, camera_pos[ 0 ], camera_pos[ 1 ],
								game, ( int )draw_param );
	}

	/// <summary>
	/// 店子の監督の描画
	/// </summary>
	public void Draw_svisor(Graphics g)
	{
		// 遠くにいる場合は無視
		if( BitUtil.Check( flag_, 1 ) )
		{
			// Matches Draw_training except that the shadow always gets offset 1, no sliding sprite
			// is drawn, object type 3 is used and the face and body images go into SetDrawParam.
			return;
		}
		
		Camera.ConvertGlobalToCamera( pos_, camera_pos );

		shadowPos_.x_ = pos_.x_;
		shadowPos_.z_ = pos_.z_;
		Camera.ConvertGlobalToCamera( shadowPos_, camera_pos_shadow );
		if( !GameUtil.ChRectHitRect( camera_pos[ 0 ]-7,
									  camera_pos[ 1 ]-20,
									  14, 20,
									  form.GameForm.VIEW_X, form.GameForm.VIEW_Y,
									  form.GameForm.VIEW_W, form.GameForm.VIEW_H, false ) ) {
			return;
		}
		
		int prio = camera_pos_shadow[ 1 ] + 1;
		bool game = false;
		int S_SEB_L_STAND_Y_OFFSET = 1;
		apdat_.InsertGameObject( 8, 0, prio, 2, 0, 4, camera_pos_shadow[ 0 ], camera_pos_shadow[ 1 ]+S_SEB_L_STAND_Y_OFFSET, game, ( int )0 );

		int draw_param = SetDrawParam( faceImg_, bodyImg_, seb_, -1 );
		apdat_.InsertGameObject( 3, trainingId_[TID_ID],
								prio, 0, 0, 0, camera_pos[ 0 ], camera_pos[ 1 ],
								game, ( int )draw_param );
	}

	/// <summary>
	/// ★トレ★セービング中にボールと当たっていたら、キャッチかはじく
	/// tball：当たり判定を取るボール
	/// </summary>
	public void CollisionSaving( TBall tball )
	{
		// Acts only while the rectangles overlap and flag 8 is set. Random(3) picks: 2 catches the
		// ball, 1 deflects it hard, anything else deflects it softly. Each deflection receives
		// then releases the ball so it is free again, then sets horizontal speed _r at angle ang
		// and a vertical arc from SetVStop and SetAStop with _v and _t.
		int[] colPlayer = Player.udat_.GetCollisionData( 0, 0 );
		int[] colBall = Player.udat_.GetCollisionData( 1, 1 );
		if( GameUtil.ChRectHitRect( pos_.x_+colPlayer[0], pos_.z_+colPlayer[1], colPlayer[2], colPlayer[3],
							tball.pos_.x_+colBall[0], tball.pos_.z_+colBall[1], colBall[2], colBall[3], true ) &&
			BitUtil.Check( flag_, 8 ) )
		{	//セービング中に当たっていたら
			int rnd = GameUtil.Random( 3 );
			//	セブンの動き
			if( rnd==2 )
			{	//	ボールキャッチ
				tball.v_.Set( 0, 0, 0 );
				tball.ReceiveBall( this );			
			}
			else if( rnd==1 )
			{	//	ボールをはじく
				// Hard deflection: ang is Random(180) plus 180 per team_id_ and speed 5 to 10 from
				// one draw, while a second draw sets both height and air time, so a higher bounce
				// also lasts longer.
				int ang = GameUtil.Random( 180 ) + team_id_ * 180;
				float _r = GameUtil.RateConvert( GameUtil.Random( TRAININT_PRIORITY_SUB ), 0, TRAININT_PRIORITY_SUB-1, 5f, 10f, true );
				int max = GameUtil.Random( TRAININT_PRIORITY_SUB );
				float _v = GameUtil.RateConvert( max, 0, TRAININT_PRIORITY_SUB-1, 5, 20, true );				// 打ち上げ高さ：5～20
				int _t = GameUtil.RateConvert( max, 0, TRAININT_PRIORITY_SUB-1, 5, 10, true );				// 滞空時間
				tball.ReceiveBall( this );
				tball.ReleaseBall( this );
				tball.v_.Set( _r * GameUtil.Cos( ang ), 0, _r * GameUtil.Sin( ang ) );
				tball.v_.y_ = GameUtil.SetVStop( _v, _t );
				tball.a_.y_ = GameUtil.SetAStop( _v, _t );
			}
			else
			{	//	ボールを弱くはじく
				// Soft deflection: ang is Random(90) + 45 plus 180 when team_id_ is 0, the
				// opposite half-turn offset from the hard case, with speed 2.5 to 5.
				int ang = GameUtil.Random( 90 ) + 45 + ( 1 - team_id_ ) * 180;
				float _r = GameUtil.RateConvert( GameUtil.Random( TRAININT_PRIORITY_SUB ), 0, TRAININT_PRIORITY_SUB-1, 2.5f, 5f, true );
				int max = GameUtil.Random(TRAININT_PRIORITY_SUB );
				float _v = GameUtil.RateConvert( max, 0, TRAININT_PRIORITY_SUB-1, 2, 10, true );				// 打ち上げ高さ：2～10
				int _t = GameUtil.RateConvert( max, 0, TRAININT_PRIORITY_SUB-1, 5, 10, true );				// 滞空時間
				tball.ReceiveBall( this );
				tball.ReleaseBall( this );
				tball.v_.Set( _r * GameUtil.Cos( ang ), 0, _r * GameUtil.Sin( ang ) );
				tball.v_.y_ = GameUtil.SetVStop( _v, _t );
				tball.a_.y_ = GameUtil.SetAStop( _v, _t );
			}
		}
	}

	/// <summary>
	/// トレで使うのでシャットダウンする
	/// </summary>
	public void EndTrainingScript()
	{
		// The destination is set before ClearScript, because SCR_TRA_MOVEGOALPOS walks to the
		// goalPos_ already stored. In tenant mode 4 the player stays put; otherwise it goes to a
		// random point within 10% of the court width and 5% of its height around the centre.
		int rnd_x = GameUtil.Random( TRAININT_PRIORITY_SUB );
		int rnd_z = GameUtil.Random( TRAININT_PRIORITY_SUB );
		if( tGroupArea_.tArea_.tMode_==4 )
		{	//	店子育成の場合は固定
			goalPos_.x_ = pos_.x_;
			goalPos_.z_ = pos_.z_;
		}
		else
		{
			goalPos_.x_ = GameUtil.RateConvert( ( float )rnd_x, 0, 99, 				tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ * 10 / 100, 		tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ * 10 / 100, true );
			goalPos_.z_ = GameUtil.RateConvert( ( float )rnd_z, 0, 99, 				tGroupArea_.centerPos_.z_ 	 + tGroupArea_.coatH_ *  5 / 100, 		tGroupArea_.centerPos_.z_ 		  - tGroupArea_.coatH_ *  5 / 100, true );
		}
		ClearScript();
		AddCommandChangeSeb( 0 );	// 何もしない状態に
		AddCommandFlagOn( 2 );
		AddCommandTrainigMoveGoalPos( );							// ★トレ★ゴールの位置まで移動
	}

	/// <summary>
	/// 機種変換等でそのまま現在位置に止める
	/// </summary>
	public void StopTraining()
	{
		// Halts at once without walking: animation 0, flags 12 off, flag 2 on, dropped to the
		// ground and the queue cleared, so no dive or lift goes on.
		seb_ = 0;
		flag_ = BitUtil.Off( flag_, 12 );
		flag_ = BitUtil.On( flag_, 2 );
		if( pos_.y_ > 0 ) {
			pos_.y_ = 0;
		}
		ClearScript();
	}

	//	入店待ちカウント
	public int useTenantCnt_;

	//	トレ用
	public TGroupArea tGroupArea_;		// TGroupAreaのコピー
	/// <summary>
	/// trainingId_[TID_ID] identifies the player to effects, drawing and the ball ownership check
	/// in the dive branch.
	/// </summary>
	public int[] trainingId_;			// IDリスト
	public int[] oldTrainingId_;		// 古いIDリスト
	public int trainingPriority_;		// トレ優先度

	//★トレ★コーナー関係
	public int dcorn;					// 現在のコーナー
	/// <summary>
	/// During a round dcorn (0 to CORN_NUM − 1) picks the traPos_ corner and dpoint (0 to 3) the
	/// CORN_AROUND_POS waypoint; both are saved by Serialize and reset to 0 when a player takes the
	/// ball from the line.
	/// </summary>
	public int dpoint;					// コーナー周りのポイント
}
}
