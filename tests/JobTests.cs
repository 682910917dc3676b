// One short test a job of the game (G1 to G28), played through the player from the start.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Plays one job of the game per test from a cold start. Play writes the listed prefs to the shared
/// prefs file and starts the player on it. The test then drives taps, swipes, presses and simulated
/// waits, and checks the printed replies, the saved prefs and the live managers. Done and Rich
/// stand for later stages of play, so a job is reached in a few commands. Dispose deletes the prefs
/// file after every test.
/// </summary>
public class JobTests : IDisposable
{
	public void Dispose() { DeletePrefs(); }

	[Fact]
	public void G01_StartSetsUpPrefsAdsAnalyticsCoinsAndMerchantTimer()
	{
		string output = Start("coins=500");
		Assert.Contains("Ads: initialised", output);
		Assert.Contains("Analytics: session started", output);
		Assert.Contains("== House | coins 500", output);
		// The bitwise AND is 1 only when all three prefs have their lowest bit set; the merchant
		// timer starts at 200 seconds.
		Assert.Equal(1, Pref("SetUp") & Pref("sound") & Pref("music"));
		Assert.NotEqual(0, Pref("CustomID"));
		Assert.Equal(200, PlayerPrefs.GetFloat("TargetTime"));
		Assert.Equal("Main", Engine.loadedScene);
		// A second start with the store flag set to true must report its own banner line.
		Assert.Contains("Amazon Ads: banner shown", StartOn(true));
	}

	[Fact]
	public void G02_TapAddsGoldWithFloatingTextUpToTheCap()
	{
		// 999999999999 plus a 5-coin tap would pass 1e12, so the total stops at the cap of one
		// trillion.
		Start("coins=999999999999");
		string output = Run("press TapBuilding");
		Assert.Contains("HUD: +5", output);
		Assert.Contains("coins 1 Trillion", output);
		Assert.Equal(1e12, Level.GetCoins());
	}

	[Fact]
	public void G03_FrenzyGivesDoubleCoinsThenCoolsDown()
	{
		Start("TargetTime=10.0");
		// Eleven rounds of five taps and a half-second wait, 5.5 simulated seconds in all, keep
		// the taps busy long enough to start the frenzy.
		for (int second = 0; second < 11; second++)
			Run("press TapBuilding", "press TapBuilding", "press TapBuilding", "press TapBuilding", "press TapBuilding", "wait 0.5");
		Assert.Contains("label UI Root/doubleCoins: DOUBLE COINS!!!!!", Run("show"));
		// During the frenzy the merchant timer must have moved past its starting 10, and a tap now
		// pays +10, twice the usual +5.
		Assert.True(PlayerPrefs.GetFloat("TargetTime") > 10);
		Assert.Contains("HUD: +10", Run("press TapBuilding"));
		Assert.Equal(Vector3.zero, UI.merchant1.localPosition);
		Run("wait 2");
		// Two seconds without taps end the frenzy and leave cool-down steps still to run.
		Assert.False(Level.doubleCoins);
		Assert.True(Level.coolDownSteps > 0);
		Assert.DoesNotContain("DOUBLE COINS", Run("show"));
	}

	[Fact]
	public void G04_LockedBuildingShowsItsCostAndUnlockSpendsTheGold()
	{
		Start(Done.Concat(new[] { "coins=600", "LumberyardProtected=1" }).ToArray());
		// A left swipe plus 1.6 seconds of camera travel reach the Lumberyard, which is locked but
		// already has Protected set to 1.
		Run("swipe left", "wait 1.6");
		string shown = Run("show");
		Assert.Contains("label BuildHolder/buildingUnlockCost: 500", shown);
		Assert.Contains("button UnlockBuilding", shown);
		Run("press UnlockBuilding");
		Assert.Equal(1, Pref("LumberyardUnlocked"));
		// Unlocking costs 500, so 600 coins drop to 100.
		Assert.Equal(100, Level.GetCoins());
	}

	[Fact]
	public void G05_UpgradeBuildingNeedsTheGoldAndAddsAVillager()
	{
		Start("coins=95");
		Run("press ShowBuildingUpgradePanel", "wait 0.3");
		Assert.Contains("Can't afford", Run("show"));
		// 95 coins cannot buy the first upgrade; one tap adds 5 to reach 100, which is enough.
		Assert.Contains("is disabled", Run("press UpgradeBuilding"));
		Run("press TapBuilding", "press ShowBuildingUpgradePanel", "wait 0.3");
		Assert.Contains("label InfoPanel/infoFeedbackPos: Purchase", Run("show"));
		Run("press UpgradeBuilding");
		Assert.Equal(1, Pref("HouseLevel"));
		Assert.True(Active("Peasant1"));
		Assert.Contains("House Lv. 2", Run("show"));
	}

