using UnityEngine;

/// <summary>
/// Marks a point enemies wander to. It registers its object with miniMission, and also as a
/// hidden position for escapes when the player cannot see it. MiniMission.getEnemyDestination
/// finds these by OverlapSphere on layer 2, so the object needs a collider on that layer.
/// </summary>
public class EnemyDestination : MonoBehaviour {

	public MiniMission miniMission;

	void Start () {

		miniMission.addDestinationPOs(gameObject);
		if (!miniMission.isInlineofSightofPlayer(transform)) {

			miniMission.addInVisiblePos(gameObject);
		}
	}

}//	END EnemyDestination.
