/*
 * Holds one player's save state for a coin-and-bank game and mirrors it to PlayerPrefs under
 * string keys; keys ending in an underscore get an index appended, one entry per coin slot,
 * passbook line or reminder. LoadData rebuilds every field from PlayerPrefs, while the setter and
 * Save* methods each write back one piece, and Save flushes them to disk. AddBalance raises
 * bank_balance, and LevelUp then compares it with next_balance, which SetNextBalance derives from
 * Level. Each level grants one reminder_point, and the Status*Plus methods spend these on upgrades
 * and refresh the upgrade buttons held by Manager.gm. GetCoinType draws a denomination from the
 * tCOIN_PER row chosen by status.coin_per.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Data
{

	//const
	public const string ID_COIN_STATE		= "CoinState_";				//コインの現在のステータス
	public const string ID_COIN_REMINDER_COUNT	= "CoinReminderCount";	//コイン入金までの猶予個数
	public const string ID_COIN_REMINDER_TIME	= "CoinReminderTime_";	//コイン入金までの猶予時間

	public const string  ID_PASSBOOK_STATE_COUNT	= "PassbookStateCount";			//通帳の表示限度枚数
	public const string  ID_PASSBOOK_STATE_PAGE		= "PassbookStatePAGE";			//通帳に書き込める行数
	public const string  ID_PASSBOOK_STATE_TIME		= "PassbookStateData_";			//通帳の取引日
	public const string  ID_PASSBOOK_STATE_TYPE		= "PassbookStateType_";			//通帳の入金種別
	public const string  ID_PASSBOOK_STATE_DEPOSIT	= "PassbookStateDeposit_";			//通帳の入金額
	public const string  ID_PASSBOOK_STATE_BALANCE	= "PassbookStateBalance_";			//通帳の残額

	private const string ID_PREV_SYSTEM_TIME		= "PrevSystemTime";		//システム時間
	private const string ID_RECEIVE_MONEY_TIME		= "ReceiveMoneyTime";	//入金速度
	private const string ID_RECEIVE_MONEY_COUNT		= "ReceiveMoneyCount";	//入金回数

	public const string ID_STOC_COIN				= "IDStocCoin";				//ストックのコイン

	public const string ID_STATE_COIN_COUNT			= "StatusCoinCount";		//コイン枚数強化レベル
	public const string ID_STATE_COIN_TIME			= "StatusCoinTime";			//コイン入金までの猶予時間強化レベル
	public const string ID_STATE_COIN_PER			= "StatusCoinPer";			//コイン確率強化レベル
	public const string ID_STATE_INTREST_TIMING		= "StatusIntrestTiming";	//利子回数強化レベル
	public const string ID_STATE_INTREST_PER		= "StatusIntrestPer";		//利子倍率強化レベル
	public const string ID_GAME_LEVEL				= "GameLevel";				//ゲームレベル
	public const string ID_GAME_POINT				= "GamePoint";				//ポイント

	public const string ID_VIDEO_COUNT				= "VideoCount";				//ビデオ回数
	public const string ID_WATCHED_VIDEO			= "WatchedVideo";			//ビデオ見た

	public const string ID_INTERSTITIAL_COUNT		= "InterstitialCount";		//インタースティシャル回数

	public const string ID_BANK_BALANCE				= "BankBalance";			//預金残高

	public int 		video_count;
	public int 		watched_video;
	public int 		interstitial_count;
	public bool 	interstitial_ON;

	public int		line_number;
	public string	line_time;
	public int		line_deposit;
	public int		line_balance;
	public string	line_mark;

	public Vector3	pig_pos;

	public const int YES				= 1;		//はい
	public const int NO					= 0;		//いいえ

	public enum eCoinType{
		UNUSED = -1,
		Coin_1 = 0,
		Coin_5,
		Coin_10,
		Coin_50,
		Coin_100,
		Coin_500,
		Max
	}

	/// <summary>
	/// Indexed by eCoinType value, so Coin_1 maps to 1 and Coin_500 maps to 500; UNUSED and Max
	/// have no entry here.
	/// </summary>
	public int[] money_value = new int[]{//コインにすると円になる
		1,
		5,
		10,
		50,
		100,
		500
	};

	//コインが出る確率(床大将)
	public readonly static int[,] tCOIN_PER = new int[,] {
		{100,0,0,0,0,0},
		{99,1,0,0,0,0},
		{98,2,0,0,0,0},
		{97,3,0,0,0,0},
		{96,4,0,0,0,0},
		{95,5,0,0,0,0},
		{94,6,0,0,0,0},
		{93,7,0,0,0,0},
		{92,8,0,0,0,0},
		{91,9,0,0,0,0},
		{90,10,0,0,0,0},
		{89,10,1,0,0,0},
		{88,10,2,0,0,0},
		{87,10,3,0,0,0},
		{86,10,4,0,0,0},
		{85,10,5,0,0,0},
		{84,10,6,0,0,0},
		{83,10,7,0,0,0},
		{82,10,8,0,0,0},
		{81,10,9,0,0,0},
		{80,10,10,0,0,0},
		{79,11,10,0,0,0},
		{78,12,10,0,0,0},
		{77,13,10,0,0,0},
		{76,14,10,0,0,0},
		{75,15,10,0,0,0},
		{74,16,10,0,0,0},
		{73,17,10,0,0,0},
		{72,18,10,0,0,0},
		{71,19,10,0,0,0},
		{70,20,10,0,0,0},
		{69,20,10,1,0,0},
		{68,20,10,2,0,0},
		{67,20,10,3,0,0},
		{66,20,10,4,0,0},
		{65,20,10,5,0,0},
		{64,20,10,6,0,0},
		{63,20,10,7,0,0},
		{62,20,10,8,0,0},
		{61,20,10,9,0,0},
		{60,20,10,10,0,0},
		{59,20,11,10,0,0},
		{58,20,12,10,0,0},
		{57,20,13,10,0,0},
		{56,20,14,10,0,0},
		{55,20,15,10,0,0},
		{54,20,16,10,0,0},
		{53,20,17,10,0,0},
		{52,20,18,10,0,0},
		{51,20,19,10,0,0},
		{50,20,20,10,0,0},
		{49,20,20,10,1,0},
		{48,20,20,10,2,0},
		{47,20,20,10,3,0},
		{46,20,20,10,4,0},
		{45,20,20,10,5,0},
		{44,20,20,10,6,0},
		{43,20,20,10,7,0},
		{42,20,20,10,8,0},
		{41,20,20,10,9,0},
		{40,20,20,10,10,0},
		{39,20,20,11,10,0},
		{38,20,20,12,10,0},
		{37,20,20,13,10,0},
		{36,20,20,14,10,0},
		{35,20,20,15,10,0},
		{34,20,20,16,10,0},
		{33,20,20,17,10,0},
		{32,20,20,18,10,0},
		{31,20,20,19,10,0},
		{30,20,20,20,10,0},
		{29,20,20,20,10,1},
		{28,20,20,20,10,2},
		{27,20,20,20,10,3},
		{26,20,20,20,10,4},
		{25,20,20,20,10,5},
		{24,20,20,20,10,6},
		{23,20,20,20,10,7},
		{22,20,20,20,10,8},
		{21,20,20,20,10,9},
		{20,20,20,20,10,10},
		{19,20,20,20,11,10},
		{18,20,20,20,12,10},
		{17,20,20,20,13,10},
		{16,20,20,20,14,10},
		{15,20,20,20,15,10},
		{14,20,20,20,16,10},
		{13,20,20,20,17,10},
		{12,20,20,20,18,10},
		{11,20,20,20,19,10},
		{10,20,20,20,20,10},
		{10,19,20,20,20,11},
		{10,18,20,20,20,12},
		{10,17,20,20,20,13},
		{10,16,20,20,20,14},
		{10,15,20,20,20,15},
		{10,14,20,20,20,16},
		{10,13,20,20,20,17},
		{10,12,20,20,20,18},
		{10,11,20,20,20,19},
		{10,10,20,20,20,20},
		{10,10,19,20,20,21},
		{10,10,18,20,20,22},
		{10,10,17,20,20,23},
		{10,10,16,20,20,24},
		{10,10,15,20,20,25},
		{10,10,14,20,20,26},
		{10,10,13,20,20,27},
		{10,10,12,20,20,28},
		{10,10,11,20,20,29},
		{10,10,10,20,20,30},
		{10,10,10,19,21,30},
		{10,10,10,18,22,30},
		{10,10,10,17,23,30},
		{10,10,10,16,24,30},
		{10,10,10,15,25,30},
		{10,10,10,14,26,30},
		{10,10,10,13,27,30},
		{10,10,10,12,28,30},
		{10,10,10,11,29,30},
		{10,10,10,10,30,30},
		{10,10,10,10,29,31},
		{10,10,10,10,29,32},
		{10,10,10,10,27,33},
		{10,10,10,10,26,34},
		{10,10,10,10,25,35},
		{10,10,10,10,24,36},
		{10,10,10,10,23,37},
		{10,10,10,10,22,38},
		{10,10,10,10,21,39},
		{10,10,10,10,20,40},
		{10,10,10,10,19,41},
		{10,10,10,10,18,42},
		{10,10,10,10,17,43},
		{10,10,10,10,16,44},
		{10,10,10,10,15,45},
		{10,10,10,10,14,46},
		{10,10,10,10,13,47},
		{10,10,10,10,12,48},
		{10,10,10,10,11,49},
		{10,10,10,10,10,50},
	};

	/// <summary>
	/// Upgrade levels bought with reminder_point; each field is read and written under its own
	/// ID_STATE_* key.
	/// </summary>
	[System.Serializable]
	public class Status{
		public int coin_count;			//コイン(枚数)
		public float coin_time;			//コイン(入金時間)
		public int coin_per;			//コイン(レベル＋１=確立表)
		/// <summary>
		/// Starts at the maximum because upgrading lowers it, so each purchase means fewer deposits
		/// are needed before interest.
		/// </summary>
		public int interest_timing	= INTREST_TIMING_MAX;		//利子（入金回数）
		public float interest_per	= INTREST_PER_MIN;			//利子（％）
	}
	public Status status;				//強化ステータス


	// 取引履歴の表現場所をわかりやすくしておきたいため、class作っておきます。
	[System.Serializable]
	public class Passbook{
		public int count;				//枚数
		public int page;				//行
		public List<Line> line_list;	//行リスト

		public Passbook(){
		}

		/// <summary>
		/// Appends at the end only; line_list must already exist, which LoadData ensures by
		/// creating it before any lines are added.
		/// </summary>
		public void AddLine( string date, Line.eTYPE type, int deposit, long balance ){
			Line l			= new Line();
			l.date			= date;
			l.type			= type;
			l.deposit 		= deposit;
			l.balance 		= balance;
			line_list.Add(l);
		}

		public void UpdateLine(){
			// Once more than BANKBOOK_LINE_MAX lines are held, BANKBOOK_LINE_MAX lines are removed
			// from the front, oldest first; with 23 lines, 1 remains.
			if( line_list.Count > BANKBOOK_LINE_MAX ){
				//表示制限を超えていたら、古い記録を削除
				for( int i = 0; i < BANKBOOK_LINE_MAX; i++ ){
					line_list.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Advances one row; e.g. page 20 becomes 21, which is past PAGE_MAX, so page wraps to 1
		/// and count rises by one, never beyond BANK_COUNT_MAX.
		/// </summary>
		public void UpdataPage(){
			page++;
			if( page > PAGE_MAX ){
				//改ページ
				page	= 1;
				count++;
				if( count > BANK_COUNT_MAX ){
					//ありえない紐量なのでストップしておきます。
					count	= BANK_COUNT_MAX;
				}
			}
		}

		[System.Serializable]
		public class Line{

			public enum eTYPE{
				NONE = -1,
				DEPOSIT,
				INTEREST
			}
			public string	date;						//取引日
			public eTYPE	type	= eTYPE.NONE;		//入金種別
			public int		deposit;					//入金額
			public long		balance;					//残高
		}
	}

	public Passbook	passbook	= new Passbook();	//通帳


	[System.Serializable]
	public class Reminder{
		/// <summary>
		/// Seconds value saved as a string under ID_COIN_REMINDER_TIME plus the list index.
		/// </summary>
		public float		time;
		public Reminder( float t ){
			time	= t;	//現状の項目は「入金猶予までの時間」のみのため、1項目で管理してしまってます。
		}
	}


	public double next_balance;

	public int reminder_point;
	/// <summary>
	/// Starts from the static RECEIVE_MONEY_TIME_MAX, which SetReceiveTimeMax later changes by
	/// level.
	/// </summary>
	public float receive_money_time	= RECEIVE_MONEY_TIME_MAX;	//入金時間(初期値)
	public int receive_money_count;								//入金回数
	public int stoc_money;										//ストックのコイン
	public long bank_balance;									//預金残高
	//最大時間
	public static float RECEIVE_MONEY_TIME_MAX	= REMIDER_TIME_MAX;	//入金時間(保存中)

	public const int BANK_COUNT_MAX				= 999;				//ここを超えできません（行） 記録がなくなり次第超えちゃう。
	public const int BANKBOOK_LINE_MAX			= 22;				//最大列数（行）
	public const int COIN_MAX					= 100;				//コインを流すレベル最大
	public const int PAGE_MAX					= 20;				//最大ページ数

	public const float REMIDER_TIME_MAX			= 20.0f;			//猶予時間最大
	public const float REMIDER_TIME_MIN			= 6.0f;				//猶予時間最小
	public const int INTREST_TIMING_MAX			= 50;				//利子回数 MAX
	public const int INTREST_TIMING_MIN			= 10;				//利子回数 初期値
	public const float INTREST_PER_MIN			= 0.1f;				//利子% 最低～
	public const float INTREST_PER_MAX			= 10.0f;			//利子% MAX
	public const int COIN_TYPE_PER_MAX			= 140;
	public const int LEVEL_MAX					= 540;				//レベルの最大
	public const long BALANCE_MAX				= 10000000000000;	//残高の上限

	public int Level;

	/// <summary>
	/// One entry per coin slot, persisted as ID_COIN_STATE plus the slot index; slots never saved
	/// load as UNUSED.
	/// </summary>
	public eCoinType[] coin_state = new eCoinType[COIN_MAX];

	//次のレベルアップまでの金額
	public void SetNextBalance(){
		// Worked trace: Level 1 skips the loop and needs 1; Level 2 adds 1.05*1.05 for 2.1025;
		// Level 3 adds 1.1025*1.05 for about 3.26. The gap grows by 5% per level, by 3% from i=200
		// and by 1% from i=300.
		next_balance = 1.0f; //初期値
		double multi = 1.05;	//掛け率
		double now_next	= 1.0f;
		for( int i = 1; i < Level; i++) {
			//200レベル超えたら上がり方調整
			if( i >= 300 ){
				multi = 1.01;
			}else if( i >= 200 ){
				multi = 1.03;
			}
			now_next *= multi;
			next_balance += now_next * multi;
		}
	}

	/// <summary>
	/// Bands by level: below COIN_MAX (100) gives 20 seconds, below 200 gives 30, below 300 gives
	/// 50, otherwise 60.
	/// </summary>
	public void SetReceiveTimeMax(){
		if( Level < COIN_MAX ){
			RECEIVE_MONEY_TIME_MAX	= REMIDER_TIME_MAX; 
		}else if( Level < 200 ){
			RECEIVE_MONEY_TIME_MAX	= 30f; 
		}else if( Level < 300 ){
			RECEIVE_MONEY_TIME_MAX	= 50f; 
		}else{
			RECEIVE_MONEY_TIME_MAX	= 60f; 
		}
	}

	public bool LevelUp(){
		bool bLevelUp	= false;
		// Loops so a large deposit can pass several levels in one call, adding one reminder_point
		// per level gained.
		while( Level < LEVEL_MAX && bank_balance >= (long)next_balance ){	//このチェックにて一回でも通過したらレベルアップ
			Level++;										//レベルアップ！
			//ボーナスポイント付与
			reminder_point++;
			//レベルマックスチェック
			if( Level >= LEVEL_MAX ){
				//レベル最大へ到達
			}else{
				SetNextBalance();
				bLevelUp = true;
			}
		}
		// Only written to PlayerPrefs here; Save must still be called to flush to disk.
		PlayerPrefs.SetInt( ID_GAME_LEVEL, Level );
		PlayerPrefs.SetInt( ID_GAME_POINT, reminder_point );
		return bLevelUp;
	}

	public void LoadData(){

		// A fresh Status is created first so that any upgrade key missing from PlayerPrefs falls
		// back to the field defaults passed below.
		status 					= new Status();
		//預金残高
		bank_balance			= long.Parse( PlayerPrefs.GetString( ID_BANK_BALANCE, "0" ) );
		//ストックのコイン
		stoc_money 				= PlayerPrefs.GetInt( ID_STOC_COIN, 0 );
		//猶予時間
		receive_money_time		= PlayerPrefs.GetFloat( ID_RECEIVE_MONEY_TIME, RECEIVE_MONEY_TIME_MAX );
		//入金回数
		receive_money_count		= PlayerPrefs.GetInt( ID_RECEIVE_MONEY_COUNT, 0 );

		//現状のコインState取得
		for( int i = 0; i < coin_state.Length; ++i ){
			coin_state[i] = (eCoinType)PlayerPrefs.GetInt( ID_COIN_STATE + i, (int)eCoinType.UNUSED );
		}
		// Page and count both start at 1 when no passbook has been saved.
		passbook.count				= PlayerPrefs.GetInt( ID_PASSBOOK_STATE_COUNT, 1 );
		passbook.page				= PlayerPrefs.GetInt( ID_PASSBOOK_STATE_PAGE, 1 );
		passbook.line_list			= new List<Passbook.Line>();
		// Reads at most BANKBOOK_LINE_MAX lines and stops at the first NONE type, which
		// SavePassbook writes just after the last stored line.
		for( int i = 0; i < BANKBOOK_LINE_MAX; i++ ){
			Passbook.Line.eTYPE type	= (Passbook.Line.eTYPE)PlayerPrefs.GetInt( ID_PASSBOOK_STATE_TYPE + i, (int)Passbook.Line.eTYPE.NONE );
			if( type == Passbook.Line.eTYPE.NONE ){
				break;
			}
			string date					= PlayerPrefs.GetString( ID_PASSBOOK_STATE_TIME + i, string.Empty );
			int deposit 				= PlayerPrefs.GetInt( ID_PASSBOOK_STATE_DEPOSIT + i, 0 );
			long balance				= long.Parse( PlayerPrefs.GetString( ID_PASSBOOK_STATE_BALANCE + i ) );
			//通帳(取引表)に空のデータが入ってしまっていたのを阻止。
			passbook.AddLine( date, type, deposit, balance );
		}

		Level							= PlayerPrefs.GetInt( ID_GAME_LEVEL, 1);
		reminder_point					= PlayerPrefs.GetInt( ID_GAME_POINT, 0);
		// Needs Level loaded first, and SetNextBalance below depends on Level too.
		SetReceiveTimeMax();
		video_count						= PlayerPrefs.GetInt( ID_VIDEO_COUNT, 0);
		watched_video					= PlayerPrefs.GetInt( ID_WATCHED_VIDEO, 0);
		interstitial_count				= PlayerPrefs.GetInt( ID_INTERSTITIAL_COUNT, 0 );
		SetNextBalance();

		//プレイヤーステータス
		status.coin_count				= PlayerPrefs.GetInt( ID_STATE_COIN_COUNT, 1);
		status.coin_time				= PlayerPrefs.GetFloat( ID_STATE_COIN_TIME, REMIDER_TIME_MAX);
		status.coin_per					= PlayerPrefs.GetInt( ID_STATE_COIN_PER, 0);
		status.interest_timing			= PlayerPrefs.GetInt( ID_STATE_INTREST_TIMING, INTREST_TIMING_MAX);
		status.interest_per				= PlayerPrefs.GetFloat( ID_STATE_INTREST_PER, INTREST_PER_MIN);
	}



	/// <summary>
	/// Appends to the caller's list without clearing it. The count defaults to 1, so a new game
	/// gets a single reminder at time 0; later indexes with no saved value read as -1.
	/// </summary>
	public void SetReminderList( List<Reminder> list ){
		int remider_count	= PlayerPrefs.GetInt( ID_COIN_REMINDER_COUNT, 1 );
		for( int i = 0; i < remider_count; i++ ){
			string strTime	= "0";
			if( i == 0 ){
				//最初のはNevat入れない
				strTime	= PlayerPrefs.GetString( ID_COIN_REMINDER_TIME + i, "0" );
			}else{
				strTime	= PlayerPrefs.GetString( ID_COIN_REMINDER_TIME + i, "-1" );
			}
			float time	= float.Parse( strTime );
			list.Add( new Reminder( time ) );

		}
		Debug.Log( "reminder_list.Count=" + list.Count );
	}


	/// <summary>
	/// Stores whole seconds counted from DateTime ticks in local time, as a string because
	/// PlayerPrefs has no long type.
	/// </summary>
	public void NowTimeSave(){
		//現在時間を秒単位で格納する
		long time			= DateTime.Now.Ticks / TimeSpan.TicksPerSecond;     //1sec
		PlayerPrefs.SetString( ID_PREV_SYSTEM_TIME,	time.ToString() );		//現在時間を保存
	}
	//現在時間と前回のセーブ時間の差を計算(sec)
	public int	GetSystemDiffTime(){
		// With no saved time, the fallback is the current time, so the difference is 0 on a first
		// run.
		long prev_time		= long.Parse( PlayerPrefs.GetString( ID_PREV_SYSTEM_TIME, (DateTime.Now.Ticks / TimeSpan.TicksPerSecond).ToString() ) );			//前回
		long now_time		= DateTime.Now.Ticks / TimeSpan.TicksPerSecond;     	//現在
		return (int)( now_time - prev_time );	//差分を求める
	}


	/// <summary>
	/// coin must be Coin_1 through Coin_500, since it indexes money_value directly; the new total
	/// is written immediately.
	/// </summary>
	public void AddStocMoney( eCoinType coin ){
		stoc_money	+= money_value[ (int)coin ];
		SaveStocMoney();
	}
	/// <summary>
	/// Only clears the field; SaveStocMoney must follow for the reset to be stored.
	/// </summary>
	public void ResetStocMoney(){
		stoc_money	= 0;
	}
	public void SaveStocMoney(){
		PlayerPrefs.SetInt( ID_STOC_COIN, stoc_money );
	}

	//コインのタイプを取得
	public eCoinType GetCoinType(){
		// Returns 0 to 99. The row's columns are summed as cumulative thresholds; e.g. with
		// coin_per 1 the row {99,1,...} gives Coin_1 for 0 to 98 and Coin_5 for 99. Anything past
		// the Coin_100 threshold becomes Coin_500.
		int rodom	= UnityEngine.Random.Range(0,100);
		int wk		= tCOIN_PER[status.coin_per,(int)eCoinType.Coin_1];
		if( rodom < wk ){			return eCoinType.Coin_1;		}		//1円
		wk			+= tCOIN_PER[status.coin_per,(int)eCoinType.Coin_5];
		if( rodom < wk ){			return eCoinType.Coin_5;		}		//5円
		wk			+= tCOIN_PER[status.coin_per,(int)eCoinType.Coin_10];
		if( rodom < wk ){			return eCoinType.Coin_10;		}		//10円
		wk			+= tCOIN_PER[status.coin_per,(int)eCoinType.Coin_50];
		if( rodom < wk ){			return eCoinType.Coin_50;		}		//50円
		wk			+= tCOIN_PER[status.coin_per,(int)eCoinType.Coin_100];
		if( rodom < wk ){			return eCoinType.Coin_100;		}		//100円
		else {						return eCoinType.Coin_500;		}		//500円
	}

	//現在のコインを配列へ格納
	public void SetCoinType( int id, eCoinType type ){
		// id must be within 0 to COIN_MAX-1; the in-memory array and PlayerPrefs are updated
		// together.
		coin_state[id]		= type;
		PlayerPrefs.SetInt( ID_COIN_STATE + id, (int)type );	//セーブ
	}


	//リマインダー
	public void SetRemindertime( int id, float time ){
		PlayerPrefs.SetString( ID_COIN_REMINDER_TIME + id, time.ToString() );	//セーブ
	}
	//リマインダーの時間を全体セット
	public void SetRemindertimeAll( List<Reminder> list ){
		// Writes times only; SetRemindertimeCount must also be called so SetReminderList reads
		// back the same number of entries.
		for( int i = 0; i< list.Count; i++ ){
			PlayerPrefs.SetString( ID_COIN_REMINDER_TIME + i, list[i].time.ToString() );	//セーブ
		}
	}
	//リマインダーの数をセット
	public void SetRemindertimeCount( List<Reminder> list ){
		PlayerPrefs.SetInt( ID_COIN_REMINDER_COUNT, list.Count );	//セーブ
	}


	//通帳の保存
	public void SavePassbook(){
		PlayerPrefs.SetInt( ID_PASSBOOK_STATE_COUNT, passbook.count );
		PlayerPrefs.SetInt( ID_PASSBOOK_STATE_PAGE, passbook.page );
		// Each line's balance is saved as a string because it is a long; LoadData parses it back
		// with long.Parse.
		for( int i = 0; i < passbook.line_list.Count; i++ ){
			PlayerPrefs.SetInt( ID_PASSBOOK_STATE_TYPE + i, (int)passbook.line_list[i].type );
			PlayerPrefs.SetString( ID_PASSBOOK_STATE_TIME + i, passbook.line_list[i].date );
			PlayerPrefs.SetInt( ID_PASSBOOK_STATE_DEPOSIT + i, passbook.line_list[i].deposit );
			PlayerPrefs.SetString( ID_PASSBOOK_STATE_BALANCE + i, passbook.line_list[i].balance.ToString() );
		}
		// When the list is full, no terminator is needed because LoadData stops after
		// BANKBOOK_LINE_MAX lines anyway.
		if( passbook.line_list.Count < BANKBOOK_LINE_MAX ){
			//最後の行の次に終端を入れておく
			PlayerPrefs.SetInt( ID_PASSBOOK_STATE_TYPE + passbook.line_list.Count, (int)Passbook.Line.eTYPE.NONE );
		}
	}
	public void  CountDeposit(){
		receive_money_count++;
		// E.g. with interest_timing 50, the 50th deposit sets the interest flag on Manager.bank
		// and restarts the count at 0; every other deposit clears the flag.
		if( receive_money_count >= status.interest_timing ){
			Manager.bank.intrest_state	= true;
			receive_money_count			= 0;
		}else{
			Manager.bank.intrest_state	= false;
		}
	}
	public void  SaveCountDeposit(){
		PlayerPrefs.SetInt( ID_RECEIVE_MONEY_COUNT, receive_money_count );
	}
	public void SetReceiveMoneryTime( float time ){
		receive_money_time	= time;
		PlayerPrefs.SetFloat( ID_RECEIVE_MONEY_TIME, receive_money_time );
	}
	//残高に入金額を加算
	public void AddBalance( int deposit ){
		// Anything above BALANCE_MAX is clamped to BALANCE_MAX - 1.
		bank_balance	= bank_balance + deposit;
		if( bank_balance > BALANCE_MAX ){
			bank_balance	= BALANCE_MAX - 1;
		}
	}
	public void SaveBalance( ){
		PlayerPrefs.SetString( ID_BANK_BALANCE, bank_balance.ToString() );
	}
	public void SetVideoCount( int count ){
		video_count		= count;
		PlayerPrefs.SetInt( ID_VIDEO_COUNT, count );
	}
	public void SetWatchedVideo ( int yesno ){
		// Only sets the field; SaveWatchedVideo writes it.
		watched_video	= yesno;
	}
	public void SaveWatchedVideo(){
		//動画見た数をセーブ
		PlayerPrefs.SetInt( ID_WATCHED_VIDEO, watched_video );
	}
	//インタースティシャル動画を見た数をカウント
	public void  InterstitialCount(){
		interstitial_count++;
		PlayerPrefs.SetInt( ID_INTERSTITIAL_COUNT, interstitial_count );
	}
	//コイン枚数足し算
	public void StatusCoinCountPlus(){
		// Every upgrade follows the same pattern: spend one point, change one stat, refresh the
		// buttons through PointZero, then store the stat and the remaining points.
		if( reminder_point > 0 ){
			reminder_point--;										//ポイントポン
			status.coin_count++;
			PointZero();
			PlayerPrefs.SetInt( ID_STATE_COIN_COUNT, status.coin_count );
			PlayerPrefs.SetInt( ID_GAME_POINT, reminder_point );
		}
	}
	//入金時間短縮
	public void StatusCoinTimingPlus(){
		if( reminder_point > 0 ){
			reminder_point--;										//ポイントポン
			// Subtracts 0.1 seconds per purchase, reusing the INTREST_PER_MIN constant as the step
			// size.
			status.coin_time	-= INTREST_PER_MIN;
			PointZero();
			PlayerPrefs.SetFloat( ID_STATE_COIN_TIME, status.coin_time );
			PlayerPrefs.SetInt( ID_GAME_POINT, reminder_point );
		}
	}
	//床大将型キャッシュ取得確率画面押すたび1%上昇
	public void StatusCoinTypePrePlus(){
		if( reminder_point > 0 ){
			reminder_point--;										//ポイントポン
			// Moves GetCoinType one row down tCOIN_PER, shifting weight toward larger coins.
			status.coin_per++;
			PointZero();
			PlayerPrefs.SetInt( ID_STATE_COIN_PER, status.coin_per );
			PlayerPrefs.SetInt( ID_GAME_POINT, reminder_point );
		}
	}
	//利子回数プラス１回
	public void StatusIntrestTimingPlus(){
		if( reminder_point > 0 ){
			reminder_point--;										//ポイントポン
			// Decrementing means interest comes after fewer deposits, as CountDeposit compares
			// against this value.
			status.interest_timing--;
			PointZero();
			PlayerPrefs.SetInt( ID_STATE_INTREST_TIMING, status.interest_timing );
			PlayerPrefs.SetInt( ID_GAME_POINT, reminder_point );
		}
	}
	//利子配分増大 ボタン押すたび0.1%増える(100回押すと10%)
	public void StatusIntrestPerPlus(){
		if( reminder_point > 0 ){
			reminder_point--;										//ポイントポン
			// Adds 0.1 per purchase, so reaching INTREST_PER_MAX (10) from 0.1 takes 99 purchases.
			status.interest_per+= INTREST_PER_MIN;
			PointZero();
			PlayerPrefs.SetFloat( ID_STATE_INTREST_PER, status.interest_per );
			PlayerPrefs.SetInt( ID_GAME_POINT, reminder_point );
		}
	}


	//ポイント0チェック
	public void  PointZero(){
		// Dims all five plus buttons to half alpha and hides point[0] when no points remain;
		// otherwise restores full opacity.
		if( reminder_point <= 0 ){
			for( int i = 0; i< 5; i++ ){
				Manager.gm.plus_button[ i ].image.color = new Color( 1f, 1f, 1f, 0.5f );
			}
			Manager.gm.point[ 0 ].gameObject.SetActive( false );
		}else{
			for( int i = 0; i< 5; i++ ){
				Manager.gm.plus_button[ i ].image.color = new Color( 1f, 1f, 1f, 1f );
			}

		}
	}


	public void Save(){
		// The other writes only stage values in PlayerPrefs; this call flushes them to disk.
		PlayerPrefs.Save();
	}


}
