using System.Collections.Generic;

/// <summary>
/// The player's capacities for the level; LoadingLevelScript clears them as a level starts loading.
/// </summary>
public static class PlayerCapacityController {

	public static List<int> CapacityList = new List<int>();

}//	END PlayerCapacityController.