	[Fact]
	public void G06_UpgradedVillagersEarnGoldEachSecond()
	{
		Start("coins=200", "HouseLevel=1");
		Run("press ShowVillagerUpgradePanel", "wait 0.3", "press UpgradeVillager");
		Assert.Equal(1, Pref("HouseVillagerLevel"));
		string output = Run("wait 3.5");
		// The level-1 villager pays +2 per tick, so 3.5 seconds leave at least 4 coins.
		Assert.Contains("HUD: +2", output);
		Assert.True(Level.GetCoins() >= 4);
		Assert.Matches("[1-9] Per Sec", output);
		// On a fresh start with the Merchant and Smith statues at level 4, the same villager pays
		// +4.
		Start("HouseLevel=1", "HouseVillagerLevel=1", "StatueMerchantStatue=4", "StatueSmithStatue=4");
		Assert.Contains("HUD: +4", Run("wait 3.5"));
	}

	[Fact]
	public void G07_SwipeWaitsForTheTutorialThenMovesTheCamera()
	{
		// Swipes stay on the House until the villager upgrade is done; after it, the camera slides
		// to x = 60 within 1.6 seconds.
		Start("HouseLevel=1");
		Assert.Contains("== House", Run("swipe left"));
		Start("HouseLevel=1", "HouseVillagerLevel=1");
		Assert.Contains("== Lumberyard", Run("swipe left"));
		Run("wait 1.6");
		Assert.Equal(60, Game.cameraController.cameraRoot.localPosition.x, 1);
		// Leaving the House hides the king's speech text; a further left swipe keeps the
		// Lumberyard in view.
		Assert.False(Level.buildingList[2].king.hudText.enabled);
		Assert.Contains("== Lumberyard", Run("swipe left"));
		Assert.Contains("== House", Run("swipe right"));
	}

	[Fact]
	public void G08_TutorialLabelsFollowTheHouse()
	{
		// Nine coins keep the first tutorial label up; one tap moves the labels on to the second.
		Start("coins=9");
		Assert.Contains("Tutorial1", Run("show"));
		Run("press TapBuilding", "wait 0.5");
		string shown = Run("show");
		Assert.Contains("Tutorial2", shown);
		Assert.DoesNotContain("Tutorial1", shown);
	}

	[Fact]
	public void G09_HiredSoldiersAndTapsWinTheCamp()
	{
		Start(Done.Append("coins=100000").ToArray());
		Run("swipe left", "wait 1.6", "press ShowSoldierUpgradePanel", "wait 0.3");
		// Three soldiers are hired. Attack mode plays the Three sound, the fight starts within 3
		// seconds, a press on the mercenaries costs 250, and 10 more seconds end in victory.
		Run("press BuildSoldier", "press BuildSoldier", "press BuildSoldier");
		Assert.Equal(3, Pref("LumberyardSoldiers"));
		Assert.Contains("Sound: Three", Run("press EnterAttackMode"));
		Assert.Contains("Sound: Attack", Run("wait 3"));
		Assert.Contains("HUD: -250", Run("press AttackMerceneries"));
		Assert.Contains("Sound: Victory", Run("wait 10"));
		Assert.Equal(1, Pref("LumberyardProtected"));
	}

	[Fact]
	public void G09_CampWinsAfterFifteenSecondsWithoutSoldiers()
	{
		Start(Done);
		Run("swipe left", "wait 1.6", "press EnterAttackMode");
		// With no soldiers hired, 26 seconds let the camp win, so the building stays unprotected
		// and fight mode ends.
		Assert.Contains("Sound: Defeat", Run("wait 26"));
		Assert.Equal(0, Pref("LumberyardProtected"));
		Assert.False(Level.IsInFightMode());
	}

