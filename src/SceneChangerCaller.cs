/*
 * A mouse press plays a click and hands levelToLoad to SceneChanger.ChangeScene.
 */
using UnityEngine;

public class SceneChangerCaller : MonoBehaviour {

    public string levelToLoad;

    void OnMouseDown()
    {
        SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
        StartCoroutine(SceneChanger.ChangeScene(levelToLoad));
    }
}
