/*
 * Thor enemy holding an array of hammers. SpecialDeath launches each hammer still parented to it
 * as a HammerBehaviour with damage 15 and Z locked, and BallStage(0) drops those hammers with
 * AutoDestroyer instead. Entries that are null, destroyed or already detached are skipped in both
 * paths.
 */
using UnityEngine;

public class ThorBehaviour : HelmetBehaviour {
	// Special att stuffs
	public GameObject[] hammer;
	public AudioClip clipThunder;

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
		
		for(int i = 0; i < hammer.Length; i++)
		{
			// Each hammer is checked on its own, e.g. with two hammers where one was already
			// thrown, only the other is launched.
			if(hammer[i] && hammer[i].transform.parent == myTransform)
			{
				// detach realoaded
				hammer[i].transform.parent = null;
				
				// attach scripts
				hammer[i].AddComponent<BoxCollider>();
				hammer[i].AddComponent<Rigidbody>();
				// Z frozen so the hammer moves only in X and Y, matching HammerBehaviour's
				// sideways and upward impulses.
				hammer[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
				hammer[i].AddComponent<HammerBehaviour>();
				hammer[i].AddComponent<FullRotation>();
				
				hammer[i].rigidbody.AddForce(
					new Vector3(
						Random.Range(-1f,1f),
						1f,
						0)
					*Random.Range(2f,5f),
					ForceMode.VelocityChange);
				
				HammerBehaviour hammerBehaviour = hammer[i].GetComponent<HammerBehaviour>();
				hammerBehaviour.clipThunder = clipThunder;
				hammerBehaviour.damage = 15;
				
				// Cleared only if at least one hammer was launched; an empty array leaves
				// givesScore unchanged.
				givesScore = false;
			}
		}
	}

	override protected void BallStage(int stage)
	{
		base.BallStage(stage);

		if(stage == 0)
		{
			for(int i = 0; i < hammer.Length; i++)
			{
				if(hammer[i] && hammer[i].transform.parent == myTransform)
				{
					// detach realoaded
					hammer[i].transform.parent = null;
					
					// attach scripts
					hammer[i].AddComponent<Rigidbody>();
					hammer[i].AddComponent<AutoDestroyer>();
					hammer[i].AddComponent<FullRotation>();
					
					// Half the upward component of the SpecialDeath launch: (x, 0.5, 0) times 2 to
					// 5.
					hammer[i].rigidbody.AddForce(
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

	override protected void Kill()
	{
		base.Kill ();
	}
}
