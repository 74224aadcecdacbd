/*
 * Places the next piece of ground ahead of the player by moving and reactivating a pooled object,
 * and sometimes spawns a pickup prefab above it. The pool it draws from depends on the player's
 * power-up and x position. Platform triggers call BuildPlatform with the x where the current piece
 * ends, and the chosen piece is placed 6 to 9 units past that point. lastRan and beforeLastRan
 * hold the two previous indices so that neither is picked again, and currentPlatform records which
 * pool they came from. prefabPos and waterPos hold the player's x at the last pickup and at the
 * last landing platform, so those events are spaced by distance travelled.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenerateObsticale : MonoBehaviour {
	public GameManager managerScript;
	public GameObject player;
	public GameObject[] prefabs;
	public GameObject[] waters;
	public GameObject[] skis;
	public GameObject[] platformsLevel1;
	public GameObject[] platformsLevel2;
	public GameObject[] platformsLevel3;
	public GameObject landingPlatform;
	public GameObject currentPrefabClone;

	/// <summary>
	/// Candidate indices for the current pick, rebuilt on every call from the chosen pool minus the
	/// two recent picks.
	/// </summary>
	private List<int> rndList;

	public float prefabPos;
	public float waterPos;
	/// <summary>
	/// Raised by 100 after each landing platform, which pushes both the water threshold and the
	/// landing threshold further out each time.
	/// </summary>
	public int MoreDistanceForWater;
	private float finishWaterPos;
	private bool waterActive;
	/// <summary>
	/// The pool used by the previous pick; a different pool on the next call makes lastRan and
	/// beforeLastRan meaningless, so they get cleared.
	/// </summary>
	private PlatformScript.PlatformKind currentPlatform;
	/// <summary>
	/// Stays true until the first pickup is spawned; until then generatePrefab rerolls index 1.
	/// </summary>
	private bool firstPowerUp=true;
	/// <summary>
	/// -1 marks "no pick recorded" in this history pair.
	/// </summary>
	private int lastRan = -1;
	private int beforeLastRan = -1;
	// Use this for initialization
	void Start () {
		managerScript= GameObject.Find("_GM").GetComponent<GameManager>();
		// Both markers start at the player's x, so the first pickup needs more than 300 units of
		// travel and the first water more than 500 plus MoreDistanceForWater.
		prefabPos =player.transform.position.x;
		waterPos = player.transform.position.x;

	}

	/// <summary>
	/// The checks run in a fixed order: the ski power-up wins, then water or landing by distance
	/// since waterPos, then the level by absolute x (up to 100, up to 1000, beyond). pos is the
	/// world x where the triggering piece ends.
	/// </summary>
	public void BuildPlatform(float pos){
		GameObject platformClone = null;

		int rnd=0;
		rndList = new List<int>() ;
		if (managerScript.playerScript.currentPower == playerMovement.powerUps.ski) {
			// Indices remembered from another pool would exclude unrelated pieces here, so the
			// history starts over.
			if (currentPlatform != PlatformScript.PlatformKind.SKI){
				lastRan=-1;
				beforeLastRan =-1;
			}
				// The two recent picks are left out; for example, with 4 skis, lastRan 2 and
				// beforeLastRan 0, the candidates are 1 and 3.
				for (int i = 0 ; i<skis.Length;i++){
					if ( i != lastRan && i != beforeLastRan ){
						rndList.Add(i);
					}
				}
			rnd=  rndList[Random.Range(0, rndList.Count)]; 
			// Integer Random.Range excludes its maximum, so the gap is 6 to 9 units; y and z are
			// fixed, so every piece sits on the same ground line.
			skis [rnd].transform.position = new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f);
			skis [rnd].SetActive (true);
					platformClone = skis [rnd];
					managerScript.playerScript.lastPlatform = platformClone; 
			currentPlatform = PlatformScript.PlatformKind.SKI;
		}

		else {

			// With MoreDistanceForWater at 0, more than 500 units since waterPos gives water
			// pieces, and more than 800 gives one landing platform and resets waterPos; the next
			// water then needs more than 600 units.
			if (player.transform.position.x - waterPos > 500+ MoreDistanceForWater){
				if (player.transform.position.x - waterPos > 800+ MoreDistanceForWater ){
					waterPos = player.transform.position.x;
					MoreDistanceForWater +=100;
					GameObject temp = landingPlatform as GameObject;
					// The copy is instantiated from the template; landing copies destroy
					// themselves once passed (PlatformScript.Update), unlike pooled pieces.
					Instantiate (temp, new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f), landingPlatform.transform.rotation); 
					landingPlatform.transform.position = new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f);
				}
				else {
					if (currentPlatform != PlatformScript.PlatformKind.WATER){
						lastRan=-1;
						beforeLastRan =-1;
					}
					for (int i = 0 ; i<waters.Length;i++){
						if (i != lastRan && i != beforeLastRan ){
							rndList.Add(i);
						}
					}
					rnd=  rndList[Random.Range(0, rndList.Count)]; 
					waters [rnd].transform.position = new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f);
					waters [rnd].SetActive (true);
					currentPlatform = PlatformScript.PlatformKind.WATER;
					// lastRan is -1 only on the first water pick after another pool (or the very
					// first pick), so only that piece has its spikes hidden; PlatformScript brings
					// them back from UnActiveSpikes in OnEnable.
					if (lastRan ==-1){
						removeSpikesFromPlatform(waters[rnd].GetComponent<PlatformScript>(),waters[rnd].transform);
					}
				}
				
			}
			
			else if (player.transform.position.x <= 100) {
				if (currentPlatform != PlatformScript.PlatformKind.LEVEL1){
					lastRan=-1;
					beforeLastRan =-1;
				}
				for (int i = 0 ; i<platformsLevel1.Length;i++){
					if ( i != lastRan && i != beforeLastRan ){
						rndList.Add(i);
					}
				}
				rnd=  rndList[Random.Range(0, rndList.Count)]; 
				platformsLevel1 [rnd].transform.position = new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f);
				platformsLevel1 [rnd].SetActive (true);
				platformClone = platformsLevel1 [rnd];
				managerScript.playerScript.lastPlatform = platformClone; 
				// A pickup spawns after more than 300 units since the last one, and only while no
				// power-up is active; it goes 4 to 6 units past the piece's endPoint and a float 4
				// to 6 units above the piece.
				if (player.transform.position.x - prefabPos > 300 && !managerScript.playerScript.powerUpActive) {
					prefabPos = player.transform.position.x;
					generatePrefab (new Vector3 (platformClone.GetComponent<PlatformScript> ().endPoint.transform.position.x + Random.Range (4, 7), Random.Range (platformClone.transform.position.y + 4, platformClone.transform.position.y + 6), 5));
                }
                currentPlatform = PlatformScript.PlatformKind.LEVEL1;
                    
            } else if (player.transform.position.x > 100 && player.transform.position.x <= 1000) {
				if (currentPlatform != PlatformScript.PlatformKind.LEVEL2){
					lastRan=-1;
					beforeLastRan =-1;
				}
				for (int i = 0 ; i<platformsLevel2.Length;i++){
					if (i != lastRan && i != beforeLastRan ){
						rndList.Add(i);
					}
				}
				rnd=  rndList[Random.Range(0, rndList.Count)]; 
				platformsLevel2 [rnd].transform.position = new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f);
				platformsLevel2 [rnd].SetActive (true);
					platformClone = platformsLevel2 [rnd];
					managerScript.playerScript.lastPlatform = platformClone; 
				if (player.transform.position.x - prefabPos > 300 && !managerScript.playerScript.powerUpActive) {
					prefabPos = player.transform.position.x;
					generatePrefab (new Vector3 (platformClone.GetComponent<PlatformScript> ().endPoint.transform.position.x + Random.Range (4, 7), Random.Range (platformClone.transform.position.y + 4, platformClone.transform.position.y + 6), 5));
                }
                currentPlatform = PlatformScript.PlatformKind.LEVEL2;
                    
            } else if (player.transform.position.x > 1000) {
				if (currentPlatform != PlatformScript.PlatformKind.LEVEL3){
					lastRan=-1;
					beforeLastRan =-1;
				}

				for (int i = 0 ; i<platformsLevel3.Length;i++){
					if (i != lastRan && i != beforeLastRan ){
						rndList.Add(i);
					}
				}
				rnd=  rndList[Random.Range(0, rndList.Count)]; 
				platformsLevel3 [rnd].transform.position = new Vector3 (pos + Random.Range (6, 10), -6.4f, 8.3f);
				platformsLevel3 [rnd].SetActive (true);
					platformClone = platformsLevel3 [rnd];
					managerScript.playerScript.lastPlatform = platformClone; 
				if (player.transform.position.x - prefabPos > 300 && !managerScript.playerScript.powerUpActive) {
					prefabPos = player.transform.position.x;
					generatePrefab (new Vector3 (platformClone.GetComponent<PlatformScript> ().endPoint.transform.position.x + Random.Range (4, 7), Random.Range (platformClone.transform.position.y + 4, platformClone.transform.position.y + 6), 5));
                }
                currentPlatform = PlatformScript.PlatformKind.LEVEL3;

            }
        }
        // Shifts the history: the first pick after a reset fills only lastRan, and later picks
        // push it into beforeLastRan; picks 3 then 1 leave lastRan 1 and beforeLastRan 3.
        if (lastRan == -1) {
			lastRan = rnd;
		} else {
			beforeLastRan = lastRan;
			lastRan = rnd;		
		}
	}

	/// <summary>
	/// Walks the child transforms recursively. A child carrying spikeScript is hidden, recorded on
	/// the platform, and not searched further; other children are descended into only when they
	/// have children of their own.
	/// </summary>
	private void removeSpikesFromPlatform(PlatformScript platform , Transform transform){
		foreach (Transform child in transform) {
			if(child.GetComponent<spikeScript>()){
				child.gameObject.SetActive(false);
				platform.UnActiveSpikes.Add(child.gameObject);
			}
			else{
				if(child.childCount!=0){
					removeSpikesFromPlatform(platform,child);
				}
			}
		}
	}
	/// <summary>
	/// Runs only under the reg power-up. The index is uniform over prefabs, but index 1 is rerolled
	/// while firstPowerUp is set, so the first pickup spawned is never prefabs[1].
	/// </summary>
	public void generatePrefab(Vector3 Pos)
    {
		if (GameManager.instance.playerScript.currentPower != playerMovement.powerUps.reg)
			return;
		int var = Random.Range (0, prefabs.Length);
		while (var == 1 && firstPowerUp){
			var = Random.Range (0, prefabs.Length);
		}
		currentPrefabClone = Instantiate (prefabs [var], Pos, prefabs [var].transform.rotation) as GameObject;
			firstPowerUp = false;
    }

	// Update is called once per frame
	void Update () {
	}
}
