/*
 * Runs one tappable village building. Its unlocked flag, protected flag, building level and
 * villager level are kept in the game manager's save data under keys made from buildingId plus a
 * suffix, and each getter rereads them instead of caching. A tap goes through TapBuilding, which
 * rolls for a gem or pays coins from GetCoinsPerTap and then starts a 0.1 second cooldown. Unlocks
 * and upgrades check the coin balance, spend it, write the new save value and then refresh through
 * UpdateBuilding. Its core half switches models and villagers, and its UI half opens the panel for
 * the building type. ResetBuilding zeroes these keys.
 */
using UnityEngine;
using System.Collections;

public class BuildingObject : GameMaster 
{
	public string buildingId;
	public Building buildingUniqueID;
	public string buildingName;
	public string villagerName;
	public string buildingIconName;
	public string villagerIconName;
	/// <summary>
	/// When set, Awake marks the building unlocked, UnlockBuilding skips the build sound, and
	/// ResetBuilding does not relock it.
	/// </summary>
	public bool unlockAtStart;
	public bool passThrough;
	/// <summary>
	/// Only buildings with this set respond to taps and have their spotlight switched off on reset.
	/// </summary>
	public bool generatesResource = true;
	/// <summary>
	/// When false, UpdateBuildingCore leaves the building model, marker and protection alone, and
	/// ResetBuilding does not relock the building.
	/// </summary>
	public bool doesBuildingUnlock = true;
	public double unlockCost;
	public QuestReward[] questRewards;
	public float resourceModifier;
	public int initialResource;
	public float villagerResourceModifier;
	public int villagerInitialResource;
	public float buildingCostModifier;
	public double buildingUpgradeCost;
	public float villagerCostModifier;
	public double villagerUpgradeCost;
	public Vector3 cameraOffset = new Vector3(0.0f, 0.0f, 0.0f);
	
	public GameObject[] windowLights;
	public Villager[] villagers;
	public Transform buildingMarker;
	public Transform building;
	public HUDText hudText;
	public MerceneryCamp merceneryCamp;
	public King king;
	public Transform houseHudHolder;
	public AudioClip buildingSound;
	
	/// <summary>
	/// True for 0.1 seconds after each handled tap; TapBuilding ignores taps while it is set.
	/// </summary>
	bool coolDown;
	
	public Transform spotLightObject;
	/// <summary>
	/// Tracks whether spotLightObject is active; GetCoinsPerTap adds the spotlight bonus from it
	/// and TapBuilding picks the gold text colour from it.
	/// </summary>
	bool spotLightOn;
	
	public void UpdateQuestRewards()
	{
		if(questRewards.Length > 0)
		{
			for(int i=0; i < questRewards.Length; i++)
				questRewards[i].UpdateQuestObject();
		}
	}
	
	public void TurnSpotLightOn()
	{
		spotLightObject.gameObject.SetActive(true);
		spotLightOn = true;
	}
	
	public void TurnSpotLightOff()
	{
		spotLightObject.gameObject.SetActive(false);
		spotLightOn = false;
	}
	
	public void PlayBuildingSound()
	{
		if(IsBuildingUnlocked() && buildingSound != null)
		{
			GetSoundManager().PlaySoundSpecific(GetComponent<AudioSource>(), buildingSound);
		}
	}
	
	/// <summary>
	/// With no mercenary camp this is always true; otherwise it is true once the saved Protected
	/// key equals 1, the value RemoveProtection writes.
	/// </summary>
	public bool IsBuildingProtected()
	{
		if(merceneryCamp == null) return true;
		
		if(GetGameManager().GetSaveData(buildingId + "Protected") == 1)
			return true;
	
		return false;
	}
	
	public void RemoveProtection()
	{
		// Writes 1, the value IsBuildingProtected reads as protected, then rechecks achievements.
		GetGameManager().SaveData(buildingId + "Protected", 1);
		GetAchievementManager().CheckAchievements();
	}
	
	public bool IsBuildingUnlocked()
	{
		
		if(GetGameManager().GetSaveData(buildingId + "Unlocked") == 1)
		{
			return true;
		}
		
		return false;
	}
	
