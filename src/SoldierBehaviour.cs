/*
 * Soldier enemy carrying a grenade. SpecialDeath detaches it and turns it into a live
 * GrenadeBehaviour launched upward with damage equal to enemyStage, while BallStage(0) only drops
 * it with AutoDestroyer on a lower arc. Contact sends the other object DestroyBlock and kills the
 * soldier.
 */
using UnityEngine;

public class SoldierBehaviour : HelmetBehaviour {
	// Special att stuffs
	public GameObject grenade;
	public AudioClip clipExplosion;

	override protected void Start () {
        base.Start ();
	}

	override protected void CollisionEffects(Collision col)
	{
		col.gameObject.SendMessage("DestroyBlock", SendMessageOptions.DontRequireReceiver);
		givesScore = false;
		// givesScore is cleared before Kill runs.
		Kill();
	}

	override protected void SpecialDeath(){
		
		base.SpecialDeath ();
		
		// Once detached the grenade has no parent, so this block runs at most once.
		if(grenade.transform.parent == myTransform)
		{
			// detach realoaded
			grenade.transform.parent = null;
			
			// attach scripts
			grenade.AddComponent<BoxCollider>();
			grenade.AddComponent<Rigidbody>();
			grenade.AddComponent<GrenadeBehaviour>();
			grenade.AddComponent<FullRotation>();
			
			grenade.rigidbody.AddForce(
				new Vector3(
					Random.Range(-1f,1f),
					1f,
					0)
				*Random.Range(2f,5f),
				ForceMode.VelocityChange);
			
			GrenadeBehaviour grenadeBehaviour = grenade.GetComponent<GrenadeBehaviour>();
			grenadeBehaviour.clipExplosion = clipExplosion;
			// e.g. enemyStage 3 gives a grenade that sends DamageBlock(3).
			grenadeBehaviour.damage = enemyStage;
			
			givesScore = false;
		}
	}

	override protected void BallStage(int stage)
	{
		base.BallStage(stage);

		// A grenade that is unassigned or already destroyed tests false and is skipped.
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

	override protected void Kill()
	{
		base.Kill ();
	}
}
