/*
 * Redraws the quest screen from the game manager's current quest each time it is called, and keeps
 * no quest state of its own. UpdatePanel first hides every quest panel, then shows one of the
 * reward, failure, message or upgrade views, in that order of priority. After that it sets the
 * continue button and the attack panel separately, so either can appear next to the chosen view.
 * UpdateAttackPanel fills in the front guard and enemy and the teleport controls, and UpdatePanel
 * calls it. UpdateProgressBars only refreshes the four armour and health bars, so it can be called
 * alone between full redraws.
 */
using UnityEngine;

public class NormalQuestUI : UIMaster {
	
	public Transform upgradePanel;
	public Transform messagePanel;
	public Transform attackPanel;
	public Transform rewardPanel;
	public Transform questFailedPanel;
	
	public Transform continueButton;
	public UILabel questTitle;
	
	public UILabel upgradeName;
	public UILabel upgradeDesc;
	public Transform[] upgradeGuards;
	public UILabel upgradeAttackLabel;
	public UILabel upgradeArmourLabel;
	public UIButton upgradeArmourButton;
	public UIButton upgradeAttackButton;
	public UIButton upgradeHealButton;
	public UIProgressBar upgradeProgressBar;
	public UIButton upgradeChangeSoldierLeft;
	public UIButton upgradeChangeSoldierRight;
	public UILabel upgradeAttackAltLabel;
	public UILabel upgradeArmourAltLabel;
	
	public Transform upgradeJoin;
	public UIButton upgradeJoinButton;
	public Transform upgradeSoldierDetails;
	public UILabel upgradeActionPoints;

	public UILabel messageName;
	public UILabel messageMessage;
	public UISprite messageIcon;
	
	public UILabel attackGuardName;
	public UISprite attackGuardIcon;
	public UILabel attackEnemyName;
	public UISprite attackEnemyIcon;
	
	public UIProgressBar attackGuardAmourProgressBar;
	public UIProgressBar attackGuardHealthProgressBar;
	public UIProgressBar attackEnemyAmourProgressBar;
	public UIProgressBar attackEnemyHealthProgressBar;
	
	public UILabel rewardTitle;
	public UILabel rewardDesc;
	public UILabel actionPointLabel;
	
	public Transform abilities;
	
	public Transform attackMessage;
	public UILabel teleportHelpText;
	public UISprite teleportFoeSprite;
	public UISprite teleportGuardSprite;
	public MovingText teleportFoeMoving;
	public MovingText teleportGuardMoving;
	public UIButton teleportFoeButton;
	public UIButton teleportGuardButton;
	public UIProgressBar teleportFoeProgressBar;
	public UIProgressBar teleportGuardProgressBar;
	
	public UILabel failedText;
	
	public Transform[] rewards;
	
	/// <summary>
	/// The label text is built even when state is false, so it is ready when the label is shown
	/// later. Amounts above 1 use the plural and 1 or less use the singular. For example (true, 2,
	/// true) gives "+2 ACTION POINTS! (+1 BONUS)" and (true, 1, false) gives "+1 ACTION POINT!".
	/// </summary>
	public void ShowActionPointLabel(bool state, int actionPointAmount, bool bonus) {
		
		string bonusString = string.Empty;
		
		if (bonus) {
			bonusString = " (+1 BONUS)";
		}
		if (actionPointAmount > 1) {
			actionPointLabel.text = "+" + actionPointAmount + " ACTION POINTS!" + bonusString;
		} else {
			actionPointLabel.text = "+" + actionPointAmount + " ACTION POINT!" + bonusString;
		}
		
		actionPointLabel.gameObject.SetActive(state);
		
	}
	
	/// <summary>
	/// Puts the screen back to blank before each redraw. The change-soldier arrows are hidden here
	/// and only the upgrade view shows them again. The teleport buttons, attack message, reward
	/// objects and upgradeGuards entries are not touched here; the branch that uses them sets them
	/// itself.
	/// </summary>
	public void HideAllQuestPanels() {
	
		upgradePanel.gameObject.SetActive(false);
		messagePanel.gameObject.SetActive(false);
		attackPanel.gameObject.SetActive(false);
		questFailedPanel.gameObject.SetActive(false);
		continueButton.gameObject.SetActive(false);
		rewardPanel.gameObject.SetActive(false);
		upgradeChangeSoldierLeft.gameObject.SetActive(false);
		upgradeChangeSoldierRight.gameObject.SetActive(false);
		
	}
	
