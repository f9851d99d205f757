/*
 * Bootstraps the game in Awake: it creates and loads the saved Data, then publishes itself and the
 * GameManager, Bank and Sound components through static fields found by object name. It also
 * starts the ad mediator and banner and marks play as running. Unity runs every Awake before any
 * Start, so GameManager.Start can already use manager and its data. The other methods quit on the
 * Android back or menu key and react to ad callbacks by toggling the video button and recording
 * whether a video was watched.
 */
using UnityEngine;

public class Manager : MonoBehaviour {

	public bool no_ads;
	public Data data;
	public static GameManager gm;
	public static Bank bank;
	public static Sound sound;
	public static bool running;

	void Awake () {
		data = new Data();
		data.LoadData();
		GameManager.manager = GameObject.Find("Manager").GetComponent<Manager>();
		GameObject obj;
		obj = GameObject.Find("GameManager");
		gm = obj.GetComponent<GameManager>();
        obj = GameObject.Find("Bank");
        bank = obj.GetComponent<Bank>();
		obj = GameObject.Find("Sound");
		sound = obj.GetComponent<Sound>();
		WebMediator.Install(no_ads);
		WebMediator.ShowBanner();
		running = true;
	}

	void Update()
	{
		BackKey();
	}

	//戻るボタン
	private void BackKey()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.GetKeyUp(KeyCode.Escape)||Input.GetKey(KeyCode.Menu)) 
			{
				Application.Quit();
			}
		}
	}

	//WebMediator関連
	public void LoadVideo()
	{
        Debug.Log("[MONEY] <LoadVideo>");
		WebMediator.LoadVideo();
	}

	public void PlayVideo()
	{
        Debug.Log("[MONEY] <PlayVideo>");
		// Videos are refused while the status panel has paused the game.
		if(running)
		WebMediator.PlayVideo();
	}
    
	public void videoAdLoaded(string str)
	{
        Debug.Log("[MONEY] videoAdLoaded");
		data.SetVideoCount(0);
		bank.SetVideoButton(true);
    }

	public void videoAdFailedToLoad(string str)
	{
        Debug.Log("[MONEY] videoAdFailedToLoad");
    }

	public void videoAdPlayed(string str)
	{
        Debug.Log("[MONEY] videoAdPlayed");
		bank.SetVideoButton(false);
		// A finished video records 1 and saves it before SetTenTimes; a failed play records 0.
		data.SetWatchedVideo(1);
		data.SaveWatchedVideo();
        bank.SetTenTimes();
	}

	public void videoAdFailedToPlay(string str)
	{
        Debug.Log("[MONEY] videoAdFailedToPlay");
		bank.SetVideoButton(false);
		data.SetWatchedVideo(0);
		data.SaveWatchedVideo();
	}

	public void interstitialAdLoaded()
	{
		Debug.Log("interstitialAdLoaded");
		data.interstitial_count = 0;
	}

	public void interstitialAdFailedToLoad()
	{
		Debug.Log("interstitialAdFailedToLoad");
	}

	public void interstitialAdShowed()
	{
		data.interstitial_ON = false;
		Debug.Log("interstitialAdShowed");
	}

	public void interstitialAdFailedToShow()
	{
        data.interstitial_ON = false;
		Debug.Log("interstitialAdFailedToShow");
	}
}
