/*
 * Turns the Animator off while no camera renders this object and back on once it is visible again.
 */
using UnityEngine;

public class HandleVisiblity : MonoBehaviour {
	public Animator animator;
	
	void OnBecameInvisible()
	{
		Debug.Log ("OnBecameInvisible ....................");
		animator.enabled = false;
	}
	
	void OnBecameVisible()
	{
		animator.enabled = true;
		Debug.Log("OnBecameVisible _________________.");
	}
}
