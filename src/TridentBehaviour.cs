/*
 * Trident projectile that damages layer 8 objects through DamageBlock, with a small fire explosion
 * and a sound on each strike. It bounces upward after the first two strikes and destroys itself on
 * the third; a 0.1 second cooldown gates both the damage and the layer 11 handling.
 */
using UnityEngine;
using System.Collections;

public class TridentBehaviour : MonoBehaviour
{
	public int damage;
	public AudioClip clipFireball;
	int bounced;

	// Allows just one hit per collision
	bool cooldownCollision;

	void OnCollisionEnter(Collision col)
	{
		// While the cooldown runs, layer 11 contacts are ignored too, including BottomLimit.
		if(!cooldownCollision)
		{
			// Damage on Collision
			if(col.gameObject.layer == 8)
			{
				StartCoroutine(RunCooldown());
				col.gameObject.SendMessage("DamageBlock", damage);
				Instantiate(GlobalValues.smallFireExplosionPrefab, transform.position, Quaternion.identity);
				SoundManager.PlaySound(clipFireball, transform);
				// bounced counts strikes taken: counts 0 and 1 bounce, count 2 destroys, so the
				// trident damages three times in all.
				if(bounced == 2)
				{
					Destroy(gameObject);
				}
				else
				{
					// Two bounces
					rigidbody.AddForce(new Vector3(Random.Range(-.4f,.4f),1,0) * Random.Range(10,13), ForceMode.Impulse);
				}
				
				// Incremented after the check, so the counter equals the strikes already taken.
				bounced++;
			}
			
			// Anti-bounds
			if (col.gameObject.layer == 11)
			{
				if(col.gameObject.tag == "RB")
				{
					rigidbody.AddForce(Vector3.left * Random.Range(1, 8), ForceMode.Impulse);
				}
				else if(col.gameObject.tag == "LB")
				{
					rigidbody.AddForce(Vector3.right * Random.Range(1, 8), ForceMode.Impulse);
				}
				else if(col.gameObject.tag == "BottomLimit")
				{
					Destroy(gameObject);
				}
			}
		}
	}

	IEnumerator RunCooldown()
	{
		cooldownCollision = true;
		yield return new WaitForSeconds(0.1f);
		cooldownCollision = false;
	}
}
