/*
 * Acts as a marker that, at Start, spawns the Resources prefab named by dinosaurName at its own
 * position. It registers the new enemy with enemyWave, copies its start flags onto the new
 * EnemyController and hides its own renderer.
 */
using UnityEngine;

public class EnemySelfCreator : MonoBehaviour{

	public EnemyEnums.Name dinosaurName;
	public bool moveDownStart;
	public bool moveUpOnStart;
	public  float position;
	public EnemyEnums.States StartingStance;
	public bool useCustomValue;

	private EnemyController enemyController;
	public EnemyWave enemyWave;
	public bool isOnGroundActive;
	
	void Start () { 
		//split the position for each enemy.
		if (!useCustomValue){
			if (moveDownStart){
				position=11f;
			}else if (moveUpOnStart){
				position=-13f;
			}else{
				position=gameObject.transform.position.y;
			}
		}else{
			position=gameObject.transform.position.y;
		}
		
		GameObject enemy = instantiateEnemy(gameObject);
		enemyController = enemy.GetComponent<EnemyController>();
		enemyWave.addEnemy(enemy);
		enemyController.enemyWave=enemyWave;
	
		if (GetComponent<Renderer>()){
			GetComponent<Renderer>().enabled=false;
		}
		enemyController.moveDownStart=moveDownStart;
		enemyController.moveUpOnStart=moveUpOnStart;
		enemyController.isOnGroundActive=isOnGroundActive;
	}


	public GameObject instantiateEnemy(GameObject marker)
	{
		if (!marker)
			return null;
		marker.transform.position= new Vector3(marker.transform.position.x,
        	                             		 position,
			                                 marker.transform.position.z);
		string characterString = dinosaurName.ToString();
		// The prefab path is the enum value's name.
		GameObject enemy = (GameObject)Instantiate(Resources.Load(characterString),marker.transform.position,marker.transform.rotation);
		enemyController = enemy.GetComponent<EnemyController>();
		// Setting State here, before the controller's Start, makes it the state that initialize
		// starts.
		enemy.GetComponent<EnemyController>().State=StartingStance;
		enemy.GetComponent<EnemyController>().name=dinosaurName;
		return enemy;
	}
}
