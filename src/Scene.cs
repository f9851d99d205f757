/*
 * Stands in for the scene files, which are not written: creates the objects that the Main, Basics
 * and Sequences scenes hold and wires them as the scene would. Sprites and sounds are blank
 * placeholders named after their fields; animation clips carry only their events.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each Load method fills the stub scene; the host finds objects by name and takes the first match,
/// so names must stay unique.
/// </summary>
public static class Scene
{
	public static void LoadMain()
	{
		Sound sound = Add<Sound>("Sound");
		sound.gameObject.AddComponent<AudioSource>();
		// Blank assets named by path; the stub AudioSource prints that name on PlayOneShot.
		sound.tapSE = Resources.Load<AudioClip>("tapSE");
		sound.printSE = Resources.Load<AudioClip>("printSE");
		sound.depositSE = Resources.Load<AudioClip>("depositSE");
		sound.LevelUpSE = Resources.Load<AudioClip>("LevelUpSE");
		sound.coinSE = Resources.Load<AudioClip>("coinSE");
		sound.openSE = Resources.Load<AudioClip>("openSE");
		sound.closeSE = Resources.Load<AudioClip>("closeSE");

		GameManager gm = Add<GameManager>("GameManager");
		Animation gm_anim = gm.gameObject.AddComponent<Animation>();
		// OpenStatus and CloseStatus call ChangeStatusSprite with 0 and 1 at 0.3 s; PointUp has no
		// events, so its length is 0 and it stops on its first frame.
		gm_anim.AddClip(Clip(0.3f, "ChangeStatusSprite", 0), "OpenStatus");
		gm_anim.AddClip(Clip(0.3f, "ChangeStatusSprite", 1), "CloseStatus");
		gm_anim.AddClip(new AnimationClip(), "PointUp");
		gm.status_max = Resources.Load<Sprite>("status_max");
		// Only the image is kept; the button is reached by tapping status.
		gm.status_image = AddButton("status", gm.TouchStatus).image;
		gm.status_coin_max_text = Add<Text>("status_coin_max_text");
		gm.status_coin_timing_text = Add<Text>("status_coin_timing_text");
		gm.status_intrest_timing_text = Add<Text>("status_intrest_timing_text");
		gm.status_intrest_per_text = Add<Text>("status_intrest_per_text");
		gm.status_level_text = Add<Text>("status_level_text");
		gm.next_balance_text = Add<Text>("next_balance_text");
		for(int i = 0; i < 6; i++)
		{
			gm.coin_sprite[i] = Resources.Load<Sprite>(((Data.eCoinType)i).ToString());
			// Index i pairs the sprite for coin type i with the text status_coin_per_text{i}.
			gm.status_coin_per_text[i] = Add<Text>("status_coin_per_text" + i);
		}
		string[] plus_names = { "plus_coin_count", "plus_coin_timing", "plus_coin_per", "plus_intrest_timing", "plus_intrest_per" };
		// Paired with plus_names by index: button i calls pushes[i], so both keep one order.
		UnityAction[] pushes = { gm.StatusCoinCountPush, gm.StatusCoinTimingPush, gm.StatusCoinTypePerPush, gm.StatusIntrestTimingPush, gm.StatusIntrestPerPush };
		for(int i = 0; i < 5; i++)
		{
			gm.plus_button[i] = AddButton(plus_names[i], pushes[i]);
		}
		for(int i = 0; i < 4; i++)
		{
			gm.point[i] = Add<Image>("point" + i);
		}
		for(int i = 0; i < 10; i++)
		{
			gm.sprite_num[i] = Resources.Load<Sprite>("num_" + i);
		}
		// Slots 0 to 9 hold num_0 to num_9; slot 10 holds the panel.
		gm.sprite_num[10] = Resources.Load<Sprite>("num_panel");
		gm.sprite_status[0] = Resources.Load<Sprite>("status_opened");
		gm.sprite_status[1] = Resources.Load<Sprite>("status_closed");
		// Not stored; reached only by tapping their names.
		AddButton("passbook", gm.TouchPassbook);
		AddButton("app", gm.TouchApp);
		AddButton("twitter", gm.TouchTwitter);

		Bank bank = Add<Bank>("Bank");
		Animation bank_anim = bank.gameObject.AddComponent<Animation>();
		// PigRun calls OpenPassbook and DisplayPassbook calls OpenPassbookAnimEnd, each at 0.5 s;
		// VideoSet has no events.
		bank_anim.AddClip(Clip(0.5f, "OpenPassbook"), "PigRun");
		bank_anim.AddClip(Clip(0.5f, "OpenPassbookAnimEnd"), "DisplayPassbook");
		bank_anim.AddClip(new AnimationClip(), "VideoSet");
		// Its texts are made as its children, so they are inactive in hierarchy whenever it is.
		bank.open_passbook = AddButton("OpnePassBook", bank.RemovePassbook, bank.transform).image;
		for(int i = 0; i < Data.BANKBOOK_LINE_MAX; i++)
		{
			// Entries start empty; the Text names count from 1, so i = 0, j = 2 gives
			// BankBookText1_3.
			bank.bankbook_line[i] = new Bank.PassBookLineText();
			for(int j = 0; j < (int)Bank.PassBookLineText.eType.Max; j++)
			{
				Add<Text>("BankBookText" + (i + 1) + "_" + (j + 1), bank.open_passbook.transform);
			}
		}
		bank.money_depojit_time = Add<Text>("money_depojit_time");
		bank.money_stoc = Add<Text>("money_stoc");
		bank.close_passbook = Add<Image>("close_passbook");
		bank.no_deposit = Add<Image>("no_deposit");
		bank.ok_deposit = Add<Image>("ok_deposit");
		bank.wait_deposit = Add<Image>("wait_deposit");
		bank.deposit_flame = Add<Image>("deposit_flame");
		bank.passbook_page_number = Add<Text>("passbook_page_number");
		bank.passbook_count = Add<Text>("passbook_count");
		// No listener yet, as null adds none; Manager's comes later. While inactive, the host
		// can't tap it.
		bank.video_button = AddButton("video_button", null);
		bank.video_button.gameObject.SetActive(false);
		bank.times_10 = Add<Image>("times_10");
		bank.pig_image = Add<Image>("ImagePig");
		bank.pig_image.transform.position = new Vector3(0, -400, 0);

		// Both clips are shared by every coin; each Animation keeps its own play state.
		AnimationClip coin_create = new AnimationClip();
		AnimationClip tap_coin = Clip(0.2f, "DoCoinMove");
		for(int i = 1; i <= Data.COIN_MAX; i++)
		{
			Coin coin = Add<Coin>("Imagecoin" + i);
			coin.gameObject.AddComponent<Image>();
			coin.gameObject.AddComponent<Button>().onClick.AddListener(coin.OnTouchCoin);
			Animation coin_anim = coin.gameObject.AddComponent<Animation>();
			coin_anim.AddClip(coin_create, "CoinCreate");
			coin_anim.AddClip(tap_coin, "TapCoin");
			// Ten per row, 70 apart: coin 1 at (-315, -200), coin 10 at (315, -200), coin 11 at
			// (-315, -130).
			coin.transform.position = new Vector3((i - 1) % 10 * 70 - 315, (i - 1) / 10 * 70 - 200, 0);
		}

		MainCamera main_camera = Add<MainCamera>("MainCamera");
		main_camera.c = main_camera.gameObject.AddComponent<Camera>();
		// The scaler sits on its own Canvas object, not on the camera's.
		main_camera.canvas_scaler = Add<CanvasScaler>("Canvas");

		Manager manager = Add<Manager>("Manager");
		// Wired last because Manager is made after Bank.
		bank.video_button.onClick.AddListener(manager.PlayVideo);
	}

	public static void LoadBasics()
	{
		Basics basics = Add<Basics>("Basics");
		basics.cubeA = new GameObject("CubeA").transform;
		basics.cubeA.position = new Vector3(-1, 0, 0);
		basics.cubeB = new GameObject("CubeB").transform;
		basics.cubeB.position = new Vector3(1, 0, 0);
	}

	public static void LoadSequences()
	{
		Add<Sequences>("Sequences").target = new GameObject("Cube").transform;
	}

	/// <summary>
	/// The stub's AddComponent runs Awake on an active MonoBehaviour at once, before the caller
	/// sets any field.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		return obj.AddComponent<T>();
	}

	static Button AddButton(string name, UnityAction call, Transform parent = null)
	{
		// The Image is added first, so Button.image, which the stub reads with GetComponent, finds
		// it.
		Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
		button.onClick.AddListener(call);
		return button;
	}

	// A clip whose only event, at its end, calls the function.
	static AnimationClip Clip(float length, string function, int parameter = 0)
	{
		AnimationClip clip = new AnimationClip();
		// Set at the clip's end, the event fires in the frame whose advance reaches length, as the
		// state stops.
		clip.AddEvent(new AnimationEvent { time = length, functionName = function, intParameter = parameter });
		return clip;
	}
}
