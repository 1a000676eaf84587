/// <summary>
/// Game-wide tuning values.
/// </summary>
public static class Constants {

	/// <summary>
	/// Enemies' health is scaled by this when the player has auto-fire.
	/// </summary>
	public const float enemyHealthFactor = 1.5f;

}//	END Constants.
