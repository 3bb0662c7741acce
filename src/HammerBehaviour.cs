/*
 * Thrown hammer that damages layer 8 objects with DamageBlock, spawning a thunder explosion and
 * sound on each strike. It bounces upward after its first strike and destroys itself on the
 * second; layer 11 tags push it sideways or remove it at BottomLimit.
 */
using UnityEngine;
using System.Collections;

public class HammerBehaviour : MonoBehaviour
{
	public int damage;
	public AudioClip clipThunder;
	bool bounced;

	// Allows just one hit per collision
	bool cooldownCollision;
	
	void OnCollisionEnter(Collision col)
	{
		// Damage on Collision
		if(!cooldownCollision && col.gameObject.layer == 8)
		{
            // Started before the damage so the flag is already up for contacts reported in the
            // next 0.1 seconds, letting one impact count once.
            StartCoroutine(RunCooldown());
			col.gameObject.SendMessage("DamageBlock", damage);
			Instantiate(GlobalValues.thunderExplosionPrefab, transform.position, Quaternion.identity);
			SoundManager.PlaySound(clipThunder, transform);
			// On the first strike bounced is false, so it gets an upward impulse of (x in
			// -0.4..0.4, 1, 0) times 10 to 12, e.g. (0.2, 1, 0) * 11 = (2.2, 11, 0); the second
			// strike destroys it.
			if(bounced)
			{
				Destroy(gameObject);
			}
			else
			{
				// One bounce
				rigidbody.AddForce(new Vector3(Random.Range(-.4f,.4f),1,0) * Random.Range(10,13), ForceMode.Impulse);
			}
			
			bounced = true;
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

	IEnumerator RunCooldown()
	{
		cooldownCollision = true;
		yield return new WaitForSeconds(0.1f);
		cooldownCollision = false;
	}
}
