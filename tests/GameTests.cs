// One test for each job the scripts offer, then the rules and branches they rest on, all through
// the example's scenes and commands. The stand-in keeps static state, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Host, Program and the scenes keep static state between tests, so each test starts with Load,
/// which resets PlayerPrefs, time scale, ad readiness, reachability and the quit flag before the
/// scene loads.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The static constructor runs Program.Start once, before any test touches Host or a scene.
	/// </summary>
	static GameTests() { Program.Start(); }

	/// <summary>Clears PlayerPrefs and the log, runs setup, then loads the scene and runs its first frame.</summary>
	static void Load(string scene, Action setup = null)
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Advertisement.ready = true;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.quit = false;
		// Setup runs after the defaults and before the scene loads, so a test can override a
		// default, such as a time scale of 0, and anything it saves is what the scene's scripts
		// read on their first frame.
		setup?.Invoke();
		Host.LoadScene(scene);
		Host.Frame();
		// Clearing the log after the first frame drops what the load itself logged, so counts such
		// as two button clicks cover only the test's own commands.
		Host.log.Clear();
	}

	static void Playing(string level, Action setup = null)
	{
		Load(level, setup);
		// Dismissing the instant message panel moves the level from STARTING to PLAYING, as
		// LevelStartAfterALossOnABonusLevel checks; tests that need the STARTING state call Load
		// instead.
		Do("call PanelInstantMessage GotoPanelInstantMessageStateIdle");
	}

	static void Do(params string[] commands)
	{
		// Execute answers with an empty string on success, so any other reply fails the test and
		// shows that reply in the mismatch.
		foreach (var command in commands) Assert.Equal("", Program.Execute(command));
	}

	static GameObject Obj(string name) { return Program.FindAny(name); }
	static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
	static bool Active(string name) { return Obj(name).activeInHierarchy; }
	/// <summary>
	/// GetValueOrDefault gives null for a parameter that was never set, so a test can tell an unset
	/// trigger apart from one holding the string "trigger".
	/// </summary>
	static object Anim(string name, string parameter) { return Obj(name).GetComponent<Animator>().parameters.GetValueOrDefault(parameter); }
	/// <summary>
	/// Sticks and touch zones are searched as one sequence by name; First throws when no control
	/// has that name, which fails the test.
	/// </summary>
	static TouchableControl Control(string name) { return CFInput.ctrl.sticks.Cast<TouchableControl>().Concat(CFInput.ctrl.touchZones).First(c => c.name == name); }
	/// <summary>
	/// Only a log line equal to the whole argument counts; prefix checks use Assert.Contains with
	/// StartsWith instead.
	/// </summary>
	static bool Logged(string line) { return Host.log.Contains(line); }
	static StatsManagerScript Stats { get { return Obj("_StatsManager").GetComponent<StatsManagerScript>(); } }

	[Fact]
	public void IntroLabelsInSavedLanguageAndSkipLoadsMenu()
	{
		// A saved lng of 1 selects the second language, and Load's first frame has already applied
		// it before the labels are read.
		Load("IntroStory", () => PlayerPrefs.SetInt("lng", 1));
		Assert.Equal("GEÇ", Text("ButtonTextSkip"));
		Assert.Equal("İLERİ", Text("ButtonStoryText1"));
		Do("call _IntroStoryUIManager OnCommand SkipToMainMenu");
		Assert.Equal("MainScreen", Application.loadedLevelName);
	}

	[Fact]
	public void MenuStartFollowsSavedSettings()
	{
		Load("MainScreen", () => {
			// Game music is started before the menu loads so the test can check that the menu
			// stops it and plays its own music.
			Program.Execute("call _SoundManager PlayGameMusic");
			PlayerPrefs.SetInt("IsEffectSoundOn", 0);
			PlayerPrefs.SetInt("PlayerCoins", 700);
			// A stored 11 is expected to read 12 after one menu load, so each visit adds one, and
			// the ad panel is expected to show at that count.
			PlayerPrefs.SetInt("JewelReklamGostermeSayisi", 11);
		});
		Assert.True(Active("PanelMain"));
		Assert.Equal("PLAY", Text("TextPlay"));
		Assert.True(Obj("ToggleMusicOnOff").GetComponent<Toggle>().isOn);
		Assert.False(Obj("ToggleEffectsOnOff").GetComponent<Toggle>().isOn);
		Assert.False(Obj("GameMusicSource").GetComponent<AudioSource>().isPlaying);
		Assert.True(Obj("MenuMusicSource").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("700", Text("TextTotalCoinsInFreebies"));
		Assert.Equal(12, PlayerPrefs.GetInt("JewelReklamGostermeSayisi", 0));
		Assert.True(Obj("PanelReklam").activeSelf);
	}

	[Fact]
	public void MenuAdPanelOnlyOnSecondOfTenVisitsAndNeverOnceAdsAreRemoved()
	{
		// A stored 2 becomes 3 and shows no panel. A stored 1 becomes 2, which matches the 12 of
		// the previous test modulo ten, so in the second load RemoveAds alone must be what keeps
		// the panel hidden.
		Load("MainScreen", () => PlayerPrefs.SetInt("JewelReklamGostermeSayisi", 2));
		Assert.False(Obj("PanelReklam").activeSelf);
		Load("MainScreen", () => { PlayerPrefs.SetInt("JewelReklamGostermeSayisi", 1); PlayerPrefs.SetInt("RemoveAds", 1); });
		Assert.False(Obj("PanelReklam").activeSelf);
	}

	[Fact]
	public void LanguageChoiceIsSavedAndRelabels()
	{
		Load("MainScreen");
		Do("call _MenuUIManager SelectLanguageCommand 1");
		Assert.Equal(1, PlayerPrefs.GetInt("lng", 0));
		Assert.Equal("OYNA", Text("TextPlay"));
		Assert.Equal("EVET", Text("TextSayYesNewCareer"));
	}

	[Fact]
	public void PanelsOpenWithTriggerAndBackRelabels()
	{
		Load("MainScreen");
		Do("call _MenuUIManager ShowPanel PanelOptions");
		Assert.True(Active("PanelOptions"));
		Assert.Equal("trigger", Anim("PanelOptions", "ShowPanel"));
		// The language is changed straight in PlayerPrefs, so the relabelling on Back must read
		// the saved value and not one taken when the scene loaded.
		PlayerPrefs.SetInt("lng", 1);
		Do("call _MenuUIManager HideUIPanelGoBack PanelOptions", "call _MenuUIManager HideReklamPanel PanelReklam");
		Assert.Equal("trigger", Anim("PanelOptions", "HidePanel"));
		Assert.Equal("trigger", Anim("PanelReklam", "HidePanel"));
		Assert.Equal("GERİ", Text("TextOptionsBACK"));
	}

	[Fact]
	public void ShopClearsMessageAndDisablesRemoveAdsOnceBought_UnknownPanelOnlyClicks()
	{
		Load("MainScreen", () => PlayerPrefs.SetInt("RemoveAds", 1));
		Do("call _MenuUIManager ShowPanel PanelShopDojo");
		Assert.Equal("", Text("TextBuyResult"));
		Assert.Equal("trigger", Anim("PanelShopDojo", "ShowPanel"));
		Assert.False(Obj("ButtonRemoveAds").GetComponent<Button>().interactable);
		Assert.False(Obj("ButtonRestorePurchases").activeSelf);
		// Counting active objects before and after shows that an unknown panel name changes
		// nothing except the click sound, which the log shows twice, once per ShowPanel call.
		int active = Host.objects.Count(o => o.activeInHierarchy);
		Do("call _MenuUIManager ShowPanel PanelNowhere");
		Assert.Equal(active, Host.objects.Count(o => o.activeInHierarchy));
		Assert.Equal(2, Host.log.Count(l => l == "EffectsSource plays buttonClickEffect"));
	}

	[Fact]
	public void ExitDialogOpensClosesAndQuits()
	{
		Load("MainScreen");
		Do("call _MenuUIManager ExitGame");
		Assert.True(Active("PanelDialogBox"));
		Do("call _MenuUIManager ExitGameSayNo");
		Assert.Equal("trigger", Anim("PanelDialogBox", "HidePanel"));
		Do("call _MenuUIManager ExitGameSayYes");
		Assert.True(Logged("application quit"));
	}

	[Fact]
	public void EscapeInMenuOpensThenClosesExitDialog()
	{
		Load("MainScreen");
		// The key is queued first, and "run 1" gives the scripts a frame in which to read it.
		Do("key Escape", "run 1");
		Assert.True(Active("PanelDialogBox"));
		Assert.Equal("trigger", Anim("PanelDialogBox", "showDialogBox"));
		Do("key Escape", "run 1");
		Assert.Equal("trigger", Anim("PanelDialogBox", "HidePanel"));
		// Back from a level that left time stopped: no physics step runs, and Escape still counts.
		Load("MainScreen", () => Time.timeScale = 0);
		Do("key Escape", "run 1");
		Assert.True(Active("PanelDialogBox"));
	}

	[Fact]
	public void NewCareerKeepsLanguageAndPurchasesOnly()
	{
		Load("MainScreen", () => {
			// The three purchase and language keys are expected to survive a new career, while
			// coins and the last level are reset.
			foreach (var key in new[] { "lng", "RemoveAds", "ShadowSkinPurchased" }) PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.SetInt("PlayerCoins", 500);
			PlayerPrefs.SetString("lastLevelName", "Level-4");
		});
		// Saying no first leaves the 500 coins, so only the yes path wipes them.
		Do("call _MenuUIManager OnNewCareerClick", "call _MenuUIManager NewCareerSayNo");
		Assert.Equal(500, Stats.GetPlayerCoins());
		Do("call _MenuUIManager OnNewCareerClick");
		Assert.True(Active("PanelDialogBoxNewCareer"));
		Do("call _MenuUIManager NewCareerSayYes");
		Assert.Equal(0, Stats.GetPlayerCoins());
		Assert.Equal("Level-0", PlayerPrefs.GetString("lastLevelName", ""));
		Assert.All(new[] { "lng", "RemoveAds", "ShadowSkinPurchased" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key, 0)));
		// With Level-0 saved as the last level, Level-1 is the next level to play.
		Assert.Equal("Level-1", Stats.GetNextLevelNameToPlay());
	}

	[Fact]
	public void SoundSettingsAreSavedAndFollowed()
	{
		Load("MainScreen");
		// "set" changes the toggle's isOn as the player would, and the handler is then given that
		// toggle's name to read.
		Do("set ToggleMusicOnOff false", "call _MenuUIManager MusicOnOff ToggleMusicOnOff");
		Assert.Equal(0, PlayerPrefs.GetInt("IsMusicSoundOn", 1));
		Assert.False(Obj("MenuMusicSource").GetComponent<AudioSource>().isPlaying);
		Do("set ToggleEffectsOnOff false", "call _MenuUIManager EffectsOnOff ToggleEffectsOnOff");
		Assert.Equal(0, PlayerPrefs.GetInt("IsEffectSoundOn", 1));
		Assert.False(Obj("EffectsSource").GetComponent<AudioSource>().isPlaying);
		// Reloading through Host instead of Load keeps PlayerPrefs, so the saved "off" settings
		// must be restored on the next menu visit.
		Host.LoadScene("MainScreen");
		Host.Frame();
		Assert.False(Obj("ToggleMusicOnOff").GetComponent<Toggle>().isOn);
		Assert.False(Obj("MenuMusicSource").GetComponent<AudioSource>().isPlaying);
		Do("set ToggleMusicOnOff true", "call _MenuUIManager MusicOnOff ToggleMusicOnOff");
		Assert.True(Obj("MenuMusicSource").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void FreeCoinsOnlineAddCoinsAndOpenPage()
	{
		Load("MainScreen");
		// Together these two online actions are expected to award 10000 coins; the tweet URL
		// carries the space in the text as a plus sign.
		Do("call _MenuUIManager HideReklamPanelOpenStoreLink PanelReklam", "call _MenuUIManager OnShareToTwitter sharp blades");
		Assert.Equal(10000, Stats.GetPlayerCoins());
		Assert.Equal("10000", Text("TextTotalCoinsInFreebies"));
		Assert.Contains(Host.log, l => l.StartsWith("open url: http://twitter.com/intent/tweet?text=sharp+blades&url="));
	}

	[Fact]
	public void FreeCoinsOfflineAddNothingAndInstallSaysNoConnection()
	{
		Load("MainScreen");
		// Reachability is switched after Load, so the scene starts online and only the three
		// clicks see the missing connection.
		Application.internetReachability = NetworkReachability.NotReachable;
		Do("call _MenuUIManager OnInstallAndEarnClick Football", "call _MenuUIManager OnButtonSubscribeClick", "call _MenuUIManager OnButtonFacebookLikeClick");
		Assert.Equal("NO CONNECTION", Text("TextInstall"));
		Assert.Equal(0, Stats.GetPlayerCoins());
		Assert.DoesNotContain(Host.log, l => l.StartsWith("open url"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Back online, a single install click gives 5000 coins and restores the label.
		Do("call _MenuUIManager OnInstallAndEarnClick Football");
		Assert.Equal("INSTALL AND EARN", Text("TextInstall"));
		Assert.Equal(5000, Stats.GetPlayerCoins());
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		Load("MainScreen");
		Do("call _MenuUIManager OnButtonYoutubeClick");
		Assert.True(Logged("open url: https://www.youtube.com/user/sayagamers"));
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsNextLevel()
	{
		// With Level-3 saved as the last level, playing loads Level-4.
		Load("MainScreen", () => PlayerPrefs.SetString("lastLevelName", "Level-3"));
		Host.Call(Obj("_MenuUIManager").GetComponent<MenuUIManager>(), "GotoLevel");
		Assert.True(Active("ImageLoadingBackground"));
		// The loading image is checked before Host.Settle, and the new scene only after it.
		Host.Settle();
		Assert.Equal("Level-4", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartAfterALossOnABonusLevel()
	{
		// A health of 0 saved from a lost level is expected to be back at 10 when the next level
		// starts.
		Load("Level-5", () => PlayerPrefs.SetInt("PlayerHealth", 0));
		Assert.Equal(10, Stats.GetPlayerHealth());
		var slider = Obj("Slider").GetComponent<Slider>();
		Assert.Equal(10, slider.value);
		Assert.Equal("5", Text("TextLevelName"));
		Assert.Equal("flag-5", Obj("ImageClanSymbolLevel").GetComponent<Image>().sprite.name);
		Assert.True(Active("TextTimer") && Active("ImageTimer"));
		Assert.False(Obj("Player").GetComponent<SmoothFollowPlayerScript>().enabled);
		Assert.Equal(1920 / 870f, CFInput.ctrl.GetStick("Walk").sizeCm);
		Assert.Equal(GameState.STARTING, StateManager.gameState);
		Do("call PanelInstantMessage GotoPanelInstantMessageStateIdle");
		Assert.Equal(GameState.PLAYING, StateManager.gameState);
	}

	[Fact]
	public void HudFollowsStatsWhilePlaying()
	{
		Playing("Level-2");
		// Stats are written to PlayerPrefs directly, and one frame later the HUD shows them; with
		// no tanto the B control is both hidden and disabled, and with 4 it is neither.
		PlayerPrefs.SetInt("PlayerCoins", 300);
		PlayerPrefs.SetInt("PlayerTanto", 0);
		Do("run 1");
		Assert.Equal("300", Text("TextCoins"));
		Assert.Equal("0", Text("TextTanto"));
		Assert.True(Control("B").hidden && Control("B").disabled);
		PlayerPrefs.SetInt("PlayerTanto", 4);
		Do("run 1");
		Assert.False(Control("B").hidden || Control("B").disabled);
	}

	[Fact]
	public void SliderColourGoesByThirdsOfTheMaximum()
	{
		Playing("Level-2");
		// Taking the maximum as the full health of 10 seen at level start, the thirds fall at
		// about 3.33 and 6.67: 7 is above two thirds and gives green, 4 lies between the thirds
		// and gives yellow, and 3 is below a third and gives red.
		foreach (var (health, colour) in new[] { (7, Color.green), (4, Color.yellow), (3, Color.red) }) {
			PlayerPrefs.SetInt("PlayerHealth", health);
			Do("call _LevelsUIManager UpdateSlider");
			Assert.Equal(colour, Obj("Slider").GetComponent<Slider>().colors.disabledColor);
		}
	}

	[Fact]
	public void KillZoneHurtsAndPutsPlayerBack()
	{
		Playing("Level-2");
		// A kill zone hit on the player costs one health (10 to 9), plays one of three effects and
		// puts the player at (-5, 4, 0); an enemy touching it is destroyed, so FindAny then
		// returns null.
		Do("call KillZone OnCollisionEnter2D Player");
		Assert.Equal(9, Stats.GetPlayerHealth());
		Assert.Contains(Host.log, l => new[] { "effect7", "effect8", "effect24" }.Any(e => l == "EffectsSource plays " + e));
		Assert.True(Active("PanelBloodForPlayer"));
		Assert.Equal(new Vector3(-5, 4, 0), Obj("Player").transform.position);
		Do("call KillZone OnCollisionEnter2D AirNinja");
		Assert.Null(Obj("AirNinja"));
	}

	[Fact]
	public void KillZoneAtLastHealthPausesAndOpensLosePanel()
	{
		// With 1 health the hit ends the run: the game pauses at once, and after three frames the
		// lose panel shows with the player at the origin and no exception logged.
		Playing("Level-2", () => PlayerPrefs.SetInt("PlayerHealth", 1));
		Do("call KillZone OnCollisionEnter2D Player");
		Assert.Equal(GameState.PAUSED, StateManager.gameState);
		Do("run 3");
		Assert.Equal("YOU LOSE", Text("PanelPauseAndStats/TextResult"));
		Assert.Equal(new Vector3(0, 0, 0), Obj("Player").transform.position);
		Assert.DoesNotContain(Host.log, l => l.StartsWith("exception"));
	}

	[Fact]
	public void BonusTimerCountsDownToResults()
	{
		Playing("Level-5", () => PlayerPrefs.SetInt("PlayerCoins", 42));
		// After 60 frames the timer reads 28, and after 1520 frames in all it reads 0, pauses the
		// game and shows the saved 42 coins as the bonus total.
		Do("run 60");
		Assert.Equal("28", Text("TextTimer"));
		Do("run 1460");
		Assert.Equal("0", Text("TextTimer"));
		Assert.Equal(GameState.PAUSED, StateManager.gameState);
		Assert.Equal("TOTAL COINS: 42", Text("TextPlayerKillsByLevel"));
		Assert.Equal(1, Obj("PanelPauseAndStats").GetComponent<Animator>().GetInteger("PanelPauseAndStats"));
	}

	[Fact]
	public void TutorialPromptStopsTimeNearAShuriken()
	{
		Playing("Level-1");
		// The thrown shuriken must be within 1.55 units of x = 0 when the tutorial text shows, and
		// time stays stopped until the player answers No.
		Do("call AirNinja FindPlayerAndThrowWeapon", "run 60");
		Assert.True(Active("TextTutorial_Shuriken"));
		Assert.Equal(0, Time.timeScale);
		var shuriken = GameObject.FindGameObjectsWithTag("shuriken").Single();
		Assert.True(Math.Abs(shuriken.transform.position.x) <= 1.55f);
		Do("call _PanelPauseUIController ExitGameSayNoInLevels", "run 1");
		Assert.False(Active("TextTutorial_Shuriken"));
	}

	[Fact]
	public void WinResultsSaveLevelAndShowOneAd()
	{
		Playing("Level-3");
		Do("call _LevelsUIManager PauseTheGameAndStats");
		Assert.Equal("YOU WIN", Text("PanelPauseAndStats/TextResult"));
		Assert.Equal("KILLS: 0", Text("TextPlayerKillsByLevel"));
		Assert.True(Logged("EffectsSource plays gongEffect"));
		Assert.True(Active("ButtonNextLevel") && Active("ButtonContinueWithVideo"));
		Assert.False(Active("ButtonContinueWithCoins") || Active("ButtonPause"));
		Assert.True(Control("Walk").hidden && Control("J").hidden);
		Assert.Equal("Level-3", PlayerPrefs.GetString("lastLevelName", ""));
		// A second call to the results plus 100 frames still logs only one ad.
		Do("call _LevelsUIManager PauseTheGameAndStats", "run 100");
		Assert.Equal(1, Host.log.Count(l => l == "ad shown"));
	}

	[Fact]
	public void ResultsButtonsGoByAdsCoinsAndHealth()
	{
		// With 45000 coins, health 0 and no ad ready, only the coin continue button shows,
		// labelled with the coin count, and the lost level is not saved as the last level.
		Playing("Level-3", () => PlayerPrefs.SetInt("PlayerCoins", 45000));
		PlayerPrefs.SetInt("PlayerHealth", 0);
		Advertisement.ready = false;
		Do("call _LevelsUIManager PauseTheGameAndStats", "run 100");
		Assert.Equal("YOU LOSE", Text("PanelPauseAndStats/TextResult"));
		Assert.False(Active("ButtonContinueWithVideo") || Active("ButtonNextLevel"));
		Assert.True(Active("ButtonContinueWithCoins"));
		Assert.Equal("45000", Text("ButtonContinueWithCoins/Text"));
		Assert.Equal("", PlayerPrefs.GetString("lastLevelName", ""));
		Assert.DoesNotContain("ad shown", Host.log);

		// RemoveAds suppresses the ad even though Load set ads ready again.
		Playing("Level-3", () => PlayerPrefs.SetInt("RemoveAds", 1));
		Do("call _LevelsUIManager PauseTheGameAndStats", "run 100");
		Assert.DoesNotContain("ad shown", Host.log);
	}

	[Fact]
	public void ContinueWithCoinsPaysAndLoadsNextLevel()
	{
		Playing("Level-3", () => PlayerPrefs.SetInt("PlayerCoins", 50000));
		Do("call _LevelsUIManager PanelPauseAndStats_Commands ButtonContinueWithCoins");
		// 50000 coins become 5000, so continuing costs 45000, the same figure the previous test
		// expected on the button.
		Assert.Equal(5000, PlayerPrefs.GetInt("PlayerCoins", 0));
		Assert.Equal("Level-4", Application.loadedLevelName);
		Assert.Equal("Level-3", PlayerPrefs.GetString("lastLevelName", ""));
	}

	[Fact]
	public void ResultsCommandsVideoExitRestartAndMissingNextLevel()
	{
		Playing("Level-3");
		Do("call _LevelsUIManager PanelPauseAndStats_Commands ButtonContinueWithVideo");
		Assert.True(Logged("ad shown"));
		Assert.Equal("Level-4", Application.loadedLevelName);
		Do("run 1", "call _LevelsUIManager PanelPauseAndStats_Commands ButtonRestart");
		Assert.Equal("Level-4", Application.loadedLevelName);
		// One load of Level-4 comes from the video continue and one from the restart, so two are
		// logged.
		Assert.Equal(2, Host.log.Count(l => l == "scene loaded: Level-4"));
		// Level-50 has no next level, so Next loads nothing and no scene load is logged.
		Playing("Level-50", () => PlayerPrefs.SetString("lastLevelName", "Level-50"));
		Do("call _LevelsUIManager PanelPauseAndStats_Commands ButtonNextLevel");
		Assert.Equal("Level-50", Application.loadedLevelName);
		Assert.DoesNotContain(Host.log, l => l.StartsWith("scene loaded"));
		Do("call _LevelsUIManager PanelPauseAndStats_Commands ButtonResultExit");
		Assert.Equal("MainScreen", Application.loadedLevelName);
	}

	[Fact]
	public void PauseDialogPausesAndResumes()
	{
		Playing("Level-2");
		Do("call _PanelPauseUIController OnPauseTheGame");
		Assert.Equal(GameState.PAUSED, StateManager.gameState);
		Assert.True(Active("PanelDialogBoxInLevels"));
		Assert.True(Control("Walk").hidden && Control("A").hidden);
		Do("run 2");
		// Two frames after the pause dialog opens, the results panel's animator integer stays at
		// 0, unlike the 1 the bonus results set.
		Assert.Equal(0, Obj("PanelPauseAndStats").GetComponent<Animator>().GetInteger("PanelPauseAndStats"));
		Do("call _PanelPauseUIController OnPauseTheGame");
		Assert.Equal(GameState.PLAYING, StateManager.gameState);
		Assert.False(Active("PanelDialogBoxInLevels") || Control("Walk").hidden);
		Do("call _PanelPauseUIController ExitGameSayYesInLevels");
		Assert.Equal("MainScreen", Application.loadedLevelName);
	}

	[Fact]
	public void PauseDialogUnderEscapeAndNoLetsTimeRun()
	{
		Playing("Level-2");
		Do("key Escape", "run 1");
		Assert.Equal(GameState.PAUSED, StateManager.gameState);
		Do("key Escape", "run 1");
		Assert.Equal(GameState.PLAYING, StateManager.gameState);
		Assert.False(Active("PanelDialogBoxInLevels"));
		Do("key Escape", "run 1");
		// The third Escape opens the dialog again; time is stopped by hand, and answering No must
		// set the time scale back to 1 and keep the game playing.
		Time.timeScale = 0;
		Do("call _PanelPauseUIController ExitGameSayNoInLevels");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameState.PLAYING, StateManager.gameState);
		// Once the results are showing, the pause button must not open the pause dialog.
		Do("call _LevelsUIManager PauseTheGameAndStats", "call _PanelPauseUIController OnPauseTheGame");
		Assert.False(Active("PanelDialogBoxInLevels"));
	}

	[Fact]
	public void AirNinjaDriftsFacesAndThrows()
	{
		Playing("Level-2");
		// While playing, UpdateHealth -1 takes the ninja from three health to two; under Load
		// alone, without the panel dismissed, it stays at three, as the next test checks.
		Do("call AirNinja UpdateHealth -1");
		Do("run 150");
		var ninja = Obj("AirNinja").transform;
		// With the player near x = 0, the drift keeps the ninja within 4.1 units on x and between
		// -2 and 0 on y.
		Assert.InRange(ninja.position.x, -4.1f, 4.1f);
		Assert.InRange(ninja.position.y, -2f, 0f);
		Assert.Equal(2, Obj("AirNinja").GetComponent<AirNinjaScript>().GetHealth());
		Do("call AirNinja FindPlayerAndThrowWeapon");
		var shuriken = GameObject.FindGameObjectsWithTag("shuriken").Single();
		Assert.Equal(1, Anim("AirNinja", "State"));
		Do("call AirNinja ShurikenDeactive");
		Assert.False(shuriken.activeSelf);
	}

	[Fact]
	public void AirNinjaFacingBoundsAndStateRules()
	{
		Load("Level-2");
		Do("call AirNinja UpdateHealth -1");
		Assert.Equal(3, Obj("AirNinja").GetComponent<AirNinjaScript>().GetHealth());
		Do("call PanelInstantMessage GotoPanelInstantMessageStateIdle", "run 1");
		// A w of 1 means no rotation, so the ninja first faces its default way.
		Assert.Equal(1, AirNinjaFacingW());
		Obj("Player").transform.position = new Vector3(9, 0, 0);
		Do("run 100");
		Assert.InRange(Obj("AirNinja").transform.position.x, 9 - 4.1f, 9 + 4.1f);
		Obj("AirNinja").transform.position = new Vector3(5, -1, 0);
		Do("run 1");
		// A w near 0 is a half turn, so with the ninja at x 5 and the player at x 9 it has turned
		// round.
		Assert.True(AirNinjaFacingW() < 0.001f);
		// Right of the player and away from x = 0, the ninja drifts instead of turning back every step.
		Obj("AirNinja").transform.position = new Vector3(13, -1, 0);
		var xs = new List<float>();
		for (int i = 0; i < 50; i++) { Do("run 1"); xs.Add(Obj("AirNinja").transform.position.x); }
		// A direction change is a sign flip between the steps before and after a position; 50
		// positions give 48 such products, and at most 10 may be negative.
		Assert.InRange(Enumerable.Range(2, 48).Count(i => (xs[i] - xs[i - 1]) * (xs[i - 1] - xs[i - 2]) < 0), 0, 10);
		Obj("Player").transform.position = new Vector3(30, 0, 0);
		// With the player at x 30 the ninja throws nothing.
		Do("call AirNinja FindPlayerAndThrowWeapon");
		Assert.Empty(GameObject.FindGameObjectsWithTag("shuriken"));
	}

	static float AirNinjaFacingW() { return Math.Abs(Obj("AirNinja").transform.rotation.w); }

	[Fact]
	public void BlackNinjaFacesAndThrowsWhilePlaying()
	{
		Load("Level-2");
		// Before the instant message is dismissed, the black ninja neither throws nor loses
		// health.
		Do("call BlackNinja FindPlayerAndThrowWeapon", "call BlackNinja UpdateHealth -1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("shuriken"));
		Assert.Equal(2, Obj("BlackNinja").GetComponent<BlackNinjaScript>().GetHealth());
		Do("call PanelInstantMessage GotoPanelInstantMessageStateIdle", "call Player SetTriggerStayLocked true", "call BlackNinja FindPlayerAndThrowWeapon");
		Assert.Single(GameObject.FindGameObjectsWithTag("shuriken"));
		// A |y| near 1 is a half turn about the y axis, so the ninja faces the player.
		Assert.InRange(Math.Abs(Obj("BlackNinja").transform.rotation.y), 0.999f, 1.001f);
		Assert.False(Obj("Player").GetComponent<PlayerControllerScript>().triggerStayLocked);
	}

	[Fact]
	public void ShurikenFliesTowardWherePlayerWas()
	{
		Playing("Level-2");
		Do("call BlackNinja FindPlayerAndThrowWeapon");
		var shuriken = GameObject.FindGameObjectsWithTag("shuriken").Single().transform;
		// The shuriken starts at (6, 1.7, 0); after the player moves, its y/x ratio stays 1.7/6,
		// so it keeps on the line toward the origin, where the player stood at the throw.
		Assert.Equal(new Vector3(6, 1.7f, 0), shuriken.position);
		Obj("Player").transform.position = new Vector3(0, -3, 0);
		Do("run 10");
		Assert.True(shuriken.position.x < 6);
		Assert.Equal(1.7 / 6, (double)(shuriken.position.y / shuriken.position.x), 3);
	}

	[Fact]
	public void HitEffectsShowSplashAndSparks()
	{
		Playing("Level-2");
		Obj("Player").transform.position = new Vector3(2, 1, 0);
		Do("call _LevelsUIManager ShowBloodPanelForEnemy", "call _LevelsUIManager ShowBloodPanelForPlayer", "call _LevelsUIManager ShowClashShurikenPanel");
		Assert.True(Active("PanelBloodForEnemy") && Active("PanelBloodForPlayer"));
		Assert.Equal("trigger", Anim("PanelBloodForEnemy", "Splash"));
		// The enemy splash is expected to be tinted black.
		Assert.Equal(Color.black, Obj("PanelBloodForEnemy").GetComponent<CanvasRenderer>().GetColor());
		Assert.Equal(new Vector3(2, 1, 0), Obj("HitRedWhite").transform.position);
		// The spark effect is placed at the player's position of (2, 1, 0) and is expected to emit
		// 100 particles.
		Assert.Equal(100, Obj("HitRedWhite").GetComponent<ParticleSystem>().particleCount);
	}

	[Fact]
	public void CameraStaysOneUnitAheadOfPlayer()
	{
		Load("Level-2");
		Obj("Player").transform.position = new Vector3(7, 2, 0);
		Do("run 1");
		// With the player at (7, 2), the camera is expected at x 8, one unit ahead, with y 0 and z
		// -10.
		Assert.Equal(new Vector3(8, 0, -10), Camera.main.transform.position);
	}

	[Fact]
	public void FlagCirclesTakeTheLevelFlag()
	{
		Load("Level-7");
		Assert.Equal("flag-7", Obj("FlagCircle").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void AnimationEvents()
	{
		Load("Level-2");
		Do("call Player PlayerSlashing");
		Assert.Equal(SlashState.SLASHING, StateManager.slashState);
		Do("call Player SetTriggerStayLocked true", "call Player PlayerIdle");
		Assert.Equal(SlashState.IDLE, StateManager.slashState);
		Assert.False(Obj("Player").GetComponent<PlayerControllerScript>().triggerStayLocked);
		Assert.Equal(false, Anim("Player", "Pushing"));
		Do("call Player PlayerPushing", "call PanelInstantMessage PlayStoryPanelSound", "call PanelInstantMessage PlayRandomSoundEffect");
		Assert.True(Logged("EffectsSource plays effect1") && Logged("EffectsSource plays effect20") && Logged("EffectsSource plays effect3"));
		// The whole log after the Load is expected to hold exactly four lines from these calls.
		Assert.Equal(4, Host.log.Count);
		Obj("ShowPlus1").GetComponent<Animator>().SetInteger("Plus1OnlyShow", 1);
		Do("call ShowPlus1 ShowPlus1_GotoIdleState", "call PanelInstantMessage HidePanel");
		Assert.Equal(0, Anim("ShowPlus1", "Plus1OnlyShow"));
		Assert.False(Active("PanelInstantMessage"));
		Do("call PanelBloodForEnemy LoadTheScene TESTScene");
		Assert.Equal("TESTScene", Application.loadedLevelName);
	}

	[Fact]
	public void TestSceneChoosesALevel()
	{
		Load("TESTScene");
		var options = Obj("DropdownScenes").GetComponent<Dropdown>().options;
		// The dropdown lists "1" to "50", and option index 6 is expected to load Level-7.
		Assert.Equal(Enumerable.Range(1, 50).Select(i => i.ToString()), options.Select(o => o.text));
		Do("set DropdownScenes 6", "call _TESTScenePlay OnTestPlayScene");
		Assert.Equal("Level-7", Application.loadedLevelName);
	}

	[Fact]
	public void OneGameManagerSurvivesLoads()
	{
		Load("MainScreen");
		var manager = GameManager.Instance;
		Load("Level-2");
		// The same instance after another load, and a single _GameManager and _SoundManager in the
		// host, show that the managers persist with no second copy.
		Assert.Same(manager, GameManager.Instance);
		Assert.Single(Host.objects, o => o.name == "_GameManager");
		Assert.Single(Host.objects, o => o.name == "_SoundManager");
		manager.SetPlayerName("Kenji");
		manager.SetShurikenCountToThrow(3);
		Assert.Equal("Kenji", PlayerPrefs.GetString("PlayerName", ""));
		Assert.Equal("Kenji", manager.GetPlayerName());
		Assert.Equal(3, manager.GetShurikenCountToThrow());
		// Screen sleep is expected to be turned off once the manager exists.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}
}
