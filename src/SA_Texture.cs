/*
 * Awake gives the renderer its own material copy, so setting texture changes only this object's
 * main texture.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour  {
	
	void Awake() {
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}
	
	public Texture texture {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		}
		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}
}
