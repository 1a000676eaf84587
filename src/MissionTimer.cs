using UnityEngine;

/// <summary>
/// On the object tagged "Thumb": the mission's time left, from the mission's TotalTime counting
/// down to 0. GameManager.AddTime adds to it.
/// </summary>
public class MissionTimer : MonoBehaviour {

	public float timeLeft;

	void Start()
	{
		timeLeft = MissionManager.currentMission.TotalTime;
	}//	END Start.

	void Update()
	{
		if (timeLeft > 0f)
		{
			timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0f);
		}
	}//	END Update.

	public void AddTime(float seconds)
	{
		timeLeft += seconds;
	}//	END AddTime.

}//	END MissionTimer.
