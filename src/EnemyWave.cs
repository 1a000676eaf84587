/*
 * Groups the enemies of one wave, registers the wave with its MiniMission on Awake, and tracks
 * kills in MissionManager's current mission. Enemies added while the wave is inactive are hidden.
 * ActivateWave then reveals them a chunk at a time on Invoke timers, giving each a ceiling, ground
 * or plain entry, until every listed enemy is active. Removing an enemy destroys it five seconds
 * later, and once the list is empty the wave marks itself cleared and unregisters.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyWave : MonoBehaviour {

	public List<GameObject> enemyVisibleList;

	public float timeToOpenDoor;
	/// <summary>
	/// When false, added enemies start hidden; when true, the StartMoving methods act on every
	/// enemy, not only ground-active ones.
	/// </summary>
	public bool isActive = false;
	/// <summary>
	/// How many hidden enemies each activation step reveals.
	/// </summary>
	public int chunkCount = 1;
	public bool clearedWave =false;
	public MiniMission minimission;
	public float timeToAcivateNext;
	public int lastActiveId=0;
	public int doorID;

	void Awake()
	{
		// The list is created here, so addEnemy must not run before this Awake.
		enemyVisibleList = new List<GameObject>();
		minimission.registerWave(this);
	}

	public void addEnemy(GameObject Enemy)
	{
		enemyVisibleList.Add(Enemy);
		MissionManager.currentMission.TotalEnemiesToKill++;
		if(isActive != true)
		{
			Enemy.SetActive(false);
		}
		MissionManager.displayEnemyKill();
    }//	END Add Enemy.

    public void removeEnemy(GameObject Enemy)
    {
        enemyVisibleList.Remove(Enemy);
        // The enemy leaves the list at once, so the cleared check below already sees it gone,
        // while the object itself is destroyed five seconds later.
        Destroy(Enemy, 5.0f);

        if (isMissionCleard())
        {
            clearedWave = true;
            minimission.unregisterWave(this);
        }
        MissionManager.currentMission.respawnRemainingEnemies(Enemy);
        MissionManager.displayEnemyKill();
    }

	void deRegisterWave()
	{
		minimission.unregisterWave(this);
	}
	public void ActivateWave()
	{
		// The first chunk runs 0.1 seconds later, and each later chunk reschedules itself.
		Invoke("AcivateChunkOfZombies",.1f);
	}
	public void ActivateWave_Move()
	{
		StartMovingZombies();
	}

	public void ActivateOnGroundZombies()
	{
        for (int i = 0; i < enemyVisibleList.Count; i++)
        {
            EnemyController enemyController = enemyVisibleList[i].GetComponent<EnemyController>();
            if (enemyController.isOnGroundActive)
            {
                enemyVisibleList[i].SetActive(true);
            }
        }
	}
	public void StartMovingOnGroundZombies()
	{
        for (int i = 0; i < enemyVisibleList.Count; i++)
        {
            EnemyController enemyController = enemyVisibleList[i].GetComponent<EnemyController>();
            if (enemyController.isOnGroundActive || isActive)
            {
                // Turns the enemy toward the active player over one second, using unscaled time so
                // the turn still plays when time scale is slowed or zero.
                iTween.LookTo(enemyController.gameObject, iTween.Hash("looktarget", enemyController.modeController.getActivePlayer().transform.position, "time", 1, "ignoretimescale", true));
                enemyController.Agent.enabled = true;
                enemyController.randomNumber = 1;
                enemyController.animate(EnemyEnums.States.IDLE);
            }
        }
	}

	void StartMovingZombies()
	{
        for (int i = 0; i < enemyVisibleList.Count; i++)
        {
            EnemyController enemyController = enemyVisibleList[i].GetComponent<EnemyController>();
            if(enemyController.isOnGroundActive || isActive)
            {
                enemyController.isActive = true;
            }
        }
	}

	public void StartZombiesInIdlePosition()
	{
        for (int i = 0; i < enemyVisibleList.Count; i++)
        {
            EnemyController enemyController = enemyVisibleList[i].GetComponent<EnemyController>();
            if (enemyController.isOnGroundActive)
            {
                iTween.LookTo(enemyController.gameObject, iTween.Hash("looktarget", enemyController.modeController.getActivePlayer().transform.position, "time", 1, "ignoretimescale", true));
                enemyController.Agent.enabled = true;
                enemyController.randomNumber = 1;
                enemyController.animate(EnemyEnums.States.IDLE);
            }
            else
            {

            }
        }
	}

	public void StartZombiesInAttackPosition()
	{
        for (int i = 0; i < enemyVisibleList.Count; i++)
        {
            EnemyController enemyController = enemyVisibleList[i].GetComponent<EnemyController>();
            enemyController.isActive = true;
        }
	}

	void AcivateChunkOfZombies()
	{
		StartMovingOnGroundZombies();
		// This local copy counts down once per enemy revealed, so the field keeps its value for
		// later calls. Example: chunkCount 2 with five hidden enemies reveals 2, then 2, then 1
		// over three calls.
		float chunkCount = this.chunkCount;
		for(int i = 0; i < enemyVisibleList.Count;i++)
		{
			if(chunkCount > 0 && !enemyVisibleList[i].activeSelf)
			{
				EnemyController enemyController = enemyVisibleList[i].GetComponent<EnemyController>();
				// A ceiling drop takes priority over rising from the ground, and with neither flag
				// the enemy is simply set active.
				if(enemyController.moveDownStart)
				{
                    enemyController.PlayCeilingAnimation();
					enemyController.isFallingDown = true;
				}
				else if(enemyController.moveUpOnStart)
				{
                    enemyController.PlayApearGroundAnimation();
					enemyController.isApearingFromGround = true;
				}
				else
				{
					enemyController.isActive = true;
				}
				chunkCount --;
                enemyVisibleList[i].SetActive(true);
            }
		}

		// Reschedules after timeToAcivateNext until no listed enemy is hidden; an empty list
		// counts as all active and ends the chain.
		if (!isAllAcivated())
		{
			Invoke("AcivateChunkOfZombies", timeToAcivateNext);
		}
		
	}//	END AcivateChunkOfZombies.

	public bool isAllAcivated()
	{
		if(enemyVisibleList.Count > 0)
		{
			bool allActive = true;
            for (int i = 0; i < enemyVisibleList.Count; i++)
            {
                if (!enemyVisibleList[i].activeSelf)
                {
                    allActive = false;
                    break;
                }
            }
            return allActive;
		}
		else
		{
			return true;
		}

	}//	END isAllAcivated.

	public bool isMissionCleard()
	{
		// The wave counts as cleared only when every enemy has been removed.
		if(enemyVisibleList.Count > 0)
		{
			return false;
		}
		return true;
	}//	END isMissionCleard.

}//	END Class.
