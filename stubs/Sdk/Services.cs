// Stand-ins for the device and service plugins: AppsFlyer (analytics), LocalNotificationAndroid
// (reminders) and AndroidDialog (the native exit dialog). Nothing is sent or shown: each writes a
// log line saying what would be.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer: " + eventName + " " + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)));
    }
}

public static class LocalNotificationAndroid
{
    public static void CancelNotification(int id) { Debug.Log("Notification: cancel reminder " + id); }

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        Debug.Log("Notification: reminder " + id + " in " + delay + " s: " + title + " - " + message);
    }
}

public class AndroidDialog : MonoBehaviour
{
    public void showDialog() { Debug.Log("AndroidDialog: exit dialog shown"); }
}