	public void UnlockBuilding() 
	{
		// An exact balance is enough, because coins minus cost only has to be zero or more; when
		// the player is short, nothing happens.
		if((GetLevelManager().GetCoins() - unlockCost) >= 0)
		{
			//play sound
			if(!unlockAtStart)
			{
				GetSoundManager().PlayBuildSound();
			}

			GetLevelManager().BuyObject(unlockCost);
			// The flag is saved before UpdateBuilding, so the refresh already sees the building as
			// unlocked, swaps the marker for the model and opens its panel.
			GetGameManager().SaveData(buildingId + "Unlocked", 1);
			
			UpdateQuestRewards();
			
			UpdateBuilding();
			GetAchievementManager().CheckAchievements();
		}
	}
	
	public void UpgradeBuilding()
	{
		// Building level is capped at 8; at the cap the call does nothing.
		if(GetBuildingLevel() < 8) //GetBuildingLevel MAX
		{
			if((GetLevelManager().GetCoins() - GetBuildingUpgradeCost()) >= 0)
			{
				GetLevelManager().BuyObject(GetBuildingUpgradeCost());
				
				IncreaseBuildingLevel();
				
				// Panel 1 is the building info panel, the same number the ShowBuildingUpgradePanel
				// button opens.
				GetUIManager().coreUI.UpdateInfoPanel(1);
				GetUIManager().coreUI.UpdatePanel();
				GetGameManager().LogBuildingUpgrade();
				GetAchievementManager().CheckAchievements();
			}
		}
	}
	
	public void UpgradeVillager()
	{
		// Villager level has no cap here, unlike building level.
		if((GetLevelManager().GetCoins() - GetVillagerUpgradeCost()) >= 0)
		{
			GetLevelManager().BuyObject(GetVillagerUpgradeCost());
				
			IncreaseVillagerLevel();
			
			GetUIManager().coreUI.UpdateInfoPanel(2);
			GetUIManager().coreUI.UpdatePanel();
			GetAchievementManager().CheckAchievements();
		}
	}
	
	#region Cost and Amount Methods
	
	/// <summary>
	/// Cost is the base times the modifier once per current level; for example, base 100 with
	/// modifier 1.5 at level 2 gives 100 × 1.5 × 1.5 = 225.
	/// </summary>
	public double GetBuildingUpgradeCost()
	{
		double cost = buildingUpgradeCost;
		
		for(int i=0; i<GetBuildingLevel(); i++)
		{
			cost *= buildingCostModifier;
		}
		
		return cost;
	}
	
	public double GetVillagerUpgradeCost()
	{
		double cost = villagerUpgradeCost;
		
		for(int i=0; i<GetVillagerLevel(); i++)
		{
			cost *= villagerCostModifier;
		}
		
		return cost;
	}
	
	/// <summary>
	/// Compounds villagerInitialResource once per level, adding 1 instead whenever the percentage
	/// gain would be under 1. For example, start 1 with modifier 0.5 goes 1→2 (0.5 is under 1),
	/// 2→3, then 3→4.5 after three levels.
	/// </summary>
	public double GetVillagerResourceAmount(int level)
	{
		double resourceAmount = villagerInitialResource;
		
		for(int i=0; i<level; i++)
		{
			if((resourceAmount * villagerResourceModifier) < 1.0f)
			{
				resourceAmount++;
			}else{
				resourceAmount += (resourceAmount * villagerResourceModifier);
			}
		}
		
		int adMultiplier = 1;
		if(GetGameManager().AdvertsRemoved())
			adMultiplier = 2;
		
		// The grown amount is then multiplied by villager gold for its upgrade level, the statue
		// bonus plus one, 2 when adverts are removed, the current prestige modifier and the
		// villager quest modifier.
		resourceAmount = (resourceAmount * GetLevelManager().GetVillagerGold(GetLevelManager().GetVillagerGoldLevel()) * (GetAchievementManager().GetStatueTotalBonus()+1) * adMultiplier * GetGameManager().GetCurrentPrestige().modifier * GetQuestVillagerModifier());
		
		return resourceAmount;
	}
	
	#endregion
	
	#region Resource Generating Methods
	
