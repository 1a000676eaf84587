/*
 * Three enemy behaviours, each added to an enemy and started through execute. Attack starts a
 * coroutine that calls runTowardsPlayer every 0.4 s until the controller's State leaves ATTACK,
 * then removes itself. Each tick first handles a pending reaction that BulletHit wrote into its
 * state field, then either attacks when in range and past its waits, or chases the player with the
 * NavMesh agent. BulletHit lowers health and picks the hit reaction; it then hands BULLETHIT or
 * LEGSHOT to whichever state component is present, or kills the enemy, and removes itself. Death
 * disables the agent, plays the dead animation and the death sound.
 */
using UnityEngine;
using System.Collections;

public class Attack : EnemyState {

	/// <summary>
	/// Written from outside by BulletHit.animate (BULLETHIT or LEGSHOT) and by startCrawl, then
	/// consumed and rewritten by each runTowardsPlayer tick.
	/// </summary>
	public EnemyEnums.States state;
	private GameObject enemy;
	private EnemyController enemyController;
	private EnemyWave enemyWave;

	/// <summary>
	/// Movement and attacks are held until Time.time &gt;= timeToMove + waitTime. Each reaction
	/// branch restarts timeToMove at the current time.
	/// </summary>
	private		float		timeToMove;
	public		float		waitTime;

	private int hitProbability = 50;
	int count;
	private int randNo;
	private bool isBlood;
	private bool isRotating;
	/// <summary>
	/// Lowered when an attack starts. It is raised again attackRepeatTime later by EnableAttack, or
	/// at once when the chase branch runs.
	/// </summary>
	private bool isAttackEnabled = true;
	/// <summary>
	/// Cached by canAttack and read by the chase branch in the same tick. It is not updated when
	/// canAttack exits early for a dead enemy or the last bullet.
	/// </summary>
	private		float		distance;
	const float attackRepeatTime = 0.5f;

	/// <summary>
	/// Raised when a linecast finds a target and lowered at the end of attackIndication. This keeps
	/// the chase branch from moving the enemy while damage is still pending.
	/// </summary>
	private bool moveBlock;
	private bool isMove = false;
	private bool isAttack = false;

	private bool isIdle = false;
	/// <summary>
	/// Starts at wake time, so the first attack also has to wait waitTimeAfterAttack from then.
	/// </summary>
	private float lastAttackTime;
	/// <summary>
	/// Lets a double attack run attackIndication a second time exactly once per attack.
	/// </summary>
	private bool isDone = false;
	void Awake () {
		lastAttackTime = Time.time;
	}
	void Start () {


	}


