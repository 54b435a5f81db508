/*
 * At start, copies the version string into whichever of the two text components is assigned.
 */
using UnityEngine;
using TMPro;

public class VersionUpdate : MonoBehaviour {

	public UnityEngine.UI.Text text;
	public TextMeshProUGUI textMeshPro;
	public Version version;

	// Use this for initialization
	void Start () {
		if (text)
			text.text = version.version;
		if (textMeshPro)
			textMeshPro.text = version.version;
	}
}
