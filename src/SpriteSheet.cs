/*
 * Cycles the renderer through textures, one every 1/fps seconds, starting a chain in OnEnable.
 * Because index goes up before use, the first swap shows textures[1].
 */
using UnityEngine;
using System.Collections;

public class SpriteSheet : MonoBehaviour {

	public bool loop;
	public Texture2D[] textures;
	int index;
	public float fps;
	Renderer myRenderer;
	
	void Awake(){
		fps = 1f/fps;
		myRenderer = renderer;
	}
	
	void OnEnable () {
		StartCoroutine( RunTexture(fps) );
	}
	
	public IEnumerator RunTexture (float time){
		yield return new WaitForSeconds(time);
		
		index+=1;
		if(index>=textures.Length){
			index = 0;
		}
		
		myRenderer.material.mainTexture = textures[index];
		if(loop){
			StartCoroutine( RunTexture (fps) );
		}
	}
}