	/// <summary>
	/// Must run before the coroutine needs enemyController and enemyWave. Setting State to ATTACK
	/// is what keeps the doAttack loop alive.
	/// </summary>
	public override void execute(GameObject enemy_) {

		enemy = enemy_;
		enemyController = enemy.GetComponent<EnemyController> ();
		enemyWave = enemyController.enemyWave;
		enemyController.State = EnemyEnums.States.ATTACK;
		StartCoroutine (doAttack());

	}
	/// <summary>
	/// Timers are only checked on these 0.4 s ticks. A 1.0 s wait that begins at a tick therefore
	/// ends at the third tick after it, 1.2 s later.
	/// </summary>
	public IEnumerator doAttack(){

		while(enemyController.State == EnemyEnums.States.ATTACK && enemyController.State != EnemyEnums.States.DEAD){

			runTowardsPlayer (enemyController,enemyWave);
			yield return new WaitForSeconds(0.4f);

		} 
		if(enemyController.State != EnemyEnums.States.ATTACK){

			// Removes this component by type name once another state has taken over. The removal
			// takes effect at the end of the frame.
			Destroy(enemy.gameObject.GetComponent("Attack"));
		}
		yield return null;
	}
	/// <summary>
	/// Invoked 1.19 s after a step-back hit, once the step-back target has been set.
	/// </summary>
	void setMovebackTime(){

		enemyController.isMoveBack = true;
	}
	public void sendWaveMessage(){

		if(enemyController.isBoss && !enemyController.isDead){
			enemyController.modeController.sendWaveMessage();
		}
	}
	public void setMoveBlock(){
		
	}
	/// <summary>
	/// Invoked 0.5 s after a leg shot. It sets state to CRAWL so the next tick runs the crawl
	/// branch. It also sets moveType to CRAWLER so that later chases take the crawl path.
	/// </summary>
	private void startCrawl(){
		
			state = EnemyEnums.States.CRAWL;
			enemyController.animate(state);
			enemyController.moveType = EnemyEnums.MoveType.CRAWLER;
			// Crawls at 0.4 units per second.
			enemyController.Agent.speed = 0.4f;
	}
    /// <summary>
    /// Handles the state field in a fixed order: BULLETHIT, LEGSHOT, IDLE, CRAWL, then attack or
    /// chase. The reaction blocks restart timeToMove, which holds off the attack and chase branches
    /// in the same tick.
    /// </summary>
    public void runTowardsPlayer(EnemyController enemyController, EnemyWave enemyWave) {

		if(GameManager.isGameOver || ModeController.isStoryModeActive || enemyController.isDead){
			
			enemyController.hasRevived = false;
			enemyController.Agent.speed = 0f;
			return;
		}
		// Stops the agent, plays the hit and resets state to ATTACK. For a SIMPLE hit, waitTime is
		// 1.0 s, so attacking or chasing resumes at the first tick at least 1.0 s later.
		if (state == EnemyEnums.States.BULLETHIT) {

			enemyController.Agent.speed = 0f;
			enemyController.animate(state);
			state = EnemyEnums.States.ATTACK;
			timeToMove = Time.time;
		
			if (enemyController.isStepBackHit) {

				// The step-back target is 0.4 units behind the enemy along its facing.
				enemyController.TargetPosition = enemyController.gameObject.transform.position - enemyController.gameObject.transform.forward * 0.4f;
				Invoke ("setMovebackTime",1.19f);
				enemyController.isStepBackHit = false;
			}

			if (enemyController.hitType == EnemyEnums.HitType.SIMPLE)
				waitTime = 1.0f;
			else
				waitTime = enemyController.waitTimeAfterGetHit;


		}
		// state stays LEGSHOT until startCrawl changes it. This block therefore repeats, and
		// schedules startCrawl again, on every tick before that. The 3.0 s wait holds the timed
		// branches meanwhile.
		if(state == EnemyEnums.States.LEGSHOT){

			enemyController.Agent.speed = 0f;
			enemyController.animate(state);
			timeToMove = Time.time;
			Invoke("startCrawl",0.5f);
			waitTime = 3.0f;
			Debug.Log("LEGSHOT"+waitTime);
		}
        // randomNumber is set to 3 before animate, so the idle reaction plays with that value.
        // state then moves on to RUN.
        if (state == EnemyEnums.States.IDLE)
        {
			
            enemyController.Agent.speed = 0f;
            enemyController.randomNumber = 3;
            enemyController.animate(state);
            state = EnemyEnums.States.RUN;
            timeToMove = Time.time;
        }
		// After the crawl starts, state becomes RUN and movement waits 1.0 s.
		if(state == EnemyEnums.States.CRAWL) {
			
			enemyController.isMoveBack = false;
			enemyController.Agent.speed = 0f;
			enemyController.animate(state);
			state = EnemyEnums.States.RUN;
			timeToMove = Time.time;
			waitTime = 1.0f;
			Debug.Log("Crawl"+waitTime);
		
		}else if (canAttack (enemyController) && Time.time >= timeToMove + waitTime && !enemyController.AnimController.getHit() && !enemyController.AnimController.getIdle()) {

			enemyController.Agent.speed = 0f;

			// Without this cooldown the attack flag is lowered, so the attack clip does not replay
			// while the enemy stands in range.
			if(Time.time >= lastAttackTime + enemyController.waitTimeAfterAttack) {
				
				enemyController.isMoveBack = false;
				// A crawler that reaches the player becomes SLOW, so any later chase walks instead
				// of crawling.
				if(enemyController.moveType == EnemyEnums.MoveType.CRAWLER)
				{
					enemyController.moveType = EnemyEnums.MoveType.SLOW;
				}

				// A second gate on top of the cooldown: after an attack starts, no new one can
				// start for attackRepeatTime seconds.
				if (!isAttackEnabled)
				{
					
					return;
				}else{
					
					isAttackEnabled = false;
					Invoke("EnableAttack", attackRepeatTime);
				}
				state = EnemyEnums.States.ATTACK;
				// Turns the enemy toward the player over 1 s, regardless of time scale.
				iTween.LookTo(gameObject,iTween.Hash("looktarget", enemyController.modeController.getActivePlayer().transform.position, "time", 1, "ignoretimescale", true));
				enemyController.enemyRaycastPoint.transform.LookAt(enemyController.modeController.getActivePlayer().transform);
				RaycastHit hit;
				Ray ray = new Ray(enemyController.enemyRaycastPoint.transform.position, enemyController.enemyRaycastPoint.transform.forward);
				// Damage is scheduled only if the linecast hits something, and the first collider
				// on the line receives it. The attack animation and lastAttackTime still update
				// when nothing is hit.
				if (Physics.Linecast(enemyController.enemyRaycastPoint.gameObject.transform.position, enemyController.modeController.getActivePlayer().transform.position, out hit)) {
					
					moveBlock = true;
					isDone = false;
					StartCoroutine(attackIndication(hit));
					enemyController.PlayAttackSound();
				}
				lastAttackTime = Time.time;
				enemyController.animate(state);

			}else{
				
				enemyController.AnimController.setAnimation("isAttack",false);
			}

		} else if(distance > enemyController.EnemyAttackDistance && !isRotating && !enemyController.isDead && !enemyController.AnimController.getHit() && !MissionManager.LastBullet 
			&& Time.time >= timeToMove+ waitTime && !moveBlock){
			enemyController.PlayMoanSound();
			enemyController.isMoveBack = false;
			isAttackEnabled = true;
			isBlood = false;
			enemyController.Agent.enabled = true;
			enemyController.Agent.ResetPath();
			enemyController.Agent.angularSpeed = 400.0f;
			enemyController.Destination = enemyController.modeController.getActivePlayer().transform;
			enemyController.Agent.SetDestination(enemyController.Destination.transform.position);
			// RUNNER uses runningSpeed and SLOW uses walkingSpeed. Any other move type walks at
			// walkingSpeed with only the crawl animation.
			if (enemyController.moveType == EnemyEnums.MoveType.RUNNER)
            {
                enemyController.Agent.speed = enemyController.runningSpeed;
                state = EnemyEnums.States.RUN;
            }
            else if (enemyController.moveType == EnemyEnums.MoveType.SLOW)
            {
                enemyController.Agent.speed = enemyController.walkingSpeed;
                state = EnemyEnums.States.WALK;
            }
            else
            {
                enemyController.Agent.speed = enemyController.walkingSpeed;
                // Only the crawl plays: state CRAWL would run the CRAWL branch on the next tick and
                // stop the crawler for a second.
                enemyController.animate(EnemyEnums.States.CRAWL);
                return;
            }
            enemyController.animate(state);
        }

    }

