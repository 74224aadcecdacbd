/*
 * Sets up the splash scene: it sizes the orthographic camera so one world unit covers 100 pixels
 * and moves this object left by half the Android navigation bar size in world units. It then
 * spawns the video manager prefab there as _VM. loadMainScreen waits in half-second steps, at
 * least once, until ObjectiveLoader reports loading done, then loads the main scene.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	public GameObject VideoManager;

	
	void Awake () {
		
	float ppu = 0.01f;
	// Example: a 1080-pixel-high screen gives orthographicSize 540 * 0.01 = 5.4, which is half the
	// view height in units.
	Camera.main.orthographicSize=Screen.height/2f*ppu;
		
		int barSize = 0;
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject resources = obj_Activity.Call<AndroidJavaObject>("getResources");
		
		int resourceId = resources.Call<int>("getIdentifier", "navigation_bar_height", "dimen", "android");
		if ( resourceId > 0 )
		{
			barSize = resources.Call<int>("getDimensionPixelSize", resourceId);
		}
		Debug.Log ("barsize "+barSize);
			
		
		Vector3 diff= Camera.main.ScreenToWorldPoint(new Vector3(barSize/2,0,0));
		Vector3 mapPosition = transform.position + Camera.main.ScreenToWorldPoint(Vector3.zero);
		transform.position=mapPosition-diff;
		
		
		GameObject VM;
		
		VM=Instantiate(VideoManager, transform.position, transform.rotation) as GameObject;
		VM.name="_VM";

	}
	
	void Start(){
		LocalNotificationAndroid.CancelNotification(1);
	}
	
	public void loadMainScreen(){
		StartCoroutine (loadMainScreenDelay ());
	}

	
	IEnumerator loadMainScreenDelay(){
		do {
			yield return new WaitForSeconds(0.5f);
		}  while (!ObjectiveLoader.FinishLoad) ;
		 
		Application.LoadLevel ("main");
	}

}
