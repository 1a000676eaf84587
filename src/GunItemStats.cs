/*
 * Drives one gun slot in the gun selection UI and fills its name, unlock rank and ownership
 * markers from the player's saved gun data each time it is enabled. Every instance adds itself to
 * a shared static list on Awake. setSelectedPanel swaps the background sprite to mark the chosen
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunItemStats : MonoBehaviour {

	public int gunId;
	public static List<GunItemStats> gunsStateList = new List<GunItemStats>();
	public UILabel gunNameLabel;
	public UILabel gunRankLabel;
	public UISprite gunSprite;
	public UISprite bgSprite;
	public UISprite gunEquibedSprite;
	public UISprite gunOwenedSprite;
	public GameObject gunLockedPanel;
    public bool isBuyByCash;

	void Awake ()
	{
		gunsStateList.Add (this);
    }//	END Awake.

	void OnEnable ()
	{
        refreshContents ();
        // Sprite names follow gunId, so gun 3 shows b_gun_3.
        gunSprite.spriteName = "b_gun_" + gunId;
    }//	END onEnable.

	public void refreshContents()
	{
		PlayerData playerData = SingeltonBase<PlayerDataController>.Instance.playerData;
		if (playerData != null)
		{
			// gunId is 1-based: gun 3 reads GunsList[2].
			PlayerGunSerialized playerGunData = playerData.GunsList[gunId-1];
			gunNameLabel.text = playerGunData.name;
			// An unlock rank of -1 is shown as Rank 10.
			if(playerGunData.unlockRank == -1)
			{
				gunRankLabel.text = "Rank "+10;
			}
			else
			{
				gunRankLabel.text = "Rank "+playerGunData.unlockRank;
			}

			// Equipped shows the equipped marker, unlocked shows the owned marker, and any other
			// state shows the locked panel.
			if(playerGunData.gunState == PlayerDataController.GUN_STATE.EQUIPED)
			{
				gunEquibedSprite.enabled = true;
				gunOwenedSprite.enabled = false;
				gunLockedPanel.SetActive (false);
			}
			else if(playerGunData.gunState == PlayerDataController.GUN_STATE.UNLOCKED)
			{
				gunEquibedSprite.enabled = false;
				gunOwenedSprite.enabled = true;
				gunLockedPanel.SetActive(false);
			}
			else
			{
				gunEquibedSprite.enabled = false;
				gunOwenedSprite.enabled = false;
				gunLockedPanel.SetActive(true);
			}
		}
	}//	END refreshContents.

	public void setSelectedPanel(int id)
	{
        if (gunId == id)
		{
			bgSprite.spriteName = "selected-gun";
				// For gun 2, the button's normal, hover and pressed sprites are also set, so
				// button state changes keep the same background.
				if(gunId == 2)
				{
					UIButton button = bgSprite.GetComponent<UIButton>();
					if(button)
						{
							button.hoverSprite = "selected-gun";
							button.pressedSprite = "selected-gun";
							button.normalSprite = "selected-gun";
						}
				}
		}
		else
		{
			bgSprite.spriteName = "guns-bg";
			if(gunId == 2)
				{
					UIButton button = bgSprite.GetComponent<UIButton>();
					if(button)
						{
							button.hoverSprite = "guns-bg";
							button.pressedSprite = "guns-bg";
							button.normalSprite = "guns-bg";
						}
				}
		}
	}//	END setSelectedPanel.

}//	END Class.