    /// <summary>
    /// Does nothing unless bossWeapon is assigned. Otherwise it hides the held weapon and spawns
    /// weaponThrowObject at the pivot, turned toward the player target.
    /// </summary>
    public void throwBossWeapon(){
        if (enemyController.bossWeapon)
        {
            enemyController.bossWeapon.SetActive(false);
            GameObject bossWeapon = (GameObject)Instantiate(enemyController.weaponThrowObject, enemyController.weaponThrowPivotPoint.transform.position, enemyController.weaponThrowPivotPoint.transform.rotation);
            bossWeapon.transform.LookAt(enemyController.modeController.getPlayerTarget().transform);
        }
    }

    public void ActiveWeapon(){

        if (enemyController.bossWeapon)
        {
            enemyController.bossWeapon.SetActive(true);
        }

    }

    public void playRoarSound()
    {
        if (enemyController.roar)
        {
            enemyController.soundSource.PlayOneShot(enemyController.roar);
        }
    }

    /// <summary>
    /// Each pass starts a fresh coroutine for the next pass, 5 s later. The chain runs until this
    /// component is destroyed or its object is deactivated.
    /// </summary>
    public IEnumerator moanSound(){
		if(UserPrefs.isSoundEnabled)
			enemyController.soundSource.PlayOneShot(enemyController.moanSound);
		
		yield return new WaitForSeconds(5.0f);
		StartCoroutine(moanSound());

	}

