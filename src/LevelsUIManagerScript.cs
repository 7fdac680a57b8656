/*
 * Runs the in-level HUD and the end-of-level result panel. Start caches animators, manager
 * scripts, HUD texts and touch controls, then shows the level-name intro; the other methods rely
 * on these cached fields. While StateManager.gameState is PLAYING, LateUpdate refreshes the
 * counters and FixedUpdate runs the bonus countdown and the shuriken tutorial prompt. A death or
 * an expired timer sets the state to PAUSED, and PauseTheGameAndStats then fills the result panel
 * and picks which continue buttons stay visible. PanelPauseAndStats_Commands turns button names
 * into scene loads. Time.timeScale is global, so a pause or prompt that sets it to 0 lasts until
 * some code sets it back.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LevelsUIManagerScript : MonoBehaviour
{
	public GameObject canvasBlood;
	public GameObject panelBloodForEnemy;
	public GameObject panelBloodForPlayer;
	/// <summary>
	/// Fetched from the panel objects in Start, so the panels must carry an Animator.
	/// </summary>
	private Animator panelBloodAnimForEnemy;
	private Animator panelBloodAnimForPlayer;
	
	public GameObject HitRedWhite;
	
	public GameObject panelInstantMessage;
	private Animator panelInstantMessageAnim;
	
	public GameObject panelPauseAndStats;
	private Animator panelPauseAndStatsAnim;
	
	private Text textHealth;
	private Text textTanto;
	private Text textCoins;
	
	private TouchStick zonePLAYER;
	private TouchZone zoneTANTO;
	private TouchZone zoneSWORD;
	private TouchZone zoneJUMP;
	
	private lngManager lngMngr;
	private Languages lang;
	
	public Text TextResult;
	public Text TextWatchVideoFree;
	public Text TextTimer;
	public Image ImageTimer;
	
	/// <summary>
	/// Read once in Start from the LEVEL-OPTIONS object. It switches the timer, the result texts
	/// and the tutorial path.
	/// </summary>
	private bool IsBonusLevel;
	private float BonusTimeOut;
	
	private bool IsTutorialLevel;
	private bool IsShurikenTutorialCompleted;
	public Text TextTutorial_Shuriken;

	public Slider slider;
	
	private StatsManagerScript statsmanagerscript;
	private SoundEffectManagerScript soundmanagerscript;
	
	/// <summary>
	/// Stops ShowReklam from showing more than one ad per scene load.
	/// </summary>
	private bool AdShown;

	public void SetIsShurikenTutorialCompleted(){
		IsShurikenTutorialCompleted = true;
	}
	
	void Start()
	{
		panelBloodAnimForEnemy = panelBloodForEnemy.GetComponent<Animator>();
		panelBloodAnimForPlayer = panelBloodForPlayer.GetComponent<Animator>();
		panelInstantMessageAnim = panelInstantMessage.GetComponent<Animator>();
		panelPauseAndStatsAnim = panelPauseAndStats.GetComponent<Animator>();
		
		statsmanagerscript = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>();
		soundmanagerscript = GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>();
		
		// A health of 0 or less left over from the last level is restored before the slider reads
		// it.
		if (statsmanagerscript.GetPlayerHealth() <= 0) {
			statsmanagerscript.ResetPlayerHealth();
		}

		slider.maxValue = statsmanagerscript.GetPlayerMaxHealth();
		slider.value = statsmanagerscript.GetPlayerHealth();
		// Recolours the bar at once, so it matches the starting health before the first frame.
		UpdateSlider();

		
		textHealth = GameObject.Find("PanelHeadDisplay/TextHealth").GetComponent<Text>();
		textCoins = GameObject.Find("PanelHeadDisplay/TextCoins").GetComponent<Text>();
		textTanto = GameObject.Find("PanelHeadDisplay/TextTanto").GetComponent<Text>();
		
		// The clan symbol comes from a SpriteRenderer on a scene object named exactly like the
		// loaded scene.
		Sprite levelNameSprite = GameObject.Find(Application.loadedLevelName).gameObject.GetComponent<SpriteRenderer>().sprite;
		
		panelInstantMessage.SetActive(true);
		
		// Random.Range with int bounds excludes the upper bound, so one of the two intro sounds is
		// picked with equal chance.
		switch (Random.Range(0,2))
		{
			case 0:  soundmanagerscript.PlaySpecificEffect(2,false);  break;
			case 1:  soundmanagerscript.PlaySpecificEffect(3,false);  break;
		}
		
		GameObject.Find("_UILevelCanvas/PanelInstantMessage/ImageClanSymbolLevel").GetComponent<Image>().sprite = levelNameSprite;
		// A scene named "Level-7" is shown as "7".
		GameObject.Find("_UILevelCanvas/PanelInstantMessage/TextLevelName").GetComponent<Text>().text = Application.loadedLevelName.Replace("Level-",string.Empty);
		
		ReadAllMenuSceneTexts();
		
		IsBonusLevel = GameObject.Find("LEVEL-OPTIONS").GetComponent<LevelOptionsController>().GetIsBonusLevel();
		IsTutorialLevel = GameObject.Find("LEVEL-OPTIONS").GetComponent<LevelOptionsController>().GetIsTutorialLevel();
		
		if (IsBonusLevel)
		{
			ImageTimer.gameObject.SetActive(true);
			TextTimer.gameObject.SetActive(true);
			BonusTimeOut = GameObject.Find("LEVEL-OPTIONS").GetComponent<LevelOptionsController>().GetBonusTimeOut();
			GameObject.Find("Player").GetComponent<SmoothFollowPlayerScript>().enabled = false;
		} 
		
		zonePLAYER = CFInput.ctrl.GetStick("Walk");
		zoneTANTO = CFInput.ctrl.GetZone("B");
		zoneSWORD = CFInput.ctrl.GetZone("A");
		zoneJUMP = CFInput.ctrl.GetZone("J");
		
		// Control sizes follow the screen width. At 1740 pixels the stick is 2.0 and each button
		// is about 1.93 by 1.83.
		zonePLAYER.sizeCm = Screen.currentResolution.width / 870f;
		zoneSWORD.sizeCm = new Vector2(Screen.currentResolution.width / 900f,Screen.currentResolution.width / 950f);   
		zoneTANTO.sizeCm = new Vector2(Screen.currentResolution.width / 900f, Screen.currentResolution.width / 950f); 
		zoneJUMP.sizeCm = new Vector2(Screen.currentResolution.width / 900f, Screen.currentResolution.width / 950f); 
		
		panelInstantMessageAnim.SetInteger("PanelInstantMessageState", 1);  		
		
		statsmanagerscript.ResetPlayerKillsByLevel();
		
		// Time.timeScale is reset to 1 because a 0 set by a pause or tutorial prompt in an earlier
		// scene would otherwise still freeze this one.
		StateManager.gameState = GameState.STARTING;
		Time.timeScale = 1;
	}

	public void UpdateSlider(){
		slider.maxValue = statsmanagerscript.GetPlayerMaxHealth();
		slider.value = statsmanagerscript.GetPlayerHealth();
		
		// The casts cause integer division. With maxValue 100 the bounds are 66 and 33, so 67
		// shows green, 50 yellow, and 33 or less red.
		int twoThirdth = (int)(2 * slider.maxValue) / 3;
		int thirdth = (int)(slider.maxValue) / 3;
		// ColorBlock is a struct, so it is changed on a copy and assigned back.
		var tempColor = slider.colors;
		
		if (slider.value > twoThirdth) {
			tempColor.disabledColor = Color.green;
		}
		else if (slider.value > thirdth) {
			tempColor.disabledColor = Color.yellow;
		}
		else {
			tempColor.disabledColor = Color.red;
		}
		slider.colors = tempColor;
		
	}
	void LateUpdate()
	{     
		if (StateManager.gameState == GameState.PLAYING)
		{
			textHealth.GetComponent<Text>().text = statsmanagerscript.GetPlayerHealth().ToString();
			textCoins.GetComponent<Text>().text = statsmanagerscript.GetPlayerCoins().ToString();
			textTanto.GetComponent<Text>().text = statsmanagerscript.GetPlayerTanto().ToString();
			// With no tanto left, the throw zone is hidden and disabled. It comes back as soon as
			// the count goes above zero.
			if (statsmanagerscript.GetPlayerTanto() <=0)
			{
				zoneTANTO.Disable();
				zoneTANTO.Hide();
				textTanto.GetComponent<Text>().text = "0";
			}
			else
			{
				zoneTANTO.Enable();
				zoneTANTO.Show();
			}
			
			// A death seen while playing switches to PAUSED first, so from the next frame the
			// PAUSED branch keeps the panel refreshed.
			if (statsmanagerscript.GetPlayerHealth() <= 0)
			{
				StateManager.gameState = GameState.PAUSED;
				PauseTheGameAndStats();
			}
		}
		else
		{
			if (StateManager.gameState == GameState.PAUSED)
			{
				// While PAUSED, the result panel is rebuilt each frame unless the pause dialog box
				// reports itself open.
				if (GameObject.Find("_PanelPauseUIController").GetComponent<PanelPauseUIControllerScript>().GetPauseDialogBoxIs()==false)
				{
					PauseTheGameAndStats();
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		if (StateManager.gameState == GameState.PLAYING)
		{
			
			if (IsBonusLevel==true)
			{
				soundmanagerscript.PlayTimerEffect();
				// Time.deltaTime inside FixedUpdate gives the fixed step, so the countdown drops
				// by one step per physics tick while the state is PLAYING.
				BonusTimeOut -= Time.deltaTime;
				if (BonusTimeOut <=0){
					TextTimer.text = "0";
					// Setting the state to PAUSED here makes the next LateUpdate open the result
					// panel through its PAUSED branch.
					StateManager.gameState = GameState.PAUSED;
				}
				TextTimer.text = (int)(BonusTimeOut) + string.Empty;
			}
			
			if (IsShurikenTutorialCompleted==false)
			{
				if (IsTutorialLevel)
				{
					if (IsBonusLevel==false)
					{
						var closest = FindClosestShuriken();
						if (closest != null)
						{
							// Only horizontal distance counts. The prompt fires once the player is
							// within 1.55 units of the nearest shuriken on x.
							if (Mathf.Abs(GameObject.Find("Player").transform.position.x - closest.transform.position.x) <= 1.55f)
							{
								TextTutorial_Shuriken.gameObject.SetActive(true);
								// Freezes the game while the prompt is up. The completed flag
								// keeps it from firing again.
								Time.timeScale = 0;
								IsShurikenTutorialCompleted = true;
							}
						}
					}
					else
					{
						// On a bonus tutorial level the prompt shows on the first playing tick,
						// with no distance check.
						TextTutorial_Shuriken.gameObject.SetActive(true);
						Time.timeScale = 0;
						IsShurikenTutorialCompleted = true;
					}
				}
			}
			else
			{
				// Once other code sets timeScale back to 1, the prompt is hidden on the next fixed
				// tick.
				if (Time.timeScale == 1.0f)
				{
					TextTutorial_Shuriken.gameObject.SetActive(false);
				}
			}
			
		}
	}
	/// <summary>
	/// Freezes time and marks the tutorial done, like the FixedUpdate prompt, but does not show the
	/// text.
	/// </summary>
	void SetTutorialCompletedInTime()
	{
		Time.timeScale = 0;
		IsShurikenTutorialCompleted = true;
	}
	
	/// <summary>
	/// Compares squared distances, which gives the same order as true distance without a square
	/// root. It returns null when nothing is tagged "shuriken". On equal distances the first object
	/// found is kept.
	/// </summary>
	GameObject FindClosestShuriken() {
		var gos = GameObject.FindGameObjectsWithTag("shuriken");
		GameObject closest = null;
		var distance = Mathf.Infinity;
		var position = GameObject.Find("Player").transform.position;
		foreach (var go in gos) {
			var diff = (go.transform.position - position);
			var curDistance = diff.sqrMagnitude;
			if (curDistance < distance) {
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}
	void ResetTimescaleForPanelDialogBoxInLevels()
	{
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Plays the click sound, hides the given panel and shows the four touch controls that
	/// PauseTheGameAndStats hides.
	/// </summary>
	public void HideUIPanelGoBack(GameObject panel)
	{
		soundmanagerscript.PlayButtonClickEffect();
		panel.SetActive(false);
		
		zonePLAYER.Show();
		zoneSWORD.Show();
		zoneTANTO.Show();
		zoneJUMP.Show();
	}
	
	void ReadAllMenuSceneTexts()
	{
		// The language index is stored in PlayerPrefs under "lng" and defaults to 0. It is cached
		// in lang for the texts built later in PauseTheGameAndStats.
		lang = (Languages)PlayerPrefs.GetInt("lng", 0);
		
		TextResult.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextResult");
		TextWatchVideoFree.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextWatchVideoFree");
		TextTutorial_Shuriken.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextTutorial_Shuriken");
	}
	
	public void ShowBloodPanelForEnemy()
	{
		panelBloodForEnemy.SetActive(true); 
		// Only the enemy splash is tinted black. The player splash keeps its own colour.
		panelBloodForEnemy.GetComponent<CanvasRenderer>().SetColor(Color.black);
		
		// Random float ranges give a different stretch on each hit, for example x between 1 and
		// 1.8. The int range for z rotation yields whole degrees from 0 to 354.
		Vector3 scale = new Vector3(Random.Range(1f,1.8f),Random.Range(1f,1.9f),Random.Range(1f,2.5f));
		Quaternion rotation = Quaternion.Euler(0,-180,Random.Range(0,355));
		
		panelBloodForEnemy.transform.localScale = scale;
		panelBloodForEnemy.transform.rotation = rotation;
		
		panelBloodAnimForEnemy.SetTrigger("Splash");
	}
	
	public void ShowBloodPanelForPlayer()
	{
		panelBloodForPlayer.SetActive(true); 
		
		Vector3 scale = new Vector3(Random.Range(1f,1.8f),Random.Range(1f,1.9f),Random.Range(1f,2.5f));
		Quaternion rotation = Quaternion.Euler(0,-180,Random.Range(0,355));
		
		panelBloodForPlayer.transform.localScale = scale;
		panelBloodForPlayer.transform.rotation = rotation;
		
		panelBloodAnimForPlayer.SetTrigger("Splash");
	}
	
	public void ShowClashShurikenPanel()
	{
		HitRedWhite.transform.position = GameObject.Find("Player").transform.position;
		// Moves the particle system to the player, then emits 100 particles at once.
		HitRedWhite.GetComponent<ParticleSystem>().Emit(100);
	}
	
	/// <summary>
	/// Builds one of three results. A bonus level shows total coins. A non-bonus win shows kills,
	/// the win text and a delayed ad. A death shows total coins and the lose text.
	/// </summary>
	void PauseTheGameAndStats()
	{	
		if (IsBonusLevel == true)
		{
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/TextPlayerKillsByLevel").GetComponent<Text>().text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextTotalCoins") + ": " + statsmanagerscript.GetPlayerCoins().ToString();
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/TextResult").GetComponent<Text>().text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextResult");
		}
		else
		{
			if (statsmanagerscript.GetPlayerHealth() > 0)
			{
				GameObject.Find("_UILevelCanvas/PanelPauseAndStats/TextPlayerKillsByLevel").GetComponent<Text>().text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextPlayerKillsByLevel") + ": " + statsmanagerscript.GetPlayerKillsByLevel();
				GameObject.Find("_UILevelCanvas/PanelPauseAndStats/TextResult").GetComponent<Text>().text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextResultWin");
				// Invoke runs ShowReklam 1.5 seconds later, so the panel appears before any ad.
				Invoke("ShowReklam", 1.5f);
				
			}
			else
			{
				if (statsmanagerscript.GetPlayerHealth() <= 0)
				{
					GameObject.Find("_UILevelCanvas/PanelPauseAndStats/TextPlayerKillsByLevel").GetComponent<Text>().text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextTotalCoins")+ ": " + statsmanagerscript.GetPlayerCoins().ToString();
					GameObject.Find("_UILevelCanvas/PanelPauseAndStats/TextResult").GetComponent<Text>().text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextResultLose");
					textHealth.GetComponent<Text>().text = "0";
				}
			}
		}
		
		soundmanagerscript.PlayGongEffect();
		
		panelPauseAndStats.SetActive(true);
		panelPauseAndStatsAnim.SetInteger("PanelPauseAndStats", 1);  
		
		// The video button is hidden while no ad is ready.
		if (!Advertisement.IsReady())
		{
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonContinueWithVideo").GetComponent<Button>().gameObject.SetActive(false);
		}
		
		// The coin button stays visible only when the player is dead and has at least the purchase
		// price. In that case the price is written on its label.
		if (statsmanagerscript.GetPlayerCoins() < GameManager.Instance.PlayerHealthPurchaseCoin)
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonContinueWithCoins").GetComponent<Button>().gameObject.SetActive(false);
		else
		{
			if (statsmanagerscript.GetPlayerHealth() <= 0)
			{
				GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonContinueWithCoins/Text").GetComponent<Text>().text = GameManager.Instance.PlayerHealthPurchaseCoin + string.Empty;
			}
			else
			{
				GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonContinueWithCoins").GetComponent<Button>().gameObject.SetActive(false);
			}
			
		}	
		
		if (statsmanagerscript.GetPlayerHealth() <= 0)
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonNextLevel").GetComponent<Button>().gameObject.SetActive(false);
		
		// On the scene named "Level-" plus levelCount minus 5 (with 25 scenes, "Level-20"), Next
		// Level is forced visible and both continue buttons are hidden.
		if (Application.loadedLevelName == "Level-" + (Application.levelCount - 5))
		{
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonNextLevel").GetComponent<Button>().gameObject.SetActive(true);
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonContinueWithVideo").GetComponent<Button>().gameObject.SetActive(false);
			GameObject.Find("_UILevelCanvas/PanelPauseAndStats/ButtonContinueWithCoins").GetComponent<Button>().gameObject.SetActive(false);
		}
		
		zonePLAYER.Hide();
		zoneSWORD.Hide();
		zoneTANTO.Hide();
		zoneJUMP.Hide();
		
		GameObject.Find("_UILevelCanvas/PanelHeadDisplayTimer/ButtonPause").GetComponent<Button>().gameObject.SetActive(false);
		
		
		// The level name is saved only when the player is alive, so a loss does not record it.
		if (statsmanagerscript.GetPlayerHealth()>0)
		{statsmanagerscript.SaveLastLevelName(Application.loadedLevelName);}
		
		GameObject.Find("Player").GetComponent<Animator>().SetBool("Ground", true);     
	}
	
	void ShowReklam()
	{
		// No ad is shown when the RemoveAds preference is nonzero. AdShown is set even when no ad
		// is ready, so no later retry happens in this scene.
		if ((PlayerPrefs.GetInt("RemoveAds", 0) == 0) && !AdShown)
		{
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
				AdShown = true;
			}
			else
			{
				AdShown = true;
			}
		}
	}
	
	public void PanelPauseAndStats_Commands(string commandName)
	{
		switch (commandName)
		{
			case "ButtonContinueWithVideo":  
				Advertisement.Show();
				// Calls Advertisement.Show and then loads the scene from GOTONextLevel in the same
				// step.
				Application.LoadLevel(statsmanagerscript.GOTONextLevel(Application.loadedLevelName));
			break;
				
			case "ButtonContinueWithCoins":  
				// Subtracts the purchase price from the coins before loading.
				statsmanagerscript.UpdatePlayerCoins(-GameManager.Instance.PlayerHealthPurchaseCoin);
				Application.LoadLevel(statsmanagerscript.GOTONextLevel(Application.loadedLevelName));
			break;
				
			case "ButtonResultExit":  
				Application.LoadLevel("MainScreen");
			break;
			
			case "ButtonRestart":  
				Application.LoadLevel(Application.loadedLevelName);				
			break;
			
			case "ButtonNextLevel":
			
				// Loads nothing if the next level name cannot be loaded.
				if (Application.CanStreamedLevelBeLoaded(statsmanagerscript.GetNextLevelNameToPlay()))
				{Application.LoadLevel(statsmanagerscript.GetNextLevelNameToPlay());}
				break;
		}
	}
}
