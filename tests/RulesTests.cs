/*
 * Pins down game rules with exact numbers. It covers xp caps and level ups, weighted crate draws
 * and the sweep of maxed dogs, and crate charging. It also covers game-over lines and hints,
 * segment recycling and zone changes, and the revive and multiplier offers. The last part covers
 * SerialFiller round trips and argument checks. Tests set fields directly, call the rule methods
 * and compare results, sometimes after running the scene with Engine.Run or RunUntil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Object = UnityEngine.Object;

public class RulesTests : TestBase
{
	[Fact]
	public void LevelUpSpendsTheXpCapCarriesTheSurplusAndStopsAtTheTopLevel()
	{
		Home();
		Character pug = Pd.availableDogs[0];
		// Level 0 caps at 100 xp: 99 falls short, and 120 levels up to 1 with 20 left over.
		pug.xp = 99;
		Assert.False(Pd.checkCharacterForLevelUp(0));
		pug.xp = 120;
		Assert.True(Pd.checkCharacterForLevelUp(0));
		Assert.Equal(new[] { 1, 20 }, new[] { pug.level, pug.xp });
		// At level 1, 250 xp qualifies. processLevelUp then leaves level 2 with 0 xp, coins going
		// from 100 to 150 and skinIdCap at 0.
		pug.xp = 250;
		Assert.True(Pd.checkCharacterForLevelUp(0));
		Pd.processLevelUp(0);
		Assert.Equal(new[] { 2, 0, 150, 0 }, new[] { pug.level, pug.xp, Pd.coins, pug.skinIdCap });
		// From level 2, 10000 xp reaches level 3 with 9500 left, so that step costs 500. A second
		// check fails at level 3, which the panel shows as MAX and "Level 4".
		pug.xp = 10000;
		Assert.True(Pd.checkCharacterForLevelUp(0));
		Assert.False(Pd.checkCharacterForLevelUp(0));
		Assert.Equal(new[] { 3, 9500 }, new[] { pug.level, pug.xp });
		HomeUiManager._instance.refresh();
		Assert.Equal(new[] { "MAX", "Level 4" }, new[] { Tx("rankTx"), Tx("levelTx") });
		// Adding a dog that is already owned returns false. The newly added rex reaches level 1
		// with 0 xp on its first check.
		Assert.True(Pd.addNewCharacter("rex"));
		Assert.False(Pd.addNewCharacter("rex"));
		Assert.True(Pd.checkCharacterForLevelUp(1));
		Assert.Equal(new[] { 1, 0 }, new[] { Pd.getCharacterLevel(1), Pd.getCharacterXp(1) });
	}

	[Fact]
	public void CrateDrawIsWeightedByTheOddsAndTheSweepDropsMaxedDogs()
	{
		Home();
		// Entries per prize id, 11 in all; each entry is one equal share of the draw.
		var odds = new Dictionary<string, int> { { "rex", 1 }, { "daisy", 1 }, { "pug", 1 }, { "warp", 2 }, { "bones", 3 }, { "cap", 2 }, { "crown", 1 } };
		Assert.Equal(odds, Pd.gachaList.GroupBy(p => p.id).ToDictionary(g => g.Key, g => g.Count()));
		var drawn = Enumerable.Range(0, 11000).Select(i => Pd.getRandomGacha().id).GroupBy(id => id).ToDictionary(g => g.Key, g => g.Count());
		// 11000 draws give about 1000 per entry, so each id must land within 15 percent of its
		// weight times 1000. For example, bones with weight 3 needs 2550 to 3450.
		foreach (var o in odds) Assert.InRange(drawn[o.Key], o.Value * 850, o.Value * 1150);
		// Dogs 1 and 2 at level 3 are maxed, and pug at 2 is not. A duplicated daisy entry checks
		// that every copy is swept: 12 - 1 rex - 2 daisy = 9, with pug first.
		Pd.availableDogs[1].level = 3;
		Pd.availableDogs[2].level = 3;
		Pd.availableDogs[0].level = 2;
		GachaPrize daisy = Pd.gachaList.First(p => p.id == "daisy");
		Pd.gachaList.Insert(Pd.gachaList.IndexOf(daisy), daisy);
		Pd.sweepGachList();
		Assert.DoesNotContain(Pd.gachaList, p => p.id == "rex" || p.id == "daisy");
		Assert.Equal(9, Pd.gachaList.Count);
		Assert.Equal("pug", Pd.getFirstGacha().id);
	}

	[Fact]
	public void CrateWarnsWhenBonesAreShortChargesOnceAndLevelsUpAnOwnedDog()
	{
		Game();
		ToGameOver();
		// fg false skips the first fixed prize. With 50 coins the crate warns, plays the warning
		// sound and charges nothing.
		Pd.fg = false;
		Pd.coins = 50;
		Click("OpenCrateBtn");
		Click("CrateBtn");
		Assert.True(Active("warningTx") && !Active("PrizeHolder"));
		Assert.Equal(50, Pd.coins);
		Assert.Contains("AudioSource plays warning", Log);
		Pd.coins = 300;
		// With only coin prizes left, two clicks charge once: 300 - 100 + 150 = 350.
		Pd.gachaList.RemoveAll(p => p.type != "coins");
		Click("CrateBtn");
		Click("CrateBtn");
		Assert.Equal(350, Pd.coins);
		Assert.Equal("150  BONES", Tx("prizeNameTx"));
		Assert.False(Active("warningTx"));
		Click("ContinueBtn");
		// A prize for an owned dog becomes a level up, setting pug's xp to 100 and leaving
		// newStuffToShow false.
		Pd.gachaList = new List<GachaPrize> { new GachaPrize { id = "pug", name = "pug", fullName = "BISCUIT", type = "character" } };
		Click("OpenCrateBtn");
		Click("CrateBtn");
		Assert.Equal("BISCUIT    LEVEL  UP!", Tx("prizeNameTx"));
		Assert.Equal(100, Pd.getCharacterXp(0));
		Assert.False(GameOverManager.newStuffToShow);
	}

	[Fact]
	public void GameOverLinesFollowTheDistanceThresholdsAndHintsBreakTheirLines()
	{
		Home();
		string[] lines = new GameObject().AddComponent<Google2u.GameOverRates>().Rows.Take(4).Select(r => r._body).ToArray();
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 3, 3, 3 }.Select(i => lines[i]), new[] { 0, 99, 100, 499, 999, 1000, 1999, 50000 }.Select(d => Pd.getGameOverRate(d)));
		Click("RunBtn");
		Engine.Run(0.1f);
		Start();
		Engine.Run(0.3f);
		Crash();
		Assert.Equal(lines[0], Tx("gameOverRatesTx"));
		Assert.True(Active("DogFace") && !Active("BrontFace"));
		HashSet<string> hints = new HashSet<string>();
		// Across 30 calls exactly two distinct hints appear, the second broken over two lines;
		// calls that hide hintTx add nothing.
		for (int i = 0; i < 30; i++)
		{
			UiManager._instance.showGameOverRates();
			if (Active("hintTx")) hints.Add(Tx("hintTx"));
		}
		Assert.Equal(new[] { "Hold left or right to steer", "Watch out for the water,\nwet dogs stop running" }, hints.OrderBy(h => h));
	}

	[Fact]
	public void SegmentsArePlacedEndToEndRecycledAheadAndChangeZoneThroughOneEntryBlockThenObstaclesAgain()
	{
		Game();
		MasterSegment[] segs = Object.FindObjectsOfType<MasterSegment>();
		// Sorted z positions of all segments, so index 0 is the rearmost.
		Func<float[]> zs = () => segs.Select(s => s.transform.position.z).OrderBy(z => z).ToArray();
		Action endToEnd = () =>
		{
			float[] z = zs();
			// Segments sit exactly 100 apart, and each holds one active block with at least one
			// bridge.
			for (int i = 1; i < z.Length; i++) Assert.Equal(100f, z[i] - z[i - 1], 3);
			foreach (MasterSegment s in segs)
			{
				Assert.Equal(new[] { s.activeBlock }, s.GetComponentsInChildren<Block>());
				Assert.NotEmpty(s.activeBlock.GetComponentsInChildren<Bridge>());
			}
		};
		endToEnd();
		Assert.True(segs.All(s => s.activeBlock.entryPoint));
		// Before the run every block is an entry block. The rearmost z and the fourth z are kept
		// to check recycling.
		float first = zs()[0], last = zs()[3];
		Start(true);
		// Once the rear segment moves, the front one stands 100 past the old front, and the player
		// is 300 to 301.01 past the old rear.
		Assert.True(RunUntil(() => zs()[0] > first, 10f));
		Assert.Equal(last + 100f, zs()[3], 3);
		Assert.InRange(PlayerPos.z - 300f - first, 0f, 1.01f);
		endToEnd();
		ZoneType zone = LevelManager._instance.currentZoneType;
		// After a zone change, the newest segment opens with an entry block of the new zone and
		// startBlock off. The next segment again has an obstacle other than MovingObstacle.
		Assert.True(RunUntil(() => LevelManager._instance.currentZoneType != zone, 150f));
		Func<MasterSegment> front = () => segs.OrderBy(s => s.transform.position.z).Last();
		MasterSegment newest = front();
		Assert.True(!LevelManager._instance.startBlock && newest.activeBlock.entryPoint);
		Assert.Equal(LevelManager._instance.currentZoneType, newest.activeBlock.zoneType);
		Assert.True(RunUntil(() => front() != newest, 10f));
		Assert.Contains(front().activeBlock.GetComponentsInChildren<Obstacle>(), o => o.name != "MovingObstacle");
		// clearPath turns every segment back to an entry block.
		LevelManager._instance.clearPath();
		Assert.True(segs.All(s => s.activeBlock.entryPoint));
	}

	static Vector3 PlayerPos { get { return Player._instance.transform.position; } }

	[Fact]
	public void ReviveOfferHidesTheBonesButtonWhenShortAndAnAdReviveStopsTheCountdown()
	{
		CrashWithOffer(10);
		// Here the offer shows only the ad button. Choosing it sets adWaiting and stops the
		// countdown, so 11 s later neither the results nor the run have started.
		Assert.True(Active("ReviveOffer") && Active("ReviveAdBtn") && !Active("ReviveBonesBtn"));
		Click("ReviveAdBtn");
		Assert.True(Pd.adWaiting && Active("resurectPromptTx"));
		Engine.Run(11f);
		Assert.False(Active("GameOverOverlay") || Player._instance.running);
	}

	[Fact]
	public void MultiplierOfferComesOnAboutHalfOfStartsOnlyPastTenXp()
	{
		Game();
		// Counts how many of n fresh game-scene loads show the offer.
		Func<int, int> offers = n =>
		{
			int count = 0;
			for (int i = 0; i < n; i++)
			{
				Engine.LoadScene("game");
				Engine.Frame();
				if (Active("CombiBonus")) count++;
			}
			return count;
		};
		Pd.availableDogs[0].xp = 10;
		Assert.Equal(0, offers(10));
		Pd.availableDogs[0].xp = 11;
		// At 10 xp none of 10 loads offer. At 11 about half of 60 do, with 18 to 42 accepted.
		Assert.InRange(offers(60), 18, 42);
	}

	[Fact]
	public void SerialFillerMakesWhatItBrokeAndSearchesAndMakesFills()
	{
		GameObject target = new GameObject("target");
		MyMessageBaseSubclass msg = new MyMessageBaseSubclass { PlayerTeam = Color.gray, TargetPosition = Vector3.up, LevelName = "Park" };
		string id;
		// Break then Make returns an equal value and passes back the id given to Break.
		Assert.Equal(new Vector3(1, 2, 3), SerialFiller.Make(SerialFiller.Break(new Vector3(1, 2, 3), "pos"), out id));
		Assert.Equal("pos", id);
		Assert.Equal(new[] { Quaternion.identity, Quaternion.Euler(0, 90, 0) }, SerialFiller.Make(SerialFiller.Break(new[] { Quaternion.identity, Quaternion.Euler(0, 90, 0) })));
		// A GameObject and a Transform come back as the same instances, not as copies.
		Assert.Same(target, SerialFiller.Make(SerialFiller.Break(target)));
		Assert.Same(target.transform, SerialFiller.Make(SerialFiller.Break(target.transform)));
		MyMessageBaseSubclass back = (MyMessageBaseSubclass)SerialFiller.Make(SerialFiller.Break(msg));
		Assert.Equal(new object[] { Color.gray, Vector3.up, "Park" }, new object[] { back.PlayerTeam, back.TargetPosition, back.LevelName });
		MyBinaryFormatterReady ready = (MyBinaryFormatterReady)SerialFiller.Make(SerialFiller.Break(new MyBinaryFormatterReady { LevelNumber = 4, PlayerName = "Sue" }));
		Assert.Equal(new object[] { 4, "Sue" }, new object[] { ready.LevelNumber, ready.PlayerName });
		// With IsFilling off, none of these breaks added to DataFill.
		Assert.Empty(SerialFiller.DataFill);

		// While filling, each Break with an id appends a fill. With the third argument true, a
		// Break is skipped while filling and added when not, giving 1, red, 2, added.
		SerialFiller.IsFilling = true;
		SerialFiller.Break(1, "a");
		SerialFiller.Break(Color.red, "a");
		SerialFiller.Break(2, "b");
		SerialFiller.Break("skipped", null, true);
		SerialFiller.IsFilling = false;
		SerialFiller.Break("added", null, true);
		Assert.Equal(new object[] { 1, Color.red, 2, "added" }, SerialFiller.DataFill.Select(d => d.Value));
		// Searches work by id, by type, or by both: id a finds 1 and red, and type int finds 1 and
		// 2.
		Assert.Equal(2, SerialFiller.SearchDataFill("a").Count);
		Assert.Equal(new object[] { 1, 2 }, SerialFiller.SearchDataFill(typeof(int)).Select(d => d.Value));
		Assert.Equal(new object[] { 2 }, SerialFiller.SearchDataFill(typeof(int), "b").Select(d => d.Value));
		// Starting at index 1, two fills are taken: red and 2.
		byte[] middle = SerialFiller.BreakDataFill(null, 1, 2);
		// Ignore returns the fills without touching DataFill. Append adds them at the end, and
		// Prepend at the front.
		Assert.Equal(new object[] { Color.red, 2 }, SerialFiller.MakeDataFill(middle, SerialFiller.MakeType.Ignore).Select(d => d.Value));
		Assert.Equal(4, SerialFiller.DataFill.Count);
		SerialFiller.MakeDataFill(middle, SerialFiller.MakeType.Append);
		SerialFiller.MakeDataFill(middle, SerialFiller.MakeType.Prepend);
		Assert.Equal(new object[] { Color.red, 2, 1, Color.red, 2, "added", Color.red, 2 }, SerialFiller.DataFill.Select(d => d.Value));
		// The default mode replaces DataFill with the two fills, so the first id is a, from red.
		SerialFiller.MakeDataFill(middle);
		Assert.Equal(2, SerialFiller.DataFill.Count);
		Assert.Equal("a", SerialFiller.DataFill[0].Id);
		allowedErrors = 1;
		// Break accepts a System.Version, but Make throws SerializationException on its bytes.
		Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SerialFiller.Make(SerialFiller.Break(new System.Version(1, 2))));
	}

	[Fact]
	public void SerialFillerRefusesNullEmptyForeignAndOutOfRangeInput()
	{
		allowedErrors = 3;
		// Null, an unsupported type, and null or empty bytes each get a specific exception. Random
		// bytes throw some exception, and a plain Break's bytes are not read as a fill list.
		Assert.Throws<ArgumentNullException>(() => SerialFiller.Break(null));
		Assert.Throws<NotSupportedException>(() => SerialFiller.Break(new Character()));
		Assert.Throws<ArgumentNullException>(() => SerialFiller.Make(null));
		Assert.Throws<ArgumentOutOfRangeException>(() => SerialFiller.Make(new byte[0]));
		Assert.Throws<ArgumentOutOfRangeException>(() => SerialFiller.MakeDataFill(new byte[0]));
		Assert.ThrowsAny<Exception>(() => SerialFiller.Make(new byte[] { 1, 2, 3 }));
		Assert.Throws<InvalidCastException>(() => SerialFiller.MakeDataFill(SerialFiller.Break(Color.blue)));
		// Exactly three of the failures above are logged as errors.
		Assert.Equal(3, Engine.ErrorCount);
		// An empty list is out of range. With one fill, a negative start, a count past the end and
		// a start of 1 are all out of range too.
		Assert.Throws<ArgumentOutOfRangeException>(() => SerialFiller.BreakDataFill());
		SerialFiller.IsFilling = true;
		SerialFiller.Break(1);
		Assert.Throws<ArgumentOutOfRangeException>(() => SerialFiller.BreakDataFill(null, -1));
		Assert.Throws<ArgumentOutOfRangeException>(() => SerialFiller.BreakDataFill(null, 0, 2));
		Assert.Throws<ArgumentOutOfRangeException>(() => SerialFiller.BreakDataFill(null, 1));
	}
}
