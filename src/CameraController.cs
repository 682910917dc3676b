/*
 * Sets up the main camera for the device and mode. UpdateCamera picks the field of view via
 * IsTablet, then in quest mode moves the camera and hides the "kings" layer; otherwise it moves it
 * elsewhere and shows that layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : GameMaster {
	public Camera mainCamera;
	public Transform cameraRoot;

	public void Reset(){

	}

	public Transform GetCameraRoot(){
		return this.cameraRoot;
	}

	public void SetIpadCamera(){
		if(IsTablet()){
			this.mainCamera.fieldOfView = 40;
		}else{
			this.mainCamera.fieldOfView = 50;
		}
	}

	public void UpdateCamera () {
		SetIpadCamera();

		if(GetLevelManager().IsQuestModeOn()){
			this.mainCamera.transform.localPosition = new Vector3(0, 4.6f, -13);
			Hide();
		}else{
			this.mainCamera.transform.localPosition = new Vector3(-260, 14, -72);
			Show();
		}
	} 


	private void Show(){
		this.mainCamera.cullingMask |=1 <<LayerMask.NameToLayer("kings"); 
	}


	private void Hide(){
		// Clears only the kings bit, so other layers stay visible.
		this.mainCamera.cullingMask &=~(1 <<LayerMask.NameToLayer("kings")); 
	}

	
}
