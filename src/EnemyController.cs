/*
 * Runs one enemy. Awake builds its animation wrapper, finds its Animator and NavMeshAgent, and
 * sets up its health; Start then calls initialize, which sets damage, the starting state and the
 * alert ranges. FixedUpdate moves the body while it falls, rises from the ground or steps back,
 * and once the enemy is active it regularly switches it to ATTACK. Each state runs as an
 * EnemyState component (Attack, MoveAround or Idle) that setState adds and starts with execute.
 * Bullet and explosion hits add a BulletHit component, which reads the shared static
 * DISTANCE_BASE_GUN_DAMAGE. The sound cooldowns and the attack-mode flag are static, so every
 * enemy shares them.
 */
using System;
using UnityEngine;

public class EnemyController : MonoBehaviour{
	
	//Enemy Info Variables
	public EnemyEnums.Name name;
	public EnemyEnums.Type enemyType;
	public EnemyEnums.MoveType moveType;
	public CharacterAnimationController.ICharacterAnimationController AnimController;
	public GameObject ragdoll;
	public GameObject Bones;
	public GameObject[] Meshes; 
	/// <summary>
	/// getHit and setDeadForce index this array as 0 head, 1 spine, 2 right leg and 3 left leg, so
	/// it needs at least four entries; spine is also the default and the explosion point.
	/// </summary>
	public Rigidbody[] boneTags; 
	/// <summary>
	/// getHit or getExplosionHit records the bone that was hit here, and setDeadForce later pushes
	/// it.
	/// </summary>
	private Rigidbody hitPoint;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Chooses which branch setDeadForce takes; getHit clears it and getExplosionHit sets it.
	/// </summary>
	private bool isExplosionHit;
	public bool isBoss;
	/// <summary>
	/// EnemySelfCreator writes this before Start runs, and initialize passes it to setState as the
	/// starting state.
	/// </summary>
	public EnemyEnums.States State;	
	[HideInInspector]
	public EnemyState CurrentState;
	public EnemyEnums.Damage DamageType;
	[HideInInspector]
	public float damage;
	public EnemyEnums.Health healthType;
	[HideInInspector]
	public bool isDead;
	[HideInInspector]
	public EnemyHealthManager health;
	/// <summary>
	/// Awake sets this to three quarters of the starting health and sets quaterlyHealthFactor to
	/// one quarter; a health of 200 gives 150 and 50.
	/// </summary>
	public float quaterlyHealth;
	public float quaterlyHealthFactor;
	public bool isWaitAfterHit;
	public EnemyEnums.HitType hitType;
	public float DamageInvokeTime;
	public bool isDoubleAttack;
	public EnemyEnums.HitIndicatorType hitIndicatorType;
	[HideInInspector]
	public int randomNumber; 
	[HideInInspector]
	public float invokeTime;
	public float waitTimeAfterAttack = 2f;
	public float waitTimeAfterGetHit = 1f;
	public float hitAnimSpeed  = 1f;	
	public float idleAnimSpeed  = .5f;
	public float animationSpeed = 1f;
	public float attackAnimSpeed = 1f;
	public float runningAnimationSpeed = 1f;
	public float walkingAnimationSpeed = 1f;
	/// <summary>
	/// Seconds between isInAlertRange calls from FixedUpdate.
	/// </summary>
	private float waitTime = 1.5f;
	public float EnemyAttackDistance = 7f;
	[HideInInspector]
	public Vector3 TargetPosition;
	[HideInInspector]
	public bool isMoveBack;
	[HideInInspector]
	public bool isStepBackHit;
	private Transform lastDestination;
	public GameObject enemyRaycastPoint;
	//Timers that are tracked and saved for use.
	[HideInInspector]
	public float LastTimeDestinationCheck = 0f; 		//Holds the last time enemy changed destination
	
	//Agent and movement variables
	[HideInInspector]
	public NavMeshAgent Agent; 							//Holds the NAvMeshAgent
	[HideInInspector]
	public Transform Destination; 						//Holds the current Destination

