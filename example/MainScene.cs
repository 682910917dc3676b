// Part of the stand-in for the Unity player: the "Main" scene, built in code as Unity would deserialise
// it from the scene file (not written). The figures are plain scene data chosen to fit the code's hints.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Scene;

static partial class MainScene
{
	/// <summary>
	/// Copied into gm.amazonBuild when Build runs, so it must be set before Build is called.
	/// Changing it afterwards does not reach the GameManager that was already built.
	/// </summary>
	public static bool amazon;

	/// <summary>
	/// Every builder in MainScene uses this holder, including Guard, Quests, BuildWorld and
	/// BuildUI. Build assigns it first, so no helper may be called before Build has set it.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// Build sets this before calling the other builders. BuildWorld, Quests and BuildUI then read
	/// and fill in its fields, so the calls must keep their order.
	/// </summary>
	static GameManager gm;

	/// <summary>
	/// The order of the calls below matters. The camera must exist before BuildUI, which reads
	/// gm.cameraController.mainCamera. BuildWorld must also run before BuildUI, which sizes the
	/// castle icons from gm.castle.castleUpgrades. The root is activated only after everything is
	/// in place.
	/// </summary>
	public static void Build()
	{
		Transform root = Make("Main", null).transform;
		prefabs = Make("Prefabs", root).transform;
		// Deactivating the holder keeps every template placed under it (guards, quests, HUD texts,
		// reward chest) inactive in the hierarchy.
		prefabs.gameObject.SetActive(false);

		GameObject managers = Make("GameManager", root);
		gm = managers.AddComponent<GameManager>();
		gm.amazonBuild = amazon;
		gm.versionNumber = 1;
		gm.levelManager = managers.AddComponent<LevelManager>();
		gm.achievementManager = managers.AddComponent<AchievementManager>();
		gm.soundManager = managers.AddComponent<SoundManager>();
		gm.gameCenter = managers.AddComponent<GameCenter>();
		gm.iad = managers.AddComponent<IAd>();
		gm.inAppAndroid = managers.AddComponent<InAppAndroid>();
		// inApp starts as the very same component as inAppAndroid. The Amazon component is added
		// alongside it, and amazon is only stored in amazonBuild here.
		gm.inApp = gm.inAppAndroid;
		gm.inAppAmazon = managers.AddComponent<InAppAmazon>();
		managers.AddComponent<AudioSource>();
		gm.soundManager.battleSounds = new AudioClip[6];
		// The clip order fixes the index meaning: 0 "Three", 1 "Two", 2 "One", 3 "Attack", 4
		// "Victory", 5 "Defeat". The name array is rebuilt on each pass and indexed by i.
		for (int i = 0; i < 6; i++) gm.soundManager.battleSounds[i] = Clip(new[] { "Three", "Two", "One", "Attack", "Victory", "Defeat" }[i]);
		gm.soundManager.merchantSounds = new AudioClip[] { Clip("MerchantBell") };
		Fill(gm.soundManager);
		// This dereferences musicSource after Fill(gm.soundManager), so it depends on that field
		// being set by then. It must stay after the Fill call.
		gm.soundManager.musicSource.clip = Clip("Theme");

		// The third argument is x, so the camera rig sits at x = 40, the same x as the
		// HudTextHolder in BuildWorld.
		CameraController cameras = Add<CameraController>("Camera Root", root, 40);
		cameras.cameraRoot = cameras.transform;
		cameras.mainCamera = Add<Camera>("Main Camera", cameras.transform, 0, 4.6f, -13);
		cameras.mainCamera.tag = "MainCamera";
		gm.cameraController = cameras;

		// The prestige tiers are parented to the managers object, not to the scene root.
		gm.prestige = Prestiges(managers.transform);
		gm.dayNightManager = DayNight(root);
		BuildWorld(root);
		gm.quests = Quests();
		BuildUI(root);
		Serialise(root);
		root.gameObject.SetActive(true);
	}

