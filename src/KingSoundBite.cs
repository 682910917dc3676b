/*
 * Pairs an audio clip with the text line that PlaySound shows while it plays.
 */
using UnityEngine;

public class KingSoundBite : GameMaster {
	
	public AudioClip kingSound;
	public string kingText;
}