	[HideInInspector]
	public EnemyWave enemyWave;
	[HideInInspector]
	public ModeController modeController;

	public float downSpeed = 1f;
	public float runningSpeed = 0;
	public float walkingSpeed = 0;
	private float lastTimeCheckIfInRange = 0;
	private float invisbleDistance = 85f;
	[HideInInspector]
	public bool isActive = false;
	public bool isInVisibleDistance = true;
	//weaponThrow
	public GameObject weaponThrowObject;
	public GameObject weaponThrowPivotPoint;
	public bool isBossThroughObject = false;

	//To track the dinos we solve them once the die and revive the player
	[HideInInspector]
	public bool hasRevived=false;
	[HideInInspector]
	public bool isOptionalDino = true;
	[HideInInspector]
	public Animator dinoAnimator;
	[HideInInspector]
	public int TargetKillPoints = 2000; 


	private float lastTimeEscapeChacek;
	/// <summary>
	/// Static, so it is shared by all enemies; every Awake resets it to false, which means a new
	/// enemy spawning clears it for everyone.
	/// </summary>
	public  static bool IS_SOME_ONE_IN_ATTACK_MODE=false;
	private bool isGroundDisabled=false;
	private SkinnedMeshRenderer[] bodyRendrer;
	/// <summary>
	/// enableMovement sets this 8 s after resPawnenemy; from then on FixedUpdate sinks the body by
	/// downSpeed every step.
	/// </summary>
	private bool isGroundMovementEnabled=false;
	[HideInInspector]
	public bool isInAttackMode;
	public bool isFallingDown;
	public bool isApearingFromGround;
	[HideInInspector]
	public bool moveDownStart = false;
	[HideInInspector]
	public bool moveUpOnStart = false;
	[HideInInspector]
	public bool isObjectiveDino=false;
	/// <summary>
	/// Damage for the hit being handled right now. getHit or getExplosionHit writes it just before
	/// BulletHit executes, and subtractHealth reads it and may raise it by half, so it has to be
	/// written again for every hit.
	/// </summary>
	public static float DISTANCE_BASE_GUN_DAMAGE;
	[HideInInspector]
	public EnemyEnums.BulletAlertRange bulletAlertRangeType;
	[HideInInspector]
	public bool isOnGroundActive;


	//Sound handling:
	public AudioClip hitSound;
	public AudioClip deathSound;
	public AudioClip attackSound;
	public AudioClip moanSound;
	public AudioClip roar;
	public AudioClip stepSound;
	/// <summary>
	/// These timestamps are static, so one cooldown covers every enemy together, not each enemy on
	/// its own.
	/// </summary>
	private static float lastMoanTime;
	private static float lastDeathTime;
	private static float attackTime;
	private static float hitTime;
	public AudioSource soundSource;
	public AudioClip[] gruntSound;
	//effects
	public GameObject bossparticleeffect;
	private bool isInitialise;


	//The ranges of the different alert.
	private float alertRange;
 	/// <summary>
 	/// Stays 0 when bulletAlertRangeType matches none of the cases.
 	/// </summary>
 	private float bulletAlertRange;

	[HideInInspector]
	public  bool attackBytail;
	[HideInInspector]
	public bool isTargetDino;
	[HideInInspector]
	public GameObject targetPoint;

	public GameObject bossWeapon;
	[HideInInspector]
	public EnemyEnums.AnimationType animType;
	[HideInInspector]
	public GameObject activatorPoint;
	[HideInInspector]
	public float speedAdjustmentTime;
	[HideInInspector]
	public EnemyEnums.AlertRange alertRangeType;

