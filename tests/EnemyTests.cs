/*
 * Spawns single enemies by hand, as the level handler does, and checks how each kind behaves:
 * tapped while armed or unarmed, slashed, reaching the wall or the base, and what it throws or
 * leaves behind. The Level helper holds back the level's own spawner, so only the enemies a test
 * creates are present. Spawn increments spawnedMobs the way the spawner does, which lets a test
 * check that each kill or death brings the count back down. Tests advance time with wait commands
 * and act through Click or slash commands that target one object by name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>A level with its spawner held back: the tutorial's in 1-01, a limit of 0 elsewhere.</summary>
	static Play Level(int world)
	{
		var play = PlayExtensions.AtLevel(world, 1);
		if (world > 1) GlobalValues.spawnedMobsLimit = 0;
		return play;
	}

	/// <summary>One enemy of the level's own prefabs, spawned as LevelHandler spawns them.</summary>
	static GameObject Spawn(string name, float x, float y = 7)
	{
		// The count is raised as the spawner would raise it, so the tests can check that a death
		// lowers it back to 0.
		GlobalValues.spawnedMobs++;
		// The prefab is picked by name from the level's totalEnemies. A name that is not in the
		// list gives null.
		GameObject prefab = System.Array.Find(GlobalValues.levelHandler.totalEnemies, e => e.name == name);
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(270, 180, 0));
	}

	/// <summary>
	/// A fresh list is built on each call, so block counts and healths reflect any blocks destroyed
	/// since.
	/// </summary>
	static List<BarrierBehaviour> Blocks() => Engine.Objects.FindAll(go => go.GetComponent<BarrierBehaviour>()).ConvertAll(go => go.GetComponent<BarrierBehaviour>());

	[Fact]
	public void AnArmedEnemyTappedEarlyThrowsItsWeaponAndAtStageZeroDropsItHarmless()
	{
		var play = Level(1);
		GameObject early = Spawn("Soldier", 0);
		play.Do("wait 0.1");
		GameObject grenade = early.GetComponent<SoldierBehaviour>().grenade;
		// Right after spawning the soldier is at stage 2 and armed; a tap at this point makes it
		// throw the grenade.
		Assert.Equal(2, early.GetComponent<SoldierBehaviour>().enemyStage);
		play.Click(early).Do("wait 0.1");
		Assert.False(early);
		Assert.Null(grenade.transform.parent);
		// An early throw gives a grenade that deals 2 damage and spins, and the tap earns no
		// score.
		Assert.Equal(2, grenade.GetComponent<GrenadeBehaviour>().damage);
		Assert.NotNull(grenade.GetComponent<FullRotation>());
		Assert.Equal(0, GlobalValues.currentLevelScore);
		Assert.Equal(0, GlobalValues.spawnedMobs);
		play.Do("wait 2");
		Assert.False(grenade);
		// Once the grenade is gone, some block is expected to be down to 28 health.
		Assert.Contains(Blocks(), b => b.health == 28);

		GameObject late = Spawn("Soldier", 3);
		var soldier = late.GetComponent<SoldierBehaviour>();
		// Stage drops from 2 to 1 by 1.05 s and to 0 a second later. At stage 0 the grenade is
		// dropped, carrying an AutoDestroyer instead of a GrenadeBehaviour.
		play.Do("wait 1.05");
		Assert.Equal(1, soldier.enemyStage);
		play.Do("wait 1");
		Assert.Equal(0, soldier.enemyStage);
		Assert.Null(soldier.grenade.transform.parent);
		Assert.NotNull(soldier.grenade.GetComponent<AutoDestroyer>());
		Assert.Null(soldier.grenade.GetComponent<GrenadeBehaviour>());
		play.Click(late).Do("wait 0.1");
		// At stage 0 the soldier is unarmed, so the tap scores 100.
		Assert.Equal(100, GlobalValues.currentLevelScore);
		Assert.Equal(0, GlobalValues.spawnedMobs);
		play.Do("wait 3");
		Assert.False(soldier.grenade);   // a dropped weapon goes after a while
	}

	[Fact]
	public void AnEnemyThatMeetsTheWallDestroysABlockAndDiesWithoutScore()
	{
		var play = Level(1);
		GameObject soldier = Spawn("Soldier", 0);   // over one block only
		play.Do("wait 4");
		Assert.False(soldier);
		// Ten blocks remaining means exactly one was destroyed by the soldier.
		Assert.Equal(10, Blocks().Count);
		Assert.Equal(0, GlobalValues.currentLevelScore);
		Assert.Equal(0, GlobalValues.spawnedMobs);
	}

	[Fact]
	public void AnEnemyThatReachesTheBaseLosesTheLevel()
	{
		var play = Level(1);
		// Every block is removed through its DestroyBlock message, which has to have a receiver,
		// so the soldier falls through to the base.
		foreach (BarrierBehaviour block in Blocks()) block.SendMessage("DestroyBlock", SendMessageOptions.RequireReceiver);
		GameObject soldier = Spawn("Soldier", 0);
		play.Do("wait 4");
		Assert.True(GlobalValues.levelLost);
		Assert.True(GlobalValues.levelEnded);
		Assert.Null(Play.Find("Player-Base"));
		Assert.Null(soldier.GetComponent<Rigidbody>());
		Assert.NotNull(Play.Find("gameOverCircle(Clone)"));
		Assert.NotNull(Play.Find("Level-Failed-Text"));
	}

	[Fact]
	public void ASlashCutsThePilotsParachuteSoHeFallsTurningAndTheRemnantFades()
	{
		var play = Level(1);
		var pilot = Spawn("Pilot", 0).GetComponent<PilotBehaviour>();
		play.Do("wait 0.5");
		Assert.Equal(Vector3.zero, pilot.rigidbody.centerOfMass);   // local: at the body, wherever it spawned
		GameObject broken = pilot.parachuteBroken;
		Assert.False(broken.active);
		// The slash removes the parachute, sets the pilot to stage 2 and parachute stage 0, adds a
		// rotation, clears the drag and frees the broken remnant.
		play.Do("slash Parachute", "wait 0.1");
		Assert.Null(Play.Find("Parachute"));
		Assert.Equal(2, pilot.enemyStage);
		Assert.Equal(0, pilot.enemyParachuteStage);
		Assert.NotNull(pilot.GetComponent<EnemyRotation>());
		Assert.Equal(0, pilot.rigidbody.drag);
		Assert.True(broken.active);
		Assert.Null(broken.transform.parent);
		float y = broken.transform.position.y;
		play.Do("wait 0.5");
		// Precision 1 compares both values after rounding them to one decimal place.
		Assert.Equal(0.25f, broken.renderer.material.GetColor("_TintColor").a, 1);
		// The remnant rises 0.5 in 0.5 s, that is 1 unit a second.
		Assert.Equal(y + 0.5f, broken.transform.position.y, 1);
	}

	[Fact]
	public void ALandedFlagRaisesTheLimitAndBarsMarshalsUntilSlashed()
	{
		var play = Level(1);
		GameObject flag = Spawn("Flag", 0);
		// The flag ends up at z -1.5, not the z 0 passed to Instantiate.
		Assert.Equal(-1.5f, flag.transform.position.z);
		play.Do("wait 4");
		Assert.Null(flag.GetComponent<Rigidbody>());
		// The landed flag doubles the 1-01 limit from 3 to 6. Slashing the flag later brings it
		// back to 3.
		Assert.Equal(6, GlobalValues.spawnedMobsLimit);
		Assert.True(GlobalValues.flagBuffActive);
		play.Do("click Tutorial-Ok");
		var spawned = new HashSet<string>();
		// Runs 900 frames after the tutorial starts the spawner, recording every clone name seen,
		// to show soldiers came but no marshal while the flag was up.
		for (int i = 0; i < 900; i++)
		{
			play.host.Wait(Engine.frameLength);
			foreach (GameObject go in Engine.Objects) if (go.name.EndsWith("(Clone)")) spawned.Add(go.name);
		}
		Assert.Contains("Soldier(Clone)", spawned);
		Assert.DoesNotContain("Marshal(Clone)", spawned);
		int mobs = GlobalValues.spawnedMobs;
		play.Click(flag, "slash").Do("wait 0.1");
		Assert.False(flag);
		Assert.False(GlobalValues.flagBuffActive);
		Assert.Equal(3, GlobalValues.spawnedMobsLimit);
		// Slashing the flag also takes it off the spawnedMobs count.
		Assert.Equal(mobs - 1, GlobalValues.spawnedMobs);
	}

	[Fact]
	public void WithTheFlagUpAPoolOfOnlyMarshalsStillSpawnsOne()
	{
		var play = Level(1);
		GlobalValues.flagBuffActive = true;
		GameObject marshal = System.Array.Find(GlobalValues.levelHandler.totalEnemies, e => e.name == "Marshal");
		GlobalValues.levelHandler.possibleEnemies = new List<GameObject> { marshal, marshal };
		// Runs on another task with a 10 s wait, so a spawner stuck looping over a pool of only
		// marshals fails the test instead of hanging it.
		var run = System.Threading.Tasks.Task.Run(() => play.Do("click Tutorial-Ok", "wait 3"));
		Assert.True(run.Wait(10000), "the spawner hung");
		Assert.NotNull(Play.Find("Marshal(Clone)"));
	}

	[Fact]
	public void VikingIslandEnemiesThrowSpearAxeAndHammers()
	{
		var play = Level(2);
		var roman = Spawn("Roman", -3).GetComponent<RomanBehaviour>();
		var viking = Spawn("Viking", 0).GetComponent<VikingBehaviour>();
		var thor = Spawn("Thor", 3).GetComponent<ThorBehaviour>();
		play.Do("wait 0.5");
		Assert.Equal(Vector3.zero, viking.rigidbody.centerOfMass);
		play.Do("slash Bear-Parachute", "wait 0.1");
		Assert.Equal(2, viking.enemyStage);
		Assert.NotNull(viking.GetComponent<EnemyRotation>());
		GameObject spear = roman.spear, axe = viking.axe;
		GameObject[] hammers = thor.hammer;
		// All three are tapped before any time passes, so each throws its weapon.
		play.Click(roman.gameObject).Click(viking.gameObject).Click(thor.gameObject).Do("wait 0.1");
		Assert.Equal(10, spear.GetComponent<SpearBehaviour>().damage);
		// The thrown spear is frozen on z only.
		Assert.Equal(RigidbodyConstraints.FreezePositionZ, spear.rigidbody.constraints);
		Assert.Equal(2, axe.GetComponent<AxeBehaviour>().damage);
		Assert.All(hammers, h => Assert.Equal(15, h.GetComponent<HammerBehaviour>().damage));
		Assert.Equal(0, GlobalValues.currentLevelScore);
		Assert.Equal(0, GlobalValues.spawnedMobs);
	}

	[Fact]
	public void AVampireBurstsIntoBatsOnceAndAZombieSticksBitesAndDiesAfterItsSlashes()
	{
		var play = Level(3);
		Spawn("Vampire", -3);
		var zombie = Spawn("Zombie", 0);
		play.Do("wait 0.1").Click(Play.Find("Vampire(Clone)")).Do("wait 0.1");
		// Tapping the vampire leaves three bats, and the count drops from 2 to 1 (the zombie), so
		// bats are not counted.
		Assert.Equal(3, Engine.Objects.FindAll(go => go.name == "Bat(Clone)").Count);
		Assert.Equal(1, GlobalValues.spawnedMobs);

		play.Do("wait 3");
		float y = zombie.transform.position.y;
		// By 3 s the zombie has stopped on the wall.
		Assert.Equal(Vector3.zero, zombie.rigidbody.velocity);
		play.Do("wait 1.5");
		Assert.Equal(y - 0.1f, zombie.transform.position.y, 2);   // it sinks a little each bite
		var bitten = Blocks().Find(b => b.transform.position == new Vector3(0, -2, 0));
		Assert.InRange(bitten.health, 10, 20);   // 10 a bite, a bite a second
		play.Click(zombie, "slash").Do("wait 0.1");
		Assert.Equal(1, zombie.GetComponent<ZombieBehaviour>().life);   // a swipe across slashes twice
		play.Click(zombie, "slash").Do("wait 0.1");
		Assert.False(zombie);
		Assert.Equal(0, GlobalValues.spawnedMobs);
		Assert.Equal(1, ComboManager.totalCombo);
	}
}
