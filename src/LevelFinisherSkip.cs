/*
 * Clicking while the stats animate makes the parent run FillInfos at once, then removes this skip
 * button.
 */
using UnityEngine;

public class LevelFinisherSkip : MonoBehaviour {

    public LevelFinisherHandler levelHandler;
	
    void OnMouseClickDown()
    {
        if (levelHandler.animatingStats)
        {
            this.transform.parent.SendMessage("FillInfos", SendMessageOptions.DontRequireReceiver);
            Destroy(this.gameObject);
        }
    }
}