	public void TapBuilding()
	{
		//hide info panel
		GetUIManager().coreUI.HideInfoPanel();
		
		if(generatesResource)
		{
			// Taps that arrive during the cooldown are dropped with no reward and no sound.
			if(coolDown) return;
			
			// A roll from 0 to 100 that falls below the castle gem bonus awards a gem instead of
			// coins, so the bonus works as a percentage; a bonus of 5 gives about a 5% chance.
			float chanceToGainGem = UnityEngine.Random.Range(0.0f, 100.0f);
			
			if(GetGameManager().GetCastle().GetGemBonus() > chanceToGainGem)
			{
				int maxGems;
				
				// The gem cap comes from the next prestige tier, or from the current one once the
				// last entry of the prestige array is reached.
				if(GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length-1)
				{
					maxGems = GetGameManager().GetNextPrestige().numberOfGems;
				}else{
					maxGems = GetGameManager().GetCurrentPrestige().numberOfGems;	// max gems, player can't have more than this amount
				}
				
				if(GetGameManager().GetGemCount() >= maxGems)
				{
					hudText.Add ("MAX GEMS", Color.green, 0.3f); // if at max gems display message
				}else{
					hudText.Add ("+1 GEM!", Color.green, 0.3f); // else add gem and display message
					GetGameManager().SetGemCount(GetGameManager().GetGemCount()+1);
				}
			}else{
				bool goldBonus = false;
				double resourceAmount = GetCoinsPerTap(GetBuildingLevel());
				float chanceToGainGold = UnityEngine.Random.Range(0.0f, 100.0f);
				
				// A second roll against the castle gold bonus multiplies this tap's coins by 50.
				if(GetGameManager().GetCastle().GetGoldBonus() > chanceToGainGold)
				{
					resourceAmount *= 50;
					goldBonus = true;
				}
				
				GetLevelManager().AddCoins(resourceAmount);
				GetSoundManager().PlayTapSound();
				
				GetLevelManager().IncreaseTapPerSec(); // increase TapPerSec count, only in UI at this stage
				
				// The shown amount is scaled by 2 or 3 from the level manager flags; triple is
				// checked second, so it overrides double.
				int doubleCoins = 1;
				if(GetLevelManager().doubleCoins) doubleCoins = 2;
				if(GetLevelManager().tripleCoins) doubleCoins = 3;
				
				// The colour is chosen in this order: magenta for the gold bonus, then the
				// spotlight gold colour, otherwise white.
				if(goldBonus)
				{
					hudText.Add ("+" + ConvertNumberToNiceNumber(resourceAmount * doubleCoins, false), Color.magenta, 0.1f);
				}else if(spotLightOn) // spotlightOn has to be after goldbonus as spotlight takes precedence
				{
					hudText.Add ("+" + ConvertNumberToNiceNumber(resourceAmount * doubleCoins, false), GetUIManager().goldColour, 0.1f);
				}else{
					hudText.Add ("+" + ConvertNumberToNiceNumber(resourceAmount * doubleCoins, false), Color.white, 0.1f);
				}
			}
			
			// The cooldown starts after either outcome, gem or coins.
			StartCoroutine(TapCooldownIEnumerator());
		}
	}
	
	/// <summary>
	/// Clears the cooldown at once; a cooldown coroutine that is still running will set it false
	/// again when it ends.
	/// </summary>
	public void ResetCoolDown() { coolDown = false; }
	
	IEnumerator TapCooldownIEnumerator() 
	{
		coolDown = true;
		yield return new WaitForSeconds(0.1f);
		coolDown = false;
	}
	
	public double GetCoinsPerTapNoSpotLight(int level)
	{
		// Same growth loop as the villager amount but using initialResource and resourceModifier;
		// the result is then multiplied by tap gold, merchant power, the advert factor, the
		// prestige modifier and the tap quest modifier.
		double resourceAmount = initialResource;
		
		for(int i=0; i<level; i++)
		{
			if((resourceAmount * resourceModifier) < 1.0f)
			{
				resourceAmount++;
			}else{
				resourceAmount += (resourceAmount * resourceModifier);
			}
		}
		
		int adMultiplier = 1;
		if(GetGameManager().AdvertsRemoved())
			adMultiplier = 2;
		
		resourceAmount = (resourceAmount * GetLevelManager().GetTapGold(GetLevelManager().GetTapGoldLevel()) * GetLevelManager().GetMerchantPower() * adMultiplier * GetGameManager().GetCurrentPrestige().modifier * GetQuestTapModifier());
		
		return resourceAmount;
	}
	
