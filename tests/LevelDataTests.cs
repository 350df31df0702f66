/*
 * Exercises the level pipeline without a scene: ReadXmlData loads level files into the static
 * Global strip and tile arrays, XmlReaderScript is checked tag by tag, and GameHandler's level
 * sequence is checked by difficulty. All of these share Global statics, so tests reset the
 * counters, arrays and flags they read before relying on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level data and the rules that read it, with no scene.</summary>
public class LevelDataTests
{
	[Fact]
	public void ReadingALevelFillsBothArraysAndAMissingOneLeavesThem()
	{
		ReadXmlData.LoadMyData("Levels/VeryEasy/VE_1");
		Assert.Equal(10, Global.tracksPlacementArray.Length);
		Assert.Equal(400, Global.obstaclesPlacementArray.Length);
		Assert.Equal(4, Global.tracksPlacementArray[0]);
		int[] strips = Global.tracksPlacementArray, tiles = Global.obstaclesPlacementArray;

		// Assert.Same checks that the same array objects remain, so a name with no level file must
		// leave the arrays untouched, not replace them with copies or empty arrays.
		ReadXmlData.LoadMyData("Levels/VeryEasy/VE_99");
		Assert.Same(strips, Global.tracksPlacementArray);
		Assert.Same(tiles, Global.obstaclesPlacementArray);
	}

	[Fact]
	public void TheReaderGivesTagsInOrderWithTheirTrimmedContent()
	{
		XmlReaderScript reader = new XmlReaderScript("<Level>\n<Strips> 4,0 </Strips><Tiles a='1'>7</Tiles></Level>");
		Assert.True(reader.Read());
		Assert.Equal("Level", reader.tagName);
		Assert.True(reader.Read());
		Assert.Equal("Strips", reader.tagName);
		Assert.Equal("4,0", reader.content);
		Assert.True(reader.Read());
		// The third tag read is the closing Strips, so isOpeningTag is false.
		Assert.False(reader.isOpeningTag);
		Assert.True(reader.Read());
		Assert.Equal("Tiles", reader.tagName);
		Assert.Equal("7", reader.content);
		Assert.False(reader.Read("Level") && reader.Read("Level"));
	}

	[Fact]
	public void EveryLevelTheGameNamesHasTenStripsAndFourHundredKnownTiles()
	{
		foreach (string name in new[] { "VeryEasy/VE_", "Easy/E_", "Medium/M_", "Hard/H_" })
			for (int i = 1; i <= (name.StartsWith("Very") || name.StartsWith("Easy") ? 5 : 10); i++)
			{
				// Clearing the array first makes a level that fails to load throw on Length
				// instead of passing on the previous level's data.
				Global.tracksPlacementArray = null;
				ReadXmlData.LoadMyData("Levels/" + name + i);
				Assert.Equal(10, Global.tracksPlacementArray.Length);
				Assert.All(Global.tracksPlacementArray, s => Assert.Contains(s, new[] { 0, 4, 8, 12 }));
				Assert.Equal(400, Global.obstaclesPlacementArray.Length);
				// Tile values may be negative, so only their magnitude is checked against the
				// range 0 to 23.
				Assert.All(Global.obstaclesPlacementArray, t => Assert.InRange(System.Math.Abs(t), 0, 23));
			}
	}

	static GameHandler Handler()
	{
		GameHandler h = new GameObject("levels").AddComponent<GameHandler>();
		h.veryEasyLevel = new string[5];
		h.easyLevel = new string[5];
		h.mediumLevel = new string[10];
		h.hardLevel = new string[10];
		h.gameLeveArray_1 = new string[19];
		h.gameLeveArray_2 = new string[19];
		// Zeroes the four shared counters so every test starts from the same Global state.
		Global.v_LevelCounter = Global.e_LevelCounter = Global.m_LevelCounter = Global.h_LevelCounter = 0;
		return h;
	}

	static string Kinds(string[] slots)
	{
		// "VeryEasy" also contains "Easy", so it must be tested first; for example,
		// "Levels/VeryEasy/VE_3" gives V, not E.
		return string.Concat(slots.Select(s => s.Contains("VeryEasy") ? "V" : s.Contains("Easy") ? "E" : s.Contains("Medium") ? "M" : "H"));
	}

	[Fact]
	public void TheFirstRunRampsFromVeryEasyToHardThenAlternates()
	{
		Global.isFirstLoadGameLevel = true;
		GameHandler h = Handler();
		h.CallGameHandler();
		Assert.Equal("VEEMMMHHHHMHMHMHMHM", Kinds(h.gameLeveArray_1));
		// Both sides are sorted, so only the set of five names is compared, not the order the
		// handler placed them in.
		Assert.Equal(Enumerable.Range(1, 5).Select(i => "Levels/VeryEasy/VE_" + i).OrderBy(s => s), h.veryEasyLevel.OrderBy(s => s));
		Assert.Equal(10, h.hardLevel.Distinct().Count());
	}

	[Fact]
	public void LaterRunsStartMediumAndHardOnceThenOnlyAlternate()
	{
		Global.isFirstLoadGameLevel = false;
		GameHandler h = Handler();
		h.CallGameHandler();
		Assert.Equal("MMMHHHHMHMHMHMHMHMH", Kinds(h.gameLeveArray_2));
		// Once the flag is false, the second call builds only the alternating Medium and Hard
		// sequence.
		Assert.False(h.loadGameLeveArrayFlag);
		h.CallGameHandler();
		Assert.Equal("MHMHMHMHMHMHMHMHMHM", Kinds(h.gameLeveArray_2));
		// Global is shared between tests, so the flag is set back to true before this test ends.
		Global.isFirstLoadGameLevel = true;
	}
}
