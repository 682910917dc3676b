/*
 * Turns a UI button click into a game action: the button field picks a branch in Press, and most
 * branches forward to the active building or to the level, game or UI manager. OnPress shrinks the
 * button to 95% of the scale captured in Awake and restores it on release, and OnEnable snaps it
 * back at once. OnClick runs Press first and then the generic click sound, lifting a zero time
 * scale just around the sound call. Subclasses can override Press, or SpecificButton, which only
 * the FastTravel case calls.
 */
using UnityEngine;

public class ButtonTrigger : GameMaster 
{
	public ButtonType button;
	
	/// <summary>
	/// Rest scale captured in Awake; press tweens are computed from it rather than from the current
	/// size, so repeated presses do not keep shrinking the button.
	/// </summary>
	public Vector3 local;
	
	void Awake() { local = this.transform.localScale; }
	
	void OnPress (bool isDown)
	{
		if(isDown)
			TweenScale.Begin(this.gameObject, 0.1f, local * 0.95f);
		else
			TweenScale.Begin(this.gameObject, 0.1f, local * 1.0f);
	}
	
	void PlayButtonSound()
	{
		// The listed actions get no generic click sound; tapping and unlocking play their own
		// sounds inside BuildingObject.
		switch(button)
		{
			case ButtonType.TapBuilding:
			case ButtonType.UpgradeBuilding:
			case ButtonType.UpgradeVillager:
			case ButtonType.UnlockBuilding:
			case ButtonType.AttackMerceneries:
			case ButtonType.UpgradeTapPower:
			case ButtonType.UpgradeSoldierPower:
			case ButtonType.UpgradeTapGold:
			case ButtonType.UpgradeVillagerGold:
			case ButtonType.HideInfoPanel:
			case ButtonType.AttackQuest:
				//nothing
				break;
			default:
				//playsound
				GetSoundManager().PlayButtonSound();
				break;
		}
	}
	
	void OnClick ()
	{
		Press();
		// While the game is paused at time scale zero, the scale is set to 1 only for the sound
		// call and then put back to 0, so the pause stays in place.
		if(Time.timeScale == 0.0f)
		{
			Time.timeScale = 1.0f;
			PlayButtonSound();
			Time.timeScale = 0.0f;
		}else{
			PlayButtonSound();
		}
	}
	
	void OnEnable()
	{
		// A zero duration snaps the button back to full scale, so a button hidden while held does
		// not reappear at 95%.
		TweenScale.Begin(this.gameObject, 0.0f, local * 1.0f);
	}
	
	#region Timeless functions
	
	/// <summary>
	/// Empty hook for subclasses; Press calls it only for FastTravel.
	/// </summary>
	public virtual void SpecificButton(){ }
	