	public float GetQuestTapModifier()
	{
		float modifier = GetQuestGlobalModifier();
		
		if(GetGameManager().IsQuestCompleted(2))
			modifier += 0.05f;
		
		return modifier;
	}
	
	/// <summary>
	/// Starts at 1.0 and adds 0.02 once quest 0 is done; the tap and villager modifiers build on
	/// it, so with quests 0 and 2 done the tap modifier is 1.07.
	/// </summary>
	public float GetQuestGlobalModifier()
	{
		float modifier = 1.0f;
		
		if(GetGameManager().IsQuestCompleted(0))
			modifier += 0.02f;
			
		return modifier;
	}
	
	public float GetQuestVillagerModifier()
	{
		float modifier = GetQuestGlobalModifier();
		
		if(GetGameManager().IsQuestCompleted(3))
			modifier += 0.05f;
			
		return modifier;
	}
	
	public double GetCoinsPerTap(int level)
	{
		double resourceAmount = GetCoinsPerTapNoSpotLight(level);
		
		// Spotlight power is added after all the multipliers, so it is a flat bonus that prestige
		// and upgrades do not scale.
		if(spotLightOn)
			resourceAmount += GetLevelManager().GetSpotLightPower(GetLevelManager().GetSpotLightLevel());

		return resourceAmount;
	}

	#endregion
	
	#region Save Methods
	
	public void IncreaseBuildingLevel()
	{
		// Reads the level, writes it back plus one, and calls UpdateBuilding so the extra villager
		// appears at once.
		GetGameManager().SaveData(buildingId + "Level", GetBuildingLevel() + 1);
		UpdateBuilding();
	}
	
	public void IncreaseVillagerLevel()
	{
		// No refresh here; UpgradeVillager updates the info panel itself.
		GetGameManager().SaveData(buildingId + "VillagerLevel", GetVillagerLevel() + 1);
	}
	
	public void ResetBuilding()
	{
		GetGameManager().SaveData(buildingId + "Level", 0);
		GetGameManager().SaveData(buildingId + "VillagerLevel", 0);
		
		// The castle keeps its unlocked and protected keys across a reset.
		if(buildingUniqueID != Building.Castle)
		{
			if(!unlockAtStart && doesBuildingUnlock)
			{
				GetGameManager().SaveData(buildingId + "Unlocked", 0);
			}
			
			if(merceneryCamp != null)
			{
				GetGameManager().SaveData(buildingId + "Protected", 0);
				merceneryCamp.ResetMerceneries();
			}
		}
		
		// UpdateBuildingCore only ever activates villagers, so they are hidden here.
		for(int i=0; i<villagers.Length; i++)
		{
			villagers[i].gameObject.SetActive(false);
		}
		
		if(generatesResource)
			TurnSpotLightOff();
	}
	
	public int GetBuildingLevel() { return GetGameManager().GetSaveData(buildingId + "Level"); }
	public int GetVillagerLevel() { return GetGameManager().GetSaveData(buildingId + "VillagerLevel"); }
	
	#endregion
	
	#region Update Methods
	
	public void UpdateBuildingCore()
	{
		int buildingLevel = GetBuildingLevel();
		
		if(villagers.Length > 0)
		{
			// Activates one villager per building level, so level 3 shows villagers 0 to 2;
			// villagers already active are left alone.
			for(int i=0; i<buildingLevel; i++)
			{
				if(villagers[i].gameObject.activeSelf != true)
				{
					villagers[i].gameObject.SetActive(true);					
				}
			}
		}
		
		if(doesBuildingUnlock)
		{
			if(IsBuildingUnlocked()) 	//if player has unlocked the building
			{
				building.gameObject.SetActive(true);		
				buildingMarker.gameObject.SetActive(false);		
			}else{	// if player hasn't
				building.gameObject.SetActive(false);
				buildingMarker.gameObject.SetActive(true);		
			}
			
			if(merceneryCamp == null)	// if we don't have a mercenary camp, the building is protected
			{
				RemoveProtection();
			}else{
				merceneryCamp.UpdateMerceneryCamp();
			}
		}
	}
	
