/*
 * Tracks the coin balance and per-second counters, the saved research levels with their
 * compounding costs and effects, the rotating spotlight, the tap-rate coin multiplier, building
 * navigation with camera tweens, fight countdowns, quests and the score. Awake loads coins,
 * subscribes to swipes, makes buildingList[2] active and starts a once-a-second coin save loop.
 * Start then builds the spotlight pool and starts the spotlight and king coroutines. Coin gains go
 * through AddCoins, which applies the multiplier and records the gain, and every coin change ends
 * in SetCoins, which caps the balance and raises updateCoins. Research levels live in the game
 * manager's save data under string keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : GameMaster {

	/// <summary>
	/// Weights used by the CalculateScore helpers; prestigeBonus is added once, as a flat amount,
	/// whenever the prestige level is above zero.
	/// </summary>
	private const float villagerScoreMultiplier = 1;
	private const float buildingBuiltScoreMultiplier = 10;
	private const float buildingLevelScoreMultiplier = 5;
	private const float researchScoreMultiplier = 2;
	private const float questScoreMultiplier = 250;
	private const float mercenaryScoreMultiplier = 15;
	private const float prestigeBonus = 3500;

	public delegate void UpdateCoins ();
	/// <summary>
	/// Raised at the end of every SetCoins call, and only when at least one handler is attached.
	/// </summary>
	public event UpdateCoins updateCoins;

	/// <summary>
	/// Loaded from save data in Awake and written back every second, on each purchase, and on pause
	/// and quit.
	/// </summary>
	public double coins;
	
	/// <summary>
	/// Set only by ChangeFightMode; while true, ChangeBuildingChecks refuses every building change.
	/// </summary>
	private bool inFightMode;
	/// <summary>
	/// Gates the two countdown coroutines: the pre-fight countdown runs only while this is false,
	/// and the battle timer runs only while it is true.
	/// </summary>
	private bool canAttack;

	public double spotLightCost;
	public double spotLightPower;

	public int tapPowerCost;

	public int soldierPowerCost;

	public int tapGoldCost;
	public int villagerGoldCost;

	public BuildingObject activeBuilding;

	public BuildingObject[] buildingList;
	public AudioClip[] levelCompleteSound;
	private bool moving;

	/// <summary>
	/// Accumulates positive coin gains, after the multiplier; GetCoinsPerSec returns and zeroes it,
	/// so each read covers the time since the previous read.
	/// </summary>
	public double coinsPerSec;
	/// <summary>
	/// Counted up by IncreaseTapPerSec and consumed by GetTapsPerSec, which ShouldDoubleCoins calls
	/// on each step.
	/// </summary>
	public int tapsPerSec;

	/// <summary>
	/// State for ShouldDoubleCoins: buildUpSteps counts consecutive busy steps, and while
	/// coolDownSteps is above zero each call only decrements it.
	/// </summary>
	public int coolDownSteps;
	public int buildUpSteps;

	public bool doubleCoins;
	public bool tripleCoins;

	public BuildingObject spotLightBuilding;
	/// <summary>
	/// Pool of resource-generating buildings the spotlight may pick from; the currently lit
	/// building is held out of the pool until the next rotation puts it back.
	/// </summary>
	public List<BuildingObject> spotlightBuildingList = new List<BuildingObject>();
	public int spotLightCount;
	public BuildingObject activeSpotLightBuilding;
	public BuildingObject lastSpotLightBuilding;

	//quest variables
	public bool questMode;
	public Transform questKing;
	public Transform questRewards;
	public delegate void LevelManagerReset ();
	public event LevelManagerReset levelManagerReset;

	private HUDText hudText;
	public Transform hudTextHolder;
	public Transform teleportFlash;

	private int score;

	public int GetScore() {
		return score;
	}

	/// <summary>
	/// Sums the score components, then multiplies by 1.5 raised to the prestige level and truncates
	/// to int. Example: prestige 2 gives scorePower 2.25, so components totalling 1000 plus the
	/// 3500 bonus give (4500) × 2.25 = 10125. At prestige 0 there is no bonus and the factor is 1.
	/// </summary>
	public void CalculateScore() {
		int prestigeLevel = GetGameManager().GetPrestigeLevel();
		float scorePower = 1.0f;

		for (int x = 0; x < prestigeLevel; x++) {
			scorePower *= 1.50f;
		}

		float tScore = 0;

		if (prestigeLevel > 0) {
			tScore = prestigeBonus;
		}

		tScore += ScoreVillagerBonus();
		tScore += ScoreBuildingsBuiltBonus();
		tScore += ScoreBuildingsLevelBonus();
		tScore += ScoreResearchBonus();
		// Each completed quest number is worth a flat 250 points.
		tScore += GetGameManager().GetQuestNo() * questScoreMultiplier;
		tScore += ScoreMercenaryBonus();
		tScore += GetAchievementManager().GetStatuePoints();
		tScore *= scorePower;
		// The cast drops any fractional part of the float total.
		score = (int)tScore;
	}

	/// <summary>
	/// One point per villager level on each resource-generating building; buildings that generate
	/// nothing add nothing.
	/// </summary>
	private float ScoreVillagerBonus() {
		float score = 0;

		for (int x = 0; x < GetLevelManager().buildingList.Length; x++) {
			if (GetLevelManager().buildingList[x].generatesResource) {
				score += GetLevelManager().buildingList[x].GetVillagerLevel() * villagerScoreMultiplier;
			}
		}

		return score;
	}

	/// <summary>
	/// Counts buildings that start locked but are now unlocked, at 10 points each; three such
	/// buildings give 30.
	/// </summary>
	private float ScoreBuildingsBuiltBonus() {
		float score = 0;
		
		for (int x = 0; x < GetLevelManager().buildingList.Length; x++) {
			if (!GetLevelManager().buildingList[x].unlockAtStart && GetLevelManager().buildingList[x].IsBuildingUnlocked()) {
				score += 1;
			}
		}

		score *= buildingBuiltScoreMultiplier;

		return score;
	}
	
	/// <summary>
	/// Five points per building level, counted only on resource-generating buildings.
	/// </summary>
	private float ScoreBuildingsLevelBonus() {
		float score = 0;
		
		for (int x = 0; x < GetLevelManager().buildingList.Length; x++) {
			if (GetLevelManager().buildingList[x].generatesResource) {
				score += GetLevelManager().buildingList[x].GetBuildingLevel() * buildingLevelScoreMultiplier;
			}
		}
		
		return score;
	}


	/// <summary>
	/// Sums the five saved research levels and doubles them; levels 3, 2, 1, 0 and 4 give 10, so 20
	/// points. The merchant level is not counted.
	/// </summary>
	private float ScoreResearchBonus() {
		float score = 0;

		score += GetTapGoldLevel ();
		score += GetTapPowerLevel ();
		score += GetSpotLightLevel ();
		score += GetSoldierPowerLevel ();
		score += GetVillagerGoldLevel ();

		score *= researchScoreMultiplier;

		return score;
	}

	/// <summary>
	/// Fifteen points for each building that has a mercenary camp and is currently protected.
	/// </summary>
	private float ScoreMercenaryBonus() {
		float score = 0;

		for (int x = 0; x < GetLevelManager().buildingList.Length; x++) {
			if (GetLevelManager().buildingList[x].merceneryCamp != null && GetLevelManager().buildingList[x].IsBuildingProtected()) {
				score += 1;
			}
		}

		score *= mercenaryScoreMultiplier;

		return score;
	}

	public void UpdateAllQuestRewards() {
		for (int x = 0; x < buildingList.Length; x++) {
			buildingList[x].UpdateQuestRewards();
		}
	}

	public int GetSpotLightCount() {
		return spotLightCount;
	}

	/// <summary>
	/// Clears the pool first so repeated calls, from Start and from ResetBuildings, do not add
	/// duplicates.
	/// </summary>
	private void GenerateBuildingList() {
		spotlightBuildingList.Clear();

		for (int x = 0; x < buildingList.Length; x++) {
			if (buildingList[x].generatesResource) {
				spotlightBuildingList.Add (buildingList[x]);
			}
		}
	}

	public BuildingObject GetActiveSpotLightBuilding() {
		return activeSpotLightBuilding;
	}

	/// <summary>
	/// Ticks once a second for the object's lifetime. Nothing happens until spotLightBuilding is
	/// unlocked; after that spotLightCount counts down, and when it reaches zero it is reset to 90
	/// and a new building is lit. The UI timer is refreshed on every unlocked tick.
	/// </summary>
	private IEnumerator SpotLightIEnumerator() {
		yield return new WaitForSeconds(1.0f);


		if (spotLightBuilding.IsBuildingUnlocked()) {
			if (spotLightCount <= 0) {
				spotLightCount = 90;

				// The int overload of Random.Range excludes the upper bound, so the index always
				// falls within the current pool.
				int spotLightNo = UnityEngine.Random.Range (0, spotlightBuildingList.Count);

				if (activeSpotLightBuilding != null) {
					activeSpotLightBuilding.TurnSpotLightOff();
				}

				activeSpotLightBuilding = spotlightBuildingList[spotLightNo];

				if (activeSpotLightBuilding != null) {
					activeSpotLightBuilding.TurnSpotLightOn();
				}
				

				// The previously lit building returns to the pool only after the new pick is made,
				// so the same building is never lit twice in a row. Add appends, so spotLightNo
				// still points at the new pick.
				if (lastSpotLightBuilding != null) {
					spotlightBuildingList.Add(lastSpotLightBuilding);
				}

				lastSpotLightBuilding = spotlightBuildingList[spotLightNo];

				// Takes the newly lit building out of the pool until the next rotation.
				spotlightBuildingList.Remove(spotlightBuildingList[spotLightNo]);

				GetUIManager().spotLightUI.UpdateSpotLightBuilding();

				GetUIManager().UpdateSpotLightArrows();
			}
			else {
				spotLightCount --;
			}

			GetUIManager().spotLightUI.UpdateSpotLightTime();
		}

		// The coroutine restarts itself instead of looping, which gives one tick per second.
		StartCoroutine(SpotLightIEnumerator());
	}

	public bool ShouldTripleCoins() {
		return tripleCoins;
	}


	/// <summary>
	/// A step-based state machine, and each call consumes the tap counter. A step with more than
	/// four taps adds to buildUpSteps; a quieter step clears both bonuses and resets the count,
	/// starting a five-step cooldown if the run had reached 5. Example of twelve busy steps in a
	/// row: step 5 plays the merchant sound and turns on doubling, step 8 adds tripling once at
	/// least six quests are done, and step 12 clears both and forces a five-step cooldown.
	/// </summary>
	public bool ShouldDoubleCoins() {
		if (coolDownSteps == 0) {
			if (GetTapsPerSec() > 4) {
				buildUpSteps ++;
			}
			else {
				doubleCoins = false;
				tripleCoins = false;
				if (buildUpSteps >= 5) {
					coolDownSteps = 5;
					buildUpSteps = 0;
				}
				else {
					buildUpSteps = 0;
				}
			}

			if (buildUpSteps == 5) {
				GetSoundManager().PlayMerchantSounds();
			}

			if (buildUpSteps >= 5) {
				doubleCoins = true;
			}

			if (buildUpSteps >= 8 && GetGameManager().GetQuestNo() >= 6) {
				tripleCoins = true;
			}

			if (buildUpSteps >= 12) {
				doubleCoins = false;
				tripleCoins = false;
				coolDownSteps = 5;
				buildUpSteps = 0;
			}
		}
		else {
			coolDownSteps --;
		}


		// Only the doubling flag is returned; callers read tripling separately through
		// ShouldTripleCoins.
		return doubleCoins;
	}

	public void IncreaseTapPerSec() {
		tapsPerSec ++;
	}

	/// <summary>
	/// Read-and-reset: the returned count covers the taps since the previous call.
	/// </summary>
	public int GetTapsPerSec() {
		int tapsPerSecT = tapsPerSec;
		tapsPerSec = 0;
		return tapsPerSecT;
	}

	public void IncreaseCoinsPerSec(double newAmount) {
		coinsPerSec += newAmount;
	}

	public double GetCoinsPerSec() {
		double coinsPerSecT = coinsPerSec;
		coinsPerSec = 0;
		return coinsPerSecT;
	}

	public bool IsMoving() {
		return moving;
	}

	public void TurnOffMoving() {
		moving = false;
	}

	/// <summary>
	/// The new level is derived from the saved value, then the spotlight panel is refreshed and
	/// achievements are rechecked so they see the new level.
	/// </summary>
	public void IncreaseSpotLightLevel() {
		GetGameManager().SaveData("SpotLightLevel", GetSpotLightLevel() + 1);
		GetUIManager().spotLightUI.UpdatePanel();
		GetAchievementManager().CheckAchievements ();
	}

	public int GetSpotLightLevel() {
		return GetGameManager().GetSaveData("SpotLightLevel");
	}

	/// <summary>
	/// Base power grows by 1.2 per level, so level 2 gives 1.44 times spotLightPower. It is then
	/// multiplied by the current tap-gold multiplier, the merchant power, the ads-removed doubling
	/// and the current prestige modifier.
	/// </summary>
	public double GetSpotLightPower(int level) {
		double a = spotLightPower;

		for (int x = 0; x < level; x++) {
			a *= 1.2f;
		}

		int spotLightModifier = 1;

		if (GetGameManager().AdvertsRemoved()) {
			spotLightModifier = 2;
		}

		a = a * GetLevelManager ().GetTapGold (GetLevelManager ().GetTapGoldLevel ()) * GetLevelManager ().GetMerchantPower () * spotLightModifier * GetGameManager().GetCurrentPrestige().modifier;

		return a;
	}

	/// <summary>
	/// Cost grows by 1.3 per level: with a base of 100, level 2 costs 169. Level 0 returns the base
	/// unchanged.
	/// </summary>
	public double GetSpotLightCost() {
		double a = (float)spotLightCost;
		for (int x = 0; x < GetSpotLightLevel(); x++) {
			a *= 1.3f;
		}

		return a;
	}

	/// <summary>
	/// Every Upgrade method follows the same pattern: check the balance, deduct the cost through
	/// BuyObject, then raise the saved level. The cost is read again inside the branch, but the
	/// level has not changed yet, so both reads give the same value.
	/// </summary>
	public void UpgradeSpotLightPower() {
		if ((GetLevelManager().GetCoins() - GetSpotLightCost()) >= 0) {
			GetLevelManager ().BuyObject (GetSpotLightCost ());
			
			IncreaseSpotLightLevel ();
		}
		
	}

	public void IncreaseMerchantLevel() {
		GetGameManager().SaveData("MerchantLevel", GetMerchantLevel() + 1);
	}

	public int GetMerchantLevel() {
		return GetGameManager().GetSaveData("MerchantLevel");
	}

	/// <summary>
	/// The merchant multiplier is 1.05 raised to the saved merchant level.
	/// </summary>
	public float GetMerchantPower() {
		return GetMerchantModifier(GetMerchantLevel());
	}

	/// <summary>
	/// For each unlocked resource building, multiplies the villager resource amount at its villager
	/// level by its building level, then divides the sum by ten. Example: buildings yielding 40 and
	/// 60 give 100, which becomes 10.
	/// </summary>
	public double OffLineGold() {
		double offLineGold = 0f;

		for (int x = 0; x < buildingList.Length; x++) {
			if (buildingList[x].IsBuildingUnlocked() && buildingList[x].generatesResource) {
				double gold = buildingList[x].GetVillagerResourceAmount(buildingList[x].GetVillagerLevel()) * buildingList[x].GetBuildingLevel();
				offLineGold += gold;
			}
		}
		offLineGold /= 10;

		return offLineGold;
	}

	/// <summary>
	/// Starts from a floor of 100, adds each unlocked resource building's villager output times its
	/// level, then adds the spotlight term. If the spotlight building is unlocked, five times the
	/// current spotlight power is added on top, and the total is scaled by 70.
	/// </summary>
	public double GetMerchantGold() {
		double merchantGold = 100;
		double spotLightGold = 0;

		for (int x = 0; x < buildingList.Length; x++) {
			if (buildingList[x].IsBuildingUnlocked() && buildingList[x].generatesResource) {
				double gold = buildingList[x].GetVillagerResourceAmount(buildingList[x].GetVillagerLevel()) * buildingList[x].GetBuildingLevel();
				merchantGold += gold;

				spotLightGold = buildingList[x].GetCoinsPerTapNoSpotLight(buildingList[x].GetBuildingLevel()) * 5;
			}
		}

		merchantGold += spotLightGold;

		if (spotLightBuilding.IsBuildingUnlocked()) {
			merchantGold = merchantGold + (GetSpotLightPower(GetSpotLightLevel()) * 5);
		}

		merchantGold *= 70;

		return merchantGold;
	}
	
	/// <summary>
	/// The compound factor 1.05 raised to level; level 10 gives about 1.63. GetTapGold and
	/// GetVillagerGold use the same growth.
	/// </summary>
	public float GetMerchantModifier(int level) {
		float b = 1f;

		for (int a = 0; a < level; a++) {
			b *= 1.05f;
		}

		return b;
	}

	public void IncreaseTapPowerLevel() {
		GetGameManager().SaveData("TapPowerLevel", GetTapPowerLevel() + 1);
		GetUIManager().smithyUI.UpdatePanel();
		GetAchievementManager().CheckAchievements ();
	}

	public int GetTapPowerLevel() {
		return GetGameManager().GetSaveData("TapPowerLevel");
	}

	/// <summary>
	/// The tap power factor grows by 1.15 per level, the same curve as GetSoldierPower.
	/// </summary>
	public double GetTapPower(int level) {
		double b = 1;

		for (int a = 0; a < level; a++) {
			b *= 1.15f;
		}

		return b;
	}

	/// <summary>
	/// Cost is the base times 1.4 raised to the level: a base of 100 at level 2 costs 196. Soldier
	/// power and tap gold scale by 1.5 and villager gold by 1.45.
	/// </summary>
	public double GetTapPowerCost() {
		double a = (float)tapPowerCost;
		for (int x = 0; x < GetTapPowerLevel(); x++) {
			a *= 1.4f;
		}
		
		return a;
	}

	public void UpgradeTapPower() {
		if ((GetLevelManager().GetCoins() - GetTapPowerCost()) >= 0) {
			GetLevelManager().BuyObject(GetTapPowerCost());
			
			IncreaseTapPowerLevel();
		}
	}

	public void IncreaseSoldierPowerLevel() {
		GetGameManager().SaveData("SoldierPowerLevel", GetSoldierPowerLevel() + 1);
		GetUIManager().smithyUI.UpdatePanel();
		GetAchievementManager().CheckAchievements ();
	}
	
	public int GetSoldierPowerLevel() {
		return GetGameManager().GetSaveData("SoldierPowerLevel");
	}
	
	public float GetSoldierPower(int level) {
		float b = 1f;
		
		for (int a = 0; a < level; a++) {
			b *= 1.15f;
		}
		
		return b;
	}

	public double GetSoldierPowerCost() {
		double a = (float)soldierPowerCost;
		for (int x = 0; x < GetSoldierPowerLevel(); x++) {
			a *= 1.5f;
		}
		
		return a;
	}
	
	public void UpgradeSoldierPower() {
		if ((GetLevelManager().GetCoins() - GetSoldierPowerCost()) >= 0) {
			GetLevelManager().BuyObject(GetSoldierPowerCost());

			IncreaseSoldierPowerLevel();
		}
	}

	public void IncreaseTapGoldLevel() {
		GetGameManager().SaveData("TapGoldLevel", GetTapGoldLevel() + 1);
		GetUIManager().alchemyUI.UpdatePanel();
		GetAchievementManager().CheckAchievements ();
	}
	
	public int GetTapGoldLevel() {
		return GetGameManager().GetSaveData("TapGoldLevel");
	}
	
	public float GetTapGold(int level) {
		float b = 1f;
		
		for (int a = 0; a < level; a++) {
			b *= 1.05f;
		}
		
		return b;
	}

	public double GetTapGoldCost() {
		double a = (float)tapGoldCost;
		for (int x = 0; x < GetTapGoldLevel(); x++) {
			a *= 1.5f;
		}
		
		return a;
	}
	
	public void UpgradeTapGold() {
		if ((GetLevelManager().GetCoins() - GetTapGoldCost()) >= 0) {
			GetLevelManager().BuyObject(GetTapGoldCost());

			IncreaseTapGoldLevel();
		}
	}

	public void IncreaseVillagerGoldLevel() {
		GetGameManager().SaveData("VillagerGoldLevel", GetVillagerGoldLevel() + 1);
		GetUIManager().alchemyUI.UpdatePanel();
		GetAchievementManager().CheckAchievements ();
	}
	
	public int GetVillagerGoldLevel() {
		return GetGameManager().GetSaveData("VillagerGoldLevel");
	}
	
	public float GetVillagerGold(int level) {
		float b = 1f;
		
		for (int a = 0; a < level; a++) {
			b *= 1.05f;
		}
		
		return b;
	}
	
	public double GetVillagerGoldCost() {
		double a = (float)villagerGoldCost;
		for (int x = 0; x < GetVillagerGoldLevel(); x++) {
			a *= 1.45f;
		}
		
		return a;
	}
	
	public void UpgradeVillagerGold() {
		if ((GetLevelManager().GetCoins() - GetVillagerGoldCost()) >= 0) {
			GetLevelManager().BuyObject(GetVillagerGoldCost());

			IncreaseVillagerGoldLevel();
		}
	}

	/// <summary>
	/// Entering a fight resets the active building's camp health, moves its soldiers into place,
	/// plays the first battle sound, shows "Three" and starts the countdown at 2. Leaving a fight
	/// only clears the flag and refreshes the building, so the caller must have the active
	/// building's mercenary camp ready before passing true.
	/// </summary>
	public void ChangeFightMode(bool state) {
		inFightMode = state;
		GetUIManager().coreUI.HideInfoPanel ();

		activeBuilding.UpdateBuilding();

		if (state) {
			activeBuilding.merceneryCamp.SetCampInitialHealth();

			activeBuilding.merceneryCamp.MoveSoldiersToPosition();

			GetSoundManager().PlayBattleSounds(0);

			GetUIManager ().coreUI.UpdateFightCountDown ("Three");

			StartCoroutine(InitialFightCountDown(2));
		}
	}

	private void StartBattle() {
		SetAttack(true);
		GetActiveBuilding().merceneryCamp.StartBattle();
	}

	/// <summary>
	/// Each second, if attacking has not already started, steps the countdown: 2 shows "Two", 1
	/// shows "One", and 0 starts the battle and the 15-second battle timer. Three, Two, One and
	/// ATTACK therefore appear about a second apart. If canAttack turns true early, the chain
	/// stops.
	/// </summary>
	private IEnumerator InitialFightCountDown(int amount) {
		yield return new WaitForSeconds(1.0f);
		if (!CanAttack()) {
			if (amount == 0) {
				StartBattle();

				GetSoundManager().PlayBattleSounds(3);
				
				GetUIManager ().coreUI.UpdateFightCountDown ("ATTACK!!!");
				StartCoroutine(FightCountDown(15));
			}
			else {
				if (amount == 2) {
					GetSoundManager().PlayBattleSounds(1);

					GetUIManager ().coreUI.UpdateFightCountDown ("Two");
				}

				if (amount == 1) {
					GetSoundManager().PlayBattleSounds(2);

					GetUIManager ().coreUI.UpdateFightCountDown ("One");
				}

				StartCoroutine(InitialFightCountDown(amount - 1));
			}
		}
	}
	
	/// <summary>
	/// Shows the remaining seconds while canAttack stays true. Started at 15, it shows 15 after one
	/// second and reaches 0 after about sixteen seconds, which calls FailedAttack. Anything that
	/// clears canAttack earlier ends the timer without a failure.
	/// </summary>
	private IEnumerator FightCountDown(int amount) {
		yield return new WaitForSeconds(1.0f);
		if (CanAttack()) {
			if (amount == 0) {
				GetUIManager ().coreUI.UpdateFightCountDown (amount.ToString ("N0"));
				FailedAttack();
			}
			else {
				GetUIManager ().coreUI.UpdateFightCountDown (amount.ToString ("N0"));
				StartCoroutine(FightCountDown(amount - 1));
			}
		}
	}
	
	public void SetAttack(bool state) {
		canAttack = state;
	}
	
	public bool CanAttack() {
		return canAttack;
	}

	public void FailedAttack() {
		SetAttack (false);
		GetActiveBuilding().merceneryCamp.FailedAttack ();
	}

	public bool IsInFightMode() {
		return inFightMode;
	}

	/// <summary>
	/// Persists the balance when the application quits or pauses, in addition to the periodic save.
	/// </summary>
	private void OnApplicationQuit() {
		SaveCoinDataProperly ();
	}

	private void OnApplicationPause() {
		SaveCoinDataProperly ();
	}

	/// <summary>
	/// Index 2 is used directly, so buildingList needs at least three entries. Coins are loaded
	/// before the save loop starts so the first save does not write an unloaded value.
	/// </summary>
	private void Awake() {
		coins = GetGameManager().GetSaveDataDouble("coins");

		EasyTouch.On_SwipeEnd += OnSwipe;
		activeBuilding = buildingList [2];

		StartCoroutine (SaveCoinData ());
	}


	/// <summary>
	/// Runs after Awake, once the active building is chosen. The spotlight pool must be built
	/// before the spotlight coroutine first needs it, one second later.
	/// </summary>
	private void Start() {
		if (activeBuilding.king != null) {
			activeBuilding.king.HideKing();
		}

		GenerateBuildingList();

		StartCoroutine(SpotLightIEnumerator());

		StartCoroutine(MoveKingIEnumerator());
		
		GetUIManager().UpdateBuildingName ();

		activeBuilding.UpdateBuilding ();

		CalculateScore ();

		hudText = GetHudTextManager().AddCoinText (hudTextHolder).GetComponent<HUDText>();
	}

	/// <summary>
	/// Waits 1.5 seconds before walking the king in, matching the delay used after a building
	/// change.
	/// </summary>
	private IEnumerator MoveKingIEnumerator() {
		yield return new WaitForSeconds(1.5f);

		if (activeBuilding.king != null) {
			activeBuilding.king.MoveKingToPosition();
		}
	}

	/// <summary>
	/// Saves immediately and then every second by restarting itself.
	/// </summary>
	private IEnumerator SaveCoinData() {
		SaveCoinDataProperly ();
		yield return new WaitForSeconds(1.0f);
		StartCoroutine (SaveCoinData ());
	}

	public void SaveCoinDataProperly() {
		GetGameManager().SaveDataDouble("coins", GetCoins());
	}

	/// <summary>
	/// A swipe of more than 150 units to the right moves to the previous building, and more than
	/// 150 to the left moves to the next. Swipes are ignored while the camera is moving or a quest
	/// is running.
	/// </summary>
	private void OnSwipe(Gesture gesture) {

		if (!moving && !IsQuestModeOn()) {
			if (gesture.swipeVector.x > 150) {
				ChangeBuilding(-1, false);
			}
			else if (gesture.swipeVector.x < -150) {
				ChangeBuilding(1, false);
			}
		}

	}

	/// <summary>
	/// Scans every building without stopping early, so if several carry the "House" id the last one
	/// wins; returns null when none does.
	/// </summary>
	public BuildingObject GetHouse () {
		BuildingObject house = null;

		for (int x = 0; x < GetLevelManager().buildingList.Length; x++) {
			if (GetLevelManager().buildingList[x].buildingId == "House") {
				
				house = GetLevelManager().buildingList[x];
			}
			
		}

		return house;
	}

	/// <summary>
	/// Passes a negative amount to AddCoins, so no multiplier applies and coinsPerSec is not
	/// changed. Does not check the balance itself; callers compare first. Saves at once and plays
	/// the purchase sound only for a nonzero cost.
	/// </summary>
	public void BuyObject (double cost) {
		AddCoins(-1 * cost);
		
		SaveCoinDataProperly ();
		
		if (cost != 0) {
			GetSoundManager().PlayPurchaseSound();
		}
	}


	/// <summary>
	/// Checks run in order and the first failure refuses the move. During the tutorial you cannot
	/// move back from the House, and the tutorial is marked complete as a side effect the first
	/// time a move is tried once the House has a villager. Moves are also refused while the rate
	/// panel is shown, during a fight, forward from a locked building that is not marked
	/// passThrough, and while the merchant is active.
	/// </summary>
	private	bool ChangeBuildingChecks(int modifier) {
		if (!GetGameManager().IsTutorialComplete() && modifier == -1 && GetActiveBuilding().buildingUniqueID == Building.House) {
			return false;
		}

		if (GetUIManager().rateUI.panel.gameObject.activeSelf) {
			return false;
		}

		if (!GetGameManager().IsTutorialComplete()) {
			if (GetHouse().GetVillagerLevel() > 0) {
				GetGameManager().CompleteTutorial();
			}
			else {
				return false;
			}
		}
		
		if (IsInFightMode()) {
			return false;
		}

		if (modifier > 0 && !activeBuilding.passThrough && !activeBuilding.IsBuildingUnlocked()) {
			return false;
		}

		if (GetGameManager().merchantActive) {
			return false;
		}

		return true;
	}

	public void FastForwardBuildings(int modifier) {
		if (!ChangeBuildingChecks(modifier)) {
			return;
		}

		// The active index is found by matching buildingId, so the last matching entry wins. A
		// move past either end of the list does nothing.
		int count = 0;
		for (int x = 0; x < buildingList.Length; x++) {
			if (activeBuilding.buildingId == buildingList[x].buildingId) {
				count = x;
			}
		}
		
		if (count + modifier >= buildingList.Length) {
			return;
		}
		
		if (count + modifier < 0) {
			return;
		}
		
		count += modifier;

		if (modifier != 0 && activeBuilding.king != null) {
			activeBuilding.king.HideKing();
		}
		
		activeBuilding = buildingList [count];
		
		GetUIManager().UpdateBuildingName();

		moving = true;
		
		// Buildings sit 20 units apart on x, so index 3 targets x = 60 plus that building's camera
		// offset. This quick 0.1 second tween leaves moving set; TurnOffMoving is the public way
		// to clear it.
		TweenPosition.Begin(GetGameManager().cameraController.cameraRoot.gameObject, 0.1f, new Vector3(20.0f * count, 0, 0) + activeBuilding.cameraOffset);
	}

	/// <summary>
	/// Same bounds and checks as FastForwardBuildings, but it also refreshes the building, sets the
	/// quest flag on reaching the House, and animates through a coroutine. A modifier of 0
	/// re-centres on the current building without hiding the king.
	/// </summary>
	public void ChangeBuilding(int modifier, bool reset) {
		if (!ChangeBuildingChecks(modifier)) {
			return;
		}

		int count = 0;
		for (int x = 0; x < buildingList.Length; x++) {
			if (activeBuilding.buildingId == buildingList[x].buildingId) {
				count = x;
			}
		}

		if (count + modifier >= buildingList.Length) {
			return;
		}
		
		if (count + modifier < 0) {
			return;
		}

		count += modifier;

		if (modifier != 0 && activeBuilding.king != null) {
			activeBuilding.king.HideKing();
		}

		activeBuilding = buildingList [count];

		activeBuilding.UpdateBuilding();
		
		GetUIManager().UpdateBuildingName ();
		
		if (activeBuilding.buildingUniqueID == Building.House) {
			GetGameManager().SetQuestFlag();
		}

		moving = true;

		StartCoroutine (ChangeBuildingIEnumerator (count, modifier, reset));


	}

	/// <summary>
	/// On a normal move: tweens for 0.75 seconds, then restores the core UI, clears moving, plays
	/// the building sound if the index changed, resets the cooldown and updates the arrows. After
	/// another 0.75 seconds it walks the king in. With reset, it only runs a slower 1.5 second
	/// tween, and moving stays true.
	/// </summary>
	private IEnumerator ChangeBuildingIEnumerator(int position, int modifier, bool reset) {

		GetUIManager().HideAllUIChangeBuilding ();

		if (!reset) {

			TweenPosition.Begin (GetGameManager().cameraController.cameraRoot.gameObject, 0.75f, new Vector3 (20.0f * position, 0, 0) + activeBuilding.cameraOffset);

			yield return new WaitForSeconds (0.75f);

			GetUIManager().ShowCoreUI ();

			activeBuilding.UpdateBuilding();
			
			GetUIManager().UpdateBuildingName ();

			moving = false;

			if (modifier != 0) {
				activeBuilding.PlayBuildingSound ();
			}

			activeBuilding.ResetCoolDown ();

			GetUIManager ().UpdateSpotLightArrows ();

			yield return new WaitForSeconds(0.75f);

			if (activeBuilding.king != null) {
				activeBuilding.king.MoveKingToPosition();
			}
		}
		else {
			TweenPosition.Begin (GetGameManager().cameraController.cameraRoot.gameObject, 1.5f, new Vector3 (20.0f * position, 0, 0) + activeBuilding.cameraOffset);
		}

	}

	/// <summary>
	/// Re-centres the camera on the active building over half a second without touching moving or
	/// the UI.
	/// </summary>
	public void MoveCameraBackAtStatues() {
				int count = 0;
				for (int x = 0; x < buildingList.Length; x++) {
						if (activeBuilding.buildingId == buildingList [x].buildingId) {
								count = x;
						}
				}

		TweenPosition.Begin (GetGameManager().cameraController.cameraRoot.gameObject, 0.50f, new Vector3 (20.0f * count, 0, 0) + activeBuilding.cameraOffset);

	}

	public double GetCoins() {
		return coins;
	}

	/// <summary>
	/// Clamps to the current prestige's maxCoins by calling itself with the cap; that inner call
	/// cannot exceed the cap, so the recursion stops there. The merchant achievement is checked
	/// once the balance reaches merchantStatueValue1.
	/// </summary>
	public void SetCoins(double newCoins) {
		coins = newCoins;

		if (GetCoins() > GetGameManager().GetCurrentPrestige().maxCoins) {
			SetCoins(GetGameManager().GetCurrentPrestige().maxCoins);
		}

		if (GetCoins() >= merchantStatueValue1) {
			GetAchievementManager().CheckMerchantAchievement();
		}

		if (updateCoins != null) {
			updateCoins();
		}
	}

	/// <summary>
	/// Only gains are multiplied, and tripling takes precedence over doubling. With doubling on,
	/// +10 adds 20 to both the balance and coinsPerSec; negative amounts pass through unchanged.
	/// </summary>
	public void AddCoins(double newCoins) {
		int multipler = 1;

		if (newCoins > 0) {
			if (tripleCoins) {
				multipler = 3;
			}
			else if (doubleCoins) {
				multipler = 2;
			}
		}

		if (newCoins > 0) {
			IncreaseCoinsPerSec (newCoins * multipler);
		}
		SetCoins(GetCoins() + (newCoins * multipler));
	}

	public void CreateLevel() {

	}

	public bool IsQuestModeOn() {
		return questMode;
	}

	/// <summary>
	/// Snaps the camera straight to the active building, 20 units per index plus its offset, with
	/// no tween, then refreshes the building and the spotlight arrows.
	/// </summary>
	public void ReturnFromQuest() {
		GetGameManager().DestroyActiveQuest();
		questMode = false;



		GetGameManager ().cameraController.UpdateCamera ();

		int count = 0;
		for (int x = 0; x < buildingList.Length; x++) {
			if (activeBuilding.buildingId == buildingList[x].buildingId) {
				count = x;
			}
		}
		
		GetGameManager().cameraController.cameraRoot.transform.position = new Vector3 (20.0f * count, 0, 0) + activeBuilding.cameraOffset;
		
		GetActiveBuilding().UpdateBuilding();

		GetUIManager ().UpdateSpotLightArrows ();
	}

	/// <summary>
	/// If the quest is affordable or costs gems, it is refused while the Blacksmiths building is
	/// locked. Payment comes next; if it fails the method returns before any quest state changes.
	/// Only after payment does it enter quest mode, spawn the quest king at the start position
	/// facing +x, attach its QuestGuard to the quest and initialise it.
	/// </summary>
	public void StartQuest() {
		if (GetGameManager().GetCurrentQuest() != null) {

			if (GetLevelManager().GetCoins() >= GetGameManager().GetCurrentQuest().questCost || GetGameManager().GetCurrentQuest().isCostGems) {
				for (int x = 0; x < GetLevelManager().buildingList.Length; x++) {
					if (GetLevelManager().buildingList[x].buildingUniqueID == Building.BlackSmiths && !GetLevelManager().buildingList[x].IsBuildingUnlocked()) {
						return;
					}
				}
			}

			if (GetGameManager().GetCurrentQuest().isCostGems) {
				if (GetGameManager().GetGemCount() - GetGameManager().GetCurrentQuest().questCost >= 0) {
					// The cast drops any fractional part of the gem cost.
					GetGameManager().SetGemCount(GetGameManager().GetGemCount() - (int)GetGameManager().GetCurrentQuest().questCost);
				}
				else {
					return;
				}
			}
			else {	
				if ((GetLevelManager().GetCoins() - GetGameManager().GetCurrentQuest().questCost) >= 0) {
					GetLevelManager().BuyObject(GetGameManager().GetCurrentQuest().questCost);
				}
				else {
					return;
				}
			}

			questMode = true;
			GetUIManager ().HideAllUIChangeBuilding ();
			
			Quest activeQuest = GetGameManager().GetCurrentQuest();

			Transform questKing = (Transform)Instantiate(this.questKing.transform, activeQuest.questStartPosition, Quaternion.identity);
			// Looking at a point one unit further along x turns the spawned king to face world +x.
			questKing.LookAt (questKing.position + new Vector3 (1, 0, 0));
			
			
			activeQuest.king = questKing.GetComponent<QuestGuard>();

			GetGameManager ().cameraController.UpdateCamera ();
		
			activeQuest.InitializeQuest ();

			GetUIManager ().UpdateSpotLightArrows();
		}
	}

	/// <summary>
	/// Raises the reset event first, then rebuilds the spotlight pool and clears the spotlight
	/// state. With spotLightCount at 0, the next unlocked tick lights a new building at once. The
	/// five research levels are zeroed, but the merchant level and coins are not touched here.
	/// </summary>
	public void ResetBuildings() {
		if (levelManagerReset != null) {
			levelManagerReset();
		}

		GenerateBuildingList();
		
		spotLightCount = 0;
		activeSpotLightBuilding = null;
		lastSpotLightBuilding = null;
		
		GetGameManager().SaveData("TapPowerLevel", 0);
		GetGameManager().SaveData("SoldierPowerLevel", 0);
		GetGameManager().SaveData("TapGoldLevel", 0);
		GetGameManager().SaveData("VillagerGoldLevel", 0);
		GetGameManager().SaveData("SpotLightLevel", 0);
		
		for (int x = 0; x < buildingList.Length; x++) {
			buildingList[x].ResetBuilding();
		}
		
		moving = false;
	}



	/// <summary>
	/// Shows the damage as a floating "-" number, magenta for super hits and red for normal ones.
	/// </summary>
	public void ShowAttackDamage(float amount, bool super) {
		if (super) {
			hudText.Add ("-" + ConvertNumberToNiceNumber(amount, false), Color.magenta, 0.3f);
		}
		else {
			hudText.Add ("-" + ConvertNumberToNiceNumber(amount, false), Color.red, 0.3f);
		}
	}
}
