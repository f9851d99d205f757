/*
 * Plays the main scene through user actions and reads back its screen, sound log, saved prefs and
 * the data behind them, one test per job. Each test sets PlayerPrefs first, then calls Launch, so
 * the scene starts from that save. Time passes only through Wait, in 1/30 s frames, and Relaunch
 * saves and starts over on the same prefs file. The last two tests load the Basics and Sequences
 * scenes instead and check cube paths with AssertNear.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of JOBS.md, through the scene that src/ builds.
public class Jobs : Play
{
	/// <summary>
	/// Cell names are row then column, both 1-based, so Line(1, 5) reads BankBookText1_5, the fifth
	/// column of the first printed row.
	/// </summary>
	static string Line(int line, int column) => Text("BankBookText" + line + "_" + column);

	[Fact]
	public void Launch_loads_the_save_and_binds_the_scene()
	{
		PlayerPrefs.SetInt(Data.ID_STOC_COIN, 1234);
		PlayerPrefs.SetInt(Data.ID_GAME_LEVEL, 3);
		Launch();
		Assert.True(Manager.running);
		Assert.Equal("¥1,234", Text("money_stoc"));
		Assert.Equal("3", Text("status_level_text"));
		Assert.Equal("¥3", Text("next_balance_text"));
		Assert.Equal("status_closed", Sprite("status"));
		Assert.False(Shown("OpnePassBook"));
		// Names are 1-based but the arrays are 0-based, so row 22, column 6 must be the same Text
		// object as bankbook_line[21].texts[5].
		Assert.Same(Get<Text>("BankBookText22_6"), Manager.bank.bankbook_line[21].texts[5]);
	}

	[Fact]
	public void Coin_respawn_shows_a_coin_when_its_timer_runs_out()
	{
		// Gives reminder slot 0 one second left, so no coin shows at launch. Wait(1.1f) runs 33
		// frames, about 1.1 s, which lets that timer expire.
		PlayerPrefs.SetString(Data.ID_COIN_REMINDER_TIME + 0, "1");
		Launch();
		Assert.Empty(Manager.gm.coin_used_list);
		Wait(1.1f);
		Coin coin = Assert.Single(Manager.gm.coin_used_list);
		Assert.Equal(1, coin.GetComponent<Image>().color.a);
		Assert.Equal("Coin_1", Sprite(coin.gameObject.name));
		Assert.Equal(0, PlayerPrefs.GetInt(Data.ID_COIN_STATE + coin.id));
		Assert.Equal(0, PlayerPrefs.GetInt(Data.ID_COIN_REMINDER_COUNT, -1));
	}

	[Fact]
	public void Collect_a_coin_counts_it_and_flies_it_to_the_pig()
	{
		Launch();
		Coin coin = Manager.gm.coin_used_list[0];
		Vector3 start = coin.transform.position;
		Tap(coin.gameObject.name);
		// Output is the console captured by Play, so the expected line is the sound log of the
		// tap.
		Assert.Contains("PlayOneShot coinSE", Output);
		Assert.Equal("¥1", Text("money_stoc"));
		Wait(0.45f);
		// Partway through the flight the coin must be below its start but still above y = -399.
		Assert.InRange(coin.transform.position.y, -399, start.y - 1);
		Wait(0.4f);
		// After about 0.85 s the coin is back at its start, hidden and in the unused list, and a
		// new reminder with 19 to 20 s left is running.
		Assert.Equal(start, coin.transform.position);
		Assert.Equal(0, coin.GetComponent<Image>().color.a);
		Assert.Contains(coin, Manager.gm.coin_unused_list);
		Assert.InRange(Assert.Single(Manager.gm.coin_reminder_list).time, 19, 20);
	}

	[Fact]
	public void Deposit_moves_the_stock_into_the_balance_when_the_countdown_ends()
	{
		Launch();
		Tap(Manager.gm.coin_used_list[0].gameObject.name);
		Wait(10);
		// Play sets the deposit countdown to the reminder time, 20 s here. After 10 s the label
		// may read 9 or 10 because of frame rounding.
		Assert.Matches(@"^(9|10) 秒$", Text("money_depojit_time"));
		Assert.Equal(0, data.bank_balance);
		// Another 10.2 s takes the total past 20 s, so the deposit must have happened.
		Wait(10.2f);
		Assert.Contains("PlayOneShot depositSE", Output);
		Assert.Equal(1, data.bank_balance);
		Assert.Equal("¥0", Text("money_stoc"));
		Assert.Equal(1, Assert.Single(data.passbook.line_list).deposit);
	}

	[Fact]
	public void Passbook_prints_the_new_line_character_by_character_then_levels_up_and_saves()
	{
		Launch();
		Tap(Manager.gm.coin_used_list[0].gameObject.name);
		// At 21.6 s the passbook is open and printing has begun: column 1 is filled, column 6 is
		// still empty.
		Wait(21.6f);
		Assert.True(Shown("OpnePassBook"));
		Assert.Equal(" 1", Line(1, 1));
		Assert.Equal("", Line(1, 6));
		// After 10 more seconds the whole row is printed. The amount is right-aligned in 14
		// characters, "＊1" after 12 spaces.
		Wait(10);
		Assert.Equal(DateTime.Now.ToString("MM-dd"), Line(1, 2));
		Assert.Equal("入金", Line(1, 3));
		Assert.Equal("＊1".PadLeft(14), Line(1, 5));
		Assert.Equal("app", Line(1, 6));
		Assert.Contains("PlayOneShot LevelUpSE", Output);
		Assert.Equal("2", Text("status_level_text"));
		Assert.Equal(1, data.reminder_point);
		Assert.Equal("20秒", Text("money_depojit_time"));
		// The PLAYERPREFS variable names the temp file Play created, so this reads what the save
		// actually wrote.
		Assert.Contains("string BankBalance 1", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS")));
		Tap("OpnePassBook");
		Assert.False(Shown("OpnePassBook"));
		Assert.True(Manager.running);
	}

	[Fact]
	public void Browse_the_passbook_shows_every_line_while_paused()
	{
		// Two saved deposits of 5 and 7 give running balances 5 and 12, so row 2, column 5 must
		// show ＊12.
		SavePassbookLines(5, 7);
		Launch();
		Tap("passbook");
		Assert.False(Manager.running);
		Assert.EndsWith("PAUSE", Text("money_depojit_time"));
		Wait(0.6f);
		Assert.Equal("＊12".PadLeft(14), Line(2, 5));
		Assert.Equal("01-02", Line(1, 2));
		Tap("OpnePassBook");
		Assert.True(Manager.running);
	}

	[Fact]
	public void Status_panel_pauses_and_shows_the_status_and_points()
	{
		PlayerPrefs.SetInt(Data.ID_GAME_POINT, 25);
		Launch();
		Tap("status");
		Wait(0.4f);
		Assert.False(Manager.running);
		Assert.Equal("status_opened", Sprite("status"));
		// Expected default status values for a fresh save.
		Assert.Equal(new[] { "1枚", "20.0秒", "入金50回", "0.1%", "100%", "0%", "0%", "0%", "0%", "0%" }, new[] {
			"status_coin_max_text", "status_coin_timing_text", "status_intrest_timing_text", "status_intrest_per_text", "status_coin_per_text0",
			"status_coin_per_text1", "status_coin_per_text2", "status_coin_per_text3", "status_coin_per_text4", "status_coin_per_text5" }.Select(Text));
		// With 25 points the digit images read num_panel, num_2, num_5, and the fourth has no
		// sprite and is made invisible (alpha 0).
		Assert.Equal(new[] { "num_panel", "num_2", "num_5", null }, new[] { "point0", "point1", "point2", "point3" }.Select(Sprite));
		Assert.Equal(0, Get<Image>("point3").color.a);
		Tap("status");
		Wait(0.4f);
		Assert.True(Manager.running);
		Assert.Equal("status_closed", Sprite("status"));
	}

	[Fact]
	public void Upgrades_each_spend_a_point()
	{
		PlayerPrefs.SetInt(Data.ID_GAME_POINT, 5);
		Launch();
		Tap("status");
		// Five points and five upgrades: each tap must spend exactly one point, leaving 0.
		foreach (string plus in pluses)
			Tap(plus);
		Assert.Equal(0, data.reminder_point);
		Assert.Equal("2枚", Text("status_coin_max_text"));
		Assert.Equal("19.9秒", Text("status_coin_timing_text"));
		Assert.Equal("99%", Text("status_coin_per_text0"));
		Assert.Equal("入金49回", Text("status_intrest_timing_text"));
		Assert.Equal("0.2%", Text("status_intrest_per_text"));
		// With no points left, the upgrade button is dimmed to half alpha.
		Assert.Equal(0.5f, Get<Image>("plus_coin_count").color.a);
		Wait(0.1f);
		Assert.Equal(2, Manager.gm.coin_used_list.Count);
		// Relaunch saves and restarts, so the upgrades must come back from PlayerPrefs.
		Relaunch();
		Assert.Equal(2, data.status.coin_count);
		Assert.Equal(0.2f, data.status.interest_per, 3);
	}

	[Fact]
	public void Level_display_groups_the_next_balance_and_shows_max_at_the_top()
	{
		PlayerPrefs.SetInt(Data.ID_GAME_LEVEL, 150);
		Launch();
		Assert.Equal("150", Text("status_level_text"));
		Assert.Equal("¥31,646", Text("next_balance_text"));
		PlayerPrefs.SetInt(Data.ID_GAME_LEVEL, 540);
		Relaunch();
		Assert.Equal("MAX", Text("status_level_text"));
		Assert.Equal("COMPLEAT", Text("next_balance_text"));
	}

	[Fact]
	public void Rewarded_video_every_fifth_deposit_makes_the_next_deposit_ten_times()
	{
		// Four deposits are already counted, so the one in CollectAndDeposit is the fifth and
		// should offer the video.
		PlayerPrefs.SetInt(Data.ID_VIDEO_COUNT, 4);
		Launch();
		CollectAndDeposit();
		Assert.True(Shown("video_button"));
		Tap("OpnePassBook");
		// The stub answers PlayVideo one frame later, so the Wait lets its callback reach the
		// Manager before checking.
		Tap("video_button");
		Wait(0.1f);
		Assert.False(Shown("video_button"));
		Assert.True(Shown("times_10"));
		CollectAndDeposit();
		// The video makes this deposit 10 instead of 1, so the balance is 1 + 10 = 11 and the x10
		// badge goes away.
		Assert.Equal(10, data.passbook.line_list.Last().deposit);
		Assert.Equal(11, data.bank_balance);
		Assert.False(Shown("times_10"));
	}

	[Fact]
	public void Interstitial_loads_after_three_openings_and_shows_when_the_passbook_closes()
	{
		// Starts with three openings already counted, so opening the passbook here loads an
		// interstitial and resets the count to 0.
		PlayerPrefs.SetInt(Data.ID_INTERSTITIAL_COUNT, 3);
		Launch();
		Tap("passbook");
		Wait(0.6f);
		Assert.Contains("interstitialAdLoaded", Output);
		Assert.Equal(0, data.interstitial_count);
		Assert.True(data.interstitial_ON);
		Tap("OpnePassBook");
		Wait(0.1f);
		Assert.Contains("interstitialAdShowed", Output);
		Assert.False(data.interstitial_ON);
	}

	[Fact]
	public void Banner_is_shown_at_launch()
	{
		Launch();
		// Exactly one banner log line is allowed.
		Assert.Single(Output.Split('\n'), l => l.Contains("banner shown"));
	}

	[Fact]
	public void Back_key_or_menu_key_quits()
	{
		Launch();
		// Escape must not quit after one frame but must after the second. The Menu key below must
		// quit after a single frame.
		Engine.PressKey(KeyCode.Escape);
		Wait(1 / 30f);
		Assert.False(Engine.quitting);
		Wait(1 / 30f);
		Assert.True(Engine.quitting);
		Engine.quitting = false;
		Engine.PressKey(KeyCode.Menu);
		Wait(1 / 30f);
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void Links_open_their_pages()
	{
		Launch();
		Tap("app");
		Tap("twitter");
		// Each link plays the tap sound before opening its page. The \r are removed so the check
		// does not depend on line endings.
		Assert.Contains("PlayOneShot tapSE\nOpenURL https://play.google.com/store/apps/developer?id=GarnoBex\n"
			+ "PlayOneShot tapSE\nOpenURL https://twitter.com/nortenex_info", Output.Replace("\r", ""));
	}

	[Fact]
	public void Sound_plays_each_actions_clip()
	{
		Launch();
		Tap("status");
		Tap("status");
		CollectAndDeposit();
		Tap("OpnePassBook");
		// Each clip only has to appear somewhere in the log, in any order.
		foreach (string clip in new[] { "tapSE", "coinSE", "depositSE", "openSE", "printSE", "LevelUpSE", "closeSE" })
			Assert.Contains("PlayOneShot " + clip, Output);
	}

	[Fact]
	public void Screen_layout_letterboxes_a_4_3_screen_and_fills_a_tall_one()
	{
		Launch();
		CanvasScaler canvas = Get<CanvasScaler>("Canvas");
		Assert.Equal(new Vector2(800, 1200), canvas.referenceResolution);
		Assert.Equal(0, canvas.matchWidthOrHeight);
		Assert.Equal(new Rect(0, 0, 1, 1), Get<Camera>("MainCamera").rect);
		// At 768x1024 the reference becomes 800x1400 and matches height, and the camera takes the
		// middle 0.75 of the width with 0.125 on each side (0.125 + 0.75 + 0.125 = 1).
		Screen.SetResolution(768, 1024, true);
		Wait(1 / 30f);
		Assert.Equal(new Vector2(800, 1400), canvas.referenceResolution);
		Assert.Equal(1, canvas.matchWidthOrHeight);
		Assert.Equal(new Rect(0.125f, 0, 0.75f, 1), Get<Camera>("MainCamera").rect);
	}

	[Fact]
	public void Save_and_restore_brings_back_the_game_as_it_was_left()
	{
		Launch();
		CollectAndDeposit();
		Tap("OpnePassBook");
		Wait(1);
		Tap(Manager.gm.coin_used_list[0].gameObject.name);
		Wait(1);
		Tap("status");
		Tap("plus_coin_timing");
		// The state checked below covers balance, passbook, level, points, upgrade, video count
		// and a coin timer that was still running at the restart.
		Relaunch();
		Assert.Equal(1, data.bank_balance);
		Assert.Equal("¥1", Text("money_stoc"));
		Assert.Equal(1, Assert.Single(data.passbook.line_list).balance);
		Assert.Equal("2", Text("status_level_text"));
		Assert.Equal(0, data.reminder_point);
		Assert.Equal(19.9f, data.status.coin_time, 3);
		Assert.Equal(1, data.video_count);
		// The only coin was collected a second before saving, so none is shown and its reminder
		// still has 19 to 20 s left.
		Assert.Empty(Manager.gm.coin_used_list);
		Assert.InRange(Assert.Single(Manager.gm.coin_reminder_list).time, 19, 20);
	}

	[Fact]
	public void Basics_cubes_move_by_minus_2_2_0_and_back_forever()
	{
		Scene.LoadBasics();
		Wait(1 / 30f);
		Transform a = Get<Transform>("CubeA"), b = Get<Transform>("CubeB");
		Vector3 a0 = a.position, b0 = b.position;
		// At 1 s the cubes are (-2, 2, 0) away from where they started, and 5 s later they are
		// back.
		Wait(1);
		AssertNear(a0 + new Vector3(-2, 2, 0), a.position);
		AssertNear(b0 + new Vector3(-2, 2, 0), b.position);
		Wait(5);
		AssertNear(a0, a.position);
		AssertNear(b0, b.position);
	}

	[Fact]
	public void Sequences_target_rises_turns_scales_and_moves_four_times_back_and_forth()
	{
		Scene.LoadSequences();
		Wait(1 / 30f);
		Transform target = Get<Transform>("Cube");
		// The checks are taken at 1, 2, 4 and 10 s. At the end the cube is back at the origin with
		// unit scale.
		Wait(1);
		AssertNear(new Vector3(3, 2, 0), target.position);
		AssertNear(new Vector3(0, 135, 0), target.eulerAngles);
		Wait(1);
		AssertNear(new Vector3(1, 0.2f, 1), target.localScale);
		AssertNear(new Vector3(4, 2, 0), target.position);
		Wait(2);
		AssertNear(new Vector3(0, 0, 0), target.position);
		Wait(6);
		AssertNear(new Vector3(0, 0, 0), target.position);
		AssertNear(new Vector3(1, 1, 1), target.localScale);
	}

	/// <summary>
	/// The sum of the absolute axis errors must be below 0.05, so (0.02, 0.02, 0.02) already fails
	/// with 0.06.
	/// </summary>
	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Vector3 d = expected - actual;
		Assert.True(Math.Abs(d.x) + Math.Abs(d.y) + Math.Abs(d.z) < 0.05f, expected + " != " + actual);
	}
}
