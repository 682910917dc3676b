/*
 * On a tap, colours the tapped object named "Cube" red and returns the previously selected cube to
 * a fixed RGB colour of (60,143,201).
 */
using UnityEngine;

public class CubeSelect : MonoBehaviour {

	private GameObject cube;
	
	#region Monobehaviour callbacks
	void OnEnable(){
		EasyTouch.On_SimpleTap += On_SimpleTap;		
	}

	void OnDisable(){
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
#endregion
	
	#region Unity Methods
	void Start () {
		cube = null;
	}

	void On_SimpleTap (Gesture gesture){
		// Restores the old cube before reassigning the field; tapping the same cube again just
		// sets it red again.
		if (gesture.pickedObject != null && gesture.pickedObject.name == "Cube"){
			ResteColor();
			cube = gesture.pickedObject;
			cube.GetComponent<Renderer>().material.color = Color.red;			
		}
	}
	
	// need to manually reset the cubes color when an pickable object is used 
	void ResteColor(){
		if (cube != null){
			cube.GetComponent<Renderer>().material.color = new Color(60.0f/255.0f, 143.0f/255.0f, 201.0f/255.0f);
		}
	}
	#endregion
	
} // class
