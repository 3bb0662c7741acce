using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the armed enemies. A tap kills an enemy at stage 0 and calls SpecialDeath above it: the
/// subclass throws its weapon, and the enemy is counted out at the end of the frame, after the
/// subclass has cleared givesScore. A slash only reaches the Slashable layer and these enemies sit
/// on the enemy layers, so the stage falls by one each second instead (BallStage); at stage 0 the
/// subclasses drop their weapon harmless. Touching a block (layer 8) runs CollisionEffects.
/// </summary>
public class HelmetBehaviour : MonoBehaviour
{
	public int enemyStage;

	protected Transform myTransform;
	protected Rigidbody myRigidbody;
	protected bool givesScore = true;
	bool killed;

	protected virtual void Start()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		StartCoroutine(LowerStage());
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.layer == 8)
			CollisionEffects(col);
	}

	protected virtual void CollisionEffects(Collision col)
	{
	}

	protected virtual void OnMouseClickDown()
	{
		if(enemyStage == 0)
			Kill();
		else
			SpecialDeath();
	}

	protected virtual void SpecialDeath()
	{
		StartCoroutine(KillAtEndOfFrame());
	}

	IEnumerator KillAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		Kill();
	}

	protected virtual void BallStage(int stage)
	{
		enemyStage = stage;
	}

	IEnumerator LowerStage()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			if(enemyStage > 0)
				BallStage(enemyStage - 1);
		}
	}

	/// <summary>
	/// Scores through the combo values only when givesScore; the enemy leaves the field once.
	/// </summary>
	protected virtual void Kill()
	{
		if(killed)
			return;
		killed = true;
		if(givesScore)
		{
			ComboManager.totalCombo++;
			GlobalValues.currentLevelScore += (int)(100 * ComboManager.comboMultiplier);
		}
		GlobalValues.spawnedMobs--;
		Destroy(gameObject);
	}
}
