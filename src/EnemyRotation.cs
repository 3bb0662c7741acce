using UnityEngine;

/// <summary>
/// Turns an enemy slowly while it falls without its parachute.
/// </summary>
public class EnemyRotation : MonoBehaviour
{
	void Update()
	{
		transform.Rotate(0, 0, 90 * Time.deltaTime);
	}
}
