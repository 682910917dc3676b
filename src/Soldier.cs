/*
 * A hired soldier of a mercenary camp. Once a second, while its camp's fight is on (the active
 * building is in fight mode and attacks are allowed), it deals its damage to the camp.
 */
using UnityEngine;
using System.Collections;

public class Soldier : GameMaster {

	public BuildingObject building;
	private bool damageSound;

	public void InitializeSoldier (BuildingObject newBuilding) {
		building = newBuilding;
	}

	// Set at the start of each battle: whether this soldier's hits are heard.
	public void PlayDamageSound (bool state) {
		damageSound = state;
	}

	bool IsFighting () {
		return building == GetActiveBuilding() && GetLevelManager().IsInFightMode() && GetLevelManager().CanAttack();
	}

	IEnumerator DoDamage () {
		yield return new WaitForSeconds (1f);

		if(IsFighting()) {
			building.merceneryCamp.SoldierDamage();
			if(damageSound)
				GetSoundManager().PlaySwordSound();
		}

		StartCoroutine (DoDamage ());
	}

	void OnEnable () {
		StartCoroutine (DoDamage ());
	}

	void OnDisable () {
		StopAllCoroutines ();
	}
}
