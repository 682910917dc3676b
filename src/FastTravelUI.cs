/*
 * Slides the fast-travel panel in from the left when shown and keeps its building labels marking
 * the spotlight building. ShowUI and UpdatePanel refresh the labels at once, and a coroutine
 * started in Start refreshes them every second.
 */
using UnityEngine;
using System.Collections;

public class FastTravelUI : UIMaster 
{
	public Transform		shopPanel;
	
	private bool			panelOut = false;
	public MovingText surgeryText;
	public MovingText wizardText;
	public MovingText millText;
	public MovingText tavernText;
	public MovingText bakeryText;
	public MovingText woodcutterText;
	public MovingText houseText;
	
	public override void HideUI()
	{
		panel.gameObject.SetActive(false);
		panelOut = false;
		// Parks the panel off screen at x -500 so the next ShowUI slides it in from there.
		shopPanel.localPosition = new Vector3( -500f, shopPanel.localPosition.y, shopPanel.localPosition.z );
	}

	public override void ShowUI()
	{
		panel.gameObject.SetActive(true);
		panelOut = false;
		shopPanel.localPosition = new Vector3( -500f, shopPanel.localPosition.y, shopPanel.localPosition.z );
		// Slides from x -500 to 0 over 0.4 seconds, keeping y and z.
		TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3( 0f, shopPanel.localPosition.y, shopPanel.localPosition.z ));
		UpdatePanel();
	}

	public override void UpdatePanel()
	{
		ShowSpotLight();
	}


	
	void  Start ()
	{
		StartCoroutine(  CheckSpotLight() );
		
	}
	
	IEnumerator CheckSpotLight()
	{
		yield return new WaitForSeconds(1f);
		
		ShowSpotLight();
		
		// Each pass starts the next one, so the check repeats every second until the object is
		// disabled or destroyed.
		StartCoroutine(  CheckSpotLight() );
	}
	
	void  ShowSpotLight ()
	{
		// With no spotlight building, the labels keep their last state.
		if(GetLevelManager().GetActiveSpotLightBuilding() != null)
		{
			
			SetSpotLightState(ref surgeryText, Building.Surgery);
		
		
			SetSpotLightState(ref wizardText, Building.MagicShack);
		
			SetSpotLightState(ref millText, Building.Windmill);
		
			SetSpotLightState(ref tavernText, Building.Tavern);
		
			SetSpotLightState(ref bakeryText, Building.Bakery);
		
			SetSpotLightState(ref woodcutterText, Building.Lumberyard);
			
			SetSpotLightState(ref houseText, Building.House);
     	 }
    }
	 		
	void SetSpotLightState(ref MovingText newMovingText, Building newBuilding)
	{
		if(GetLevelManager().GetActiveSpotLightBuilding().buildingUniqueID == newBuilding)
			newMovingText.enabled = true;
		else
			newMovingText.enabled = false;
	}
}
