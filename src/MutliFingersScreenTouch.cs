/*
 * On each touch start that picks no object, spawns touchGameObject at the touch's world point and
 * tells its FingerTouch which finger made it.
 */
using UnityEngine;

public class MutliFingersScreenTouch : MonoBehaviour {
	public GameObject touchGameObject;
	
	#region Monobehaviour callbacks
	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;		
	}

	void OnDisable(){
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	#endregion

	void On_TouchStart(Gesture gesture){


		if ( gesture.pickedObject == null){	
			Vector3 vec = gesture.GetTouchToWorldPoint(5);
			GameObject g = Instantiate( touchGameObject, vec, Quaternion.identity) as GameObject;
			// The prefab needs a FingerTouch component; otherwise GetComponent returns null and
			// this call throws.
			g.GetComponent<FingerTouch>().InitTouch( gesture.fingerIndex );
		}
		
	}
	
}
