// Stand-in for the iTween plugin: only Hash and LookTo.
// A small replacement, not the original plugin.
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens added to an object. LookTo turns the object to face "looktarget" (a Vector3 or a
/// Transform) over "time" seconds, or at once when time is 0 or absent. "ignoretimescale" is
/// accepted and ignored: the turn follows scaled time.
/// </summary>
public class iTween : MonoBehaviour {

	/// <summary>
	/// Makes a Hashtable from key, value, key, value, ...
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}//	END Hash.

	/// <summary>
	/// Turns target to face "looktarget". A new LookTo on the same object replaces the running one;
	/// an inactive object, which can run no tween, is turned at once.
	/// </summary>
	public static void LookTo(GameObject target, Hashtable args)
	{
		Vector3 point = args["looktarget"] is Transform ? ((Transform)args["looktarget"]).position : (Vector3)args["looktarget"];
		float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 0;
		Quaternion end = Quaternion.LookRotation(point - target.transform.position);
		if (time <= 0 || !target.activeInHierarchy)
		{
			target.transform.rotation = end;
			return;
		}
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
			tween = target.AddComponent<iTween>();
		tween.StopAllCoroutines();
		tween.StartCoroutine(tween.turn(end, time));
	}//	END LookTo.

	/// <summary>
	/// Turns each euler angle the short way round from the current rotation to end.
	/// </summary>
	IEnumerator turn(Quaternion end, float time)
	{
		Vector3 from = transform.eulerAngles;
		Vector3 to = end.eulerAngles;
		Vector3 delta = new Vector3(shortAngle(to.x - from.x), shortAngle(to.y - from.y), shortAngle(to.z - from.z));
		float elapsed = 0;
		while (elapsed < time)
		{
			yield return null;
			elapsed += Time.deltaTime;
			transform.eulerAngles = from + delta * Mathf.Clamp01(elapsed / time);
		}
		transform.rotation = end;
	}//	END turn.

	/// <summary>
	/// An angle difference brought into -180..180.
	/// </summary>
	static float shortAngle(float angle)
	{
		angle = angle % 360;
		if (angle > 180)
			angle -= 360;
		else if (angle < -180)
			angle += 360;
		return angle;
	}//	END shortAngle.

}//	END iTween.
