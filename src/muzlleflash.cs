/*
 * Plays a six-frame flash, showing each sprite for 0.05 seconds, then destroys the object. A
 * one-second destroy timer is also set in Start.
 */
using UnityEngine;
using System.Collections;

public class muzlleflash : MonoBehaviour {
public Sprite pos1;
public Sprite pos2;
public Sprite pos3;
public Sprite pos4;
public Sprite pos5;
public Sprite pos6;
SpriteRenderer renderer;
	// Use this for initialization
	void Start () {
	renderer = GetComponent<SpriteRenderer>();
	// This timer removes the object after one second even if the coroutine has not finished.
	Destroy(gameObject,1);

	StartCoroutine (Anim());
	}
	IEnumerator Anim()
	{
		renderer.sprite = pos1;
		yield return new WaitForSeconds(0.05f);
		renderer.sprite = pos2;
		yield return new WaitForSeconds(0.05f);
		renderer.sprite = pos3;
		yield return new WaitForSeconds(0.05f);
		renderer.sprite = pos4;
		yield return new WaitForSeconds(0.05f);
		renderer.sprite = pos5;
		yield return new WaitForSeconds(0.05f);
		renderer.sprite = pos6;
		yield return new WaitForSeconds(0.05f);
		// Six waits of 0.05 s come to about 0.3 s, so this call normally removes the object long
		// before the one-second timer fires.
		Destroy(gameObject,0);
	}
	// Update is called once per frame
	void Update () {

	}
}
