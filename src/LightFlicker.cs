/*
 * Flickers the light each frame with two position-offset sines; intensity stays between 1.5 and
 * 1.85.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		float intensity = Mathf.Sin (transform.position.x + 15.58213f * Time.time) + Mathf.Sin (transform.position.y + 6.46240f * Time.time);
		intensity *= 0.25f;
		intensity += 0.5f;
		
		GetComponent<Light>().intensity = 1.5f + 0.35f * intensity;
	}
}
