/*
 * Drives one mission area to its end without input: it builds the scene and switches the game to
 * GAMEPLAY. Then, each frame, it walks the player toward the area centre at 4 units a second,
 * steps the loop, logs what changed and, every 0.8 seconds, shoots the nearest enemy. The loop
 * stops at 90 seconds of game time or when the state reaches LEVELCOMPLETE, and then the end state
 * is printed. Report keeps the last seen enemy states, HUD texts and player health in static
 * fields, so it logs only changes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for one mission area. It builds the scene, walks the player
/// into the area, lets the wave come and strike, and shoots the enemies until the wave is cleared,
/// printing what happens and the end state.
/// </summary>
public static class Program
{
	static Dictionary<EnemyController, string> enemyStates = new Dictionary<EnemyController, string>();
	static string[] hud = new string[3];
	static float playerHealth;

	public static void Main()
	{
		MiniMission area = Scene.Build();
		MenuManager menu = MenuManager.Instance;
		vp_DamageHandler player = Scene.Player.GetComponent<vp_DamageHandler>();
		Runner.Step();
		GameManager.Instance.ChangeState(GameManager.SoundState.GAMEPLAYSOUND, GameManager.GameState.GAMEPLAY);
		// Seeded before the loop so the first Report does not log a strike that never happened.
		playerHealth = player.CurrentHealth;
		Vector3 areaCentre = new Vector3(0, 1, 30);
		float nextShot = 0;
		int shots = 0;
		while (Time.time < 90f && GameManager.Instance.GetCurrentGameState() != GameManager.GameState.LEVELCOMPLETE)
		{
			Scene.Player.transform.position = Vector3.MoveTowards(Scene.Player.transform.position, areaCentre, 4f * Time.deltaTime);
			Runner.Step();
			Report(menu, player);
			EnemyController target = Nearest();
			if (target && Time.time >= nextShot)
			{
				// Every third shot, starting with the first, goes to the right leg: shots 0, 3 and
				// 6 hit RLeg, while shots 1, 2, 4 and 5 hit the head.
				string part = shots % 3 == 0 ? "RLeg" : "Head";
				// The line may strike a nearer enemy or a wall first, so the struck enemy is
				// logged rather than target, and null means no enemy was hit.
				EnemyController struck = Scene.Shoot(target, part, 50f);
				if (struck)
					Log("shot " + Name(struck) + " in the " + part + ": health " + struck.health.health);
				shots++;
				nextShot = Time.time + 0.8f;
			}
		}
		Runner.Run(1f);
		Debug.Log("== End state ==");
		Debug.Log("game state: " + GameManager.Instance.GetCurrentGameState());
		Debug.Log("kills: " + menu.killsLabel.text + " (kills " + MissionManager.totalKills + ", head shots " + MissionManager.headShots + ")");
		Debug.Log("player health: " + player.CurrentHealth + "/" + player.MaxHealth);
		Debug.Log("area " + area.MissionID + ": waves left " + area.enemyWaveList.Count + ", mini mission complete " + MissionManager.isMiniMissionComplete + ", next area live: " + (area.areaController.currentMission != null));
		Debug.Log("cash " + UserPrefs.totalCash + ", experience " + UserPrefs.experiencePoints);
	}

	/// <summary>
	/// The nearest live, active enemy within 4 units of the player.
	/// </summary>
	static EnemyController Nearest()
	{
		EnemyController nearest = null;
		// Starts at the 4 unit range, so only enemies strictly nearer qualify; on equal distance
		// the first one found is kept.
		float best = 4f;
		foreach (EnemyController enemy in Object.FindObjectsOfType(typeof(EnemyController)) as EnemyController[])
		{
			float distance = Vector3.Distance(enemy.transform.position, Scene.Player.transform.position);
			if (enemy.isActive && !enemy.isDead && distance < best)
			{
				nearest = enemy;
				best = distance;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Prints what changed this frame: each enemy's state, the HUD texts and the player's health.
	/// </summary>
	static void Report(MenuManager menu, vp_DamageHandler player)
	{
		foreach (EnemyController enemy in Object.FindObjectsOfType(typeof(EnemyController)) as EnemyController[])
		{
			Attack attack = enemy.GetComponent<Attack>();
			string state = enemy.State + (attack ? "/" + attack.state : "") + (enemy.isActive ? "" : " (inactive)");
			string last;
			if (!enemyStates.TryGetValue(enemy, out last) || last != state)
				Log(Name(enemy) + " at " + enemy.transform.position + ": " + state);
			enemyStates[enemy] = state;
		}
		string[] now = { menu.instructionLabel.text, menu.killsLabel.text, menu.dinoInfoLabel.text };
		string[] labels = { "text", "kills", "enemy info" };
		for (int i = 0; i < now.Length; i++)
		{
			// Empty texts are stored but not logged, so a text that is cleared and then shown
			// again is logged again.
			if (now[i] != hud[i] && !string.IsNullOrEmpty(now[i]))
				Log("HUD " + labels[i] + ": " + now[i]);
			hud[i] = now[i];
		}
		if (player.CurrentHealth != playerHealth)
			Log("player struck: health " + player.CurrentHealth);
		playerHealth = player.CurrentHealth;
	}

	static string Name(EnemyController enemy)
	{
		return enemy.name + "#" + (enemy.GetHashCode() % 1000);
	}

	static void Log(string text)
	{
		Debug.Log("[" + Time.time.ToString("F2") + "s] " + text);
	}
}
