/*
 * Holds one time-of-day lighting preset (sky, ambient, sun and shadow settings) and links to the
 * stage after it.
 */
using UnityEngine;

public class LightState : GameMaster {
	public Color skyColor;
	public Color ambientSkyColor;
	public Color sunColor;
	public Color shadowColor;
	public float shadowIntensity;
	public TimeOfDay nextStage;

	public bool turnOnLights;
	
	public TimeOfDay GetNextStage() {
		return nextStage;
	}
}
