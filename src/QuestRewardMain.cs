/*
 * At Start, hides every reward object and shows only the one at the game manager's current quest
 * number.
 */
using UnityEngine;

public class QuestRewardMain : GameMaster {

	public Transform[] rewards;
	
	// Use this for initialization
	void Start () {
	
		for (int i = 0; i < rewards.Length; i++) {
			rewards[i].gameObject.SetActive(false);
		}
		
		rewards[GetGameManager().GetQuestNo()].gameObject.SetActive(true);
		
	}
}
