using UnityEngine;

public class lngManager : MonoBehaviour {

	/// <summary>
	/// Reads Resources/Languages/&lt;language&gt;.txt, made of key=value lines; a missing key gives an empty string.
	/// </summary>
	public string ReadTextValuesFromLangFile(Languages lang, string key) {
		TextAsset langFile = (TextAsset)Resources.Load ("Languages/" + lang.ToString ());
		foreach (string line in langFile.text.Split ('\n')) {
			string[] keyValue = line.Trim ().Split (new char[] { '=' }, 2);
			if (keyValue.Length == 2 && keyValue [0] == key) {
				return keyValue [1];
			}
		}
		return string.Empty;
	}
}
