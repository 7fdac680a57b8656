/*
 * Fills a dropdown with level numbers 1 to 50 and loads the chosen level's scene when asked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TESTScenePlay : MonoBehaviour {

	public Dropdown dropdownScenes;

	// Use this for initialization
	void Start () {
		dropdownScenes.options.Clear();
		for(int i = 1; i <= 50; i++) {
			dropdownScenes.options.Add(new Dropdown.OptionData { text = i + "" });
		}
	}

	public void OnTestPlayScene() {
		if (dropdownScenes.value.ToString() != string.Empty) {
			// The dropdown index starts at zero, so index 0 loads Level-1 and index 49 loads
			// Level-50.
			SceneManager.LoadScene ("Level-" + (dropdownScenes.value + 1));
		}

	}
}
