/*
 * Checks the rules the jobs depend on. Some tests call Data directly on a new instance without a
 * scene, such as coin draws and level-ups. Others seed PlayerPrefs and play the main scene to
 * reach the edge cases: the top level, a full passbook, interest, upgrade caps, time spent away,
 * and pause and video refusals.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class Rules : Play
{
	[Fact]
	public void Coin_type_is_drawn_from_the_row_of_tCOIN_PER()
	{
		// A new Status must draw only Coin_1. At coin_per 140, all six types appear, and the wide
		// ranges allow for random draws over 1000 tries.
		Data drawer = new Data { status = new Data.Status() };
		Assert.All(Enumerable.Range(0, 100), _ => Assert.Equal(Data.eCoinType.Coin_1, drawer.GetCoinType()));
		drawer.status.coin_per = 140;
		var counts = Enumerable.Range(0, 1000).GroupBy(_ => drawer.GetCoinType()).ToDictionary(g => g.Key, g => g.Count());
		Assert.Equal(6, counts.Count);
		Assert.InRange(counts[Data.eCoinType.Coin_1], 60, 140);
		Assert.InRange(counts[Data.eCoinType.Coin_500], 420, 580);
	}

	[Fact]
	public void Level_up_follows_the_next_balance_and_stops_at_the_top_level()
	{
		// At level 1 with a balance of 3, a single LevelUp call must reach level 4, give 3 points
		// and set the next balance to 4.4756, compared to 4 decimals.
		Data levels = new Data { Level = 1, bank_balance = 3 };
		levels.SetNextBalance();
		Assert.True(levels.LevelUp());
		Assert.Equal(4, levels.Level);
		Assert.Equal(3, levels.reminder_point);
		Assert.Equal(4.4756, levels.next_balance, 4);

		// One level below the top with a huge balance, a single deposit must reach 540 and show
		// MAX and COMPLEAT. Closing the passbook must still resume play.
		PlayerPrefs.SetInt(Data.ID_GAME_LEVEL, 539);
		PlayerPrefs.SetString(Data.ID_BANK_BALANCE, "9000000000000");
		Launch();
		CollectAndDeposit();
		Assert.Equal("MAX", Text("status_level_text"));
		Assert.Equal("COMPLEAT", Text("next_balance_text"));
		Assert.Equal(540, data.Level);
		Tap("OpnePassBook");
		Assert.True(Manager.running);
	}

	[Fact]
	public void Passbook_turns_the_page_past_22_lines_and_the_book_past_20_pages()
	{
		// With 22 rows on page 20, the 23rd deposit starts a new book: its first page shows only
		// the new row, which has a balance of 23.
		SavePassbookLines(Enumerable.Repeat(1, 22).ToArray());
		PlayerPrefs.SetInt(Data.ID_PASSBOOK_STATE_PAGE, 20);
		Launch();
		CollectAndDeposit();
		Assert.Equal(" 1", Text("BankBookText1_1"));
		Assert.Equal("＊23".PadLeft(14), Text("BankBookText1_5"));
		Assert.Equal("", Text("BankBookText2_1"));
		Assert.Single(data.passbook.line_list);
		Assert.Equal("1", Text("passbook_page_number"));
		Assert.Equal("2冊目", Text("passbook_count"));
	}

	[Fact]
	public void Deposit_is_ten_times_after_a_video_and_interest_is_credited_every_interest_timing()
	{
		// The balance is 100000, the next deposit is x10 and 49 deposits are counted, so this one
		// is the 50th. That gives 100010, then interest of 100 (0.1% of 100010 is 100.01), and
		// 100110. The next deposit is back to 1, giving 100111.
		SavePassbookLines(100000);
		PlayerPrefs.SetInt(Data.ID_WATCHED_VIDEO, 1);
		PlayerPrefs.SetInt("ReceiveMoneyCount", 49);
		Launch();
		Assert.True(Shown("times_10"));
		CollectAndDeposit();
		var lines = data.passbook.line_list;
		Assert.Equal((10, 100010L), (lines[1].deposit, lines[1].balance));
		Assert.Equal((Data.Passbook.Line.eTYPE.INTEREST, 100, 100110L), (lines[2].type, lines[2].deposit, lines[2].balance));
		Assert.Equal("利息", Text("BankBookText3_3"));
		Tap("OpnePassBook");
		CollectAndDeposit();
		Assert.Equal(4, lines.Count);
		Assert.Equal(100111, lines[3].balance);
	}

	[Fact]
	public void Upgrades_stop_at_their_caps_and_show_the_max_sprite()
	{
		// Seeds each upgrade at its cap with one point. Each tap must then spend nothing and show
		// the max sprite.
		PlayerPrefs.SetInt(Data.ID_STATE_COIN_COUNT, 100);
		PlayerPrefs.SetFloat(Data.ID_STATE_COIN_TIME, 6);
		PlayerPrefs.SetInt(Data.ID_STATE_COIN_PER, 140);
		PlayerPrefs.SetInt(Data.ID_STATE_INTREST_TIMING, 10);
		PlayerPrefs.SetFloat(Data.ID_STATE_INTREST_PER, 10);
		PlayerPrefs.SetInt(Data.ID_GAME_POINT, 1);
		Launch();
		Tap("status");
		foreach (string plus in pluses)
		{
			Tap(plus);
			Assert.Equal("status_max", Sprite(plus));
		}
		Assert.Equal(1, data.reminder_point);
	}

	[Fact]
	public void Without_points_upgrades_do_nothing_and_are_dimmed_and_no_point_shows()
	{
		// With no points the tap only plays tapSE, once. All upgrades are dimmed and no point
		// digit is visible.
		Launch();
		Tap("status");
		Tap("plus_coin_count");
		Assert.Equal(1, data.status.coin_count);
		Assert.Single(Output.Split('\n'), l => l.Contains("tapSE"));
		Assert.All(pluses, plus => Assert.Equal(0.5f, Get<UnityEngine.UI.Image>(plus).color.a));
		Assert.All(new[] { "point0", "point1", "point2", "point3" }, p => Assert.Equal(0, Get<UnityEngine.UI.Image>(p).color.a));
	}

	[Fact]
	public void Timers_count_down_the_time_spent_away()
	{
		// The last save is 5 s ago, so the 3 s timer has expired and shows one coin. The 8 s timer
		// has 3 s left; 2.9 allows for the launch frame.
		PlayerPrefs.SetString("PrevSystemTime", (DateTime.Now.Ticks / TimeSpan.TicksPerSecond - 5).ToString());
		PlayerPrefs.SetInt(Data.ID_STATE_COIN_COUNT, 2);
		PlayerPrefs.SetInt(Data.ID_COIN_REMINDER_COUNT, 2);
		PlayerPrefs.SetString(Data.ID_COIN_REMINDER_TIME + 0, "3");
		PlayerPrefs.SetString(Data.ID_COIN_REMINDER_TIME + 1, "8");
		Launch();
		Assert.Single(Manager.gm.coin_used_list);
		Assert.InRange(Assert.Single(Manager.gm.coin_reminder_list).time, 2.9f, 3);
	}

	[Fact]
	public void Paused_play_refuses_status_coins_and_videos_and_the_status_panel_refuses_the_passbook()
	{
		Launch();
		// Sends the plug-in's load callback straight to the Manager, so a video is on offer before
		// the pause.
		GameObject.Find("Manager").SendMessage("videoAdLoaded", "");
		Tap("passbook");
		Tap("status");
		Tap(Manager.gm.coin_used_list[0].gameObject.name);
		Tap("video_button");
		Wait(0.6f);
		// While the passbook is open, the status panel never fills, the coin is not collected and
		// the video gives no x10.
		Assert.Equal("", Text("status_coin_max_text"));
		Assert.Equal("¥0", Text("money_stoc"));
		Assert.False(Shown("times_10"));
		Tap("OpnePassBook");
		Tap("status");
		Tap("passbook");
		Wait(0.6f);
		Assert.False(Shown("OpnePassBook"));
		Tap("status");
		// After the status panel is toggled closed, tapping a coin from the unused list adds
		// nothing, and the whole test never plays coinSE.
		Tap(Manager.gm.coin_unused_list[0].gameObject.name);
		Assert.Equal("¥0", Text("money_stoc"));
		Assert.DoesNotContain("coinSE", Output);
	}

	[Fact]
	public void A_failed_video_records_nothing_and_an_untaken_offer_is_withdrawn_at_the_next_deposit()
	{
		Launch();
		GameObject manager = GameObject.Find("Manager");
		manager.SendMessage("videoAdLoaded", "");
		// A failed video must hide the offer and store 0 for watched. An offer loaded and not
		// taken must be gone after the next deposit, which stays at 1.
		manager.SendMessage("videoAdFailedToPlay", "");
		Assert.False(Shown("video_button"));
		Assert.False(Shown("times_10"));
		Assert.Equal(0, PlayerPrefs.GetInt(Data.ID_WATCHED_VIDEO, -1));
		manager.SendMessage("videoAdLoaded", "");
		CollectAndDeposit();
		Assert.False(Shown("video_button"));
		Assert.Equal(1, data.bank_balance);
	}
}