	/// <summary>
	/// Both the step sound and the stomp message depend on the sound setting, so muting also
	/// suppresses the stomp.
	/// </summary>
	public void playStepSoundByEvent(){
		
		if (UserPrefs.isSoundEnabled)
		{
			enemyController.soundSource.PlayOneShot(enemyController.stepSound);
			enemyController.modeController.StompMessage();
		} 
 
	}
	void RestVarible(){
		isRotating = false;
	}
private void EnableAttack() 
	{ 
		isAttackEnabled = true; 
	 }

	/// <summary>
	/// Returns false for a dead enemy or during the last bullet without measuring distance.
	/// Otherwise it caches distance for the chase branch.
	/// </summary>
	public bool canAttack(EnemyController enemyController){
	
		if (enemyController.isDead || MissionManager.LastBullet) {
				
			return false;
		}
		distance = Vector3.Distance (enemyController.gameObject.transform.position, enemyController.modeController.getActivePlayer().transform.position);
	if(distance <= enemyController.EnemyAttackDistance){
		
		return true;
	}
	return false;
	}
	
	/// <summary>
	/// Runs DamageInvokeTime after the attack starts, against the collider stored from the
	/// linecast. In mission 1, damage is halved, so 20 becomes 10.
	/// </summary>
	private IEnumerator attackIndication(RaycastHit hit){
		
		yield return new WaitForSeconds (enemyController.DamageInvokeTime);
		
		vp_DamageHandler m_TargetDHandler = vp_DamageHandler.GetDamageHandlerOfCollider(hit.collider);
		if(m_TargetDHandler != null ){
			
			if(UserPrefs.currentMissionNo == 1){
			
				m_TargetDHandler.Damage(new vp_DamageInfo(enemyController.damage/2.0f, transform, vp_DamageInfo.DamageType.Bullet));
			} else {
				
				m_TargetDHandler.Damage(new vp_DamageInfo(enemyController.damage, transform, vp_DamageInfo.DamageType.Bullet));
			}
		} else {
			
			// Colliders without a vp_DamageHandler get a plain "Damage" message instead. No error
			// is raised if nothing receives it.
			hit.collider.SendMessage("Damage", enemyController.damage, SendMessageOptions.DontRequireReceiver);
		}
		count++;
		// count includes the second pass of a double attack, so every third completed pass
		// switches the sound state to PLAYER_HIT.
		if (count% 3 == 0){
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYER_HIT);
		}
		float angle = calculateAngleBtwPoints();
		// Non-boss enemies, plus the reptile boss, show the blood indicator on the side the enemy
		// attacked from.
		if (!enemyController.isBoss || enemyController.name == EnemyEnums.Name.BOSS_REPTILE)
		SingeltonBase<MenuManager>.Instance.bloodIndication(enemyController.hitIndicatorType,angle);
		// The second pass of a double attack repeats the wait and damage. moveBlock is lowered
		// only after the final pass.
		if (enemyController.isDoubleAttack && !isDone) {
			
			isDone = true;
			StartCoroutine(attackIndication(hit));
		} else {
			
			moveBlock = false;
		}
		
	}

	/// <summary>
	/// Gives the enemy's direction as seen from the player, from -180 to 180 degrees. Vector3.Angle
	/// supplies the size and the dot with the player's right vector supplies the sign. An enemy
	/// straight to the right gives 90 and one to the left gives -90. An enemy straight behind gives
	/// 180, because Mathf.Sign(0) is 1.
	/// </summary>
	private float calculateAngleBtwPoints(){
		  
		Vector3 firstPoint = transform.position - enemyController.modeController.getActivePlayer ().transform.position;
		float angle = Vector3.Angle (firstPoint, enemyController.modeController.getActivePlayer ().transform.forward);
		
		Vector3 perp = Vector3.Cross (Vector3.up, enemyController.modeController.getActivePlayer ().transform.forward);
		float dir = Mathf.Sign (Vector3.Dot (firstPoint, perp));
		angle *= dir;
		
		return angle;
	}
	private void waitToChangeState(){
		
		state = EnemyEnums.States.RUN;
	}

}




