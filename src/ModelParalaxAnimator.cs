using UnityEngine;

/// <summary>
/// Scrolls two background copies left and wraps them. Offsets live in GlobalValues, so the scroll
/// continues across scenes.
/// </summary>
public class ModelParalaxAnimator : MonoBehaviour {

    public float objectDistance;            // The object distance between themselves    
    public float speed;                     // The speed that the object is moving
    public Transform[] childObjects;        // The child objects transforms (2)
    public int backgroundLayer;             // The current position this background object is.

	// Use this for initialization
	void Start ()
    {
        // Its values are zero vectors by default, so if another kind of ModelParalaxAnimator already gave
        // the real position for the first background, copy it. 
        if (GlobalValues.backgroundOffset[backgroundLayer] == Vector3.zero)
            GlobalValues.backgroundOffset[backgroundLayer] = childObjects[0].localPosition;

        // Same thing with the second background
        if (GlobalValues.backgroundOffset[backgroundLayer + 1] == Vector3.zero)
            GlobalValues.backgroundOffset[backgroundLayer + 1] = childObjects[1].localPosition;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Decrement the current position in the X axis.
        GlobalValues.backgroundOffset[backgroundLayer].x -= speed;
        // Speed is applied per frame, not scaled by deltaTime, so the scroll rate follows the
        // frame rate. This layer uses slots backgroundLayer and backgroundLayer + 1.
        GlobalValues.backgroundOffset[backgroundLayer + 1].x -= speed;

        // Change orders when you reach the objectDistance.
        if (GlobalValues.backgroundOffset[backgroundLayer].x < -objectDistance)
            GlobalValues.backgroundOffset[backgroundLayer].x += objectDistance * 2;

        // Wrapping adds two distances. With distance 10, a copy passing -10 jumps to about +10,
        // behind the other copy.
        if (GlobalValues.backgroundOffset[backgroundLayer+1].x < -objectDistance)
            GlobalValues.backgroundOffset[backgroundLayer+1].x += objectDistance * 2;

        childObjects[0].localPosition = GlobalValues.backgroundOffset[backgroundLayer];
        childObjects[1].localPosition = GlobalValues.backgroundOffset[backgroundLayer+1];
	}
}
