using UnityEngine;

/// <summary>
/// A block of the wall (layer 8), made by ShieldInstantiator. DamageBlock takes health away and the
/// block goes when none is left; DestroyBlock removes it at once.
/// </summary>
public class BarrierBehaviour : MonoBehaviour
{
	public int health;

	public void DamageBlock(int damage)
	{
		health -= damage;
		if(health <= 0)
			DestroyBlock();
	}

	public void DestroyBlock()
	{
		Destroy(gameObject);
	}
}
