/*
 * Thrown axe: on its first contact with a layer 8 object it sends DamageBlock once, plays its hit
 * sound and fades out before destroying itself; touching BottomLimit removes it immediately.
 */
using UnityEngine;
using System.Collections;

public class AxeBehaviour : MonoBehaviour
{
	public int damage;
	public AudioClip clipAxeHit;

	bool hasHit;
	Color tempColor;
	Renderer myRenderer;

	void Awake()
	{
		tempColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		myRenderer = renderer;
	}
	
	void OnCollisionEnter(Collision col)
	{
		// Damage on Collision
		if(!hasHit && col.gameObject.layer == 8)
		{
			// Set first, so later contacts during the fade skip this branch and only the first
			// strike deals damage.
			hasHit = true;
			col.gameObject.SendMessage("DamageBlock", damage);
			SoundManager.PlaySound(clipAxeHit, transform);
			StartCoroutine(FadeOut());
		}

		// Destroy when it's out
		if(col.gameObject.tag=="BottomLimit")
		{
			Destroy(gameObject);
		}
	}

	IEnumerator FadeOut()
	{
		// Alpha starts at 0.5 and drops by deltaTime each frame, so the fade lasts about half a
		// second, e.g. 30 frames at 60 fps.
		while(tempColor.a > 0)
		{
			tempColor.a -= Time.deltaTime;
			myRenderer.material.SetColor("_TintColor", tempColor);
			yield return new WaitForEndOfFrame();
		}
		Destroy(gameObject);
	}
}
