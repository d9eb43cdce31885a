/*
 * Tests that drive the shop and video dialogs through a Phone: each test may set switches or seed
 * Prefs, plays a list of click and "screen" commands, and checks the dumped screens, saved prefs
 * and server log. Phone.After takes one dump out of the output by its "screen" marker and index,
 * and Phone.Shown reads the text at a path in it. Every test expects a menu hint count of 7 before
 * any gain.
 */
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Path prefixes that are joined with child element names to address the shop and video
	/// dialogs.
	/// </summary>
	const string shop = "ShopDialogCanvas/ShopDialog/", videos = "TapsellDialogCanvas/TapsellDialog/";

	[Fact]
	public void TheShopListsFourPacksAndAnUnpaidBuyShowsTheError()
	{
		using (Phone phone = new Phone())
		{
			// No "paid" switch is set, so buying pack 1 should fail.
			string screen = Phone.After(phone.Play("click MenuScreen/ShowShopDialog", "click " + shop + "ShopItemGrid/1", "screen"), "screen");
			Assert.Contains(shop + "ShopItemGrid/ShopItem(Clone)/Amount text=\"19\"", screen);
			Assert.Contains(shop + "ShopItemGrid/ShopItem(Clone)/Price text=\"1999\"", screen);
			Assert.Contains(shop + "ShopItemGrid/ShopItem(Clone)/Amount text=\"199\"", screen);
			Assert.Contains(shop + "ShopItemGrid/ShopItem(Clone)/Price text=\"9999\"", screen);
			// Split gives one piece more than the matches, so four packs yield five pieces.
			Assert.Equal(4, screen.Split("/Amount").Length - 1);
			Assert.Equal("+49", Phone.Shown(screen, shop + "HintPlus"));
			Assert.Contains("ShopDialogCanvas/ShopDialog anim=error", screen);
			Assert.Equal("7", Phone.Shown(screen, "MenuScreen/Hint"));
		}
	}

	[Fact]
	public void APaidBuyAddsThePacksHintsReportsTheSaleAndUpdatesTheLabels()
	{
		using (Phone phone = new Phone())
		{
			// With "paid" set, the same buy succeeds.
			phone.switches = "paid";
			string output = phone.Play("click MenuScreen/ShowShopDialog", "click " + shop + "ShopItemGrid/1", "screen", "click " + shop + "Close", "screen");
			string screen = Phone.After(output, "screen", 0);
			// The starting 7 plus the 49 that HintPlus showed gives 56.
			Assert.Equal("56", Phone.Shown(screen, shop + "Hint"));
			Assert.Equal("56", Phone.Shown(screen, "MenuScreen/Hint"));
			// The second dump, taken after Close, no longer holds the shop canvas.
			Assert.DoesNotContain("ShopDialogCanvas", Phone.After(output, "screen", 1));
			Assert.Contains("hint\t56", phone.Prefs);
			string log = phone.ServerLog();
			// The sale is reported with a 32-digit hex field and ends with the new total of 56.
			Assert.Matches("/api/sellvalues \\S+-[0-9a-f]{32}-vk049-", log);
			Assert.Contains("-NO_TOKEN-NO_ID-56", log);
		}
	}

	[Fact]
	public void WatchedVideosEarnPointsThatTheFirstButtonTradesForAHint()
	{
		using (Phone phone = new Phone())
		{
			string output = phone.Play("click MenuScreen/ShowTapsellDialog", "click " + videos + "ShowVideo", "screen",
				"click " + videos + "ShowVideo", "click " + videos + "ShowVideo", "click " + videos + "Convert1", "screen");
			// The first dump follows one video and shows 35 points.
			Assert.Equal("35", Phone.Shown(Phone.After(output, "screen", 0), videos + "AdScore"));
			// Three videos at 35 each make 105, so Convert1 leaving 5 means it took 100 points for
			// one hint, from 7 to 8.
			Assert.Equal("5", Phone.Shown(Phone.After(output, "screen", 1), videos + "AdScore"));
			Assert.Equal("8", Phone.Shown(Phone.After(output, "screen", 1), videos + "Hint"));
			Assert.Equal("8", Phone.Shown(Phone.After(output, "screen", 1), "MenuScreen/Hint"));
			Assert.Contains("totalAdCount\t3", phone.Prefs);
		}
	}

	[Theory]
	[InlineData(2, 180, 2)]
	[InlineData(3, 400, 7)]
	public void EachButtonTradesItsPointsForItsHints(int button, int points, int hints)
	{
		using (Phone phone = new Phone())
		{
			// One point more than the price is seeded, so the first trade leaves 1 and the second
			// must fail.
			phone.Prefs = "AdScoreCount\t" + (points + 1) + "\n";
			string output = phone.Play("click MenuScreen/ShowTapsellDialog", "click " + videos + "Convert" + button, "screen", "click " + videos + "Convert" + button, "screen");
			Assert.Equal("1", Phone.Shown(Phone.After(output, "screen", 0), videos + "AdScore"));
			Assert.Equal((7 + hints).ToString(), Phone.Shown(Phone.After(output, "screen", 0), videos + "Hint"));
			Assert.Equal("Not enough points", Phone.Shown(Phone.After(output, "screen", 1), videos + "Error"));
			Assert.Equal((7 + hints).ToString(), Phone.Shown(Phone.After(output, "screen", 1), videos + "Hint"));
		}
	}

	[Theory]
	[InlineData("offline", "No connection to the internet")]
	[InlineData("novideo", "No video to show now")]
	public void AVideoThatCannotBeShownSaysWhy(string switches, string error)
	{
		using (Phone phone = new Phone())
		{
			phone.switches = switches;
			string screen = Phone.After(phone.Play("click MenuScreen/ShowTapsellDialog", "click " + videos + "ShowVideo", "screen"), "screen");
			Assert.Equal(error, Phone.Shown(screen, videos + "Error"));
			Assert.Contains("TapsellDialogCanvas/TapsellDialog anim=error", screen);
		}
	}

	[Fact]
	public void TheFreeHintDialogsRateGivesThreeHintsOnce()
	{
		using (Phone phone = new Phone())
		{
			phone.Prefs = "numberOfAppStart\t8\n";
			string output = phone.Play("click FreeHintDialogCanvas/FreeHintDialog/Rate", "click FreeHintDialogCanvas/FreeHintDialog/Close", "screen");
			Assert.Contains("startActivity android.content.Intent setAction(ACTION_EDIT)", output);
			// Rating adds three hints to the starting 7.
			Assert.Equal("10", Phone.Shown(Phone.After(output, "screen"), "MenuScreen/Hint"));
			Assert.Contains("freehintrate\t1", phone.Prefs);
		}
	}
}
