// The rules the jobs rest on, checked through the game's own classes in the Main scene.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Checks the number rules behind the jobs by calling the managers directly after a start on
/// prepared prefs. The rules cover statue levels, castle tiers, number names, costs, frenzy, gems,
/// prestige, merchant timing, fights, quests and offline gold. Some tests change prefs or fields
/// after the start, so the next call sees the new value. Dispose deletes the prefs file after each
/// test.
/// </summary>
public class RuleTests : IDisposable
{
	public void Dispose() { DeletePrefs(); }

	[Fact]
	public void StatueLevelsNeverDropAndGiveTheirBonusesAndPoints()
	{
		Start(Done);
		AchievementManager statues = Game.achievementManager;
		statues.SetStatueLevel(Statues.SmithStatue, 2);
		// Setting level 1 after level 2 leaves 2. With Soldier at 1 the total bonus is 0.3 and the
		// points 350, and Villager at 4 lifts the bonus to 0.8.
		statues.SetStatueLevel(Statues.SmithStatue, 1);
		statues.SetStatueLevel(Statues.SoldierStatue, 1);
		Assert.Equal(2, statues.GetStatueLevel(Statues.SmithStatue));
		Assert.Equal(0.3f, statues.GetStatueTotalBonus(), 4);
		Assert.Equal(350, statues.GetStatuePoints());
		statues.SetStatueLevel(Statues.VillagerStatue, 4);
		Assert.Equal(0.8f, statues.GetStatueTotalBonus(), 4);
	}

	[Fact]
	public void KingLevelIsTheLowestTieredStatueAndNeedsBuilderAndMercenary()
	{
		Start(Done.Concat(new[] { "StatueSoldierStatue=3", "StatueWizardStatue=2", "StatueMerchantStatue=4", "StatueSmithStatue=4", "StatueVillagerStatue=3" }).ToArray());
		AchievementManager statues = Game.achievementManager;
		// Builder and Mercenary at 0 hold the king at level 0. Once both reach 1 the king is level
		// 2, the lowest of the five preset statues, with a bonus of 0.45.
		Assert.Equal(0, statues.GetKingLevel());
		statues.SetStatueLevel(Statues.BuilderStatue, 1);
		statues.SetStatueLevel(Statues.MercenaryStatue, 1);
		Assert.Equal(2, statues.GetStatueLevel(Statues.KingStatue));
		Assert.Equal(0.45f, statues.GetKingBonus(), 4);
	}

	[Fact]
	public void ProgressAwardsStatues()
	{
		// These research levels award the listed statue levels at start-up, and no Builder or
		// Villager statue.
		Start(Rich(0).Concat(new[] { "TapPowerLevel=19", "SoldierPowerLevel=29", "TapGoldLevel=29", "VillagerGoldLevel=24" }).ToArray());
		Assert.Equal(1, Pref("StatueSmithStatue"));
		Assert.Equal(2, Pref("StatueWizardStatue"));
		Assert.Equal(1, Pref("StatueMercenaryStatue"));
		Assert.Equal(0, Pref("StatueBuilderStatue") + Pref("StatueVillagerStatue"));
	}

	[Fact]
	public void CastleBonusesCountOnlyBoughtTiers()
	{
		Start(Done.Concat(new[] { "CastleMainLevel=5", "GemCount=1" }).ToArray());
		Castle castle = Game.GetCastle();
		// At main level 5 the gem, gold and combat bonuses are 3, 3 and 1; with one gem the
		// upgrade changes neither the level nor the gem count.
		Assert.Equal(3, castle.GetGemBonus());
		Assert.Equal(3, castle.GetGoldBonus());
		Assert.Equal(1, castle.GetCombatBonus());
		castle.UpgradeCastle();
		Assert.Equal(5, Pref("CastleMainLevel"));
		Assert.Equal(1, Pref("GemCount"));
	}

