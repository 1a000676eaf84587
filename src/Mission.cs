/*
 * Holds the settings of one mission by wrapping a MissionInfo. Every property except IsFireFirst
 * reads and writes one of its fields directly; IsFireFirst forwards to WeaponController.Instance.
 * The kill handlers count kills or kill points against the mission's targets. Once a target is
 * reached, they disable controls and start the end-of-level sequence through MenuManager and
 * MissionManager, logging and swallowing any exception. enemyReached tracks enemies reaching their
 * destinations and sets a failure reason when three arrive close together.
 */
using UnityEngine;
using System.Collections;
using MissionControler;
using System.Collections.Generic;


public class Mission : MonoBehaviour
{
	private const int MAX_RANDOM_ENEMY_VARIATIONS_EASY = 1;
	private const int MAX_RANDOM_ENEMY_VARIATIONS_MEDIUM = 2;
	private const int MAX_RANDOM_ENEMY_VARIATIONS_HARD = 3;
	private const int MAX_LIMIT_FOR_REPOSITIONING = 10;
	private const int MAX_LIMIT_FOR_REPOSITIONING_FOR_TIMED_LEVELS = 20;

	public MissionInfo missionInfo;
	private MissionManager manager;
	private PlayerPosition playerPosition;
	private GunType gunType;
	private int leftToActivate;
	private int leftToSpawnOnMap;
	private int leftToReposition;

	private GameObject[] enemyVisible;
	private GameObject[] enemyInvisible;
	private GameObject[] enemyDestinationPos;
	
	//standalone enemies which dont respawn
	private Stack<GameObject> standAloneEnemiesStack;
	
	private Stack<GameObject> enemyInvisibleStack;
	
	private GameObject[] enemyInvisiblePos;
	
	public Transform playerPositionTransform;
	private Transform levelPrefab;
	
	private int LastEnemyId = -1;
	
	public int gangestar1Count ;
	public int gangestarCount;
	
	public int enemyKilled;
	public int enemyKilledPoints;

	//Various points of the current Level
	public GameObject currentLevelPrefab;

	public int numberOfEnemiesReachedDestination ;
	private float timeDelayForEnemyEscape;

	/// <summary>
	/// Static, so it reads and writes the shared WeaponController flag rather than any state of
	/// this mission.
	/// </summary>
	public static bool IsFireFirst
	{
		get	
		{ 
			return WeaponController.Instance.IsFirstFire; 
		}
		set
		{
			WeaponController.Instance.IsFirstFire = value;
		}
	}
	public string Name
	{
		get
		{ 
			return missionInfo.name;
		}
		set
		{
			missionInfo.name = value;
		}
	}
	
	
	public  int  TotalTime { 
		get { 
			return missionInfo.totalTime; } 
		set {
			missionInfo.totalTime = value; } 
	}   
	
	public int TotalEnemiesToKill 
	{ 
		get 
		{ 
			return missionInfo.totalEnemiesToKill; 
		} 
		set 
		{
			missionInfo.totalEnemiesToKill = value;
		}
	}

	public int TotalEnemiesPointsToKill
	{ 
		get 
		{ 
			return missionInfo.totalEnemiesPointsToKill; 
		} 
		set 
		{
			missionInfo.totalEnemiesPointsToKill = value;
		}
	}
	public int MaxEnemiesActive
	{
		get
		{ 
			return missionInfo.maxEnemiesActive;		
		}
		set
		{
			missionInfo.maxEnemiesActive = value;
		} 
	}
	
	public MissionType MissionType
	{ 
		get 
		{ 
			return missionInfo.missionType; 
		} 
		set 
		{
			missionInfo.missionType = value;
		} 
	}
	
	/// <summary>
	/// Backed by the gold field of MissionInfo.
	/// </summary>
	public int SkullsToUnlock
	{ 
		get { return missionInfo.gold; } 
		set {
			missionInfo.gold = value; } 
	}
	
	public int CashToEarn
	{ 
		get { return missionInfo.cashToEarn; } 
		set {
			missionInfo.cashToEarn = value; } 
	}
	
	public int EnergyToConsume 
	{ 
		get { return missionInfo.energyToConsume; } 
		set {
			missionInfo.energyToConsume = value; } 
	}
	
	public int[] RecommendedWeapons
	{ 
		get { return missionInfo.recommendedItems; } 
		set {
			missionInfo.recommendedItems = value; } 
	}
	
	public MissionTime MissionTime
	{ 
		get { return missionInfo.time; } 
		set {
			missionInfo.time = value; } 
	}
	
	public PlayerPosition PlayerPosition
	{ 
		get { return missionInfo.position; } 
		set {
			missionInfo.position = value; } 
	}
	
	public GunType GunType
	{ 
		get { return missionInfo.guntype; } 
		set {
			missionInfo.guntype = value; } 
	}
	
	public  int  TotalEnemiesOnMap { 
		get { return missionInfo.totalEnemiesOnMap; } 
		set {
			missionInfo.totalEnemiesOnMap = value; } 
	}
	
	public  bool  IsNavigationActive { 
		get { return missionInfo.isNavigationActive; } 
		set {
			missionInfo.isNavigationActive = value; } 
	}
	
	public  bool  IsObjectiveAciveDone { 
		get { return missionInfo.isObjective; } 
		set {
			missionInfo.isObjective = value; } 
	}
	
	public  bool  IsSuccessUponTimeEnd { 
		get { return missionInfo.successUponTimeEnd; } 
		set {
			missionInfo.successUponTimeEnd = value; } 
	}
	
