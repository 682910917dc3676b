/*
 * Wraps TextMesh children: reading returns the first one found (self included), writing updates
 * all; both give empty or do nothing when none exists.
 */
using UnityEngine;


public class SA_Label : MonoBehaviour  {


	public string text {
		get {
			if(gameObject == null) {
				return string.Empty;
			} else {
				TextMesh txtMesh =  gameObject.GetComponentInChildren<TextMesh>();
				if(txtMesh != null) {
					return txtMesh.text;
				} else {
					return string.Empty;
				}
			}
		} set {
			if(gameObject == null) {
				return;
			} else {
				TextMesh[] txtMeshes = gameObject.GetComponentsInChildren<TextMesh>();
				foreach(TextMesh txt in txtMeshes) {
					if(txt != null) {
						txt.text = value;
					} 
				}
			} 
		}
	}
}
