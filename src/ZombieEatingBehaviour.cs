/*
 * Holds a ZombieBehaviour reference and caches its own transform in Awake.
 */
using UnityEngine;

public class ZombieEatingBehaviour : MonoBehaviour
{
	public ZombieBehaviour enemyBehaviour;
	Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}
}