	public EnemyFireRateLevel enemyFireRate 
	{ 
		get 
		{
			return missionInfo.fireRate; 
		} 
		set 
		{
			missionInfo.fireRate = value; 
		} 
	}
	
	public EnemyStartingStance enemyStartingStance 
	{ 
		get 
		{ 
			return missionInfo.enemyStartingStance; 
		} 
		set 
		{
			missionInfo.enemyStartingStance = value; 
		}
	}
	
	public int TotalStandaloneEnemies
	{
		get
		{
			return missionInfo.totalStandaloneEnemies;
		}
		set
		{
			missionInfo.totalStandaloneEnemies = value;
		}
	}


	public Mission(MissionInfo missionInfo,MissionManager manager)
	{
		this.missionInfo = missionInfo;
		this.manager = manager;
				
		// Random.Range with ints excludes the upper bound, so this count is 0 to 3.
		gangestar1Count = Random.Range(0,4);
		// MAX_LIMIT_FOR_REPOSITIONING is only the stack's initial capacity; the stack can still
		// grow past it.
		standAloneEnemiesStack=new Stack<GameObject>(MAX_LIMIT_FOR_REPOSITIONING);
	}
	
	// play this mission
	public void play(string missionToLoad,GameObject levelPrefab)
	{       
		
		// Spawns the level prefab at the world origin with no rotation, then resets
		// MissionManager.LastBullet for the new run.
		Instantiate(levelPrefab, Vector3.zero, Quaternion.identity);
		
		MissionManager.LastBullet = false;
	}
	
	// level complete mission killed
	public void LevelComplete()
	{
		try
		{
			// Counts one kill per call. With TotalEnemiesToKill at 10, the tenth call starts the
			// end sequence, and so does every later call, because the check is >=.
			enemyKilled ++;
			
			if(enemyKilled >= TotalEnemiesToKill)
			{
				SingeltonBase<MenuManager>.Instance.deactivateBloodSprites();
				SingeltonBase<MenuManager>.Instance.disableControlsOnLevelEnd();
				MissionManager.LastBulletAnimation();		
			}
		}catch(System.Exception exception)
		{
			Debug.Log("Exception caught" + exception.ToString());	
		}
	}

	//For levels where kill points are counted to complete a mission.
	public void LevelCompleteByPoints(int killPoints)
	{
		try
		{
			// Example: with a target of 100, kills worth 40, 40 and 30 reach 110 on the third call
			// and end the level.
			enemyKilledPoints = enemyKilledPoints + killPoints;
			
			if(enemyKilledPoints >= TotalEnemiesPointsToKill)
			{
				SingeltonBase<MenuManager>.Instance.deactivateBloodSprites();
				SingeltonBase<MenuManager>.Instance.disableControlsOnLevelEnd();
				MissionManager.LastBulletAnimation();		
			}
		}catch(System.Exception exception)
		{
			Debug.Log("Exception caught" + exception.ToString());	
		}
	}
	
	// top up the number of enemies on the screen if some are remaining after all number eliminated
	public void respawnRemainingEnemies(GameObject diedEnemy)
	{
		try{
		enemyKilled ++;
		// The objective flag is read from MissionManager.currentMission, not from this object's
		// missionInfo.
		if(enemyKilled >= TotalEnemiesToKill && MissionManager.currentMission.missionInfo.isObjective)
		{
			SingeltonBase<MenuManager>.Instance.disableControlsOnLevelEnd();
			GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
		}

		// no need to waitfor mission complete, jyst the animatioin end to complet the mission
		else if(diedEnemy.GetComponent<EnemyController>().isBoss)
		{
			SingeltonBase<MenuManager>.Instance.disableControlsOnLevelEnd();
			GameObject.Find("MissionManager").GetComponent<MissionManager>().waitForBossLevelCompleteMission();
		}
		}catch(System.Exception exception)
		{
			Debug.Log("Exception caught" + exception.ToString());	
		}
	}
	
	private void increaseFieldOfViewLastEnemy()
	{
	}
	
	private int getRandomNumber(int maxValue)
	{
		// The int overload excludes the maximum, so the result runs from 1 to maxValue inclusive.
		// For 3, it returns 1, 2 or 3.
		return Random.Range(1,maxValue+1);
	}

	//if an enemy reaches prematurely, the time is timer started. 3 enemies in 2 seconds and the mission is failed
	public void enemyReached()
	{
		// The first arrival starts a two second timer; an arrival after it runs out starts it again.
		if(numberOfEnemiesReachedDestination == 0 || Time.time > timeDelayForEnemyEscape + 2)
		{
			timeDelayForEnemyEscape = Time.time;
			numberOfEnemiesReachedDestination = 1;
		}
		else
		{
			// Arrivals within two seconds of the first add to the count.
			numberOfEnemiesReachedDestination ++;
		}

		// Example: arrivals at 10.0, 11.0 and 11.5 seconds reach a count of 3 and set the failure
		// reason, while arrivals at 10.0 and 12.5 restart the count at 1. Only the reason string
		// is set here.
		if(numberOfEnemiesReachedDestination >= 3)
		{
			Debug.Log ("=======Enemies have escaped=======");
			MissionManager.missionFailedReason = "Enemies managed to escape";
		}
	}

	//find the current level's prefab for this mission
	public GameObject getLevelPrefab()
	{
		// Returns the prefab assigned to this component. The levelPrefab passed to play is
		// separate.
		return currentLevelPrefab;
	}

	public void destroyBuilding()
	{

	}
}
