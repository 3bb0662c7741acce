using UnityEngine;

/// <summary>
/// Moves or rotates targetTransform toward a target that OnScroll shifts; Update eases toward it by
/// a tenth of the gap each frame.
/// </summary>
public class ScrollableObject : MonoBehaviour {
	
	public float sensitivity; // Speed multiplier
	public bool verticalScroll; // Use Y position
	public bool horizontalScroll; // Use X position
	public bool rotationXScroll; // Use X rotation
	public bool rotationYScroll; // Use Y rotation
	public bool hasLimit; // Stop at item limit
	public Transform targetTransform; // Object to bind the scroll movement
	[HideInInspector]
	public int totalItens; // Number of items
	[HideInInspector]
	public float objectDistance; // Distance between each object
	[HideInInspector]
	public float maxYPosition; // Maximum posible Y position value
	[HideInInspector]
	public float maxXPosition; // Maximum posible X position value
	[HideInInspector]
	public float minYPosition; // Minimal posible Y position value
	[HideInInspector]
	public float minXPosition; // Minimal posible X position value

	private Vector3 initialPosition; // Initial position of the transform's elements
	[HideInInspector]
	public Vector3 targetPosition; // Target position, to move smoothly into it
	
	private Vector3 initialEulerAngles; // Initial rotation of the transform's elements
	private Vector3 targetEulerAngles; // Target rotation, to move smoothly into it
	private Vector3 tempEulerAngles;
	
	private float totalSize;  // Total size of the items
	
	void Start () {
		if(verticalScroll || horizontalScroll){
			initialPosition = targetTransform.position;
			targetPosition = initialPosition;
		}
		
		if(rotationXScroll || rotationYScroll){
			initialEulerAngles = targetTransform.eulerAngles;				
			targetEulerAngles = initialEulerAngles;
			tempEulerAngles = initialEulerAngles;
		}
	}
	
	void Update () {
		if(hasLimit){
			float objectSize = 0.0f;
			if (horizontalScroll){
				objectSize = targetTransform.localScale.x;
			}else if (verticalScroll){
				objectSize = targetTransform.localScale.y;
			}
			
			// With zero or negative totalItens the range collapses to the start point, so the
			// target cannot move on a limited axis.
			if (totalItens > 0){
				// Example: 10 items, scale 1, objectDistance 2 gives totalSize 20, so X may go
				// from start-20 up to start and Y from start up to start+20.
				totalSize = totalItens * objectSize * objectDistance;
			}else{
				totalSize = 0;
			}
			
			// X may only decrease from its start and Y only increase, matching the sign flips
			// applied in OnScroll.
			minXPosition = initialPosition.x - totalSize;
			maxXPosition = initialPosition.x;
			minYPosition = initialPosition.y;
			maxYPosition = initialPosition.y + totalSize;				
			
			if(targetPosition.x < minXPosition){
				targetPosition.x = minXPosition;
			}
			
			if(targetPosition.x > maxXPosition){
				targetPosition.x = maxXPosition;
			}
			
			if(targetPosition.y < minYPosition){
				targetPosition.y = minYPosition;
			}
			
			if(targetPosition.y > maxYPosition){
				targetPosition.y = maxYPosition;
			}
		}
		if (verticalScroll || horizontalScroll){
			// A factor of 0.1 per frame covers about 10% of the remaining distance, so the easing
			// speed depends on frame rate.
			targetTransform.position = Vector3.Lerp(targetTransform.position, targetPosition, 0.1f);
		}
		if (rotationXScroll || rotationYScroll){
			// Angles are eased on a private copy rather than read back from the transform, which
			// could return a wrapped equivalent such as 350 instead of -10.
			tempEulerAngles = Vector3.Lerp(tempEulerAngles, targetEulerAngles, 0.1f);
			targetTransform.eulerAngles = tempEulerAngles;
		}
	}
	
	/// <summary>
	/// Called by message with the drag offset; the axes cross: offset X drives vertical position
	/// and X rotation, offset Y drives horizontal position and Y rotation.
	/// </summary>
	void OnScroll(Vector2 offsetPositions){
		offsetPositions *= sensitivity;
				
		if(rotationXScroll || rotationYScroll){
			if(rotationXScroll){
				targetEulerAngles.x += offsetPositions.x;
			}
			if(rotationYScroll){
				targetEulerAngles.y += offsetPositions.y;
			}
		}
		if(verticalScroll || horizontalScroll){
			if(verticalScroll){
				// Negated so dragging one way moves the content the opposite way.
				targetPosition.y += -offsetPositions.x;
			}
			if(horizontalScroll){
				targetPosition.x += -offsetPositions.y;
			}
		}
	}
}
