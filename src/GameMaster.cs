/*
 * A shared MonoBehaviour base that King, KingSoundBite, InApp and IAd extend, giving each the same
 * constants, quest-character text tables, number formatting and shortcuts into the rest of the
 * game. Every shortcut starts from the static GameManager.gameManager and walks to one of its
 * managers on each call. Nothing is cached, so the shortcuts need that static to be set before
 * they are used. The quest tables and the platform checks keep no state. ConvertNumberToNiceNumber
 * reads the current prestige's maxCoins on every call to choose its decimal format.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour {

	#region balancing constants

	/// <summary>
	/// merchantStatueValue1 is also the one-trillion threshold and divisor for the Trillion band in
	/// ConvertNumberToNiceNumber, so changing it moves that band as well.
	/// </summary>
	public const double merchantStatueValue1 = 1000000000000; //1 Trillion
	public const double merchantStatueValue2 = 100000000000000; //100 Trillion
	public const double merchantStatueValue3 = 10000000000000000; //10 Quadrillion
	public const double merchantStatueValue4 = 1000000000000000000; //1 Quintillion

	public const int timeModifier = 2;

	public const int blockMask = 67584;
	public const int playerMask = 4096;
	public const int enemyMask = 8192;
	public const int interactiveMask = 196608;

	#endregion

	#region quest mode stuff

	/// <summary>
	/// Maps a quest character to its icon key string. A value with no case falls through and
	/// returns an empty string. The bad soldier and bad archer keys put Bad after the type, unlike
	/// BadKingIcon.
	/// </summary>
	public string GetQuestCharacterIcon(QuestEntity character) {
		string returnString = string.Empty;
		switch(character) {
			case QuestEntity.King		: returnString = "KingIcon"; break;
			case QuestEntity.Soldier	: returnString = "SoldierIcon"; break;
			case QuestEntity.Archer		: returnString = "ArcherIcon"; break;
			case QuestEntity.Bandit		: returnString = "BanditIcon"; break;
			case QuestEntity.Necromancer: returnString = "NecromancerIcon"; break;
			case QuestEntity.Wizard		: returnString = "WizardIcon"; break;
			case QuestEntity.Doctor		: returnString = "DoctorIcon"; break;
			case QuestEntity.Peasant	: returnString = "PeasantIcon"; break;
			case QuestEntity.BadKing	: returnString = "BadKingIcon"; break;
			case QuestEntity.BadSoldier	: returnString = "SoldierBadIcon"; break;
			case QuestEntity.BadArcher	: returnString = "ArcherBadIcon"; break;
			case QuestEntity.Wisp		: returnString = "WispIcon"; break;
			case QuestEntity.Merchant		: returnString = "MerchantIcon"; break;
			case QuestEntity.PeasantMale		: returnString = "PeasantMaleIcon"; break;
		}
		return returnString;
	}

	/// <summary>
	/// The Bad variants and PeasantMale reuse the plain Soldier, Archer and Peasant names, so the
	/// name alone cannot tell them apart. Unlisted values give an empty string.
	/// </summary>
	public string GetQuestCharacterName(QuestEntity character) {
		string returnString = string.Empty;
		switch(character) {
			case QuestEntity.King		: returnString = "King Norman"; break;
			case QuestEntity.Soldier	: returnString = "Soldier"; break;
			case QuestEntity.Archer		: returnString = "Archer"; break;
			case QuestEntity.Bandit		: returnString = "Bandit"; break;
			case QuestEntity.Necromancer: returnString = "Necromancer"; break;
			case QuestEntity.Wizard		: returnString = "Wizard"; break;
			case QuestEntity.Doctor		: returnString = "Doctor"; break;
			case QuestEntity.Peasant	: returnString = "Peasant"; break;
			case QuestEntity.BadKing	: returnString = "King Giles"; break;
			case QuestEntity.BadSoldier	: returnString = "Soldier"; break;
			case QuestEntity.BadArcher	: returnString = "Archer"; break;
			case QuestEntity.Wisp	: returnString = "Wisp"; break;
			case QuestEntity.Merchant	: returnString = "Merchant"; break;
			case QuestEntity.PeasantMale: returnString = "Peasant"; break;
		}
		return returnString;
	}

	/// <summary>
	/// King has no case here, so it gets an empty string, as does any other unlisted value.
	/// </summary>
	public string GetQuestCharacterDesc(QuestEntity character) {
		string returnString = string.Empty;
		switch(character) {
			case QuestEntity.Soldier	: returnString = "The Soldier is well armoured but can only attack nearby enemies."; break;
			case QuestEntity.Archer		: returnString = "The Archer is a well rounded soldier, and can attack from afar."; break;
			case QuestEntity.Bandit		: returnString = "The despicable Bandit is an all-round soldier but can only attack nearby enemies."; break;
			case QuestEntity.Necromancer: returnString = "The vile Necromancer does loads of damage but is weakly armour."; break;
			case QuestEntity.Wizard		: returnString = "The Wizard can do masses of damage but is weakly armoured."; break;
			case QuestEntity.Doctor		: returnString = "Doctor"; break;
			case QuestEntity.Peasant	: returnString = "Peasants can't really fight, but at least they try."; break;
			case QuestEntity.BadKing	: returnString = "King Giles"; break;
			case QuestEntity.BadSoldier	: returnString = "The Soldier is well armoured but can only attack nearby enemies."; break;
			case QuestEntity.BadArcher	: returnString = "The Archer is a well rounded soldier, and can attack from afar."; break;
			case QuestEntity.Wisp		: returnString = "Wisp."; break;
			case QuestEntity.Merchant	: returnString = "Merchants may be weak but they occasionally give a bonus Action Point after an encounter."; break;
			case QuestEntity.PeasantMale		: returnString = "Peasants can't really fight, but at least they try."; break;
		}
		return returnString;
	}
	#endregion

	#region checker functions
	/// <summary>
	/// Reads the flag from the shared GameManager on each call.
	/// </summary>
	public bool IsAmazonBuild() {
		return GameManager.gameManager.amazonBuild;
	}
	#endregion

	#region reusable variables/functions to connect to various parts of game
	/// <summary>
	/// Every accessor below goes through this one, so each sees whichever GameManager the static
	/// refers to at the moment of the call.
	/// </summary>
	public GameManager GetGameManager() {
		return GameManager.gameManager;
	}

	public LevelManager GetLevelManager() {
		return GetGameManager().levelManager;
	}

	public UIManager GetUIManager() {
		return GetGameManager().uiManager;
	}

	public AchievementManager GetAchievementManager() {
		return GetGameManager().achievementManager;
	}

	public SoundManager GetSoundManager() {
		return GetGameManager().soundManager;
	}

	public DayNightManager GetDayNightManager() {
		return GetGameManager().dayNightManager;
	}

	public HudTextUI GetHudTextManager() {
		return GetGameManager().uiManager.hudUI;
	}

	/// <summary>
	/// King's chat loop reads this building on every pass, so whatever the level manager marks
	/// active at that moment decides what he says.
	/// </summary>
	public BuildingObject GetActiveBuilding() {
		return GetLevelManager().activeBuilding;
	}

	public bool IsTablet() {
		return GetGameManager().isTablet;
	}

	/// <summary>
	/// The three platform checks return fixed values, so any branch that tests them always takes
	/// the Android path.
	/// </summary>
	public bool IsIphone() {
		return false;
	}

	public bool IsAndroid() {
		return true;
	}

	public bool IsWebPlayer() {
		return false;
	}
	#endregion

	/// <summary>
	/// Shortens a value to a single band name. Positives are tested from Septillion down to
	/// Million, then negatives are tested against the same bands, and anything strictly between
	/// -1,000,000 and 1,000,000 is printed whole. isLong chooses the full band name over the short
	/// one. Example: 2,500,000 fails every band down to the Million test and divides to 2.5. Under
	/// an English culture N1 prints that as 2.5 Mill, or 2.5 Million when isLong is true.
	/// </summary>
	public string ConvertNumberToNiceNumber(double newNumber, bool isLong = false) {

		string shortNumber = string.Empty;
		string pattern = "N1";
		// When the value exactly equals the current prestige's maxCoins, the banded value is shown
		// with no decimal; every other banded value keeps one decimal place. This check runs
		// before the band tests, so the prestige must be available even for small numbers.
		if(newNumber == GetGameManager().GetCurrentPrestige().maxCoins)
			pattern = "N0";

		// Order matters because each test only sees values that the larger bands above it let
		// through. For example, 5e21 skips Septillion and lands in Sextillion as 5.0 Sext.
		if(newNumber >= 1000000000000000000000000d)
		{
			shortNumber = (newNumber / 1000000000000000000000000d).ToString(pattern);
			if(isLong)
				shortNumber += " Septillion";
			else
				shortNumber += " Sept";
		}
		else if(newNumber >= 1000000000000000000000d)
		{
			shortNumber = (newNumber / 1000000000000000000000d).ToString(pattern);
			if(isLong)
				shortNumber += " Sextillion";
			else
				shortNumber += " Sext";
		}
		else if(newNumber >= 1000000000000000000f)
		{
			shortNumber = (newNumber / 1000000000000000000f).ToString(pattern);
			if(isLong)
				shortNumber += " Quintillion";
			else
				shortNumber += " Quint";
		}
		else if(newNumber >= 1000000000000000f)
		{
			shortNumber = (newNumber / 1000000000000000f).ToString(pattern);
			if(isLong)
				shortNumber += " Quadrillion";
			else
				shortNumber += " Quad";
		}
		else if(newNumber >= merchantStatueValue1)
		{
			shortNumber = (newNumber / merchantStatueValue1).ToString(pattern);
			if(isLong)
				shortNumber += " Trillion";
			else
				shortNumber += " Trill";
		}
		else if(newNumber >= 1000000000)
		{
			shortNumber = (newNumber / 1000000000).ToString(pattern);
			if(isLong)
				shortNumber += " Billion";
			else
				shortNumber += " Bill";
		}
		else if(newNumber >= 1000000)
		{
			shortNumber = (newNumber / 1000000).ToString(pattern);
			if(isLong)
				shortNumber += " Million";
			else
				shortNumber += " Mill";
		}

		else if(newNumber <= -1000000000000000000000000d)
		{
			// Negative values reach this chain only after every positive test has failed. Dividing
			// keeps the sign, so -3,000,000,000 ends up in the Billion branch below as -3.0 Bill.
			shortNumber = (newNumber / 1000000000000000000000000d).ToString(pattern);
			if(isLong)
				shortNumber += " Septillion";
			else
				shortNumber += " Sept";
		}
		else if(newNumber <= -1000000000000000000000d)
		{
			shortNumber = (newNumber / 1000000000000000000000d).ToString(pattern);
			if(isLong)
				shortNumber += " Sextillion";
			else
				shortNumber += " Sext";
		}
		else if(newNumber <= -1000000000000000000f)
		{
			shortNumber = (newNumber / 1000000000000000000f).ToString(pattern);
			if(isLong)
				shortNumber += " Quintillion";
			else
				shortNumber += " Quint";
		}
		else if(newNumber <= -1000000000000000f)
		{
			shortNumber = (newNumber / 1000000000000000f).ToString(pattern);
			if(isLong)
				shortNumber += " Quadrillion";
			else
				shortNumber += " Quad";
		}
		else if(newNumber <= -merchantStatueValue1)
		{
			shortNumber = (newNumber / merchantStatueValue1).ToString(pattern);
			if(isLong)
				shortNumber += " Trillion";
			else
				shortNumber += " Trill";
		}
		else if(newNumber <= -1000000000)
		{
			shortNumber = (newNumber / 1000000000).ToString(pattern);
			if(isLong)
				shortNumber += " Billion";
			else
				shortNumber += " Bill";
		}
		else if(newNumber <= -1000000)
		{
			shortNumber = (newNumber / 1000000).ToString(pattern);
			if(isLong)
				shortNumber += " Million";
			else
				shortNumber += " Mill";
		}
		else 
			shortNumber = newNumber.ToString("N0");

		// Values strictly between -1,000,000 and 1,000,000 come from the final else, which uses N0
		// whatever maxCoins is, so 1234.6 shows as 1,235.
		return shortNumber;
	}
}
