/*
 * Launches a bomb with a random push along its own axes and explodes it on touching the floor, the
 * left edge, a spike or a bird clone. On a hit it plays the sound and spawns the boom prefab;
 * otherwise it removes itself after 10 seconds.
 */
using UnityEngine;

public class bombScript : MonoBehaviour {

	public GameObject boom;
	
	private float audioVul;
	
	public AudioClip sound;
	
	// Use this for initialization
	void Start () {
		rigidbody2D.AddRelativeForce(new Vector2(Random.Range(1100,1400),Random.Range(200,400)));
		Destroy(this.gameObject,10.0f);
		audioVul = PlayerPrefs.GetFloat("audiovul",1);
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if(col.gameObject.name == "floor" || col.gameObject.name == "edgeleft"){
			AudioSource.PlayClipAtPoint(sound,transform.position,audioVul);
			Instantiate(boom, this.transform.position, this.transform.rotation);
			Destroy(this.gameObject,0.0f);
		}
		if(col.gameObject.name == "spike1" || col.gameObject.name == "bird(Clone)"){
			AudioSource.PlayClipAtPoint(sound,transform.position,audioVul);
		
			// Both spike1 and bird(Clone) are expected to carry a spikeScript component.
			col.GetComponent<spikeScript>().destroySpike();
			Instantiate(boom, this.transform.position, this.transform.rotation);
			Destroy(this.gameObject,0.0f);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
