using UnityEngine;

/// <summary>
/// Keeps its trigger on the live mission area; the player's first entry there sets the area's
/// zombies moving.
/// </summary>
public class ZombiesController : MonoBehaviour {
	public int currentMissionID;
	public GameObject currentMission;
	public MiniMission[] miniMissions;
	private bool isEntered;

	void Start()
	{
		activeNextArea();
	}

	/// <summary>
	/// Makes the area whose MissionID is currentMissionID live and moves the trigger onto it; with
	/// no such area none is live.
	/// </summary>
	public void activeNextArea()
	{
		currentMission = null;
		isEntered = false;
		for(int i = 0; i < miniMissions.Length; i++)
		{
			if(miniMissions[i].MissionID == currentMissionID)
			{
				currentMission = miniMissions[i].gameObject;
				transform.position = miniMissions[i].transform.position;
				return;
			}
		}
	}//	END activeNextArea.

	void OnTriggerEnter(Collider other)
	{
		if(currentMission && !isEntered && other.gameObject.CompareTag("Player"))
		{
			isEntered = true;
			currentMission.GetComponent<MiniMission>().OnTriggerEnterByZombiesController(other);
		}
	}

}//	END ZombiesController.