	static Prestige[] Prestiges(Transform parent)
	{
		// The five tiers follow the index. Tier i gets maxCoins 10^(12+3i), gems[i] and modifier 1
		// << i. For example, Prestige3 (i = 2) gets 1e18 coins, 3 gems and modifier 4. Both arrays
		// must keep five entries to match the loop.
		double[] maxCoins = { 1e12, 1e15, 1e18, 1e21, 1e24 };
		int[] gems = { 0, 1, 3, 6, 10 };
		Prestige[] list = new Prestige[5];
		for (int i = 0; i < 5; i++)
		{
			list[i] = Add<Prestige>("Prestige" + (i + 1), parent);
			list[i].maxCoins = maxCoins[i];
			list[i].numberOfGems = gems[i];
			list[i].modifier = 1 << i;
		}
		return list;
	}

	static DayNightManager DayNight(Transform root)
	{
		DayNightManager dn = Add<DayNightManager>("DayNightManager", root);
		dn.sunLight = Add<Light>("Sun", dn.transform);
		dn.shadowLight = Add<Light>("Shadow Light", dn.transform);
		dn.sky = Add<Renderer>("Sky", dn.transform);
		// The six colours line up with TimeOfDay values 0 to 5 through the cast below. That enum's
		// first six values must follow the same order as the six fields assigned after the loop.
		Color[] sky = { new Color(1, 0.6f, 0.4f), new Color(0.5f, 0.8f, 1), new Color(0.4f, 0.7f, 1), new Color(1, 0.5f, 0.3f), new Color(0.2f, 0.2f, 0.5f), new Color(0.05f, 0.05f, 0.2f) };
		LightState[][] phases = new LightState[6][];
		for (int i = 0; i < 6; i++)
		{
			// Each state object is named after its TimeOfDay value.
			LightState state = Add<LightState>(((TimeOfDay)i).ToString(), dn.transform);
			state.skyColor = sky[i];
			// The ambient and shadow colours are scaled copies of the sky colour. For example,
			// sky[1] (0.5, 0.8, 1) gives ambient RGB (0.4, 0.64, 0.8) and shadow RGB (0.25, 0.4,
			// 0.5).
			state.ambientSkyColor = sky[i] * 0.8f;
			// Indices 4 and 5 are the night phases. They get a bluish sun, a 0.2 shadow intensity
			// and turnOnLights set.
			state.sunColor = i >= 4 ? new Color(0.3f, 0.3f, 0.6f) : Color.white;
			state.shadowColor = sky[i] * 0.5f;
			state.shadowIntensity = i >= 4 ? 0.2f : 0.8f;
			// The modulo closes the cycle, so state 5 points back to state 0.
			state.nextStage = (TimeOfDay)((i + 1) % 6);
			state.turnOnLights = i >= 4;
			// Each phase field receives an array that holds exactly one state.
			phases[i] = new LightState[] { state };
		}
		dn.fourToEight = phases[0];
		dn.eightToTwelve = phases[1];
		dn.twelveToFifteen = phases[2];
		dn.fifteenToNineteen = phases[3];
		dn.nineteenToTwentyTwo = phases[4];
		dn.twentyTwoToFour = phases[5];
		return dn;
	}

	/// <summary>
	/// One row of building data, turned into a BuildingObject by BuildingAt.
	/// </summary>
	class Kind
	{
		public Building id;
		public string name, villager;
		public bool resource, atStart, camp;
		public double unlock, upgrade;
		public int tap;
	}

	/// <summary>
	/// A positional shorthand for the table below; camp defaults to false.
	/// </summary>
	static Kind K(Building id, string name, string villager, bool resource, bool atStart, double unlock, double upgrade, int tap, bool camp = false)
	{
		return new Kind { id = id, name = name, villager = villager, resource = resource, atStart = atStart, unlock = unlock, upgrade = upgrade, tap = tap, camp = camp };
	}

