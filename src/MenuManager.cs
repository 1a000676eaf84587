using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens and closes the menu screens (prefabs in Resources "Menus_/") and drives the gameplay HUD,
/// whose widgets are set in the scene.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager> {

	public UILabel instructionLabel;
	public UILabel killsLabel;
	public UILabel dinoInfoLabel;
	public UISlider bossHealthBar;
	public UISprite[] bloodSprites;															//indexed by EnemyEnums.HitIndicatorType
	public UISprite headShotSprite;
	public GameObject controls;																//the player's on-screen controls

	private List<GameObject> openScreens = new List<GameObject>();

	/// <summary>
	/// Closes every open screen before a full screen opens; pop-ups open over what is there.
	/// </summary>
	public void destroysAllScreensIfMajor(GameManager.GameState state)
	{
		if (isMajorScreen(state))
		{
			closeScreens();
		}
	}//	END destroysAllScreensIfMajor.

	/// <summary>
	/// Opens the state's screen when its prefab is stocked. LOADING has none here: LoadScene opens
	/// the loading screen after its delay.
	/// </summary>
	public void SwitchMenu(GameManager.GameState state)
	{
		if (state == GameManager.GameState.LEVELCOMPLETE)
		{
			ModeController.levelCompleteMenu = true;
		}
		string screenName = getScreenName(state);
		if (screenName != null)
		{
			GameObject screen = openScreen(screenName);
			if (screen)
			{
				openScreens.Add(screen);
			}
		}
	}//	END SwitchMenu.

	/// <summary>
	/// False for the pop-ups that open over another screen, true for full screens.
	/// </summary>
	public bool isMajorScreen(GameManager.GameState state)
	{
		switch (state)
		{
			case GameManager.GameState.PAUSED:
			case GameManager.GameState.RATEUS:
			case GameManager.GameState.LEVELSETTINGS:
			case GameManager.GameState.LEVELEXIT:
			case GameManager.GameState.THANKYOU:
			case GameManager.GameState.REFILLENERGY:
			case GameManager.GameState.UNLOCKMISSION:
			case GameManager.GameState.OUTOFSKULLS:
			case GameManager.GameState.OUTOFCASH:
			case GameManager.GameState.BUYWEAPON:
			case GameManager.GameState.LASTBULLETANIMATION:
			case GameManager.GameState.LASTGERNADEANIMATION:
			case GameManager.GameState.UNLOCKALLMISSIONS:
			case GameManager.GameState.UNLOCKALLWEAPONS:
			case GameManager.GameState.LEVELUP:
			case GameManager.GameState.LOCKEDMISSION:
			case GameManager.GameState.RESURRECT:
			case GameManager.GameState.BUYEQUIPMENT:
			case GameManager.GameState.SETTINGS:
			case GameManager.GameState.MISSIONSTART:
			case GameManager.GameState.BUYPACKAGE:
			case GameManager.GameState.BUYCASH:
			case GameManager.GameState.REWARDEDVIDEO:
			case GameManager.GameState.NOREWARD:
			case GameManager.GameState.UNLOCK_EPISODE:
			case GameManager.GameState.QUERY_INVENTRY:
			case GameManager.GameState.UNLOCK_ALL_EPISODES:
			case GameManager.GameState.REVIVE:
				return false;
		}
		return true;
	}//	END isMajorScreen.

	/// <summary>
	/// Readies the menu for GameManager.ChangeState_: the open screens close.
	/// </summary>
	public void StartMenu()
	{
		closeScreens();
	}//	END StartMenu.

	/// <summary>
	/// Opens the loading screen after delay; its LoadingLevelScript loads the gameplay scene. It is
	/// not kept with the open screens, so the GAMEPLAY screen it switches to does not close it.
	/// </summary>
	public IEnumerator LoadScene(float delay)
	{
		yield return new WaitForSeconds(delay);
		openScreen("LoadingScreen");
	}//	END LoadScene.

	public void PurchaseProductResult(string package, bool result)
	{
		showText(result ? "Purchase successful" : "Purchase failed");
		HideInstructionLabelText(3f);
	}//	END PurchaseProductResult.

	public void showText(string text)
	{
		instructionLabel.text = text;
	}//	END showText.

	/// <summary>
	/// Clears the instruction label after delay, unless another text was shown meanwhile.
	/// </summary>
	public void HideInstructionLabelText(float delay)
	{
		StartCoroutine(clearLabel(instructionLabel, instructionLabel.text, delay));
	}//	END HideInstructionLabelText.

	/// <summary>
	/// Shows the blood sprite of that side turned to angle, for a second.
	/// </summary>
	public void bloodIndication(EnemyEnums.HitIndicatorType type, float angle)
	{
		UISprite sprite = bloodSprites[(int)type];
		sprite.enabled = true;
		sprite.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
		StartCoroutine(hideSprite(sprite, 1f));
	}//	END bloodIndication.

	public void deactivateBloodSprites()
	{
		for (int i = 0; i < bloodSprites.Length; i++)
		{
			bloodSprites[i].enabled = false;
		}
	}//	END deactivateBloodSprites.

	/// <summary>
	/// Shows the enemy's name for seconds.
	/// </summary>
	public void showDinoInfo(EnemyController enemy, float seconds)
	{
		dinoInfoLabel.text = enemy.name.ToString();
		StartCoroutine(clearLabel(dinoInfoLabel, dinoInfoLabel.text, seconds));
	}//	END showDinoInfo.

	public void setBossHealthBar(float health, float maxHealth)
	{
		bossHealthBar.value = health / maxHealth;
	}//	END setBossHealthBar.

	/// <summary>
	/// Shows the head shot sprite for a second. MissionManager counts head shots.
	/// </summary>
	public void showHeadShot()
	{
		headShotSprite.enabled = true;
		StartCoroutine(hideSprite(headShotSprite, 1f));
	}//	END showHeadShot.

	public void disableControlsOnLevelEnd()
	{
		controls.SetActive(false);
	}//	END disableControlsOnLevelEnd.

	/// <summary>
	/// The screen prefab of each state that has one.
	/// </summary>
	string getScreenName(GameManager.GameState state)
	{
		switch (state)
		{
			case GameManager.GameState.MAINMENU: return "MainMenuScreen";
			case GameManager.GameState.PAUSED: return "PausedScreen";
			case GameManager.GameState.GAMEPLAY: return "GameplayScreen";
			case GameManager.GameState.RATEUS: return "RateUsScreen";
			case GameManager.GameState.STORE: return "StoreScreen";
			case GameManager.GameState.LEVELCOMPLETE: return "LevelCompleteScreen";
			case GameManager.GameState.LEVELFAIL: return "LevelFailScreen";
			case GameManager.GameState.LEVELSETTINGS: return "LevelSettingsScreen";
			case GameManager.GameState.LEVELEXIT: return "LevelExitScreen";
			case GameManager.GameState.THANKYOU: return "ThankYouScreen";
			case GameManager.GameState.MISSIONSSCREEN: return "MissionsScreen";
			case GameManager.GameState.WEAPONSCREEN: return "WeaponScreen";
			case GameManager.GameState.MISSIONDETAILSCREEN: return "MissionDetailScreen";
			case GameManager.GameState.REFILLENERGY: return "RefillEnergyScreen";
			case GameManager.GameState.UNLOCKMISSION: return "UnlockMissionScreen";
			case GameManager.GameState.OUTOFSKULLS: return "OutOfSkullsScreen";
			case GameManager.GameState.OUTOFCASH: return "OutOfCashScreen";
			case GameManager.GameState.BUYWEAPON: return "BuyWeaponScreen";
			case GameManager.GameState.UNLOCKALLMISSIONS: return "UnlockAllMissionsScreen";
			case GameManager.GameState.UNLOCKALLWEAPONS: return "UnlockAllWeaponsScreen";
			case GameManager.GameState.LEVELUP: return "LevelUpScreen";
			case GameManager.GameState.BANKSCREEN: return "BankScreen";
			case GameManager.GameState.INVENTORYSCREEN: return "InventoryScreen";
			case GameManager.GameState.LOCKEDMISSION: return "LockedMissionScreen";
			case GameManager.GameState.RESURRECT: return "ResurrectScreen";
			case GameManager.GameState.BUYEQUIPMENT: return "BuyEquipmentScreen";
			case GameManager.GameState.SETTINGS: return "SettingsScreen";
			case GameManager.GameState.MISSIONSTART: return "MissionStartScreen";
			case GameManager.GameState.BUYPACKAGE: return "BuyPackageScreen";
			case GameManager.GameState.BUYCASH: return "BuyCashScreen";
			case GameManager.GameState.REWARDEDVIDEO: return "RewardedVideoScreen";
			case GameManager.GameState.NOREWARD: return "NoRewardScreen";
			case GameManager.GameState.ENVIRONEMNTS: return "EnvironmentsScreen";
			case GameManager.GameState.UNLOCK_EPISODE: return "UnlockEpisodeScreen";
			case GameManager.GameState.GAMECOMPLETE: return "GameCompleteScreen";
			case GameManager.GameState.QUERY_INVENTRY: return "QueryInventoryScreen";
			case GameManager.GameState.UNLOCK_ALL_EPISODES: return "UnlockAllEpisodesScreen";
			case GameManager.GameState.REVIVE: return "ReviveScreen";
		}
		return null;
	}//	END getScreenName.

	/// <summary>
	/// Instantiates the screen prefab "Menus_/" + screenName; null when it is not stocked.
	/// </summary>
	GameObject openScreen(string screenName)
	{
		Object prefab = Resources.Load("Menus_/" + screenName);
		if (!prefab)
		{
			return null;
		}
		return Instantiate(prefab) as GameObject;
	}//	END openScreen.

	void closeScreens()
	{
		foreach (GameObject screen in openScreens)
		{
			// A screen may have closed itself.
			if (screen)
			{
				Destroy(screen);
			}
		}
		openScreens.Clear();
	}//	END closeScreens.

	IEnumerator clearLabel(UILabel label, string text, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (label.text == text)
		{
			label.text = "";
		}
	}//	END clearLabel.

	IEnumerator hideSprite(UISprite sprite, float delay)
	{
		yield return new WaitForSeconds(delay);
		sprite.enabled = false;
	}//	END hideSprite.

}//	END MenuManager.
