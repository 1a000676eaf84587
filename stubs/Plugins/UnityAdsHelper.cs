// Stand-in for the project's rewarded video ad wrapper. A small stand-in, not the original: no ads are shown.
using UnityEngine;

/// <summary>
/// Rewarded video ads.
/// </summary>
public class UnityAdsHelper : SingeltonBase<UnityAdsHelper> {

	/// <summary>
	/// Whether a rewarded video ad is ready; none ever is here unless set.
	/// </summary>
	public static bool isRewardedAd;

}//	END UnityAdsHelper.
