/*
 * Swaps the sprite on this object's SpriteRenderer to one of eight assigned frames through the
 * public Pos1 to Pos8 methods. It also removes the object as soon as a collider whose object is
 * named "player" enters its trigger.
 */
using UnityEngine;

public class boostAnimation : MonoBehaviour {
public Sprite pos1;
public Sprite pos2;
public Sprite pos3;
public Sprite pos4;
public Sprite pos5;
public Sprite pos6;	
public Sprite pos7;
public Sprite pos8;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		// This is an exact, case-sensitive match on the GameObject name, so a player collider on a
		// differently named child object will not remove this one.
		if(col.name == "player")
		{
		Destroy (gameObject,0);
		}
	}
	public void Pos1 () {
	// GetComponent runs on every call, so a SpriteRenderer must be on this same object or the call
	// fails.
	GetComponent<SpriteRenderer>().sprite = pos1;
	}
	public void Pos2 () {
	GetComponent<SpriteRenderer>().sprite = pos2;
	}
	public void Pos3 () {
	GetComponent<SpriteRenderer>().sprite = pos3;
	}
	public void Pos4 () {
	GetComponent<SpriteRenderer>().sprite = pos4;
	}
	public void Pos5 () {
	GetComponent<SpriteRenderer>().sprite = pos5;
	}
	public void Pos6 () {
	GetComponent<SpriteRenderer>().sprite = pos6;
	}
	public void Pos7 () {
	GetComponent<SpriteRenderer>().sprite = pos7;
	}
	public void Pos8 () {
	GetComponent<SpriteRenderer>().sprite = pos8;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
