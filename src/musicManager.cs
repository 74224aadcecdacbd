/*
 * Plays background music from this object's AudioSource at the saved "musicvul" volume, default
 * 0.8, and swaps between the regular, water and power-up clips.
 */
using UnityEngine;

public class musicManager : MonoBehaviour {
	public AudioClip regular;
	public AudioClip water;
	public AudioClip powerup;
	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
		audio.volume = PlayerPrefs.GetFloat ("musicvul", 0.8f);
	}
	public void changeToWater()
	{
		// The playback time is carried over so the new track continues from the same point.
		float temp = audio.time;
		audio.clip = water;
		audio.audio.Play ();
		audio.time = temp;
	}
	public void changeToreg ()
	{
		float temp = audio.time;
		audio.clip = regular;
		audio.audio.Play ();
		audio.time = temp;
	}
	public void changeTopower ()
	{
		// No time is carried over here, so the power-up clip starts from its beginning.
		audio.clip = powerup;
		audio.audio.Play ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
