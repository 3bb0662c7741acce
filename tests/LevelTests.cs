/*
 * Checks how a level starts and spawns. The tutorial holds the handler back until Ok is clicked,
 * spawns stay below the limit, the cooldown shortens as time passes and enemy types are added one
 * at a time. It also covers a tap kill with its score, sounds and HUD, and the random thunder of
 * Haunted Hill. Time advances either with wait commands or frame by frame through
 * host.Wait(Engine.frameLength). Enemies are found by their behaviours.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static Play Level(int world, int level) => PlayExtensions.AtLevel(world, level);

	/// <summary>
	/// Objects with a helmet, head or flag behaviour count as enemies.
	/// </summary>
	static List<GameObject> Enemies() => Engine.Objects.FindAll(go => go.GetComponent<HelmetBehaviour>() || go.GetComponent<HeadBehaviour>() || go.GetComponent<FlagBehaviour>());

	[Fact]
	public void TheTutorialOkButtonStartsTheLevelWhichSpawnsBetweenTheMarkersUpToTheLimit()
	{
		// The score is set before the level loads to show that starting a level resets it to 0.
		GlobalValues.currentLevelScore = 500;
		var play = Level(1, 1);
		Assert.Equal(0, GlobalValues.currentLevelScore);
		Assert.Equal(3, GlobalValues.spawnedMobsLimit);
		Assert.False(GlobalValues.levelHandler.enabled);
		play.Do("wait 3");
		Assert.Empty(Enemies());
		play.Do("click Tutorial-Ok", "wait 0.6");
		Assert.Null(Play.Find("Tutorial-Ok"));
		Assert.Equal("StartAnimation", GlobalValues.levelHandler.animation.playing);
		play.Do("wait 1.8");   // the button waits 0.5 s, the first spawn 2 s more
		Assert.Empty(Enemies());
		play.Do("wait 0.2");
		GameObject first = Assert.Single(Enemies());
		Assert.InRange(first.transform.position.x, -5, 5);
		Assert.InRange(first.transform.position.y, 6.5f, 7);   // two above the markers, falling
		// Over 600 frames spawnedMobs never exceeds the limit of 3, yet more than one enemy has to
		// have spawned by the end.
		for (int i = 0; i < 600; i++)
		{
			play.host.Wait(Engine.frameLength);
			Assert.InRange(GlobalValues.spawnedMobs, 0, GlobalValues.spawnedMobsLimit);
		}
		Assert.True(GlobalValues.spawnedMobs > 1);
	}

	[Fact]
	public void TheSpawnCooldownShrinksWithTheLevelTimeAndTypesArriveOneAtATime()
	{
		var play = Level(1, 2);   // 20 s, cooldown 2 s plus 0.5 s at the start, four types
		var seen = new HashSet<GameObject>();
		var times = new List<float>();
		var pool = GlobalValues.levelHandler.possibleEnemies;
		Assert.Single(pool);
		for (int frame = 1; times.Count < 3; frame++)
		{
			play.host.Wait(Engine.frameLength);
			foreach (GameObject enemy in Enemies())
				if (seen.Add(enemy)) times.Add(frame * Engine.frameLength);
			if (frame == 160) Assert.Equal(2, pool.Count);   // 2.5 s: one type more
		}
		Assert.Equal(2, times[0], 1);
		// The second gap is 2 × (20 − 2) / 20 + 0.5 = 1.8 + 0.5 = 2.3 s: the 2 s cooldown scaled
		// by the level time left after the first spawn at 2 s.
		Assert.Equal(2 * (20 - 2) / 20f + 0.5f, times[1] - times[0], 1);
		// The third gap is shorter still, as more of the level time has passed.
		Assert.True(times[2] - times[1] < times[1] - times[0]);
	}

	[Fact]
	public void ATapKillsAnUnarmedEnemyForScoreAndTheHudShowsTapsAndSlashes()
	{
		var play = Level(1, 2).Do("wait 2.1");
		GameObject soldier = Assert.Single(Enemies());
		play.Do("wait 2");
		Assert.Equal(0, soldier.GetComponent<HelmetBehaviour>().enemyStage);
		play.Click(soldier).Do("wait 0.1");
		Assert.False(soldier);
		Assert.Equal(100, GlobalValues.currentLevelScore);
		Assert.Equal(1, ComboManager.totalCombo);
		Assert.Equal(Enemies().Count, GlobalValues.spawnedMobs);
		Assert.NotNull(Play.Find("feedbackShot(Clone)"));
		Assert.Contains(Engine.Objects, go => go.GetComponent<AudioSource>()?.clip == SoundManager.clipGenericTap);
		play.Do("slash Game-Background");
		Assert.Contains(Engine.Objects, go => go.GetComponent<AudioSource>()?.clip == SoundManager.clipGenericSlash);
		// The trail is expected at 150 × 15 / 960 ≈ 2.34 world units to the right of the
		// background.
		Assert.Equal(Play.Find("Game-Background").transform.position.x + 150 * 15f / 960, Play.Find("Touch-Trail").transform.position.x, 1);
	}

	[Fact]
	public void HauntedHillThunderFlashesForAFifthOfASecondAtRandom()
	{
		var play = Level(3, 1).Do("wait 0.1");
		Assert.Null(Play.Find("Game-Background-Thunder-01"));
		int[] lit = new int[2];
		for (int i = 0; i < 660; i++)
		{
			play.host.Wait(Engine.frameLength);
			for (int k = 0; k < 2; k++) if (Play.Find("Game-Background-Thunder-0" + (k + 1))) lit[k]++;
		}
		Assert.All(lit, frames => Assert.InRange(frames, 12, 12 * 6));   // 1 to 10 s apart, 0.2 s each
	}
}
