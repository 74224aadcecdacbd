/*
 * Schedules a local Android notification for when the daily bonus becomes available. newDate comes
 * from the PlayerPrefs "bonustime" string, a DateTime.ToBinary value. Notification 1 is cancelled
 * on start and on resume, and sent on pause and on quit only while newDate is still in the future.
 */
using UnityEngine;
using System;

public class NtificationManger : MonoBehaviour {

	public static DateTime newDate ;
	// Use this for initialization
	void Start () 
    {
		// When the key is missing the default is now, so the future check fails and nothing is
		// scheduled.
		long temp = Convert.ToInt64 (PlayerPrefs.GetString ("bonustime", DateTime.Now.ToBinary ().ToString ()));
		newDate = DateTime.FromBinary (temp);
		LocalNotificationAndroid.CancelNotification(1);
	}

	void OnApplicationPause(bool pauseStatus) 
    {
		if (pauseStatus == true) 
        {
			if ((newDate - System.DateTime.Now).TotalSeconds > 0)
            {
									// The delay is the seconds left until newDate, truncated to an
									// int; 90.7 seconds becomes 90.
									LocalNotificationAndroid.SendNotification(1, (int)(newDate -  System.DateTime.Now).TotalSeconds, "Ice Ice Penguin", "The daily bonus is wating for you.", new Color32(0xD, 0x47, 0x7A, 255), true, true, true, string.Empty);
            }
		}
		else if (pauseStatus == false) 
        {
			// Re-read on resume, since the saved bonus time may have changed while the app ran.
			long temp = Convert.ToInt64(PlayerPrefs.GetString("bonustime",DateTime.Now.ToBinary().ToString ()));
			newDate = DateTime.FromBinary(temp);
			LocalNotificationAndroid.CancelNotification(1);
		}
	}

	void OnApplicationQuit()
	{
		if ((newDate - System.DateTime.Now).TotalSeconds > 0)
		{
			LocalNotificationAndroid.SendNotification(1, (int)(newDate - System.DateTime.Now).TotalSeconds, "Ice Ice Penguin", "The daily bonus is wating for you.", new Color32(0xD, 0x47, 0x7A, 255), true, true, true, string.Empty);
		}
	}
}
