using UnityEngine;

public class buttonAnim : MonoBehaviour {
	public Sprite pos1;
	public Sprite pos2;
	public UnityEngine.UI.Image myButton;
		
	// Use this for initialization
	void Start () {
		
		
	}


	/// <summary>
	/// Swaps the image on myButton itself, which may be a different object from the one holding
	/// this script.
	/// </summary>
	public void Pos1 () {
		myButton.GetComponent<UnityEngine.UI.Image> ().sprite = pos1;

		
		
	}

	public void Pos2 () {
		myButton.GetComponent<UnityEngine.UI.Image> ().sprite = pos2;

		
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
