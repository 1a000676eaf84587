using UnityEngine;

/// <summary>
/// Base of the scene's single managers. Instance is the scene's T; when the scene has none, a new
/// object named after T is made to hold one.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares as null, so the next scene's T is found again.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

}//	END SingeltonBase.
