/*
 * While the fly or robot power-up is on and the player is at y 5 or higher, spawns a bird 40 units
 * ahead at the player's height, at most once per 50 units of horizontal travel.
 */
using UnityEngine;

public class Generatebird : MonoBehaviour {

	public GameObject bird;
	private playerMovement playerScript;
	private Transform playerTransform;

	private float lastpos;
	private float pos;


	// Use this for initialization
	void Start () {
		 playerTransform  = playerMovement.instance.transform;
		playerScript = playerMovement.instance;

		 pos = playerTransform.position.x;
		lastpos = playerTransform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		pos = playerTransform.position.x;
		if (pos - lastpos > 50 ) {
			if (playerScript.currentPower ==playerMovement.powerUps.fly || playerScript.currentPower ==playerMovement.powerUps.robot){
				if (playerTransform.position.y >= 5){
					Instantiate (bird, new Vector3 (playerTransform.position.x+ 40  , playerTransform.position.y , bird.transform.position.z), bird.transform.rotation);
					lastpos = playerTransform.position.x;
					return;
				}
			}
		}
		// Outside those power-ups lastpos keeps following the player, so the 50-unit count starts
		// when the power-up starts; below y 5 it is not updated, so a bird comes as soon as the
		// player climbs back.
		if (playerScript.currentPower !=playerMovement.powerUps.fly && playerScript.currentPower !=playerMovement.powerUps.robot){
			lastpos = playerTransform.position.x;
		}
	}
}
