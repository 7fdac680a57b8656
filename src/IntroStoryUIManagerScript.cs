/*
 * On Start, reads the language index stored under "lng" (default 0) and fills four button labels
 * through the lngManager on _LanguageManager. OnCommand loads MainScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class IntroStoryUIManagerScript : MonoBehaviour {

	public GameObject _UIStoryCanvas;
	public GameObject PanelStory;
	public Text ButtonStoryText1;
	public Text ButtonStoryText2;
	public Text ButtonStoryText3;
	public Text ButtonTextSkip;
	Languages lang;

	void Start () {
		lang = (Languages)PlayerPrefs.GetInt ("lng", 0);
		// The lookup key is the Text object's name, so renaming that object changes which text is
		// loaded.
		ButtonStoryText1.text = GameObject.Find ("_LanguageManager").GetComponent<lngManager> ().ReadTextValuesFromLangFile (lang, ButtonStoryText1.name);
		ButtonStoryText2.text = GameObject.Find ("_LanguageManager").GetComponent<lngManager> ().ReadTextValuesFromLangFile (lang, ButtonStoryText2.name);
		ButtonStoryText3.text = GameObject.Find ("_LanguageManager").GetComponent<lngManager> ().ReadTextValuesFromLangFile (lang, ButtonStoryText3.name);
		ButtonTextSkip.text = GameObject.Find ("_LanguageManager").GetComponent<lngManager> ().ReadTextValuesFromLangFile (lang, ButtonTextSkip.name);
	}

	/// <summary>
	/// Any command other than "SkipToMainMenu" is ignored.
	/// </summary>
	public void OnCommand (string cmd) {
		//skip to main menu button clicked
		if (cmd == "SkipToMainMenu") {
			Application.LoadLevel("MainScreen");
		}
	}
}
