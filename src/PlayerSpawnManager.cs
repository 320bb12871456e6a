/*
 * Spawns the chosen player character when the scene starts and publishes its transform, Animator
 * and controller components on the References singleton. UserPrefs.playerID picks the prefab and
 * must be a valid index into playerPrefab. Position setup through PlayerAndLevelsPositionListener
 * on this object runs last, after the references are set.
 */
using UnityEngine;

public class PlayerSpawnManager : MonoBehaviour {

	[SerializeField]
	private GameObject[] playerPrefab;

	private void Awake()
	{
		SpawnPlayer();
	}
	// Use this for initialization
	private void SpawnPlayer () 
	{
        string monsterName = playerPrefab[UserPrefs.playerID].name;

        GameObject monsterGameObj = Instantiate(playerPrefab[UserPrefs.playerID]);
        // Gives the clone its prefab's name in place of the name Unity gives instances, which ends
        // in "(Clone)".
        monsterGameObj.name = monsterName;

        SingletonForScripts<References>.Instance.player = monsterGameObj.transform;
        SingletonForScripts<References>.Instance.playerAnimator = monsterGameObj.GetComponent<Animator>();
        SingletonForScripts<References>.Instance._playerController = monsterGameObj.GetComponent<PlayerController>();
        SingletonForScripts<References>.Instance._npcDetectionManager = monsterGameObj.transform.GetComponent<NPCDetectionManager>();
        SingletonForScripts<References>.Instance._playerAttackController = monsterGameObj.transform.GetComponent<PlayerAttackController>();
        SingletonForScripts<References>.Instance._playerHealthController = monsterGameObj.GetComponent<HealthController>();


        // Called last, so the player references above are already set when position setup runs.
        GetComponent<PlayerAndLevelsPositionListener>().SetStart();
	}
}
