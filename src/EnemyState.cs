/*
 * Base for enemy state components; setState adds one and calls execute.
 */
using UnityEngine;

public abstract  class EnemyState : MonoBehaviour{
	public abstract void execute(GameObject enemy);
	
	public int getRandomNumber(float maxValue){
		return (int)Mathf.Floor(Random.Range(1f,maxValue+1));
	}
	
}