	[Fact]
	public void CastleChancesGiveGemsUpToTheNextPrestigeAndFiftyTimesGold()
	{
		Start("CastleMainLevel=2", "GemCount=0");
		// A bonus value of 100 makes each tap roll the gem chance. At prestige 0 one gem is the
		// cap, so the second tap reports MAX GEMS; the gold chance then pays 50 × 5 = 250.
		Game.castle.castleUpgrades[0].bonusValue = 100;
		Assert.Contains("HUD: +1 GEM!", Run("press TapBuilding"));
		Assert.Contains("HUD: MAX GEMS", Run("press TapBuilding"));
		Assert.Equal(1, Pref("GemCount"));
		Game.castle.castleUpgrades[0].bonusValue = 0;
		Game.castle.castleUpgrades[1].bonusValue = 100;
		Assert.Contains("HUD: +250", Run("press TapBuilding"));
	}

	[Fact]
	public void NiceNumbersNameEachThousandPower()
	{
		Start();
		// The second argument picks the long name; whole trillions print without a decimal and
		// negative values keep their sign.
		Assert.Equal("999", Game.ConvertNumberToNiceNumber(999));
		Assert.Equal("1.5 Mill", Game.ConvertNumberToNiceNumber(1.5e6));
		Assert.Equal("2.0 Billion", Game.ConvertNumberToNiceNumber(2e9, true));
		Assert.Equal("1 Trill", Game.ConvertNumberToNiceNumber(1e12));
		Assert.Equal("2.5 Quadrillion", Game.ConvertNumberToNiceNumber(2.5e15, true));
		Assert.Equal("3.0 Quint", Game.ConvertNumberToNiceNumber(3e18));
		Assert.Equal("4.0 Sext", Game.ConvertNumberToNiceNumber(4e21));
		Assert.Equal("5.0 Septillion", Game.ConvertNumberToNiceNumber(5e24, true));
		Assert.Equal("-2.0 Mill", Game.ConvertNumberToNiceNumber(-2e6));
	}

	[Fact]
	public void CostsAndResourcesGrowByTheirModifiers()
	{
		Start("HouseLevel=2", "HouseVillagerLevel=2", "TapPowerLevel=1");
		BuildingObject house = Level.buildingList[2];
		// At House level 2 the upgrades cost 400 and 450; the tap payout is 5 for argument 0 and
		// 11.25 for argument 2.
		Assert.Equal(400, house.GetBuildingUpgradeCost());
		Assert.Equal(450, house.GetVillagerUpgradeCost());
		Assert.Equal(5, house.GetCoinsPerTapNoSpotLight(0));
		Assert.Equal(11.25, house.GetCoinsPerTapNoSpotLight(2));
		Assert.Equal(3, house.GetVillagerResourceAmount(2));
		Assert.Equal(700, Level.GetTapPowerCost(), 1);
		PlayerPrefs.SetInt("bought", 1);
		PlayerPrefs.SetInt("Quest", 1);
		// bought = 1 and Quest = 1, set after the start, give 5 × 2 × 1.02 = 10.2 on the next
		// call.
		Assert.Equal(5 * 2 * 1.02, house.GetCoinsPerTapNoSpotLight(0), 4);
	}

	[Fact]
	public void FrenzyBuildsUpOverFiveBusySecondsAndCoolsDown()
	{
		Start("Quest=6");
		bool[] doubled = new bool[12];
		// Each step stands for one second of five taps. The frenzy starts at the fifth step and
		// holds through the eleventh, then cool-down starts at 5 and drops by one per further
		// call.
		for (int second = 0; second < 12; second++)
		{
			Level.tapsPerSec = 5;
			doubled[second] = Level.ShouldDoubleCoins();
			if (second == 7) Assert.True(Level.ShouldTripleCoins());
		}
		Assert.Equal(new[] { false, false, false, false, true, true, true, true, true, true, true, false }, doubled);
		Assert.Equal(5, Level.coolDownSteps);
		Assert.False(Level.ShouldDoubleCoins());
		Assert.Equal(4, Level.coolDownSteps);
	}

