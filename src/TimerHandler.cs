/*
 * Keeps one object alive across scenes that counts seconds into TimerGlobal.timeSinceStartUp and,
 * after the rest of 700 seconds, flags timeToVote unless a vote already happened.
 */
using UnityEngine;
using System.Collections;

public class TimerHandler : MonoBehaviour {


	bool runningCoroutine;
		
	
	void Awake () {
		DontDestroyOnLoad(this.gameObject);		
		
		TimerGlobal.timerHandler = this;
		TimerGlobal.nextLevelToLoad = string.Empty;
		TimerGlobal.nextLevelToLoadNumber = -1;
		
		if(!runningCoroutine) {
			// With 200 seconds already counted, this waits 500.
			StartCoroutine(CountTime(700 - TimerGlobal.timeSinceStartUp)); 
			StartCoroutine(AddTime());
			runningCoroutine = true;
		}
	}
	
	IEnumerator CountTime(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if(!TimerGlobal.voted) {
			TimerGlobal.timeToVote = true;
            TimerGlobal.timeSinceStartUp = 0;
        }
	}
	
	public void CallCountdown(float waitTime) {
		StartCoroutine(CountTime(waitTime));
	}
	
	IEnumerator AddTime() {
		yield return new WaitForSeconds(1.0f);
		if(!TimerGlobal.voted) {
			TimerGlobal.timeSinceStartUp += 1;
			// Reschedules itself; the count stops once voted is set.
			StartCoroutine(AddTime());
		}
    }
}
