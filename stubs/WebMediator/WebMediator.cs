/*
 * Plain stand-in for the WebMediator ad mediation plug-in (banner, rewarded video, interstitial): an
 * ad service, so no ad is loaded or shown. Each call answers as the native plug-in does, with its
 * callback sent to the "Manager" object on the next frame; ShowBanner only says so.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebMediator : MonoBehaviour
{
	static bool no_ads;
	readonly Queue<string> answers = new Queue<string>();

	public static void Install(bool no_ads)
	{
		WebMediator.no_ads = no_ads;
	}

	public static void ShowBanner()
	{
		if (!no_ads)
		{
			Debug.Log("WebMediator: banner shown");
		}
	}

	public static void LoadVideo()
	{
		Answer("videoAdLoaded");
	}

	public static void PlayVideo()
	{
		Answer("videoAdPlayed");
	}

	public static void LoadInterstitial()
	{
		Answer("interstitialAdLoaded");
	}

	public static void ShowInterstitial()
	{
		Answer("interstitialAdShowed");
	}

	static void Answer(string callback)
	{
		GameObject plugin = GameObject.Find("[WebMediator]");
		if (plugin == null)
		{
			plugin = new GameObject("[WebMediator]");
			plugin.AddComponent<WebMediator>();
		}
		plugin.GetComponent<WebMediator>().answers.Enqueue(callback);
	}

	void Update()
	{
		while (answers.Count > 0)
		{
			GameObject.Find("Manager").SendMessage(answers.Dequeue(), "");
		}
	}
}
