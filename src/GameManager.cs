/*
 * Acts as the single shared controller for screen flow, sound cues, currency changes and in-app
 * purchase handling. A state change records the old and new GameState, asks MenuManager to clear
 * and switch screens, and triggers an ad check. Sound changes store a SoundState before asking
 * SoundManager to play. Purchases come back through PurchaseProductResult, which logs analytics,
 * then credits gold or coins by product id and notifies MenuManager. Currency methods write to
 * UserPrefs or PlayerDataController and save right away, except the item adders near the end of
 * that region, which call no Save.
 */
using UnityEngine;
using System.Collections;
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        MAINMENU,
        PAUSED,
        GAMEPLAY,
        RATEUS,
        STORE,
        LEVELCOMPLETE,
        LEVELFAIL,
        LEVELSETTINGS,
        LEVELEXIT,
        THANKYOU,
        LOADING,
        MISSIONSSCREEN,
        WEAPONSCREEN,
        MISSIONDETAILSCREEN,
        REFILLENERGY,
        UNLOCKMISSION,
        OUTOFSKULLS,
        OUTOFCASH,
        BUYWEAPON,
        LASTBULLETANIMATION,
        LASTGERNADEANIMATION,
        UNLOCKALLMISSIONS,
        UNLOCKALLWEAPONS,
        LEVELUP,
        BANKSCREEN,
        INVENTORYSCREEN,
        LOCKEDMISSION,
        RESURRECT,
        BUYEQUIPMENT,
        SETTINGS,
        MISSIONSTART,
        BUYPACKAGE,
        BUYCASH,
        REWARDEDVIDEO,
        NOREWARD,
        ENVIRONEMNTS,
        UNLOCK_EPISODE,
        GAMECOMPLETE,
        QUERY_INVENTRY,
        UNLOCK_ALL_EPISODES,
		REVIVE
    }
    public enum SoundState
    {
        BUTTONCLICKSOUND,
        LEVELFAILSOUND,
        LEVELSUCCESSSOUND,
        POPUPSOUND,
        MUTESOUND,
        UNMUTESOUND,
        MUTEMUSIC,
        UNMUTEMUSIC,
        IAPSUCCESSSOUND,
        ENEMYHITSOUND,
        FEMALEZOMBIEHITSOUND,
        ENEMYDEATHSOUND,
        FEMALEZOMBIEDEATHSOUND,
        PLAYERDEATHSOUND,
        CIVILIANSHOUTSOUND,
        EXPLOSIONSOUND,
        SNIPERFIRESOUND,
        RIFLEFIRESOUND,
        GUNRELOADSOUND,
        LEVELLOADINGCOMPLETE,
        MAINMENU,
        TIMEENDING,
        HELICOPTERSOUND,
        GAMEPLAYSOUND,
        MENUSSOUND,
        AMBULANCESOUND,
        REFILLENERGY,
        ALARM,
        LEVELUP,
        ENEMYSNIPERFIRE,
        ENEMYASSUALTFIRE1,
        ENEMYASSUALTFIRE2,
        NONE,  // Dont Play Any Sound For That Perticuler Change
        HEARTBEAT,
        TYPEWRITERSHORT,
        TYPEWRITERLONG,
        SLOW_WALK,
        WALK,
        RUN,
        IDLE,
        OBJECTIVE_COMPLETE,
        ARROW_BLINK,
        GLASS_BREAKING_SOUND,
        LAST_ENEMY_DEATH_SOUND,
        BEEP_SOUND,
        PLAYER_HIT,
		COINS_PICK,
		SHOT_GUN_RELOAD_SOUND,
		DOOR_OPEN
    }

    public delegate void StateHandler(GameState state);
    public event StateHandler OnStateChange;
	public Package [] Packages;
	public Package currentPackage;
    /// <summary>
    /// Normally holds the state that was current before the last change, but ChangeState puts it
    /// back to its earlier value when moving between two non-major screens.
    /// </summary>
    private GameState previousGameState;
    private GameState currentGameState;
    private SoundState currentSoundState;   
	public int RateUsCount;
	/// <summary>
	/// Starts true and is cleared on the first Start, so loading preferences and logging the launch
	/// event happen only once per instance.
	/// </summary>
	private bool gameLaunch=true;
	// Use this for initialization
	void Start ()
    {
		
		// UserPrefs.Load is wrapped in a try with an empty catch, so a failed load is ignored and
		// the game goes on with whatever values UserPrefs already holds.
		if (gameLaunch) {
	
	
			gameLaunch = false;

			try 
			{
				// Loading User Preferences.
				UserPrefs.Load();
	
			} 
			catch(System.Exception)
			{
			}
	
			GAManager.Instance.LogDesignEvent("GameLaunch:Splash"); 
	
		}
        // Runs on every Start, not only the first one, so any Start always lands on the main menu.
        ChangeState(GameState.MAINMENU);


    }

	IEnumerator loadUserPrefs(){
		yield return new WaitForSeconds(0.01f);
		UserPrefs.Load();
	}
	
    // Update is called once per frame
    void Update () {
	    	
    }
	
