using UnityEngine;
using System.Collections;
using MissionControler;

/// <summary>
/// Scene object "MissionManager": builds the level's mission, counts kills and head shots, and
/// completes the level with its rewards.
/// </summary>
public class MissionManager : MonoBehaviour {
	public static bool LastBullet;
	public static Mission currentMission;
	public static bool isMiniMissionComplete;
	public static string missionFailedReason;
	public static int totalKills;
	public static int headShots;

	public string missionName = "Mission";
	public int totalTime = 300;
	public int cashToEarn = 500;
	public int xpToEarn = 100;
	public bool isObjective = true;														//kills against the target complete the level
	public GameObject levelPrefab;

	/// <summary>
	/// A scene load starts a fresh level, so the per-level statics are reset here, before any enemy
	/// spawns.
	/// </summary>
	void Awake()
	{
		LastBullet = false;
		isMiniMissionComplete = false;
		missionFailedReason = null;
		totalKills = 0;
		headShots = 0;
		ModeController.levelCompleteMenu = false;
		MissionInfo missionInfo = new MissionInfo(missionName + " " + UserPrefs.currentMissionNo, totalTime, MissionType.KILL,
			EnemyFireRateLevel.LOW, false, MissionTime.DAY, false, 0, cashToEarn, 0, new int[0], xpToEarn, "", isObjective, "",
			MISSION_DIFFICULTY.EASY, new EnemyEnums.Name[0], new string[0]);
		currentMission = new Mission(missionInfo, this);
	}

	void Start()
	{
		if(levelPrefab)
		{
			currentMission.play(currentMission.Name, levelPrefab);
		}
	}

	public static void IncrimentTotalKills()
	{
		totalKills++;
	}

	public static void IncrimentHeadShot()
	{
		headShots++;
	}

	public static void displayEnemyKill()
	{
		SingeltonBase<MenuManager>.Instance.killsLabel.text = currentMission.enemyKilled + "/" + currentMission.TotalEnemiesToKill;
	}

	public static void LastBulletAnimation()
	{
		LastBullet = true;
		GameManager.Instance.SetCurrentGameState(GameManager.GameState.LASTBULLETANIMATION);
	}

	public void waitBeforeCompleteMission()
	{
		StartCoroutine(completeMission(2f));
	}

	/// <summary>
	/// Waits longer, for the boss's death to play out.
	/// </summary>
	public void waitForBossLevelCompleteMission()
	{
		StartCoroutine(completeMission(4f));
	}

	/// <summary>
	/// Completes the level once: a level whose complete menu is up (MenuManager.SwitchMenu sets the
	/// flag as it opens) is left alone.
	/// </summary>
	private IEnumerator completeMission(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(ModeController.levelCompleteMenu)
		{
			yield break;
		}
		GameManager.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
		SingeltonBase<PlayerDataController>.Instance.playerData.setPlayerCash(currentMission.CashToEarn);
		UserPrefs.experiencePoints += currentMission.missionInfo.xpToEarn;
		PlayerDataController.Instance.Save();
	}//	END completeMission.

}//	END MissionManager.
