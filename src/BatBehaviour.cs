/*
 * Bat that destroys itself on reaching a layer 8 object, first sending that object DestroyBlock,
 * spawning smoke and playing a random death clip; layer 11 tags RB and LB shove it sideways and
 * BottomLimit removes it.
 */
using UnityEngine;

public class BatBehaviour : MonoBehaviour
{
	public GameObject smokePrefab;
	float damage = 10;
	public AudioClip[] audioDeath;

	void OnCollisionEnter(Collision col)
	{
		// Destroy barrier
		if(col.gameObject.layer == 8)
		{
			// DontRequireReceiver keeps the message from raising an error when the object has no
			// DestroyBlock handler.
			col.gameObject.SendMessage("DestroyBlock", SendMessageOptions.DontRequireReceiver);
			Instantiate(smokePrefab, transform.position, Quaternion.Euler(new Vector3(270, 180, 180)));
			// Integer Random.Range excludes its maximum, so with three clips the index is 0, 1 or
			// 2.
			SoundManager.PlaySound(audioDeath[Random.Range(0, audioDeath.Length)], transform);
			Destroy(gameObject);
		}

		// Anti-bounds
        if (col.gameObject.layer == 11)
        {
			if(col.gameObject.tag == "RB")
			{
				// Integer range gives an impulse strength from 1 to 7.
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
