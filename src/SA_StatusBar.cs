/*
 * Keeps a title and its shadow showing the same text; the static text property reaches the first
 * SA_StatusBar found in the scene, returning empty or doing nothing when there is none.
 */
using UnityEngine;


public class SA_StatusBar : MonoBehaviour 
{

	public TextMesh title;
	public TextMesh shadow;
	
	public void SetText(string text) {
		title.text = text;
		shadow.text = text;
	}
	
	public static string text {
		get {
			SA_StatusBar SA_StatusBar = FindObjectOfType(typeof(SA_StatusBar)) as SA_StatusBar;
			if(SA_StatusBar == null) {
				return string.Empty;
			} else {
				return SA_StatusBar.title.text;
			}
		} set {
			SA_StatusBar SA_StatusBar = FindObjectOfType(typeof(SA_StatusBar)) as SA_StatusBar;
			if(SA_StatusBar == null) {
				return;
			} else {
				SA_StatusBar.SetText(value);
			}
		}
	}

}
