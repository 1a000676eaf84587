using UnityEngine;

/// <summary>
/// Each mission is an object of this class.
/// Defines the parameters of the mission.
/// </summary>
namespace MissionControler
{
	/// <summary>
	/// Plain settings record for one level; Mission reads and writes it through its properties.
	/// </summary>
	public class MissionInfo
	{

		public int totalEnemiesToKill;
		public int totalEnemiesPointsToKill;
		public int totalEnemiesOnMap;
		public int maxEnemiesActive;
		public int totalStandaloneEnemies;					// The number of enemies which will not respawn
		public MissionType missionType;
		public MISSION_DIFFICULTY mission_difficulty;
		public int totalTime;
		public string name;
		public string missionImage;							//  Path to the mission image(not in use)
		public bool isNavigationActive;
		public MissionTime time;
		public bool successUponTimeEnd;

		public PlayerPosition position;
		
		public int gold;
		public int cashToEarn;
		public int energyToConsume;
		/// <summary>
		/// Set by the constructor, but Mission exposes no property for it.
		/// </summary>
		public int xpToEarn;
		public GunType guntype;
		public int[] recommendedItems;
		public EnemyFireRateLevel fireRate;
		public EnemyStartingStance enemyStartingStance;
		
		public bool isObjective;							// Used in bomb diffusion missions
		//Bomb diffusion and responder missioins
		public bool isBombDiffusionMission;
		public bool isCivilianRescueLevel;
		
		public string missionDescription;
		
		/// <summary>
		/// Filled from the dinoNames constructor argument.
		/// </summary>
		public EnemyEnums.Name[] DinoNames;
		
		public string[] Targets;							// Used in bomb diffusion missions
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MissionControler.MissionInfo"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="totalTime">Total time.</param>
		/// <param name="type">Type.</param>
		/// <param name="fireRateLevel">Fire rate level.</param>
		/// <param name="isNavigationActive">If set to <c>true</c> is navigation active.</param>
		/// <param name="time">Time.</param>
		/// <param name="successUponTimeEnd">If set to <c>true</c> success upon time end.</param>
		/// <param name="gold">Gold. (Not in use)</param>
		/// <param name="cashToEarn">Cash to earn.</param>
		/// <param name="energyToConsume">Energy to consume.</param>
		/// <param name="recommendedWeapons">Recommended weapons. (Not in use))</param>
		/// <param name="xpToEarn">Xp to earn.</param>
		/// <param name="image">Image.</param>
		/// <param name="isObjective">If set to <c>true</c> this is an objective mission</param>
		/// <param name="missionDescription">Mission description.</param>
		/// <param name="mission_difficulty">Mission_difficulty.</param>
		/// <param name="dinoNames">Array of all dino names of type EnemyEnums.Name</param>
		/// <param name="targets">Targets.</param>
		public MissionInfo (string name, int totalTime, MissionType type, EnemyFireRateLevel fireRateLevel, bool isNavigationActive, MissionTime time, bool successUponTimeEnd, int gold, int cashToEarn, int energyToConsume, int[] recommendedWeapons, int xpToEarn, string image, bool isObjective, string missionDescription, MISSION_DIFFICULTY mission_difficulty, EnemyEnums.Name[] dinoNames, string[] targets)
		{
			this.name = name;
			this.totalTime = totalTime;
			this.missionType = type;
			this.isNavigationActive = isNavigationActive;
			this.time = time;
			this.successUponTimeEnd = successUponTimeEnd;
			this.gold = gold;
			this.cashToEarn = cashToEarn;
			this.energyToConsume = energyToConsume;
			this.recommendedItems = recommendedWeapons;
			this.xpToEarn = xpToEarn;
			this.missionImage = image;
			
			this.fireRate = fireRateLevel;
			
			this.missionDescription = missionDescription;
			
			this.mission_difficulty = mission_difficulty;
			this.isObjective = isObjective;
			
			this.DinoNames = dinoNames;
			
			this.Targets = targets;
		}
	}
}