	[Fact]
	public void G10_BlacksmithResearchesTapAndSoldierPower()
	{
		Start(Rich(5000));
		Swipes(2);
		Run("press ToggleSmithInterface", "wait 0.5", "press UpgradeTapPower", "press UpgradeSoldierPower");
		Assert.Equal(1, Pref("TapPowerLevel"));
		Assert.Equal(1, Pref("SoldierPowerLevel"));
		// Each research raises its level by one, and 5000 - 3700 = 1300 coins pay for both
		// together.
		Assert.Equal(3700, Level.GetCoins());
		Assert.Contains("Level 2 - 115% Damage", Run("show"));
	}

	[Fact]
	public void G11_AlchemistResearchesTapAndVillagerGold()
	{
		Start(Rich(20000));
		Swipes(4);
		Run("press ToggleAlchemyInterface", "wait 0.5", "press UpgradeTapGold", "press UpgradeVillagerGold");
		Assert.Equal(1, Pref("TapGoldLevel"));
		Assert.Equal(1, Pref("VillagerGoldLevel"));
		Assert.Contains("Level 2 - 105% Gold", Run("show"));
	}

	[Fact]
	public void G12_SpotlightMovesEvery90SecondsAndBoostsTaps()
	{
		Start(Rich(1000000));
		// After 1.5 seconds one building holds the spotlight and its taps pay more than without
		// it; unless it is the current building, one of the arrows shows.
		Run("wait 1.5");
		BuildingObject lit = Level.GetActiveSpotLightBuilding();
		Assert.True(lit.spotLightObject.gameObject.activeSelf);
		Assert.True(lit.GetCoinsPerTap(0) > lit.GetCoinsPerTapNoSpotLight(0));
		Assert.True(UI.leftArrow.gameObject.activeSelf || UI.rightArrow.gameObject.activeSelf || lit == Level.activeBuilding);
		// 91 seconds pass the 90-second period, so the spotlight must have moved to another
		// building.
		Run("wait 91");
		Assert.NotSame(lit, Level.GetActiveSpotLightBuilding());
		Run("press OpenFastTravel", "press FastTravel MagicShack", "wait 2", "swipe right", "wait 1.6", "press ToggleSpotLightInterface", "wait 0.5", "press UpgradeSpotlightPower");
		Assert.Equal(1, Pref("SpotLightLevel"));
		Assert.Contains("The spotlight is on the " + Level.GetActiveSpotLightBuilding().buildingName, Run("show"));
	}

	[Fact]
	public void G13_StatuesComeFromProgressAndShowInThePanel()
	{
		// Quest 4 with statues unlocked awards Soldier Statue level 1, for a total bonus of 0.25,
		// and shows its level-1 model.
		Start(Rich(0).Append("Quest=4").Append("StatuesUnlocked=1").ToArray());
		Assert.Equal(1, Pref("StatueSoldierStatue"));
		Assert.Equal(0.25f, Game.achievementManager.GetStatueTotalBonus(), 3);
		Assert.True(Game.achievementManager.statues[0].statue[1].gameObject.activeSelf);
		GoToStatues();
		Run("press ToggleInfoInterface", "wait 0.5");
		Assert.Contains("Soldier Statue I", Run("show"));
		Run("press ChangeStatueLeft", "wait 0.6");
		Assert.Contains("Earn the Builder statue", Run("show"));
		// Changing the statue moves the camera to that statue's stored position.
		Assert.Equal(Game.achievementManager.statues[1].statuePosition, Game.cameraController.cameraRoot.localPosition);
	}

	[Fact]
	public void G14_BuyGemAndPrestige()
	{
		// One trillion coins buy one gem, which opens prestige. Prestige clears levels, unlocks,
		// protection, gems and the idle pool, keeps the House unlocked and makes the Castle
		// active.
		Start(Done.Concat(new[] { "coins=1000000000000", "TapPowerLevel=4", "HouseLevel=5", "LumberyardUnlocked=1", "LumberyardProtected=1", "IdleGoldPool=50" }).ToArray());
		Run("swipe right", "wait 1.6", "press OpenGetMoreGems", "wait 0.5", "press BuyGem", "press OpenInfoPanel", "wait 0.5");
		Assert.Equal(1, Pref("GemCount"));
		Assert.Contains("Prestige now!", Run("show"));
		Run("press IncreasePrestigeLevel", "wait 5");
		Assert.Equal(1, Pref("Prestige"));
		Assert.Equal(0, Pref("GemCount"));
		Assert.Equal(Building.Castle, Level.activeBuilding.buildingUniqueID);
		Assert.Contains("label prestigeSprite/prestigeLevel: 2", Run("show"));
		Assert.Equal(0, Pref("TapPowerLevel") + Pref("HouseLevel") + Pref("LumberyardUnlocked") + Pref("LumberyardProtected"));
		Assert.Equal(1, Pref("HouseUnlocked"));
		Assert.Equal(0, Game.GetIdleGoldPool());
		// The first prestige sets the modifier to 2, which the panel shows as level 2.
		Assert.Equal(2, Game.GetCurrentPrestige().modifier);
	}

