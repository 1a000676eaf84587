using UnityEngine;
using System.Collections;

/// <summary>
/// Points the navigation arrow at the current checkpoint while enabled; the arrow is shown only then.
/// </summary>
public class NavigationController : MonoBehaviour {
	public Transform currentCheckPoint;
	public GameObject arrow;

	void OnEnable()
	{
		arrow.SetActive(true);
	}

	void OnDisable()
	{
		arrow.SetActive(false);
	}

	void Update()
	{
		if(currentCheckPoint)
		{
			arrow.transform.LookAt(currentCheckPoint);
		}
	}

	/// <summary>
	/// Blinks the arrow a few times with its sound; the arrow ends shown.
	/// </summary>
	public void BlinkNavigationArrow()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.ARROW_BLINK);
		StartCoroutine(blinkArrow());
	}

	private IEnumerator blinkArrow()
	{
		for(int i = 0; i < 6; i++)
		{
			arrow.SetActive(!arrow.activeSelf);
			yield return new WaitForSeconds(0.25f);
		}
		arrow.SetActive(true);
	}//	END blinkArrow.

}//	END NavigationController.
