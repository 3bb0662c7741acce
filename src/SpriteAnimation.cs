/*
 * Plays a sprite sheet by scaling the material to one cell and stepping the texture offset through
 * the cells, right along each row and top row first. A coroutine shows one cell per interval and,
 * when loop is set, starts itself again; otherwise it stops after the first cell.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimation : MonoBehaviour {
	
	public bool loop;
	public float fps;
	public int columns;
	public int lines;
	
	private Renderer myRenderer;
	private Texture textureSheet;
	private float offsetX;
	private float offsetXTotal;
	private float offsetY;
	private float offsetYTotal;
	private int indexX;
	private int indexY;
	
	void Awake(){
		// fps is turned into seconds per frame in place, so 10 becomes 0.1.
		fps = 1f/fps;
		myRenderer = renderer;
		textureSheet = myRenderer.material.mainTexture;
		// Texture offsets grow upward, so the animation starts on the top row and counts rows
		// down.
		indexY = lines - 1;
		// These are integer divisions: a 512-pixel width over 4 columns gives 128.
		offsetX = textureSheet.width/columns;
		offsetY = textureSheet.height/lines;
		myRenderer.material.mainTextureScale = new Vector2(1f/columns, 1f/lines);
		StartCoroutine( RunTexture(fps) );
	}
	
	public IEnumerator RunTexture (float time){
		yield return new WaitForSeconds(time);
		
		// With 4 columns and 2 lines, the first cell's offset is (0, 0.5), the next is (0.25,
		// 0.5), and after the fourth it moves to (0, 0).
		offsetXTotal = indexX * offsetX/textureSheet.width;
		offsetYTotal = indexY * offsetY/textureSheet.height;
		
		myRenderer.material.SetTextureOffset("_MainTex", new Vector2(offsetXTotal, offsetYTotal));
		
		indexX +=1;		
		if(indexX >=columns){
			indexX = 0;
			indexY -=1;
			
			if(indexY<0){
				indexY = lines-1;
			}
		}
		
		
		// Each loop run starts a new coroutine rather than looping in place.
		if(loop){
			StartCoroutine( RunTexture (fps) );
		}
	}
}
