/*
 * Runs the main coin loop and the status panel. On start it binds one hundred scene coins to their
 * saved state and splits them into active and idle pools. Each frame it counts down the respawn
 * timers and moves a random idle coin into play when the front timer hits zero. A collected coin
 * comes back through FinishCoinNortify, which idles it and queues a new timer of the current spawn
 * time. The status panel pauses play through Manager.running, and its upgrade buttons spend points
 * and swap to the max sprite once a cap is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static Manager manager;
    public Sprite status_max;
    public Image status_image;
    public Text status_coin_max_text;
	public Text status_coin_timing_text;
	public Text status_intrest_timing_text;
	public Text status_intrest_per_text;
	public Text status_level_text;
    public Text next_balance_text;

	//#タイマー
	public float prev_time;//前回の時間
	/// <summary>
	/// Frame counter for periodic saving; reset to zero after each save.
	/// </summary>
	public float elapsed_count;

	//コインリスト
	public List<Coin> coin_used_list		= new List<Coin>();
	/// <summary>
	/// Every coin sits in exactly one of these two lists; Update and FinishCoinNortify move coins
	/// between them.
	/// </summary>
	public List<Coin> coin_unused_list	= new List<Coin>();

	//リマインダーリスト
	public List<Data.Reminder> coin_reminder_list			= new List<Data.Reminder>();

	//ステータス画面
	private bool status_open;				//ステータス画面表示
	public Sprite[] coin_sprite				= new Sprite[6];
	/// <summary>
	/// Six entries, one per coin type, filled from the matching column of tCOIN_PER.
	/// </summary>
	public Text[] status_coin_per_text		= new Text[6];
	/// <summary>
	/// Upgrade buttons in order: coin count, spawn time, coin odds, interest timing, interest rate;
	/// each Updata method swaps its own index to status_max.
	/// </summary>
	public Button[] plus_button				=new Button[5];

	public Image[] point					= new Image[4];
	/// <summary>
	/// Indices 0 to 9 are digit sprites chosen by parsed digit value; index 10 is the panel shown
	/// in point[0] whenever points are nonzero.
	/// </summary>
	public Sprite[] sprite_num				= new Sprite[11];

    //ステータスOpen Close用
    public Sprite[] sprite_status	= new Sprite[2];

    //Coin
    private void Start()
	{
		//Coinの初期化
		for(int i=0;i<Data.COIN_MAX;i++)
		{
			// Coins are found by name, Imagecoin1 through Imagecoin100, so the scene must hold all
			// hundred of them.
			GameObject coin = GameObject.Find("Imagecoin"+(i+1));
			Coin coin_class = coin.GetComponent<Coin>();
			coin_class.Init();
			// coin_state uses the same zero-based i, so slot i belongs to Imagecoin(i+1).
			if(manager.data.coin_state[i]!=Data.eCoinType.UNUSED)
			{
				coin_class.ActiveCoin(manager.data.coin_state[i]);
				coin_used_list.Add(coin_class);
			}else{
				coin_class.InActiveCoin();
				coin_unused_list.Add(coin_class);
			}
		}

		//リマインダーの初期化
		manager.data.SetReminderList(coin_reminder_list);//マネージャのリマインダー情報からクラス内リマインダーリストへ移行

		// Subtracting this offset from each stored timer, clamped at zero by DecFloat, lets timers
		// that ran out while away fire on the first Update.
		float offset_time = manager.data.GetSystemDiffTime();
		for(int i=0;i<coin_reminder_list.Count;i++)
		{
			coin_reminder_list[i].time = GameManager.DecFloat(coin_reminder_list[i].time,offset_time);
			manager.data.SetRemindertime(i,coin_reminder_list[i].time);
		}

		//Debug
		if(manager.data.status.coin_count!=(coin_used_list.Count+coin_reminder_list.Count))
		{
			Debug.Log("ERROR: coin_count="+manager.data.status.coin_count+" used_list="+coin_used_list.Count+" reminder="+coin_reminder_list.Count);
		}

		//タイマーの初期化
		prev_time = Time.realtimeSinceStartup;

        manager.data.pig_pos = GameObject.Find("ImagePig").transform.position;

		Manager.bank.StocMoneyTextUpdata();

        // Speed zero at normalized time zero holds the panel on the first frame of OpenStatus
        // without playing it.
        Animation anim = this.GetComponent<Animation>();
        anim["OpenStatus"].normalizedTime = 0;
        anim["OpenStatus"].speed = 0;
        anim.Play("OpenStatus");

        ChangeStatusSprite(1);

        StatusPointUpdata();
        LvUpdata();
	}

	private void Update()
	{
		//時間の取得
		float time = Time.realtimeSinceStartup - prev_time;	//前回との時間差
		prev_time = Time.realtimeSinceStartup;

		//リマインダーを回す
		for(int i=0;i<coin_reminder_list.Count;i++)
		{
			Data.Reminder reminder = coin_reminder_list[i];
			reminder.time = GameManager.DecFloat(coin_reminder_list[i].time,time);
			manager.data.SetRemindertime(i,reminder.time);
		}

		bool renew = false;//変更があったらtrue(次の処理でリマインダーの内容を全て保存)
		// Only the head is tested, so timers fire in list order; several may fire in one frame,
		// each taking a random idle coin.
		while(coin_reminder_list.Count>0 && coin_reminder_list[0].time==0)
		{
			Data.Reminder reminder = coin_reminder_list[0];//先頭をコピーする
			coin_reminder_list.RemoveAt(0);//先頭を削除
			Coin coin = coin_unused_list[Random.Range(0,coin_unused_list.Count)];
			Data.eCoinType tmp_CoinType = manager.data.GetCoinType();
			coin.ActiveCoin(tmp_CoinType);
			// Saving the drawn type under coin.id lets Start restore this coin as active on the
			// next launch.
			manager.data.SetCoinType(coin.id,tmp_CoinType);
			coin_unused_list.Remove(coin);
			coin_used_list.Add(coin);//別のコインへ移動する
			renew = true;
		}

		if(renew)
		{
			// The full list is saved again only when something was removed, because removal shifts
			// every stored index.
			manager.data.SetRemindertimeAll(coin_reminder_list);
			manager.data.SetRemindertimeCount(coin_reminder_list);
		}

		//経過時間の記録
		elapsed_count++;
		// Saves on every eleventh frame: the counter must reach 11 before the check passes, then
		// restarts at 0.
		if(elapsed_count>10) //１０フレ毎に時間記録
		{
			manager.data.NowTimeSave();
			elapsed_count = 0;
		}
	}

	//値を下げて返す
	public static float DecFloat(float num,float dec)
	{
		// Example: 2.5 minus 4 gives 0, not -1.5; that exact zero is what the equality test in
		// Update relies on.
		num -= dec;
		if(num<0)
		{
			return 0;
		}
		return num;
	}

	//タイマーからコイン追加依頼
	public void FinishCoinNortify(Coin coin)
	{
		// The coin becomes idle and a fresh full-length timer is appended at the tail, then stored
		// at its new last index.
		manager.data.SetCoinType( coin.id , Data.eCoinType.UNUSED );
		coin_used_list.Remove(coin);
		coin_unused_list.Add(coin);
		coin_reminder_list.Add( new Data.Reminder(manager.data.status.coin_time) );
		manager.data.SetRemindertime( (coin_reminder_list.Count-1) , manager.data.status.coin_time );
		manager.data.SetRemindertimeCount(coin_reminder_list);
	}

	//ステータス表示関連＆ポーズ処理
	public void TouchStatus()
	{
		// Closing resumes play; opening is allowed only while running, so a game paused elsewhere
		// can't open the panel.
		if(status_open)//checkOpen:false
		{
            Manager.sound.TapSound();
            Animation anim = this.GetComponent<Animation>();
            anim["CloseStatus"].normalizedTime = 0;
			anim["CloseStatus"].speed = 1;
			anim.Play("CloseStatus");
			status_open = false;
            Manager.running = true;
		}else if(Manager.running)//checkOpen:true
		{
			Manager.sound.TapSound();
			// Shows the deposit countdown frozen with a pause label while the panel is open.
			Manager.bank.money_depojit_time.GetComponent<Text>().text = string.Empty + (int)manager.data.receive_money_time +"秒（PAUSE）";
			status_open = true;
			Manager.running = false;
			StatusPointUpdata();
			StatusCoinCountUpdata();
			StatusCoinTimingUpdata();
			StatusCoinTypePerUpdata();
			StatusIntrestTimingUpdata();
			StatusIntrestPerUpdata();
			manager.data.PointZero();


			Animation anim = this.GetComponent<Animation>();
			anim["OpenStatus"].normalizedTime = 0;
			anim["OpenStatus"].speed = 1;
			anim.Play("OpenStatus");
		}
	}

    /// <summary>
    /// Takes 0 or 1 as an index into sprite_status.
    /// </summary>
    public void ChangeStatusSprite(int open_or_close)
    {
        status_image.sprite = sprite_status[open_or_close];
    }

	//制限以下
	public void StatusCoinCountPush()
	{
        // This cap matches the max check in StatusCoinCountUpdata, so the button turns to max
        // exactly when further pushes are refused.
        if (manager.data.status.coin_count < Data.COIN_MAX && manager.data.reminder_point > 0)
        {
            Manager.sound.TapSound();
            manager.data.StatusCoinCountPlus();
            StatusCoinCountUpdata();
            StatusPointUpdata();
            //タイマーを追加する
            coin_reminder_list.Insert(0, new Data.Reminder(0));//先頭へ挿入
            manager.data.SetRemindertimeAll(coin_reminder_list);
            manager.data.SetRemindertimeCount(coin_reminder_list);
            Debug.Log("CoinUp: " + coin_reminder_list.Count);
        }
	}
	
	//制限以上
	public void StatusCoinTimingPush()
	{
        // Spawn time counts down, so this guard is a floor: pushes stop once it is 6 seconds or
        // less.
        if (manager.data.status.coin_time > Data.REMIDER_TIME_MIN && manager.data.reminder_point > 0)
        {
            Manager.sound.TapSound();
            manager.data.StatusCoinTimingPlus();
            StatusCoinTimingUpdata();
            StatusPointUpdata();
        }
	}
	
	//制限以内
	public void StatusCoinTypePerPush()
	{
        if (manager.data.status.coin_per < Data.COIN_TYPE_PER_MAX && manager.data.reminder_point > 0)
        {
            Manager.sound.TapSound();
            manager.data.StatusCoinTypePrePlus();
            StatusCoinTypePerUpdata();
            StatusPointUpdata();
        }
	}

	/// <summary>
	/// Interest timing also falls toward a floor of 10, whereas coin odds and interest rate rise
	/// toward a ceiling.
	/// </summary>
	public void StatusIntrestTimingPush()
	{
        if (manager.data.status.interest_timing > Data.INTREST_TIMING_MIN && manager.data.reminder_point > 0)
        {
            Manager.sound.TapSound();
            manager.data.StatusIntrestTimingPlus();
            StatusIntrestTimingUpdata();
            StatusPointUpdata();
        }
	}
	
	public void StatusIntrestPerPush()
	{
        if (manager.data.status.interest_per < Data.INTREST_PER_MAX && manager.data.reminder_point > 0)
        {
            Manager.sound.TapSound();
            manager.data.StatusIntrestPerPlus();
            StatusIntrestPerUpdata();
            StatusPointUpdata();
        }
	}

	public void StatusPointUpdata()
	{
        int point_num = manager.data.reminder_point;
        // Digits go into point[1] onward, so with four slots up to three digits fit; 25 puts 2 in
        // point[1], 5 in point[2], and point[3] stays blank.
        int point_keta = point_num.ToString().Length;
        // Zero points hides every slot, the panel included.
        if(point_num==0)
        {
            for(int i=0;i<point.Length;i++)
            {
                Utils.SetSprite(point[i], null,0);
            }
        }
        else
        {
            //numが１ケタ以上ならパネルを使う
            Utils.SetSprite(point[0], sprite_num[10],1);
            Utils.SetSprite(point[1], null, 0);
            Utils.SetSprite(point[2], null, 0);
            Utils.SetSprite(point[3], null, 0);
            for (int i = 0; i < point_keta; i++)
            {
                Utils.SetSprite(point[i + 1], sprite_num[int.Parse(point_num.ToString().Substring(i, 1))], 1);
            }
        }
	}

	public void StatusCoinCountUpdata()
	{
		status_coin_max_text.text = string.Empty + manager.data.status.coin_count +"枚";
        if (manager.data.status.coin_count >= Data.COIN_MAX)
        {
            plus_button[0].GetComponent<Image>().sprite = status_max;
        }
	}
	
	public void StatusCoinTimingUpdata()
	{
		status_coin_timing_text.text = string.Empty + manager.data.status.coin_time.ToString("0.0")+"秒";
        if (manager.data.status.coin_time <= Data.REMIDER_TIME_MIN)
        {
            plus_button[1].GetComponent<Image>().sprite = status_max;
        }
	}

	public void StatusCoinTypePerUpdata()
	{
		// Row coin_per of tCOIN_PER holds the six percentages, one column per coin type.
		status_coin_per_text[0].text = string.Empty + Data.tCOIN_PER[manager.data.status.coin_per,0] +"%";
		status_coin_per_text[1].text = string.Empty + Data.tCOIN_PER[manager.data.status.coin_per,1] +"%";
		status_coin_per_text[2].text = string.Empty + Data.tCOIN_PER[manager.data.status.coin_per,2] +"%";
		status_coin_per_text[3].text = string.Empty + Data.tCOIN_PER[manager.data.status.coin_per,3] +"%";
		status_coin_per_text[4].text = string.Empty + Data.tCOIN_PER[manager.data.status.coin_per,4] +"%";
		status_coin_per_text[5].text = string.Empty + Data.tCOIN_PER[manager.data.status.coin_per,5] +"%";
        if (manager.data.status.coin_per >= Data.COIN_TYPE_PER_MAX)
        {
            plus_button[2].GetComponent<Image>().sprite = status_max;
        }
	}

	public void StatusIntrestTimingUpdata()
	{
		status_intrest_timing_text.text = "入金" +manager.data.status.interest_timing +"回";
        if (manager.data.status.interest_timing <= Data.INTREST_TIMING_MIN)
        {
            plus_button[3].GetComponent<Image>().sprite = status_max;
        }
	}

	public void StatusIntrestPerUpdata()
	{
		status_intrest_per_text.text = string.Empty + manager.data.status.interest_per.ToString("0.0") +"%";
        if (manager.data.status.interest_per >= Data.INTREST_PER_MAX)
        {
            plus_button[4].GetComponent<Image>().sprite = status_max;
        }
	}

    public void LvUpdata()
    {
        // At level 540 or above, the level and next-balance fields switch to fixed text.
        if (manager.data.Level >= Data.LEVEL_MAX)
        {
            status_level_text.text = "MAX";
            next_balance_text.text = "COMPLEAT";
        }
        else
        {
            status_level_text.text = string.Empty + manager.data.Level;
            // The format #,0 groups thousands, so 1234567 becomes ¥1,234,567.
            next_balance_text.text = "¥" + string.Format("{0:#,0}", (int)manager.data.next_balance);
        }
    }

    public void PointUpAnimationEnd()
    {
        Animation anim = this.GetComponent<Animation>();
        anim.Play("PointUp");
    }

    //通帳
    public void TouchPassbook()
    {
        // The tap flag is set before the call, so repeated taps can't open the passbook again
        // until the flag is cleared.
        if (!status_open && !Manager.bank.passbook_icon_tap && Manager.running)
        {
            Manager.sound.TapSound();
            Manager.bank.passbook_icon_tap = true;
            Manager.bank.TouchPassbookIcon();
        }
    }

	public void TouchApp()
	{
		// Plays the tap sound, then opens an external store page.
		Manager.sound.TapSound();
		string url = "https://play.google.com/store/apps/developer?id=GarnoBex";
		Application.OpenURL(url);
	}

	public void TouchTwitter()
	{
		Manager.sound.TapSound();
		// Opens an external social page after the tap sound.
		Application.OpenURL("https://twitter.com/nortenex_info");
	}
}
