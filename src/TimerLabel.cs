using UnityEngine;

/// <summary>
/// On the object tagged "TimerText": shows the amount GameManager.ShowTime sends.
/// </summary>
public class TimerLabel : MonoBehaviour {

	public UILabel label;

	public void ScaledTimerText(int amount)
	{
		label.text = amount.ToString();
	}//	END ScaledTimerText.

}//	END TimerLabel.