public class BulletHit : EnemyState {

	private GameObject Enemy;
	private EnemyController enemyController;
	private EnemyWave enemyWave;
		
	public  bool isLeg=false;
	
	/// <summary>
	/// Sets the hit reaction values, subtracts health, then either animates the hit, updates the
	/// boss bar or kills the enemy. Finally it removes this component.
	/// </summary>
	public override void execute(GameObject enemy) {

		Enemy = enemy;
		enemyController = Enemy.GetComponent<EnemyController> ();

		enemyController.setEscapeScenerio ();
		enemyWave = enemyController.enemyWave;
		
		// The int overload excludes the upper bound, so this gives 1 to 74.
		int percentage = Random.Range(1,75);

		if(!enemyController.isBoss){

			// Each non-boss hit type sets the animation number and invokeTime. ROAR also turns the
			// enemy into a RUNNER for the rest of its life.
			if (enemyController.hitType == EnemyEnums.HitType.SIMPLE ){

				enemyController.randomNumber = 1;
				enemyController.invokeTime = 0.3f;
		
			} else if(enemyController.hitType == EnemyEnums.HitType.ROAR){
		
				enemyController.randomNumber = 2;
				enemyController.moveType = EnemyEnums.MoveType.RUNNER;
				enemyController.invokeTime = 2.0f;
			} else if(enemyController.hitType == EnemyEnums.HitType.STEP_BACK){
				
				enemyController.randomNumber = 3;
				enemyController.invokeTime = 2.0f;
				enemyController.isStepBackHit = true;
			}
		} 
	
		enemyController.health.subtractHealth ();
		// A boss reacts only when health falls to quaterlyHealth or below, and the threshold then
		// drops by quaterlyHealthFactor. For example, with a threshold of 75 and a factor of 25,
		// reaching 75 calls boss waves and moves the threshold to 50.
		if (enemyController.health.health > 0) {

			if(enemyController.isBoss){
				
				SingeltonBase<MenuManager>.Instance.setBossHealthBar(enemyController.health.health, enemyController.health.MAX_HEALTH);

			if(enemyController.health.health <= enemyController.quaterlyHealth){
					
						
					enemyWave.minimission.CallZombieWaves_Boss ();
						
					enemyController.randomNumber = 2;
						
					enemyController.invokeTime = 1.5f;
					animate (enemyController.AnimController);
					enemyController.ActiveBossParticleEffect();
					
						
					enemyController.quaterlyHealth = enemyController.quaterlyHealth - enemyController.quaterlyHealthFactor ;
					enemyController.modeController.showGlowEffect();
				}
			}else{
				
				animate (enemyController.AnimController);
				if(UserPrefs.isSoundEnabled)
					enemyController.PlayHitSound();
				enemyController.isInBulletAlertRange();
			}
		} else if (enemyController.health.health > 0) {

			enemyController.isInBulletAlertRange();
			
		} 
		else if (!enemyController.isDead && enemyController.health.health <= 0 ) {

            // With a ragdoll, the skeleton and meshes are hidden, the ragdoll is shown and the
            // death force is applied.
            if(enemyController.ragdoll != null){
                enemyController.ragdoll.SetActive(true);
                enemyController.Bones.SetActive(false);

                for (int i = 0; i < enemyController.Meshes.Length; i++)
                {
                    enemyController.Meshes[i].SetActive(false);
                }


                enemyController.setDeadForce();

            }
            if (enemyController.enemyType == EnemyEnums.Type.EXPLODER)
            {
            }
            else if (enemyController.enemyType == EnemyEnums.Type.BURSTERS)
			{

			}
			else{
                // State DEAD ends the Attack loop on its next tick. isDead, set here before
                // animate, makes animate play the death.
                enemyController.State = EnemyEnums.States.DEAD;
				enemyController.isDead = true;
                enemyController.Agent.speed = 0f;
                enemyController.Agent.enabled = false;
				if(UserPrefs.isSoundEnabled)
					enemyController.PlayDeathSound();

				MissionManager.IncrimentTotalKills();
				enemyWave.removeEnemy(enemy);
				animate (enemyController.AnimController);
                enemyController.resPawnenemy();
			}
			// Every enemy that dies here loses its tag, including exploders and bursters, which
			// skip the rest of the death handling.
			enemyController.gameObject.tag = "Untagged";
		
		
		
		
		}
		// During LASTBULLETANIMATION the component stays attached instead of being removed.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION)
			Destroy( Enemy.gameObject.GetComponent("BulletHit"));
	}

