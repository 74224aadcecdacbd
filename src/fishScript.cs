/*
 * Awards coins when the player touches this fish's trigger, then after half a second resets the
 * fish and hands it back to the platform's UnActiveFish list before deactivating it. The hit flag
 * blocks a second award during that delay, and the scale saved in Start is restored on reset.
 */
using UnityEngine;
using System.Collections;

public class fishScript : MonoBehaviour {
	 bool hit;
	public bool special;
	public PlatformScript platform;
	public static fishScript instance;
	// Use this for initialization
	Vector3 startLocalScale;
	void Start () {
		startLocalScale = transform.localScale;
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name == "player" && hit == false) {
						GetComponent<Animator> ().enabled = true;
						if(special==false)
						{
							// Normal fish add 1 to the saved "coin" total and special fish add 50;
							// a missing key counts as 0.
							PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin", 0) + 1);
						}
						else
						{
							PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin", 0) + 50);
						}
				hit=true;
				StartCoroutine (SetActive (false, 0.5f));
		}
	}
	IEnumerator SetActive(bool active,float time)
	{
		yield return new WaitForSeconds(time);
		// The fish is queued on the platform before SetActive(false), since deactivating the
		// object would stop this coroutine.
		platform.UnActiveFish.Add(this.gameObject);
		GetComponent<Animator>().enabled = false;
		transform.localScale = startLocalScale;
		GetComponent<SpriteRenderer> ().color = Color.white;
		hit = false;
		gameObject.SetActive(active);
	}
}