	void Awake(){


		// Resets the shared flag for all enemies, not only for this one.
		IS_SOME_ONE_IN_ATTACK_MODE=false;
		lastDestination=this.transform;
		isDead=false;
	
		AnimController = new CharacterAnimationController.EnemyAnimController();
		dinoAnimator = gameObject.GetComponent<Animator>();
		bodyRendrer= gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		// Has to run after dinoAnimator is fetched, because the wrapper drives that Animator.
		AnimController.initialize(dinoAnimator,animationSpeed);
		Agent=gameObject.GetComponent<NavMeshAgent>();
		modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		// Health comes from healthType and the current mission number; see
		// EnemyHealthManager.setHealth.
		health=new EnemyHealthManager();
		health.setHealth(healthType); 
		quaterlyHealthFactor=health.health/4;
		quaterlyHealth=health.health-quaterlyHealthFactor;
		randomNumber=1;

	}

	/// <summary>
	/// The timestamp moves forward even when sound is off, so a muted call still uses up the slot.
	/// Across all enemies a moan plays at most once every 4 s, a death sound once every 2 s, and an
	/// attack or hit sound once every 1.5 s.
	/// </summary>
	public void PlayMoanSound(){
		if (Time.time>lastMoanTime+4f){
			lastMoanTime=Time.time;
			if (UserPrefs.isSoundEnabled){
				soundSource.PlayOneShot(moanSound);
			}
		}
	}

	public void PlayDeathSound(){
		if (Time.time>lastDeathTime+2f){
			lastDeathTime=Time.time;
			if (UserPrefs.isSoundEnabled){
				soundSource.PlayOneShot(deathSound);
			}
		}
	}

	public void PlayAttackSound(){
		if (Time.time>attackTime+1.5f){
			attackTime=Time.time;
			if (UserPrefs.isSoundEnabled){
				soundSource.PlayOneShot(attackSound);
			}
		}
	}

	public void PlayHitSound(){
		if (Time.time>hitTime+1.5f){
			hitTime=Time.time;
			if (UserPrefs.isSoundEnabled){				
				soundSource.PlayOneShot(hitSound);
			}
		}
	}

	void Start(){

		// Makes the mute flag match the sound setting; isInAlertRange does the same again on each
		// check.
		if (!UserPrefs.isSoundEnabled){
			soundSource.mute=true;
		}
		else
		{
			soundSource.mute=false;
		}
		// The first alert check comes waitTime seconds after Start.
		lastTimeCheckIfInRange=Time.time; 
		initialize();
		// Freezes the root rigidbody's position and rotation so physics doesn't move it; the
		// movement code in FixedUpdate moves the transform directly.
		transform.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY;
	}
	
	void FixedUpdate(){
		// A revive turns the Animator back on, since the game-over branch below turns it off.
		if (MissionEndMenuManager.isRevivePlayer){
			dinoAnimator.enabled=true;
		}

		// On game over it stops the agent and the animator and returns before any movement.
		if (GameManager.isGameOver){
			Agent.speed=0;
			Agent.enabled=false;
			dinoAnimator.enabled=false;
			return;
		}
		// Only runs once activeEnemy has set isActive.
		if (Time.time>=lastTimeCheckIfInRange+waitTime && isActive){
			isInAlertRange();
		}
		if (isGroundMovementEnabled){
			transform.Translate(Vector3.down*Time.deltaTime*downSpeed);
		}
		// The enemy keeps sinking until OnCollisionEnter meets a Floor and clears isFallingDown.
		if (isFallingDown){
			transform.GetComponent<Rigidbody>().isKinematic=false;
			transform.Translate(Vector3.down*Time.deltaTime*downSpeed);
		}
		// Rises at 2 units per second until y reaches 0, then clears the flag, so activeEnemy is
		// scheduled only once.
		if (isApearingFromGround){
			transform.GetComponent<Rigidbody>().isKinematic=false;
			if (transform.position.y< 0){
				transform.Translate(Vector3.up*Time.deltaTime*2f);
			}
			if (transform.position.y>=0){
				isApearingFromGround=false;
				Invoke("activeEnemy",1.2f);
			}
		}

		if (isMoveBack)
		{
			float step=1.1f*Time.deltaTime;
			transform.position=Vector3.MoveTowards(transform.position,TargetPosition,step);
		}
	}

