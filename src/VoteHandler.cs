/*
 * Records a vote from either a mouse click or an OnMouseClickDown message. Both mark the vote, end
 * the prompt, save and open the poll page.
 */
using UnityEngine;

public class VoteHandler : MonoBehaviour
{
    void OnMouseDown()
    {
        TimerGlobal.voted = true;
        TimerGlobal.timeToVote = false;
        SaveGame.Save();
        Application.OpenURL("http://polls.example/vote");
    }

    void OnMouseClickDown()
    {
        TimerGlobal.voted = true;
        TimerGlobal.timeToVote = false;
        SaveGame.Save();
        Application.OpenURL("http://polls.example/vote");
    }
}
