/*
 * Makes each villager earn coins for its building once a second. The start is staggered by a
 * random delay, and floating text is shown only when the building is on screen outside quest mode.
 */
using UnityEngine;
using System.Collections;

public class Villager : GameMaster {

	public BuildingObject building;
	private HUDText hudText;
	public Transform hudTextHolder;
	public bool super;

	private bool init;

	public void UninitializeVillager () {

		StopAllCoroutines ();
	}

	IEnumerator GiveResourceStart () {
		// The random 0 to 2 second delay spreads villagers so they do not all pay out on the same
		// frame.
		yield return new WaitForSeconds (Random.Range (0f, 2f));
		StartCoroutine (GiveResource ());
	}

	IEnumerator GiveResource () {
		yield return new WaitForSeconds (1f);
		GenerateResource ();
		StartCoroutine (GiveResource ());
	}

	public void GenerateResource () {
		// A base of 10 becomes 20 for a super villager. With doubleCoins set, the text then reads
		// "+40", while AddCoins still receives 20 from this method.
		double coinAmount = building.GetVillagerResourceAmount(building.GetVillagerLevel());
		if(super){
			coinAmount*=2;
		}
		GetLevelManager().AddCoins(coinAmount);

		int tempDoubleCoins=1;
		if(GetLevelManager().doubleCoins){
			tempDoubleCoins=2;
		}
		if(GetLevelManager().tripleCoins){
			tempDoubleCoins=3;
		}

		if (building == GetLevelManager ().activeBuilding && !GetLevelManager ().IsQuestModeOn ()) {
			Color textColor=Color.white;
			if(super){
				textColor=Color.green;
			}
			hudText.Add ("+" + ConvertNumberToNiceNumber (coinAmount * tempDoubleCoins, false), textColor, 0.3f);
		}
	}

	void Start () {
		// The first payout comes at least one second after OnEnable, so hudText is assigned here
		// before GenerateResource uses it.
		hudText = GetHudTextManager().AddVillagerText (hudTextHolder).GetComponent <HUDText>();
	}

	void OnEnable () {
		StartCoroutine (GiveResourceStart ());
	}

	/// <summary>
	/// OnEnable restarts the loop with a new random delay, so disabling and re-enabling a villager
	/// resets its timing.
	/// </summary>
	void OnDisable () {
		StopAllCoroutines ();
	}

}