	public void PlayCeilingAnimation(){
		AnimController.doFallDown(animationSpeed);
	}

	public void PlayApearGroundAnimation(){
		AnimController.doFromGround(animationSpeed);
	}
	void OnCollisionEnter(Collision other){
		// Landing: plays the fall-on-ground animation, turns the agent back on and makes the enemy
		// active 1.3 s later.
		if (other.gameObject.CompareTag("Floor")&& isFallingDown){
			isFallingDown=false;

			AnimController.doFallOnGround(1.2f);
			Agent.enabled=true;
			Invoke("activeEnemy",1.3f);

		}
		// isGroundDisabled lets this animation start only once; the Roof case below uses the same
		// flag.
		if(other.gameObject.CompareTag("Floor")&& isApearingFromGround && !isGroundDisabled){
			isGroundDisabled=true;
			AnimController.doFromGround(animationSpeed);

		}
		// Hitting the roof slows the fall to 0.1, and increaseSpeed raises it to 4 two seconds
		// later.
		if(other.gameObject.CompareTag("Roof")&& isFallingDown && !isGroundDisabled){
			downSpeed=0.1f;
			isGroundDisabled=true;
			Invoke("increaseSpeed",2f);
			AnimController.doFallDown(animationSpeed);

		}
	}
	
	void increaseSpeed(){
		downSpeed=4f;
	}
	
	/// <summary>
	/// isActive turns on the alert checks, and making the body kinematic stops physics from moving
	/// it.
	/// </summary>
	void activeEnemy(){
		isActive=true;
		transform.GetComponent<Rigidbody>().isKinematic=true;
	}
	
	void initialize(){
		// The agent starts off and at speed 0; the landing code and the state scripts turn
		// movement back on.
		Agent.enabled=false;
		Agent.speed=0f;
		setDamage();
		setState(State);
		setAlertRange();
		setBulletAlertRange();
	}
	//self alerting stuff
	public void isInAlertRange(){
		int ranNumber = UnityEngine.Random.Range(1,10);
		
		//executes if enemy is dead.
		if (State==EnemyEnums.States.DEAD){
			return;
		}

		if (!UserPrefs.isSoundEnabled){
			soundSource.mute=true;
		}
		else
		{
			soundSource.mute=false;
		}

		if (State!=EnemyEnums.States.ATTACK){
			Vector3 headingToEnemy = modeController.getActivePlayer().transform.position- transform.position;
			float angleDegrees = Vector3.Angle(headingToEnemy, transform.forward);
				setState(EnemyEnums.States.ATTACK);

		}
		// Restarts the waitTime countdown that FixedUpdate checks.
		lastTimeCheckIfInRange=Time.time;
	}

