/*
 * On the first slash, makes the VikingBehaviour's saved parachute stage its current stage and
 * notifies the parent object.
 */
using UnityEngine;

public class BearParachuteBehaviour : MonoBehaviour
{
	Transform		myTransform;
	public VikingBehaviour	behaviour;
	bool			destroyed;

	void Start()
	{
		myTransform		= transform;
	}

	void OnMouseSlash()
	{
	    // Later slashes do nothing, so the stage is copied only once.
	    if (!destroyed)
	    {
            destroyed = true;
            behaviour.enemyStage = behaviour.enemyParachuteStage;
            behaviour.enemyParachuteStage = 0;
			myTransform.parent.SendMessage("ParachuteDestroyed", gameObject, SendMessageOptions.DontRequireReceiver);
		}
    }
}
