/*
 * Drops weapon behaviours on a level's wall and measures the damage dealt to the barrier blocks.
 * Drop loads level 1-1 with PlayExtensions.Returning prefs and finds the middle block at (0, -2,
 * 0). It then builds a bare weapon: a small box collider, a rigidbody held to vertical motion, a
 * renderer, and the behaviour under test added by reflection with damage 10. Each AudioClip field
 * is filled with the generic hit clip. Damage sums the health each block has lost from 30, so hits
 * on any block count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each projectile dropped on the wall's middle block, in a level whose spawner waits for the tutorial.</summary>
public class WeaponTests
{
	static BarrierBehaviour Middle() => Engine.Objects.Find(go => go.GetComponent<BarrierBehaviour>() && go.transform.position == new Vector3(0, -2, 0))?.GetComponent<BarrierBehaviour>();
	/// <summary>
	/// A fresh wall gives 0; one hit of 10 on any block gives 10.
	/// </summary>
	static int Damage() => Engine.Objects.FindAll(go => go.GetComponent<BarrierBehaviour>()).ConvertAll(go => 30 - go.GetComponent<BarrierBehaviour>().health).Sum();

	/// <summary>
	/// Casts the weapon to T so a test can set the behaviour's own fields, as the bat test does.
	/// </summary>
	static (Play, BarrierBehaviour, T) Drop<T>(float y = 0) where T : MonoBehaviour
	{
		var (play, block, weapon) = Drop(typeof(T), y);
		return (play, block, (T)weapon);
	}

	static (Play, BarrierBehaviour, MonoBehaviour) Drop(System.Type type, float y = 0)
	{
		var play = new Play("desktop", null, PlayExtensions.Returning).ToLevel(1, 1);
		var block = Middle();
		var weapon = new GameObject("Weapon");
		weapon.transform.position = new Vector3(0, y, 0);
		weapon.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 1);
		// Straight down and back: the bounces' sideways push is left out.
		weapon.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		weapon.AddComponent<Renderer>();
		// AddComponent is invoked by reflection because the type is only known at run time, from
		// the theory data.
		var behaviour = (MonoBehaviour)weapon.GetType().GetMethod("AddComponent").MakeGenericMethod(type).Invoke(weapon, null);
		// Types without a public damage field are skipped by ?. and keep their own value.
		type.GetField("damage")?.SetValue(behaviour, 10);
		foreach (var field in type.GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(behaviour, SoundManager.clipGenericHit);
		return (play, block, behaviour);
	}

	[Fact]
	public void AGrenadeDamagesOneBlockAndExplodes()
	{
		var (play, block, grenade) = Drop<GrenadeBehaviour>();
		play.Do("wait 1");
		// One hit of 10 takes the middle block from 30 to 20.
		Assert.Equal(20, block.health);
		Assert.False(grenade);
		Assert.NotNull(Play.Find("smallFireExplosionPrefab(Clone)"));
	}

	[Theory]
	[InlineData(typeof(SpearBehaviour))]
	[InlineData(typeof(AxeBehaviour))]
	[InlineData(typeof(ScytheBehaviour))]
	public void SpearAxeAndScytheDamageTheFirstBlockOnlyThenFade(System.Type type)
	{
		var (play, block, weapon) = Drop(type);
		play.Do("wait 1.5");
		Assert.Equal(20, block.health);
		Assert.Equal(10, Damage());   // it fell on through the second row
		Assert.False(weapon);
	}

	[Fact]
	public void TheArrowDamagesOnlyOnItsVeryFirstContact()
	{
		var (play, block, arrow) = Drop<DragonbornArrowBehaviour>();
		play.Do("wait 1");
		Assert.Equal(20, block.health);

		(play, block, arrow) = Drop<DragonbornArrowBehaviour>(3);
		var post = new GameObject("Post");
		post.transform.position = new Vector3(0, 1, 0);
		post.AddComponent<BoxCollider>();
		play.Do("wait 1.5");
		Assert.Equal(0, Damage());
	}

	[Fact]
	public void TheHammerBouncesOnceAndTheTridentTwice()
	{
		// The hammer has hit once by 0.8 s, bounces and hits again by 2.3 s, then is gone; the
		// trident has 20 damage at 2 s and its third hit by 3.5 s.
		var (play, _, hammer) = Drop<HammerBehaviour>();
		play.Do("wait 0.8");
		Assert.Equal(10, Damage());
		Assert.True(hammer);
		play.Do("wait 1.5");
		Assert.Equal(20, Damage());
		Assert.False(hammer);

		var (again, block, trident) = Drop<TridentBehaviour>();
		again.Do("wait 2");
		Assert.Equal(20, Damage());
		Assert.True(trident);
		again.Do("wait 1.5");
		Assert.False(block);   // three hits of 10 took all its health
		Assert.False(trident);
	}

	[Fact]
	public void ABatDestroysABlockWhateverItsHealth()
	{
		var (play, block, bat) = Drop<BatBehaviour>();
		// Drop fills only single AudioClip fields, so the bat's smoke prefab and death-sound array
		// are set here; at 100 health, far beyond one hit of 10, the block is still destroyed.
		bat.smokePrefab = (GameObject)Resources.Load("smallDustExplosionPrefab");
		bat.audioDeath = new[] { SoundManager.clipGenericHit };
		block.health = 100;
		play.Do("wait 1");
		Assert.False(block);
		Assert.False(bat);
	}
}
