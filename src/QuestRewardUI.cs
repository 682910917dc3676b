/*
 * Fills the reward title and description from the current quest. It then shows only the reward
 * object whose index equals the current quest number and hides the rest.
 */
using UnityEngine;

public class QuestRewardUI : UIMaster {
	
	
	public UILabel rewardTitle;
	public UILabel rewardDesc;
	
	public Transform[] rewards;
	
	public override void UpdatePanel() {
	
		rewardTitle.text = GetGameManager().GetCurrentQuest().questRewardTitle;
		rewardDesc.text =  GetGameManager().GetCurrentQuest().questRewardDesc;
		
		for (int i = 0; i < rewards.Length; i++) {
			rewards[i].gameObject.SetActive(false);
		}
		
		rewards[GetGameManager().GetQuestNo()].gameObject.SetActive(true);
		
	}
	
}
