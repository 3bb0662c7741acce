/*
 * Handles a vote prompt's buttons by object name. "Vote" records the vote, saves and opens the
 * poll page. "Cancel" restarts the countdown with 180 and continues to the scene that was waiting.
 */
using UnityEngine;

public class TimerVoteButton : MonoBehaviour
{
    void OnMouseDown()
    {
        if(name.Contains("Vote"))
        {
        TimerGlobal.voted = true;
        TimerGlobal.timeToVote = false;
        SaveGame.Save();
        Application.OpenURL("http://polls.example/vote");
        }
        if(name.Contains("Cancel"))
        {
        TimerGlobal.timerHandler.CallCountdown(180f);
        TimerGlobal.timeToVote = false;

            // A pending scene name takes priority over a scene number, and -1 means no number; if
            // neither is set, the current scene stays.
            if(TimerGlobal.nextLevelToLoad != string.Empty)
            {
                StartCoroutine(SceneChanger.ChangeScene(TimerGlobal.nextLevelToLoad));
            }
            else  if(TimerGlobal.nextLevelToLoadNumber != -1)
            {
                StartCoroutine(SceneChanger.ChangeScene(TimerGlobal.nextLevelToLoadNumber));
            }
        }
    }
}
