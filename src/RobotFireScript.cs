/*
 * Fires bursts of three rockets 0.2 seconds apart at random intervals. Update counts timer down,
 * and at zero starts Fire and draws a new wait. Each shot plays ShootSound at the saved "audiovul"
 * volume and spawns a rocket and a muzzle flash 3 units lower in z. The rocket keeps its own
 * horizontal velocity and takes this object's vertical velocity, and the flash is parented here so
 * it follows the robot.
 */
using UnityEngine;
using System.Collections;

public class RobotFireScript : MonoBehaviour {
	public GameObject rocket;
	public GameObject muzzleFlash;
	/// <summary>
	/// Starts at 0, so the first burst fires on the first Update.
	/// </summary>
	float timer;

	public AudioClip ShootSound;
	private float audioVul;
	// Use this for initialization
	void Start () {
		audioVul = PlayerPrefs.GetFloat("audiovul", 1);
	}

	IEnumerator Fire()
    {
		AudioSource.PlayClipAtPoint(ShootSound, this.transform.position, audioVul);
		GameObject Roceket = Instantiate (rocket, new Vector3(transform.position.x, transform.position.y,transform.position.z - 3), transform.rotation ) as GameObject;
			GameObject mu = Instantiate (muzzleFlash, new Vector3(transform.position.x, transform.position.y,transform.position.z - 3), transform.rotation ) as GameObject;
			// This object needs a Rigidbody2D for its vertical velocity, and so does the rocket
			// prefab.
			Roceket.rigidbody2D.velocity = new Vector2(Roceket.rigidbody2D.velocity.x, rigidbody2D.velocity.y);
			mu.transform.parent = transform;	
		// The timer keeps running during a burst; a burst lasts 0.4 seconds, shorter than the
		// smallest wait, so bursts do not overlap.
		yield return new WaitForSeconds (.2f);
		AudioSource.PlayClipAtPoint(ShootSound, this.transform.position, audioVul);

		Roceket = Instantiate (rocket, new Vector3(transform.position.x, transform.position.y,transform.position.z - 3), transform.rotation ) as GameObject;
			mu = Instantiate (muzzleFlash, new Vector3(transform.position.x, transform.position.y,transform.position.z - 3), transform.rotation ) as GameObject;
			Roceket.rigidbody2D.velocity = new Vector2(Roceket.rigidbody2D.velocity.x, rigidbody2D.velocity.y);
			mu.transform.parent = transform;	
		yield return new WaitForSeconds (.2f);
		
		AudioSource.PlayClipAtPoint(ShootSound, this.transform.position, audioVul);
		Roceket = Instantiate (rocket, new Vector3(transform.position.x, transform.position.y,transform.position.z - 3), transform.rotation ) as GameObject;
			mu = Instantiate (muzzleFlash, new Vector3(transform.position.x, transform.position.y,transform.position.z - 3), transform.rotation ) as GameObject;
			Roceket.rigidbody2D.velocity = new Vector2(Roceket.rigidbody2D.velocity.x, rigidbody2D.velocity.y);
			mu.transform.parent = transform;	
	}
	// Update is called once per frame
	void Update () {
		
		if (timer <= 0)
        {
			StartCoroutine(Fire());
			// Integer Random.Range excludes its maximum, so the wait is 1 or 2 seconds.
			timer = Random.Range (1 , 3);
		}
		else{
			timer -= Time.deltaTime * 1;
		}

	}
}
