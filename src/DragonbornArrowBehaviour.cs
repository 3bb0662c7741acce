/*
 * Arrow that damages a layer 8 object through DamageBlock, plays its hit sound and fades out
 * before destroying itself; BottomLimit destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class DragonbornArrowBehaviour : MonoBehaviour
{
	public int damage;
	public AudioClip clipArrowHit;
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
		if(!hasHit)
		{
			// The flag is set on the first collision of any kind, so if the first thing the arrow
			// touches is not on layer 8 it never deals damage afterwards.
			hasHit = true;
			if(col.gameObject.layer == 8)
			{
				col.gameObject.SendMessage("DamageBlock", damage);
				SoundManager.PlaySound(clipArrowHit, transform);
				StartCoroutine(FadeArrow());
			}
		}

		// Destroy when it's out
		if(col.gameObject.tag=="BottomLimit")
		{
			Destroy(gameObject);
		}
	}

	IEnumerator FadeArrow()
	{
		while(tempColor.a > 0)
		{
			// Alpha falls from 0.5 by deltaTime per frame, ending after about half a second.
			tempColor.a -= Time.deltaTime;
			myRenderer.material.SetColor("_TintColor", tempColor);
				yield return new WaitForEndOfFrame();
		}
		Destroy(gameObject);
	}
}