	public void UpdateBuildingUI() 
	{	
		// update the core UI
		if(GetUIManager().coreUI.panel.gameObject.activeSelf)
		{
			// Every panel here follows the same rule: refresh it if it is already open, otherwise
			// show it.
			GetUIManager().coreUI.UpdatePanel();
		}else{
			GetUIManager().ShowCoreUI();
		}
		
		// Type-specific panels appear only once the building is unlocked; building types not in
		// the switch get only the core panel.
		if(IsBuildingUnlocked())
		{
			// show specific building UI
			switch(buildingUniqueID)
			{
					//WATCHTOWER
				case Building.Prestige:
					if(GetUIManager().resetUI.panel.gameObject.activeSelf)
					{
						GetUIManager().resetUI.UpdatePanel();
					}else{
						GetUIManager().ShowResetUI();
					}
					break;
					//monastery
				case Building.Monastery:
					if(GetUIManager().spotLightUI.panel.gameObject.activeSelf)
					{
						GetUIManager().spotLightUI.UpdatePanel();
					}else{
						GetUIManager().ShowSpotLightUI();
					}
					break;
					//Quests
				case Building.Quests:
					if(GetUIManager().questsUI.panel.gameObject.activeSelf)
					{
						GetUIManager().questsUI.UpdatePanel();
					}else{
						GetUIManager().ShowQuestsUI();
					}
					break;
					//BlackSmith
				case Building.BlackSmiths:
					if(GetUIManager().smithyUI.panel.gameObject.activeSelf)
					{
						GetUIManager().smithyUI.UpdatePanel();
					}else{
						GetUIManager().ShowSmithyUI();
					}
					break;
					//alchemy
				case Building.Alchemy:
					if(GetUIManager().alchemyUI.panel.gameObject.activeSelf)
					{
						GetUIManager().alchemyUI.UpdatePanel();
					}else{
						GetUIManager().ShowAlchemyUI();
					}
					break;
					//statues
				case Building.Statues:
					if(GetUIManager().statueUI.panel.gameObject.activeSelf)
					{
						GetUIManager().statueUI.UpdatePanel();
					}else{
						GetUIManager().ShowStatueUI();
					}
					break;
					//CASTLE
				case Building.Castle:
					if(GetUIManager().castleUI.panel.gameObject.activeSelf)
					{
						GetUIManager().castleUI.UpdatePanel();
					}else{
						GetUIManager().ShowCastleUI();
					}
					break;
					//EMPTY
				case Building.Empty:
					if(GetUIManager().emptyUI.panel.gameObject.activeSelf)
					{
						GetUIManager().emptyUI.UpdatePanel();
					}else{
						GetUIManager().ShowEmptyUI();
					}
					break;
			}
		}
	}
	
	public void UpdateBuilding() 
	{	
		UpdateBuildingCore();
		UpdateBuildingUI();
	}
	
	#endregion
	
	//Default methods
	
	void Awake() 
	{
		// The unlocked key is written in Awake, so UpdateBuildingCore in Start already sees the
		// building as unlocked.
		if(unlockAtStart)
			PlayerPrefs.SetInt(buildingId + "Unlocked", 1);
	}
	
	void Start()
	{
		// When a holder is set, the hudText from the inspector is replaced by a coin text created
		// for that holder.
		if(houseHudHolder != null)
			hudText = GetHudTextManager().AddCoinText(houseHudHolder).GetComponent<HUDText>();
		
		// Subscribes to the day-night light toggle; Start refreshes only the scene objects, not
		// the UI.
		GetDayNightManager().toggleLights += new DayNightManager.ToggleLights(this.ToggleLights);
		UpdateBuildingCore();
	}
	
	void ToggleLights (bool state) 
	{
		StartCoroutine(ToggleLightsWithDelay(state));		
	}
	
	IEnumerator ToggleLightsWithDelay(bool state)
	{
		// Lights switch one at a time with a 0.5 second wait before each, so four lights finish
		// after 2 seconds.
		for(int i=0; i < windowLights.Length; i++)
		{
			yield return new WaitForSeconds(0.5f);
			windowLights[i].SetActive(state);
		}
	}
}
