/*
 * Exercises the game shell through GameManager, MenuManager and UserPrefs. Each test builds a
 * shell with Scene.Shell, stocks any menu prefabs it needs under Resources, then advances frames
 * with Runner.Step or Runner.Run and checks states, opened screens, played clips, prefs and
 * captured console text. The helpers read the shared GameManager and SoundManager instances, so a
 * screen must be stocked before the step or state change that opens it. Console text is captured
 * by Output only around the call being checked, and PackageIds pulls billing ids out of
 * GetPackagePrice so tests can look them up by suffix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;
using Sound = GameManager.SoundState;

/// <summary>
/// The game shell: launch, states and sounds, wallet, purchases, offers, ads, timer, shop tiles,
/// showroom, loading, leaderboard, FPS counter and visibility.
/// </summary>
public class ShellTests
{
	static GameManager Game => GameManager.Instance;
	/// <summary>
	/// The clips recorded by the sound manager's AudioSource, oldest first, so Played[^1] is the
	/// most recent sound.
	/// </summary>
	static List<AudioClip> Played => SoundManager.Instance.GetComponent<AudioSource>().played;

	/// <summary>
	/// The clip for a sound is looked up by its enum name under Sounds/; Assert.Same then checks
	/// that exactly this object was the one played.
	/// </summary>
	static AudioClip Clip(Sound sound) => Resources.Load("Sounds/" + sound) as AudioClip;

	/// <summary>
	/// Opened screens are found by their instance name, which carries the "(Clone)" suffix that
	/// instantiated copies get; null means the screen is not open.
	/// </summary>
	static GameObject Open(string screen) => GameObject.Find(screen + "(Clone)");

	/// <summary>
	/// Each name is stocked under Menus_/ so a later state change can instantiate it; a screen that
	/// is not stocked cannot be found by Open.
	/// </summary>
	static void Screens(params string[] screens)
	{
		foreach (string screen in screens)
			Resources.Stock("Menus_/" + screen, new GameObject(screen));
	}

	/// <summary>
	/// The screens are stocked before the first step, because that step runs the shell's start-up,
	/// which may already open a screen such as the main menu.
	/// </summary>
	static MenuManager Launch(params string[] screens)
	{
		MenuManager menu = Scene.Shell();
		Screens(screens);
		Runner.Step();
		return menu;
	}

	/// <summary>
	/// Console.Out is swapped for a StringWriter and restored in finally, so a throwing action
	/// cannot leave later tests writing into this log.
	/// </summary>
	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// Makes a child object named after the component type and attaches it under the given parent,
	/// so tile parts sit in the tile's hierarchy.
	/// </summary>
	static T Part<T>(Component parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The billing ids the game prices, read from GameManager.GetPackagePrice, so the file need not spell them.
	/// </summary>
	static List<string> PackageIds()
	{
		// The method is looked up by its one-string-parameter overload; if no such overload
		// existed, price would be null and the next line would throw.
		MethodInfo price = typeof(GameManager).GetMethod("GetPackagePrice", new[] { typeof(string) });
		byte[] il = price.GetMethodBody().GetILAsByteArray();
		List<string> ids = new List<string>();
		// Scans the IL for string-load instructions: the opcode byte followed by a four-byte
		// string token whose top byte marks a user string. The bound i + 4 < il.Length keeps the
		// token read inside the array, and each token is resolved through the method's module.
		for (int i = 0; i + 4 < il.Length; i++)
			if (il[i] == 0x72 && il[i + 4] == 0x70)
				ids.Add(price.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
		return ids;
	}

	/// <summary>Start loads the saved prefs, logs the launch and opens the main menu.</summary>
	[Fact]
	public void LaunchLoadsPrefsLogsAndOpensMainMenu()
	{
		Scene.Shell();
		Screens("MainMenuScreen");
		// The saved value is set before the step, so the launch must read it from PlayerPrefs
		// rather than keep a default.
		PlayerPrefs.SetInt("totalCash", 77);
		string log = Output(Runner.Step);
		Assert.Equal(77, UserPrefs.totalCash);
		Assert.Contains("GameLaunch:Splash", log);
		Assert.NotNull(Open("MainMenuScreen"));
		Assert.Equal(State.MAINMENU, Game.GetCurrentGameState());
	}

	/// <summary>Sounds play, states switch screens, LEVELCOMPLETE once, pop-ups keep the full screen, loading.</summary>
	[Fact]
	public void StatesSwitchScreensAndPlaySounds()
	{
		Launch("StoreScreen", "LevelCompleteScreen", "LoadingScreen");
		Scene.Level();
		// The single-argument overload only plays the sound; the next call also switches the
		// state.
		Game.ChangeState(Sound.POPUPSOUND);
		Assert.Same(Clip(Sound.POPUPSOUND), Played[^1]);
		Game.ChangeState(Sound.BUTTONCLICKSOUND, State.STORE);
		Assert.Same(Clip(Sound.BUTTONCLICKSOUND), Played[^1]);
		Assert.Equal(State.STORE, Game.GetCurrentGameState());
		Assert.NotNull(Open("StoreScreen"));
		Game.ChangeState(State.PAUSED);
		// PAUSED and SETTINGS are pop-ups: after both, the previous state still reports STORE, the
		// last full screen.
		Game.ChangeState(State.SETTINGS);
		Assert.Equal(State.STORE, Game.GetPreviousGameState());
		Game.ChangeState(Sound.LEVELSUCCESSSOUND, State.LEVELCOMPLETE);
		GameObject complete = Open("LevelCompleteScreen");
		int sounds = Played.Count;
		// A second LEVELCOMPLETE keeps the same screen object and plays nothing: the count before
		// and after is equal.
		Game.ChangeState(Sound.LEVELSUCCESSSOUND, State.LEVELCOMPLETE);
		Assert.Same(complete, Open("LevelCompleteScreen"));
		Assert.Equal(sounds, Played.Count);
		// Loading mission 3 marks the tutorial done, while mission 2 below clears the flag again.
		UserPrefs.currentMissionNo = 3;
		Game.ChangeState_(State.LOADING);
		Assert.True(UserPrefs.isTutorialCompleted);
		Assert.Null(Open("LevelCompleteScreen"));
		// The loading screen is not open at 0.4 s but is open by 0.6 s, so it appears after a
		// delay between those two times.
		Runner.Run(0.4f);
		Assert.Null(Open("LoadingScreen"));
		Runner.Run(0.2f);
		Assert.NotNull(Open("LoadingScreen"));
		UserPrefs.currentMissionNo = 2;
		Game.ChangeState_(State.LOADING);
		Assert.False(UserPrefs.isTutorialCompleted);
	}

	/// <summary>The wallet adds, spends, refuses when short, unlocks once and survives a new run.</summary>
	[Fact]
	public void WalletAddsSpendsRefusesAndPersists()
	{
		// Prefs go to a temporary file, so the Save, Reset and Load below read back what this run
		// wrote.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "ShellTests.prefs");
		Launch("MainMenuScreen", "OutOfSkullsScreen", "RefillEnergyScreen");
		Game.AddCoins(100);
		Game.AddGold(50);
		Assert.Equal(100, PlayerPrefs.GetInt("totalCash"));
		Assert.Equal(50, PlayerPrefs.GetInt("totalSkulls"));
		// 100 - 60 leaves 40 cash and 50 - 20 leaves 30 skulls.
		Assert.True(Game.SubtractCash(60));
		Assert.True(Game.SubtarctSkulls(20));
		Assert.Equal(40, PlayerPrefs.GetInt("totalCash"));
		Assert.Equal(30, PlayerPrefs.GetInt("totalSkulls"));
		Game.ChangeState(State.STORE);
		// 41 is more than the 40 held, so the spend is refused and the state moves from STORE to
		// MAINMENU; short skulls lead to OUTOFSKULLS instead.
		Assert.False(Game.SubtractCash(41));
		Assert.Equal(State.MAINMENU, Game.GetCurrentGameState());
		Assert.False(Game.SubtarctSkulls(31));
		Assert.Equal(State.OUTOFSKULLS, Game.GetCurrentGameState());
		Assert.NotNull(Open("OutOfSkullsScreen"));
		// Too little energy is refused with REFILLENERGY, and the earlier refusals leave cash at
		// 40 and skulls at 30.
		Assert.False(Game.SubtractEnergy(101));
		Assert.Equal(State.REFILLENERGY, Game.GetCurrentGameState());
		Assert.NotNull(Open("RefillEnergyScreen"));
		Assert.Equal(40, UserPrefs.totalCash);
		Assert.Equal(30, UserPrefs.totalSkulls);
		Assert.True(Game.SubtractEnergy(30));
		Assert.Equal(3600f, UserPrefs.timeToRefill);
		Game.AddWeapon(3);
		// Adding weapon 3 twice still counts two weapons, pistol 1 and weapon 3, so a duplicate is
		// not stored again.
		Game.AddWeapon(3);
		Game.SetArmor(2);
		Game.AddGrenades(3);
		Game.AddHealthKits(4);
		Game.AddFreezers(5);
		UserPrefs.Save();
		Runner.Reset();
		UserPrefs.Load();
		Assert.Equal(40, UserPrefs.totalCash);
		Assert.Equal(30, UserPrefs.totalSkulls);
		// After spending 30 energy the reloaded value is 70, and the refill timer of 3600 s
		// survives the reload.
		Assert.Equal(70, UserPrefs.userEnergy);
		Assert.Equal(3600f, UserPrefs.timeToRefill);
		Assert.Equal(2, UserPrefs.unlockedWeaponsCount);
		Assert.Equal(new[] { 1, 3, 0, 0, 0, 0 }, UserPrefs.unlockedWeapons);
		Assert.Equal(2, UserPrefs.currentShieldType);
		Assert.Equal(3, UserPrefs.totalGernades);
		Assert.Equal(4, UserPrefs.totalHealthKits);
		Assert.Equal(5, UserPrefs.timeFreezers);
	}

	/// <summary>Purchases reach the store unpaid; a paid answer credits, marks, drops ads and logs the price.</summary>
	[Fact]
	public void PurchasesReachStoreAndPaidOnesCredit()
	{
		MenuManager menu = Launch();
		List<string> ids = PackageIds();
		// Ids are picked by suffix from the ones GetPackagePrice mentions, so the test depends on
		// those suffixes only.
		string gold = ids.Find(id => id.EndsWith(".250gold")), coins = ids.Find(id => id.EndsWith(".650000coins"));
		string log = Output(() =>
		{
			Game.PurchasePackage(gold);
			Game.PurchasePackage(9);
			// Without a paid answer neither the id overload, the index overload nor Restore
			// credits anything; each only logs.
			Game.Restore();
		});
		Assert.Contains(gold + " is not bought", log);
		Assert.Contains(" 9 is not bought", log);
		Assert.Contains("no purchases to restore", log);
		Assert.Equal(0, UserPrefs.totalSkulls);
		Assert.False(UserPrefs.isCoinsPurchsed);
		Assert.False(UserPrefs.isIgnoreAds);
		// A paid answer for the gold id adds 250 skulls, sets the purchase and no-ads flags, plays
		// the success sound and logs the price.
		log = Output(() => Game.PurchaseProductResult(gold, true, "receipt", "signature"));
		Assert.Equal(250, UserPrefs.totalSkulls);
		Assert.True(UserPrefs.isCoinsPurchsed);
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Contains(gold + " 199 USD", log);
		Assert.Same(Clip(Sound.IAPSUCCESSSOUND), Played[^1]);
		Assert.Equal("Purchase successful", menu.instructionLabel.text);
		Game.PurchaseProductResult(coins, true, "", "");
		Assert.Equal(650000, UserPrefs.totalCash);
	}

	/// <summary>Two offers, each a catalogue weapon, med kit and shield at 20% off.</summary>
	[Fact]
	public void OffersAreTwoCatalogueBundlesAtTwentyPercentOff()
	{
		Launch();
		Game.selectionOfPackages();
		Assert.Equal(2, Game.Packages.Length);
		for (int i = 0; i < 2; i++)
		{
			Package offer = Game.Packages[i];
			// The first offer's weapon comes from ids 3 or 4, the second's from 3, 4 or 5.
			Assert.Contains(offer.weapon.gunId, i == 0 ? new[] { 3, 4 } : new[] { 3, 4, 5 });
			Assert.NotNull(offer.healthKit);
			Assert.NotNull(offer.shield);
			Assert.Equal(20, offer.percentOff);
			Assert.Equal((PackageNames.package)i, offer.packageName);
		}
		// After selection the current package is the second offer.
		Assert.Same(Game.Packages[1], Game.currentPackage);
	}

	/// <summary>A rewarded video waits 5 minutes since the last, counted across hours.</summary>
	[Fact]
	public void RewardedVideoWaitsFiveMinutesAcrossHours()
	{
		UnityAdsHelper.isRewardedAd = true;
		// Sixty-one minutes ago is past the 5-minute wait even though the minute of the hour may
		// be smaller now, which is why hours must count.
		UserPrefs.adLastTime = DateTime.Now.AddMinutes(-61).ToBinary().ToString();
		Assert.True(GameManager.ShowVideoAdToUser());
		UserPrefs.adLastTime = DateTime.Now.AddMinutes(-3).ToBinary().ToString();
		Assert.False(GameManager.ShowVideoAdToUser());
		UnityAdsHelper.isRewardedAd = false;
		// With no rewarded ad pending the video is allowed even 3 minutes after the last.
		Assert.True(GameManager.ShowVideoAdToUser());
	}

	/// <summary>AddTime reaches the running mission timer, ShowTime the timer label.</summary>
	[Fact]
	public void TimerGetsAddedTimeAndLabelShowsIt()
	{
		Scene.Shell();
		Scene.Level();
		MissionTimer timer = Scene.Make<MissionTimer>("Thumb", Vector3.zero, t => t.gameObject.tag = "Thumb");
		TimerLabel label = Scene.Make<TimerLabel>("TimerText", Vector3.zero, t =>
		{
			t.gameObject.tag = "TimerText";
			t.label = t.gameObject.AddComponent<UILabel>();
		});
		Runner.Run(1f);
		Game.AddTime(30f);
		// After 1 s of running, adding 30 s gives 329, so the timer started at 300 s.
		Assert.Equal(329f, timer.timeLeft, 0.01f);
		Game.ShowTime(45);
		Assert.Equal("45", label.label.text);
	}

	static GunItemStats Tile(int gunId)
	{
		return Scene.Make<GunItemStats>("Gun" + gunId, Vector3.zero, tile =>
		{
			tile.gunId = gunId;
			tile.gunNameLabel = Part<UILabel>(tile);
			tile.gunRankLabel = Part<UILabel>(tile);
			tile.gunSprite = Part<UISprite>(tile);
			tile.bgSprite = Part<UISprite>(tile);
			tile.bgSprite.gameObject.AddComponent<UIButton>();
			tile.gunEquibedSprite = Part<UISprite>(tile);
			tile.gunOwenedSprite = Part<UISprite>(tile);
			tile.gunLockedPanel = new GameObject("Locked");
		});
	}

	/// <summary>A shop tile shows its gun's name, rank, sprite and one marker; one tile is selected.</summary>
	[Fact]
	public void ShopTilesShowTheirGunAndOneMarker()
	{
		Scene.Shell();
		GunItemStats pistol = Tile(1), shotgun = Tile(2), minigun = Tile(6);
		Assert.Equal("Pistol", pistol.gunNameLabel.text);
		Assert.Equal("Rank 1", pistol.gunRankLabel.text);
		Assert.Equal("b_gun_1", pistol.gunSprite.spriteName);
		Assert.True(pistol.gunOwenedSprite.enabled && !pistol.gunEquibedSprite.enabled && !pistol.gunLockedPanel.activeSelf);
		Assert.Equal("Minigun", minigun.gunNameLabel.text);
		Assert.Equal("Rank 10", minigun.gunRankLabel.text);
		Assert.Equal("b_gun_6", minigun.gunSprite.spriteName);
		Assert.True(minigun.gunLockedPanel.activeSelf && !minigun.gunOwenedSprite.enabled && !minigun.gunEquibedSprite.enabled);
		minigun.gameObject.SetActive(false);
		// The minigun tile is inactive while weapon 6 is added and refreshes its markers when
		// activated again.
		Game.AddWeapon(6);
		minigun.gameObject.SetActive(true);
		Assert.True(minigun.gunOwenedSprite.enabled && !minigun.gunLockedPanel.activeSelf);
		// Destroyed tiles can remain in the shared list, so each is checked before use.
		foreach (GunItemStats tile in GunItemStats.gunsStateList)
			if (tile)
				tile.setSelectedPanel(2);
		Assert.Equal("selected-gun", shotgun.bgSprite.spriteName);
		Assert.Equal("selected-gun", shotgun.bgSprite.GetComponent<UIButton>().normalSprite);
		Assert.Equal("guns-bg", pistol.bgSprite.spriteName);
		Assert.Equal("guns-bg", minigun.bgSprite.spriteName);
	}

	/// <summary>Space shows the next gun at the target, wrapping around; the shown gun spins.</summary>
	[Fact]
	public void ShowroomSpaceShowsNextGunAndSpinsIt()
	{
		Scene.Shell();
		GameObject[] guns = { new GameObject("Gun0"), new GameObject("Gun1"), new GameObject("Gun2") };
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(5, 0, 0);
		GunController showroom = Scene.Make<GunController>("Showroom", Vector3.zero, s =>
		{
			s.gunsList = guns;
			s.target = target;
		});
		Runner.Step();
		// Each Space press moves to the next gun: 1, then 2, then back to 0.
		foreach (int shown in new[] { 1, 2, 0 })
		{
			Input.SetKeyUp(KeyCode.Space);
			Runner.Step();
			for (int i = 0; i < guns.Length; i++)
				Assert.Equal(i == shown, guns[i].activeSelf);
			Assert.Equal(target.position, guns[shown].transform.position);
		}
		float before = guns[0].transform.eulerAngles.y;
		Runner.Run(1f);
		// The shown gun turns 20 degrees about y in one second.
		Assert.Equal(before + 20f, guns[0].transform.eulerAngles.y, 0.1f);
	}

	/// <summary>The loading screen starts gameplay, clears capacities, logs and loads with its bar.</summary>
	[Fact]
	public void LoadingScreenStartsGameplayAndLoadsTheLevel()
	{
		Launch("GameplayScreen");
		UserPrefs.currentMissionNo = 4;
		PlayerCapacityController.CapacityList.Add(2);
		LoadingLevelScript loading = Scene.Make<LoadingLevelScript>("LoadingScreen", Vector3.zero, l =>
		{
			l.isMainLoading = true;
			l.loadingBar = l.gameObject.AddComponent<UISlider>();
		});
		string log = Output(Runner.Step);
		Assert.Equal(State.GAMEPLAY, Game.GetCurrentGameState());
		Assert.NotNull(Open("GameplayScreen"));
		Assert.Same(Clip(Sound.GAMEPLAYSOUND), Played[^1]);
		Assert.Empty(PlayerCapacityController.CapacityList);
		Assert.Contains("MissionStart:Mission4", log);
		Runner.Run(0.1f);
		// At 0.1 s the bar shows 0.5, and it reaches 1 by 0.3 s.
		Assert.Equal(0.5f, loading.loadingBar.value, 0.001f);
		Runner.Run(0.2f);
		Assert.Equal(1f, loading.loadingBar.value);
	}

	/// <summary>
	/// The leaderboard signs in first, then submits the experience points and shows the board.
	/// Runner.Reset drops Social's platform, so the first call signs in even if the stand-in already is.
	/// </summary>
	[Fact]
	public void LeaderboardSignsInThenSubmitsExperience()
	{
		Scene.Shell();
		Assert.False(Social.localUser.authenticated);
		UserPrefs.experiencePoints = 1200;
		LeaderBoardManager board = Scene.Make<LeaderBoardManager>("LeaderBoard", Vector3.zero);
		// The first call signs in and submits 1200; the second, already signed in, submits only
		// the new 3400.
		string log = Output(board.ShowLeaderBoard);
		Assert.Contains("Authenticating", log);
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: Local Player 1200", log);
		UserPrefs.experiencePoints = 3400;
		log = Output(board.ShowLeaderBoard);
		Assert.DoesNotContain("Authenticating", log);
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: Local Player 3400", log);
	}

	/// <summary>The FPS counter shows every 0.5 s; the animator runs only while its renderer is seen.</summary>
	[Fact]
	public void FpsCounterShowsAndAnimatorFollowsVisibility()
	{
		Scene.Shell();
		TextMesh text = Scene.Make<FPSDemo>("FPS", Vector3.zero, f => f.gameObject.AddComponent<TextMesh>()).GetComponent<TextMesh>();
		FPSDemo bare = Scene.Make<FPSDemo>("NoText", Vector3.zero);
		// No text by 0.4 s and text by 0.6 s show the first update near 0.5 s; clearing it at 0.6
		// s leaves it empty until the next update.
		Runner.Run(0.4f);
		Assert.Equal("", text.text);
		Runner.Run(0.2f);
		Assert.Equal("FPS = 50.00", text.text);
		text.text = "";
		Runner.Run(0.2f);
		Assert.Equal("", text.text);
		Runner.Run(0.4f);
		Assert.Equal("FPS = 50.00", text.text);
		Assert.Equal(60, Application.targetFrameRate);
		// The counter with no TextMesh disables itself.
		Assert.False(bare.enabled);
		HandleVisiblity zombie = Scene.Make<HandleVisiblity>("Zombie", Vector3.zero, h => h.animator = h.gameObject.AddComponent<Animator>());
		// Visibility messages switch the animator off and on again.
		zombie.SendMessage("OnBecameInvisible");
		Assert.False(zombie.animator.enabled);
		zombie.SendMessage("OnBecameVisible");
		Assert.True(zombie.animator.enabled);
	}

	/// <summary>A full screen closes the open screens first; a pop-up opens over them.</summary>
	[Fact]
	public void FullScreensCloseOpenScreensPopUpsDoNot()
	{
		Launch("MainMenuScreen", "PausedScreen", "StoreScreen");
		Game.ChangeState(State.PAUSED);
		Assert.NotNull(Open("MainMenuScreen"));
		Assert.NotNull(Open("PausedScreen"));
		Game.ChangeState(State.STORE);
		Assert.Null(Open("MainMenuScreen"));
		Assert.Null(Open("PausedScreen"));
		Assert.NotNull(Open("StoreScreen"));
	}

	/// <summary>With sound off, or for NONE, nothing plays.</summary>
	[Fact]
	public void NothingPlaysWithSoundOffOrForNone()
	{
		Launch();
		// Sound off stops both sounds, and NONE plays nothing even with sound on, so nothing is
		// recorded.
		UserPrefs.isSoundEnabled = false;
		Game.ChangeState(Sound.BUTTONCLICKSOUND);
		Game.ChangeState(Sound.POPUPSOUND, State.STORE);
		UserPrefs.isSoundEnabled = true;
		Game.ChangeState(Sound.NONE);
		Assert.Empty(Played);
	}
}