	private IEnumerator CameraShake(){
		yield return new WaitForSeconds (0.3f);

		enemyController.modeController.sendWaveMessage ();
	}

	/// <summary>
	/// A dead enemy plays doDead and shows its info for 7 s, unless the last-bullet animation is
	/// running; then its Animator is frozen instead. A live enemy receives BULLETHIT in the first
	/// component present, checked as MoveAround, then Attack, then Idle. Attack receives LEGSHOT
	/// instead for a leg hit on a non-boss.
	/// </summary>
	public void animate(CharacterAnimationController.ICharacterAnimationController AnimController){

		
				if(enemyController.isDead){
						
						if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION){
					
						AnimController.doDead(enemyController.animationSpeed);
						SingeltonBase<MenuManager>.Instance.showDinoInfo(enemyController, 7.0f);
						
						}else{
							
							gameObject.GetComponent<Animator>().speed = 0.0f;
						}
				} else if(!enemyController.isDead){

						if (enemyController.GetComponent("MoveAround")){

							enemyController.GetComponent<MoveAround>().state = EnemyEnums.States.BULLETHIT;

						}else if(enemyController.GetComponent("Attack")){

							if(isLeg && !enemyController.isBoss){
								enemyController.GetComponent<Attack>().state = EnemyEnums.States.LEGSHOT;
							}else{
								enemyController.GetComponent<Attack>().state = EnemyEnums.States.BULLETHIT;
							}

				}  else if(enemyController.GetComponent("Idle")){

					enemyController.GetComponent<Idle>().state = EnemyEnums.States.BULLETHIT;
				}
	
			
		}
		
	}
	private IEnumerator wait(){

		yield return new WaitForSeconds(4.0f);

	}

	/// <summary>
	/// Plays the death animation and shows the info for 6 s, with the death sound if enabled. It
	/// does not touch the Animator's frozen speed.
	/// </summary>
	public void LastDeath(){
		enemyController.AnimController.doDead(enemyController.animationSpeed);
		SingeltonBase<MenuManager>.Instance.showDinoInfo (enemyController, 6.0f);
		if(UserPrefs.isSoundEnabled)
		enemyController.PlayDeathSound();
	}
}



public class Death : EnemyState {

	void Start () {


	}
	void Update () {


	}

	/// <summary>
	/// The agent is disabled before the death animation, so the body stops following its path.
	/// </summary>
	public override void execute(GameObject enemy) {

            EnemyController enemyController = enemy.GetComponent<EnemyController> ();
            enemyController.Agent.enabled = false;
            enemyController.animate(EnemyEnums.States.DEAD);
            
            if(UserPrefs.isSoundEnabled)
             enemyController.soundSource.PlayOneShot (enemyController.deathSound);
   
		}
}
