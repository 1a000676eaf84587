namespace MissionControler
{
	/// <summary>
	/// What a mission asks of the player.
	/// </summary>
	public enum MissionType
	{
		KILL,
		KILL_POINTS,
		BOSS
	}

	public enum MISSION_DIFFICULTY
	{
		EASY,
		MEDIUM,
		HARD
	}

	/// <summary>
	/// Time of day the mission is played in.
	/// </summary>
	public enum MissionTime
	{
		DAY,
		NIGHT
	}

	/// <summary>
	/// Whether the player holds one spot or moves through the level.
	/// </summary>
	public enum PlayerPosition
	{
		STATIC,
		MOVING
	}

	public enum GunType
	{
		RIFLE,
		SHOTGUN,
		SNIPER
	}

	public enum EnemyFireRateLevel
	{
		LOW,
		MEDIUM,
		HIGH
	}

	public enum EnemyStartingStance
	{
		IDLE,
		WANDER,
		ATTACK
	}
}//	END MissionControler.
