using UnityEngine;

/// <summary>
/// Movement script of an enemy; GameOverHandler removes it from the enemy that reached the base.
/// The enemies fall under their Rigidbody, so it holds nothing of its own.
/// </summary>
public class GenericBehaviour : MonoBehaviour
{
}
