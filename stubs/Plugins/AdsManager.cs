// Stand-in for the project's ad service wrapper. A small stand-in, not the original: no ads are shown.
using UnityEngine;

/// <summary>
/// Ads. DisplayAd only prints that an ad would show, unless the player bought ad removal.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager> {

	public void DisplayAd()
	{
		if (!UserPrefs.isIgnoreAds)
			Debug.Log("An ad would show here.");
	}//	END DisplayAd.

}//	END AdsManager.
