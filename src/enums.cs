/*
 * Declares game-wide enums, grouped in regions by the feature that uses them. Some are used by
 * their integer value. The quest screen casts QuestEntity to int to pick an upgradeGuards entry
 * and compares TeleportMode as an int with the quest's mode. Statues selects which statue level is
 * looked up. Reordering or inserting members in these enums shifts the values that such uses rely
 * on.
 */
#region Boost  
public enum BonusType { None, GoldBoost, CombatBoost, GemBoost };
#endregion
#region ButtonManager
/// <summary>
/// None is 0, and the explicit values run from Restore at 10 to BuyGemSmall at 64. Each later
/// member without a value counts on by one, so BuyGemMed is 65, BuyGemLarge 66, BuyGemDouble 67 and
/// IncreasePrestigeLevel 68.
/// </summary>
public enum ButtonType { None,
Restore = 10, Twitter = 11, Sound = 12, GameCenter = 13, Facebook = 14, MoreGames = 30, Music = 33, TapBuilding = 36,
UpgradeBuilding = 37, UpgradeVillager = 38, UnlockBuilding = 39, EnterAttackMode = 40, BuildSoldier = 41, AttackMerceneries = 42,
ToggleSmithInterface = 43, UpgradeTapPower = 44, UpgradeSoldierPower = 45, ToggleAlchemyInterface = 46,UpgradeTapGold = 47,
UpgradeVillagerGold = 48, ReturnFromMerchant = 49, ShowVideoAd = 50, ShowBuildingUpgradePanel = 51, ShowVillagerUpgradePanel = 52,
Options = 53, ToggleInfoInterface = 54, OptionsHide = 55, ShowSoldierUpgradePanel = 56, HideInfoPanel = 57,FiveHopes = 58,
Purchase = 59, OpenInfoPanel = 60, OpenGetMoreGems = 61, OpenBuyGems = 62, BuyGem = 63, BuyGemSmall = 64, BuyGemMed, BuyGemLarge,
BuyGemDouble, IncreasePrestigeLevel, BuyGemHuge, ToggleSpotLightInterface, UpgradeSpotlightPower,
ToggleQuestInterface, StartQuest, IncreaseQuestStep,ChangeSoldierLeft, ChangeSoldierRight, HealSoldier,
IncreaseSoldierArmour, IncreaseSoldierAttack, JoinParty, AttackQuest, RateGame, CloseRateInterface, ChangeStatueLeft,
ChangeStatueRight, TeleportHeroMode, TeleportFoeMode, OpenBuyGemsFromOptions, ToggleCastleInterface,
UpgradeCastle, ReturnFromBuy, CollectIdleGold, OpenFastTravel, FastTravel, OpenCollectGoldUI, ReturnFromFastTravel };
#endregion
#region Building
public enum Building { Quests, House, Lumberyard, BlackSmiths, Bakery, Tavern, Statues, Alchemy, Surgery, MagicShack, Windmill, Empty, Monastery, Prestige, Castle }
#endregion
#region Character
public enum CharacterClass { Boy, Warrior, Thief, Mage, Druid, Imp }
#endregion
#region Gem
public enum GemPackage { GemsSmall, GemsMed, GemsLarge, GemsHuge }
#endregion
#region Lookobject
public enum LookObject { Barrel, Door, LockedDoor,BlockedPortal, Portal, BarrelExploder, Button, MushroomPatch }
#endregion
#region ObjectEffect
public enum ObjectEffect { None, IncreaseMeleeDamage, IncreaseMagicDamage, IncreaseGemChance, IncreaseHeartChance, ProtectCoins, NoDamageOnSpike, HighlightSecretPassage, ChanceOfSurvivalOnDeath, IncreaseSpeed, LongerInvincibility, IncreaseMagicMeleeDamage };
#endregion
#region QUest
/// <summary>
/// None is 0 and PeasantMale is 14. An array indexed by this enum needs 15 slots to cover every
/// member, with slot 0 for None.
/// </summary>
public enum QuestEntity { None, King, Soldier, Archer, Bandit, Necromancer, Wizard, Doctor, Peasant, BadKing, BadSoldier, BadArcher, Wisp, Merchant,
	PeasantMale };
#endregion


#region Screen
public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight };
#endregion
#region Sound
public enum SoundVolume { Soft, Med, Loud };
#endregion
#region Statues
public enum Statues { SoldierStatue, BuilderStatue, WizardStatue, MerchantStatue, KingStatue, MercenaryStatue, SmithStatue, VillagerStatue };
#endregion
#region TimeOfDay
public enum TimeOfDay { FourToEight, EightToTwelve, TwelveToFifteen, FifteenToNineteen, NineteenToTwentyTwo, TwentyTwoToFour };
#endregion
#region Teleport
/// <summary>
/// None is 0, TeleportFriendly is 1 and TeleportFoe is 2. These are the integers the quest screen
/// matches against.
/// </summary>
public enum TeleportMode { None, TeleportFriendly, TeleportFoe };
#endregion
