/*
 * On press, asks the game manager to fast-travel to buildingToTravel.
 */
using UnityEngine;

public class FastTravelButton : ButtonTrigger 
{
	public Building buildingToTravel;
	
	public override void SpecificButton() 
	{
		GetGameManager().FastTravel(buildingToTravel);
	}
}
