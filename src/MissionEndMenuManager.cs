using UnityEngine;

/// <summary>
/// Mission end menu; enemies read isRevivePlayer to wake their animators when the player is revived.
/// </summary>
public class MissionEndMenuManager : MonoBehaviour {
	public static bool isRevivePlayer;

}//	END MissionEndMenuManager.
