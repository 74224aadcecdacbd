/*
 * Pushes a bird leftward with one force at start. While the bird is off screen and ahead of the
 * player, it keeps an alert marker just past the right edge of the view at the bird's height. The
 * alert is removed once the bird has been seen or falls behind the player, and the bird destroys
 * itself 20 units behind the player. pos1 to pos6 swap its sprite frames.
 */
using UnityEngine;

public class birdScript : MonoBehaviour {

	public Sprite bird1;
	public Sprite bird2;
	public Sprite bird3;
	public Sprite bird4;
	public Sprite bird5;
	public Sprite bird6;
	private GameObject player;
	public GameObject alertSprite;
	
	private GameObject alert;
	
	private float camScreenSize;
	private Camera cam;
	
	private bool visble;
	// Use this for initialization
	void Start () {
		rigidbody2D.AddForce(new Vector2(-5000,0));
		player=GameObject.Find("player") ;
		alert=Instantiate(alertSprite, new Vector3(0,0,5) , alertSprite.transform.rotation) as GameObject;
		// The screen's aspect ratio, for example 1920/1080 gives 1.78.
		camScreenSize = (float)Screen.width / Screen.height;
		cam = Camera.main;
	}
	
	public void pos1(){
		GetComponent<SpriteRenderer>().sprite=bird1;
	}
	public void pos2(){
		GetComponent<SpriteRenderer>().sprite=bird2;
	}
	public void pos3(){
		GetComponent<SpriteRenderer>().sprite=bird3;
	}
	public void pos4(){
		GetComponent<SpriteRenderer>().sprite=bird4;
	}
	public void pos5(){
		GetComponent<SpriteRenderer>().sprite=bird5;
	}
	public void pos6(){
		GetComponent<SpriteRenderer>().sprite=bird6;
	}
	void OnDestroy(){
		if(alert!=null){
			Destroy(alert.gameObject,0f);
		}
	}
	// Update is called once per frame
	void Update () {
		// visble stays true once set, so the alert never comes back after the bird has been on
		// screen once.
		if(!renderer.isVisible&&!visble&&transform.position.x>player.transform.position.x){
				float disPoint=cam.transform.position.x+cam.orthographicSize*camScreenSize;
				alert.transform.position=new Vector3(disPoint+1,transform.position.y,5);
		}else{
				if(alert!=null)
					Destroy(alert.gameObject,0f);
				visble=true;
		}
		
		if(transform.position.x+20<player.transform.position.x)
		{
			Destroy(this.gameObject,0.0f);
		}
	}
}
