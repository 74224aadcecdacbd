/*
 * Follows the player's x position every physics step, keeping its own y and z, until the run
 * fails.
 */
using UnityEngine;

public class SkyFollow : MonoBehaviour {
	
	public Transform playerTransform;

	void FixedUpdate () {
		if(!GameManager.instance.logicScript.failed)
		{
			transform.position = new Vector3(playerTransform.position.x,transform.position.y,transform.position.z);
		}
		
	}
}
