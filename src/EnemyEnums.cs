/// <summary>
/// The enemy settings chosen in the Inspector. The first member of each enum is what an unset
/// field holds.
/// </summary>
public class EnemyEnums {

	/// <summary>
	/// Also the prefab name: EnemySelfCreator loads Resources.Load(name.ToString()).
	/// </summary>
	public enum Name { ZOMBIE, BOSS_REPTILE }

	/// <summary>
	/// Exploders and bursters are not marked dead by BulletHit.
	/// </summary>
	public enum Type { NORMAL, EXPLODER, BURSTERS }

	public enum MoveType { SLOW, RUNNER, CRAWLER }

	/// <summary>
	/// The states setState hands to EnemyState components (IDLE, WANDER, ATTACK, ESCAPE) and the
	/// animations animate plays.
	/// </summary>
	public enum States { IDLE, WANDER, ATTACK, ESCAPE, WALK, RUN, BULLETHIT, GROWL, CRAWL, LEGSHOT, DEAD }

	public enum Damage { LOW, MEDIUM, HIGH }

	/// <summary>
	/// From least to most; EnemyHealthManager.setHealth gives each its health.
	/// </summary>
	public enum Health { SINGLE_SHOT, LOWEST, VERYLOW, MEDIUM, HIGH, VERYHIGH, SUPER_HIGH, HULK, BOSS }

	public enum HitType { SIMPLE, ROAR, STEP_BACK }

	/// <summary>
	/// Indexes MenuManager.bloodSprites.
	/// </summary>
	public enum HitIndicatorType { LEFT_CLAW, RIGHT_CLAW }

	public enum BulletAlertRange { SHORT, MEDIUM, LONG }

	public enum AnimationType { NORMAL, BOSS }

	public enum AlertRange { VERYSHORT, SHORT, MEDIUM, LONG }

}//	END EnemyEnums.
