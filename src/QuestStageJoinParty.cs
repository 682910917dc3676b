/*
 * A join-party step whose parallel arrays give, for each candidate index, a required villager
 * level and building; level 0 means no requirement.
 */
using UnityEngine;

public class QuestStageJoinParty : QuestStage {

    public bool[] canJoin;
    public int[] level;
	public Building[] building;
	public bool showMessage;
	
	public string GetRequirementText (int number) {
		// Produces "None", or "Req. lvl 3 " followed by the villager name plus "s" for each
		// matching building.
		string text = "Req. lvl ";
		if (level[number] == 0) {
			return "None";
		}
		text += level[number] +" ";
		for (int i =0; i < GetLevelManager().buildingList.Length; i++) {
			if (GetLevelManager().buildingList[i].buildingUniqueID == building[number]) {
				text += GetLevelManager().buildingList[i].villagerName+ "s";
			}
		}
		
		return text;
	}

	public bool CanJoinParty (int number){
		if (level[number] == 0) {
			return true;
		}
		for (int i =0; i < GetLevelManager().buildingList.Length; i++) {
			// Passes when the villager level is at least level minus one; for example, level 3
			// accepts villager level 2. With no matching building it fails.
			if (GetLevelManager().buildingList[i].buildingUniqueID == building[number] && GetLevelManager().buildingList[i].GetVillagerLevel() >= level[number] -1) {
				return true;
			}
		}
		return false;
    }
}
