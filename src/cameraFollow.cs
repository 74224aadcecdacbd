using UnityEngine;

public class cameraFollow : MonoBehaviour {
	
	public GameObject player;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate so the player has already moved this frame; the camera sits 4.2 units
		// ahead and 0.7 above and keeps its own depth.
		this.transform.position = new Vector3 (player.transform.position.x + 4.2f, player.transform.position.y + 0.7f, transform.position.z);
	}
}
