using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class WindowManeger : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		animator = this.GetComponent<Animator> ();
	}
	
	//variables from window
	private Animator animator ;
	public Button windowButton;
	private float timeFromOpen=0;
	public UnityEvent[] afterClose;
	//when the window is open
	void OnEnable(){
		this.gameObject.SetActive (true);
		timeFromOpen=0;
		animator.speed=1;
		if(windowButton)//in case to exit from window triggerde by button on screen
		{
			windowButton.onClick.RemoveAllListeners();	
			// Listeners are cleared first so repeated openings do not stack duplicate close
			// handlers.
			windowButton.onClick.AddListener(() =>{CloseWindow(0);});	
		}
	}
	
	
	void  Update(){
		// timeFromOpen goes up while the animation plays forward and down while it plays backward,
		// so it reaches 0 once the close animation has reversed to the start.
		timeFromOpen+=animator.speed*Time.deltaTime;
	}

	
	IEnumerator UnActivateOnClose(int eventIndex){
		while(timeFromOpen>0)
			yield return null;
		this.gameObject.SetActive (false);
		// eventIndex must be a valid index into afterClose whenever the array is not empty.
		if(afterClose.Length>0)
			afterClose[eventIndex].Invoke();
	}
	
	public void CloseWindow(int eventIndex){
		if(windowButton)
		{
			windowButton.onClick.RemoveAllListeners();
		}

		// Closing plays the open animation in reverse.
		animator.speed=-1;
		StartCoroutine(UnActivateOnClose(eventIndex));
	}

	/// <summary>
	/// Called from an animation event to hold on the last frame after opening; it is ignored while
	/// closing, when speed is negative.
	/// </summary>
	public void EndFrame(){
		if(animator.speed>0)
			animator.speed=0;
		
	}
	
}