	/// <summary>
	/// The row order becomes the buildingList index and sets x = index * 20. BuildWorld relies on
	/// Castle at 0 and House at 2 by index. Reordering rows breaks those lookups, but not the
	/// Monastery and Statues lookups, which search by id.
	/// </summary>
	static readonly Kind[] kinds = {
		K(Building.Castle, "Castle", "Guard", false, false, 0, 0, 0),
		K(Building.Prestige, "Watchtower", "Watchman", false, true, 0, 0, 0),
		K(Building.House, "House", "Peasant", true, true, 0, 100, 5),
		K(Building.Lumberyard, "Lumberyard", "Woodcutter", true, false, 500, 1000, 25, true),
		K(Building.BlackSmiths, "BlackSmiths", "Smith", false, false, 1000, 0, 0),
		K(Building.Bakery, "Bakery", "Baker", true, false, 5000, 10000, 120),
		K(Building.Alchemy, "Alchemist", "Alchemist", false, false, 10000, 0, 0),
		K(Building.Tavern, "Tavern", "Barmaid", true, false, 50000, 100000, 600, true),
		K(Building.Quests, "Quest Board", "Adventurer", false, false, 25000, 0, 0),
		K(Building.Windmill, "Windmill", "Miller", true, false, 500000, 1000000, 3000),
		K(Building.Surgery, "Surgery", "Doctor", true, false, 5000000, 1e7, 15000, true),
		K(Building.Monastery, "Monastery", "Monk", false, false, 1e6, 0, 0),
		K(Building.MagicShack, "Magic Shack", "Wizard", true, false, 5e7, 1e8, 75000),
		K(Building.Statues, "Statues", "Sculptor", false, true, 0, 0, 0),
		K(Building.Empty, "Empty Plot", "Nobody", false, true, 0, 0, 0),
	};

