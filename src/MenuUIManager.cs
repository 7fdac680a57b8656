/*
 * Drives the main menu scene. On Start it shows the main panel, fills the labels from the language
 * manager using the "lng" preference, syncs the two sound toggles with the stored flags, switches
 * to menu music and may show the ad panel. UI buttons then call the public methods. These open
 * panels by name through ShowPanel, hide them through animator triggers, change language, toggle
 * sound, reset saved data or open external links. Several link buttons add 5000 coins through the
 * stats manager when the device reports a network and then refresh the freebies coin label.
 * Collaborators are reached through GameObject.Find on "_SoundManager", "_StatsManager" and
 * "_LanguageManager", so those objects must be active in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using System.Net;

public class MenuUIManager : MonoBehaviour
{
	private Text ButtonPlayText;
    private lngManager lngMngr;
    /// <summary>
    /// Current language, reloaded from the "lng" preference by ReadAllMenuSceneTexts and reused by
    /// OnInstallAndEarnClick when it rewrites its label.
    /// </summary>
    private Languages lang;

	public GameObject canvasMenuUI;
    public GameObject PanelMain;
    public GameObject PanelShopDojo;
    public GameObject PanelFreebies;
    public GameObject PanelOptions;
    public GameObject PanelCredits;
    public GameObject PanelDialogBox;
    public GameObject PanelDialogBoxNewCareer;
    public GameObject PanelReklam;
    public Toggle ToggleMusicOnOff;
    public Toggle ToggleEffectsOnOff;
	public GameObject ImageLoadingBackground;

    // Main Menu texts fields
    public Text TextPlay;
    public Text TextOptions;
    public Text TextExit;
    public Text TextInfo;
    public Text TextFrees;
    public Text TextDojo;
    public Text TextLanguages;
    public Text TextSettings;
    public Text TextMusic;
    public Text TextEffects;
    public Text TextResetData;
    public Text TextOptionsBACK;
    public Text TextQuit;
    public Text TextSayYes;
    public Text TextSayNo;
    public Text TextCoins;
    public Text TextVideo;
    public Text TextInstall;
    public Text TextTotalCoinsInFreebies;
    public Text TextShop;
    public Text TextBuyRemoveAds;
    public Text TextBuyUnlimitedTanto;
    public Text TextBuyBlueSkin;
    public Text TextTotalCoins;
    public Text TextBuyResult;
    public Text TextRestorePurchases;
    public Text TextQuitNewCareer;
    public Text TextSayYesNewCareer;
    public Text TextSayNoNewCareer;

    /// <summary>
    /// True while the exit dialog is up. ExitGame and the Escape handler set it; ExitGameSayNo and
    /// the Escape handler clear it. The new-career dialog does not touch it.
    /// </summary>
    bool dialogBoxIsOn = false;

    void Start()
    {
		PanelMain.SetActive (true);
		ReadAllMenuSceneTexts ();

        // Missing preferences default to 1, so a fresh install starts with both toggles on. Any
        // stored value other than 1 turns the matching toggle off.
        int isMusicSoundOn = PlayerPrefs.GetInt("IsMusicSoundOn", 1);
        int isEffectSoundOn = PlayerPrefs.GetInt("IsEffectSoundOn", 1);

        if (isMusicSoundOn == 1)
            ToggleMusicOnOff.isOn = true;
        else
            ToggleMusicOnOff.isOn = false;

        if(isEffectSoundOn == 1)
            ToggleEffectsOnOff.isOn = true;
        else
            ToggleEffectsOnOff.isOn = false;

		// Game music is stopped before menu music starts, so only the menu track is left playing.
		GameObject.Find ("_SoundManager").GetComponent<SoundEffectManagerScript> ().StopGameMusic ();
		GameObject.Find ("_SoundManager").GetComponent<SoundEffectManagerScript> ().PlayMenuMusic ();

		// The coin count is turned into a string by concatenating it with an empty string.
		TextTotalCoinsInFreebies.text = GameObject.Find ("_StatsManager").GetComponent<StatsManagerScript> ().GetPlayerCoins () + "";

        // Counts menu loads under the "JewelReklamGostermeSayisi" preference, adding one on every
        // Start. Since it is saved before the check below, the first load stores 1.
        int JewelReklamGostermeSayisi = PlayerPrefs.GetInt("JewelReklamGostermeSayisi", 0);
        JewelReklamGostermeSayisi++;
        PlayerPrefs.SetInt("JewelReklamGostermeSayisi", JewelReklamGostermeSayisi);

        if(PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            // When "RemoveAds" is 0, the ad panel shows if the count modulo 10 is 2. For example,
            // loads 2, 12 and 22 show it, while loads 1, 3 and 11 do not.
            if (JewelReklamGostermeSayisi % 10 == 2)
            {
                PanelReklam.SetActive(true);
            }
        }
    }

	void Update()
	{
		// Escape is polled once per frame; see OnBackButtonPressed.
		OnBackButtonPressed ();
	}








    /// <summary>
    /// Casts the "lng" preference (default 0) to Languages and sets each label from the language
    /// manager by key. Some labels share a key: TextCoins uses "TextFrees", and the new-career
    /// dialog reuses "TextQuit", "TextSayYes" and "TextSayNo". Start, SelectLanguageCommand and
    /// every HideUIPanelGoBack call this, so the labels follow the latest saved language.
    /// </summary>
    private void ReadAllMenuSceneTexts()
    {
        lang = (Languages)PlayerPrefs.GetInt("lng", 0);
        TextPlay.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextPlay");
        TextOptions.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextOptions");
        TextExit.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextExit");

        TextInfo.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextInfo");
        TextFrees.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextFrees");
        TextDojo.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextDojo");

        TextLanguages.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextLanguages");
        TextSettings.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSettings");
        TextMusic.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextMusic");
        TextEffects.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextEffects");
        TextResetData.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextResetData");
        TextOptionsBACK.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextOptionsBACK");
        TextQuit.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextQuit");
        TextSayYes.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSayYes");
        TextSayNo.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSayNo");

        TextCoins.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextFrees");
        TextVideo.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextVideo");
        TextInstall.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextInstall");

        TextShop.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextShop");
        TextBuyRemoveAds.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextBuyRemoveAds");
        TextBuyBlueSkin.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextBuyBlueSkin");
        TextBuyResult.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextBuyResult");
        TextRestorePurchases.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextRestorePurchases");

        TextQuitNewCareer.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextQuit");
        TextSayYesNewCareer.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSayYes");
        TextSayNoNewCareer.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSayNo");
    }

    /// <summary>
    /// Saves the chosen index before re-reading, so ReadAllMenuSceneTexts picks it up. The int must
    /// be a valid Languages value.
    /// </summary>
    public void SelectLanguageCommand(int lng)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
        PlayerPrefs.SetInt("lng", lng);
        ReadAllMenuSceneTexts();
    }




	public void GotoLevel()
	{
		// The loading image is activated first, then the scene named by the stats manager's
		// next-level answer is loaded.
		ImageLoadingBackground.SetActive (true);

		Application.LoadLevel(GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetNextLevelNameToPlay());
	}




    /// <summary>
    /// Compares the name against fixed strings; an unknown name only plays the click sound. Each
    /// panel is activated before its trigger is set, so its Animator is running. Ordinary panels
    /// use the "ShowPanel" trigger and the two dialogs use "showDialogBox". The main and ad panels
    /// are only activated.
    /// </summary>
    public void ShowPanel(string PanelName)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();

        if (PanelName == "PanelMain")
        {
            PanelMain.SetActive(true);
        }
		else if (PanelName == "PanelShopDojo")
        {
            PanelShopDojo.SetActive(true);
            // The previous purchase result is cleared only after the panel is active, because
            // GameObject.Find returns active objects only. The object must sit at this exact
            // hierarchy path.
            GameObject.Find("_UIMenuCanvas/PanelShopDojo/TextBuyResult").GetComponent<Text>().text = string.Empty;
            PanelShopDojo.GetComponent<Animator>().SetTrigger("ShowPanel");

            // Once "RemoveAds" is 1, the remove-ads button is made non-interactive. Nothing here
            // turns it back on.
            if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
            {
                GameObject.Find("_UIMenuCanvas/PanelShopDojo/ButtonRemoveAds").GetComponent<Button>().interactable = false;
            }
			// The restore-purchases button is hidden every time the shop opens.
			PanelShopDojo.transform.Find("ButtonRestorePurchases").gameObject.SetActive(false);
        }
        else if (PanelName == "PanelFreebies")
        {
            PanelFreebies.SetActive(true);
            PanelFreebies.GetComponent<Animator>().SetTrigger("ShowPanel");
            
        }
        else if (PanelName == "PanelOptions")
        {
            PanelOptions.SetActive(true);
            PanelOptions.GetComponent<Animator>().SetTrigger("ShowPanel");
        }
        else if (PanelName == "PanelCredits")
        {
            PanelCredits.SetActive(true);
            PanelCredits.GetComponent<Animator>().SetTrigger("ShowPanel");
        }
        else if (PanelName == "PanelDialogBox")
        {
            PanelDialogBox.SetActive(true);
            PanelDialogBox.GetComponent<Animator>().SetTrigger("showDialogBox");
        }
        else if (PanelName == "PanelDialogBoxNewCareer")
        {
            PanelDialogBoxNewCareer.SetActive(true);
            PanelDialogBoxNewCareer.GetComponent<Animator>().SetTrigger("showDialogBox");
        }
        else if(PanelName == "PanelReklam")
        {
            PanelReklam.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the "HidePanel" trigger but does not deactivate the panel itself. It then re-reads all
    /// labels, so any language change made inside a panel shows on return.
    /// </summary>
    public void HideUIPanelGoBack(GameObject panel)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
        panel.GetComponent<Animator>().SetTrigger("HidePanel");
        ReadAllMenuSceneTexts();
    }

    /// <summary>
    /// The ad panel always starts hiding. When internetReachability is anything other than
    /// NotReachable, 5000 coins are added, the label is refreshed and a Play Store page opens.
    /// Reachability reports only the network type, not whether a server answers.
    /// </summary>
    public void HideReklamPanelOpenStoreLink(GameObject panel)
    {
        panel.GetComponent<Animator>().SetTrigger("HidePanel");

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().UpdatePlayerCoins(5000);
            TextTotalCoinsInFreebies.text = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerCoins() + "";

            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
            string url = "https://play.google.com/store/apps/details?id=com.sayagames.jewelBladeGame";
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// Hides the ad panel with no sound and no reward.
    /// </summary>
    public void HideReklamPanel(GameObject panel)
    {
        panel.GetComponent<Animator>().SetTrigger("HidePanel");
    }

    public void ExitGame()
    {
        ShowPanel("PanelDialogBox");
        dialogBoxIsOn = true;
    }

    /// <summary>
    /// The dialog's hide trigger is set before Application.Quit, which has no effect when running
    /// in the editor.
    /// </summary>
    public void ExitGameSayYes()
    {
        HideUIPanelGoBack(PanelDialogBox);
        Application.Quit();
    }
    public void ExitGameSayNo()
    {
        HideUIPanelGoBack(PanelDialogBox);
        dialogBoxIsOn = false;
    }

    /// <summary>
    /// ResetData keeps "lng", so the label refresh inside HideUIPanelGoBack still uses the player's
    /// language.
    /// </summary>
    public void NewCareerSayYes()
    {
        ResetData();
        HideUIPanelGoBack(PanelDialogBoxNewCareer);
    }

    public void NewCareerSayNo()
    {
        HideUIPanelGoBack(PanelDialogBoxNewCareer);
    }

    public void OnNewCareerClick()
    {
        ShowPanel("PanelDialogBoxNewCareer");
    }

    /// <summary>
    /// Three keys are read before PlayerPrefs.DeleteAll wipes everything. Afterwards
    /// "lastLevelName" becomes "Level-0" and "lng" is always written back. "RemoveAds" and
    /// "ShadowSkinPurchased" come back only if they were 1. All other keys, including the sound
    /// flags and the ad counter, fall back to their defaults on the next read.
    /// </summary>
    public void ResetData()
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
		int lng = PlayerPrefs.GetInt("lng", 0);
		int removeAds = PlayerPrefs.GetInt("RemoveAds", 0);
		int shadowSkinPurchased = PlayerPrefs.GetInt("ShadowSkinPurchased", 0);
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetString("lastLevelName", "Level-0");

		PlayerPrefs.SetInt("lng", lng);
		if(removeAds == 1)
			PlayerPrefs.SetInt("RemoveAds", 1);

		if (shadowSkinPurchased == 1)
			PlayerPrefs.SetInt("ShadowSkinPurchased", 1);
    }

    /// <summary>
    /// Reads the toggle's new state. Turning on enables music and plays the menu track; turning off
    /// disables music and stops both the menu and game tracks.
    /// </summary>
    public void MusicOnOff(Toggle t)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();

        if(t.isOn)
        {
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().EnableDisableMusicSounds(true);
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayMenuMusic();
        }
        else
        {
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().EnableDisableMusicSounds(false);
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().StopMenuMusic();
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().StopGameMusic();
        }
    }

    /// <summary>
    /// Turning effects off also stops any effect already playing; turning them on only enables
    /// them.
    /// </summary>
    public void EffectsOnOff(Toggle t)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();

        if(t.isOn)
        {
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().EnableDisableEffectSounds(true);
        }
        else
        {
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().EnableDisableEffectSounds(false);
            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().StopAllEffects();
        }
    }







    /// <summary>
    /// Acts only in the "MainScreen" scene and on key release, so one press toggles once. If the
    /// dialog is open, Escape hides it and returns early, which stops the same press from reopening
    /// it below.
    /// </summary>
    public void OnBackButtonPressed()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "MainScreen")
            {
                if (dialogBoxIsOn)
                {
                    HideUIPanelGoBack(PanelDialogBox);
                    dialogBoxIsOn = false;
                    return;
                }
                ShowPanel("PanelDialogBox");
                dialogBoxIsOn = true;
            }
        }
    }


    /// <summary>
    /// Opens the Facebook page with a click sound and grants no coins.
    /// </summary>
    public void OnButtonFacebookClick()
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
        string url = "https://www.facebook.com/sayagames/";
        Application.OpenURL(url);
    }

    /// <summary>
    /// With a network reported, adds 5000 coins and refreshes the label before opening a Play Store
    /// page. Every qualifying click adds another 5000.
    /// </summary>
    public void OnButtonFacebookLikeClick()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().UpdatePlayerCoins(5000);

            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
            TextTotalCoinsInFreebies.text = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerCoins() + "";
            string url = "https://play.google.com/store/apps/details?id=com.sayagames.samuraininjafighter";
            Application.OpenURL(url);
        }
    }

    public void OnShareToTwitter(string text)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().UpdatePlayerCoins(5000);
            TextTotalCoinsInFreebies.text = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerCoins() + "";

            string url = "https://play.google.com/store/apps/details?id=com.sayagames.samuraininjafighter";
            Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(text) + "&url=" + WWW.EscapeURL(url) + "&lang=" + WWW.EscapeURL("en"));
        }
    }

    public void OnButtonYoutubeClick()
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
        string url = "https://www.youtube.com/user/sayagamers";
        Application.OpenURL(url);
    }

    /// <summary>
    /// Plays the click sound and opens a fixed website link; no coins are granted.
    /// </summary>
    public void OnButtonSayagamesSiteClick()
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
        string url = "http://www.sayagames.example";
        Application.OpenURL(url);
    }

    /// <summary>
    /// With a network reported, grants 5000 coins and opens the YouTube subscription page.
    /// </summary>
    public void OnButtonSubscribeClick()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().UpdatePlayerCoins(5000);
            TextTotalCoinsInFreebies.text = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerCoins() + "";
            Application.OpenURL("http://www.youtube.com/subscription_center?add_user=sayagamers");
        }
    }

    /// <summary>
    /// Only refreshes the coin label from the stats manager; it grants nothing itself.
    /// </summary>
    public void OnButtonFreeVideoClick()
    {
        TextTotalCoinsInFreebies.text = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerCoins() + "";
    }

    /// <summary>
    /// The label is first reset to "TextInstall", which clears an earlier "NoConnection" message. A
    /// key not listed in the switch opens nothing but still grants 5000 coins. Without a network,
    /// the label shows the "NoConnection" text instead.
    /// </summary>
    public void OnInstallAndEarnClick(string appLink)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            TextInstall.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextInstall");

            GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
            switch (appLink)
            {
                case "Football":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.clickfootball");
                    break;
                case "Boxer":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.shadowboxer");
                    break;
                case "Commando":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.commandosoldieratwar");
                    break;
                case "Cowboy":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.gunshootercowboy");
                    break;
                case "Xinterstellar":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.xinterstellar");
                    break;
                case "Airjet":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.airjetfighter");
                    break;
                case "Canyon":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.airplanejetfightercanyon");
                    break;
                case "Helicopter":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.helicoptercanyoncombat");
                    break;
                case "Motocross":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.motocrossstuntracer");
                    break;
                case "Motorbike":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.motorbikestuntracer");
                    break;
                case "Cruise":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.cruisemotorcyclestuntracer");
                    break;
                case "Draw":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sayagames.drawmindlines");
                    break;
            }

            GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().UpdatePlayerCoins(5000);

            TextTotalCoinsInFreebies.text = GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerCoins() + "";

        }
        else
        {
            TextInstall.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "NoConnection");
        }

    }

    /// <summary>
    /// Static check that opens a stream to the Play Store with WebClient and returns true as soon
    /// as the open succeeds, without reading any data. Any exception returns false. The call blocks
    /// the calling thread, and the using blocks dispose both the stream and the client.
    /// </summary>
    public static bool CheckForInternetConnectionForGooglePlay()
    {
        try
        {
            using (var client = new WebClient())
            using (var stream = client.OpenRead("https://play.google.com/store/apps"))
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

}
