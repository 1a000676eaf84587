using UnityEngine;

public class GunController : MonoBehaviour {

	public GameObject[] gunsList;
	public Transform target;

	int weaponId = 0;

	public GameObject targetToRotate;

	// Use this for initialization
	void Start () {
		switchGun ();
	}//	END Start.

	/// <summary>
	/// Only the gun at weaponId stays active. It is moved to target and becomes the one that spins.
	/// </summary>
	void switchGun()
	{
		for (int i = 0; i < gunsList.Length; i ++) 
		{
			if(weaponId == i)
			{
				gunsList[i].SetActive(true);
				gunsList[i].transform.position = target.position;
				targetToRotate = gunsList[i];
			}
			else
			{
				gunsList[i].SetActive(false);
			}
		}
	}//	END switchGun.

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Space)) 
		{
			weaponId ++;
			// This wraps back to the first gun. With 3 guns the order is 0, 1, 2, 0.
			weaponId %= gunsList.Length;
			switchGun();
		}

		if (targetToRotate)
		{
			// Spins 20 degrees per second about its own up axis.
			targetToRotate.transform.Rotate(Vector3.up * Time.deltaTime * 20);
		}
	}//	END Update.
}//	END Class.