	static void BuildWorld(Transform root)
	{
		Transform world = Make("World", root).transform;
		LevelManager lm = gm.levelManager;
		// These are fixed upgrade costs and the spotlight power for the LevelManager.
		lm.spotLightCost = 100000;
		lm.spotLightPower = 50;
		lm.tapPowerCost = 500;
		lm.soldierPowerCost = 800;
		lm.tapGoldCost = 5000;
		lm.villagerGoldCost = 8000;
		lm.levelCompleteSound = new AudioClip[] { Clip("LevelComplete") };
		lm.hudTextHolder = Make("HudTextHolder", world, 40, 3).transform;
		lm.teleportFlash = Make("TeleportFlash", prefabs).transform;
		// The king used in quests is a Guard prefab under the inactive holder, flagged as king
		// right after. It is created before Quests adds the other guards.
		lm.questKing = Guard("King", QuestEntity.King, 0, 0).transform;
		lm.questKing.GetComponent<QuestGuard>().king = true;
		QuestRewardMain rewards = Add<QuestRewardMain>("QuestRewardChest", prefabs);
		// The reward chest gets eight child slots named Reward0 to Reward7, at x = 0 to 7.
		rewards.rewards = Children(rewards.transform, "Reward", 8);
		lm.questRewards = rewards.transform;

		lm.buildingList = new BuildingObject[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
			lm.buildingList[i] = BuildingAt(kinds[i], world, i * 20);
		// FindIndex returns -1 for an id that is missing, and that would make the index throw. The
		// Monastery row is present, so the spotlight building is the Monastery.
		lm.spotLightBuilding = lm.buildingList[Array.FindIndex(kinds, k => k.id == Building.Monastery)];

		// Index 2 is the House only because of the row order in kinds.
		BuildingObject house = lm.buildingList[2];
		house.questRewards = new QuestReward[] { Reward("Banner", house, 0), Reward("Fountain", house, 1) };
		// The held weapon set hangs on the House's king. The rack below hangs on the Castle (index
		// 0).
		WeaponController held = Add<WeaponController>("Weapons", house.king.transform);
		held.held = true;
		held.weapons = Children(held.transform, "Sword", 4);
		WeaponController rack = Add<WeaponController>("WeaponRack", lm.buildingList[0].transform);
		rack.weapons = Children(rack.transform, "Sword", 4);

		Castle castle = lm.buildingList[0].gameObject.AddComponent<Castle>();
		string[] names = { "Gem Mine", "Treasury", "Barracks", "Jeweller", "Royal Vault", "Armoury" };
		BonusType[] bonus = { BonusType.GemBoost, BonusType.GoldBoost, BonusType.CombatBoost, BonusType.GemBoost, BonusType.GoldBoost, BonusType.CombatBoost };
		castle.castleUpgrades = new CastleUpgrade[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Upgrade i sits at x = i * 2, z = 4. Its cost is (i + 1) * 2, giving 2, 4, up to 12.
			// Its bonus is 1 for the first three and 2 for the last three. The names and bonus
			// arrays must match in length, because the loop runs over names.
			CastleUpgrade up = Add<CastleUpgrade>(names[i], castle.transform, i * 2, 0, 4);
			up.castleUpgradeName = names[i];
			up.castleUpgradeCost = (i + 1) * 2;
			up.bonusType = bonus[i];
			up.bonusValue = i < 3 ? 1 : 2;
			// N2 uses the current culture. For example, the first upgrade reads "Adds 1.00% to the
			// GemBoost chance.", with the enum name inserted as is.
			up.castleUpgradeDesc = "Adds " + up.bonusValue.ToString("N2") + "% to the " + bonus[i] + " chance.";
			castle.castleUpgrades[i] = up;
		}
		gm.castle = castle;

		List<Statue> statues = new List<Statue>();
		Transform plinths = lm.buildingList[Array.FindIndex(kinds, k => k.id == Building.Statues)].transform;
		// There is one statue per Statues value, in Enum.GetValues order. The count-based x places
		// them at -10, -7, -4 and so on.
		foreach (Statues type in Enum.GetValues(typeof(Statues)))
		{
			Statue statue = Add<Statue>(type.ToString(), plinths, statues.Count * 3 - 10, 0, 5);
			statue.statueType = type;
			// Builder and Mercenary statues have two levels, the others five. The numeral table
			// below has five entries, so no statue may get more levels than that.
			int levels = type == Statues.BuilderStatue || type == Statues.MercenaryStatue ? 2 : 5;
			statue.statue = Children(statue.transform, "Level", levels);
			statue.statueTitle = new string[levels];
			statue.statueText = new string[levels];
			string name = type.ToString().Replace("Statue", "");
			for (int l = 0; l < levels; l++)
			{
				// Level 0 is always the empty plinth. For BuilderStatue the titles are "Empty
				// Plinth" and "Builder Statue I".
				statue.statueTitle[l] = l == 0 ? "Empty Plinth" : name + " Statue " + new[] { "", "I", "II", "III", "IV" }[l];
				statue.statueText[l] = l == 0 ? "Earn the " + name + " statue to gain a bonus." : "The " + name + " statue stands at level " + l + ".";
			}
			// The statue position is six units toward -z from the statue's own world position.
			statue.statuePosition = statue.transform.position + new Vector3(0, 0, -6);
			statues.Add(statue);
		}
		gm.achievementManager.statues = statues.ToArray();
	}

	static BuildingObject BuildingAt(Kind kind, Transform world, float x)
	{
		BuildingObject b = Add<BuildingObject>(kind.name, world, x);
		b.gameObject.AddComponent<AudioSource>();
		// buildingId is the enum name as a string, while buildingUniqueID keeps the enum value.
		b.buildingId = kind.id.ToString();
		b.buildingUniqueID = kind.id;
		b.buildingName = kind.name;
		b.villagerName = kind.villager;
		// Icon names join the enum or villager name with "Icon", for example "HouseIcon" and
		// "PeasantIcon".
		b.buildingIconName = kind.id + "Icon";
		b.villagerIconName = kind.villager + "Icon";
		b.unlockAtStart = kind.atStart;
		// Non-resource buildings are marked passThrough, so the two flags are always opposites.
		b.passThrough = !kind.resource;
		b.generatesResource = kind.resource;
		b.unlockCost = kind.unlock;
		b.initialResource = kind.tap;
		b.resourceModifier = 0.5f;
		// Integer division with a floor of 1. A tap of 5 gives 1, 25 gives 5, 120 gives 24, and 0
		// (the Castle) gives 1.
		b.villagerInitialResource = Math.Max(1, kind.tap / 5);
		b.villagerResourceModifier = 0.25f;
		b.buildingUpgradeCost = kind.upgrade;
		b.buildingCostModifier = 2;
		// The villager upgrade costs twice the building upgrade. For the House, 100 becomes 200.
		b.villagerUpgradeCost = kind.upgrade * 2;
		b.villagerCostModifier = 1.5f;
		b.buildingSound = Clip(kind.name + "Sound");
		b.building = Make("Model", b.transform).transform;
		b.building.gameObject.AddComponent<Collider>();
		b.buildingMarker = Make("Marker", b.transform).transform;
		b.spotLightObject = Inactive(Make("SpotLight", b.transform, 0, 8).transform);
		b.windowLights = new GameObject[3];
		// The three window lights hang under the model transform at x -1, 0 and 1, passed through
		// Inactive like the spotlight.
		for (int i = 0; i < 3; i++) b.windowLights[i] = Inactive(Make("WindowLight" + i, b.building, i - 1, 2, -2).transform).gameObject;
		// Only resource buildings get a HUD holder and eight villagers. For the other buildings,
		// villagers and houseHudHolder are not assigned here.
		if (kind.resource)
		{
			b.houseHudHolder = Make("HudHolder", b.transform, 0, 5).transform;
			b.villagers = new Villager[8];
			for (int i = 0; i < 8; i++)
			{
				Villager v = Inactive(Add<Villager>(kind.villager + (i + 1), b.transform, i - 4, 0, -4));
				v.building = b;
				// Only the eighth villager (index 7) is super. The villagers span x = -4 to 3 at z
				// = -4.
				v.super = i == 7;
				v.hudTextHolder = Make("HudHolder", v.transform, 0, 2).transform;
				b.villagers[i] = v;
			}
		}
		// Every building gets a king. startLeft is true only for the Castle and the Watchtower
		// (Building.Prestige).
		b.king = King(b.transform, kind.id == Building.Castle || kind.id == Building.Prestige);
		// Only the Lumberyard, Tavern and Surgery rows have camp set, and their unlock cost drives
		// the camp's figures.
		if (kind.camp) b.merceneryCamp = Camp(b, kind.unlock);
		return b;
	}

	static King King(Transform building, bool startLeft)
	{
		King king = Add<King>("King", building, 3, 0, -3);
		king.gameObject.AddComponent<Animation>();
		king.gameObject.AddComponent<AudioSource>();
		king.startLeft = startLeft;
		king.kingHolder = Make("KingHolder", king.transform, 0, 3).transform;
		// Each Lines call makes one sound bite per string. The first group gives Line0 to Line2.
		king.kingSounds = Lines(king.transform, "Line", "A fine day in the kingdom.", "The people are working hard, sire.", "Gold, gold, lovely gold!");
		king.kingSoldierSounds = Lines(king.transform, "Fight", "Mercenaries! Hire soldiers and drive them out!", "Those brutes hold our land.");
		king.kingNoBuildingSounds = Lines(king.transform, "Empty", "We should build something here.", "An empty plot, what a waste.");
		Fill(king);
		return king;
	}

	static KingSoundBite[] Lines(Transform parent, string name, params string[] lines)
	{
		KingSoundBite[] bites = new KingSoundBite[lines.Length];
		for (int i = 0; i < lines.Length; i++)
		{
			// The child name is name + i and the clip is "King" + name + i, for example
			// "KingLine0" or "KingFight1".
			bites[i] = Add<KingSoundBite>(name + i, parent);
			bites[i].kingText = lines[i];
			bites[i].kingSound = Clip("King" + name + i);
		}
		return bites;
	}

	static MerceneryCamp Camp(BuildingObject building, double cost)
	{
		MerceneryCamp camp = Add<MerceneryCamp>("MercenaryCamp", building.transform, 0, 0, 6);
		camp.building = building;
		// Soldier cost is a fifth of the unlock cost, but at least 100. The Lumberyard gives 100,
		// the Tavern 10000 and the Surgery 1e6. Max health is 40 times the cost: 20000 for the
		// Lumberyard.
		camp.soldierCost = Math.Max(100, cost / 5);
		camp.maxHealth = cost * 40;
		camp.soldiers = new Soldier[3];
		camp.merceneries = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// The soldiers are children of the building at x -2, 0 and 2. The mercenary animations
			// are children of the camp.
			camp.soldiers[i] = Inactive(Add<Soldier>("Soldier" + (i + 1), building.transform, i * 2 - 2, 0, -2));
			camp.soldiers[i].gameObject.AddComponent<Animation>();
			camp.soldiers[i].gameObject.AddComponent<AudioSource>();
			camp.merceneries[i] = Add<Animation>("Mercenary" + (i + 1), camp.transform, i * 2 - 2).transform;
		}
		return camp;
	}

