/*
 * Scrolls a texture diagonally, with y moving at half of x's speed, and eases the material halfway
 * toward the offset each frame.
 */
using UnityEngine;

public class TextureOffsetBasicAnimator : MonoBehaviour {
	
	public float speed;
	Material myMaterial;
	Vector3 backgroundOffset;
	
	void Start(){
		myMaterial = renderer.material;
	}
	
	void Update () {
		backgroundOffset.x += speed;
		backgroundOffset.y += speed * 0.5f;
		
		myMaterial.mainTextureOffset = Vector2.Lerp(myMaterial.mainTextureOffset, backgroundOffset, 0.5f);
	}
}
