/*
 * Declares an empty MonoBehaviour that can be attached but adds no behaviour.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	
} // class
