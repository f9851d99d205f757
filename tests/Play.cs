using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, a fresh clock and its own PlayerPrefs file, with the console
// captured, and plays the main scene as a user does: frames, taps, keys and plug-in callbacks.
public abstract class Play : IDisposable
{
	const float FRAME = 1 / 30f;
	readonly string prefs = Path.GetTempFileName();
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Engine.Reset();
		Data.RECEIVE_MONEY_TIME_MAX = Data.REMIDER_TIME_MAX;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected static readonly string[] pluses = { "plus_coin_count", "plus_coin_timing", "plus_coin_per", "plus_intrest_timing", "plus_intrest_per" };

	protected static Data data => GameManager.manager.data;
	protected string Output => output.ToString();

	protected static void Launch()
	{
		Scene.LoadMain();
		Engine.Frame(FRAME);
	}

	// Quits (saving PlayerPrefs) and starts again on the same file.
	protected static void Relaunch()
	{
		PlayerPrefs.Save();
		Engine.Reset();
		Launch();
	}

	protected static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FRAME); i > 0; i--)
			Engine.Frame(FRAME);
	}

	protected static void Tap(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

	protected static T Get<T>(string name) =>
		UnityEngine.Object.FindObjectsOfType<Transform>(true).First(t => t.gameObject.name == name).GetComponent<T>();

	protected static string Text(string name) => Get<Text>(name).text;

	protected static string Sprite(string name) => Get<Image>(name).sprite?.name;

	protected static bool Shown(string name) => Get<Transform>(name).gameObject.activeInHierarchy;

	// Taps a shown coin and plays on until its deposit has printed, the passbook left open.
	protected static void CollectAndDeposit()
	{
		Tap(Manager.gm.coin_used_list[0].gameObject.name);
		Wait(32);
	}

	protected static void SavePassbookLines(params int[] deposits)
	{
		long balance = 0;
		for (int i = 0; i < deposits.Length; i++)
		{
			balance += deposits[i];
			PlayerPrefs.SetInt(Data.ID_PASSBOOK_STATE_TYPE + i, (int)Data.Passbook.Line.eTYPE.DEPOSIT);
			PlayerPrefs.SetString(Data.ID_PASSBOOK_STATE_TIME + i, "01-02");
			PlayerPrefs.SetInt(Data.ID_PASSBOOK_STATE_DEPOSIT + i, deposits[i]);
			PlayerPrefs.SetString(Data.ID_PASSBOOK_STATE_BALANCE + i, balance.ToString());
		}
		PlayerPrefs.SetString(Data.ID_BANK_BALANCE, balance.ToString());
	}
}
