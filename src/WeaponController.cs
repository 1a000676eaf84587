using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the item catalogue of the shop: weapons, med kits and shields.
/// </summary>
public class WeaponController : SingeltonBase<WeaponController> {

	public bool IsFirstFire;

	/// <summary>
	/// Weapons in gunId order, then med kits, then shields. An unlockRank of -1 is shown as Rank 10.
	/// </summary>
	public static ArrayList itemsList = new ArrayList {
		new Weapon(1, "Pistol", 1),
		new Weapon(2, "Shotgun", 2),
		new Weapon(3, "Assault Rifle", 3),
		new Weapon(4, "Sniper Rifle", 5),
		new Weapon(5, "Machine Gun", 7),
		new Weapon(6, "Minigun", -1),
		new HealthKit("Small Med Kit"),
		new HealthKit("Med Kit"),
		new HealthKit("Large Med Kit"),
		new Shield("Light Armor"),
		new Shield("Medium Armor"),
		new Shield("Heavy Armor")
	};

	/// <summary>
	/// The itemsList index of the n-th weapon (n from 1).
	/// </summary>
	public static int getWeapon(int n)
	{
		return getIndex(typeof(Weapon), n);
	}//	END getWeapon.

	/// <summary>
	/// The itemsList index of the n-th med kit (n from 1).
	/// </summary>
	public static int getMedKit(int n)
	{
		return getIndex(typeof(HealthKit), n);
	}//	END getMedKit.

	/// <summary>
	/// The itemsList index of the n-th shield (n from 1).
	/// </summary>
	public static int getShield(int n)
	{
		return getIndex(typeof(Shield), n);
	}//	END getShield.

	/// <summary>
	/// The itemsList index of the n-th item of that kind, or -1 when there are fewer.
	/// </summary>
	static int getIndex(System.Type kind, int n)
	{
		for (int i = 0; i < itemsList.Count; i++)
		{
			if (itemsList[i].GetType() == kind)
			{
				n--;
				if (n == 0)
				{
					return i;
				}
			}
		}
		return -1;
	}//	END getIndex.

}//	END WeaponController.

public class Weapon {

	public int gunId;
	public string name;
	public int unlockRank;

	public Weapon(int gunId, string name, int unlockRank)
	{
		this.gunId = gunId;
		this.name = name;
		this.unlockRank = unlockRank;
	}

}//	END Weapon.

public class HealthKit {

	public string name;

	public HealthKit(string name)
	{
		this.name = name;
	}

}//	END HealthKit.

public class Shield {

	public string name;

	public Shield(string name)
	{
		this.name = name;
	}

}//	END Shield.

/// <summary>
/// A shop offer of a weapon, a med kit and a shield at percentOff.
/// </summary>
public class Package {

	public Weapon weapon;
	public HealthKit healthKit;
	public Shield shield;
	public int percentOff;
	public PackageNames.package packageName;

	public Package(Weapon weapon, HealthKit healthKit, Shield shield, int percentOff, PackageNames.package packageName)
	{
		this.weapon = weapon;
		this.healthKit = healthKit;
		this.shield = shield;
		this.percentOff = percentOff;
		this.packageName = packageName;
	}

}//	END Package.

public class PackageNames {

	public enum package { PACKAGE1, PACKAGE2 }

}//	END PackageNames.

/// <summary>
/// What the player owns in the store.
/// </summary>
public static class StoreMenuStatus {

	/// <summary>
	/// True when weaponNo is among the first UserPrefs.unlockedWeaponsCount unlocked weapons.
	/// </summary>
	public static bool IsWeaponUnlocked(int weaponNo)
	{
		for (int i = 0; i < UserPrefs.unlockedWeaponsCount; i++)
		{
			if (UserPrefs.unlockedWeapons[i] == weaponNo)
			{
				return true;
			}
		}
		return false;
	}//	END IsWeaponUnlocked.

}//	END StoreMenuStatus.