	[Fact]
	public void GemsNeedTheCapAndPrestigeNeedsTheNextGems()
	{
		Start(Done.Concat(new[] { "coins=999999999999", "gemDouble=1" }).ToArray());
		// 999999999999 is below the 1e12 cap, so no gem. At exactly 1e12, gemDouble gives 2 gems
		// and spends every coin; at Prestige 4 no reset starts and the panel shows the maximum.
		Game.BuyGem();
		Assert.Equal(0, Pref("GemCount"));
		Level.SetCoins(1e12);
		Game.BuyGem();
		Assert.Equal(2, Pref("GemCount"));
		Assert.Equal(0, Level.GetCoins());
		PlayerPrefs.SetInt("Prestige", 4);
		Game.IncreasePrestigeLevel();
		Assert.False(Game.IsResetting());
		UI.ShowResetUI();
		Assert.Equal("Max Prestige", UI.resetUI.prestigeNow.text);
		Assert.Equal("Max", UI.resetUI.prestigeCount.text);
	}

	[Fact]
	public void MerchantWaitsWhileAnythingElseIsOut()
	{
		Start(Done.Append("TargetTime=1.0").ToArray());
		Run("press ShowBuildingUpgradePanel", "wait 11");
		// An open info panel holds the merchant back and pushes the timer past 11; the options
		// panel holds it too until it is hidden.
		Assert.False(Game.merchantActive);
		Assert.True(PlayerPrefs.GetFloat("TargetTime") > 11);
		Run("press HideInfoPanel", "press Options", "wait 3");
		Assert.False(Game.merchantActive);
		Run("press OptionsHide", "wait 3");
		Assert.True(Game.merchantActive);
		Assert.Contains("== Merchant", Run("swipe left"));
	}

	[Fact]
	public void SwipesAreRefusedInAFight()
	{
		Start(Done);
		Run("swipe left", "wait 1.6", "press EnterAttackMode");
		// In attack mode a right swipe leaves the Lumberyard in view.
		Assert.Contains("== Lumberyard", Run("swipe right"));
	}

	[Fact]
	public void LosingAKeyCharacterFailsTheQuest()
	{
		Quest quest = QuestToBattle(5);
		QuestGuard front = quest.GetFirstQuestGuard();
		// Killing the marked front guard gives fail reason 2 within 6 seconds.
		front.dontLetDie = true;
		front.Damage(1e9f);
		front.Damage(1e9f);
		Run("wait 6");
		Assert.Equal(2, quest.failReason);
		Assert.Contains("You've let a key quest character die", Run("show"));
	}

	[Fact]
	public void TeleportSwapsATappedGuardToTheFront()
	{
		Quest quest = QuestToBattle(5);
		// 50 ability currency pays for one friendly teleport, which moves the tapped archer to the
		// front and spends all 50.
		quest.abilityCurrency = 50;
		UI.normalQuestUI.UpdateAttackPanel();
		Run("press TeleportHeroMode");
		Assert.Equal((int)TeleportMode.TeleportFriendly, quest.GetTeleportMode());
		QuestGuard archer = quest.questGuards[1];
		Run("tap " + archer.gameObject.name);
		Assert.Same(archer, quest.GetFirstQuestGuard());
		Assert.Equal(0, quest.abilityCurrency);
	}

	[Fact]
	public void OfflineGoldStopsAtSixHours()
	{
		string tenHoursAgo = DateTime.Now.AddHours(-10).ToBinary().ToString();
		Start(Done.Concat(new[] { "HouseLevel=1", "sysString=" + tenHoursAgo }).ToArray());
		// Ten hours away are credited only as 21600 seconds, which is six hours; with QuestFlag 0
		// nothing is credited.
		Assert.Equal(Level.OffLineGold() * 21600, Game.GetIdleGoldPool(), 0);
		Start(Done.Concat(new[] { "HouseLevel=1", "sysString=" + tenHoursAgo, "QuestFlag=0" }).ToArray());
		Assert.Equal(0, Game.GetIdleGoldPool());
	}
}
