/*
 * Randomly shares "hi" with a fixed link and a screenshot on Facebook or Twitter; Random.Range's
 * exclusive int bound yields 0 or 1.
 */
using UnityEngine;

public class Example : MonoBehaviour {

	public void Share()
    {
        int randomInt = Random.Range(0, 2);

        switch (randomInt) 
        {
            case 0 :
                EasyShare.shareOnFacebook(this, "hi", "http://www.google.com", true);
                break;

            case 1:
                EasyShare.shareOnTwitter("hi", "http://www.google.com", true);
                break;
        }
    }
}
