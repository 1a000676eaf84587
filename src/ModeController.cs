using UnityEngine;
using System.Collections;

/// <summary>
/// Gives scripts the level's player and its view effects: screen shakes, the glow and blood effects.
/// </summary>
public class ModeController : MonoBehaviour {
	public static bool levelCompleteMenu;													//the level complete menu is up
	public static bool isStoryModeActive;

	public GameObject player;																//the scene's player; else the object tagged "Player"
	public GameObject playerTarget;															//where bosses aim; else the player
	public Transform playerCamera;															//the view that shakes; else the player's transform
	public GameObject glowEffect;
	public GameObject bloodEffect;
	public GameObject headShotBloodEffect;

	public GameObject getActivePlayer()
	{
		if(!player)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		return player;
	}

	public GameObject getPlayerTarget()
	{
		if(playerTarget)
		{
			return playerTarget;
		}
		return getActivePlayer();
	}

	public void sendWaveMessage()
	{
		StartCoroutine(shakeView(2f));
	}

	public void StompMessage()
	{
		StartCoroutine(shakeView(1f));
	}

	/// <summary>
	/// Tilts the view up and down by angle a few times; every tilt is undone, so overlapping shakes
	/// leave the view as it was.
	/// </summary>
	private IEnumerator shakeView(float angle)
	{
		Transform view = playerCamera;
		if(!view)
		{
			view = getActivePlayer().transform;
		}
		for(int i = 0; i < 4; i++)
		{
			view.Rotate(new Vector3(angle, 0, 0));
			yield return new WaitForSeconds(0.05f);
			view.Rotate(new Vector3(-angle, 0, 0));
			angle = -angle;
		}
	}//	END shakeView.

	public void showGlowEffect()
	{
		if(glowEffect)
		{
			glowEffect.SetActive(true);
			Invoke("hideGlowEffect", 1f);
		}
	}

	private void hideGlowEffect()
	{
		glowEffect.SetActive(false);
	}

	/// <summary>
	/// Places a blood effect at point that lasts one second; null when its prefab is not set.
	/// </summary>
	public GameObject getBloodEffect(float distance, Vector3 point, bool isHeadShot)
	{
		GameObject prefab = bloodEffect;
		if(isHeadShot)
		{
			prefab = headShotBloodEffect;
		}
		if(!prefab)
		{
			return null;
		}
		GameObject effect = (GameObject)Instantiate(prefab, point, Quaternion.identity);
		Destroy(effect, 1f);
		return effect;
	}//	END getBloodEffect.

}//	END ModeController.
