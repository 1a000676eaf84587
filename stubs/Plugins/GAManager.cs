// Stand-in for the project's analytics service wrapper. A small stand-in, not the original: events are only printed.
using UnityEngine;

/// <summary>
/// Analytics. Each event is printed.
/// </summary>
public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent(string eventName)
	{
		Debug.Log("GA design event: " + eventName);
	}//	END LogDesignEvent.

	public void LogBusinessEvent(int price, string currency, string package, string receipt, string signature)
	{
		Debug.Log("GA business event: " + package + " " + price + " " + currency);
	}//	END LogBusinessEvent.

}//	END GAManager.
