using UnityEngine;

/// <summary>
/// Spins a thrown or dropped weapon, one full turn a second.
/// </summary>
public class FullRotation : MonoBehaviour
{
	void Update()
	{
		transform.Rotate(0, 0, 360 * Time.deltaTime);
	}
}
