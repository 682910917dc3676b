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
			SA_StatusBar statusBar = FindObjectOfType(typeof(SA_StatusBar)) as SA_StatusBar;
			if(statusBar == null) {
				return string.Empty;
			} else {
				return statusBar.title.text;
			}
		} set {
			SA_StatusBar statusBar = FindObjectOfType(typeof(SA_StatusBar)) as SA_StatusBar;
			if(statusBar == null) {
				return;
			} else {
				statusBar.SetText(value);
			}
		}
	}

}