	static QuestReward Reward(string name, BuildingObject building, int questNo)
	{
		// x = questNo * 2 - 6, so quest 0 stands at -6 and quest 1 at -4.
		QuestReward reward = Add<QuestReward>(name, building.transform, questNo * 2 - 6, 0, 2);
		reward.building = building;
		reward.questNo = questNo;
		return reward;
	}

	static Transform[] Children(Transform parent, string name, int count)
	{
		Transform[] list = new Transform[count];
		// Children are named name + index and spaced one unit apart in x.
		for (int i = 0; i < count; i++) list[i] = Make(name + i, parent, i).transform;
		return list;
	}

	static AudioClip Clip(string name)
	{
		// Each call makes a new clip, so two calls with the same name give two separate objects.
		return new AudioClip { name = name };
	}

	// A quest character prefab: layer 8 (Quest.questGuard) with a collider so a tap can pick it.
	static QuestGuard Guard(string name, QuestEntity entity, float attack, float armour, bool femaleToo = false)
	{
		QuestGuard g = Add<QuestGuard>(name, prefabs);
		g.gameObject.layer = 8;
		g.gameObject.AddComponent<Collider>();
		g.questEntity = entity;
		g.baseAttack = attack;
		g.baseArmour = armour;
		// The role flags come only from the entity. Archer and BadArcher set archer, and Wizard
		// and Necromancer set wizard.
		g.archer = entity == QuestEntity.Archer || entity == QuestEntity.BadArcher;
		g.wizard = entity == QuestEntity.Wizard || entity == QuestEntity.Necromancer;
		g.doctor = entity == QuestEntity.Doctor;
		g.merchant = entity == QuestEntity.Merchant;
		g.maleAnimator = Add<Animation>("Male", g.transform);
		g.male = g.maleAnimator.transform;
		// Without femaleToo, female and femaleAnimator are left unassigned.
		if (femaleToo)
		{
			g.femaleAnimator = Add<Animation>("Female", g.transform);
			g.female = g.femaleAnimator.transform;
		}
		g.hudTextHolder = Make("HudHolder", g.transform, 0, 2).transform;
		g.pointer = Make("Pointer", g.transform, 0, 3).transform;
		return g;
	}

