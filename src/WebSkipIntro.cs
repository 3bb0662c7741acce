using UnityEngine;

public class WebSkipIntro : MonoBehaviour {
	
	/// <summary>
	/// Each prefab is created only when no clone of it exists yet, so returning to this scene does
	/// not duplicate the data store or the music.
	/// </summary>
	void OnMouseDown(){
		
		// Instantiate the datastore if its not in this scene yet
		if(!GameObject.Find("DataStore(Clone)"))
			Instantiate(Resources.Load("DataStore"));
		
		if(!GameObject.Find("menuMusicPrefab(Clone)"))
			Instantiate(GlobalValues.menuMusicPrefab);
		
		StartCoroutine(SceneChanger.ChangeScene("0.2 - Menu"));
	}
}
