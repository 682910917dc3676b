/*
 * Runs once at start and again whenever the level manager resets. It turns all weapons off and
 * then turns on at most one.
 */
using UnityEngine;

//Select weapon for player to hold (sword and shield) to use as a visual indicator of the players
//prestige level. It uses the highest prestige level
public class WeaponController : GameMaster {

	public Transform[] weapons;

	public bool held;

	// Use this for initialization
	void Start () {
		GetLevelManager().levelManagerReset+=UpdateWeapons;
		UpdateWeapons ();
	}

	public void UpdateWeapons (){
		for (int i=0; i<weapons.Length; i++) {
			weapons[i].gameObject.SetActive(false);
		}

		// With four weapons and prestige 2, a held weapon uses index 1, while a side weapon uses
		// index 2. At prestige 0 nothing is held, but the side shows index 0. A prestige of 4 or
		// more uses the last weapon.
		if(held){
			//if the prestige level is less than the maxiumum level
			if(GetGameManager().GetPrestigeLevel()<weapons.Length){
				if(GetGameManager().GetPrestigeLevel()>0){
					weapons[GetGameManager().GetPrestigeLevel()-1].gameObject.SetActive(true);
				}
			}else{
				//Otherwuse use max weapon
				weapons[weapons.Length-1].gameObject.SetActive(true);
			}
		}else{
			//Same but this time its swords on the side.
			if(GetGameManager().GetPrestigeLevel()<weapons.Length){
				weapons[GetGameManager().GetPrestigeLevel()].gameObject.SetActive(true);
			}else{
				weapons[weapons.Length-1].gameObject.SetActive(true);
			}
		}
	}
}