	/// <summary>
	/// This collects the stages of the quest being built. Quests copies it into questStages and
	/// clears it after each quest. Without the clear, earlier stages would carry into the next
	/// quest, and the names would not restart at 0.
	/// </summary>
	static readonly List<QuestStage> stages = new List<QuestStage>();

	static T Stage<T>(Transform quest, QuestEntity who, string text, int actionPoints = 0) where T : QuestStage
	{
		// Names come from the type and the running count, for example QuestStageMessage0, then
		// QuestStageStranger1.
		T stage = Add<T>(typeof(T).Name + stages.Count, quest);
		stages.Add(stage);
		stage.character = who;
		stage.messageText = text;
		stage.actionPoints = actionPoints;
		return stage;
	}

	static QuestStageBattle Battle(Transform quest, float health, float attack, params QuestGuard[] enemies)
	{
		// Battles are attributed to BadKing and carry 1 action point.
		QuestStageBattle battle = Stage<QuestStageBattle>(quest, QuestEntity.BadKing, "Attack!", 1);
		battle.baseHealth = health;
		battle.baseAttack = attack;
		battle.enemies = enemies;
		return battle;
	}

	static QuestStageStranger Strangers(Transform quest, string text, params QuestGuard[] strangers)
	{
		// The speaker is the first stranger, so at least one stranger is required. The three
		// per-stranger arrays keep their default zeros and false.
		QuestStageStranger stage = Stage<QuestStageStranger>(quest, strangers[0].questEntity, text);
		stage.showMessage = true;
		stage.strangers = strangers;
		stage.armourModifier = new float[strangers.Length];
		stage.attackModifier = new float[strangers.Length];
		stage.cantLetDie = new bool[strangers.Length];
		return stage;
	}

	static QuestStageJoinParty Join(Transform quest, int count, int level)
	{
		QuestStageJoinParty join = Stage<QuestStageJoinParty>(quest, QuestEntity.King, "Who will join us?", 2);
		join.canJoin = new bool[count];
		join.level = new int[count];
		join.building = new Building[count];
		for (int i = 0; i < count; i++)
		{
			join.canJoin[i] = true;
			// Every slot can join and is tied to the House. The first slot stays at level 0 and
			// the rest take the given level.
			join.level[i] = i == 0 ? 0 : level;
			join.building[i] = Building.House;
		}
		return join;
	}

