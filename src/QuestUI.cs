/*
 * Drives the quest panel. UpdatePanel fills in name, description, cost and recommended level from
 * the game manager's current quest, places a coin or gem icon by the cost, and shows a placeholder
 * when no quest remains. A coroutine started in Start rechecks the start button every half second:
 * it stays disabled while the BlackSmiths building is locked or the player lacks enough coins or
 * gems. ToggleShopPanel slides a side panel between x -500 and 0, and HideUI and ShowUI snap it
 * back to -500.
 */
using UnityEngine;
using System.Collections;

public class QuestUI : UIMaster {
	
	public UILabel questName;
	public UILabel questDesc;
	public UILabel questCost;
	public UILabel questLevels;
	public UIButton questButton;
	public UISprite coinSprite;
	
	public UISprite gemSprite;
	public UIButton gemButton;
	public UILabel startQuest;
	
	public Transform shopPanel;
	public UILabel researchButtonLabel;
	/// <summary>
	/// ToggleShopPanel reads this to choose a direction, so every path that moves the panel also
	/// updates it.
	/// </summary>
	public bool panelOut = false;
	
	public override void HideUI() {
		panel.gameObject.SetActive(false);
		panelOut = false;
		researchButtonLabel.text = "Quest";
		// The panel is snapped, not tweened, so a reopened UI always starts with the shop panel
		// away.
		shopPanel.localPosition = new Vector3(-500, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}
	
	public override void ShowUI() {
		panel.gameObject.SetActive(true);
		// Content is refreshed before the panel resets, so stale quest text never shows.
		UpdatePanel();
		panelOut = false;
		researchButtonLabel.text = "Quest";
		shopPanel.localPosition = new Vector3(-500, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}
	
	public override void UpdatePanel() {
		if (GetGameManager().GetCurrentQuest() != null) {
			Quest quest = GetGameManager().GetCurrentQuest();
			questName.text = quest.questName;
			questDesc.text = quest.questDesc;
			
			questCost.text = ConvertNumberToNiceNumber(quest.questCost);
			Vector3 pos = questCost.transform.localPosition;
			// The icon goes half the label width (integer division) plus 25 to the right. For
			// example, x 100 and width 80 give 165.
			pos = new Vector3(pos.x + questCost.width/2 +25, pos.y, pos.z);
			coinSprite.transform.localPosition = pos;
			gemSprite.transform.localPosition = pos;
			
			if (quest.isCostGems) {
				gemSprite.gameObject.SetActive(true);
				coinSprite.gameObject.SetActive(false);
				gemButton.gameObject.SetActive(true);
				// Gem quests show the extra gem button and shift the quest button left by 50 to
				// make room; coin quests centre it at 0.
				questButton.transform.localPosition = new Vector3(-50, questButton.transform.localPosition.y, questButton.transform.localPosition.z);
				
			} else {
				gemSprite.gameObject.SetActive(false);
				coinSprite.gameObject.SetActive(true);
				gemButton.gameObject.SetActive(false);
				questButton.transform.localPosition = new Vector3(0, questButton.transform.localPosition.y, questButton.transform.localPosition.z);
			}
			
			questLevels.text = "Recommended: " + quest.questLevels;

			// This replaces the recommendation text with a build prompt while any BlackSmiths
			// entry is locked.
			for (int i =0; i < GetLevelManager().buildingList.Length; i++) {
				if (GetLevelManager().buildingList[i].buildingUniqueID == Building.BlackSmiths) {
					if (!GetLevelManager().buildingList[i].IsBuildingUnlocked()) {
						questLevels.text = "You must build the BlackSmiths to start this quest";
					}
				}
			}
			
			// Updates the button now rather than waiting up to half a second for the coroutine.
			UpdateTheButtons();
		} else {
			
			questName.text = "More Quests Coming...";
			questDesc.text = "You've completed all the available quests. Be on the look out for new quests coming soon. Like us on Facebook to find out when they're coming.";
			questCost.text = "      Coming Soon...";
			questLevels.text = string.Empty;
			// The button is only re-centred here; the polling coroutine disables it through the
			// no-quest branch of UpdateTheButtons.
			questButton.transform.localPosition = new Vector3(0, questButton.transform.localPosition.y, questButton.transform.localPosition.z);
			gemButton.gameObject.SetActive(false);
			gemSprite.gameObject.SetActive(false);
			coinSprite.gameObject.SetActive(false);
		}
	}
	
	void Start () {
		StartCoroutine(UpdateQuestButton());
	}
	
	IEnumerator UpdateQuestButton () {
		// Polling lets the button follow coin and gem changes without an explicit notification.
		yield return new WaitForSeconds(0.5f);
		UpdateTheButtons();
		StartCoroutine(UpdateQuestButton());
	}
	
	void UpdateTheButtons () {
		// The BlackSmiths check returns early, so cost is only tested once that building is
		// unlocked.
		if (GetGameManager().GetCurrentQuest() != null) {
			
			for (int i =0; i < GetLevelManager().buildingList.Length; i++) {
				if (GetLevelManager().buildingList[i].buildingUniqueID == Building.BlackSmiths) {
					if (!GetLevelManager().buildingList[i].IsBuildingUnlocked()) {
						questButton.isEnabled = false;
						startQuest.text = "Can't Start Quest";
						return;	
					}
				}
			}
			
			if (!GetGameManager().GetCurrentQuest().isCostGems) {
				// The check uses >=, so exactly 100 coins is enough for a quest that costs 100.
				if (GetLevelManager().GetCoins() >= GetGameManager().GetCurrentQuest().questCost) {
					questButton.isEnabled = true;
					startQuest.text = "Start Quest";
				} else {
					questButton.isEnabled = false;
					startQuest.text = "Can't Start Quest";
				}
			} else {
				if (GetGameManager().GetGemCount() >= GetGameManager().GetCurrentQuest().questCost) {
					questButton.isEnabled = true;
					startQuest.text = "Start Quest";
				} else {
					questButton.isEnabled = false;
					startQuest.text = "Can't Start Quest";
				}
			}
		} else {
			questButton.isEnabled = false;
			startQuest.text = "Can't Start Quest";
		}
	}
	
	
	public void ToggleShopPanel () {
		if (panelOut) {
			// Both directions tween over 0.4 seconds. The label reads "Back" while the panel is
			// out.
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500, shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Quest";
			panelOut = false;
		} else {
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(0,	shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Back";
			panelOut = true;
		}
	}
	
}