	/// <summary>
	/// Runs at most once every 8 s per enemy. It scans every EnemyController in the scene and tells
	/// each living one within 30 units, other than this one, to escape.
	/// </summary>
	public void setEscapeScenerio(){
		if (Time.time>lastTimeEscapeChacek+8f){
			lastTimeEscapeChacek=Time.time;
			float enemyEscapeRaius=30f;
			//Finding all gameobject with script Enemy.
			EnemyController[] enemy =  FindObjectsOfType(typeof(EnemyController)) as EnemyController[] ;
			for (int i=0;i<enemy.Length;i++){
				if (enemy[i] != null) {
					float distance = Vector3.Distance(enemy[i].transform.position,transform.position);
					EnemyController enemyDino = enemy[i].GetComponent<EnemyController>();
					if (distance<enemyEscapeRaius && !enemyDino.isDead && enemyDino!=this){
						enemyDino.EscapeEnemy();
						
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Gives up the shared attack-mode flag if this enemy holds it, then starts sinking 8 s later
	/// and calls respawnAtPoint after 15 s.
	/// </summary>
	public void resPawnenemy(){
				if (isInAttackMode){
					IS_SOME_ONE_IN_ATTACK_MODE=false;
				}
		Invoke("enableMovement",8f);
		Invoke("respawnAtPoint",15f);
	}

	void enableMovement(){
		isGroundMovementEnabled=true;
	}

	public void setCurrent(EnemyState state){
		CurrentState = state;
	}
	
	/// <summary>
	/// Looks up a component by its type name, for example "MoveAround", and removes it if one is
	/// found.
	/// </summary>
	public void destroyStateScript(string scriptName){
		if (gameObject.GetComponent(scriptName)){
			Destroy(gameObject.GetComponent(scriptName));
		}
	}
	
	/// <summary>
	/// Sets the damage this enemy deals. initialize calls it at Start, so later changes to the
	/// mission number don't change it.
	/// </summary>
	public void setDamage(){
		float damageIndex=1f;
		// Missions 1 to 5 use index 2, 6 to 9 use 2.5, 10 to 19 use 3, and 20 and above use 2.
		// For example, mission 12 gives damage 4 * 3 = 12.
		if (UserPrefs.currentMissionNo<=5){
			damageIndex=2f;
		}
		else if (UserPrefs.currentMissionNo>5 && UserPrefs.currentMissionNo<10){
			damageIndex=2.5f;
		}
		else if (UserPrefs.currentMissionNo>=10 && UserPrefs.currentMissionNo<20){
			damageIndex=3.0f;
		}
		else{
			damageIndex=2f;
		}
		damage=4.0f*damageIndex;
	}

	//self alerting stuff
	public void setAlertRange(){
		switch(alertRangeType) { 
		case EnemyEnums.AlertRange.VERYSHORT : 
			alertRange=15; 
			break; 
		case EnemyEnums.AlertRange.SHORT : 
			alertRange=30; 
			break; 
		case EnemyEnums.AlertRange.MEDIUM : 
			alertRange=35; 
			break; 
		case EnemyEnums.AlertRange.LONG : 
			alertRange=45; 
			break; 
		}
	}
	/// <summary>
	/// isInBulletAlertRange uses this as the largest distance from the active player that still
	/// sets off an attack.
	/// </summary>
	public void setBulletAlertRange(){
		switch(bulletAlertRangeType) { 
		case EnemyEnums.BulletAlertRange.SHORT : 
			bulletAlertRange=35; 
			break; 
		case EnemyEnums.BulletAlertRange.MEDIUM : 
			bulletAlertRange=40; 
			break; 
		case EnemyEnums.BulletAlertRange.LONG : 
			bulletAlertRange=45; 
			break; 
		}
	}

	/// <summary>
	/// Removes MoveAround after starting Attack, so wandering or escaping doesn't run alongside the
	/// attack.
	/// </summary>
	void triggerBulletAttack(){
		setState(EnemyEnums.States.ATTACK);
		destroyStateScript("MoveAround");
	}

	/// <summary>
	/// Stores the state, then adds the matching EnemyState component and starts it. The old state's
	/// script has to notice that State changed and remove itself, as Idle's loop does. States
	/// without a case, such as RUN or WALK, add nothing.
	/// </summary>
	public void setState(EnemyEnums.States state){
		State=state;
		switch(State) { 
		case EnemyEnums.States.ATTACK : 

			Agent.angularSpeed=400;
			gameObject.AddComponent<Attack>();
			gameObject.GetComponent<Attack>().execute(gameObject);
			break; 
		case EnemyEnums.States.ESCAPE : 
			Agent.angularSpeed=400;
			gameObject.AddComponent<MoveAround>();
			gameObject.GetComponent<MoveAround>().stateNo=3;
			gameObject.GetComponent<MoveAround>().execute(gameObject);
			break; 
		case EnemyEnums.States.WANDER : 
			gameObject.AddComponent<MoveAround>();
			gameObject.GetComponent<MoveAround>().stateNo=1;
			gameObject.GetComponent<MoveAround>().execute(gameObject);
			break;
		case EnemyEnums.States.IDLE :
			gameObject.AddComponent<Idle>();
			gameObject.GetComponent<Idle>().state=EnemyEnums.States.IDLE;
			gameObject.GetComponent<Idle>().execute(gameObject);
			break;
		} 
	}

	public void setHit(){
		AnimController.setHitFalse(animationSpeed);
	}
	
	/// <summary>
	/// Maps a state to one animation call. BULLETHIT also schedules setHit after invokeTime to
	/// clear the hit animation, and CRAWL always plays at speed 0.4.
	/// </summary>
	public void animate(EnemyEnums.States state_){
		if (state_ == EnemyEnums.States.RUN)
		{
			AnimController.doRun(runningAnimationSpeed);
		}
		else if (state_ == EnemyEnums.States.ATTACK)
		{
			AnimController.doAttack(attackAnimSpeed);
		}
		else if (state_ == EnemyEnums.States.BULLETHIT)
		{
			AnimController.doHit(hitAnimSpeed,randomNumber);
			Invoke("setHit",invokeTime);
		}
		else if (state_ == EnemyEnums.States.WALK)
		{
			AnimController.doWalk(walkingAnimationSpeed);

		}
		else if (state_ == EnemyEnums.States.GROWL)
		{
			AnimController.doGrowl(animationSpeed);
		}
		else if (state_ == EnemyEnums.States.IDLE)
		{
			AnimController.doIdle(idleAnimSpeed,randomNumber);
		}
		else if (state_ == EnemyEnums.States.DEAD)
		{
			AnimController.doDead(animationSpeed);
		}else if (state_ == EnemyEnums.States.CRAWL)
		{
			AnimController.doCrawl(0.4f);
		}
		else if (state_ == EnemyEnums.States.LEGSHOT)
		{
			AnimController.doLegShot(animationSpeed);
		}
		
	}

	void respawnAtPoint(){

	}

	/// <summary>
	/// Invoked by name 3 s after the last bullet's hit: plays the held-back death and completes the
	/// mission.
	/// </summary>
	void endMission(){
		GetComponent<BulletHit>().LastDeath();
		GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
	}

	/// <summary>
	/// For example, with SHORT the range is 35, so a player 30 units away sets off an attack unless
	/// the enemy is already attacking.
	/// </summary>
	public void isInBulletAlertRange(){
		if (Vector3.Distance(modeController.getActivePlayer().transform.position,transform.position)<=bulletAlertRange && State!=EnemyEnums.States.ATTACK){
			triggerBulletAttack();
		}
	}
	/// <summary>
	/// Skips enemies that are dead or already escaping, so repeated calls from setEscapeScenerio
	/// don't add another MoveAround.
	/// </summary>
	public void EscapeEnemy(){
		if (!isDead && State!=EnemyEnums.States.ESCAPE){
			setState(EnemyEnums.States.ESCAPE);
		}
	}

	/// <summary>
	/// Records the hit bone and the ray, puts the damage in the shared static, and lets a newly
	/// added BulletHit component apply it. Then it either schedules endMission or places a blood
	/// effect.
	/// </summary>
	public void getHit(RaycastHit hit_, float damage, Ray ray_){



		//This part is for alerting the enemy when it hits by bullet.
		if (!isActive){
			// A hit on an enemy that is not yet active wakes its wave when the wave is active or
			// isOnGroundActive is set.
			if (enemyWave.isActive ||isOnGroundActive){
				enemyWave.ActivateWave_Move();
			}
		}
		DISTANCE_BASE_GUN_DAMAGE=damage;
		gameObject.AddComponent<BulletHit>();
		bool isHeadShot=false;
		if (hit_.collider.transform.CompareTag("Head")){
			// A head hit doubles the damage, for example 30 becomes 60; with 50 health left, 50 -
			// 60 is below 0, so it counts as a headshot kill.
			DISTANCE_BASE_GUN_DAMAGE=DISTANCE_BASE_GUN_DAMAGE*2.0f;
			if ((health.getCurrentHealth()-DISTANCE_BASE_GUN_DAMAGE)<0){
				MissionManager.IncrimentHeadShot();
				SingeltonBase<MenuManager>.Instance.showHeadShot();
				isHeadShot =true;
			}
		
			hitPoint=boneTags[0];

		}
		else if (hit_.collider.transform.CompareTag("Spine")){		
			hitPoint=boneTags[1];

		}
		else if (hit_.collider.transform.CompareTag("RLeg")){		
			hitPoint=boneTags[2];
			// Leg hits set isLeg on BulletHit, which it reads when it executes.
			gameObject.GetComponent<BulletHit>().isLeg=true;
		}
		else if (hit_.collider.transform.CompareTag("LLeg")){		
			hitPoint=boneTags[3];
			gameObject.GetComponent<BulletHit>().isLeg=true;
		}
		else{
			// Any other tag counts as a spine hit.
			hitPoint=boneTags[1];
		}
		ray=ray_;
		hit=hit_;
		isExplosionHit=false;
		Quaternion rotation = gameObject.transform.rotation;
		gameObject.GetComponent<BulletHit>().execute(gameObject);
		// During the last-bullet animation there is no blood effect; endMission runs 3 s later
		// instead.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.LASTBULLETANIMATION){
			Invoke("endMission",3f);
		}else{
			GameObject bloodEffect = modeController.getBloodEffect(hit.distance, hit_.point,isHeadShot);
			if (bloodEffect){
				// Flips the enemy's yaw to turn the blood effect, then puts it at the hit point.
				bloodEffect.transform.rotation=Quaternion.Euler(rotation.eulerAngles.x, -rotation.eulerAngles.y, rotation.eulerAngles.z);
				bloodEffect.transform.position=hit_.point;
			}
		}
	}

	public void getExplosionHit(float damage){
		// A boss takes at most 800 from a single explosion that deals more than 1000: 1500 becomes
		// 800, but exactly 1000 stays 1000.
		if (isBoss && damage>1000){
			damage=800f;
		}
		DISTANCE_BASE_GUN_DAMAGE=damage;
		gameObject.AddComponent<BulletHit>();
		hitPoint=boneTags[1];
		isExplosionHit=true;
		gameObject.GetComponent<BulletHit>().execute(gameObject);
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.LASTBULLETANIMATION){
			Invoke("endMission",3f);
		}
	}

	/// <summary>
	/// An explosion sets every bone's mass to 10, applies an explosion force at each bone's own
	/// position, and then sends the hit bone 250 along world forward or backward at random
	/// (Range(0,2) gives 0 or 1). A bullet always sends it forward.
	/// </summary>
	public void setDeadForce(){
		if (isExplosionHit){
			for (int i=0;i< boneTags.Length;i++){
				boneTags[i].mass=10;
				boneTags[i].AddExplosionForce(10000f, boneTags[i].position, 50f, 20000000);
			}
			int random = UnityEngine.Random.Range(0,2);
			if (random==0){
				hitPoint.AddForce(-250f*Vector3.forward,ForceMode.VelocityChange);
			}else{
				hitPoint.AddForce(250f*Vector3.forward,ForceMode.VelocityChange);
			}
		}
		else{
			hitPoint.AddForce(250f*Vector3.forward,ForceMode.VelocityChange);
		}
	}

	/// <summary>
	/// Turns the boss effect on after 1 s, and only when one is assigned.
	/// </summary>
	public void ActiveBossParticleEffect(){

		if (bossparticleeffect){
			Invoke("WaitToActiveParticleEffect",1f);
		}
	}

	void WaitToActiveParticleEffect(){
		bossparticleeffect.SetActive(true);
	}
}
