/*
 * Grenade that, on hitting a layer 8 object, sends DamageBlock, spawns the shared small fire
 * explosion, plays its clip and destroys itself; Bounds contacts nudge it sideways and BottomLimit
 * removes it.
 */
using UnityEngine;

public class GrenadeBehaviour : MonoBehaviour
{
	public int damage;
	public AudioClip clipExplosion;

	void OnCollisionEnter(Collision col)
	{
		// Ot be destroyed
		if(col.gameObject.layer == 8)
		{
			col.gameObject.SendMessage("DamageBlock", damage);
			Instantiate(GlobalValues.smallFireExplosionPrefab, transform.position, Quaternion.Euler(new Vector3(270,0,0)));
			SoundManager.PlaySound(clipExplosion, transform);
			Destroy(gameObject);
		}

        if (col.gameObject.tag == "Bounds")
        {
			// Integer Random.Range(-5, 5) yields -5 to 4, so the sideways impulse can also be
			// zero.
			rigidbody.AddForce(Vector3.right * Random.Range(-5, 5), ForceMode.Impulse);
		}

		// Destroy when it's out
		if(col.gameObject.tag=="BottomLimit")
		{
			Destroy(gameObject);
		}
	}
}
