/*
 * Base panel: shows or hides one panel; ShowUI then refreshes it through UpdatePanel.
 */
using UnityEngine;

public class UIMaster : GameMaster {

	public Transform panel;

	public virtual void HideUI () {
		panel.gameObject.SetActive(false);
	}
	
	public virtual void ShowUI () {
		panel.gameObject.SetActive(true);
		UpdatePanel ();
	}

	public virtual void UpdatePanel () {

	}

}
