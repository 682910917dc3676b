// Part of the stand-in for the Unity player: the NGUI interface of the "Main" scene. Each panel has its
// buttons where the game shows them; slide-out panels wait off screen at x = -500.
using UnityEngine;
using static Scene;

static partial class MainScene
{
	/// <summary>
	/// Each panel component is named after its type and sits under the UI root. Its panel field is
	/// a child "Panel" passed through Inactive.
	/// </summary>
	static T Panel<T>(UIManager ui) where T : UIMaster
	{
		T panel = Add<T>(typeof(T).Name, ui.transform);
		panel.panel = Inactive(Make("Panel", panel.transform).transform);
		return panel;
	}

	static Transform Slide(Transform parent, string name)
	{
		// The -500 x offset is the off-screen waiting spot for slide-out panels.
		return Make(name, parent, -500).transform;
	}

	static UILabel Label(Transform parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static void Labels(Component c, Transform parent, params string[] fields)
	{
		// Reflection looks up each name as a public field on the runtime type of c and stores a
		// new label there. The label is named after the field. A name that matches no public field
		// gives null from GetField, and SetValue then throws. A field whose type cannot hold a
		// UILabel also throws.
		foreach (string name in fields) c.GetType().GetField(name).SetValue(c, Label(parent, name));
	}

	static UIButton Press(ButtonType type, Transform parent)
	{
		// This returns the UIButton component found on the object that Button creates.
		return Button(type, parent).GetComponent<UIButton>();
	}

	/// <summary>
	/// This depends on Build having set gm, its camera controller and gm.castle earlier.
	/// </summary>
	static void BuildUI(Transform root)
	{
		UIManager ui = Add<UIManager>("UI Root", root);
		// The UI manager's panel is the UI root transform itself.
		ui.panel = ui.transform;
		ui.goldColour = new Color(1, 0.84f, 0);
		// The two merchant spots sit at x = 200 and x = -200.
		ui.merchant1 = Make("Merchant1", ui.transform, 200).transform;
		ui.merchant2 = Make("Merchant2", ui.transform, -200).transform;
		ui.background = Inactive(Add<UISprite>("Background", ui.transform)).transform;
		gm.uiManager = ui;

		CoreUI core = ui.coreUI = Panel<CoreUI>(ui);
		Transform p = core.panel;
		core.buildHolder = Make("BuildHolder", p).transform;
		core.buyButton = Press(ButtonType.UnlockBuilding, core.buildHolder);
		// The field names given to Labels must match CoreUI's public fields exactly. The same
		// holds for every Labels call below.
		Labels(core, core.buildHolder, "buildingUnlockCost");
		Transform s = core.normalBuildingHolder = Make("NormalBuildingHolder", p).transform;
		Button(ButtonType.ShowBuildingUpgradePanel, s);
		core.villagerUpgradeButton = Button(ButtonType.ShowVillagerUpgradePanel, s).transform;
		Labels(core, s, "buildingLvl", "villagerLvl");
		core.buildingSprite = Add<UISprite>("buildingSprite", s);
		core.villagerSprite = Add<UISprite>("villagerSprite", s);
		core.buildingProgressBar = Add<UIProgressBar>("buildingProgressBar", s);
		core.villagerProgressBar = Add<UIProgressBar>("villagerProgressBar", s);
		core.attackHolderPreview = Make("AttackHolderPreview", p).transform;
		Button(ButtonType.EnterAttackMode, core.attackHolderPreview);
		Button(ButtonType.ShowSoldierUpgradePanel, core.attackHolderPreview);
		core.attackHolder = Make("AttackHolder", p).transform;
		Button(ButtonType.AttackMerceneries, core.attackHolder);
		core.fightCountDownLabel = Label(core.attackHolder, "FightCountDown");
		core.coinHolder = Make("CoinHolder", p).transform;
		Button(ButtonType.TapBuilding, core.coinHolder);
		Button(ButtonType.Options, core.coinHolder);
		core.fastTravelButton = Button(ButtonType.OpenFastTravel, p).transform;
		core.offlineGoldButton = Button(ButtonType.OpenCollectGoldUI, p).transform;
		core.infoPanel = Slide(p, "InfoPanel");
		// ButtonType.None has no type to name the object by, so it gets the explicit name
		// "InfoButton".
		core.infoButton = Button(ButtonType.None, core.infoPanel, "InfoButton");
		Button(ButtonType.HideInfoPanel, core.infoPanel);
		Labels(core, core.infoPanel, "infoDescription", "infoTitle", "infoCost", "infoFeedbackPos", "infoFeedbackNeg");
		// The feedback colours are green for a positive change and red for a negative one.
		core.positiveTop = Color.green;
		core.negativeTop = Color.red;
		Fill(core);

		TutorialUI tutorial = ui.tutorialUI = Panel<TutorialUI>(ui);
		string[] hints = { "Tap the House to earn gold!", "Keep tapping! 100 gold builds the next level.", "Open the House and upgrade it.",
			"Your peasant earns gold. Tap on to 200 gold.", "Now upgrade your peasants.", "Swipe to visit your other buildings.", "Swipe right to see the Watchtower." };
		tutorial.tutorialLabels = new Transform[hints.Length];
		// Seven hint labels, Tutorial1 to Tutorial7, each passed through Inactive, are kept in
		// hint order.
		for (int i = 0; i < hints.Length; i++) tutorial.tutorialLabels[i] = Inactive(Label(tutorial.panel, "Tutorial" + (i + 1), hints[i])).transform;

		HudTextUI hud = ui.hudUI = Panel<HudTextUI>(ui);
		hud.hudPosition = Make("HudPosition", hud.panel).transform;
		// The HUD text templates go under the inactive prefab holder, not under the HUD panel.
		hud.scoreHudText = Add<HUDText>("CoinHudText", prefabs).transform;
		hud.gemHudText = Add<HUDText>("GemHudText", prefabs).transform;
		hud.kingHudText = Add<HUDText>("KingHudText", prefabs).transform;
		hud.villagerHudText = Add<HUDText>("VillagerHudText", prefabs).transform;
		hud.soldierHudText = Add<HUDText>("SoldierHudText", prefabs).transform;
		// The UI camera is added on the UI root. The game camera is the one made in Build, which
		// is why the camera must be built before BuildUI.
		hud.uiCamera = ui.gameObject.AddComponent<Camera>();
		hud.gameCamera = gm.cameraController.mainCamera;
		Fill(hud);

		SmithyUI smithy = ui.smithyUI = Panel<SmithyUI>(ui);
		// The research toggle's label is a child named "Label" of the button, and the same pattern
		// repeats for the other shop panels.
		smithy.researchButtonLabel = Label(Button(ButtonType.ToggleSmithInterface, smithy.panel).transform, "Label", "Research");
		smithy.shopPanel = Slide(smithy.panel, "ShopPanel");
		smithy.tapPowerButton = Press(ButtonType.UpgradeTapPower, smithy.shopPanel);
		smithy.soldierPowerButton = Press(ButtonType.UpgradeSoldierPower, smithy.shopPanel);
		Fill(smithy, smithy.shopPanel);

		AlchemyUI alchemy = ui.alchemyUI = Panel<AlchemyUI>(ui);
		alchemy.researchButtonLabel = Label(Button(ButtonType.ToggleAlchemyInterface, alchemy.panel).transform, "Label", "Research");
		alchemy.shopPanel = Slide(alchemy.panel, "ShopPanel");
		alchemy.tapGoldButton = Press(ButtonType.UpgradeTapGold, alchemy.shopPanel);
		alchemy.villagerGoldButton = Press(ButtonType.UpgradeVillagerGold, alchemy.shopPanel);
		Fill(alchemy, alchemy.shopPanel);

		SpotLightUI spot = ui.spotLightUI = Panel<SpotLightUI>(ui);
		spot.researchButtonLabel = Label(Button(ButtonType.ToggleSpotLightInterface, spot.panel).transform, "Label", "Research");
		spot.shopPanel = Slide(spot.panel, "ShopPanel");
		spot.spotLightButton = Press(ButtonType.UpgradeSpotlightPower, spot.shopPanel);
		Labels(spot, spot.shopPanel, "spotLightLevelLabel", "spotLightCostLabel", "spotLightDescLabel");
		Fill(spot);

		StatueUI statue = ui.statueUI = Panel<StatueUI>(ui);
		statue.researchButtonLabel = Label(Button(ButtonType.ToggleInfoInterface, statue.panel).transform, "Label", "Info");
		statue.shopPanel = Slide(statue.panel, "ShopPanel");
		Button(ButtonType.ChangeStatueLeft, statue.shopPanel);
		Button(ButtonType.ChangeStatueRight, statue.shopPanel);
		Button(ButtonType.GameCenter, statue.panel);
		Fill(statue, statue.shopPanel);

		MerchantUI merchant = ui.merchantUI = Panel<MerchantUI>(ui);
		merchant.prePanel = Make("PrePanel", merchant.panel).transform;
		Button(ButtonType.ShowVideoAd, merchant.prePanel);
		Button(ButtonType.ReturnFromMerchant, merchant.prePanel);
		merchant.postPanel = Make("PostPanel", merchant.panel).transform;
		Button(ButtonType.ReturnFromMerchant, merchant.postPanel);
		Labels(merchant, merchant.prePanel, "preTitle", "preDesc");
		Labels(merchant, merchant.postPanel, "postTitle", "postDesc");

		OptionsUI options = ui.optionsUI = Panel<OptionsUI>(ui);
		options.shopPanel = Slide(options.panel, "ShopPanel");
		Transform o = options.shopPanel;
		Button(ButtonType.OptionsHide, o);
		options.soundSprite = Add<UISprite>("Sprite", Button(ButtonType.Sound, o).transform);
		options.musicSprite = Add<UISprite>("Sprite", Button(ButtonType.Music, o).transform);
		options.purchaseButton = Press(ButtonType.Purchase, o);
		options.restoreButton = Press(ButtonType.Restore, o);
		// These four buttons are created only as objects under the shop panel. None of them is
		// stored on the options component.
		foreach (ButtonType type in new[] { ButtonType.Twitter, ButtonType.Facebook, ButtonType.FiveHopes, ButtonType.OpenBuyGemsFromOptions })
			Button(type, o);
		options.purchaseText = Label(o, "PurchaseText", "Buy the Golden Crown for x2 gold and no ads.");
		Fill(options, options.shopPanel);

		ResetUI reset = ui.resetUI = Panel<ResetUI>(ui);
		Transform r = reset.panel;
		reset.infoButton = Button(ButtonType.OpenInfoPanel, r).transform;
		reset.infoButtonLabel = Label(reset.infoButton, "Label", "Prestige");
		reset.getMoreGemsButton = Button(ButtonType.OpenGetMoreGems, r).transform;
		reset.getMoreGemsButtonLabel = Label(reset.getMoreGemsButton, "Label", "Get Gems");
		// ReturnFromBuy appears twice: here on the panel and again inside buyGemsPanel further
		// down.
		reset.returnButton = Button(ButtonType.ReturnFromBuy, r).transform;
		reset.infoPanel = Slide(r, "InfoPanel");
		reset.prestigeButton = Press(ButtonType.IncreasePrestigeLevel, reset.infoPanel);
		reset.getMoreGemsPanel = Slide(r, "GetMoreGemsPanel");
		reset.buyGem = Press(ButtonType.BuyGem, reset.getMoreGemsPanel);
		reset.getMoreButton = Press(ButtonType.OpenBuyGems, reset.getMoreGemsPanel);
		reset.buyGemsPanel = Slide(r, "BuyGemsPanel");
		reset.smallGemsButton = Press(ButtonType.BuyGemSmall, reset.buyGemsPanel);
		reset.medGemsButton = Press(ButtonType.BuyGemMed, reset.buyGemsPanel);
		reset.largeGemsButton = Press(ButtonType.BuyGemLarge, reset.buyGemsPanel);
		reset.hugeGemsButton = Press(ButtonType.BuyGemHuge, reset.buyGemsPanel);
		reset.doubleGemsButton = Press(ButtonType.BuyGemDouble, reset.buyGemsPanel);
		// The five cost labels pair with the five gem purchase buttons above in the same order:
		// small, medium, large, huge and double.
		Labels(reset, reset.buyGemsPanel, "smallGemCost", "medGemCost", "largeGemCost", "hugeGemCost", "doubleGemCost");
		Labels(reset, reset.infoPanel, "prestigeCount", "bonusLabel", "maxCoinsLabel", "prestigeNow", "prestigeGemCount");
		Labels(reset, reset.getMoreGemsPanel, "buyGemLabel", "earnGemText", "gemCount", "coinCostCount", "getMoreLabel");
		Button(ButtonType.ReturnFromBuy, reset.buyGemsPanel);
		Fill(reset);

		QuestUI quests = ui.questsUI = Panel<QuestUI>(ui);
		quests.researchButtonLabel = Label(Button(ButtonType.ToggleQuestInterface, quests.panel).transform, "Label", "Quest");
		quests.shopPanel = Slide(quests.panel, "ShopPanel");
		quests.questButton = Press(ButtonType.StartQuest, quests.shopPanel);
		quests.startQuest = Label(quests.questButton.transform, "Label");
		quests.gemButton = Press(ButtonType.OpenBuyGemsFromOptions, quests.shopPanel);
		Fill(quests, quests.shopPanel);

		IdleUI idle = ui.idleUI = Panel<IdleUI>(ui);
		Button(ButtonType.CollectIdleGold, idle.panel);
		Fill(idle);

		FastTravelUI travel = ui.fastTravelUI = Panel<FastTravelUI>(ui);
		travel.shopPanel = Slide(travel.panel, "ShopPanel");
		Button(ButtonType.ReturnFromFastTravel, travel.shopPanel);
		// stops and texts are parallel arrays. texts[i] names the FastTravelUI field for stops[i],
		// the loop runs over stops.Length, and both must keep the same length and order.
		Building[] stops = { Building.House, Building.Lumberyard, Building.Bakery, Building.Tavern, Building.Windmill, Building.Surgery, Building.MagicShack };
		string[] texts = { "houseText", "woodcutterText", "bakeryText", "tavernText", "millText", "surgeryText", "wizardText" };
		for (int i = 0; i < stops.Length; i++)
		{
			Building b = stops[i];
			GameObject go = Make("FastTravel" + b, travel.shopPanel);
			// These buttons are built by hand, not through Button: a UIButton plus a
			// FastTravelButton of type FastTravel that holds its destination.
			go.AddComponent<UIButton>();
			FastTravelButton button = go.AddComponent<FastTravelButton>();
			button.button = ButtonType.FastTravel;
			button.buildingToTravel = b;
			MovingText text = Add<MovingText>("SpotLightText", go.transform);
			text.gameObject.AddComponent<UILabel>().text = "Spotlight!";
			text.offset = new Vector3(0, 10, 0);
			// The spotlight text is created with its MovingText component disabled.
			text.enabled = false;
			// Each fast-travel text field is set by name through reflection. A name that matches
			// no public field of FastTravelUI makes GetField return null and SetValue throw.
			typeof(FastTravelUI).GetField(texts[i]).SetValue(travel, text);
		}

		NormalQuestUI quest = ui.normalQuestUI = Panel<NormalQuestUI>(ui);
		Transform n = quest.panel;
		quest.continueButton = Button(ButtonType.IncreaseQuestStep, n).transform;
		quest.upgradeChangeSoldierLeft = Press(ButtonType.ChangeSoldierLeft, n);
		quest.upgradeChangeSoldierRight = Press(ButtonType.ChangeSoldierRight, n);
		quest.messagePanel = Make("MessagePanel", n).transform;
		quest.upgradePanel = Make("UpgradePanel", n).transform;
		quest.upgradeJoin = Make("Join", quest.upgradePanel).transform;
		quest.upgradeJoinButton = Press(ButtonType.JoinParty, quest.upgradeJoin);
		quest.upgradeSoldierDetails = Make("SoldierDetails", quest.upgradePanel).transform;
		quest.upgradeHealButton = Press(ButtonType.HealSoldier, quest.upgradeSoldierDetails);
		quest.upgradeAttackButton = Press(ButtonType.IncreaseSoldierAttack, quest.upgradeSoldierDetails);
		quest.upgradeArmourButton = Press(ButtonType.IncreaseSoldierArmour, quest.upgradeSoldierDetails);
		// Fifteen portrait slots, Portrait0 to Portrait14.
		quest.upgradeGuards = Children(quest.upgradePanel, "Portrait", 15);
		quest.attackPanel = Make("AttackPanel", n).transform;
		Button(ButtonType.AttackQuest, quest.attackPanel);
		quest.teleportGuardButton = Press(ButtonType.TeleportHeroMode, quest.attackPanel);
		quest.teleportFoeButton = Press(ButtonType.TeleportFoeMode, quest.attackPanel);
		quest.teleportGuardMoving = Add<MovingText>("Moving", quest.teleportGuardButton.transform);
		quest.teleportFoeMoving = Add<MovingText>("Moving", quest.teleportFoeButton.transform);
		quest.attackMessage = Label(quest.attackPanel, "AttackMessage", "Tap to attack!").transform;
		quest.teleportHelpText = Label(quest.attackPanel, "TeleportHelp");
		quest.rewardPanel = Make("RewardPanel", n).transform;
		quest.rewards = Children(quest.rewardPanel, "Reward", 8);
		quest.questFailedPanel = Make("QuestFailedPanel", n).transform;
		// The action point label sits on the quest panel itself and is passed through Inactive.
		quest.actionPointLabel = Inactive(Label(n, "ActionPoints"));
		Labels(quest, quest.upgradePanel, "upgradeName", "upgradeDesc", "upgradeAttackLabel", "upgradeArmourLabel", "upgradeAttackAltLabel", "upgradeArmourAltLabel", "upgradeActionPoints");
		Labels(quest, quest.messagePanel, "messageName", "messageMessage");
		Labels(quest, quest.attackPanel, "attackGuardName", "attackEnemyName");
		Labels(quest, quest.rewardPanel, "rewardTitle", "rewardDesc");
		Labels(quest, quest.questFailedPanel, "failedText");
		Fill(quest);

		RateUI rate = ui.rateUI = Panel<RateUI>(ui);
		Button(ButtonType.RateGame, rate.panel);
		Button(ButtonType.CloseRateInterface, rate.panel);

		// The empty panel gets only its inactive Panel child and nothing else.
		ui.emptyUI = Panel<EmptyUI>(ui);

		CastleUI castle = ui.castleUI = Panel<CastleUI>(ui);
		castle.researchButtonLabel = Label(Button(ButtonType.ToggleCastleInterface, castle.panel).transform, "Label", "Upgrade");
		castle.shopPanel = Slide(castle.panel, "ShopPanel");
		castle.upgradeHolder = Make("UpgradeHolder", castle.shopPanel).transform;
		castle.upgradeButton = Press(ButtonType.UpgradeCastle, castle.upgradeHolder);
		Button(ButtonType.OpenBuyGemsFromOptions, castle.shopPanel);
		castle.comingsoonHolder = Label(castle.shopPanel, "ComingSoon", "More upgrades coming soon.").transform;
		// The icon count follows the castle upgrade count set in BuildWorld (six here), so
		// BuildWorld must run first.
		castle.upgradeIcons = Children(castle.upgradeHolder, "Icon", gm.castle.castleUpgrades.Length);
		Fill(castle, castle.shopPanel);

		ui.prestigeSprite = Inactive(Make("prestigeSprite", ui.transform).transform);
		// The labels are named after the UIManager fields prestigeLevel and gemCount and hang
		// under their sprite holders.
		Labels(ui, ui.prestigeSprite, "prestigeLevel");
		ui.gemSprite = Inactive(Make("gemSprite", ui.transform).transform);
		Labels(ui, ui.gemSprite, "gemCount");
		Fill(ui);
		// This reads doubleCoins after Fill(ui), so it relies on that field being set by then, and
		// then deactivates its object.
		ui.doubleCoins.gameObject.SetActive(false);
	}
}
