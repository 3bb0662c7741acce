using UnityEngine;

/// <summary>
/// Removes a dropped weapon three seconds after it was dropped.
/// </summary>
public class AutoDestroyer : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, 3f);
	}
}
