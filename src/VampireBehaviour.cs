/*
 * Vampire enemy whose SpecialDeath plays a spawn sound, releases quantityMorcegos copies of
 * morcegoPrefab at its position with upward impulses, then kills itself with givesScore cleared; a
 * collision sends DestroyBlock and kills it as well.
 */
using UnityEngine;

public class VampireBehaviour : HelmetBehaviour {
	// Special att stuffs
	public GameObject morcegoPrefab;
	public int quantityMorcegos;
	public AudioClip clipMorcegosSpawn;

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

		SoundManager.PlaySound(clipMorcegosSpawn, myTransform);
		// Zero or a negative quantity spawns none. Each impulse is (x in -1..1, 1, 0) times an
		// integer 5 to 9, e.g. (-0.5, 1, 0) * 7 = (-3.5, 7, 0).
		for(int i = 0; i < quantityMorcegos; i++)
		{
			GameObject morcego = Instantiate(morcegoPrefab, myTransform.position, Quaternion.Euler(new Vector3(270,180,0))) as GameObject;
			morcego.rigidbody.AddForce(
				new Vector3(Random.Range(-1f, 1f),
				            1f,
				            0)*
				Random.Range(5, 10),
				ForceMode.Impulse);
		}
		
		givesScore = false;
		Kill();
	}

	override protected void Kill()
	{
		base.Kill ();
	}
}
