/*
 * Runs a piggy-bank deposit screen. While Manager.running is set and some money is stocked, Update
 * counts down the shared receive time, and at zero BankUpdata moves the stocked money (times 10
 * when the video flag is 1), plus optional interest, into the balance and appends passbook lines.
 * After the opening animation, OpenPassbookAnimEnd fills a fixed text grid: earlier lines appear
 * at once and new ones are typed out character by character by a coroutine, which rolls to a new
 * page when the list outgrows the grid. Unless passbook_icon_tap is set, the coroutine then
 * handles level-up, saves and restarts the countdown, and the printing flag blocks RemovePassbook
 * until it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Bank : MonoBehaviour {
	
	[System.Serializable] // インスペクタに表示させたい場合に必要。
	public class PassBookLineText {
		/// <summary>
		/// Sized by eType.Max and indexed by eType values; Start overwrites every element with the
		/// Text found in the hierarchy.
		/// </summary>
		public Text[] texts = new Text[(int)PassBookLineText.eType.Max];
		/// <summary>
		/// The order matches the column suffix j+1 used in Start, so Line is column 1 and Sign is
		/// column 6; Max is only the column count.
		/// </summary>
		public enum eType {
			Line,
			Date,
			Payment,
			Deposit,
			Balance,
			Sign,
			Max
		}
	}
	/// <summary>
	/// One entry per printed row; Start dereferences each entry's texts, so every element must
	/// already be non-null before Start runs.
	/// </summary>
	public PassBookLineText[] bankbook_line = new PassBookLineText[Data.BANKBOOK_LINE_MAX];

	public Text money_depojit_time;
	public Text money_stoc;

	public Image close_passbook;
	public Image open_passbook;
	
	public Image no_deposit ;// 前
	public Image ok_deposit;// 後
	public Image wait_deposit;
	public Image deposit_flame;
	public Image pig_image;

	public Text passbook_page_number;
	public Text passbook_count;
	
	/// <summary>
	/// Index of the first passbook line to type out step by step; rows before it are printed at
	/// once, and a value equal to the list count means nothing is typed.
	/// </summary>
	public int passbook_index ;
	
	public bool passbook_icon_tap ;

	public Button video_button;
	public Image times_10;

	private Animation levelup_anim = null;
	/// <summary>
	/// True from OutPutPassbook until the printing coroutine finishes; RemovePassbook does nothing
	/// meanwhile.
	/// </summary>
	private bool printing = false;
	int deposit = 0;
	public enum depositType{
		No,
		Active,
		Ok,
		Max
	}
	
	/// <summary>
	/// When true, BankUpdata adds an interest line after each deposit.
	/// </summary>
	public bool intrest_state = false;
	int deposit_state = 0;

	public void Start () {
		// 通帳の行オブジェクトを登録
		for(int i=0; i<Data.BANKBOOK_LINE_MAX; ++i) {
			for(int j=0; j<(int)PassBookLineText.eType.Max; ++j) {
				// Builds paths such as "OpnePassBook/BankBookText1_1" for row 1, column 1; a
				// missing object throws here because .gameObject is read from a null Find result.
				var text_obj  = transform.Find("OpnePassBook/BankBookText" + (i+1) + "_" + (j+1)).gameObject;
				bankbook_line[i].texts[j] = text_obj.GetComponent<Text>();
			}
		}
		ClearPassbook();
		close_passbook.enabled = false;
		open_passbook.gameObject.SetActive(false);

		SetTenTimes();
	}
	
	void Update () {
		// Stocked money going from zero to nonzero sets running through StocMoneyTextUpdata, which
		// is what starts this countdown.
		if (Manager.running == true && GameManager.manager.data.stoc_money != 0) {
			DepositImageUpdata(depositType.Active);
			StocTimeCount();
		}
	}
	
	/// <summary>
	/// Besides the label (12345 shows "¥12,345"), a nonzero amount restarts the countdown by
	/// setting Manager.running.
	/// </summary>
	public void StocMoneyTextUpdata () {
		if (GameManager.manager.data.stoc_money == 0) {
			money_stoc.GetComponent<Text>().text = "¥" + 0;
			DepositImageUpdata(depositType.No);
		}else{
			money_stoc.GetComponent<Text>().text = "¥" + string.Format("{0:#,0}", GameManager.manager.data.stoc_money);
			Manager.running = true;
			DepositImageUpdata(depositType.Active);
		}
	}

	void StocTimeCount () {
		// The -= writes receive_money_time itself, and the reduced value is then passed to
		// SetReceiveMoneryTime as well.
		GameManager.manager.data.SetReceiveMoneryTime(GameManager.manager.data.receive_money_time -= Time.deltaTime);
		// The int cast truncates, so 4.7 remaining shows "4 秒".
		money_depojit_time.GetComponent<Text>().text = "" + ((int)GameManager.manager.data.receive_money_time) + " 秒";
		
		// 0秒になったら、銀行に入金する
		if(GameManager.manager.data.receive_money_time <= 0) {
			// Clearing running first stops Update from counting again while the deposit is
			// processed.
			Manager.running = false;
			BankUpdata();
		}
		
	}

	void BankUpdata () {
		// A video button still visible at deposit time resets the video count to 0, which delays
		// SetVideoLoad until five more deposits.
		if(video_button.gameObject.activeSelf == true) {
			GameManager.manager.data.SetVideoCount(0);
		}
		SetVideoButton(false);
		Manager.sound.DepositSound();
		GameManager.manager.data.CountDeposit();
		int deposit = GameManager.manager.data.stoc_money;
		// 広告10倍フラグが立ってたら10倍のお金が入る
		if(GameManager.manager.data.watched_video == 1) {
			// For example, 300 stocked with the flag at 1 deposits 3000; the flag is cleared right
			// after, so the multiplier covers one deposit only.
			deposit = deposit * 10;
		}
		GameManager.manager.data.SetWatchedVideo(0);
		
		SetTenTimes();

		// 入金
		GameManager.manager.data.AddBalance(deposit);
		GameManager.manager.data.ResetStocMoney();
		
		Data.Passbook.Line.eTYPE passbooktype = Data.Passbook.Line.eTYPE.DEPOSIT; // 通帳ラインの種別、入金とか利息とか
		string print_time = SetPrintTime();
		// 通帳行追加
		GameManager.manager.data.passbook.AddLine( print_time, passbooktype, deposit, GameManager.manager.data.bank_balance );
		if(intrest_state == true) {
			// Interest is taken from the balance after the deposit and truncated: a balance of
			// 10000 at interest_per 2 gives 200, printed with the same date as the deposit.
			int intrest = (int)(GameManager.manager.data.bank_balance * (GameManager.manager.data.status.interest_per / 100f) ) ;
			GameManager.manager.data.AddBalance(intrest);
			GameManager.manager.data.passbook.AddLine( print_time, Data.Passbook.Line.eTYPE.INTEREST, intrest, GameManager.manager.data.bank_balance);
			// Count-2 makes both the deposit and the interest line type out; otherwise only the
			// last line does.
			passbook_index = GameManager.manager.data.passbook.line_list.Count-2;
		}else{
			passbook_index = GameManager.manager.data.passbook.line_list.Count-1;
		}

		StocMoneyTextUpdata();
		DepositImageUpdata(depositType.Ok);

		var anim = GetComponent<Animation>();
		anim.Play("PigRun");
		// Speed 1 plays the clip forward; RemovePassbook plays the same clip with speed -1 to
		// reverse it.
		anim["PigRun"].speed = 1.0f;
	}

	public void TouchPassbookIcon () {
		Manager.running = false;
		money_depojit_time.GetComponent<Text>().text = "" + ((int)GameManager.manager.data.receive_money_time) + "秒 PAUSE";

		// Setting the index to Count means the step-by-step loop types nothing and OpenPassbook
		// skips the opening sound.
		passbook_index = GameManager.manager.data.passbook.line_list.Count;
		OpenPassbook();
	}

	void OpenPassbook () {
		if(Manager.running == false) {
			//インタースチャ−ジアドくん
			if(GameManager.manager.data.interstitial_count >= 3) {
				GameManager.manager.data.interstitial_ON = true;
				WebMediator.LoadInterstitial();
			}
			GameManager.manager.data.InterstitialCount();
			// 通帳に行がないのにながめても音がならないように
			if(passbook_index != GameManager.manager.data.passbook.line_list.Count) {
				Manager.sound.OpenPassbookSound();
			}

			Manager.bank.close_passbook.enabled = true;
			var anim = GetComponent<Animation>();
			anim.Play("DisplayPassbook");
		}
	}

	/// <summary>
	/// Swaps the closed-book image for the open grid before printing, so the typing happens on a
	/// visible page.
	/// </summary>
	public void OpenPassbookAnimEnd () {
		Manager.bank.close_passbook.enabled = false;
		Manager.bank.open_passbook.gameObject.SetActive(true);
		OutPutPassbook();
		PassbookCountUpdata();
		PassbookPageUpdata();
	}

	public void OutPutPassbook () {
		printing = true;
		// 初めてから今までに印刷する通帳を全部出してしまう
		OutPutPassbookAll();
		// 今日の分を一文字ずつ出力。まず対象の通帳の行を指定
		StartCoroutine(OutPutPassbooktepByStep());
	}

	/// <summary>
	/// Row numbers are 1-based, so list index 0 prints as " 1".
	/// </summary>
	string[] GetLineText (int index) {
		string[] outputs = new string[(int)Bank.PassBookLineText.eType.Max];
		outputs[(int)Bank.PassBookLineText.eType.Line] = SetPrintNumber(index + 1);
		outputs[(int)Bank.PassBookLineText.eType.Date] = GameManager.manager.data.passbook.line_list[index].date;
		outputs[(int)Bank.PassBookLineText.eType.Payment] = SetPrintDepositState(index);
		outputs[(int)Bank.PassBookLineText.eType.Deposit] = SetPrintDeposit(GameManager.manager.data.passbook.line_list[index].deposit);
		outputs[(int)Bank.PassBookLineText.eType.Balance] = SetPrintBalance(GameManager.manager.data.passbook.line_list[index].balance);
		outputs[(int)Bank.PassBookLineText.eType.Sign] = "app";
		return outputs;
	}

	void OutPutPassbookAll () {
		// Bounded by the grid size too, so an index past the page never writes beyond
		// bankbook_line.
		for(int i = 0; i < passbook_index && i < bankbook_line.Length; ++i) {
			var texts = GetLineText(i);
			for(int j = 0; j < texts.Length; ++j) {
				bankbook_line[i].texts[j].text = texts[j];
			}
		}
	}
	
	IEnumerator OutPutPassbooktepByStep () {
		while(true) {
			// 通帳印刷
			// 通帳出力の配列の添え字を指定してるよ
			for(int line = passbook_index; line < Data.BANKBOOK_LINE_MAX && line < GameManager.manager.data.passbook.line_list.Count; ++line) {
				string[] texts = GetLineText(line);
				for(int j = 0; j < texts.Length; ++j) {
					for(int i = 0; i < texts[j].Length; ++i) {
						Manager.sound.PrintSound();
						// Each step shows the first i+1 characters padded to the full width,
						// keeping later columns aligned; "入金" shows "入 " and then "入金".
						bankbook_line[line].texts[j].text = texts[j].Substring(0,i+1).PadRight(texts[j].Length);
						string charctor = texts[j].Substring(i, 1);
						// Spaces appear without a pause, so amount padding prints instantly, while
						// every other character waits 0.1 s; the print sound plays for every
						// character.
						if(charctor.Equals(" ") == false) {
							yield return new WaitForSeconds(0.1f);
						}
					}
				}
			}

			// When the list is longer than a page, the page is rolled over, printing restarts at
			// row 0 after a one-second pause and a cleared grid, and the loop repeats until the
			// remainder fits.
			if(GameManager.manager.data.passbook.line_list.Count > Data.BANKBOOK_LINE_MAX) {
				// 通帳が一杯になった
				// 通帳に載ってる行だけ消してリストに残ってる項目を0番目から並べ直す。
				GameManager.manager.data.passbook.UpdateLine ();
				GameManager.manager.data.passbook.UpdataPage();
				passbook_index = 0;
				PassbookCountUpdata ();
				PassbookPageUpdata();
				yield return new WaitForSeconds(1.0f);
				ClearPassbook();
			}else{
				break;
			}
		}
		
		// With passbook_icon_tap set, level-up, saving and the countdown reset are skipped, but
		// the passbook and data saves below still run.
		if(passbook_icon_tap == false) {
			// ここから学習タイム
			if(GameManager.manager.data.LevelUp() == true) {
				GameManager.manager.data.SetReceiveTimeMax();
				yield return new WaitForSeconds(0.5f);
				Manager.sound.LevelUpSound();
				// レベルアップ！！
				var levelup_prefab = Resources.Load<GameObject>("levelup");
				levelup_anim = GameObject.Instantiate(levelup_prefab, Manager.gm.transform, false).GetComponent<Animation>();
				// Polls every half second until the level-up animation stops, then destroys its
				// instance.
				do {
					yield return new WaitForSeconds(0.5f);
					
				}while(levelup_anim.isPlaying);
				GameObject.Destroy(levelup_anim.gameObject);
				levelup_anim = null;
			}
			Manager.gm.PointUpAnimationEnd();

			// データ保存
			GameManager.manager.data.SaveCountDeposit();
			GameManager.manager.data.SaveBalance();
			GameManager.manager.data.SaveStocMoney();
			GameManager.manager.data.SaveWatchedVideo();
			// Counted once per deposit; SetVideoLoad loads a video once this reaches 5.
			GameManager.manager.data.SetVideoCount(GameManager.manager.data.video_count+1);
			
			// 受け取り時間を最大に戻す
			GameManager.manager.data.SetReceiveMoneryTime(Data.RECEIVE_MONEY_TIME_MAX);
			money_depojit_time.GetComponent<Text>().text = "" + ((int)GameManager.manager.data.receive_money_time) + "秒";
			SetVideoLoad();
		}
		// ここまで学習タイム
		
		GameManager.manager.data.SavePassbook();
		GameManager.manager.data.Save();
		Manager.gm.LvUpdata();
		Manager.gm.StatusPointUpdata();
		// Cleared last so RemovePassbook only works after all saves and UI updates.
		printing = false;
	}

	string SetPrintNumber (int i) {
		string print_bank_number;
		// 印刷する番号が10未満だった時
		if(i < 10) {// スペースをつける
			// For example, 7 becomes " 7", so numbers up to 99 stay two characters wide.
			print_bank_number = i.ToString().PadLeft(2);
		}else{
			print_bank_number = i.ToString();
		}
		return print_bank_number;
	}

	string SetPrintTime () {
		// Month and day, each as two digits, joined by a hyphen.
		return string.Format("{0:D2}",System.DateTime.Now.Month) + "-"
			+ string.Format("{0:D2}",System.DateTime.Now.Day);
	}
	
	string SetPrintDepositState (int i) {
		// 入金か利息かの種別を印刷
		string print_deposit_state;
		if(GameManager.manager.data.passbook.line_list[i].type == Data.Passbook.Line.eTYPE.INTEREST) {
			print_deposit_state = "利息";
		}else if(GameManager.manager.data.passbook.line_list[i].type == Data.Passbook.Line.eTYPE.DEPOSIT) {
			print_deposit_state = "入金";
		}else {
			// Any other line type leaves the column blank.
			print_deposit_state = string.Empty;
		}
		return print_deposit_state;
	}

	string SetPrintDeposit (int i) {
		// A full-width asterisk, digit grouping, then left padding to 14 characters: 1500 becomes
		// "＊1,500" after 8 spaces.
		return ("＊" + string.Format("{0:#,0}", i)).PadLeft(14);
	}

	string SetPrintBalance (long i) {
		return ("＊" + string.Format("{0:#,0}", i)).PadLeft(14);
	}
	
	void ClearPassbook () {
		for(int i=0; i<Data.BANKBOOK_LINE_MAX; ++i) {
			for(int j=0; j<(int)PassBookLineText.eType.Max; ++j) {
				bankbook_line[i].texts[j].text = string.Empty;
			}
		}
	}

	public void SetVideoLoad () {
		if(GameManager.manager.data.video_count >= 5) {
			WebMediator.LoadVideo();
		}
	}

	/// <summary>
	/// The VideoSet animation plays whether the button is being shown or hidden.
	/// </summary>
	public void SetVideoButton (bool active) {
		video_button.gameObject.SetActive(active);
		var anim = GetComponent<Animation>();
		anim.Play("VideoSet");
	}

	public void SetTenTimes () {
		// Uses the same watched_video == 1 test as the deposit multiplier, so the badge shows
		// exactly when the next deposit will be multiplied.
		if(GameManager.manager.data.watched_video == 1) {
			times_10.gameObject.SetActive(true);
		}else{
			times_10.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows one of the three state images; the countdown text is visible only in Active, and Max
	/// changes nothing.
	/// </summary>
	public void DepositImageUpdata (depositType type) {
		switch(type) {
			case depositType.No:
				money_depojit_time.enabled = false;
				no_deposit.enabled = true;
				ok_deposit.enabled = false;
				wait_deposit.enabled = false;
				break;
			case depositType.Active:
				money_depojit_time.enabled = true;
				no_deposit.enabled = false;
				wait_deposit.enabled = true;
				ok_deposit.enabled = false;
				break;
			case depositType.Ok:
				money_depojit_time.enabled = false;
				no_deposit.enabled = false;
				wait_deposit.enabled = false;
				ok_deposit.enabled = true;
				break;
		}
	}

	public void RemovePassbook () {
		if(!printing) {
			Manager.sound.ClosePassbookSound();
			passbook_icon_tap = false;
			Manager.bank.open_passbook.gameObject.SetActive(false);
			StocMoneyTextUpdata();
			var anim = GetComponent<Animation>();
			anim.Play("PigRun");
			anim["PigRun"].speed = -1.0f;
//	インタースチャ−ジアドくん
			if(GameManager.manager.data.interstitial_ON == true) {
				Manager.running = true;
				WebMediator.ShowInterstitial();
			}else{
				// 探索モード続行
				Manager.running = true;
			}
		}
	}

	void PassbookPageUpdata () {
		passbook_page_number.text = "" + GameManager.manager.data.passbook.page;
	}

	void PassbookCountUpdata () {
		passbook_count.text = "" + GameManager.manager.data.passbook.count +"冊目";
	}
}
