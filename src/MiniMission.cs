/*
 * Runs one section of a level. Enemy waves register with it, and it starts them one at a time.
 * When the last wave is removed, it marks the mini mission complete, passes NextMissionID to the
 * area and zombie controllers, and points the navigation arrow onward. When the player enters, the
 * trigger handlers make this the current mission and schedule wave starts and door openings
 * through delayed Invoke calls by method name. Boss missions skip that chain and instead count
 * down remainingWaves, activating wave 1 through CallZombieWaves_Boss. Enemies also ask it for
 * run-to destinations and hidden positions, chosen to avoid the last few picks kept in small ring
 * buffers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class MiniMission : MonoBehaviour {
	public const int PERCENTAGE_FOR_NON_TARGET = 75;
	/// <summary>
	/// The activation and door methods treat index 0 as the current wave. Awake replaces this list
	/// with an empty one, so entries assigned in the inspector are discarded.
	/// </summary>
	public List<EnemyWave> enemyWaveList ;
	//For mission 1
	public bool isEmpty;
	public bool isDialogue;
	public string Dialogue;

	public bool isBossMission;
	
	public AreaController areaController;													//controller of the mission areas
	public ZombiesController zombiesController;												//zombie controller script.
	public bool showText;																	//show the completion text
	public string MiniMissionCompleteText;													//text shown when the mission is complete
	public int MissionID;     																//mission id
	public int NextMissionID;																//next mission id

	[HideInInspector]
	private List<GameObject> destinationPosList;												//all zombie destinations or end points 
	[HideInInspector]
	private List<GameObject> enemyInVisiblePosList;
	
	public bool isToActiveOnTrigger;
	private int lastDestPosition;
	private ModeController modeController;
	public float timeToEnable;
	private float time;
	private DoorManager doorManager;
	public int[] autoOpenDoorsList;
	public int opened;

	public int remainingWaves ;

	private int lastEnemyDestinationPosition ;
	/// <summary>
	/// Ring buffer of the last four chosen destinations. lastEnemyDestinationPosition is the next
	/// slot to overwrite and wraps with modulo; unfilled slots are null.
	/// </summary>
	private Transform[] PreviousEnemyDestinations = new Transform[4];

	private int lastEnemyInvisiblePosition ;
	/// <summary>
	/// Ring buffer of the last two hidden positions handed out, indexed by
	/// lastEnemyInvisiblePosition the same way.
	/// </summary>
	private Transform[] PreviousEnemyInvisible = new Transform[2];

	private Transform lastEnemyDestination;

	public static int LastHitPoints;

	public int doorId = 1;
	private int lastId = -1;

	public GameObject nextMissionDirection;
	public GameObject firstMissionDirection;
	public GameObject holesForNextMiniMission;


	/// <summary>
	/// Creates the lists that registerWave, addDestinationPOs and addInVisiblePos append to, so
	/// those calls must come after this Awake. Scene lookups happen only when the references were
	/// not already set.
	/// </summary>
	private void Awake() 
	{
		enemyWaveList=new List<EnemyWave>();
		destinationPosList=new List<GameObject>();
		enemyInVisiblePosList=new List<GameObject>();
		if(!this.modeController) 
		{
			modeController=FindObjectOfType(typeof(ModeController)) as ModeController;
		}
		if(!this.doorManager) 
		{
			doorManager=FindObjectOfType(typeof(DoorManager)) as DoorManager;
		}
		lastEnemyDestination=this.transform;
	}
	
	public void registerWave(EnemyWave enemWave)
	{
		enemyWaveList.Add(enemWave);
	}
	 
	/// <summary>
	/// Only mission numbers 2 to 4 get the three-second arrow hint. Navigation to
	/// firstMissionDirection is started one second later through Invoke.
	/// </summary>
	private void Start()
	{
		// showing arrow at the beginning of the game if its not tutorial level
		if(UserPrefs.currentMissionNo>1 && UserPrefs.currentMissionNo <5)
		{
			SingeltonBase<MenuManager>.Instance.showText("[b]Follow the arrow[/b]");
			SingeltonBase<MenuManager>.Instance.HideInstructionLabelText(3.0f);
		}

		if(firstMissionDirection)
		{
			Invoke ("showNavigation" , 1f);
		}
	}

	/// <summary>
	/// Reached through a two-second Invoke from the player trigger when isEmpty is set. It does the
	/// same hand-over as unregisterWave after the last wave, but without the hole objects or the
	/// arrow blink.
	/// </summary>
	private void openifEmptyMission()													//completes an empty mission and moves on to the next area
	{
		if(showText)
		{
			SingeltonBase<MenuManager>.Instance.showText(MiniMissionCompleteText);
			SingeltonBase<MenuManager>.Instance.HideInstructionLabelText(2.0f);	
		}

		MissionManager.isMiniMissionComplete=true;
		areaController.currentMissionID = NextMissionID;
		areaController.activeNextArea();
		
		zombiesController.currentMissionID = NextMissionID;
		zombiesController.activeNextArea();

		if(nextMissionDirection)
		{
			areaController.navigationController.currentCheckPoint = nextMissionDirection.transform;
			areaController.navigationController.enabled = true;
		}
	}

	//shows navigation when indicated
	private void showNavigation()
	{
		if(firstMissionDirection)
		{
			areaController.navigationController.currentCheckPoint = firstMissionDirection.transform;
			areaController.navigationController.enabled = true;
		}
	}
	
	/// <summary>
	/// Does nothing when no wave is registered.
	/// </summary>
	public void activeOnGroundEnemies()
	{
		if(enemyWaveList.Count > 0)
		{
			enemyWaveList[0].ActivateOnGroundZombies();
		}
	}

	private void showText_()
	{
		SingeltonBase<MenuManager>.Instance.showText("Follow the arrow. Clear the next area.");
		SingeltonBase<MenuManager>.Instance.HideInstructionLabelText(4.0f);
	}

	public void unregisterWave(EnemyWave enemWave)
	{                                                             //removes a wave and moves on to the next area once all are cleared
		
		// If the wave is not in the list, Remove leaves the list unchanged, but the checks below
		// still run.
		enemyWaveList.Remove(enemWave);
		if(!isBossMission)
		{
			if(isMissionCleard())
			{
				if(showText)
				{
					SingeltonBase<MenuManager>.Instance.showText(MiniMissionCompleteText);
					SingeltonBase<MenuManager>.Instance.HideInstructionLabelText(1.0f);	

					if(UserPrefs.currentMissionNo < 5)
					{
						// Below mission 5, a second hint replaces the completion text one second
						// later.
						Invoke("showText_", 1f);
					}
				}

				MissionManager.isMiniMissionComplete=true;

				areaController.currentMissionID = NextMissionID;
				areaController.activeNextArea();
				
				zombiesController.currentMissionID = NextMissionID;
				zombiesController.activeNextArea();

				if(nextMissionDirection)
				{
					if(holesForNextMiniMission)
						holesForNextMiniMission.SetActive(true);

					areaController.navigationController.currentCheckPoint = nextMissionDirection.transform;
					areaController.navigationController.enabled = true;
					if(UserPrefs.currentMissionNo < 5)
					{
						areaController.navigationController.BlinkNavigationArrow();
					}
					
				}
			}
			else
			{
				// The next wave has moved to index 0 and is started now. openDoor is scheduled
				// after that wave's timeToOpenDoor, and it reads index 0 again when it fires.
				enemyWaveList[0].ActivateWave();
				MissionManager.isMiniMissionComplete=false;
				Invoke("openDoor" , enemyWaveList[0].timeToOpenDoor);
			}
		}
		else
		{
			// For boss missions, waves are not advanced here. Only the counter drops, and
			// CallZombieWaves_Boss compares it with the list size.
			remainingWaves--;
		}
	}
	
	//opens door if necessay
	void openDoor() 
	{
		// Uses whatever wave is at index 0 when the delayed call fires. A doorID of -1 means that
		// wave opens no door.
		if(this.doorManager && enemyWaveList[0].doorID != -1) 
		{
			doorManager.OpenDoor (enemyWaveList[0].doorID);
		}
	}

	//if boss mission, controls activation of zombies
	public void CallZombieWaves_Boss()
	{
		// Needs at least two waves. Example: with three waves and remainingWaves at 2, wave 1
		// starts and remainingWaves becomes 3, so an immediate second call does nothing.
		if(remainingWaves < enemyWaveList.Count)
		{
			enemyWaveList[1].ActivateWave();
			MissionManager.isMiniMissionComplete=false;
			if(doorManager)
			{
				StartCoroutine("openDoor_BossLevel" , enemyWaveList[1].doorID);
			}
			remainingWaves = enemyWaveList.Count;
		}
	}
	/// <summary>
	/// Started by name with the door ID. The wait uses wave 1's timeToOpenDoor, read when the
	/// coroutine starts.
	/// </summary>
	IEnumerator openDoor_BossLevel(int id) 
	{
	
		yield return new WaitForSeconds(enemyWaveList[1].timeToOpenDoor);
		doorManager.OpenDoor (id);
	}

	/// <summary>
	/// Cleared means the list is empty. Waves leave the list only through unregisterWave.
	/// </summary>
	public bool isMissionCleard()
	{
		if(enemyWaveList.Count > 0)
		{
			return false;
		}

		return true;
	}
	
	
	//called when the player enters the mission trigger
	public void OnTriggerEnterByController(Collider other) 
	{
		// Any collider tagged Player claims this mission as current on both controllers before
		// waves and doors are scheduled.
		if(other.gameObject.CompareTag("Player"))
		{
			isToActiveOnTrigger=false;
			areaController.currentMissionID=MissionID;
			areaController.currentMission=this.gameObject;	
			
			zombiesController.currentMissionID=MissionID;
			zombiesController.currentMission=this.gameObject;
			
			if(isEmpty)
			{
				this.Invoke("openifEmptyMission",2.0f);
				// Reset at once, so entering the trigger again does not schedule a second
				// completion.
				isEmpty=false;
			}
			else  if(enemyWaveList.Count!=0)
			{
				// The first wave's own delay decides when it starts and when its door opens.
				this.Invoke("openDoorForWaves",(enemyWaveList[0]).timeToOpenDoor);
			}
			
			if(isDialogue)
			{
				Invoke("ShowDialogue",1);											// showing text	
			}

			// Invoke names are case sensitive. This schedules OpenDoor, which opens doorId and the
			// auto-open list, not openDoor, which opens the current wave's door.
			Invoke("OpenDoor", 0.1f);												// opening door if script entered when mission start

			// disabling arrow 
			areaController.navigationController.currentCheckPoint= null;
			areaController.navigationController.enabled = false;
		
		}
	}
	
	/// <summary>
	/// Unlike the other trigger handler, this one touches no doors or navigation. It only starts
	/// wave 0 moving after a short delay.
	/// </summary>
	public void OnTriggerEnterByZombiesController(Collider other) 
	{
		if(other.gameObject.CompareTag("Player"))
		{
			isToActiveOnTrigger=false;
			areaController.currentMissionID=MissionID;
			areaController.currentMission=this.gameObject;	
			
			zombiesController.currentMissionID=MissionID;
			zombiesController.currentMission=this.gameObject;
			
			
			if(enemyWaveList.Count!=0)
			{
				Invoke("startMovingZombies" , 0.01f);
			}
		}
	}
	
	private void ShowDialogue()
	{
		SingeltonBase<MenuManager>.Instance.showText(Dialogue);
		SingeltonBase<MenuManager>.Instance.HideInstructionLabelText(2.0f);	
	}

	//opens all doors that have been set for current mission
	void OpenDoor() 
	{
		if(this.doorManager) 
		{
			doorManager.OpenDoor (doorId);
		}

		// Each entry goes straight to DoorManager.OpenDoor. An empty array opens nothing beyond
		// doorId.
		for (int i =0;i<autoOpenDoorsList.Length;i++) 
		{
			if(this.doorManager) 
			{
				doorManager.OpenDoor (autoOpenDoorsList[i]);
			}
		}
	}
	
	/// <summary>
	/// Runs through Invoke from the player trigger, so the wave at index 0 at that moment is the
	/// one activated and whose door opens.
	/// </summary>
	private void openDoorForWaves()
	{
		enemyWaveList[0].ActivateWave();
		doorManager.OpenDoor(enemyWaveList[0].doorID);
	}
	
	private void startMovingZombies()
	{
		enemyWaveList[0].ActivateWave_Move(); 										// this calls after certain time where zombie got activated
	}
	
	public void addDestinationPOs(GameObject pos)
	{
		destinationPosList.Add(pos);
	}
	
	public void addInVisiblePos(GameObject pos)
	{
		enemyInVisiblePosList.Add(pos);
	}
	
	//checks if the input destination position is a previously selected destination
	public bool isItPreviousDestination(Transform destination)
	{
		for(int k = 0; k < PreviousEnemyDestinations.Length;k++)
		{
			if(destination.Equals(PreviousEnemyDestinations[k])) return true;
		}
		return false;
	}
	
	//checks if a position is in line of sight of the player
	public bool isInlineofSightofPlayer( Transform destination)
	{
		// Also turns the destination Transform to face the player, so calling this changes that
		// Transform's rotation.
		destination.LookAt(modeController.getActivePlayer().transform);//Setting Direction for enemies look sight
		
		RaycastHit hit;
		bool inSight;
		
		// Returns true only when the first collider on the segment toward the player is tagged
		// Player. No hit at all counts as not in sight.
		if (Physics.Linecast(destination.position, modeController.getActivePlayer().transform.position, out hit))
		{
			if (hit.collider.gameObject.CompareTag("Player"))
			{
				inSight = true;
			}
			else
			{
				inSight = false;
			}
		}
		else
		{
			inSight = false;
		}
		return inSight;
	}
	
	//Returns an Invisible Destination
	public Transform getFarthestInvisiblePosition()
	{
		// Needs at least one registered position. Returns the first position in list order that is
		// more than 50 units from the player and not among the last two picks. If none qualifies,
		// index 0 is used, even if it is close or was just used.
		int bestTarget = 0;
		for(int i=0; i < enemyInVisiblePosList.Count; i++)
		{
			float distance = Vector3.Distance(enemyInVisiblePosList[i].transform.position,modeController.getActivePlayer().transform.position);
			
			if (distance >50 && !isItPreviousInvisiblePosition(enemyInVisiblePosList[i].transform)) 
			{
				bestTarget =i;
				break;
			}
			
		}
		// Every returned position is recorded, including the index 0 fallback. With two slots, the
		// write index cycles 0, 1, 0.
		PreviousEnemyInvisible[lastEnemyInvisiblePosition] = enemyInVisiblePosList[bestTarget].transform;
		lastEnemyInvisiblePosition ++;
		lastEnemyInvisiblePosition = lastEnemyInvisiblePosition % PreviousEnemyInvisible.Length;
		return enemyInVisiblePosList[bestTarget].transform;
	}
	
	//checks if the input is in the previous invisible position array
	public bool isItPreviousInvisiblePosition(Transform destination)
	{
		for(int k = 0; k < PreviousEnemyInvisible.Length;k++)
		{
			if(destination.Equals(PreviousEnemyInvisible[k]))
			{
				Debug.Log ("isItPreviousInvisiblePosition True......");
				return true;
			}
		}
		return false;
	}

	//This gives the enemy a destination (e.g. enemy will run holding its gun until it reaches destination)
	public Transform getEnemyDestination(EnemyController enemyController)
	{
		int bestTarget = 0;
		
		//-------- OptimizeTarget ------
		List <GameObject> suitablePositionList = new List <GameObject>();
		
		
		// The mask value 4 selects layer 2 only, not layer 4.
		int detectionLayerMask = 4;
		
		// First pass: looks for EnemyDestination colliders within 80 units that match the mask,
		// and keeps only those at least BEST_DISTANCE (10) away from the enemy.
		Collider[] detectedObjectList = Physics.OverlapSphere(enemyController.gameObject.transform.position,80, detectionLayerMask);
		
		float BEST_DISTANCE = 10;
		
		
		for(int i = 0;i < detectedObjectList.Length;i++)
		{
			if(detectedObjectList[i].gameObject.GetComponent<EnemyDestination> ())
			{
				float distance = Vector3.Distance(detectedObjectList[i].gameObject.transform.position , enemyController.gameObject.transform.position);
				if (distance >= BEST_DISTANCE) 
				{
					suitablePositionList.Add (detectedObjectList[i].gameObject);
				}
			}
		}
		
		//For level1, Only 1 destination in a wave so cannot have a destination with BEST_DISTANCE
		if(suitablePositionList.Count<=0)
		{
			// Fallback widens the search to 160 units and returns directly, without recording the
			// pick. It returns a destination at least 10 away if there is one, otherwise any
			// destination, otherwise destinationPosList[0].
			detectedObjectList = Physics.OverlapSphere(enemyController.gameObject.transform.position,160, detectionLayerMask);
			
			for(int i = 0;i < detectedObjectList.Length;i++)
			{
				if(detectedObjectList[i].gameObject.GetComponent<EnemyDestination> ())
				{
					float distance = Vector3.Distance(detectedObjectList[i].gameObject.transform.position , enemyController.gameObject.transform.position);
					if (distance >= BEST_DISTANCE) 
					{
						return detectedObjectList[i].transform;
					}
				}
			}
			
			for(int i = 0;i < detectedObjectList.Length;i++)
			{
				if(detectedObjectList[i].gameObject.GetComponent<EnemyDestination> ())
				{
					return detectedObjectList[i].transform;
				}
			}
			
			return destinationPosList[0].transform;
		}
		//-----------------------------
		
		for(int i=1; i < suitablePositionList.Count*2; i++)
		{
			int rand=UnityEngine.Random.Range(0,suitablePositionList.Count);
			if(!isItPreviousDestination(suitablePositionList[rand].transform))
			{
				bestTarget=rand;
				break;
			}
		}
		
		// The chosen Transform overwrites the oldest slot. After four picks the index wraps to 0.
		PreviousEnemyDestinations[lastEnemyDestinationPosition] = suitablePositionList[bestTarget].transform;
		lastEnemyDestinationPosition++;
		lastEnemyDestinationPosition = lastEnemyDestinationPosition % PreviousEnemyDestinations.Length;
		
		return suitablePositionList[bestTarget].transform;
	}
	
}