	static Quest[] Quests()
	{
		QuestGuard soldier = Guard("Soldier", QuestEntity.Soldier, 1, 1, true);
		QuestGuard archer = Guard("Archer", QuestEntity.Archer, 0, 0, true);
		QuestGuard wizard = Guard("Wizard", QuestEntity.Wizard, 2, 0);
		QuestGuard merchant = Guard("Merchant", QuestEntity.Merchant, 0, 0);
		QuestGuard bandit = Guard("Bandit", QuestEntity.Bandit, 0, 0);
		QuestGuard badSoldier = Guard("BadSoldier", QuestEntity.BadSoldier, 0, 1);
		QuestGuard badArcher = Guard("BadArcher", QuestEntity.BadArcher, 0, 0);

		string[] titles = { "The Bandit Camp", "The Lost Caravan", "The Wizard's Tower", "The Crystal Cave", "The Long Road", "The Siege", "The Dark Forest", "The Usurper" };
		Quest[] quests = new Quest[titles.Length];
		for (int q = 0; q < titles.Length; q++)
		{
			Quest quest = Add<Quest>("Quest" + q, prefabs);
			Transform t = quest.transform;
			quest.questName = titles[q];
			quest.questDesc = "King Norman sets out on " + titles[q].ToLower() + ".";
			quest.questLevels = "Smith Lv. " + (q * 2 + 1);
			// Quest 3 costs 1 gem. The others cost 1000 * 5^q in gold: 1000, 5000 and 25000 for q
			// = 0 to 2, up to 78125000 for q = 7.
			quest.isCostGems = q == 3;
			quest.questCost = q == 3 ? 1 : 1000 * Math.Pow(5, q);
			quest.questRewardTitle = "Quest Complete";
			quest.questRewardDesc = "The people of the kingdom earn " + (q == 0 ? "2% more gold." : "more gold.");
			// Start points move 50 units further in -x per quest: -200, -250, and so on.
			quest.questStartPosition = new Vector3(-200 - q * 50, 0, 40);
			quest.baseHealth = 5000;
			quest.soldierLevel = q * 2;
			quest.tapLevel = q * 2;
			// From quest 4 on, the party starts with a soldier and an archer.
			quest.guards = q >= 4 ? new[] { soldier, archer } : new[] { soldier };

			// The stage order is message, strangers, join, upgrade, optional extra messages,
			// battle, reward. That gives 6 stages, 20 for quest 4 (fourteen mile messages) and 7
			// for quest 6.
			Stage<QuestStageMessage>(t, QuestEntity.King, "To arms! " + titles[q] + " awaits.");
			Strangers(t, "We are travellers. May we join you, sire?", q == 6 ? new[] { wizard, merchant } : new[] { archer, wizard });
			Join(t, 2, q + 1);
			Stage<QuestStageUpgrade>(t, QuestEntity.King, "Spend your action points wisely.");
			if (q == 4)
				for (int m = 0; m < 14; m++) Stage<QuestStageMessage>(t, QuestEntity.Peasant, "The road goes ever on. Mile " + (m + 1) + ".");
			else if (q == 6)
				Stage<QuestStageMessage>(t, QuestEntity.Wisp, "The forest grows dark.");
			// Quest 1 has one strong BadSoldier (60000 health, 3000 attack). Quests 4 and up use
			// 4000 * (q + 1), so 20000 to 32000. The rest use 3000 * (q + 1), for example 3000 for
			// q = 0 and 12000 for q = 3.
			if (q == 1) Battle(t, 60000, 3000, badSoldier);
			else if (q >= 4) Battle(t, 4000 * (q + 1), 150, bandit, badSoldier, badArcher);
			else Battle(t, 3000 * (q + 1), 150, bandit);
			Stage<QuestStageReward>(t, QuestEntity.King, "Victory! Take the spoils home.");
			// Copy the collected stages first and clear afterwards. Clearing first would leave the
			// quest with no stages.
			quest.questStages = stages.ToArray();
			stages.Clear();
			quests[q] = quest;
		}
		return quests;
	}
}
