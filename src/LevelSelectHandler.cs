/*
 * Fills this object with one button per level of the current world, three to a row. Each button
 * gets its numbers, and stars for the scores it beats, or a lock icon if the level is locked.
 */
using UnityEngine;

public class LevelSelectHandler : MonoBehaviour {
	
	public float objectDistance;
	public int objectsVisible;
	
	public GameObject levelPrefab;
	
	int worldIndex;
	
	Transform myTransform;
	
	void Start(){
		
		myTransform = transform;
		// The world number is the text after the last "t" in the scene name, so a name ending in
		// "t2" gives 2; that text must be all digits.
		worldIndex = int.Parse(Application.loadedLevelName.Substring(Application.loadedLevelName.LastIndexOf("t") + 1));
		
		PopulateLevels();
	}
	
	void PopulateLevels(){
		
		foreach(Transform childT in myTransform){
			// Destroy all objects except the parent
			if(childT != myTransform)
				Object.Destroy(childT.gameObject);
		}
		
		float verticalSpace = 0.0f;
		float horizontalSpace = 0.0f;
		
		// worldIndex is 1-based, so world 1 is worldList[0].
		for(int i = 0; i < GlobalValues.worldList[worldIndex - 1].worldLevels.Length; i++){
			
			// Instantiate another prefab as a child
			GameObject prefab = (GameObject) Object.Instantiate(levelPrefab);
			prefab.transform.parent = myTransform;
			prefab.transform.localScale = Vector3.one;
			prefab.transform.localPosition = new Vector3(horizontalSpace, verticalSpace,0.0f);
			prefab.transform.localRotation = Quaternion.identity;

			// With objectDistance 2, the x values run 0, 2, 4; the next step reaches 6, so x
			// resets to 0 and y drops to -2.
			horizontalSpace += objectDistance;

			if(horizontalSpace >= objectDistance * 3f){
				horizontalSpace = 0f;
				verticalSpace -= objectDistance;
			}
			
			LevelItemBehaviour itemB = prefab.GetComponent<LevelItemBehaviour>();
			itemB.levelIndex = i+1;
			itemB.worldIndex = worldIndex;

			if(GlobalValues.worldList[worldIndex - 1].worldLevels[i].unlocked){

				itemB.levelNumber.text = (i+1).ToString();
				itemB.levelNumberDropShadow.text = (i+1).ToString();
				
				// Star k shows only when the high score is strictly greater than
				// starRequirement[k]. levelStars needs at least as many entries as
				// starRequirement.
				for(int k = 0; k < GlobalValues.worldList[worldIndex - 1].worldLevels[i].starRequirement.Length; k++){
					if(GlobalValues.worldList[worldIndex - 1].worldLevels[i].highScore > GlobalValues.worldList[worldIndex - 1].worldLevels[i].starRequirement[k]){
						itemB.levelStars[k].active = true;
					}else{
						itemB.levelStars[k].active = false;
					}
				}
				
				itemB.lockedIconGO.active = false;

			} else {

				itemB.levelInfoContainer.SetActiveRecursively(false);
				itemB.lockedIconGO.active = true;
				// Without a collider, OnMouseDown never fires, so a locked level can't be clicked.
				Object.Destroy(prefab.collider);
				
			}
		}
	}
}
