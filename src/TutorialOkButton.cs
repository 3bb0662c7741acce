/*
 * Dismisses a tutorial prompt. The first click hides it, and after half a second, if the game is
 * not paused and the level has not ended, it enables the level handler and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TutorialOkButton : MonoBehaviour
{
    public LevelHandler levelHandler;
    private bool clicked;

    IEnumerator OnMouseClickDown()
    {
        if(!clicked)
        {
            clicked = true;
            renderer.enabled = false;
            yield return new WaitForSeconds(0.5f);
            if(!GlobalValues.paused && !GlobalValues.levelEnded)
            {
                levelHandler.enabled = true;
                Destroy(gameObject);
            }
        }
    }
}
