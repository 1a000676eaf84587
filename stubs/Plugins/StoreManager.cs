// Stand-in for the project's in-app billing service wrapper. A small stand-in, not the original:
// there is no store, so every purchase answers unpaid and restore restores nothing.
using UnityEngine;

/// <summary>
/// In-app purchases. Every purchase is answered to GameManager as not paid.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager> {

	public void PurchasePackage(string package)
	{
		Debug.Log("No store here: " + package + " is not bought.");
		GameManager.Instance.PurchaseProductResult(package, false, "", "");
	}//	END PurchasePackage.

	public void PurchasePackage(int packageNo)
	{
		PurchasePackage(packageNo.ToString());
	}//	END PurchasePackage.

	public void RestoreCompletedTransactions()
	{
		Debug.Log("No store here: there are no purchases to restore.");
	}//	END RestoreCompletedTransactions.

}//	END StoreManager.