	public virtual void Press ()
	{
		switch(button){
				#region Main buttons
			case ButtonType.Twitter:
				// The click is logged before the external page opens.
				GetGameManager().LogTwitterClick();
				Application.OpenURL("http://twitter.com/ExampleStudioGame");
				break;
			case ButtonType.Sound:
				//toggle sound effects
				GetSoundManager().ToggleSound();
				break;
			case ButtonType.GameCenter:
				Social.ShowAchievementsUI();
				break;
			case ButtonType.Facebook:
				GetGameManager().LogFacebookClick();
				Application.OpenURL("https://www.facebook.com/examplestudiogames");
				break;
			case ButtonType.Music:
				//toggle music
				GetSoundManager().ToggleMusic();
				break;
				#endregion
				#region Empty
			// Building actions go to whichever building GetActiveBuilding returns at the moment of
			// the click.
			case ButtonType.TapBuilding:
				//add single coin	//add coins to level manager
				GetActiveBuilding().TapBuilding();
				break;
				#endregion
				#region Main Buildings
			case ButtonType.UpgradeBuilding:
				//do building specific logic
				GetActiveBuilding().UpgradeBuilding();
				break;
				#endregion
				#region Villager
			case ButtonType.UpgradeVillager:
				//do villager specific logic
				GetActiveBuilding().UpgradeVillager();
				break;
				#endregion
				#region Shops
			case ButtonType.UnlockBuilding:
				GetActiveBuilding().UnlockBuilding();
				break;
				#endregion
				#region Attack Mode
			case ButtonType.EnterAttackMode:
				GetLevelManager().ChangeFightMode(true);
				break;
			case ButtonType.BuildSoldier:
				// Expects the active building to have a mercenary camp; buildings without one have
				// null here.
				GetActiveBuilding().merceneryCamp.IncreaseSoldierNumber();
				break;
			case ButtonType.AttackMerceneries:
				GetActiveBuilding().merceneryCamp.AttackCamp();
				break;
				#endregion
				#region MINE
			case ButtonType.ToggleSmithInterface:
				GetUIManager().smithyUI.ToggleShopPanel();
				break;
			case ButtonType.UpgradeTapPower:
				GetLevelManager().UpgradeTapPower();
				break;
			case ButtonType.UpgradeSoldierPower:
				GetLevelManager().UpgradeSoldierPower();
				break;
				#endregion
				#region ALCHEMY
			case ButtonType.ToggleAlchemyInterface:
				GetUIManager().alchemyUI.ToggleShopPanel();
				break;
			case ButtonType.UpgradeTapGold:
				GetLevelManager().UpgradeTapGold();
				break;
			case ButtonType.UpgradeVillagerGold:
				GetLevelManager().UpgradeVillagerGold();
				break;
			case ButtonType.ReturnFromMerchant:
				GetGameManager().ReturnFromMerchant();
				break;
			case ButtonType.ShowVideoAd:
				GetGameManager().ShowMerchantAd();
				break;
				#endregion
				#region Upgrade Panels
			case ButtonType.ShowBuildingUpgradePanel:
				// Panel numbers 1, 2 and 3 select the building, villager and soldier info;
				// BuildingObject refreshes panels 1 and 2 after upgrades.
				GetUIManager().coreUI.ToggleInfoPanel(1);
				break;
			case ButtonType.ShowVillagerUpgradePanel:
				GetUIManager().coreUI.ToggleInfoPanel(2);
				break;
			case ButtonType.ShowSoldierUpgradePanel:
				GetUIManager().coreUI.ToggleInfoPanel(3);
				break;
			
			case ButtonType.Options:
				GetUIManager().ShowOptionsUI();
				break;
			case ButtonType.ToggleInfoInterface:
				GetUIManager().statueUI.ToggleShopPanel();
				break;
			
			case ButtonType.OptionsHide:
				GetUIManager().optionsUI.OptionsHide();
				break;
			
			case ButtonType.HideInfoPanel:
				GetUIManager().coreUI.HideInfoPanel();
				break;
				
			case ButtonType.FiveHopes:
				GetGameManager().LogFiveHopesClick();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.fivehopes");
				break;
				#endregion
				#region SHOPPING
			case ButtonType.Restore:
			break;
			
			case ButtonType.Purchase:
				// Purchases go through one of two store objects chosen by IsAmazonBuild; the gem
				// cases below use the same split.
				if(IsAmazonBuild())
				{
					GetGameManager().inAppAmazon.PurchaseRemoveAds();
				}else{
					GetGameManager().inAppAndroid.PurchaseRemoveAds();
				}
				break;
				#endregion
				#region TProtocol
			case ButtonType.OpenInfoPanel:
				GetUIManager().resetUI.OpenInfoPanel();
				break;
			case ButtonType.OpenGetMoreGems:
				GetUIManager().resetUI.OpenGetMoreGemsPanel();
				break;
			case ButtonType.OpenBuyGems:
				GetUIManager().resetUI.OpenBuyGemsPanel();
				break;
			case ButtonType.BuyGem:
				// The reset panel is refreshed right after each gem or prestige action so it
				// reflects the new state.
				GetGameManager().BuyGem();
				GetUIManager().resetUI.UpdatePanel();
				break;
			case ButtonType.BuyGemSmall:
				if(IsAmazonBuild())
				{
					GetGameManager().inAppAmazon.PurchaseGems(GemPackage.GemsSmall);
				}else{
					GetGameManager().inAppAndroid.PurchaseGems(GemPackage.GemsSmall);
				}
				GetUIManager().resetUI.UpdatePanel();
				break;
			case ButtonType.BuyGemMed:
				if(IsAmazonBuild())
				{
					GetGameManager().inAppAmazon.PurchaseGems(GemPackage.GemsMed);
				}else{
					GetGameManager().inAppAndroid.PurchaseGems(GemPackage.GemsMed);
				}
				GetUIManager().resetUI.UpdatePanel();
				break;
			case ButtonType.BuyGemLarge:
				if(IsAmazonBuild())
				{
					GetGameManager().inAppAmazon.PurchaseGems(GemPackage.GemsLarge);
				}else{
					GetGameManager().inAppAndroid.PurchaseGems(GemPackage.GemsLarge);
				}
				GetUIManager().resetUI.UpdatePanel();
				break;
			case ButtonType.BuyGemDouble:
				if(IsAmazonBuild())
				{
					GetGameManager().inAppAmazon.PurchaseGemDoubler();
				}else{
					GetGameManager().inAppAndroid.PurchaseGemDoubler();
				}
				GetUIManager().resetUI.UpdatePanel();
				break;
			case ButtonType.IncreasePrestigeLevel:
				GetGameManager().IncreasePrestigeLevel();
				GetUIManager().resetUI.UpdatePanel();
				break;
			case ButtonType.BuyGemHuge:
				if(IsAmazonBuild())
				{
					GetGameManager().inAppAmazon.PurchaseGems(GemPackage.GemsHuge);
				}else{
					GetGameManager().inAppAndroid.PurchaseGems(GemPackage.GemsHuge);
				}
				GetUIManager().resetUI.UpdatePanel();
				break;
				#endregion
				#region SPOTLIGHT
			case ButtonType.ToggleSpotLightInterface:
				GetUIManager().spotLightUI.ToggleShopPanel();
				break;
			case ButtonType.UpgradeSpotlightPower:
				GetLevelManager().UpgradeSpotLightPower();
				break;
				#endregion
				#region QUESTS
			case ButtonType.ToggleQuestInterface:
				GetUIManager().questsUI.ToggleShopPanel();
				break;
			case ButtonType.StartQuest:
				GetLevelManager().StartQuest();
				break;
			case ButtonType.IncreaseQuestStep:
				// Quest buttons act on the game manager's current quest; heal, attack and armour
				// upgrades also refresh the normal quest panel.
				GetGameManager().GetCurrentQuest().IncreaseQuestStep();
				break;
			case ButtonType.ChangeSoldierLeft:
				GetGameManager().GetCurrentQuest().ChangeSoldierNumber(-1);
				break;
			case ButtonType.ChangeSoldierRight:
				GetGameManager().GetCurrentQuest().ChangeSoldierNumber(1);
				break;
			case ButtonType.HealSoldier:
				GetGameManager().GetCurrentQuest().HealSoldier();
				GetUIManager().normalQuestUI.UpdatePanel();
				break;
			case ButtonType.IncreaseSoldierAttack:
				GetGameManager().GetCurrentQuest().UpgradeAttack();
				GetUIManager().normalQuestUI.UpdatePanel();
				break;
			case ButtonType.IncreaseSoldierArmour:
				GetGameManager().GetCurrentQuest().UpgradeArmour();
				GetUIManager().normalQuestUI.UpdatePanel();
				break;
			case ButtonType.JoinParty:
				GetGameManager().GetCurrentQuest().JoinParty();
				break;
			case ButtonType.AttackQuest:
				GetGameManager().GetCurrentQuest().AttackQuest();
				break;
			case ButtonType.RateGame:
				GetGameManager().RateGame();
				break;
			case ButtonType.CloseRateInterface:
				GetGameManager().CloseRateGameScreen();
				break;
				#endregion
				#region STATUES
			case ButtonType.ChangeStatueLeft:
				GetUIManager().statueUI.ChangeStatueNumber(1);
				break;
			case ButtonType.ChangeStatueRight:
				GetUIManager().statueUI.ChangeStatueNumber(-1);
				break;
				#endregion
				#region TELEPORT
			case ButtonType.TeleportHeroMode:
				GetGameManager().GetCurrentQuest().ToggleTeleportMode(true);
				break;
			case ButtonType.TeleportFoeMode:
				GetGameManager().GetCurrentQuest().ToggleTeleportMode(false);
				break;
				#endregion
				#region OPTIONS
			case ButtonType.OpenBuyGemsFromOptions:
				// The reset UI is shown first, and its buy-gems panel is then opened on that
				// screen.
				GetUIManager().ShowResetUI();
				GetUIManager().resetUI.OpenBuyGemsPanel();
				break;
				#endregion
				#region CASTLE
			case ButtonType.ToggleCastleInterface:
				GetUIManager().castleUI.ToggleShopPanel();
				break;
			case ButtonType.UpgradeCastle:
				GetGameManager().GetCastle().UpgradeCastle();
				break;
				#endregion
				#region CROSS PANEL
			case ButtonType.ReturnFromBuy:
				// Returns to the castle or quests screen when the active building is one of those,
				// and to the options screen otherwise.
				if(GetActiveBuilding().buildingUniqueID == Building.Castle)
				{
					GetUIManager().ShowCastleUI();
				}else if(GetActiveBuilding().buildingUniqueID == Building.Quests)
				{
					GetUIManager().ShowQuestsUI();
				}else{
					GetUIManager().ShowOptionsUI();
				}
				break;
				#endregion
				#region IDLE GOLD
			case ButtonType.CollectIdleGold:
				GetGameManager().CollectOfflineGold();
				// After the offline gold is collected, the active building's scene and panels are
				// refreshed.
				GetActiveBuilding().UpdateBuilding();
				break;
				#endregion
				#region FAST TRAVEL
			case ButtonType.OpenFastTravel:
				GetUIManager().ShowFastTravelUI();
				break;
			case ButtonType.FastTravel:
				// Fast travel relies on a subclass override of SpecificButton; in this class it
				// does nothing.
				SpecificButton();
				break;
			case ButtonType.OpenCollectGoldUI:
				GetUIManager().ShowIdleUI();
				break;
			case ButtonType.ReturnFromFastTravel:
				GetUIManager().ShowCoreUI();
				break;
				#endregion
		}
	}
	#endregion
}
