/*
 * Runs on each ground piece. When the player touches its trigger, it asks GenerateObsticale to
 * build the next piece, once per activation. Once the player is more than 20 units past its end, a
 * pooled piece deactivates and a landing copy is destroyed. OnEnable resets the build guard and
 * re-enables the recorded spikes and fish, so a reused piece comes back whole. activePlatforms
 * counts enabled pieces across all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformScript : MonoBehaviour {
	public enum PlatformKind{LANDING,LEVEL1,LEVEL2,LEVEL3,SKI,WATER};
	GameObject player;
	GenerateObsticale obsScript;
    public List<GameObject> UnActiveFish = new List<GameObject>();
    public List<GameObject> UnActiveSpikes = new List<GameObject>();
	/// <summary>
	/// Allows one BuildPlatform call per activation; reset in OnEnable.
	/// </summary>
	bool created;
	public GameObject endPoint;

	public PlatformKind platformKind;
	public static int activePlatforms=0;
	// Use this for initialization
	void Start () {
		obsScript =GameManager.instance. GetComponent<GenerateObsticale>();
		player = GameObject.Find ("player");
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if ( col.gameObject.name=="player" && created == false )
        {
			// Passes the piece's end x, its own x plus endPoint's local x.
			obsScript.BuildPlatform(transform.position.x + endPoint.transform.localPosition.x);
			created = true; 
		}
	}
	/// <summary>
	/// Same guard as enter, so a player already inside the trigger while created is false still
	/// gets the next piece built.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if ( col.gameObject.name=="player"&& created == false )
        {
			print(gameObject.name);
			obsScript.BuildPlatform(transform.position.x + endPoint.transform.localPosition.x);
			created = true; 
		}
	}
	// Update is called once per frame
	void Update () {
		// A piece at x 100 with endPoint at local x 15 is retired once the player passes x 135.
		if (transform.position.x + endPoint.transform.localPosition.x + 20 < player.transform.position.x)
        {
			if (platformKind == PlatformKind.LANDING)
            {
				Destroy(gameObject);
			}
		else
			gameObject.SetActive(false);
		}

	}
    void OnEnable()
    {
		print(gameObject.name);
		activePlatforms++;
		ActivateSpikes (this);
		ActivateFish (this);
		created = false;
	}
	void OnDisable()
	{
		activePlatforms--;
	}
	void ActivateSpikes(PlatformScript platform){
        foreach (GameObject item in UnActiveSpikes)
        {
            item.SetActive(true); ;
        }

	}
	void ActivateFish(PlatformScript platform){
        foreach (GameObject item in UnActiveFish)
        {
            item.SetActive(true); ;
        }
	}
}
