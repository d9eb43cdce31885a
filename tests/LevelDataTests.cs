/*
 * Checks, pack by pack in both worlds, that each level's table is a square of letters and that
 * Phone.Paths can trace all of its answers as paths of neighbouring cells that share no cell.
 */
using System;
using Xunit;

public class LevelDataTests
{
	[Theory]
	[InlineData(Global.World.Fruits, 40, 20)]
	[InlineData(Global.World.Kokeshis, 20, 16)]
	public void EveryLevelOfEveryPackCanBeFinished(Global.World world, int packs, int levels)
	{
		WorldModel model = new WorldModel(world, packs, levels);
		for (int pack = 0; pack < packs; pack++)
		{
			model.CurrentPack = pack;
			foreach (LevelModel level in model.CurrentPackLevelArray)
			{
				int length = level.GetTableLength();
				Assert.Equal(length * length, level.TableLetters.Length);
				Assert.NotNull(Phone.Paths(level.TableLetters, level.AnswerArray));
			}
		}
	}
}
