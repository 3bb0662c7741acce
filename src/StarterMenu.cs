/*
 * Prepares a menu scene. It creates the shared background offset array once, records the GUI
 * camera, clears the loading flag and makes sure DataStore, TimerHandler and the menu music each
 * exist exactly once.
 */
using UnityEngine;

public class StarterMenu : MonoBehaviour
{
    void Awake()
    {
        // The 9 offsets live in a static global, so they are created on the first menu load and
        // reused on later ones.
        if(GlobalValues.backgroundOffset == null)
        {
            GlobalValues.backgroundOffset = new Vector3[9];
        }
        GlobalValues.guiCameraTransform = GameObject.Find("GUICamera").transform;
        GlobalValues.loading = false;
        
        if(!GameObject.Find("DataStore(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("DataStore"));
        }
        if(!GameObject.Find("TimerHandler(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("TimerHandler"));
        }
        if(!GameObject.Find("menuMusicPrefab(Clone)"))
        {
            Instantiate(GlobalValues.menuMusicPrefab);
        }
    }
}