public static bool isGameOver=false;
	#region GetSets
	public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }

    public void SetPreviousGameState(GameState state)
    {
        previousGameState = state;
    }

    public SoundState GetSoundState()
    {
        return currentSoundState;
    }

    /// <summary>
    /// Does the same as the private SetGameState but is public. It changes only the stored states:
    /// no menu switch, no ad and no sound, which callers such as SubtarctSkulls rely on when they
    /// open a screen themselves.
    /// </summary>
    public void SetCurrentGameState(GameState state)
    {
        previousGameState = currentGameState;
        currentGameState = state;
    }

    private void SetGameState(GameState state)
    {
        previousGameState = currentGameState;
        currentGameState = state;
    }

    private void SetSoundState(SoundState state)
    {

		currentSoundState = state;


    }
	#endregion

    /// <summary>
    /// Snapshots both states before anything changes, because SetGameState overwrites them and the
    /// final check needs the state being left.
    /// </summary>
    public void ChangeState(GameState state)
    {
		GameState prevState = previousGameState;
		GameState currState = currentGameState;
		// Clearing screens happens before the state is stored and before SwitchMenu, so the new
		// menu is opened on a screen stack that has already been cleared.
		MenuManager.Instance.destroysAllScreensIfMajor(state);
		SetGameState(state);

		AdsManager.Instance.DisplayAd();
		
		// Entering the missions screen also runs the sound overload with NONE, which stores NONE
		// as the sound state and calls PlaySound.
		if(currentGameState==GameState.MISSIONSSCREEN)
		{
			ChangeState (SoundState.NONE);
		}
		MenuManager.Instance.SwitchMenu(state);
		// When both the state being left and the one entered are non-major screens, the previous
		// state is restored to its value before this call. For example, going from MAINMENU to a
		// popup A and then to a popup B leaves previous as MAINMENU rather than A, so backing out
		// returns past the popups.
		if (!MenuManager.Instance.isMajorScreen (currState) && !MenuManager.Instance.isMajorScreen (state)) {
			previousGameState=prevState;
		}


    }
	/// <summary>
	/// Change Sound State
	/// </summary>
	/// <param name="soundState">Sound state.</param>
	public void ChangeState(SoundState soundState)
	{
		// PlaySound takes no argument, so the sound state has to be stored first. The stored value
		// is what GetSoundState returns.
		SetSoundState(soundState);
		SoundManager.Instance.PlaySound();
	}
	/// <summary>
	/// Change Game State and Scereens According.
	/// </summary>
	/// <param name="soundState">Sound state.</param>
	/// <param name="gameState">Game state.</param>
	public void ChangeState(SoundState soundState,GameState gameState)
	{
		// While ModeController.levelCompleteMenu is set, a request for LEVELCOMPLETE is dropped
		// entirely: no sound is stored or played and no screen changes. Other target states pass
		// through.
		if (ModeController.levelCompleteMenu && gameState == GameState.LEVELCOMPLETE) {
			return;		
					}
		// The sound is stored before the state change. If the target is MISSIONSSCREEN,
		// ChangeState overwrites it with NONE, so the PlaySound below runs with NONE rather than
		// the sound passed in.
		SetSoundState(soundState);
		ChangeState(gameState);
		SoundManager.Instance.PlaySound();
	}

    #region IAP
	/// <summary>
	///  invokes when user want tp make purchase.
	/// </summary>
	/// <param name="packageName">Package name.</param>
    public void PurchasePackage(string packageName)
    {
        StoreManager.Instance.PurchasePackage(packageName);
    }
	/// <summary>
	/// Invokes when user want to make purchase
	/// </summary>
	/// <param name="packageNo">Package no.</param>
	public void PurchasePackage(int packageNo)
	{
		StoreManager.Instance.PurchasePackage(packageNo);
	}

    public void Restore()
    {
       StoreManager.Instance.RestoreCompletedTransactions();
	
     }

    #endregion

    #region Google

    public void ShowLeaderBoard()
    {
    }

    public void GoogleSignIn()
    {
    }

    public void ShowAchievements()
    {
    }

    public void SubmitScore(long experiencePoints)
    {
    }

    public void SubmitAchievement()
    {
    }

    #endregion

    #region AddResources

    public void AddCoins(int coins)
    {
     
		// Coins and gold go through PlayerDataController and its Save. SubtractCoins and
		// SubtractCash below change UserPrefs.totalCash instead.
		PlayerDataController.Instance.playerData.setPlayerCash(coins);
		PlayerDataController.Instance.Save ();
    }

	public void AddGold(int gold)
	{
    PlayerDataController.Instance.playerData.setPlayerGold(gold);
	PlayerDataController.Instance.Save ();
	}

    public void SubtractCoins(int coins)
    {
		
        // No lower-bound check: the amount is taken off even if it exceeds the balance.
        UserPrefs.totalCash -= coins;
        UserPrefs.Save();
    }

    public void AddSkulls(int skulls)
    {
        UserPrefs.totalSkulls += skulls;
        UserPrefs.Save();
    }

    /// <summary>
    /// Returns false and deducts nothing when the cost exceeds the balance. In that case it records
    /// OUTOFSKULLS without a menu switch and instantiates the out-of-skulls prefab directly from
    /// Resources. A cost equal to the balance succeeds and leaves zero.
    /// </summary>
    public bool SubtarctSkulls(int skulls)
    {  
        if (skulls > UserPrefs.totalSkulls)
        {
            GameManager.Instance.SetCurrentGameState(GameManager.GameState.OUTOFSKULLS);
            Instantiate(Resources.Load("Menus_/OutOfSkullsScreen"));
            return false;
        }
        UserPrefs.totalSkulls -= skulls;
        UserPrefs.Save();
        return true;
    }

    public bool SubtractEnergy(int energy)
    {
        
        // Fails the same way as SubtarctSkulls, opening the refill-energy prefab instead. Energy
        // equal to the cost is allowed.
        if (energy > UserPrefs.userEnergy)
        {
            GameManager.Instance.SetCurrentGameState(GameManager.GameState.REFILLENERGY);
            Instantiate(Resources.Load("Menus_/RefillEnergyScreen"));
            return false;
        }
        UserPrefs.userEnergy -= energy;
        // The refill time grows with the missing energy from 100. For example, energy 80 after the
        // deduction gives (100 − 80) × 120 = 2400.
        UserPrefs.timeToRefill = (100f - UserPrefs.userEnergy) * 120f;
        UserPrefs.Save();
        return true;
    }

    public bool SubtractCash(int cash)
    { 
        if (cash > UserPrefs.totalCash)
        {

			// On too little cash it goes back to the previous state with a click sound, through
			// the full ChangeState path, and returns false without touching the balance.
			GameManager.Instance.ChangeState(SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
            return false;
        }
        UserPrefs.totalCash -= cash;
        UserPrefs.Save();
        return true;
    }



    public void AddWeapon(int weaponNo)
    {

        // Appends the weapon at the next free slot and bumps the count. Numbers already reported
        // as unlocked are skipped, so repeat calls add nothing.
        if (!StoreMenuStatus.IsWeaponUnlocked(weaponNo))
        {
            UserPrefs.unlockedWeapons[UserPrefs.unlockedWeaponsCount] = weaponNo;
            UserPrefs.unlockedWeaponsCount++;

        }

    }

    /// <summary>
    /// This setter and the three adders below change UserPrefs in memory only and call no Save, so
    /// the values persist only once something else saves UserPrefs.
    /// </summary>
    public void SetArmor(int armorNo)
    {
        
            UserPrefs.currentShieldType = armorNo;
       
    }

    public void AddGrenades(int grenades)
    {
        
        UserPrefs.totalGernades += grenades;
        
    }

    public void AddHealthKits(int healthKits)
    {
     
        UserPrefs.totalHealthKits += healthKits;
        
    }

    public void AddFreezers(int freezers)
    {
        
        UserPrefs.timeFreezers += freezers;
        
    }
    #endregion

    #region InApp Purchase

    public void PurchaseProductResult(string package, bool result, string purchaseData, string signature)
    {
		// Analytics runs first and swallows its own exceptions, so a logging failure cannot stop
		// the crediting below.
		LogGAEvent(package, result, purchaseData, signature);
        if (result)
        {

            SetSoundState(SoundState.IAPSUCCESSSOUND);
            SoundManager.Instance.PlaySound();
            
            // Both flags are set for any successful result, including a product id that matches
            // none of the branches and so credits nothing.
            UserPrefs.isCoinsPurchsed = true;
            UserPrefs.isIgnoreAds = true;
            // Ids are compared by exact string equality, so each one here must match its
            // counterpart in GetPackagePrice character for character. Ids ending in gold credit
            // through AddGold, and those ending in coins through AddCoins.
            if (package == "com.brilaro.infectedhouse.zombieshooting.100gold")
            {
                AddGold(100);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.250gold")
            {

                AddGold(250);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.650gold")
            {

                AddGold(650);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting3000gold")
            {
                AddGold(3000);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.9000gold")
            {
                
                AddGold(9000);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.20000gold")
            {
                AddGold(20000);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.100000coins")
            {

                AddCoins(100000);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.250000coins")
            {
                AddCoins(250000);
    
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.650000coins")
            {

                AddCoins(650000);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.2700000coins")
            {
                AddCoins(2700000);
            
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.8100000coins")
            {
                AddCoins(8100000);
            }
            else if (package == "com.brilaro.infectedhouse.zombieshooting.18000000coins")
            {
                AddCoins(18000000);
   
            }
			Debug.Log("menu purchase prodcut result "+result);
			// MenuManager is told only about successful purchases. A failed result stops after
			// logging.
			MenuManager.Instance.PurchaseProductResult(package,result);
        }
    }

    void LogGAEvent(string package, bool result, string purchaseData, string signature)
    {

        try

        {

            if (result)
            {
                // Only successful purchases reach the business event, with the value from
                // GetPackagePrice and the currency code USD. An unlisted id logs a value of 0.
                GAManager.Instance.LogBusinessEvent(GetPackagePrice(package),"USD",package, purchaseData, signature);
            }
            else
            {
            
			}
        }
        catch (System.Exception)
        { }

    }

    void LogTapStreamEvent(string package, bool result)
    {
    }

    /// <summary>
    /// Maps a product id to the value logged for it, or 0 for an unknown id. It also lists bundle
    /// ids that PurchaseProductResult does not credit.
    /// </summary>
    public int GetPackagePrice(string package)

    {

        int price = 0;
        if (package == "com.brilaro.infectedhouse.zombieshooting.100gold")
        {
            price = 99;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.250gold")
        {

            price = 199;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.650gold")
        {

            price = 499;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting3000gold")
        {
            price = 1999;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.9000gold")
        {

            price = 4599;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.20000gold")
        {
            price = 8499;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.100000coins")
        {

            price = 99;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.250000coins")
        {
            price = 199;

        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.650000coins")
        {

            price = 499;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.2700000coins")
        {
            price = 1899;

        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.8100000coins")
        {
            price = 4599;
        }
        else if (package == "com.brilaro.infectedhouse.zombieshooting.18000000coins")
        {
            price = 8499;

        }

		else if (package == "com.mos.vgp8.cashgoldbundle")
		{
			price = 999;
			
		}
		else if (package == "com.mos.vgp1.weaponbundle1")
		{
			price = 499;
			
		}
		else if (package == "com.mos.vgp2.weaponbundle2")
		{
			price = 699;
			
		}
		else if (package == "com.mos.vgp3.weaponbundle3")
		{
			price = 199;

		}
		else if (package == "com.mos.vgp4.weaponbundle4")
		{
			price = 199;
			
		}
		else if (package == "com.mos.vgp5.weaponbundle5")
		{
			price = 99;			
		}


       
        return price;
    }

	/// <summary>
	/// Numbers 1–6 give the same values as the six gold ids in listed order, and 7–12 those of the
	/// six coin ids. For example, 4 gives 1999, like the 3000gold id. Anything outside 1–12 gives
	/// 0.
	/// </summary>
	public int GetPackagePrice(int packageNo)

	{
		
		int price = 0;
		if (packageNo==1)
		{
			price = 99;
		}
		else if (packageNo==2)
		{
			
			price = 199;
		}
		else if (packageNo==3)
		{
			
			price = 499;
		}
		else if (packageNo==4)
		{
			price = 1999;
		}
		else if (packageNo==5)
		{
			
			price = 4599;
		}
		else if (packageNo==6)
		{
			price = 8499;
		}
		else if (packageNo==7)
		{
			
			price = 99;
		}
		else if (packageNo==8)
		{
			price = 199;
			
		}
		else if (packageNo==9)
		{
			
			price = 499;
		}
		else if (packageNo==10)
		{
			price = 1899;
			
		}
		else if (packageNo==11)
		{
			price = 4599;
		}
		else if (packageNo==12)
		{
			price = 8499;
			
		}
		return price;
	}
	/// <summary>
	/// Uses the same numbering as GetPackagePrice(int): 1–6 are the gold amounts and 7–12 the coin
	/// amounts. For example, 10 gives 2700000. Out-of-range numbers give 0.
	/// </summary>
	public int GetPackageAmount(int packageNo)
	
	{
		
		int amount = 0;
		if (packageNo==1)
		{
			amount = 100;
		}
		else if (packageNo==2)
		{
			
			amount = 250;
		}
		else if (packageNo==3)
		{
			
			amount = 650;
		}
		else if (packageNo==4)
		{
			amount = 3000;
		}
		else if (packageNo==5)
		{
			
			amount = 9000;
		}
		else if (packageNo==6)
		{
			amount = 20000;
		}
		else if (packageNo==7)
		{
			
			amount = 100000;
		}
		else if (packageNo==8)
		{
			amount = 250000;
			
		}
		else if (packageNo==9)
		{
			
			amount = 650000;
		}
		else if (packageNo==10)
		{
			amount = 2700000;
			
		}
		else if (packageNo==11)
		{
			amount = 8100000;
		}
		else if (packageNo==12)
		{
			amount = 18000000;
			
		}
		return amount;
	}

    #endregion

    public void AddTime(float time)
    {
        // FindGameObjectWithTag returns null when nothing has the tag, which would throw here.
        // With RequireReceiver, Unity logs an error if the object has no matching method.
        GameObject.FindGameObjectWithTag("Thumb").SendMessage("AddTime", time, SendMessageOptions.RequireReceiver);
    }

    public void ShowTime(int price)
    {
        GameObject.FindGameObjectWithTag("TimerText").SendMessage("ScaledTimerText", price, SendMessageOptions.RequireReceiver);
    }


    int getRandomNumber(int minValue, int maxValue)

    {
        // Unity's integer Random.Range excludes its upper bound, so adding 1 makes maxValue
        // reachable. For example, (0, 1) calls Range(0, 2) and yields 0 or 1.
        return Random.Range(minValue, maxValue + 1);
    }

    /// <summary>
    /// index is 1-based and stored at index − 1. The as casts give null for any item that is not of
    /// the expected type. currentPackage ends up as whatever was built last.
    /// </summary>
    public void InitializePackage(int index,int weaponNo,int medicalKitNo,int shieldNo,PackageNames.package packageName,int percentOff)
    {                
        Packages[index-1] = new Package(WeaponController.itemsList[weaponNo] as Weapon, WeaponController.itemsList[medicalKitNo] as HealthKit, WeaponController.itemsList[shieldNo] as Shield, percentOff, packageName);         
        currentPackage =Packages[index-1];
    }
    public void selectionOfPackages()

    {
        // The two-slot array fits exactly the two InitializePackage calls below, at indexes 1 and
        // 2.
        Packages= new Package[2];
        
        ArrayList weaponList = new ArrayList();
        ArrayList medKitList = new ArrayList();
        ArrayList shieldsList = new ArrayList();
        weaponList.Add(WeaponController.getWeapon(3));
        weaponList.Add(WeaponController.getWeapon(4));
        // Each list holds two or three candidates, and one is picked at random with an inclusive
        // range. For example, a Count of 2 gives index 0 or 1.
        int weaponNo = getRandomNumber(0, weaponList.Count - 1);
        medKitList.Add(WeaponController.getMedKit(1));
        medKitList.Add(WeaponController.getMedKit(2));
        int medKitNo = getRandomNumber(0, medKitList.Count - 1);
        shieldsList.Add(WeaponController.getShield(1));
        shieldsList.Add(WeaponController.getShield(2));
        int shieldNo = getRandomNumber(0, shieldsList.Count - 1);
        InitializePackage(1, (int)weaponList[weaponNo], (int)medKitList[medKitNo], (int)shieldsList[shieldNo], PackageNames.package.PACKAGE1, 20);
        // The lists are cleared and refilled so the second package draws from its own pool:
        // weapons 3 to 5, medkits and shields 2 to 3. After this call currentPackage is the second
        // package.
        weaponList.Clear();
        medKitList.Clear();
        shieldsList.Clear();
        weaponList.Add(WeaponController.getWeapon(3));
        weaponList.Add(WeaponController.getWeapon(4));
        weaponList.Add(WeaponController.getWeapon(5));
        weaponNo = getRandomNumber(0, weaponList.Count - 1);
        medKitList.Add(WeaponController.getMedKit(2));
        medKitList.Add(WeaponController.getMedKit(3));
        medKitNo = getRandomNumber(0, medKitList.Count - 1);
        shieldsList.Add(WeaponController.getShield(2));
        shieldsList.Add(WeaponController.getShield(3));
        shieldNo = getRandomNumber(0, shieldsList.Count - 1);
        InitializePackage(2, (int)weaponList[weaponNo], (int)medKitList[medKitNo], (int)shieldsList[shieldNo], PackageNames.package.PACKAGE2, 20);

    }
    #region Encapsulated States Collection
    /// <summary>
    /// Unlike ChangeState, this path calls MenuManager.StartMenu and does not clear major screens.
    /// It also never restores the previous state, so previous always becomes the state being left.
    /// </summary>
    public void ChangeState_(GameState state)
    {
        SetGameState(state);
        AdsManager.Instance.DisplayAd();
        MenuManager.Instance.StartMenu();
        switch (currentGameState)
        {
            case GameState.MAINMENU:
                break;
            case GameState.PAUSED:
                break;

            case GameState.LEVELCOMPLETE:
                break;

            case GameState.GAMEPLAY:
                break;
            case GameState.MISSIONSSCREEN:
                ChangeState(SoundState.NONE);
                break;
            case GameState.LOADING:
                StartCoroutine(MenuManager.Instance.LoadScene(0.5f));
                // Missions numbered below 3 mark the tutorial as not completed, and anything
                // higher marks it completed. For example, mission 2 gives false and mission 3
                // gives true. The flag is set on every entry to LOADING.
                if (UserPrefs.currentMissionNo < 3)
                {
                    UserPrefs.isTutorialCompleted = false;
                }
                else
                {
                    UserPrefs.isTutorialCompleted = true;
                }
                break;
            case GameState.LEVELFAIL:
                break;

        }
       
        MenuManager.Instance.SwitchMenu(state);

    }


    #endregion

    /// <summary>
    /// Returns false only when a rewarded ad is flagged and the stored last-ad time is under 5
    /// minutes old. For example, an ad 3 minutes ago gives false.
    /// </summary>
    public static bool ShowVideoAdToUser()
    {
        if (UnityAdsHelper.isRewardedAd)
        {
            try
            {
                System.DateTime currentTime = System.DateTime.Now;
                // adLastTime is read as a binary DateTime. If it cannot be converted, the catch
                // returns true, so the ad is allowed.
                System.DateTime lastTime = System.DateTime.FromBinary(System.Convert.ToInt64(UserPrefs.adLastTime));
                System.TimeSpan span = currentTime.Subtract(lastTime);
                if (span.TotalMinutes >= 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch(System.Exception)
            {
                return true;
            }
        }
        return true;
    }

}