	[Fact]
	public void G15_StoreShowsPricesAndAnswersUnpaid()
	{
		// Runs the store flow once for each store flag; both the small gem and crown purchases
		// must report failure and grant nothing.
		foreach (bool amazon in new[] { false, true })
		{
			StartOn(amazon, Done);
			string output = Run("press Options", "wait 0.5", "press Purchase", "wait 0.5", "press OpenBuyGemsFromOptions", "wait 0.5");
			Assert.Contains("label BuyGemsPanel/smallGemCost: $0.99", Run("show"));
			output += Run("press BuyGemSmall", "wait 0.5");
			Assert.Matches("purchase of .*[Ss]mall.* failed", output);
			Assert.Matches("purchase of .*[Cc]rown.* failed", output);
			Assert.Equal(0, Pref("GemCount") + Pref("bought"));
			Assert.DoesNotContain("Purchase (disabled)", Run("show"));
		}
	}

	[Fact]
	public void G16_CastleUpgradesWithGems()
	{
		Start(Done.Concat(new[] { "Prestige=1", "GemCount=5" }).ToArray());
		// Two right swipes from the House reach the Castle; the upgrade takes 2 of the 5 gems and
		// gives a gem bonus of 1.
		Swipes(2, "right");
		Run("press UnlockBuilding", "wait 0.5", "press ToggleCastleInterface", "wait 0.5");
		Assert.Contains("label ShopPanel/upgradeTitle: Gem Mine", Run("show"));
		Run("press UpgradeCastle", "wait 0.5");
		Assert.Equal(1, Pref("CastleMainLevel"));
		Assert.Equal(3, Pref("GemCount"));
		Assert.Equal(1, Game.GetCastle().GetGemBonus());
		Assert.True(Active("Gem Mine"));
	}

	[Fact]
	public void G17_QuestRunsThroughItsStagesToTheReward()
	{
		Start(Rich(10000));
		Run("press OpenFastTravel", "press FastTravel Tavern", "wait 2", "swipe left", "wait 1.6", "press ToggleQuestInterface", "wait 0.5", "press StartQuest", "wait 0.5");
		Assert.Contains("To arms!", Run("show"));
		Run("press IncreaseQuestStep", "wait 6");
		Assert.Contains("May we join you", Run("show"));
		Run("press IncreaseQuestStep", "wait 1", "press JoinParty", "wait 6");
		// Joining the party gives the quest two guards before the battle.
		Assert.Equal(2, Game.GetCurrentQuest().questGuards.Count);
		Run("press IncreaseSoldierAttack", "press IncreaseQuestStep", "wait 6");
		Assert.Contains("HUD: -250", Run("press AttackQuest"));
		// Once the battle is won the quest shows as complete; the final step records Quest 1 and
		// leaves quest mode.
		Assert.Contains("Quest Complete", Run("wait 6", "show"));
		Run("press IncreaseQuestStep");
		Assert.Equal(1, Pref("Quest"));
		Assert.False(Level.IsQuestModeOn());
	}

	[Fact]
	public void G17_LostBattleFailsTheQuest()
	{
		Quest quest = QuestToBattle(1);
		Run("wait 24");
		// 24 seconds of battle kill the whole party, which is fail reason 1; the final step still
		// records Quest 1 and ends quest mode.
		Assert.Equal(1, quest.failReason);
		Assert.Contains("All your party are dead", Run("show"));
		Run("press IncreaseQuestStep");
		Assert.Equal(1, Pref("Quest"));
		Assert.False(Level.IsQuestModeOn());
	}

