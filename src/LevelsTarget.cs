using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds a list of enemy names set in the inspector; it has no behaviour.
/// </summary>
public class LevelsTarget : MonoBehaviour {
	public List<EnemyEnums.Name> randomenemyList ;
	// Use this for initialization
	void Start () {
	
	}
	

}
