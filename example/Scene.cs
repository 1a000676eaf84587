using System;
using UnityEngine;

/// <summary>
/// Builds in code what Unity would load from the game's scene and prefabs: the game shell and HUD,
/// the level (mission, mode, doors, player, floor), mission areas with their waves and spawn
/// points, and the enemy prefab stocked in Resources. Art and sounds are blank placeholders.
/// </summary>
public static class Scene
{
	public static GameObject Player;

	/// <summary>
	/// Adds T to a new object while it is inactive, lets setup fill the fields the scene would set,
	/// then activates it, so Awake sees them as it would in a loaded scene.
	/// </summary>
	public static T Make<T>(string name, Vector3 position, Action<T> setup = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = position;
		T component = go.AddComponent<T>();
		if (setup != null)
			setup(component);
		go.SetActive(true);
		return component;
	}

	static T Child<T>(GameObject parent, string name, Vector3 localPosition) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		go.transform.localPosition = localPosition;
		return go.AddComponent<T>();
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool isTrigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}

	/// <summary>
	/// A fresh scene with fresh player prefs, blank sound clips, the GameManager and the MenuManager
	/// with its HUD widgets (the blood and head shot sprites hidden).
	/// </summary>
	public static MenuManager Shell()
	{
		Runner.Reset();
		PlayerPrefs.DeleteAll();
		UserPrefs.Load();
		foreach (GameManager.SoundState sound in Enum.GetValues(typeof(GameManager.SoundState)))
			Resources.Stock("Sounds/" + sound, new AudioClip(sound.ToString()));
		Make<GameManager>("GameManager", Vector3.zero);
		return Make<MenuManager>("MenuManager", Vector3.zero, menu =>
		{
			menu.instructionLabel = Child<UILabel>(menu.gameObject, "InstructionLabel", Vector3.zero);
			menu.killsLabel = Child<UILabel>(menu.gameObject, "KillsLabel", Vector3.zero);
			menu.dinoInfoLabel = Child<UILabel>(menu.gameObject, "DinoInfoLabel", Vector3.zero);
			menu.bossHealthBar = Child<UISlider>(menu.gameObject, "BossHealthBar", Vector3.zero);
			menu.bloodSprites = new UISprite[] { Child<UISprite>(menu.gameObject, "BloodLeft", Vector3.zero), Child<UISprite>(menu.gameObject, "BloodRight", Vector3.zero) };
			menu.headShotSprite = Child<UISprite>(menu.gameObject, "HeadShot", Vector3.zero);
			menu.controls = Child<Transform>(menu.gameObject, "Controls", Vector3.zero).gameObject;
			menu.deactivateBloodSprites();
			menu.headShotSprite.enabled = false;
		});
	}

	/// <summary>
	/// The level: MissionManager, DoorManager with doors 1 to 3, ModeController, the player tagged
	/// "Player" (collider, damage handler, camera) and the floor tagged "Floor". Returns the player.
	/// </summary>
	public static GameObject Level(bool isObjective = true)
	{
		Make<MissionManager>("MissionManager", Vector3.zero, mission => mission.isObjective = isObjective);
		Make<DoorManager>("DoorManager", Vector3.zero, doors => doors.doors = new GameObject[] { null, new GameObject("Door1"), new GameObject("Door2"), new GameObject("Door3") });
		Player = new GameObject("Player");
		Player.tag = "Player";
		Player.transform.position = new Vector3(0, 1, 0);
		Box(Player, Vector3.zero, new Vector3(1, 2, 1));
		Player.AddComponent<vp_DamageHandler>();
		Transform view = Child<Transform>(Player, "Camera", new Vector3(0, 0.6f, 0));
		Make<ModeController>("ModeController", Vector3.zero, mode => { mode.player = Player; mode.playerCamera = view; });
		GameObject floor = new GameObject("Floor");
		floor.tag = "Floor";
		Box(floor, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		return Player;
	}

	/// <summary>
	/// Stocks the enemy prefab under its name: hit colliders tagged Head, Spine, RLeg and LLeg on
	/// the animated bones, an inactive ragdoll whose bones are boneTags, a raycast point, an
	/// Animator, a NavMeshAgent, a Rigidbody and an AudioSource.
	/// </summary>
	public static EnemyController StockEnemy(EnemyEnums.Name name, bool isBoss = false)
	{
		GameObject enemy = new GameObject(name.ToString());
		enemy.SetActive(false);
		enemy.tag = "Enemy";
		GameObject bones = Child<Transform>(enemy, "Bones", Vector3.zero).gameObject;
		Box(Child<Transform>(bones, "Head", new Vector3(0, 1.7f, 0)).gameObject, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f)).gameObject.tag = "Head";
		Box(Child<Transform>(bones, "Spine", new Vector3(0, 1f, 0)).gameObject, Vector3.zero, new Vector3(0.8f, 0.8f, 0.6f)).gameObject.tag = "Spine";
		Box(Child<Transform>(bones, "RLeg", new Vector3(0.2f, 0.3f, 0)).gameObject, Vector3.zero, new Vector3(0.3f, 0.6f, 0.3f)).gameObject.tag = "RLeg";
		Box(Child<Transform>(bones, "LLeg", new Vector3(-0.2f, 0.3f, 0)).gameObject, Vector3.zero, new Vector3(0.3f, 0.6f, 0.3f)).gameObject.tag = "LLeg";
		GameObject ragdoll = Child<Transform>(enemy, "Ragdoll", Vector3.zero).gameObject;
		Rigidbody[] boneTags = new Rigidbody[4];
		for (int i = 0; i < 4; i++)
			boneTags[i] = Child<Rigidbody>(ragdoll, "RagdollBone" + i, bones.transform.GetChild(i).localPosition);
		ragdoll.SetActive(false);
		enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<Rigidbody>();
		EnemyController controller = enemy.AddComponent<EnemyController>();
		controller.soundSource = enemy.AddComponent<AudioSource>();
		controller.hitSound = new AudioClip("hit");
		controller.deathSound = new AudioClip("death");
		controller.attackSound = new AudioClip("attack");
		controller.moanSound = new AudioClip("moan");
		controller.Bones = bones;
		controller.ragdoll = ragdoll;
		controller.Meshes = new GameObject[] { Child<SkinnedMeshRenderer>(enemy, "Mesh", Vector3.zero).gameObject };
		controller.boneTags = boneTags;
		controller.enemyRaycastPoint = Child<Transform>(enemy, "RaycastPoint", new Vector3(0, 1.2f, 0)).gameObject;
		controller.isBoss = isBoss;
		controller.healthType = isBoss ? EnemyEnums.Health.BOSS : EnemyEnums.Health.LOWEST;
		controller.moveType = EnemyEnums.MoveType.RUNNER;
		controller.runningSpeed = 3f;
		controller.walkingSpeed = 1.5f;
		controller.EnemyAttackDistance = 2.5f;
		controller.DamageInvokeTime = 0.5f;
		Resources.Stock(name.ToString(), enemy);
		return controller;
	}

	/// <summary>
	/// A mission area with its MiniMission, and the AreaController and ZombiesController (each with
	/// its trigger on layer 2, "Ignore Raycast") and the navigation arrow that lead to it.
	/// </summary>
	public static MiniMission Area(int id, int nextId, Vector3 position)
	{
		MiniMission area = Make<MiniMission>("Area" + id, position, mission =>
		{
			mission.MissionID = id;
			mission.NextMissionID = nextId;
			mission.showText = true;
			mission.MiniMissionCompleteText = "Area " + id + " cleared";
			mission.isDialogue = true;
			mission.Dialogue = "Here they come!";
			mission.autoOpenDoorsList = new int[] { 3 };
		});
		area.firstMissionDirection = area.gameObject;
		NavigationController navigation = Make<NavigationController>("Navigation", Vector3.zero, nav => nav.arrow = Child<Transform>(nav.gameObject, "Arrow", Vector3.zero).gameObject);
		area.areaController = Make<AreaController>("AreaController", position, controller =>
		{
			controller.currentMissionID = id;
			controller.miniMissions = new MiniMission[] { area };
			controller.navigationController = navigation;
			controller.gameObject.layer = 2;
			Box(controller.gameObject, Vector3.zero, new Vector3(20, 6, 20), true);
		});
		area.zombiesController = Make<ZombiesController>("ZombiesController", position, controller =>
		{
			controller.currentMissionID = id;
			controller.miniMissions = new MiniMission[] { area };
			controller.gameObject.layer = 2;
			Box(controller.gameObject, Vector3.zero, new Vector3(20, 6, 20), true);
		});
		return area;
	}

	/// <summary>
	/// A wave of the area, behind door doorID, coming in chunks of chunkCount.
	/// </summary>
	public static EnemyWave Wave(MiniMission area, int doorID, int chunkCount = 2)
	{
		return Make<EnemyWave>("Wave", area.transform.position, wave =>
		{
			wave.minimission = area;
			wave.doorID = doorID;
			wave.timeToOpenDoor = 1f;
			wave.chunkCount = chunkCount;
			wave.timeToAcivateNext = 2f;
		});
	}

	/// <summary>
	/// An enemy spawn point of the wave.
	/// </summary>
	public static EnemySelfCreator Spawn(EnemyWave wave, Vector3 position, EnemyEnums.Name name = EnemyEnums.Name.ZOMBIE)
	{
		return Make<EnemySelfCreator>("Spawn", position, creator =>
		{
			creator.dinosaurName = name;
			creator.enemyWave = wave;
		});
	}

	/// <summary>
	/// A point enemies wander or escape to, with its collider on layer 2 where
	/// MiniMission.getEnemyDestination looks for it.
	/// </summary>
	public static EnemyDestination Destination(MiniMission area, Vector3 position)
	{
		return Make<EnemyDestination>("Destination", position, destination =>
		{
			destination.miniMission = area;
			destination.gameObject.layer = 2;
			Box(destination.gameObject, Vector3.zero, new Vector3(1, 1, 1));
		});
	}

	/// <summary>
	/// The example's scene: one area at z 30 with a wave of three zombies behind door 2, a point
	/// the enemies can wander to and one hidden behind a wall.
	/// </summary>
	public static MiniMission Build()
	{
		Shell();
		Level();
		StockEnemy(EnemyEnums.Name.ZOMBIE);
		MiniMission area = Area(1, 2, new Vector3(0, 0, 30));
		EnemyWave wave = Wave(area, 2);
		Spawn(wave, new Vector3(-4, 0, 42));
		Spawn(wave, new Vector3(0, 0, 44));
		Spawn(wave, new Vector3(4, 0, 42));
		Box(new GameObject("Wall"), new Vector3(0, 3, 70), new Vector3(40, 6, 1));
		Destination(area, new Vector3(10, 0.5f, 50));
		Destination(area, new Vector3(0, 0.5f, 80));
		return area;
	}

	/// <summary>
	/// Shoots as the player would: a Linecast from the player's view to the named part of the
	/// enemy, then getHit on whichever enemy the line struck first. Returns that enemy, or null.
	/// </summary>
	public static EnemyController Shoot(EnemyController target, string part, float damage)
	{
		Vector3 from = Player.transform.GetChild(0).position;
		Vector3 to = target.Bones.transform.Find(part).position;
		RaycastHit hit;
		if (!Physics.Linecast(from, to, out hit))
			return null;
		Transform struck = hit.collider.transform;
		while (struck && !struck.GetComponent<EnemyController>())
			struck = struck.parent;
		if (!struck)
			return null;
		EnemyController enemy = struck.GetComponent<EnemyController>();
		enemy.getHit(hit, damage, new Ray(from, to - from));
		return enemy;
	}
}
