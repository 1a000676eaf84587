/*
 * Idle state: execute caches the controller and starts a coroutine. While State stays IDLE, the
 * coroutine replays idle behaviour every 0.7 s, and then the component removes itself.
 */
using UnityEngine;
using System.Collections;

public class Idle : EnemyState{
	public EnemyEnums.States state;
	private GameObject enemy;
	private EnemyController enemyController;
	private EnemyWave enemyWave;
	public Idle() {
		
	}
	void Start () {
		
	}
	
	bool isFirstTime =true;

	public override void execute(GameObject enemy){
		this.enemy=enemy;
		enemyController = enemy.GetComponent<EnemyController>();
		enemyWave = enemyController.enemyWave;
		StartCoroutine(doIdle());
	}	 

	public IEnumerator doIdle(){
		while(enemyController.State==EnemyEnums.States.IDLE && enemyController.State!=EnemyEnums.States.DEAD){
			idleMovement();
			yield return new WaitForSeconds(0.7f);
		}
		if(enemyController.State!=EnemyEnums.States.IDLE){
			Destroy(enemy.gameObject.GetComponent("Idle"));
		}
		yield return null;
	}
	
	public void idleMovement(){
		// Plays the hit animation once, then goes back to ordinary idle.
		if (state == EnemyEnums.States.BULLETHIT){
			enemyController.Agent.speed=0;
			enemyController.Agent.enabled=false;
			enemyController.animate(state);
			state =EnemyEnums.States.IDLE;
		}
		else if (state == EnemyEnums.States.IDLE){
			enemyController.Agent.enabled=false;
			enemyController.Agent.speed=0;
			// Turns the agent on only on the first pass; later passes leave it off.
			if (isFirstTime){
				enemyController.Agent.enabled=true;
				isFirstTime=false;
			}
			enemyController.animate(state);
		}
	}

	
	
}
