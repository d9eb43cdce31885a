/*
 * Drives whole play sessions through Phone: it opens worlds, packs and levels by clicks, spells
 * answers with mouse drags computed from the level files under Resources, and reads progress back
 * from screen listings and PlayerPrefs. Tests that must begin deep in a world first write prefs
 * such as World-lastpack or World-lastlevel, rather than playing up to that point.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PlayTests
{
	const string level1 = "click LevelItemGrid/0";
	static readonly string[] toPack1 = { "click MenuScreen/StartFruitsWorld", "click PackItemRow/0" };
	/// <summary>
	/// The first level opens its help dialog, so this path ends by closing it; runs where help is
	/// already gone use toPack1 and level1 instead.
	/// </summary>
	static readonly string[] toLevel1 = toPack1.Concat(new[] { level1, "click HelpDialogCanvas/HelpDialog/Close" }).ToArray();

	static string[] Commands(params object[] parts)
	{
		// Flattens single commands and command arrays, keeping their order; any other kind of part
		// fails the cast.
		return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
	}

	// The letters shown in the answer rows, in screen order.
	static string Answers(string screen)
	{
		// The letter group may be empty, so unfilled answer cells add nothing and only the shown
		// letters are joined.
		return string.Concat(Regex.Matches(screen, "/AnswerLetter\\(Clone\\)/Text text=\"(\\w?)\"").Select(m => m.Groups[1].Value));
	}

	// The letters of the level's table, in screen order.
	static string Table(string screen)
	{
		return string.Concat(Regex.Matches(screen, "Table/Letter\\(Clone\\)/Text text=\"(.)\"").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void EachWorldListsItsPacksAndAnUnlockedPackOpensItsLevels()
	{
		using (Phone phone = new Phone())
		{
			string output = phone.Play("click MenuScreen/ShowKokeshisWorld", "screen", "key escape", "click MenuScreen/StartFruitsWorld", "screen",
				"click PackItemRow/1", "screen", "click PackItemRow/0", "screen", "key escape", "key escape", "screen");
			string kokeshis = Phone.After(output, "screen", 0), fruits = Phone.After(output, "screen", 1);
			Assert.Equal(20, Regex.Matches(kokeshis, "PackItemRow/PackItem\\(Clone\\)/Number").Count);
			Assert.Contains("Background image=backgroundKokeshis", kokeshis);
			Assert.Equal(40, Regex.Matches(fruits, "PackItemRow/PackItem\\(Clone\\)/Number").Count);
			Assert.Contains("PackItem(Clone)/Number text=\"40\"", fruits);
			// Pack 1 is open, since its lock line ends in off and its picture keeps full colour,
			// while pack 2 is locked with a black picture. Pack 21 shows a different direction
			// image from pack 1.
			Assert.Matches("Number text=\"1\".*\n.*Lock image= \\S+ off\n.*Picture image=pack00 \\(1,1,1,1\\)\n.*Direction image=d4", fruits);
			Assert.Matches("Number text=\"2\".*\n.*Lock image= \\S+\n.*Picture image=pack01 \\(0,0,0,1\\)", fruits);
			Assert.Matches("Number text=\"21\".*\n.*\n.*\n.*Direction image=d8", fruits);
			Assert.Contains("PackSelectorScreen", Phone.After(output, "screen", 2));
			Assert.Contains("LevelSelectorScreen/Picture image=pack00", Phone.After(output, "screen", 3));
			Assert.Contains("MenuScreen/Hint", Phone.After(output, "screen", 4));
		}
	}

	[Fact]
	public void APacksLevelsShowTheirThumbnailsAndAnUnlockedLevelOpens()
	{
		using (Phone phone = new Phone())
		{
			string output = phone.Play(Commands(toPack1, "screen", "click LevelItemGrid/1", "screen", level1, "screen", "key escape", "key escape", "screen"));
			string levels = Phone.After(output, "screen", 0);
			string table = Phone.Level("Fruits", 0, 0)[0], locked = Phone.Level("Fruits", 0, 1)[0];
			Assert.Equal(20, Regex.Matches(levels, "LevelItemGrid/LevelItem\\(Clone\\)/Number").Count);
			// Thumbnails show the level's letters, opaque for the open first level and with zero
			// alpha for the locked second one.
			Assert.Contains("LevelItem(Clone)/Thumbs/Thumb(Clone)/Letter text=\"" + table[0] + "\" (0,0,0,1)", levels);
			Assert.Contains("LevelItem(Clone)/Thumbs/Thumb(Clone)/Letter text=\"" + locked[0] + "\" (0,0,0,0)", levels);
			Assert.Matches("Number text=\"1\".*\n.*Lock image= \\S+ off", levels);
			Assert.Matches("Number text=\"2\".*\n.*Lock image= \\S+\n", levels);
			Assert.Contains("LevelSelectorScreen", Phone.After(output, "screen", 1));
			Assert.Contains("LevelScreen/Table", Phone.After(output, "screen", 2));
			Assert.Contains("LevelSelectorScreen", Phone.After(output, "screen", 3));
		}
	}

	[Fact]
	public void ARightWordFillsItsRowAWrongOneIsFreedAndAllWordsFinishTheLevel()
	{
		using (Phone phone = new Phone())
		{
			// second is the path of the second answer, found with the first answer's cells already
			// taken, so dragging it never crosses the first word.
			string[] line = Phone.Level("Fruits", 0, 0), answers = line[1].Split(' ');
			int[] second = Phone.Paths(line[0], answers)[1];
			// Drag is given length 3, so this assumes a 3x3 table; dragging only the first two
			// cells of second gives a word that must count as wrong.
			string output = phone.Play(Commands(toLevel1, Phone.Solve("Fruits", 0, 0, 1), "screen", Phone.Drag(second.Take(2).ToList(), 3), "screen",
				Phone.Drag(second, 3), "screen"));
			string right = Phone.After(output, "screen", 0), wrong = Phone.After(output, "screen", 1), last = Phone.After(output, "screen", 2);
			Assert.Equal(answers[0], Answers(right));
			// Each drag ends with one up command, so the n-th up holds the sound for the n-th word
			// tried.
			Assert.Contains("Sound correctAnswer", Phone.After(output, "up", 0));
			Assert.Equal(answers[0].Length, Regex.Matches(right, "Table/Letter\\(Clone\\) .* image=letterUsed").Count);
			Assert.Contains("Sound wrongAnswer", Phone.After(output, "up", 1));
			Assert.Equal(answers[0], Answers(wrong));
			// The two wrongly dragged cells end neither used nor selected, and only the first
			// answer's cells stay marked.
			Assert.Equal(answers[0].Length, Regex.Matches(wrong, "Table/Letter\\(Clone\\) .* image=letter(Used|Selected)").Count);
			Assert.Contains("Sound finishLevel", Phone.After(output, "up", 2));
			Assert.Equal(answers[1] + answers[0], Answers(last));
			Assert.Contains("FinishDialogCanvas/FinishDialog", last);
		}
	}

	[Fact]
	public void ANewLevelAddsTheScoreStepAndUnlocksTheNextAReplayedOneAddsNothing()
	{
		using (Phone phone = new Phone())
		{
			// The replay opens the first level again without closing help, because help does not
			// return once it has been closed.
			string output = phone.Play(Commands(toLevel1, Phone.Solve("Fruits", 0, 0), "screen", "click FinishDialogCanvas/FinishDialog/Close", "screen",
				"click LevelScreen/BackToLevelSelectorScreen", level1, Phone.Solve("Fruits", 0, 0), "screen"));
			string finished = Phone.After(output, "screen", 0), replayed = Phone.After(output, "screen", 2);
			Assert.Equal("+10", Phone.Shown(finished, "FinishDialogCanvas/FinishDialog/ScorePlus"));
			Assert.Equal("10", Phone.Shown(finished, "FinishDialogCanvas/FinishDialog/Score"));
			Assert.Equal(Phone.Level("Fruits", 0, 1)[0], Table(Phone.After(output, "screen", 1)));
			// After level 0 is finished the pref is 1, the same kind of value the pack tests write
			// to open a level directly.
			Assert.Contains("Fruits-lastlevel\t1", phone.Prefs);
			// A replayed level shows an empty score step and leaves the score at 10.
			Assert.Equal("", Phone.Shown(replayed, "FinishDialogCanvas/FinishDialog/ScorePlus"));
			Assert.Equal("10", Phone.Shown(replayed, "FinishDialogCanvas/FinishDialog/Score"));
			Assert.Contains("score\t10", phone.Prefs);
		}
	}

	[Theory]
	[InlineData("Fruits", "StartFruitsWorld", 19, 1)]
	[InlineData("Kokeshis", "ShowKokeshisWorld", 15, 2)]
	public void ThePacksLastLevelOpensFinishPackScreenWithItsHintBonus(string world, string button, int last, int bonus)
	{
		using (Phone phone = new Phone())
		{
			// lastlevel is set to the pack's last index, 19 of the 20 Fruits levels or 15 of the
			// 16 Kokeshis levels, so that level can be opened directly.
			phone.Prefs = "firstTime\t0\n" + world + "-lastlevel\t" + last + "\n";
			string output = phone.Play(Commands("click MenuScreen/" + button, "click PackItemRow/0", "click LevelItemGrid/" + last,
				Phone.Solve(world, 0, last), "click FinishDialogCanvas/FinishDialog/Close", "screen", "click FinishPackScreen/ShowPackSelectorScreen", "screen"));
			string screen = Phone.After(output, "screen", 0);
			Assert.Contains("Sound finishPack", output);
			Assert.Equal("+" + bonus, Phone.Shown(screen, "FinishPackScreen/HintPlus"));
			// Hints start at 7, so the bonus gives 8 in Fruits and 9 in Kokeshis.
			Assert.Equal((7 + bonus).ToString(), Phone.Shown(screen, "FinishPackScreen/Hint"));
			Assert.Contains("FinishPackScreen/Picture image=pack00", screen);
			Assert.Matches("Number text=\"2\".*\n.*Lock image= \\S+ off", Phone.After(output, "screen", 1));
			Assert.Contains("hint\t" + (7 + bonus), phone.Prefs);
		}
	}

	/// <summary>
	/// The rows pair packs on either side of a change in the step: Fruits packs 13 and 14 give 10
	/// and 20, packs 27 and 28 give 20 and 30, and Kokeshis packs 4 and 5 give 30 and 40.
	/// </summary>
	[Theory]
	[InlineData("Fruits", "StartFruitsWorld", 13, 10)]
	[InlineData("Fruits", "StartFruitsWorld", 14, 20)]
	[InlineData("Fruits", "StartFruitsWorld", 27, 20)]
	[InlineData("Fruits", "StartFruitsWorld", 28, 30)]
	[InlineData("Kokeshis", "ShowKokeshisWorld", 4, 30)]
	[InlineData("Kokeshis", "ShowKokeshisWorld", 5, 40)]
	[InlineData("Kokeshis", "ShowKokeshisWorld", 10, 50)]
	[InlineData("Kokeshis", "ShowKokeshisWorld", 15, 60)]
	public void TheScoreStepGrowsWithThePack(string world, string button, int pack, int step)
	{
		using (Phone phone = new Phone())
		{
			// Setting lastpack to the pack under test opens that pack, and its first level is then
			// solved whole.
			phone.Prefs = "firstTime\t0\n" + world + "-lastpack\t" + pack + "\n";
			string output = phone.Play(Commands("click MenuScreen/" + button, "click PackItemRow/" + pack, level1, Phone.Solve(world, pack, 0), "screen"));
			Assert.Equal("+" + step, Phone.Shown(Phone.After(output, "screen"), "FinishDialogCanvas/FinishDialog/ScorePlus"));
		}
	}

	[Fact]
	public void FinishingAWorldsLastPackLeavesEveryPackOpen()
	{
		using (Phone phone = new Phone())
		{
			// The run starts at the last level, 15, of the last Kokeshis pack, 19.
			phone.Prefs = "firstTime\t0\nKokeshis-lastpack\t19\nKokeshis-lastlevel\t15\n";
			string output = phone.Play(Commands("click MenuScreen/ShowKokeshisWorld", "click PackItemRow/19", "click LevelItemGrid/15", Phone.Solve("Kokeshis", 19, 15),
				"click FinishDialogCanvas/FinishDialog/Close", "screen", "click FinishPackScreen/ShowPackSelectorScreen", "screen", "click PackItemRow/19", "screen"));
			Assert.Contains("FinishPackScreen/Picture image=pack19", Phone.After(output, "screen", 0));
			Assert.Matches("Number text=\"20\".*\n.*Lock image= \\S+ off", Phone.After(output, "screen", 1));
			Assert.Matches("Number text=\"16\".*\n.*Lock image= \\S+ off", Phone.After(output, "screen", 2));
			Assert.DoesNotContain("Error", output);
			// lastpack is saved as 20, one past the last pack index, and the fresh start below
			// must still list the packs with that value.
			Assert.Contains("Kokeshis-lastpack\t20", phone.Prefs);
			Assert.Contains("PackItemRow", Phone.After(phone.Play("click MenuScreen/ShowKokeshisWorld", "screen"), "screen"));
		}
	}

	[Fact]
	public void AHintRevealsTheNextLetterForOneHintAndNoneLeftRevealsNothing()
	{
		using (Phone phone = new Phone())
		{
			string answer = Phone.Level("Fruits", 0, 0)[1].Split(' ')[0];
			string screen = Phone.After(phone.Play(Commands(toLevel1, "click LevelScreen/AddHint", "screen")), "screen");
			// One hint lowers the count from the starting 7 to 6 and shows the first letter of the
			// level line's first answer.
			Assert.Equal("6", Phone.Shown(screen, "LevelScreen/Hint"));
			Assert.Equal(answer.Substring(0, 1), Answers(screen));
			// Replacing the prefs with hint 0 leaves no hints, so the click reveals nothing and
			// plays the finishHint animation.
			phone.Prefs = "hint\t0\n";
			screen = Phone.After(phone.Play(Commands(toPack1, level1, "click LevelScreen/AddHint", "screen")), "screen");
			Assert.Equal("0", Phone.Shown(screen, "LevelScreen/Hint"));
			Assert.Equal("", Answers(screen));
			Assert.Contains("LevelScreen anim=finishHint", screen);
		}
	}

	[Fact]
	public void HintsNeverRevealAnAnswersLastLetter()
	{
		using (Phone phone = new Phone())
		{
			string[] answers = Phone.Level("Fruits", 0, 0)[1].Split(' ');
			string screen = Phone.After(phone.Play(Commands(toLevel1, Enumerable.Repeat("click LevelScreen/AddHint", 7).ToArray(), "screen")), "screen");
			// Seven clicks show every letter but the last of both answers, with the second
			// answer's row first. For example, answers of 3 and 4 letters use 2 + 3 = 5 hints and
			// leave 2, so the extra clicks cost nothing.
			Assert.Equal(answers[1].Substring(0, answers[1].Length - 1) + answers[0].Substring(0, answers[0].Length - 1), Answers(screen));
			Assert.Equal((7 - answers[0].Length - answers[1].Length + 2).ToString(), Phone.Shown(screen, "LevelScreen/Hint"));
		}
	}

	[Fact]
	public void ReplayStartsTheLevelAgainAndBackReturnsToTheLevels()
	{
		using (Phone phone = new Phone())
		{
			// Only the first answer is spelled before Replay, so the cleared rows show that the
			// level was reset.
			string output = phone.Play(Commands(toLevel1, Phone.Solve("Fruits", 0, 0, 1), "click LevelScreen/ReplyLevel", "screen", "click LevelScreen/BackToLevelSelectorScreen", "screen"));
			Assert.Equal("", Answers(Phone.After(output, "screen", 0)));
			Assert.Equal(Phone.Level("Fruits", 0, 0)[0], Table(Phone.After(output, "screen", 0)));
			Assert.Contains("LevelItemGrid", Phone.After(output, "screen", 1));
		}
	}

	[Fact]
	public void HelpShowsItselfAtTheFirstLevelAndItsPagesSwipeBothWays()
	{
		using (Phone phone = new Phone())
		{
			// Dragging from x 240 to 400 turns to the next help page and dragging from 240 to 80
			// turns back. The green indicator's first rect value moves from 240 to 264 and back.
			string output = phone.Play(Commands(toPack1, level1, "screen", "down 240 400", "move 400 400", "up 400 400", "screen",
				"down 240 400", "move 80 400", "up 80 400", "screen", "click HelpDialogCanvas/HelpDialog/Close", "screen"));
			string green = " image= (0,1,0,1)";
			Assert.Contains("HelpPageIndicatorRow/PageIndicator(Clone) rect=(240,1188,12,12)" + green, Phone.After(output, "screen", 0));
			Assert.Contains("HelpPageIndicatorRow/PageIndicator(Clone) rect=(264,1188,12,12)" + green, Phone.After(output, "screen", 1));
			Assert.Contains("HelpPageIndicatorRow/PageIndicator(Clone) rect=(240,1188,12,12)" + green, Phone.After(output, "screen", 2));
			Assert.DoesNotContain("HelpDialogCanvas", Phone.After(output, "screen", 3));
			// A later start on the same phone does not show help on the first level again, so the
			// closing is remembered.
			Assert.DoesNotContain("HelpDialogCanvas", Phone.After(phone.Play(Commands(toPack1, level1, "screen")), "screen"));
		}
	}

	[Fact]
	public void ProgressHintsAndScoreAreKeptAcrossStarts()
	{
		using (Phone phone = new Phone())
		{
			// The first run uses one hint and finishes level 1. The second start must then show 6
			// hints, a score of 10 and level 2 open.
			phone.Play(Commands(toLevel1, "click LevelScreen/AddHint", Phone.Solve("Fruits", 0, 0)));
			string output = phone.Play(Commands("screen", toPack1, "screen"));
			Assert.Equal("6", Phone.Shown(Phone.After(output, "screen", 0), "MenuScreen/Hint"));
			Assert.Equal("10", Phone.Shown(Phone.After(output, "screen", 0), "MenuScreen/Score"));
			Assert.Matches("Number text=\"2\".*\n.*Lock image= \\S+ off", Phone.After(output, "screen"));
		}
	}
}
