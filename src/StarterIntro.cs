/*
 * Boots the intro scene. It caps the frame rate at 60, clears the loading flag, ensures one
 * DataStore and one TimerHandler exist and records the GUI camera. It then plays the intro movie
 * and moves on to the menu, or to language selection if no language was chosen yet.
 */
using UnityEngine;

public class StarterIntro : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
        GlobalValues.loading = false;

        // Instantiated objects get a "(Clone)" suffix, so this finds a copy made by an earlier
        // scene's starter and skips creating a second one.
        if(!GameObject.Find("DataStore(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("DataStore"));
        }
        if(!GameObject.Find("TimerHandler(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("TimerHandler"));
        }
        GlobalValues.guiCameraTransform = GameObject.Find("GUICamera").transform;

        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Handheld.PlayFullScreenMovie("IntroMP4.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else
        {
            Handheld.PlayFullScreenMovie("IntroMP4.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        if(LanguageDictionary.languageSelected)
            StartCoroutine(SceneChanger.ChangeScene("0.2 - Menu"));
        else
            StartCoroutine(SceneChanger.ChangeScene("0.1.5 - Language"));
    }
}