	[Fact]
	public void G18_MerchantOffersAVideoAndRewards()
	{
		Start(Done.Append("MerchantLevel=8").ToArray());
		// 201 seconds pass the default 200-second merchant timer set at start-up.
		string output = Run("wait 201");
		Assert.Contains("== Merchant", output);
		Assert.Contains("Sound: MerchantBell", output);
		Assert.Contains("Ads: showing rewardedVideoZone", Run("press ShowVideoAd"));
		Assert.Contains("Congrats", Run("show"));
		Assert.True(Level.GetCoins() > 0);
		Assert.Contains("== House", Run("press ReturnFromMerchant"));
		// With bought set to 1, the merchant's reward appears without watching a video.
		Start(Done.Append("bought=1").ToArray());
		Run("wait 201");
		Assert.Contains("Congrats", Run("show"));
	}

	[Fact]
	public void G19_RatePromptAfterThreeStarts()
	{
		string[] thirdStart = Done.Concat(new[] { "RateStep=2", "TargetTime=1.0" }).ToArray();
		// RateStep 2 and a one-second timer bring the rating prompt up within 12 seconds. Rating
		// saves VersionNumberRate 1, and closing the prompt instead returns to the tap screen.
		Start(thirdStart);
		Run("wait 12");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details", Run("press RateGame"));
		Assert.Equal(1, Pref("VersionNumberRate"));
		Start(thirdStart);
		Run("wait 12", "press CloseRateInterface");
		Assert.Contains("button TapBuilding", Run("show"));
	}

	[Fact]
	public void G20_OptionsShowScoreAndToggleSoundAndMusic()
	{
		Start();
		Run("press Options", "wait 0.5");
		Assert.Contains("SCORE: 0", Run("show"));
		// Each press sets its pref to 0 and its sprite to the off image, and later taps play no
		// sound.
		Run("press Sound", "press Music");
		Assert.Equal(0, Pref("sound") + Pref("music"));
		Assert.Equal("SoundOff", UI.optionsUI.soundSprite.spriteName);
		Assert.Equal("MusicOff", UI.optionsUI.musicSprite.spriteName);
		Run("press OpenBuyGemsFromOptions", "wait 0.5", "press ReturnFromBuy", "wait 0.5", "press OptionsHide", "wait 0.5");
		Assert.DoesNotContain("Sound:", Run("press TapBuilding"));
		Assert.Contains("button TapBuilding", Run("show"));
	}

	[Fact]
	public void G21_OfflineGoldIsCollected()
	{
		// The timestamp is a DateTime in binary form, kept as a string pref. One hour away at
		// House level 1 gives 360 gold, which is 0.1 per second.
		string hourAgo = DateTime.Now.AddHours(-1).ToBinary().ToString();
		Start(Done.Concat(new[] { "HouseLevel=1", "sysString=" + hourAgo }).ToArray());
		Run("resume");
		Assert.Equal(360, Game.GetIdleGoldPool(), 0);
		string credited = PlayerPrefs.GetString("sysString");
		Run("press OpenCollectGoldUI");
		Assert.Contains("label Panel/goldGainedLabel: +360 gold", Run("show"));
		Run("press CollectIdleGold");
		Assert.Equal(360, Level.GetCoins(), 0);
		Run("quit");
		// Quitting must replace the credited timestamp with a new one.
		Assert.NotEqual(credited, PlayerPrefs.GetString("sysString"));
	}

	[Fact]
	public void G22_FastTravelOnceTheWindmillIsBuilt()
	{
		Start(Done);
		// Fast travel stays hidden with only the tutorial done, and opens once every building but
		// Surgery is built.
		Assert.Contains("not shown", Run("press OpenFastTravel"));
		Start(Rich(0).Where(pref => !pref.StartsWith("Surgery")).ToArray());
		Run("press OpenFastTravel", "wait 0.5", "press FastTravel Bakery", "wait 1");
		Assert.Equal(Building.Bakery, Level.activeBuilding.buildingUniqueID);
		Run("press OpenFastTravel", "wait 0.5", "press ReturnFromFastTravel");
		Assert.Contains("button TapBuilding", Run("show"));
		Run("press OpenFastTravel", "wait 0.5", "press FastTravel MagicShack", "wait 3");
		// Travel to MagicShack ends on the Surgery building, whose right neighbour is the
		// Windmill.
		Assert.Equal(Building.Surgery, Level.activeBuilding.buildingUniqueID);
		Assert.Contains("== Windmill", Run("swipe right"));
	}

