using UnityEngine;

/// <summary>
/// Keeps its trigger on the live mission area and hands the player's entry to that area once.
/// </summary>
public class AreaController : MonoBehaviour {
	public int currentMissionID;
	public GameObject currentMission;
	public MiniMission[] miniMissions;
	public NavigationController navigationController;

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
		for(int i = 0; i < miniMissions.Length; i++)
		{
			if(miniMissions[i].MissionID == currentMissionID)
			{
				currentMission = miniMissions[i].gameObject;
				transform.position = miniMissions[i].transform.position;
				miniMissions[i].isToActiveOnTrigger = true;
				return;
			}
		}
	}//	END activeNextArea.

	/// <summary>
	/// The area clears isToActiveOnTrigger on entry, so later entries do nothing.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(currentMission && other.gameObject.CompareTag("Player"))
		{
			MiniMission miniMission = currentMission.GetComponent<MiniMission>();
			if(miniMission.isToActiveOnTrigger)
			{
				miniMission.OnTriggerEnterByController(other);
			}
		}
	}

}//	END AreaController.
