using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the zombie. It falls until it touches a block (layer 8), sticks there and runs
/// CollisionEffects for each block it touches. LowerScore takes 10 points a second while it eats.
/// Kill scores through the combo values; the enemy leaves the field once.
/// </summary>
public class HeadBehaviour : MonoBehaviour
{
	protected Transform myTransform;
	protected Rigidbody myRigidbody;
	bool killed;

	protected virtual void Start()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.layer == 8)
		{
			// Stick to the wall.
			myRigidbody.velocity = Vector3.zero;
			myRigidbody.useGravity = false;
			CollisionEffects(col);
		}
	}

	protected virtual void CollisionEffects(Collision col)
	{
	}

	protected IEnumerator LowerScore()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			GlobalValues.currentLevelScore = Mathf.Max(0, GlobalValues.currentLevelScore - 10);
		}
	}

	protected virtual void Kill()
	{
		if(killed)
			return;
		killed = true;
		ComboManager.totalCombo++;
		GlobalValues.currentLevelScore += (int)(100 * ComboManager.comboMultiplier);
		GlobalValues.spawnedMobs--;
		Destroy(gameObject);
	}
}
