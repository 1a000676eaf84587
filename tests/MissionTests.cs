using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	static DoorManager doors;

	// Shell and level with area 1 at z 30 (next area 2 at z 80, where its arrow points) and a wave of n zombies behind door 2.
	static EnemyWave Level(int n, bool isObjective = true)
	{
		Scene.Shell();
		Scene.Level(isObjective);
		Scene.StockEnemy(EnemyEnums.Name.ZOMBIE);
		MiniMission area = Scene.Area(1, 2, new Vector3(0, 0, 30));
		MiniMission next = Scene.Make<MiniMission>("Area2", new Vector3(0, 0, 80), m => { m.MissionID = 2; m.autoOpenDoorsList = new int[0]; });
		area.areaController.miniMissions = area.zombiesController.miniMissions = new MiniMission[] { area, next };
		area.nextMissionDirection = next.gameObject;
		doors = Object.FindObjectOfType(typeof(DoorManager)) as DoorManager;
		EnemyWave wave = Scene.Wave(area, 2);
		for (int i = 0; i < n; i++)
			Scene.Spawn(wave, new Vector3(4 * i - 4, 0, 42));
		Runner.Run(1.2f);
		return wave;
	}

	static void Enter()
	{
		Scene.Player.transform.position = new Vector3(0, 1, 30);
		Runner.Step();
	}

	static bool Open(int id) => !doors.doors[id].activeSelf;

	static int Played(GameManager.SoundState sound) => SoundManager.Instance.GetComponent<AudioSource>().played.Count(c => c.name == sound.ToString());

	static int Active(EnemyWave wave) => wave.enemyVisibleList.Count(e => e.activeSelf);

	static EnemyController Hit(GameObject enemy, float damage = 1000)
	{
		EnemyController target = enemy.GetComponent<EnemyController>();
		Assert.Same(target, Scene.Shoot(target, "Spine", damage));
		return target;
	}

	static GameManager.GameState State => GameManager.Instance.GetCurrentGameState();

	/// Entering a live area opens its doors, brings its first wave in chunks, shows its dialogue and hides the arrow
	/// until the cleared area points it at the next one.
	[Fact]
	public void EnteringAreaOpensDoorsAndBringsFirstWave()
	{
		EnemyWave wave = Level(3);
		NavigationController navigation = wave.minimission.areaController.navigationController;
		Assert.True(navigation.enabled);
		Enter();
		Runner.Run(0.2f);
		Assert.True(Open(1) && Open(3) && !Open(2));
		Assert.Equal(2, Played(GameManager.SoundState.DOOR_OPEN));
		Assert.False(navigation.enabled);
		Assert.False(navigation.arrow.activeSelf);
		Assert.Null(navigation.currentCheckPoint);
		Assert.Equal(0, Active(wave));
		Runner.Run(1f);
		Assert.True(Open(2));
		Assert.Equal("Here they come!", MenuManager.Instance.instructionLabel.text);
		Assert.Equal(2, Active(wave));
		Runner.Run(1.8f);
		Assert.Equal(2, Active(wave));
		Runner.Run(0.2f);
		Assert.Equal(3, Active(wave));
		Assert.False(navigation.arrow.activeSelf);
		foreach (GameObject enemy in wave.enemyVisibleList.ToArray())
			Hit(enemy);
		Runner.Run(1.6f);
		Assert.True(navigation.arrow.activeSelf);
	}

	/// When a wave's last enemy dies the next wave comes, and its door opens after its timeToOpenDoor.
	[Fact]
	public void ClearedWaveBringsNextWaveAndItsDoor()
	{
		EnemyWave wave = Level(1);
		wave.minimission.autoOpenDoorsList = new int[0];
		EnemyWave second = Scene.Wave(wave.minimission, 3);
		second.timeToOpenDoor = 1.5f;
		Scene.Spawn(second, new Vector3(8, 0, 42));
		Enter();
		Runner.Run(1.2f);
		Hit(wave.enemyVisibleList[0]);
		Runner.Run(0.2f);
		Assert.Equal(1, Active(second));
		Assert.False(MissionManager.isMiniMissionComplete);
		Runner.Run(1.2f);
		Assert.False(Open(3));
		Runner.Run(0.2f);
		Assert.True(Open(3));
	}

	/// A cleared area shows its text and makes the next area live with the arrow on it, blinking below mission 5.
	[Fact]
	public void ClearedAreaHandsOnToNextArea()
	{
		EnemyWave wave = Level(1);
		MiniMission area = wave.minimission;
		GameObject next = area.nextMissionDirection;
		NavigationController navigation = area.areaController.navigationController;
		Enter();
		Runner.Run(1.2f);
		Hit(wave.enemyVisibleList[0]);
		Assert.Equal("Area 1 cleared", MenuManager.Instance.instructionLabel.text);
		Assert.True(MissionManager.isMiniMissionComplete);
		Assert.Same(next, area.areaController.currentMission);
		Assert.Same(next, area.zombiesController.currentMission);
		Assert.True(next.GetComponent<MiniMission>().isToActiveOnTrigger);
		Assert.Equal(next.transform.position, area.areaController.transform.position);
		Assert.True(navigation.enabled);
		Assert.Same(next.transform, navigation.currentCheckPoint);
		Assert.False(navigation.arrow.activeSelf);
		Assert.Equal(1, Played(GameManager.SoundState.ARROW_BLINK));
	}

	/// An empty area hands on to the next one 2 s after entry.
	[Fact]
	public void EmptyAreaHandsOnAfterTwoSeconds()
	{
		EnemyWave wave = Level(0);
		MiniMission area = wave.minimission;
		area.isEmpty = true;
		Enter();
		Runner.Run(1.9f);
		Assert.False(MissionManager.isMiniMissionComplete);
		Runner.Run(0.2f);
		Assert.True(MissionManager.isMiniMissionComplete);
		Assert.Equal("Area 1 cleared", MenuManager.Instance.instructionLabel.text);
		Assert.Same(area.nextMissionDirection, area.zombiesController.currentMission);
		Assert.Same(area.nextMissionDirection.transform, area.areaController.navigationController.currentCheckPoint);
	}

	/// The zombies controller's entry starts the front wave's on-ground enemies moving.
	[Fact]
	public void ZombiesControllerEntryStartsOnGroundEnemies()
	{
		EnemyWave wave = Level(0);
		Scene.Spawn(wave, new Vector3(0, 0, 42)).isOnGroundActive = true;
		Scene.Spawn(wave, new Vector3(4, 0, 42));
		Runner.Step();
		Enter();
		Runner.Run(0.1f);
		Assert.True(wave.enemyVisibleList[0].GetComponent<EnemyController>().isActive);
		Assert.False(wave.enemyVisibleList[1].GetComponent<EnemyController>().isActive);
	}

	/// Boss hits set the health bar, its quarter brings the next wave with the door after the wait, its death completes the level.
	[Fact]
	public void BossQuarterBringsWaveAndDeathCompletesLevel()
	{
		EnemyWave wave = Level(0);
		MiniMission area = wave.minimission;
		area.isBossMission = true;
		area.autoOpenDoorsList = new int[0];
		Scene.StockEnemy(EnemyEnums.Name.BOSS_REPTILE, true);
		Scene.Spawn(wave, new Vector3(0, 0, 44), EnemyEnums.Name.BOSS_REPTILE);
		EnemyWave minions = Scene.Wave(area, 3);
		minions.timeToOpenDoor = 1.5f;
		Scene.Spawn(minions, new Vector3(-8, 0, 42));
		Scene.Spawn(minions, new Vector3(8, 0, 42));
		Runner.Step();
		Enter();
		Runner.Run(1.2f);
		EnemyController boss = Hit(wave.enemyVisibleList[0], 5000);
		Assert.Equal(boss.health.health / boss.health.MAX_HEALTH, MenuManager.Instance.bossHealthBar.value);
		Runner.Run(0.2f);
		Assert.Equal(2, Active(minions));
		Runner.Run(1.2f);
		Assert.False(Open(3));
		Runner.Run(0.2f);
		Assert.True(Open(3));
		Hit(boss.gameObject, 100);
		Assert.Equal(boss.health.health / boss.health.MAX_HEALTH, MenuManager.Instance.bossHealthBar.value);
		Hit(boss.gameObject, 100000);
		Runner.Run(3.9f);
		Assert.NotEqual(GameManager.GameState.LEVELCOMPLETE, State);
		Runner.Run(0.2f);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
	}

	/// An objective mission whose kills reach the target turns the controls off, then completes with its sound, cash and experience.
	[Fact]
	public void ObjectiveMissionCompletesOnKillTarget()
	{
		EnemyWave wave = Level(2);
		Enter();
		Runner.Run(1.2f);
		Hit(wave.enemyVisibleList[0]);
		Assert.True(MenuManager.Instance.controls.activeSelf);
		Hit(wave.enemyVisibleList[0]);
		Assert.False(MenuManager.Instance.controls.activeSelf);
		Runner.Run(1.9f);
		Assert.NotEqual(GameManager.GameState.LEVELCOMPLETE, State);
		Runner.Run(0.2f);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
		Assert.Equal(1, Played(GameManager.SoundState.LEVELSUCCESSSOUND));
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.Equal(100, UserPrefs.experiencePoints);
	}

	/// Points reaching the target start the last bullet; its hit freezes the enemy, and endMission 3 s later plays the death and completes a non-objective mission, which its kills alone do not.
	[Fact]
	public void LastBulletFreezesEnemyThenEndMissionCompletes()
	{
		EnemyWave wave = Level(1, false);
		Mission mission = MissionManager.currentMission;
		mission.TotalEnemiesPointsToKill = 10;
		Enter();
		Runner.Run(1.2f);
		mission.LevelCompleteByPoints(6);
		Assert.False(MissionManager.LastBullet);
		mission.LevelCompleteByPoints(6);
		Assert.True(MissionManager.LastBullet);
		Assert.Equal(GameManager.GameState.LASTBULLETANIMATION, State);
		EnemyController enemy = Hit(wave.enemyVisibleList[0]);
		Animator animator = enemy.GetComponent<Animator>();
		Assert.Equal(0f, animator.speed);
		Runner.Run(2.9f);
		Assert.Equal(0f, animator.speed);
		Runner.Run(0.2f);
		Assert.NotEqual(0f, animator.speed);
		Assert.Equal("ZOMBIE", MenuManager.Instance.dinoInfoLabel.text);
		Runner.Run(1.8f);
		Assert.Equal(GameManager.GameState.LASTBULLETANIMATION, State);
		Runner.Run(0.2f);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
	}

	/// A level reached by both the kill target and the last bullet's endMission completes and pays once.
	[Fact]
	public void LevelCompletesOnlyOnce()
	{
		EnemyWave wave = Level(1);
		Enter();
		Runner.Run(1.2f);
		MissionManager.currentMission.LevelComplete();
		Assert.True(MissionManager.LastBullet);
		Hit(wave.enemyVisibleList[0]);
		Runner.Run(6f);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.Equal(1, Played(GameManager.SoundState.LEVELSUCCESSSOUND));
	}

	/// Three escapes within 2 s of the first set the failure reason; an escape after those 2 s starts the count again.
	[Fact]
	public void QuickEscapesSetFailureReason()
	{
		Scene.Shell();
		Scene.Level();
		Mission mission = MissionManager.currentMission;
		mission.enemyReached();
		Runner.Run(1f);
		mission.enemyReached();
		Runner.Run(1.5f);
		mission.enemyReached();
		Runner.Run(0.5f);
		mission.enemyReached();
		Assert.Null(MissionManager.missionFailedReason);
		Runner.Run(0.5f);
		mission.enemyReached();
		Assert.Equal("Enemies managed to escape", MissionManager.missionFailedReason);
	}

	/// The HUD shows kills against the target as enemies spawn and die.
	[Fact]
	public void HudShowsKillsAgainstTarget()
	{
		EnemyWave wave = Level(2);
		Assert.Equal("0/2", MenuManager.Instance.killsLabel.text);
		Enter();
		Runner.Run(1.2f);
		Hit(wave.enemyVisibleList[0]);
		Assert.Equal("1/2", MenuManager.Instance.killsLabel.text);
	}

	/// DoorManager ignores door ids with no door, so the area's later doors still open.
	[Fact]
	public void UnknownDoorIdsAreIgnored()
	{
		EnemyWave wave = Level(0);
		wave.minimission.doorId = 9;
		wave.minimission.autoOpenDoorsList = new int[] { 0, -1, 2 };
		Enter();
		Runner.Run(0.2f);
		Assert.True(Open(2) && !Open(1) && !Open(3));
		Assert.Equal(1, Played(GameManager.SoundState.DOOR_OPEN));
	}

	/// Wander picks are 10 to 80 away and avoid the previous picks, falling back to farther ones; escapes take hidden points over 50 away, not the last two.
	[Fact]
	public void DestinationsAvoidPreviousPicks()
	{
		EnemyWave wave = Level(0);
		MiniMission area = wave.minimission;
		Scene.Spawn(wave, new Vector3(100, 0, 0));
		Scene.Spawn(wave, new Vector3(-300, 0, 0));
		GameObject wall = new GameObject("Wall");
		BoxCollider box = wall.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 3, -10);
		box.size = new Vector3(40, 6, 1);
		Transform i3 = Scene.Destination(area, new Vector3(5, 0.5f, -30)).transform;
		Transform i1 = Scene.Destination(area, new Vector3(0, 0.5f, -60)).transform;
		Transform i2 = Scene.Destination(area, new Vector3(0, 0.5f, -70)).transform;
		Scene.Destination(area, new Vector3(0, 0.5f, 60));
		Transform d1 = Scene.Destination(area, new Vector3(100, 0.5f, 20)).transform;
		Transform d2 = Scene.Destination(area, new Vector3(100, 0.5f, -20)).transform;
		Scene.Destination(area, new Vector3(100, 0.5f, 5));
		Scene.Destination(area, new Vector3(-305, 0.5f, 0));
		Transform far = Scene.Destination(area, new Vector3(-300, 0.5f, 120)).transform;
		Runner.Step();
		Assert.Equal(new[] { i1, i2, i3, i1 }, new[] { area.getFarthestInvisiblePosition(), area.getFarthestInvisiblePosition(), area.getFarthestInvisiblePosition(), area.getFarthestInvisiblePosition() });
		EnemyController enemy = wave.enemyVisibleList[0].GetComponent<EnemyController>();
		Transform first = area.getEnemyDestination(enemy);
		Transform second = area.getEnemyDestination(enemy);
		Assert.NotSame(first, second);
		Assert.Contains(first, new[] { d1, d2 });
		Assert.Contains(second, new[] { d1, d2 });
		Assert.Same(d1, area.getEnemyDestination(enemy));
		Assert.Same(far, area.getEnemyDestination(wave.enemyVisibleList[1].GetComponent<EnemyController>()));
	}
}