	public override void UpdatePanel() {
	
		HideAllQuestPanels();
		
		questTitle.text = GetGameManager().GetCurrentQuest().questName;
		
		QuestStage questStage = GetGameManager().GetCurrentQuest().GetQuestStage();
		
		Quest currentQuest = GetGameManager().GetCurrentQuest();
		
		// These checks are an else-if chain, so a completed quest never reaches the failure,
		// message or upgrade views, even if those states are also true.
		if (currentQuest.IsQuestCompleted() == true) {
		
			rewardPanel.gameObject.SetActive(true);
			
			rewardTitle.text = GetGameManager().GetCurrentQuest().questRewardTitle;
			rewardDesc.text =  GetGameManager().GetCurrentQuest().questRewardDesc;
			
			// Every reward object is hidden and then only the one at the current quest number is
			// shown. The rewards array therefore needs an entry for every quest number that can be
			// returned.
			for (int i = 0; i < rewards.Length; i++) {
				rewards[i].gameObject.SetActive(false);
			}
			
			rewards[GetGameManager().GetQuestNo()].gameObject.SetActive(true);
			
		} else if (currentQuest.IsQuestFailed() == true) {
		
			// Only reasons 1 and 2 set text. Any other value leaves failedText as an earlier call
			// left it.
			if (currentQuest.failReason == 1) {
				failedText.text = "All your party are dead and King Norman has fled.\n\nHe is not amused.\n\nTry upgrading your soldiers.";
			} else if (currentQuest.failReason == 2 ) {
				failedText.text = "You've let a key quest character die.\n\nTry and keep key characters out of combat if possible.";
			}
		
			// if still in attack mode, need to show the quest UI with the message.
			// otherwise show the quest fail panel.
			if (currentQuest.IsInAttackMode() == true) {
				
				// While the quest is still in attack mode, the failure is told through the message
				// panel. The fail panel stays hidden until a later call after attack mode has
				// ended.
				messagePanel.gameObject.SetActive(true);
			
				messageIcon.spriteName = "KingIcon";
				messageIcon.MakePixelPerfect();
				
				messageName.text = "King Norman";
				
				if (currentQuest.failReason == 1 ) {
					messageMessage.text = "Ah - erm well. Time to go!";
				} else if (currentQuest.failReason == 2) {
					messageMessage.text = "Well there's no point going on now that they're dead!";
				}
				
			} else {
			
				messagePanel.gameObject.SetActive(false);	
				questFailedPanel.gameObject.SetActive(true);
			
			}
			
		} else if (currentQuest.IsMessageShowing() == true) {
			
			messagePanel.gameObject.SetActive(true);
			
			// The icon comes from the stage. overrideName picks the stage's own characterName over
			// the name looked up from its character entity.
			messageIcon.spriteName = questStage.GetCharacterQuestIcon();
			messageIcon.MakePixelPerfect();
			if (questStage.overrideName) {
				messageName.text = questStage.characterName;
			} else {
				messageName.text = GetQuestCharacterName(questStage.character);
			}
			
			messageMessage.text = questStage.messageText;
	
		}  else if (currentQuest.IsUpgradeShowing() == true) {
		
			upgradePanel.gameObject.SetActive(true);
			
			// soldierNo starts at zero and is shown plus one, so soldier 0 is labelled "1) "
			// followed by its name.
			int soldierNo = currentQuest.GetSoldierNo();
			
			QuestGuard currentQuestGuard = currentQuest.GetCurrentGuard();
			
			// With no current guard, the upgrade panel is still shown, but none of its contents
			// are refreshed.
			if (currentQuestGuard != null) {
		
				// Null slots are skipped while hiding. The entry picked below is indexed by the
				// guard's QuestEntity value, for example Soldier (2) selects upgradeGuards[2], so
				// the array follows the enum order.
				for (int i = 0; i < upgradeGuards.Length; i++) {
					if (upgradeGuards[i] != null) {
						upgradeGuards[i].gameObject.SetActive(false);
					}
				}
				
				// find the correct upgradeguards object to enable and update
				int questEntityNo = (int)currentQuestGuard.questEntity;
				upgradeGuards[questEntityNo].gameObject.SetActive(true);
				
				
				upgradeName.text = (soldierNo + 1) + ") " + GetQuestCharacterName(currentQuestGuard.questEntity);
				upgradeDesc.text = GetQuestCharacterDesc(currentQuestGuard.questEntity);
				
				
				// In join-party mode the join view takes the place of the soldier stats, and the
				// requirement text goes where the action points normally appear.
				if (currentQuest.IsInJoinPartyMode() == true) {
				
					upgradeJoin.gameObject.SetActive(true);
					upgradeSoldierDetails.gameObject.SetActive(false);
					
					// If the stage has no QuestStageJoinParty component, the join button, the
					// requirement text and the arrows' enabled state keep their earlier values.
					if (questStage.GetComponent<QuestStageJoinParty>() != null) {
						QuestStageJoinParty joinParty = questStage.GetComponent<QuestStageJoinParty>();
						
						upgradeActionPoints.text = joinParty.GetRequirementText(soldierNo);
						
						if (joinParty.CanJoinParty(soldierNo) == true) {
							upgradeJoinButton.isEnabled = true;
						} else {
							upgradeJoinButton.isEnabled = false;
						}
						
						//if it's just the hero they saved, don't allow it, otherwise let the player hire someoe else
						if (currentQuest.questStrangers.Count > 1) {
							upgradeChangeSoldierLeft.isEnabled = true;
							upgradeChangeSoldierRight.isEnabled = true;
						} else {
							upgradeChangeSoldierLeft.isEnabled = false;
							upgradeChangeSoldierRight.isEnabled = false;
						}
						
					}
					
					
				} else {
					
					upgradeJoin.gameObject.SetActive(false);
					upgradeSoldierDetails.gameObject.SetActive(true);
					
					// Outside join mode, the shared label shows the quest's remaining action
					// points.
					upgradeActionPoints.text = "Action Points: " + currentQuest.GetActionPoints();
					
					// this should be allowed for main soldier flow. (both soldiers + hero)
					if (currentQuest.questGuards.Count > 1) {
						upgradeChangeSoldierLeft.isEnabled = true;
						upgradeChangeSoldierRight.isEnabled = true;
					} else {
						upgradeChangeSoldierLeft.isEnabled = false;
						upgradeChangeSoldierRight.isEnabled = false;
					}
				}
				
				// The same armour and attack values fill both label pairs. "N0" gives whole
				// numbers with group separators, for example 12345 becomes "12,345" under an
				// English culture.
				upgradeProgressBar.value = currentQuestGuard.GetHealthAsAPercentage();
				
				upgradeArmourLabel.text = currentQuestGuard.GetArmour().ToString("N0");
				upgradeAttackLabel.text = currentQuestGuard.GetAttack().ToString("N0");
				
				upgradeAttackAltLabel.text = currentQuestGuard.GetAttack().ToString("N0");
				upgradeArmourAltLabel.text = currentQuestGuard.GetArmour().ToString("N0");
				
				// The arrows are shown here on every upgrade redraw. Whether they respond was set
				// just above, so with a single candidate they are visible but disabled.
				upgradeChangeSoldierLeft.gameObject.SetActive(true);
				upgradeChangeSoldierRight.gameObject.SetActive(true);
				
				// reset buttons
				upgradeHealButton.isEnabled = true;
				upgradeArmourButton.isEnabled = true;
				upgradeAttackButton.isEnabled = true;
				
				//if at max health, disable the heal button
				if (currentQuestGuard.IsMaxHealth()) {
					upgradeHealButton.isEnabled = false;
				}
				
				//if it has no action points, disable all buttons
				if (currentQuest.GetActionPoints() <= 0) {
					upgradeHealButton.isEnabled = false;
					upgradeArmourButton.isEnabled = false;
					upgradeAttackButton.isEnabled = false;
				}
				
			}
			
		} else {
			messagePanel.gameObject.SetActive(false);
		}
		
		
		// This is decided outside the panel chain, so the continue button can appear with any of
		// the views, including none.
		if (currentQuest.IsContinueButtonShowing() == true) {
			continueButton.gameObject.SetActive(true);
		} else {
			continueButton.gameObject.SetActive(false);
		}
		
		// This is also outside the chain. The attack panel is filled and shown whenever the quest
		// allows attacking, whichever view was chosen above.
		if (currentQuest.CanAttack() == true) {
			
			attackPanel.gameObject.SetActive(true);
			UpdateAttackPanel();
			// Until guard teleport is unlocked, the attack message takes the place of both
			// teleport buttons. Foe teleport is only offered once guard teleport is unlocked too.
			if (currentQuest.UnlockedTeleportGuard() ) {
				teleportGuardButton.gameObject.SetActive(true);
				attackMessage.gameObject.SetActive(false);
				
				if (currentQuest.UnlockedTeleportFoe() ) {
					teleportFoeButton.gameObject.SetActive(true);
				} else {
					teleportFoeButton.gameObject.SetActive(false);
				}
				
			} else {
				attackMessage.gameObject.SetActive(true);
				teleportGuardButton.gameObject.SetActive(false);
				teleportFoeButton.gameObject.SetActive(false);
			}
			
		} else {
			attackPanel.gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// This is public and only reads the quest, so it can refresh the attack view without a full
	/// UpdatePanel. When a side's list is empty, its name and icon keep their earlier values.
	/// </summary>
	public void UpdateAttackPanel() {
		
		Quest currentQuest = GetGameManager().GetCurrentQuest();
		
		if (currentQuest.questGuards.Count > 0) {
		
			QuestGuard firstGuard = GetGameManager().GetCurrentQuest().GetFirstQuestGuard();
			attackGuardName.text = GetQuestCharacterName(firstGuard.questEntity);
			attackGuardIcon.spriteName = GetQuestCharacterIcon(firstGuard.questEntity);
			attackGuardIcon.MakePixelPerfect();
		
		}
		
		if (currentQuest.questEnemies.Count > 0) {
		
			QuestGuard firstEnemy =  GetGameManager().GetCurrentQuest().GetFirstEnemyGuard();
			attackEnemyName.text = GetQuestCharacterName(firstEnemy.questEntity);
			attackEnemyIcon.spriteName = GetQuestCharacterIcon(firstEnemy.questEntity);
			attackEnemyIcon.MakePixelPerfect();
			
		}
		
		//if there are more than one guard, then check if the teleport gods are willing
		if (currentQuest.questGuards.Count > 1) {
			// A side needs at least two members before its teleport can be used, since with one
			// there is no other member to bring to the front. Otherwise the quest's own CanUse
			// check decides.
			if (currentQuest.CanUseGuardTeleport() ) {
				teleportGuardButton.isEnabled = true;
			} else {
				teleportGuardButton.isEnabled = false;
			}
		} else {
			teleportGuardButton.isEnabled = false;
		}
		
		//if there are more enemies then one, then check if the gods of teleport are willing to grant it
		if (currentQuest.questEnemies.Count > 1) {
			if (currentQuest.CanUseFoeTeleport() ) {
				teleportFoeButton.isEnabled = true;
			} else {
				teleportFoeButton.isEnabled = false;
			}
		} else {
			teleportFoeButton.isEnabled = false;
		}
		
		// The charge bars are updated whether or not their buttons are enabled.
		teleportFoeProgressBar.value = currentQuest.GetFoeTeleportProgress();
		teleportGuardProgressBar.value = currentQuest.GetGuardTeleportProgress();
		
		// The quest's mode comes back as an int, so it is compared with the TeleportMode values
		// cast to int. The active side gets the green sprite and its MovingText enabled, and the
		// other side is blue and still. None, or any other value, hides the help text and stops
		// both.
		if (currentQuest.GetTeleportMode() == (int)TeleportMode.TeleportFriendly ) {
		
			teleportHelpText.gameObject.SetActive(true);
			teleportHelpText.text = "Tap a guard to teleport it to the front of the party!";
			teleportGuardSprite.spriteName = "GreenButtonSqInSD01";
			teleportFoeSprite.spriteName = "BlueButtonSqInSD01";
		
			teleportFoeMoving.enabled = false;
			teleportGuardMoving.enabled = true;
			
		} else if (currentQuest.GetTeleportMode() == (int)TeleportMode.TeleportFoe ) {
		
			teleportHelpText.gameObject.SetActive(true);
			teleportHelpText.text = "Tap an enemy to teleport it to the front of the party!";
			teleportGuardSprite.spriteName = "BlueButtonSqInSD01";
			teleportFoeSprite.spriteName = "GreenButtonSqInSD01";
		
			teleportFoeMoving.enabled = true;
			teleportGuardMoving.enabled = false;
			
		} else {
		
			teleportHelpText.gameObject.SetActive(false);
			teleportGuardSprite.spriteName = "BlueButtonSqInSD01";
			teleportFoeSprite.spriteName = "BlueButtonSqInSD01";
		
			teleportFoeMoving.enabled = false;
			teleportGuardMoving.enabled = false;
			
		}
			
		
		
	}
	
	/// <summary>
	/// Unlike UpdateAttackPanel, this does not check the list counts before reading the first guard
	/// and the first enemy. It depends on both sides still having a member.
	/// </summary>
	public void UpdateProgressBars() {
		
		QuestGuard firstGuard = GetGameManager().GetCurrentQuest().GetFirstQuestGuard();
		QuestGuard firstEnemy = GetGameManager().GetCurrentQuest().GetFirstEnemyGuard();
		
		attackGuardAmourProgressBar.value = firstGuard.GetArmourAsAPercentage();
		attackGuardHealthProgressBar.value = firstGuard.GetHealthAsAPercentage();
		
		attackEnemyAmourProgressBar.value = firstEnemy.GetArmourAsAPercentage();
		attackEnemyHealthProgressBar.value = firstEnemy.GetHealthAsAPercentage();
		
	}
	
}
