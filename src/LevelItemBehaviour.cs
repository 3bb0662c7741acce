/*
 * A level button filled in by LevelSelectHandler. A click plays a sound and loads the level's
 * scene, or the intro cutscene on the first play.
 */
using UnityEngine;

public class LevelItemBehaviour : MonoBehaviour {
	
	public int levelIndex;
	public int worldIndex;
	
	public TextMesh levelNumber;
	public TextMesh levelNumberDropShadow;
	public GameObject levelInfoContainer;
	public GameObject lockedIconGO;
	public GameObject[] levelStars;
	
	void OnMouseDown(){

		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);

		if(!GlobalValues.firstTimeIntro){
			// World 2, level 7 loads the scene "2-07".
			StartCoroutine(SceneChanger.ChangeScene(worldIndex.ToString() + "-" + levelIndex.ToString("D2")));
		}else{
			GlobalValues.firstTimeIntro = false;
			StartCoroutine(SceneChanger.ChangeScene("0.5 - Cutscene"));
		}
	}
}
