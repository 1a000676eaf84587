/*
 * Drives enemy behaviour through whole simulated scenes. Arena builds a level with one area, one
 * wave and a stocked zombie prefab, and stores them in the fields that Enemy later reads, so each
 * test calls Arena before anything else. Enemy spawns into the current wave and returns the newest
 * visible enemy. Time only moves when Runner.Step or Runner.Run is called, and Until steps time
 * forward until a condition holds or its time budget runs out. The assertions check positions,
 * animator flags, health, states and HUD text.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {

	/// <summary>
	/// The area built by Arena; extra waves and destination points attach to it.
	/// </summary>
	MiniMission area;
	/// <summary>
	/// The wave that Enemy spawns into; assigning another wave to it sends every later spawn there.
	/// </summary>
	EnemyWave wave;
	/// <summary>
	/// The zombie prefab. Tests change its hitType, moveType or healthType before calling Enemy,
	/// and enemies spawned afterwards carry the change, as the assertions expect.
	/// </summary>
	EnemyController prefab;

	/// <summary>
	/// A level in that mission with an area at areaAt, one wave in it and the zombie prefab stocked.
	/// </summary>
	void Arena(int mission, Vector3 areaAt, bool isObjective = true)
	{
		Scene.Shell();
		// The mission number is stored between Shell and Level. DamageFollowsMissionNumber later
		// changes it through UserPrefs.currentMissionNo before each spawn.
		PlayerPrefs.SetInt("currentMissionNo", mission);
		Scene.Level(isObjective);
		prefab = Scene.StockEnemy(EnemyEnums.Name.ZOMBIE);
		area = Scene.Area(1, 2, areaAt);
		wave = Scene.Wave(area, 2, 4);
	}

	EnemyController Enemy(Vector3 at, Action<EnemySelfCreator> setup = null, EnemyEnums.Name name = EnemyEnums.Name.ZOMBIE)
	{
		// setup runs before any time passes, so flags such as moveDownStart are set before the
		// spawner acts on them.
		EnemySelfCreator spawn = Scene.Spawn(wave, at, name);
		if (setup != null)
			setup(spawn);
		// After 0.04 s the enemy exists. Taking the last entry of enemyVisibleList assumes a new
		// enemy is appended at the end.
		Runner.Run(0.04f);
		return wave.enemyVisibleList.Last().GetComponent<EnemyController>();
	}

	/// <summary>
	/// Checks done before each step and stops once Time.time reaches start plus seconds. The final
	/// assert makes a timeout fail the test instead of letting it go on silently.
	/// </summary>
	static void Until(Func<bool> done, float seconds)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end; )
			Runner.Step();
		Assert.True(done());
	}

	/// <summary>
	/// Every test starts the player at 100, so the first strike shows as 96.
	/// </summary>
	static float PlayerHealth()
	{
		return Scene.Player.GetComponent<vp_DamageHandler>().CurrentHealth;
	}

	/// <summary>Spawn height, prefab by name, wave link, hidden while the wave is inactive, kill target.</summary>
	[Fact]
	public void SpawnPlacesLinksAndHidesEnemies()
	{
		Arena(1, new Vector3(0, 0, 30));
		Scene.StockEnemy(EnemyEnums.Name.BOSS_REPTILE, true);
		EnemyController ceiling = Enemy(new Vector3(-4, 3, 40), s => s.moveDownStart = true);
		EnemyController ground = Enemy(new Vector3(4, 3, 40), s => s.moveUpOnStart = true);
		EnemyController boss = Enemy(new Vector3(0, 2, 44), null, EnemyEnums.Name.BOSS_REPTILE);
		// Both were spawned at y 3. The ceiling enemy is expected 8 higher, at 11, and the ground
		// enemy 16 lower, at -13. The boss stays at its spawn height of 2.
		Assert.Equal(new float[] { 11, -13, 2 }, new[] { ceiling, ground, boss }.Select(e => e.transform.position.y));
		Assert.True(ceiling.moveDownStart && ground.moveUpOnStart && !ceiling.isBoss && boss.isBoss);
		Assert.Equal(EnemyEnums.Name.BOSS_REPTILE, boss.name);
		// Arena leaves the wave inactive, so every spawned enemy stays hidden.
		Assert.All(wave.enemyVisibleList, e => Assert.False(e.activeSelf));
		Assert.Same(wave, boss.enemyWave);
		Assert.Equal(3, MissionManager.currentMission.TotalEnemiesToKill);
		// The HUD shows kills over the target, and each of the three spawns adds to that target.
		Assert.Equal("0/3", MenuManager.Instance.killsLabel.text);
	}

	/// <summary>A ceiling enemy falls onto the floor, a ground enemy rises to y 0, both become active; a window fall and a growl set their own flags.</summary>
	[Fact]
	public void CeilingAndGroundEnemiesArriveAndActivate()
	{
		Arena(1, Vector3.zero);
		EnemyController ceiling = Enemy(new Vector3(-4, 0, 6), s => s.moveDownStart = true);
		EnemyController ground = Enemy(new Vector3(4, 0, 6), s => s.moveUpOnStart = true);
		Until(() => ground.gameObject.activeSelf, 2f);
		Assert.True(ceiling.dinoAnimator.GetBool("isFallFromCeiling") && ground.dinoAnimator.GetBool("isFromGround"));
		// The ground enemy has risen to about y 0 and is active, while the ceiling enemy is still
		// falling above y 1.
		Until(() => ground.isActive, 10f);
		Assert.InRange(ground.transform.position.y, 0f, 0.05f);
		Assert.False(ceiling.isActive);
		Assert.True(ceiling.isFallingDown && ceiling.transform.position.y > 1f);
		Until(() => ceiling.isActive, 12f);
		Assert.InRange(ceiling.transform.position.y, -0.05f, 0.05f);
		Assert.False(ceiling.isFallingDown);
		((CharacterAnimationController.EnemyAnimController)ground.AnimController).doFallFromWindow(1f);
		Assert.True(ground.dinoAnimator.GetBool("isJumpFromWindow"));
		ground.animate(EnemyEnums.States.GROWL);
		Assert.False(ground.dinoAnimator.GetBool("isDead"));
		Assert.True(ground.dinoAnimator.GetBool("isGrowl"));
	}

	/// <summary>An active enemy turns to attack, runs to the player and strikes; every third strike plays the player-hit sound.</summary>
	[Fact]
	public void ActiveEnemyChasesAndStrikes()
	{
		Arena(1, Vector3.zero);
		EnemyController enemy = Enemy(new Vector3(0, 0, 12));
		Until(() => enemy.isActive, 2f);
		// Activation leaves the enemy idle; it switches to ATTACK by itself within 2 s.
		Assert.Equal(EnemyEnums.States.IDLE, enemy.State);
		Until(() => enemy.State == EnemyEnums.States.ATTACK, 2f);
		Runner.Run(0.5f);
		Assert.Equal(EnemyEnums.States.RUN, enemy.GetComponent<Attack>().state);
		Assert.Equal(3f, enemy.Agent.speed);
		AudioSource sound = SoundManager.Instance.GetComponent<AudioSource>();
		Func<int> playerHits = () => sound.played.Count(c => c.name == "PLAYER_HIT");
		// Each strike costs 4: 100, 96, 92, 88. Only the third strike plays PLAYER_HIT.
		Until(() => PlayerHealth() < 100, 8f);
		Assert.Equal(96, PlayerHealth());
		Assert.True(MenuManager.Instance.bloodSprites[0].enabled);
		Until(() => PlayerHealth() <= 92, 5f);
		Assert.Equal(0, playerHits());
		Until(() => PlayerHealth() <= 88, 5f);
		Assert.Equal(88, PlayerHealth());
		Assert.Equal(1, playerHits());
	}

	/// <summary>Body and head damage, the 50% perk, a counted lethal head shot, the hit reaction, the bullet alert range.</summary>
	[Fact]
	public void HitsLowerHealthAndAlert()
	{
		Arena(1, Vector3.zero);
		prefab.hitType = EnemyEnums.HitType.ROAR;
		prefab.moveType = EnemyEnums.MoveType.SLOW;
		EnemyController enemy = Enemy(new Vector3(0, 0, 10));
		// The near enemy sits 20 behind the origin and the far one 45 behind. A hit alerts near
		// into ATTACK but leaves far IDLE.
		EnemyController near = Enemy(new Vector3(0, 0, -20));
		EnemyController far = Enemy(new Vector3(0, 0, -45));
		Until(() => far.isActive, 2f);
		Runner.Step();
		Scene.Shoot(near, "Spine", 10);
		Scene.Shoot(far, "Spine", 10);
		Assert.Equal(EnemyEnums.States.ATTACK, near.State);
		Assert.Equal(EnemyEnums.States.IDLE, far.State);
		Until(() => enemy.State == EnemyEnums.States.ATTACK, 2f);
		Scene.Shoot(enemy, "Spine", 20);
		// 20 body damage leaves 110, and the hit turns the SLOW enemy into a RUNNER.
		Assert.Equal(110, enemy.health.health);
		Assert.Equal(EnemyEnums.MoveType.RUNNER, enemy.moveType);
		Runner.Run(0.4f);
		Assert.True(enemy.dinoAnimator.GetBool("isHit"));
		Assert.Equal(2, enemy.dinoAnimator.GetInteger("RandomNum"));
		Scene.Shoot(enemy, "Head", 20);
		// A head shot of 20 costs 40: 110 - 40 = 70.
		Assert.Equal(70, enemy.health.health);
		PlayerDataController.Instance.playerData.isfiftyPercentDamage = true;
		Scene.Shoot(enemy, "Spine", 20);
		// With the perk, 20 becomes 30: 70 - 30 = 40.
		Assert.Equal(40, enemy.health.health);
		Assert.Equal(0, MissionManager.headShots);
		Assert.False(MenuManager.Instance.headShotSprite.enabled);
		// A lethal head shot with the perk costs 30 × 2 × 1.5 = 90, so 40 - 90 = -50. The earlier
		// head shot was not lethal and counted nothing.
		Scene.Shoot(enemy, "Head", 30);
		Assert.Equal(-50, enemy.health.health);
		Assert.Equal(1, MissionManager.headShots);
		Assert.True(MenuManager.Instance.headShotSprite.enabled);
	}

	/// <summary>A leg shot makes an attacker go down and crawl without a stop after the player, then walk once it has reached the player.</summary>
	[Fact]
	public void LegShotMakesEnemyCrawlThenWalk()
	{
		Arena(1, Vector3.zero);
		EnemyController enemy = Enemy(new Vector3(0, 0, 12));
		// Waits until the enemy is within 6 of the player before the leg shot.
		Until(() => Vector3.Distance(enemy.transform.position, Scene.Player.transform.position) < 6, 8f);
		Attack attack = enemy.GetComponent<Attack>();
		Scene.Shoot(enemy, "LLeg", 10);
		Assert.Equal(EnemyEnums.States.LEGSHOT, attack.state);
		Until(() => attack.state == EnemyEnums.States.CRAWL, 1f);
		Assert.Equal(EnemyEnums.MoveType.CRAWLER, enemy.moveType);
		// The player is moved to the far side. The loop below checks on every step for 1.2 s that
		// the crawling enemy keeps walkingSpeed without stopping.
		Scene.Player.transform.position = new Vector3(0, 1, -12);
		Until(() => enemy.Agent.speed == enemy.walkingSpeed, 3f);
		for (float end = Time.time + 1.2f; Time.time < end; Runner.Step())
			Assert.Equal(enemy.walkingSpeed, enemy.Agent.speed);
		Assert.True(enemy.dinoAnimator.GetBool("isCrawl"));
		// Once it has reached the player the enemy becomes SLOW. Moving the player away again
		// makes it WALK.
		Until(() => enemy.moveType == EnemyEnums.MoveType.SLOW, 20f);
		Scene.Player.transform.position = new Vector3(0, 1, 12);
		Until(() => attack.state == EnemyEnums.States.WALK, 5f);
		Assert.Equal(enemy.walkingSpeed, enemy.Agent.speed);
	}

	/// <summary>Death swaps in the ragdoll, counts the kill, leaves the wave, removes the object 5 s later; a further hit counts nothing.</summary>
	[Fact]
	public void DeathCountsOnceAndRemovesEnemy()
	{
		Arena(1, Vector3.zero);
		EnemyController enemy = Enemy(new Vector3(0, 0, 12));
		Until(() => enemy.isActive, 2f);
		// 200 damage kills a fresh zombie with a single hit.
		Scene.Shoot(enemy, "Spine", 200);
		Assert.True(enemy.isDead && enemy.ragdoll.activeSelf && !enemy.Bones.activeSelf && !enemy.Meshes[0].activeSelf);
		Assert.Equal(EnemyEnums.States.DEAD, enemy.State);
		Assert.Equal(1, MissionManager.totalKills);
		Assert.Empty(wave.enemyVisibleList);
		Assert.Equal("1/1", MenuManager.Instance.killsLabel.text);
		// A hit on a dead enemy must leave totalKills and enemyKilled at 1.
		enemy.getExplosionHit(50);
		Assert.Equal(1, MissionManager.totalKills);
		Assert.Equal(1, MissionManager.currentMission.enemyKilled);
		Runner.Run(4.9f);
		// Uses the Unity object bool conversion: still alive at 4.9 s, destroyed by 5.1 s.
		Assert.True(enemy);
		Runner.Run(0.2f);
		Assert.False(enemy);
	}

	/// <summary>A wanderer walks between destinations; a hit sends live enemies within 30 to the farthest hidden point, whose reaching is reported.</summary>
	[Fact]
	public void WanderAndEscape()
	{
		Arena(1, new Vector3(0, 0, 60));
		wave.isActive = true;
		// The shot enemy goes into this second wave. The escaper, in the first wave, is about 22.5
		// from it, inside 30, while the wanderer is about 64 away.
		EnemyWave other = Scene.Wave(area, 2);
		other.isActive = true;
		// The wall is 60 wide and 6 high across z -10. It stands between the points ahead and
		// those at z -22 and -52, and the escaper is expected at the farther one.
		GameObject wall = new GameObject("Wall");
		BoxCollider box = wall.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 3, -10);
		box.size = new Vector3(60, 6, 1);
		Vector3[] points = { new Vector3(-12, 0.5f, 60), new Vector3(12, 0.5f, 60), new Vector3(0, 0.5f, -22), new Vector3(0, 0.5f, -52) };
		foreach (Vector3 point in points)
			Scene.Destination(area, point);
		EnemyController wanderer = Enemy(new Vector3(0, 0, 60), s => s.StartingStance = EnemyEnums.States.WANDER);
		EnemyController escaper = Enemy(new Vector3(-4, 0, -25));
		wave = other;
		EnemyController shot = Enemy(new Vector3(4, 0, -4));
		// Compares on the ground plane within 2, since the points sit at y 0.5.
		Func<int, bool> wandererAt = i => Vector3.Distance(wanderer.transform.position, new Vector3(points[i].x, 0, points[i].z)) <= 2f;
		Until(() => wandererAt(0) || wandererAt(1), 12f);
		Assert.Equal(wanderer.walkingSpeed, wanderer.Agent.speed);
		int first = wandererAt(0) ? 0 : 1;
		// After reaching one wander point the wanderer must go on to the other.
		Until(() => wandererAt(1 - first), 20f);
		Assert.Equal(EnemyEnums.States.WANDER, wanderer.State);
		Scene.Shoot(shot, "Spine", 10);
		Assert.Equal(EnemyEnums.States.ESCAPE, escaper.State);
		Assert.Equal(3, escaper.GetComponent<MoveAround>().stateNo);
		Assert.Equal(EnemyEnums.States.WANDER, wanderer.State);
		Until(() => MissionManager.currentMission.numberOfEnemiesReachedDestination == 1, 12f);
		Assert.InRange(escaper.transform.position.z, -54f, -50f);
	}

	/// <summary>setDamage by mission (9 uses 2.5, 10 uses 3, 20 uses 2); outside mission 1 a strike costs the full damage.</summary>
	[Fact]
	public void DamageFollowsMissionNumber()
	{
		Arena(9, new Vector3(0, 0, 30));
		wave.isActive = true;
		int[] missions = { 9, 20, 10 };
		float[] damages = { 10, 8, 12 };
		// Enemies are spawned at z 60, 40 and 20. Mission factors 2.5, 2 and 3 times a base of 4
		// give 10, 8 and 12.
		for (int i = 0; i < 3; i++)
		{
			UserPrefs.currentMissionNo = missions[i];
			Assert.Equal(damages[i], Enemy(new Vector3(0, 0, 60 - 20 * i)).damage);
		}
		// At z 25 the nearest enemy is the mission-10 one at z 20. Its full 12 damage gives 100 -
		// 12 = 88.
		Scene.Player.transform.position = new Vector3(0, 1, 25);
		Until(() => PlayerHealth() < 100, 8f);
		Assert.Equal(88, PlayerHealth());
	}

	/// <summary>Health by type plus 30 per mission, the boss's 2% per mission, and the auto-fire factor.</summary>
	[Fact]
	public void HealthFollowsTypeMissionAndAutoFire()
	{
		Arena(5, new Vector3(0, 0, 30));
		Scene.StockEnemy(EnemyEnums.Name.BOSS_REPTILE, true);
		prefab.healthType = EnemyEnums.Health.MEDIUM;
		// For mission 5, MEDIUM health comes to 330.
		Assert.Equal(330, Enemy(new Vector3(0, 0, 40)).health.health);
		EnemyHealthManager boss = Enemy(new Vector3(4, 0, 40), null, EnemyEnums.Name.BOSS_REPTILE).health;
		Assert.Equal(19950, boss.MAX_HEALTH);
		// getHealth reports 8000, while health and MAX_HEALTH are both 19950.
		Assert.Equal(8000, boss.getHealth());
		Assert.Equal(19950, boss.health);
		PlayerDataController.Instance.playerData.autoFire = true;
		EnemyController tough = Enemy(new Vector3(-4, 0, 40));
		// The auto-fire factor is 1.5 on both current and maximum health: 330 × 1.5 = 495.
		Assert.Equal(495, tough.health.health);
		Assert.Equal(495, tough.health.MAX_HEALTH);
	}

	/// <summary>On the last bullet an enemy strikes no more.</summary>
	[Fact]
	public void LastBulletStopsStrikes()
	{
		Arena(1, Vector3.zero, false);
		Enemy(new Vector3(0, 0, 12));
		Until(() => PlayerHealth() < 100, 8f);
		MissionManager.LastBulletAnimation();
		Runner.Run(4f);
		// After LastBulletAnimation, 4 more seconds pass and the single strike taken earlier
		// remains the only one.
		Assert.Equal(96, PlayerHealth());
	}

	/// <summary>Explosion damage over 1000 on a boss is capped at 800; a leg shot gives a boss no crawl.</summary>
	[Fact]
	public void BossCapsExplosionsAndTakesNoLegShot()
	{
		Arena(1, Vector3.zero);
		Scene.StockEnemy(EnemyEnums.Name.BOSS_REPTILE, true);
		area.remainingWaves = 1;
		EnemyController boss = Enemy(new Vector3(0, 0, 12), null, EnemyEnums.Name.BOSS_REPTILE);
		Until(() => boss.State == EnemyEnums.States.ATTACK, 4f);
		// 5000 is over 1000, so it is cut to 800: 18390 goes to 17590.
		boss.getExplosionHit(5000);
		Assert.Equal(17590, boss.health.health);
		// Exactly 1000 is not over the limit and is taken in full: 17590 goes to 16590.
		boss.getExplosionHit(1000);
		Assert.Equal(16590, boss.health.health);
		// A leg shot on a boss gives BULLETHIT, and moveType stays RUNNER.
		Scene.Shoot(boss, "RLeg", 5000);
		Assert.Equal(EnemyEnums.States.BULLETHIT, boss.GetComponent<Attack>().state);
		Assert.Equal(EnemyEnums.MoveType.RUNNER, boss.moveType);
	}
}
