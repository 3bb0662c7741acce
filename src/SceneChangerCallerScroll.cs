/*
 * On OnMouseClickDown, plays a click and hands levelToLoad to SceneChanger.ChangeScene.
 */
using UnityEngine;

public class SceneChangerCallerScroll : MonoBehaviour {

    public string levelToLoad;

    void OnMouseClickDown()
    {
        SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
        StartCoroutine(SceneChanger.ChangeScene(levelToLoad));
    }
}
