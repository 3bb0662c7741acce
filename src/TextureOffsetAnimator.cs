/*
 * Scrolls a texture sideways by speed each frame. The offset is kept in
 * GlobalValues.backgroundOffset, shared with objects that use the same backgroundIndex, and the
 * material eases halfway toward it each frame.
 */
using UnityEngine;

public class TextureOffsetAnimator : MonoBehaviour {
	
	public float speed;
	public int backgroundIndex;
	Material myMaterial;
	
	void Start(){
		myMaterial = renderer.material;
		myMaterial.mainTextureOffset = GlobalValues.backgroundOffset[backgroundIndex];
	}
	
	void Update () {
		GlobalValues.backgroundOffset[backgroundIndex].x += speed;
		
		myMaterial.mainTextureOffset = Vector2.Lerp(myMaterial.mainTextureOffset, GlobalValues.backgroundOffset[backgroundIndex], 0.5f);
	}
}
