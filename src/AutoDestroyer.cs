using UnityEngine;

/// <summary>
/// Removes the object it sits on three seconds after it starts: a dropped weapon (the host's
/// placeholder effects use it too).
/// </summary>
public class AutoDestroyer : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, 3f);
	}
}
