using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the player's data; it is kept in UserPrefs, so Save writes UserPrefs.
/// </summary>
public class PlayerDataController : SingeltonBase<PlayerDataController> {

	public enum GUN_STATE { LOCKED, UNLOCKED, EQUIPED }

	public PlayerData playerData;

	void Awake()
	{
		playerData = new PlayerData();
	}//	END Awake.

	public void Save()
	{
		UserPrefs.Save();
	}//	END Save.

}//	END PlayerDataController.

/// <summary>
/// The player's wallet, bonuses and guns, read from and added to UserPrefs.
/// </summary>
public class PlayerData {

	public bool autoFire;
	public bool isfiftyPercentDamage;

	public void setPlayerCash(int cash)
	{
		UserPrefs.totalCash += cash;
	}//	END setPlayerCash.

	/// <summary>
	/// Gold is the skulls that GameManager.SubtarctSkulls spends.
	/// </summary>
	public void setPlayerGold(int gold)
	{
		UserPrefs.totalSkulls += gold;
	}//	END setPlayerGold.

	public long getPlayerExperiencePoints()
	{
		return UserPrefs.experiencePoints;
	}//	END getPlayerExperiencePoints.

	/// <summary>
	/// One entry per weapon of WeaponController.itemsList, in gunId order, made afresh on each read
	/// so it follows the unlocked weapons in UserPrefs.
	/// </summary>
	public List<PlayerGunSerialized> GunsList
	{
		get
		{
			List<PlayerGunSerialized> guns = new List<PlayerGunSerialized>();
			foreach (object item in WeaponController.itemsList)
			{
				Weapon weapon = item as Weapon;
				if (weapon != null)
				{
					PlayerGunSerialized gun = new PlayerGunSerialized();
					gun.name = weapon.name;
					gun.unlockRank = weapon.unlockRank;
					gun.gunState = StoreMenuStatus.IsWeaponUnlocked(weapon.gunId) ? PlayerDataController.GUN_STATE.UNLOCKED : PlayerDataController.GUN_STATE.LOCKED;
					guns.Add(gun);
				}
			}
			return guns;
		}
	}

}//	END PlayerData.

/// <summary>
/// A gun as the showroom tiles show it.
/// </summary>
public class PlayerGunSerialized {

	public string name;
	public int unlockRank;
	public PlayerDataController.GUN_STATE gunState;

}//	END PlayerGunSerialized.
