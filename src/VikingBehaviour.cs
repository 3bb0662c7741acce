/*
 * Viking enemy carrying an axe and a parachute. A click with both stages at 0 calls Kill; any
 * other stage goes to SpecialDeath, which frees the attached axe as an AxeBehaviour with damage
 * enemyStage and Z locked. BallStage(0) drops the axe with AutoDestroyer instead, and
 * ParachuteDestroyed replaces the Rigidbody and releases the broken parachute.
 */
using UnityEngine;
using System.Collections;

public class VikingBehaviour : HelmetBehaviour {
	// Special att stuffs
	public int enemyParachuteStage = 0;
	public GameObject axe;
	public AudioClip clipAxeHit;

	// Parachute
	public GameObject parachuteBroken;

	override protected void Start () {
        base.Start ();
		// Set after base.Start; Vector3.zero moves the center of mass to the transform's origin.
		myRigidbody.centerOfMass = Vector3.zero;
	}

	override protected void CollisionEffects(Collision col)
	{
		// DontRequireReceiver lets objects without a DestroyBlock handler receive the message
		// without an error.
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
		// Waiting lets the deferred Destroy of the old Rigidbody finish, since a GameObject holds
		// only one; myRigidbody is then pointed at the new component.
		yield return new WaitForEndOfFrame();
		gameObject.AddComponent<Rigidbody>();
		myRigidbody = rigidbody;
		myRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		gameObject.AddComponent<EnemyRotation>();

		// Activating runs ParachuteBrokenBehaviour.OnEnable, which starts its fade; unparenting
		// stops it following the Viking's transform.
		parachuteBroken.active = true;
		parachuteBroken.transform.parent = null;
	}

	override protected void SpecialDeath(){
		
		base.SpecialDeath ();
		
		// After the axe is detached its parent is null, so a second SpecialDeath does nothing
		// here.
		if(axe.transform.parent == myTransform)
		{
			// detach realoaded
			axe.transform.parent = null;
			
			// attach scripts
			axe.AddComponent<BoxCollider>();
			axe.AddComponent<Rigidbody>();
			axe.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
			axe.AddComponent<AxeBehaviour>();
			axe.AddComponent<FullRotation>();
			
			axe.rigidbody.AddForce(
				new Vector3(
					Random.Range(-1f,1f),
					1f,
					0)
				*Random.Range(2f,5f),
				ForceMode.VelocityChange);
			
			AxeBehaviour axeBehaviour = axe.GetComponent<AxeBehaviour>();
			axeBehaviour.clipAxeHit = clipAxeHit;
			// e.g. enemyStage 1 yields an axe that sends DamageBlock(1).
			axeBehaviour.damage = enemyStage;
			
			givesScore = false;
		}
	}

	override protected void BallStage(int stage)
	{
		base.BallStage(stage);

		if(stage == 0 && axe)
		{
			if(axe.transform.parent == myTransform)
			{
				// detach realoaded
				axe.transform.parent = null;
				
				// attach scripts
				axe.AddComponent<Rigidbody>();
				axe.AddComponent<AutoDestroyer>();
				axe.AddComponent<FullRotation>();
				
				axe.rigidbody.AddForce(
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
