using UnityEngine;

/// <summary>
/// Holds the level's doors; a door's index in doors is its id. An open door is a deactivated one.
/// </summary>
public class DoorManager : MonoBehaviour {
	public GameObject[] doors;

	/// <summary>
	/// Opens the door of that id once; ids with no door, and doors already open, do nothing.
	/// </summary>
	public void OpenDoor(int id)
	{
		if(id >= 0 && id < doors.Length && doors[id] && doors[id].activeSelf)
		{
			doors[id].SetActive(false);
			GameManager.Instance.ChangeState(GameManager.SoundState.DOOR_OPEN);
			Debug.Log("Door " + id + " opened");
		}
	}//	END OpenDoor.

}//	END DoorManager.
