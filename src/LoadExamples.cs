/*
 * Loads the scene named by the string, replacing the current scene.
 */
using UnityEngine;

public class LoadExamples : MonoBehaviour {
	public void LoadExample (string level){
		Application.LoadLevel(level);
	}

} // class
