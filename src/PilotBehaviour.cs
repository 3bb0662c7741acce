/*
 * Pilot enemy carrying a grenade and a parachute. OnMouseClickDown kills it outright when both
 * stages are 0 and otherwise calls SpecialDeath, which releases the attached grenade as a live
 * GrenadeBehaviour whose damage equals enemyStage. BallStage(0) instead drops the grenade with
 * AutoDestroyer, and ParachuteDestroyed swaps in a fresh Rigidbody and releases the broken
 * parachute.
 */
using UnityEngine;
using System.Collections;

public class PilotBehaviour : HelmetBehaviour {
	// Special att stuffs
	public int enemyParachuteStage = 0;
	public GameObject grenade;
	public AudioClip clipExplosion;

	// Parachute
	public GameObject parachuteBroken;

	override protected void Start () {
        base.Start ();
		// Set after base.Start; a zero local center of mass puts it at the object's pivot.
		myRigidbody.centerOfMass = Vector3.zero;
	}

	override protected void CollisionEffects(Collision col)
	{
		// DontRequireReceiver keeps the send from erroring when the hit object has no DestroyBlock
		// handler.
		col.gameObject.SendMessage("DestroyBlock", SendMessageOptions.DontRequireReceiver);
		givesScore = false;
		Kill();
	}

	override protected void OnMouseClickDown()
	{
		// Basic attack mode
		if(enemyStage == 0 && enemyParachuteStage == 0)
		{
			Kill();
		}
		else // Special attack call
		{
			SpecialDeath();
		}
	}

	IEnumerator ParachuteDestroyed(GameObject go)
	{
		Destroy(go);
		Destroy(rigidbody);
		// Destroy takes effect at the end of the frame and a GameObject can hold only one
		// Rigidbody, so the new one is added after waiting; myRigidbody is reassigned because the
		// old reference points at the destroyed component.
		yield return new WaitForEndOfFrame();
		gameObject.AddComponent<Rigidbody>();
		myRigidbody = rigidbody;
		myRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		gameObject.AddComponent<EnemyRotation>();

		parachuteBroken.active = true;
		parachuteBroken.transform.parent = null;
	}

	override protected void SpecialDeath(){

		base.SpecialDeath ();

		// The parent check makes the release happen once: after detaching, parent is null and a
		// later SpecialDeath skips this block.
		if(grenade.transform.parent == myTransform)
		{
			// detach realoaded
			grenade.transform.parent = null;

			// attach scripts
			grenade.AddComponent<BoxCollider>();
			grenade.AddComponent<Rigidbody>();
			grenade.AddComponent<GrenadeBehaviour>();
			grenade.AddComponent<FullRotation>();
			
			// VelocityChange adds velocity regardless of mass: (x in -1..1, 1, 0) times 2 to 5,
			// e.g. (0.5, 1, 0) * 3 gives (1.5, 3, 0).
			grenade.rigidbody.AddForce(
				new Vector3(
					Random.Range(-1f,1f),
					1f,
					0)
				*Random.Range(2f,5f),
				ForceMode.VelocityChange);

			GrenadeBehaviour grenadeBehaviour = grenade.GetComponent<GrenadeBehaviour>();
			grenadeBehaviour.clipExplosion = clipExplosion;
			// Damage follows the stage at release, e.g. enemyStage 2 gives a grenade that sends
			// DamageBlock(2).
			grenadeBehaviour.damage = enemyStage;

			givesScore = false;
		}
	}

	override protected void BallStage(int stage)
	{
		base.BallStage(stage);

		if(stage == 0 && grenade)
		{
			if(grenade.transform.parent == myTransform)
			{
				// detach realoaded
				grenade.transform.parent = null;
				
				// attach scripts
				grenade.AddComponent<Rigidbody>();
				grenade.AddComponent<AutoDestroyer>();
				grenade.AddComponent<FullRotation>();
				
				// Unlike SpecialDeath, no BoxCollider or GrenadeBehaviour is added and the upward
				// component is 0.5, so the grenade leaves on a lower arc.
				grenade.rigidbody.AddForce(
					new Vector3(
						Random.Range(-1f,1f),
						.5f,
						0)
					*Random.Range(2f,5f),
					ForceMode.VelocityChange);
			}
		}
	}
}
