/*
 * Prepares the intro scene like StarterIntro, but it starts the menu music object instead of a
 * TimerHandler and plays no movie or scene change.
 */
using UnityEngine;

public class StarterIntroPC : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
        GlobalValues.loading = false;

        if(!GameObject.Find("DataStore(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("DataStore"));
        }
        if(!GameObject.Find("menuMusicPrefab(Clone)"))
        {
            Instantiate(GlobalValues.menuMusicPrefab);
        }
        GlobalValues.guiCameraTransform = GameObject.Find("GUICamera").transform;
    }
}
