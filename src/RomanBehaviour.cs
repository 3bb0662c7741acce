/*
 * Roman enemy whose SpecialDeath launches its attached spear as a SpearBehaviour with fixed damage
 * 10 and Z locked, while BallStage(0) drops the spear with AutoDestroyer on a lower arc. A
 * collision sends the other object DestroyBlock and kills the Roman with givesScore cleared.
 */
using UnityEngine;

public class RomanBehaviour : HelmetBehaviour
{
	// Special att stuffs
	public GameObject spear;
	public AudioClip clipSpear;

	override protected void Start () {
        base.Start ();
	}

	override protected void CollisionEffects(Collision col)
	{
		col.gameObject.SendMessage("DestroyBlock", SendMessageOptions.DontRequireReceiver);
		givesScore = false;
		Kill();
	}

	override protected void SpecialDeath(){
		
		base.SpecialDeath ();
		
		// Only a spear still parented here is launched, so repeated SpecialDeath calls release it
		// once.
		if(spear.transform.parent == myTransform)
		{
			// detach realoaded
			spear.transform.parent = null;
			
			// attach scripts
			spear.AddComponent<BoxCollider>();
			spear.AddComponent<Rigidbody>();
			// Freezing Z keeps the spear moving only in X and Y.
			spear.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
			spear.AddComponent<SpearBehaviour>();
			spear.AddComponent<FullRotation>();
			
			spear.rigidbody.AddForce(
				new Vector3(
					Random.Range(-1f,1f),
					1f,
					0)
				*Random.Range(2f,5f),
				ForceMode.VelocityChange);
			
			SpearBehaviour spearBehaviour = spear.GetComponent<SpearBehaviour>();
			spearBehaviour.clipSpear = clipSpear;
			// Fixed at 10, unlike the grenade and axe throwers, whose damage follows enemyStage.
			spearBehaviour.damage = 10;
			
			givesScore = false;
		}
	}

	override protected void BallStage(int stage)
	{
		base.BallStage(stage);

		// A Unity object tests false when unassigned or destroyed, so a spear that is already gone
		// is skipped.
		if(stage == 0 && spear)
		{
			if(spear.transform.parent == myTransform)
			{
				// detach realoaded
				spear.transform.parent = null;
				
				// attach scripts
				spear.AddComponent<Rigidbody>();
				spear.AddComponent<AutoDestroyer>();
				spear.AddComponent<FullRotation>();
				
				spear.rigidbody.AddForce(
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
