/*
 * Tiles a background sprite endlessly to the right. Each piece clones itself one sprite width
 * further along once the camera nears its right edge, and destroys itself once the player is 45
 * units past it. Start uses land2 when the player's x is between 400 and 1000 and land3 from 1000
 * on.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]

public class backgroundTilling : MonoBehaviour {


	void Awake()
	{
		
		cam= Camera.main;
		myTransform=transform;
		



	}
	public int offsetX=2;
	public bool hasRight;
	public float spriteScale=1;
	private float spriteWidth;
	public bool reverseScale;
	private GameObject player;
	private Camera cam;
	private Transform myTransform;
	private float camScreenSize;
	
	public Sprite land2;
	public Sprite land3;

	// Use this for initialization
	void Start () {
		SpriteRenderer sRenderer= GetComponent<SpriteRenderer>();
		spriteWidth=sRenderer.sprite.bounds.size.x*spriteScale;
		// The screen's aspect ratio, for example 1920/1080 gives 1.78.
		camScreenSize = (float)Screen.width / Screen.height;
		player=GameObject.Find("player") ;
		if(player.transform.position.x>400&&player.transform.position.x<1000)
		{
			sRenderer.sprite=land2;
		}
		else if(player.transform.position.x>=1000)
		{
			sRenderer.sprite=land3;
		}

	}
	
	public void makeNew(){
		Vector3 newPosition =new Vector3(myTransform.position.x + spriteWidth,myTransform.position.y,myTransform.position.z);
		Transform newBG=(Transform)Instantiate(myTransform,newPosition,myTransform.rotation);
		if(reverseScale){
			newBG.localScale = new Vector3(newBG.localScale.x*-1,newBG.localScale.y,newBG.localScale.z);
		}
		
		newBG.name = myTransform.name;
		newBG.parent=myTransform.parent;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(myTransform.position.x+45<player.transform.position.x)
		{
			Destroy(gameObject,0.0f);
		}
	
		if(!hasRight){
			// Half the view width.
			float disPoint=cam.orthographicSize*camScreenSize;
			// Example: a tile at x 10 with width 20, orthographic size 5 and aspect 1.78 gives a
			// half width of 8.9 and an edge of 20 - 8.9 = 11.1; with offsetX 2, a copy is made
			// once the camera reaches x 13.1.
			float edge=(myTransform.position.x+spriteWidth/2)-disPoint;
			if(cam.transform.position.x>=edge+offsetX && hasRight==false){
				makeNew();
				// Set after makeNew, so the clone copies false and can spawn its own neighbour.
				hasRight=true;
			}
		}
	}
}
