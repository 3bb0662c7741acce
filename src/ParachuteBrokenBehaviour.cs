/*
 * Broken parachute that stays inactive until enabled, then fades its tint alpha at half speed
 * while rising one unit per second; the coroutine ends at zero alpha without destroying the
 * object.
 */
using UnityEngine;
using System.Collections;

public class ParachuteBrokenBehaviour : MonoBehaviour {
	Renderer myRenderer;
	Transform myTransform;

	void Awake()
	{
		myRenderer = renderer;
		myTransform = transform;
		// Starts hidden; PilotBehaviour and VikingBehaviour set it active and unparent it, which
		// runs OnEnable and the fade.
		gameObject.active = false;
	}

	void OnEnable()
	{
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut()
	{
		Color tempColor = myRenderer.material.GetColor("_TintColor");
		while(tempColor.a > 0)
		{
			tempColor.a -= Time.deltaTime*.5f;
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y+Time.deltaTime, myTransform.position.z);
			myRenderer.material.SetColor("_TintColor", tempColor);
			yield return new WaitForEndOfFrame();
		}
	}
}
