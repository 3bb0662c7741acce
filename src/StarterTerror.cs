/*
 * Flashes two thunder background objects at random. Both start hidden, and each gets its own
 * coroutine that waits 1 to 10 seconds, shows the object for 0.2 seconds, hides it and restarts
 * with a fresh delay.
 */
using UnityEngine;
using System.Collections;

public class StarterTerror : MonoBehaviour
{
    private GameObject thunderOne, thunderTwo;

    void Start()
    {
        thunderOne = GameObject.Find ("Game-Background-Thunder-01");
        thunderTwo = GameObject.Find ("Game-Background-Thunder-02");
        thunderOne.SetActiveRecursively (false);
        thunderTwo.SetActiveRecursively (false);

        // Separate random delays keep the two flashes out of step.
        StartCoroutine (BlinkThunder (Random.Range (1f, 10f), thunderOne));
        StartCoroutine (BlinkThunder (Random.Range (1f, 10f), thunderTwo));
    }

    private IEnumerator BlinkThunder(float waitTime, GameObject thunder)
    {
        yield return new WaitForSeconds(waitTime);
        thunder.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.2f);
        thunder.SetActiveRecursively(false);

        // Each pass starts a new coroutine and then ends, so the flashing repeats for as long as
        // this component runs.
        StartCoroutine(BlinkThunder(Random.Range(1f, 10f), thunder));
    }
}
