/*
 * Spawns rolling items at a fixed interval using a repeating invoke, gated by a mini-game A/B flag
 * stored in PlayerPrefs. On first run the flag is derived from the player's cohort and saved, so
 * later launches reuse the stored choice. Each spawned item picks its prefab and speed from
 * parallel lists indexed by the game manager's sword number.
 */
using UnityEngine;

public class RollManager : MonoBehaviourHelper {

	public GameObject rollItem;
	public GameObject[] rollingItemList;
	public float[] rollingItemSpeedList;

	public float rollingSpeed = 200f;
	public float spawnInterval = 2f;


	// Use this for initialization
	void Start () {

		Debug.Log("Player Cohort : " + VoodooSauce.GetPlayerCohort());
		// Once the prefs are set, the cohort is not consulted again; only the stored A/B value
		// decides spawning.
		if(CommonMethods.PlayerPrefsMiniGameSet()){

				if(CommonMethods.ABTestModeMiniGame()){
					InvokeRepeating("LaunchProjectile",spawnInterval,spawnInterval);		
				}
		} else {
				if (VoodooSauce.GetPlayerCohort() == "MiniGame") {			
					PlayerPrefs.SetInt(Constants.PLAYER_PREFS_SET_FOR_MiniGame,1);
					PlayerPrefs.SetInt(Constants.AB_TEST_MODE_MiniGame,1);
					InvokeRepeating("LaunchProjectile",spawnInterval,spawnInterval);
				} else {
					PlayerPrefs.SetInt(Constants.PLAYER_PREFS_SET_FOR_MiniGame,1);
					PlayerPrefs.SetInt(Constants.AB_TEST_MODE_MiniGame,0);
				}

		}
	}
	
	// Update is called once per frame
	void Update () {
	  
	}

	public void stopSpawningRolls(){
		// CancelInvoke with no arguments stops every pending Invoke on this component, not only
		// LaunchProjectile.
		CancelInvoke();
	}

	public void startSpawningRolls(){	
		// Calling this twice without stopping in between schedules two repeating launches.
		InvokeRepeating("LaunchProjectile",spawnInterval,spawnInterval);
	}

	void LaunchProjectile()
	{
		if(!gameManager.rollingWoodMode){
			// Sword numbers above 29 map to index 11 (35 gives 11, 4 gives 4), so both lists must
			// hold an entry for every other sword number used.
			GameObject rollPrefab = Instantiate(rollingItemList[gameManager.swordNumber > 29 ? 11 : gameManager.swordNumber], this.transform.localPosition, this.transform.localRotation) as GameObject;
			rollPrefab.GetComponent<RollingItemScript> ().speed = rollingItemSpeedList[gameManager.swordNumber > 29 ? 11 : gameManager.swordNumber];
		}
	}
}
