using UnityEngine;

/// <summary>
/// Flag that raises the spawn limit once it lands.
/// </summary>
public class FlagBehaviour : MonoBehaviour
{
	// Comp
	BoxCollider boxCollider;

	void Awake()
	{
		boxCollider = (BoxCollider)collider;
		// Forces z to -1.5 regardless of the spawn position.
		transform.position = new Vector3(transform.position.x, transform.position.y, -1.5f);
		
		Collider[] col =  GetComponentsInChildren<BoxCollider>();
		for(int i=0; i<col.Length; i++)
		{
			// Only children named SlashCollider are enabled.
			if(col[i].name == "SlashCollider")
			{
				col[i].enabled = true;
			}
		}
	}

	// Resize Box Collider for the grab effect
	void OnCollisionEnter(Collision col)
	{
		// Removing the Rigidbody pins the flag where it landed.
		Destroy(rigidbody);
		// Limit is default plus 3 while the flag stands.
		GlobalValues.spawnedMobsLimit = GlobalValues.spawnedMobsLimitDefault + 3;
		boxCollider.size = new Vector3(2, 1, 2);
		GlobalValues.flagBuffActive = true;
	}

	// Return to normal Box Collider size
	void OnMouseSlash()
	{
		// Restores the default limit and clears the buff before the flag is destroyed; the flag
		// leaves the field like an enemy.
		GlobalValues.flagBuffActive = false;
		GlobalValues.spawnedMobs--;
		GlobalValues.spawnedMobsLimit = GlobalValues.spawnedMobsLimitDefault;
		Destroy(gameObject);
	}
}
