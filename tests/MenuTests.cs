/*
 * Runs the Player on a fresh Phone per test and checks the main menu through its printed screen
 * listings, its console lines, the saved PlayerPrefs and the server log. The start counter in the
 * prefs decides which dialog is offered at start, and a notification from the server takes the
 * place of those dialogs. Volume, exit, share and rate are checked through their clicks.
 */
using System.IO;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstStartShowsHintsAndScorePlaysMusicCountsTheStartAndReportsProgress()
	{
		using (Phone phone = new Phone())
		{
			string output = phone.Play("screen");
			string screen = Phone.After(output, "screen");
			Assert.Equal("7", Phone.Shown(screen, "MenuScreen/Hint"));
			Assert.Equal("0", Phone.Shown(screen, "MenuScreen/Score"));
			Assert.Contains("Sound music", output);
			Assert.Contains("numberOfAppStart\t1", phone.Prefs);
			// ServerLog kills the server, so the second start runs without it, and only the
			// counter going from 1 to 2 is checked.
			Assert.Contains("/api/values vdata=", phone.ServerLog());
			phone.Play();
			Assert.Contains("numberOfAppStart\t2", phone.Prefs);
		}
	}

	[Fact]
	public void ANewNotificationOpensItsDialogOnceAndOpenPassesTheUrlOn()
	{
		using (Phone phone = new Phone("news1*http://example.org/news"))
		{
			string output = phone.Play("click NotificationDialogCanvas/NotificationDialog/OpenURL", "click NotificationDialogCanvas/NotificationDialog/Close", "screen");
			Assert.Contains("OpenURL http://example.org/news", output);
			Assert.DoesNotContain("NotificationDialog", Phone.After(output, "screen"));
			// The server still sends the same notification to this second start, so the dialog's
			// absence shows that it opens only once.
			Assert.DoesNotContain("NotificationDialog", Phone.After(phone.Play("screen"), "screen"));
		}
	}

	[Theory]
	[InlineData("", 8, "FreeHintDialog")]
	[InlineData("freehintrate\t1\n", 8, null)]
	[InlineData("", 12, "TapsellDialog")]
	[InlineData("", 116, "FreeHintDialog")]
	[InlineData("", 9, null)]
	public void StartsAreCountedToOfferFreeHintAndVideoDialogs(string prefs, int startsBefore, string dialog)
	{
		using (Phone phone = new Phone())
		{
			// The prefs file is replaced before the start. A first start records 1, so
			// startsBefore 8 makes this the ninth start, and freehintrate 1 stops that same start
			// from showing any dialog.
			phone.Prefs = prefs + "numberOfAppStart\t" + startsBefore + "\n";
			string screen = Phone.After(phone.Play("screen"), "screen");
			// This holds both ways: rows with a null dialog require that no dialog canvas is
			// listed at all.
			Assert.Equal(dialog != null, screen.Contains("DialogCanvas"));
			if (dialog != null)
				Assert.Contains(dialog + "Canvas", screen);
		}
	}

	[Fact]
	public void ANotificationTakesThePlaceOfTheStartCountDialogs()
	{
		using (Phone phone = new Phone("news2*http://example.org/two"))
		{
			// Eight earlier starts alone would bring up FreeHintDialog, as in the theory's first
			// row.
			phone.Prefs = "numberOfAppStart\t8\n";
			string screen = Phone.After(phone.Play("screen"), "screen");
			Assert.Contains("NotificationDialogCanvas", screen);
			Assert.DoesNotContain("FreeHintDialogCanvas", screen);
		}
	}

	[Fact]
	public void VolumeMutesBothSourcesSwapsTheIconAndIsKeptAcrossStarts()
	{
		using (Phone phone = new Phone())
		{
			string screen = Phone.After(phone.Play("click MenuScreen/OnVolumeButtonClicked", "screen"), "screen");
			Assert.Contains("GameManager audio=music muted", screen);
			Assert.Contains("GameManager/AudioManager audio= muted", screen);
			Assert.Contains("MenuScreen/Volume image=volumeOff", screen);
			string output = phone.Play("screen", "click MenuScreen/OnVolumeButtonClicked", "screen");
			Assert.Contains("GameManager audio=music muted", Phone.After(output, "screen", 0));
			Assert.Contains("MenuScreen/Volume image=volumeOff", Phone.After(output, "screen", 0));
			// The newline and the trailing space after the expected text rule out a following
			// muted mark or the volumeOff name.
			Assert.Contains("GameManager audio=music\n", Phone.After(output, "screen", 1));
			Assert.Contains("GameManager/AudioManager audio=\n", Phone.After(output, "screen", 1));
			Assert.Contains("MenuScreen/Volume image=volume ", Phone.After(output, "screen", 1));
		}
	}

	[Fact]
	public void EscapeOpensExitDialogNoClosesItYesSavesAndQuits()
	{
		using (Phone phone = new Phone())
		{
			string output = phone.Play("key escape", "screen", "click ExitDialog/OnNoButtonClicked", "screen", "key escape", "click ExitDialog/OnYesButtonClicked", "screen");
			Assert.Contains("ExitDialog/OnYesButtonClicked", Phone.After(output, "screen", 0));
			Assert.DoesNotContain("ExitDialog", Phone.After(output, "screen", 1));
			// Yes quits, so the third screen command never runs and only two of them appear in the
			// echoed output.
			Assert.Equal(2, output.Split("> screen").Length - 1);
			Assert.Contains("numberOfAppStart\t1", phone.Prefs);
		}
	}

	[Fact]
	public void ShareTakesAScreenshotAndSendsTheShareIntent()
	{
		using (Phone phone = new Phone())
		{
			// The Player runs with the phone folder as its working directory, so the screenshot is
			// expected there.
			string screenshot = Path.Combine(phone.folder, "s1.png");
			string shared = Phone.After(phone.Play("click MenuScreen/Share"), "click");
			Assert.Contains("CaptureScreenshot " + screenshot, shared);
			Assert.Contains("File exist : True", shared);
			Assert.Contains("startActivity android.content.Intent setAction(ACTION_SEND) setType(image/*) putExtra(EXTRA_SUBJECT, Media Sharing )", shared);
			Assert.Contains("putExtra(EXTRA_STREAM, android.net.Uri fromFile(java.io.File(" + screenshot + ")))", shared);
		}
	}

	[Fact]
	public void RateSendsTheMarketsRateIntent()
	{
		using (Phone phone = new Phone())
			Assert.Contains("startActivity android.content.Intent setAction(ACTION_EDIT) setData(android.net.Uri parse(bazaar://details?id=com.telroren.vkvazhak)) setPackage(com.farsitel.bazaar)", phone.Play("click MenuScreen/Rate"));
	}
}
