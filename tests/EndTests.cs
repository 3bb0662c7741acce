/*
 * Checks the end-of-level screen: the count-up, stars, the high score, unlocking, saving, the
 * failed state, skipping, replay and menu, and reloading saved progress on a new start. Each test
 * starts a level through PlayExtensions.AtLevel, optionally with extra prefs lines. It then either
 * plays until the level ends or forces an ending with End, and advances game time with wait
 * commands. Finally it checks objects found by name, the GlobalValues statics and the lines of the
 * prefs file. Play resets every static at construction, so each test starts from the same state.
 * Prefs keys use zero-based indices, so world0level1 means level 1-2.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EndTests
{
	/// <summary>
	/// The extra prefs are appended after the returning-player and unlock lines, so a test can seed
	/// a high score or a language.
	/// </summary>
	static Play Level(int world, int level, params string[] prefs) => PlayExtensions.AtLevel(world, level, prefs);

	/// <summary>Plays as a careful player until the level ends: cuts parachutes, flags and zombies,
	/// taps the others once they are harmless.</summary>
	static void PlayCarefully(Play play)
	{
		// The loop stops after at most 600 rounds of 0.1 s, that is 60 s of game time. A level
		// that never ends leaves the loop, and the assertions then fail instead of the run
		// hanging.
		for (int i = 0; i < 600 && !GlobalValues.levelEnded; i++)
		{
			play.host.Wait(0.1f);
			// ToArray takes a copy, so objects destroyed or created by a click do not disturb the
			// iteration.
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				// The bool test skips objects destroyed earlier in this pass. Objects above y 5
				// are left alone until they come lower.
				if (!go || go.transform.position.y > 5) continue;
				// && binds tighter than ||, so only a flag without a rigidbody is slashed.
				// Parachutes and zombies are slashed whatever their state.
				if (go.GetComponent<ParachuteBehaviour>() || go.GetComponent<ZombieBehaviour>() || go.GetComponent<FlagBehaviour>() && !go.rigidbody)
					play.Click(go, "slash");
				else if (go.GetComponent<HelmetBehaviour>() is HelmetBehaviour enemy && enemy.enemyStage == 0 && !go.GetComponentInChildren<ParachuteBehaviour>())
					play.Click(go);
			}
		}
	}

	[Fact]
	public void AWonLevelCountsTheScoreUpFillsTheStarsUnlocksTheNextLevelAndSaves()
	{
		// Level 1-1 shows a tutorial, and its Ok button has to be clicked before enemies come.
		var play = Level(1, 1).Do("click Tutorial-Ok");
		PlayCarefully(play);
		Assert.False(GlobalValues.levelLost);
		int score = GlobalValues.currentLevelScore;
		Assert.True(score > 300, "score " + score);
		Assert.NotNull(Play.Find("Completed-Flag"));
		Assert.NotNull(Play.Find("Level-Cleared-Text"));
		Assert.Null(Play.Find("Failed-Flag"));
		Assert.NotNull(Play.Find("High-Score-Icon"));
		Assert.Equal(score.ToString(), Play.Get<TextMesh>("High-Score-Text").text);
		Assert.Equal("1 - 1", Play.Get<TextMesh>("Level-Text").text);
		play.Do("wait 1.2");
		int shown = int.Parse(Play.Get<TextMesh>("Score-Text").text);
		// At 1.2 s the count-up is partway through: the shown score is above 0 and below the final
		// one, while the score loop sound is playing.
		Assert.InRange(shown, 1, score - 1);
		Assert.Contains(Engine.Objects, go => go.GetComponent<AudioSource>()?.clip == SoundManager.clipScoreLoopSound);
		play.Do("wait 3");
		Assert.Equal(score.ToString(), Play.Get<TextMesh>("Score-Text").text);
		Assert.Equal("star-enabled", Play.Get<Renderer>("Star-1").material.mainTexture.name);
		Assert.Null(Play.Find("Skip-Button"));
		Assert.True(GlobalValues.worldList[0].worldLevels[1].unlocked);
		Assert.Equal(score, GlobalValues.worldList[0].worldLevels[0].highScore);
		string[] saved = File.ReadAllLines(play.prefs);
		// world0level1 set to 1 records that level 1-2 was unlocked by winning 1-1.
		Assert.Contains("world0level1\t1", saved);
		Assert.Contains("world0level0highScore\t" + score, saved);

		play.Do("click Next-Button", "wait 1");
		// The Next button is expected to load scene 1-02, the following level.
		Assert.Contains("scene: 1-02", play.Output);
	}

	/// <summary>Ends the level at once with this score, as LevelHandler (won) or GameOverHandler (lost) end it.</summary>
	static void End(int score, bool lost = false)
	{
		GlobalValues.currentLevelScore = score;
		GlobalValues.levelLost = lost;
		GlobalValues.levelFinished = true;
		// The statics are set first; then EndLevel is started as a coroutine on the level handler,
		// so the end screen plays out during the test's later waits.
		GlobalValues.levelHandler.StartCoroutine(GlobalValues.levelHandler.levelFinisherHandler.EndLevel());
	}

	/// <summary>
	/// A star counts as lit when its renderer's texture is named star-enabled.
	/// </summary>
	static bool Star(int k) => Play.Get<Renderer>("Star-" + k).material.mainTexture.name == "star-enabled";

	[Fact]
	public void StarsNeedAScoreAboveTheirRequirementAndAHighScoreIsKeptOnlyWhenBeaten()
	{
		// A score of 500 against stars at 200, 500 and 900 lights only the first star, because a
		// star needs a score above its requirement. 500 is also below the stored 800, so no
		// high-score icon appears and 800 is kept.
		var play = Level(1, 2, "world0level1highScore\t800");   // stars at 200, 500 and 900
		End(500);
		Assert.Null(Play.Find("High-Score-Icon"));
		Assert.Equal("800", Play.Get<TextMesh>("High-Score-Text").text);
		play.Do("wait 5");
		Assert.Equal(new[] { true, false, false }, new[] { Star(1), Star(2), Star(3) });
		Assert.Equal(800, GlobalValues.worldList[0].worldLevels[1].highScore);
		// The level counts as won despite the low score, so level 1-3 (index 2) is unlocked.
		Assert.True(GlobalValues.worldList[0].worldLevels[2].unlocked);
	}

	[Fact]
	public void TheLastLevelOfAWorldUnlocksTheNextWorldAndTheLastWorldsUnlocksNothing()
	{
		var play = Level(1, 4);
		End(0);
		play.Do("wait 3");
		Assert.True(GlobalValues.worldList[1].unlocked);
		// Finishing the last level of world 1 unlocks world 2 (index 1) but not its first level.
		Assert.False(GlobalValues.worldList[1].worldLevels[0].unlocked);
		Assert.Contains("world1\t1", File.ReadAllLines(play.prefs));

		play = Level(3, 4);
		End(0);
		play.Do("wait 3");
		// World 3 has no next world, so this part only requires no error in the output and a high
		// score that stays 0.
		Assert.DoesNotContain("error", play.Output);
		Assert.Equal(0, GlobalValues.worldList[2].worldLevels[3].highScore);
	}

	[Fact]
	public void ALostLevelShowsTheFailedFlagBarsNextAndUnlocksNothingButKeepsTheHighScore()
	{
		var play = Level(1, 2);
		End(300, lost: true);
		Assert.NotNull(Play.Find("Failed-Flag"));
		Assert.NotNull(Play.Find("Level-Failed-Text"));
		Assert.Null(Play.Find("Completed-Flag"));
		Assert.Equal("next-button-lost", Play.Get<Renderer>("Next-Button").material.mainTexture.name);
		play.Do("wait 5");
		// After the lost ending the Next button is expected to have no collider, so it cannot be
		// clicked.
		Assert.Null(Play.Get<Collider>("Next-Button"));
		Assert.False(GlobalValues.worldList[0].worldLevels[2].unlocked);
		// Even a lost level stores 300 as the high score of 1-2.
		Assert.Contains("world0level1highScore\t300", File.ReadAllLines(play.prefs));
	}

	[Fact]
	public void SkipJumpsToTheFinalStateAndMenuAndReplayLeaveTheLevel()
	{
		var play = Level(1, 2);
		End(600);
		// 1.2 s after the end falls inside the count-up, so Skip must jump straight to the final
		// score and stars.
		play.Do("wait 1.2", "click Skip-Button", "wait 0.1");   // in the middle of the count-up
		Assert.Null(Play.Find("Skip-Button"));
		Assert.Equal("600", Play.Get<TextMesh>("Score-Text").text);
		// 600 is above 200 and 500 but not 900, so exactly two stars are lit.
		Assert.Equal(new[] { true, true, false }, new[] { Star(1), Star(2), Star(3) });
		Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<LoopUntilToldTo>());
		Assert.Contains("world0level1highScore\t600", File.ReadAllLines(play.prefs));

		play.Do("click Replay-Button", "wait 1");
		// Splitting on the scene line gives one piece more than there are matches, so 2 means
		// scene 1-02 was loaded twice: at the start and on replay.
		Assert.Equal(2, play.Output.Split("scene: 1-02").Length - 1);
		End(0);
		play.Do("wait 3", "click Menu-Button", "wait 1");
		Assert.Contains("scene: 0.4 - Level Select1", play.Output);
	}

	[Fact]
	public void ProgressIsReadBackAtTheNextStart()
	{
		var play = Level(1, 1, "language\tes");
		End(700);
		play.Do("wait 5");
		// A second Play on the same prefs file acts as a new start of the game that reads the
		// saved progress back.
		var next = new Play("desktop", play.prefs).Do("wait 0.1");
		Assert.Equal("Saltar", Play.Get<TextMesh>("Skip-Button").text);
		// Play resets every static, so a value above 5 can only have come back from the saved
		// prefs.
		Assert.True(TimerGlobal.timeSinceStartUp > 5);
		next.Do("click Skip-Button", "wait 1", "click Play-Button", "wait 1", "click worldPrefab(Clone):1", "wait 1");
		Assert.Equal("2", Play.Get<TextMesh>("Level-Number:2").text);
		Assert.All(Play.Get<LevelItemBehaviour>("Level(Clone):1").levelStars, star => Assert.True(star.active));
		next.Do("click Level(Clone):2", "wait 1");
		Assert.Contains("scene: 1-02", next.Output);
	}
}