	[Fact]
	public void G23_LinksOpenTheirPagesAndLog()
	{
		Start();
		Run("press Options", "wait 0.5");
		// Each link press opens its page and logs its own analytics event.
		string output = Run("press Twitter", "press Facebook", "press FiveHopes");
		Assert.Contains("OpenURL http://twitter.com/", output);
		Assert.Contains("Analytics: TwitterClick", output);
		Assert.Contains("OpenURL https://www.facebook.com/", output);
		Assert.Contains("Analytics: FiveHopesClick", output);
		Start(Rich(0).Append("StatuesUnlocked=1").ToArray());
		GoToStatues();
		Assert.Contains("Social: achievements shown", Run("press GameCenter"));
	}

	[Fact]
	public void G24_DayAndNightTurnWindowLightsOn()
	{
		Start();
		LightState first = Game.dayNightManager.activeLightState;
		// Within 9 seconds the light state changes while the House windows stay dark; 29 seconds
		// later a state that turns lights on has lit every window.
		Run("wait 9");
		Assert.NotSame(first, Game.dayNightManager.activeLightState);
		Assert.False(Level.buildingList[2].windowLights[0].activeSelf);
		Run("wait 29");
		Assert.True(Game.dayNightManager.activeLightState.turnOnLights);
		Assert.True(Level.buildingList[2].windowLights.All(w => w.activeSelf));
	}

	[Fact]
	public void G25_KingWalksToHisPlaceAndSpeaksToTheBuilding()
	{
		Start(Done);
		string output = Run("wait 4");
		// Within 4 seconds the king stands at (43, 0, -3) and speaks a House line; at the
		// Lumberyard he speaks about the mercenaries and his House text is hidden.
		Assert.Equal(new Vector3(43, 0, -3), Level.buildingList[2].king.transform.position);
		Assert.True(new[] { "A fine day", "working hard", "lovely gold" }.Any(output.Contains));
		output = Run("swipe left", "wait 10");
		Assert.True(new[] { "Mercenaries!", "Those brutes" }.Any(output.Contains));
		Assert.False(Level.buildingList[2].king.hudText.enabled);
	}

	[Fact]
	public void G26_ProgressShowsInTheWorld()
	{
		Start(Done.Concat(new[] { "Prestige=1", "Quest=1", "HouseLevel=3", "CastleMainLevel=2", "LumberyardSoldiers=2", "StatueSoldierStatue=2" }).ToArray());
		// Each progress pref shows as an object: a weapon, the banner, three villagers, two castle
		// tiers, the level-2 statue model and two camp soldiers.
		Assert.True(Level.buildingList[2].king.GetComponentInChildren<WeaponController>().weapons[0].gameObject.activeSelf);
		Assert.True(Active("Banner"));
		Assert.False(Active("Fountain"));
		Assert.Equal(3, Level.buildingList[2].villagers.Count(v => v.gameObject.activeSelf));
		Assert.Equal(2, Game.castle.castleUpgrades.Count(u => u.gameObject.activeSelf));
		Assert.True(Game.achievementManager.statues[0].statue[2].gameObject.activeSelf);
		Assert.Equal(2, Level.buildingList[3].merceneryCamp.soldiers.Count(s => s.gameObject.activeSelf));
		Assert.True(Level.buildingList[3].merceneryCamp.merceneries[0].gameObject.activeSelf);
	}

	[Fact]
	public void G27_LabelsShowNiceNumbers()
	{
		Start("coins=1234567");
		// 1234567 shows one decimal, as 1.2 Million. At 1e12 the cap message appears, and with
		// Prestige 3 even 1e21 shows in full.
		Assert.Contains("coins 1.2 Million", Run("show"));
		Start(Rich(1e12));
		Assert.Contains("coins 1 Trillion | Max Coins Reached", Run("wait 1"));
		Start(Rich(1e21).Append("Prestige=3").ToArray());
		Assert.Contains("coins 1 Sextillion", Run("show"));
	}

	[Fact]
	public void G28_PrefsFileKeepsTheGameBetweenRuns()
	{
		// Starts on the file as it stands, without writing prefs. Pause saves two 5-coin taps as a
		// tab-separated coins line of 10, and a restart reads it back.
		Player.Start(PrefsFile, false);
		Run("press TapBuilding", "press TapBuilding", "pause");
		Assert.Contains("coins\t10", System.IO.File.ReadAllText(PrefsFile));
		Run("resume", "quit");
		Assert.Contains("coins 10", Player.Start(PrefsFile, false));
		Assert.Equal(1, Pref("SetUp"));
	}
}
