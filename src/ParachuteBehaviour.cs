/*
 * On the first slash, makes the PilotBehaviour's saved parachute stage its current stage, clears
 * the saved value and notifies the parent.
 */
using UnityEngine;

public class ParachuteBehaviour : MonoBehaviour
{
	Transform myTransform;
	public PilotBehaviour behaviour;
	bool destroyed;

	void Start()
	{
		myTransform = transform;
	}

	void OnMouseSlash()
	{
	    if (!destroyed)
	    {
            destroyed = true;
            behaviour.enemyStage = behaviour.enemyParachuteStage;
            behaviour.enemyParachuteStage = 0;
			// A parent without a ParachuteDestroyed handler raises no error.
			myTransform.parent.SendMessage("ParachuteDestroyed", gameObject, SendMessageOptions.DontRequireReceiver);
        }
	}
}
