/*
 * Zombie enemy that collects the colliders it touches and bites them on a repeating timer.
 * CollisionEffects tilts it and records each collider with its BarrierBehaviour in two parallel
 * lists; BiteGround, started in Start and restarting every biteCooldown seconds, damages each live
 * entry and prunes destroyed ones. Slashes count life down to a kill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieBehaviour : HeadBehaviour {
	// Zombie stuffs
	public AudioClip clipEating;
	public float biteCooldown;
	public int damage;
	public int life;
	[HideInInspector]
	public bool biteOnCooldown;
	[HideInInspector]
	public Collider bagCollider;
	bool lowering;
	List<Collider> bagList;
	List<BarrierBehaviour> bagListHealth;

	override protected void Start () {
		// Created before base.Start and the first bite, so neither CollisionEffects nor BiteGround
		// meets a null list.
		bagList = new List<Collider> ();
		bagListHealth = new List<BarrierBehaviour> ();
        base.Start ();
		StartCoroutine(BiteGround());
	}

	override protected void CollisionEffects(Collision col)
	{
		// Rotate to give the eating effect
		myTransform.localRotation = Quaternion.Euler(new Vector3(290,180,0));
		if(!lowering)
		{
			lowering = true;
			StartCoroutine(LowerScore());
		}
		// Both lists grow together so index i names the same barrier in each; a collider touched
		// twice is listed twice and bitten twice per cycle.
		bagList.Add(col.collider);
		bagListHealth.Add(col.collider.GetComponent<BarrierBehaviour>());
	}

	// Destroy all barrier in bag
	public IEnumerator BiteGround()
	{
		// Play just one sound
		bool playedSound = false;
		for(int i = 0; i < bagList.Count; i++)
		{
			if(!playedSound)
			{
				SoundManager.PlaySound(clipEating, myTransform);
				playedSound = true;
				biteOnCooldown = true;
				// Runs at most once per cycle and only when the list has entries: one sound and a
				// 0.1 drop in height.
				myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y-0.1f, myTransform.position.z);
			}
			
			if(bagList[i] != null)
			{
				bagListHealth[i].DamageBlock(damage);
			}
			else
			{
				// Destroyed colliders compare equal to null in Unity; removing from both lists and
				// stepping i back rechecks the entry that shifted down, e.g. [A, gone, C] becomes
				// [A, C] and C is bitten at index 1.
				bagList.RemoveAt(i);
				bagListHealth.RemoveAt(i);
				i--;
			}


		}
		yield return new WaitForSeconds(biteCooldown);
		// Each pass starts a fresh coroutine and the current one then ends, so one bite loop runs
		// at a time.
		StartCoroutine(BiteGround());
	}

	// Called from raycastClick
	void OnMouseSlash()
	{
		life--;
		// Kill happens on the slash that brings life to exactly zero, e.g. life 3 dies on the
		// third slash.
		if(life == 0)
		{
			Kill();
		}
	}
}
