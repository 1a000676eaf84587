using UnityEngine;
using System.Collections;

/// <summary>
/// Move state. stateNo 1 wanders between the mini mission's EnemyDestination points, stateNo 3
/// escapes to its farthest hidden position. execute starts a loop that steers every 0.5 s while
/// the controller is WANDER or ESCAPE and the enemy lives, then removes this component. BulletHit
/// steers it by writing BULLETHIT to the public state field.
/// </summary>
public class MoveAround : EnemyState {

	public EnemyEnums.States state;
	public int stateNo;
	private GameObject enemy;
	private EnemyController enemyController;
	private MiniMission miniMission;
	private Transform destination;
	private bool hasReached;
	private bool isMoving;
	const float reachDistance = 2f;

	/// <summary>
	/// setState sets up the first MoveAround it finds, so one added while another runs is never
	/// executed; it removes itself here.
	/// </summary>
	void Start () {

		if (!enemyController) {

			Destroy(this);
		}
	}

	public override void execute(GameObject enemy_) {

		enemy = enemy_;
		enemyController = enemy.GetComponent<EnemyController> ();
		miniMission = enemyController.enemyWave.minimission;
		// A switch between wander and escape runs execute again on the same component: it picks a
		// new destination and the running loop carries on.
		destination = null;
		hasReached = false;
		state = enemyController.State;
		if (!isMoving) {

			isMoving = true;
			StartCoroutine (doMove());
		}
	}

	public IEnumerator doMove(){

		while((enemyController.State == EnemyEnums.States.WANDER || enemyController.State == EnemyEnums.States.ESCAPE) && !enemyController.isDead){

			moveAround ();
			yield return new WaitForSeconds(0.5f);
		}
		// Removes this component by type name once another state takes over, so BulletHit.animate
		// does not find a stale one.
		Destroy(enemy.gameObject.GetComponent("MoveAround"));
		yield return null;
	}

	/// <summary>
	/// Called every 0.5 s. A hit stops the enemy and plays once; while the hit flag stays set the
	/// enemy waits, then it walks (wander) or runs (escape) on toward its destination.
	/// </summary>
	public void moveAround(){

		if (state == EnemyEnums.States.BULLETHIT) {

			enemyController.Agent.speed = 0f;
			enemyController.animate(state);
			state = enemyController.State;
			return;
		}
		if (enemyController.AnimController.getHit() || hasReached) {

			return;
		}
		enemyController.Agent.enabled = true;
		if (stateNo == 3) {

			if (!destination) {

				destination = miniMission.getFarthestInvisiblePosition();
			} else if (isNear(destination)) {

				// The escape is reported once; the enemy then waits where the player cannot see
				// it.
				hasReached = true;
				enemyController.Agent.speed = 0f;
				enemyController.animate(EnemyEnums.States.IDLE);
				MissionManager.currentMission.enemyReached();
				return;
			}
			enemyController.Agent.speed = enemyController.runningSpeed;
			enemyController.animate(EnemyEnums.States.RUN);
		} else {

			if (!destination || isNear(destination)) {

				destination = miniMission.getEnemyDestination(enemyController);
			}
			enemyController.Agent.speed = enemyController.walkingSpeed;
			enemyController.animate(EnemyEnums.States.WALK);
		}
		enemyController.Agent.SetDestination(destination.position);
	}

	/// <summary>
	/// Distance on the ground only, as the agent keeps its height.
	/// </summary>
	private bool isNear(Transform point){

		Vector3 offset = point.position - transform.position;
		offset.y = 0f;
		return offset.magnitude <= reachDistance;
	}

}//	END MoveAround.
