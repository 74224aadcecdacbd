using UnityEngine;

public class boomScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Removes this object one second after it spawns, so nothing else has to clean it up.
		Destroy (gameObject,1);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
