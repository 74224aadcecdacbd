/*
 * Removes a spike and spawns an explosion effect at the same spot with z reduced by one. A spike
 * linked to a platform is deactivated and added to that platform's UnActiveSpikes list instead of
 * being destroyed.
 */
using UnityEngine;

public class spikeScript : MonoBehaviour
{
	public GameObject boom;
	public PlatformScript platform;
	public static spikeScript instance;
	
	public void destroySpike()
	{
		Instantiate(boom, new Vector3(transform.position.x, transform.position.y, transform.position.z - 1), transform.rotation);
		if (platform == null)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
			platform.UnActiveSpikes.Add(gameObject);
		}
	}
}
