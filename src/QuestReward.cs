/*
 * Shows this object only when quest questNo is completed and the linked building is unlocked. It
 * checks at Start and on each UpdateQuestObject call.
 */
using UnityEngine;

public class QuestReward : GameMaster {
	
	public int questNo;
	public BuildingObject building;

	// Use this for initialization
	void Start () {
	
		UpdateQuestObject();
		
	}
	
	public void UpdateQuestObject() {
		
		if (GetGameManager().IsQuestCompleted(questNo) && building.IsBuildingUnlocked() ) {
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);	
		}
		
	}
	
}
