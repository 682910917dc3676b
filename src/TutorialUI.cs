/*
 * Drives a tutorial panel that, while the tutorial is incomplete or the quest flag has not been
 * shown, hides every label and reveals one chosen from coins, house building level and villager
 * level. Start caches the house and starts a coroutine that re-evaluates every half second,
 * restarting itself until both conditions hold, then hides the panel.
 */
using UnityEngine;
public class TutorialUI : UIMaster
{
	public BuildingObject house;
	public Transform[] tutorialLabels;
	public override void ShowUI(){
		if(!GetGameManager().IsTutorialComplete() || !GetGameManager().HasQuestFlagBeenShown()){
			panel.gameObject.SetActive(true);
			UpdatePanel();
		}
	}

	public void ShowTutorialLabel(int number){
		// Label numbers are 1-based and 0 or less shows nothing, e.g. 3 activates
		// tutorialLabels[2].
		if(number > 0){
			tutorialLabels[number-1].gameObject.SetActive(true);
		}
	}
	void Start(){
		house = GetLevelManager().GetHouse();
		StartCoroutine(TutorialIEnumerator());
	}



	System.Collections.IEnumerator TutorialIEnumerator(){
		WorkOutWhichTutorialMessageToShow();
		yield return new WaitForSeconds(0.5f);
		if(!GetGameManager().IsTutorialComplete() || !GetGameManager().HasQuestFlagBeenShown()){
			// Starts a fresh coroutine instead of looping, so each half-second pass is a new
			// instance.
			StartCoroutine(TutorialIEnumerator());
		}else{
			panel.gameObject.SetActive(false);
		}

	}
	public void WorkOutWhichTutorialMessageToShow(){
		if(GetGameManager().IsTutorialComplete() && GetGameManager().HasQuestFlagBeenShown()){
			panel.gameObject.SetActive(false);
			return;
		}
		for(int i = 0; i < tutorialLabels.Length; i++){
			tutorialLabels[i].gameObject.SetActive(false);
		}
		if(!GetGameManager().IsTutorialComplete()){
			// Branch order matters: with 50 coins and an unbuilt house, label 1 is skipped and
			// label 2 shows.
			if(GetLevelManager().GetCoins() < 10 && house.GetBuildingLevel() == 0){
				ShowTutorialLabel(1);
			}else if(GetLevelManager().GetCoins() < 100 && house.GetBuildingLevel() == 0){
				ShowTutorialLabel(2);
			}else if(house.GetBuildingLevel() == 0){
				ShowTutorialLabel(3);
			}else if(house.GetVillagerLevel() == 0 && GetLevelManager().GetCoins() < 200){
				ShowTutorialLabel(4);
			}else if(house.GetVillagerLevel() == 0){
				ShowTutorialLabel(5);
			}else{
				ShowTutorialLabel(6);
			}
		}else if(GetActiveBuilding().buildingUniqueID == Building.House){
			ShowTutorialLabel(7);
		}
	}
}
