/*
 * Manages the in-level pause dialog. Escape or the pause button shows it, hides the four touch
 * controls and sets StateManager.gameState to PAUSED. The same inputs, or the No button, hide it,
 * show the controls again and set PLAYING. The dialogBoxIsOn flag tracks the dialog, and opening
 * is refused while the stats panel's "PanelPauseAndStats" animator integer equals 1. Start must
 * run first, because it fetches the controls from CFInput.ctrl and the stats panel Animator that
 * the later calls use.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPauseUIControllerScript : MonoBehaviour {

    /// <summary>
    /// Touch controls fetched by name in Start: stick "Walk" and zones "B", "A" and "J".
    /// </summary>
    TouchStick zonePLAYER;
    TouchZone zoneTANTO;
    TouchZone zoneSWORD;
    TouchZone zoneJUMP;

    private lngManager lngMngr;
    private Languages lang;

    public Text TextQuit;
    public Text TextSayYes;
    public Text TextSayNo;

    /// <summary>
    /// True while the pause dialog is shown; GetPauseDialogBoxIs exposes it to other code.
    /// </summary>
    bool dialogBoxIsOn = false;

    public GameObject PanelDialogBoxInLevels;

    Animator panelPauseAndStatsAnim;


	// Use this for initialization
	void Start () {
        zonePLAYER = CFInput.ctrl.GetStick("Walk");
        zoneTANTO = CFInput.ctrl.GetZone("B");
        zoneSWORD = CFInput.ctrl.GetZone("A");
        zoneJUMP = CFInput.ctrl.GetZone("J");
        ReadAllMenuSceneTexts();

        // Found by path at Start, so "_UILevelCanvas/PanelPauseAndStats" must be active then.
        panelPauseAndStatsAnim = GameObject.Find("_UILevelCanvas/PanelPauseAndStats").GetComponent<Animator>();
	}


    void Update()
    {
        OnBackButtonPressed();
    }

    public void OnBackButtonPressed()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Acts only in scenes whose name contains "Level-".
            if (Application.loadedLevelName.Contains("Level-"))
            {
                if (dialogBoxIsOn)
                {
                    HideUIPanelGoBack(PanelDialogBoxInLevels);
                    dialogBoxIsOn = false;
                    StateManager.gameState = GameState.PLAYING;
                }
                else if(!dialogBoxIsOn && panelPauseAndStatsAnim.GetInteger("PanelPauseAndStats") != 1)
                {
                    zonePLAYER.Hide();
                    zoneSWORD.Hide();
                    zoneTANTO.Hide();
                    zoneJUMP.Hide();
                    ShowPanel("PanelDialogBoxInLevels");
                    dialogBoxIsOn = true;
                    StateManager.gameState = GameState.PAUSED;
                }
            }
        }
    }

    public void ShowPanel(string PanelName)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();

        if (PanelName == "PanelDialogBoxInLevels")
        {
            PanelDialogBoxInLevels.SetActive(true);
            PanelDialogBoxInLevels.GetComponent<Animator>().SetTrigger("showDialogBox");
        }
    }

    /// <summary>
    /// Unlike the menu version, this deactivates the panel directly without an animation, then
    /// shows all four touch controls again.
    /// </summary>
    public void HideUIPanelGoBack(GameObject panel)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayButtonClickEffect();
        panel.SetActive(false);
        zonePLAYER.Show();
        zoneSWORD.Show();
        zoneTANTO.Show();
        zoneJUMP.Show();
    }

    

    private void ReadAllMenuSceneTexts()
    {
        lang = (Languages)PlayerPrefs.GetInt("lng", 0);
        TextQuit.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextQuit");
        TextSayYes.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSayYes");
        TextSayNo.text = GameObject.Find("_LanguageManager").GetComponent<lngManager>().ReadTextValuesFromLangFile(lang, "TextSayNo");
    }

    /// <summary>
    /// Loads "MainScreen" directly; the dialog and the game state are left as they are.
    /// </summary>
    public void ExitGameSayYesInLevels()
    {
        Application.LoadLevel("MainScreen");
        
    }
    public void ExitGameSayNoInLevels()
    {
        HideUIPanelGoBack(PanelDialogBoxInLevels);
        dialogBoxIsOn = false;

        // Time.timeScale is set to 1 only on this No path.
        Time.timeScale = 1;
        StateManager.gameState = GameState.PLAYING;
    }

    /// <summary>
    /// Pause-button toggle. It opens under the same stats-panel condition as Escape and closes
    /// whenever the dialog is open. When the dialog is closed but the stats panel state is 1, it
    /// does nothing.
    /// </summary>
    public void OnPauseTheGame()
    {
        if(!dialogBoxIsOn && panelPauseAndStatsAnim.GetInteger("PanelPauseAndStats") != 1)
        {
            dialogBoxIsOn = true;
            zonePLAYER.Hide();
            zoneSWORD.Hide();
            zoneTANTO.Hide();
            zoneJUMP.Hide();
            ShowPanel("PanelDialogBoxInLevels");
            StateManager.gameState = GameState.PAUSED;
        }
        else if(dialogBoxIsOn)
        {
            dialogBoxIsOn = false;
            HideUIPanelGoBack(PanelDialogBoxInLevels);
            StateManager.gameState = GameState.PLAYING;
        }
    }

    public bool GetPauseDialogBoxIs()
    {
        return dialogBoxIsOn;
    }
}
