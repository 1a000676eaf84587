/*
 * Turns an EnemyEnums.Health tier into starting health. It adds 30 for each mission number,
 * multiplies by Constants.enemyHealthFactor when auto-fire is on, and stores the result as both
 * health and MAX_HEALTH. subtractHealth then removes the static
 * EnemyController.DISTANCE_BASE_GUN_DAMAGE once for each hit.
 */
using UnityEngine;

public class EnemyHealthManager : MonoBehaviour {


	private EnemyEnums.Health HealthType;
	public float health;
	public float MAX_HEALTH;
	// Use this for initialization
	void Start () {

	}
	

	public void setHealth(EnemyEnums.Health HealthParam){
		HealthType=HealthParam;
		// A tier not listed here leaves health at its earlier value before the mission bonus is
		// added.
		if (HealthType==EnemyEnums.Health.SINGLE_SHOT)
		{
			health=20;
		}
		else if (HealthType==EnemyEnums.Health.LOWEST)
		{
			health=100;
		}
		else if (HealthType==EnemyEnums.Health.VERYLOW)
		{
			health=140;
			
		}
		else if (HealthType==EnemyEnums.Health.MEDIUM)
		{
			health=180;
			
		}
		else if (HealthType==EnemyEnums.Health.HIGH)
		{
			health=260;
			
		}
		else if (HealthType==EnemyEnums.Health.VERYHIGH)
		{
			health=320;
			
		}
		else if (HealthType==EnemyEnums.Health.SUPER_HIGH)
		{
			health=340;
			
		}
		else if (HealthType==EnemyEnums.Health.HULK)
		{
			health=400;
			
		}
		else if (HealthType==EnemyEnums.Health.BOSS)
		{
			health=18000;
			// For example, at mission 10: 18000 * 20 / 100 = 3600, so 21600; the mission bonus
			// then makes it 21900.
			float finalBossHealth = health *(UserPrefs.currentMissionNo*2)/100;
			health=health+finalBossHealth;
			
			
			
			
		}

		// For example, MEDIUM at mission 4 gives 180 + 4 * 30 = 300.
		MAX_HEALTH=adjustHealthAccLevels(health);
		if (SingeltonBase<PlayerDataController>.Instance.playerData.autoFire){
			MAX_HEALTH=MAX_HEALTH*Constants.enemyHealthFactor;
		}
		health=MAX_HEALTH;
	}

	public float adjustHealthAccLevels(float Health){
		Health=Health+(UserPrefs.currentMissionNo*30);
		return Health;

	}
	
	/// <summary>
	/// Returns the base value for the listed types and 280 for any other.
	/// </summary>
	public float getHealth(){
		if (HealthType==EnemyEnums.Health.VERYLOW){
			return 140;
		}
		else if (HealthType==EnemyEnums.Health.MEDIUM){
			return 180;
		}
		else if (HealthType==EnemyEnums.Health.HIGH){
			return 260;
		}
		else if (HealthType==EnemyEnums.Health.VERYHIGH){
			return 320;
		}
		else if (HealthType==EnemyEnums.Health.HULK){
			return 400;
		}
		else if (HealthType==EnemyEnums.Health.SUPER_HIGH){
			return 340;
		}
		else if (HealthType==EnemyEnums.Health.BOSS){
			return 8000;
		}
		return 280;
	}

	public float getCurrentHealth(){
		return health;
	}

	public void subtractHealth(){

		if (SingeltonBase<PlayerDataController>.Instance.playerData.isfiftyPercentDamage){
			// With the 50% bonus, damage 20 becomes 30. The shared static itself is overwritten,
			// so anything that reads it later sees the raised value.
			EnemyController.DISTANCE_BASE_GUN_DAMAGE=EnemyController.DISTANCE_BASE_GUN_DAMAGE+(EnemyController.DISTANCE_BASE_GUN_DAMAGE/2f);
			health=health-EnemyController.DISTANCE_BASE_GUN_DAMAGE;
		}else{
			health=health-EnemyController.DISTANCE_BASE_GUN_DAMAGE;
		}
	}
}
