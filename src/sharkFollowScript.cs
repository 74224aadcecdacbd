/*
 * Moves a chasing object with the player on each physics step, keeping it a set horizontal
 * distance ahead of the player's x. While the player is above y = -9.02, the object stays on that
 * line. Once the player is at or below it, the object follows the player's depth down to a floor
 * of -30. After the game logic reports a failure, it stops following and, when the logic allows,
 * starts a dive coroutine once. Start must run first, because it fetches the manager and player
 * references that FixedUpdate reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sharkFollowScript : MonoBehaviour
{
	public GameManager managerScript;
	public Transform playerTransform;

	playerMovement playerScript;
	public bool isBack;
	bool dived;


	public int distance;
	public int distanceInWater;
	// Start is called before the first frame update
	void Start()
	{
		managerScript = GameObject.Find("_GM").GetComponent<GameManager>();
		playerTransform = playerMovement.instance.transform;
		playerScript = playerMovement.instance;
	}


	public void StopAnim()
	{
		GetComponent<Animator>().enabled = false;
	}

	public void StartAnim()
	{
		GetComponent<Animator>().enabled = true;
	}

	IEnumerator dive()
	{

		yield return new WaitForSeconds(1);
		// Sets z to 359 and then turns at 90 degrees per second until z is 300 or lower, a tilt of
		// about 59 degrees that takes roughly 0.66 s. Starting at 359 keeps the angle from
		// wrapping past 0 while the loop runs.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 359);
		while (transform.eulerAngles.z > 300)
		{
			transform.Rotate(Vector3.back * 90 * Time.deltaTime);

			yield return null;
		}

		while (transform.position.y > -50)
		{
			// Moves along the object's own tilted x axis, so it sinks until its world y passes
			// -50.
			transform.Translate(Vector3.right * 10 * Time.deltaTime);

			yield return null;
		}

	}

	public void MoveToContinuePosition()
	{
		// Snaps straight to the same target that FixedUpdate approaches gradually while the player
		// is above the line.
		transform.position = new Vector3(playerTransform.position.x + (playerScript.ready2dive ? distanceInWater : distance), -9.02f, transform.position.z);
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		if (!managerScript.logicScript.failed)
		{
			if (playerTransform.position.y <= -9.02f)
			{
				if (playerTransform.position.y > -30)
				{
					var dstInW = new Vector3(playerTransform.position.x + distanceInWater, playerTransform.position.y, transform.position.z);
					transform.position = Vector3.MoveTowards(transform.position, dstInW, Time.deltaTime * 10);
				}
				else
				{
					var dstWW = new Vector3(playerTransform.position.x + distanceInWater, -30, transform.position.z);
					transform.position = Vector3.MoveTowards(transform.position, dstWW, Time.deltaTime * 10);
				}

			}
			else
			{
				var dst = new Vector3(playerTransform.position.x + (playerScript.ready2dive ? distanceInWater : distance), -9.02f, transform.position.z);
				// Speed is 60 units per second while playerScript.codeAnim is set, 30 with the ski
				// power-up, and 17 otherwise.
				transform.position = Vector3.MoveTowards(transform.position, dst, Time.deltaTime * (playerScript.codeAnim ? 60 : playerScript.currentPower == playerMovement.powerUps.ski ? 30 : 17));
			}
		}
		else
		{
			if (playerTransform.position.y < -12 && !dived && managerScript.logicScript.sharkReady2Dive)
			{
				StartCoroutine(dive());
				// Setting this flag keeps later physics steps from starting a second dive.
				dived = true;
			}
		}
	}
}
