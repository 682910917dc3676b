/*
 * Drives the main HUD for the active building and a slide-in info panel that offers a building
 * upgrade (1), a villager upgrade (2) or a soldier hire (3). UpdatePanel picks one of four layouts
 * from fight mode, protection and unlock state. ToggleInfoPanel, ShowInfoPanel and HideInfoPanel
 * move the panel on or off screen and record its state in infoPanelOpen and infoPanelNumber, which
 * UpdateInfoFeedback and UpdateFastButton then read. Start launches a coroutine that every 0.2
 * seconds refreshes purchase feedback, progress bars and the buy button from the current coin
 * count. A building level of 8 or more counts as the maximum everywhere in this class.
 */
using System.Collections;
using UnityEngine;

public class CoreUI : UIMaster
{
    #region object references
    
    /// <summary>
    /// Only UpdateFightCountDown writes this label, and the caller formats the text.
    /// </summary>
    public UILabel fightCountDownLabel;     //timer to attack
    /// <summary>
    /// Filled with coins divided by the building upgrade cost, and hidden once the building reaches
    /// level 8.
    /// </summary>
    public UIProgressBar buildingProgressBar;
    /// <summary>
    /// Filled with coins divided by the villager upgrade cost on every 0.2 second refresh.
    /// </summary>
    public UIProgressBar villagerProgressBar;
    /// <summary>
    /// Shows the mercenary camp's health as a fraction of its maximum, and is updated only in fight
    /// mode.
    /// </summary>
    public UIProgressBar attackProgressBar;
    /// <summary>
    /// Filled with coins divided by the soldier cost, and swapped for soldierMaxText once the camp
    /// is full.
    /// </summary>
    public UIProgressBar soldierProgressBar;
    public Transform buildHolder;           //holder Buy Building
    public Transform normalBuildingHolder;  //holder stats UI
    public Transform attackHolder;          //holder Attack UI
    public Transform attackHolderPreview;   //holder attackpreviewer
    public Transform coinHolder;            //holder coins
    public Transform fastTravelButton;      //fast travel button
    public Transform offlineGoldButton;     //offline gold button

    public ButtonTrigger infoButton;    //trigger to buy stuff
    public UILabel infoDescription;     //Description
    public UILabel infoTitle;           //Title
    public UILabel infoCost;            //cost
    public UISprite infoSprite;         //icon
    public UISprite infoCoinsSprite;    //coin icon
    public Transform upgradeIcon;       //upgrade icon
    public Transform plusIcon;          //plus icon
    /// <summary>
    /// True while the info panel sits on screen; ToggleInfoPanel uses it to decide between open,
    /// switch and close, and UpdateFastButton hides both fast buttons while it is true.
    /// </summary>
    public bool infoPanelOpen;          //is info panel open?
    /// <summary>
    /// 0 means no panel; 1, 2 and 3 select building, villager and soldier content, and any other
    /// value leaves the text and feedback untouched.
    /// </summary>
    public int infoPanelNumber;         //info panel number
    /// <summary>
    /// Slid along x between -500, which is off screen, and 0, which is shown; y and z are always
    /// kept.
    /// </summary>
    public Transform infoPanel;         //transform itself

    /// <summary>
    /// Shown together with infoFeedbackNeg never happens: SetPositiveText and SetNegativeText each
    /// turn the other label off.
    /// </summary>
    public UILabel infoFeedbackPos;     //positive
    public UILabel infoFeedbackNeg;     //negative

    public UISprite villagerSprite;     //Sprite villager
    public UISprite buildingSprite;     //sprite building
    public UILabel buildingUnlockCost;  //building cost
    public UILabel buildingLvl;         //building lvl
    public UILabel villagerLvl;         //villager lvl
    public UILabel soldierMaxText;      //soldier max text
    public Transform villagerUpgradeButton;//villager button

    /// <summary>
    /// Unlock button for a locked building; UpdatePanel sets whether it is enabled, and
    /// UpdateKeyInfo sets it again every 0.2 seconds.
    /// </summary>
    public UIButton buyButton;  //buy button

    public Color positiveTop;       //colors positive feedback
    public Color positiveBottom;    //colors positive feedback
    public Color negativeTop;       //colors negative feedback
    public Color negativeBottom;    //colors negative feedback

    #endregion

    #region generic

    /// <summary>
    /// Hides this UI
    /// </summary>
    public override void HideUI()
    {
        // Clearing the number makes the next ToggleInfoPanel call open a panel instead of closing
        // one.
        infoPanelNumber = 0;
        panel.gameObject.SetActive(false);
        TweenPosition.Begin(infoPanel.gameObject, 0.2f, new Vector3(-500, infoPanel.localPosition.y, infoPanel.localPosition.z));
        // Snaps the panel off screen at once instead of waiting for the tween, so it is already at
        // -500 when the HUD is shown again.
        infoPanel.localPosition = new Vector3(-500, infoPanel.localPosition.y, infoPanel.localPosition.z);
        infoPanelOpen = false;
    }

    /// <summary>
    /// Called to tell that this UI is visible
    /// </summary>
    public override void ShowUI()
    {
        // ShowUI leaves infoPanelNumber as it was; only the open flag and the position are reset.
        panel.gameObject.SetActive(true);
        UpdatePanel();
        infoPanelOpen = false;
        // The tutorial UI appears whenever the info panel is closed; ShowInfoPanel hides it and
        // HideInfoPanel shows it again.
        GetUIManager().tutorialUI.ShowUI();
        infoPanel.localPosition = new Vector3(-500, infoPanel.localPosition.y, infoPanel.localPosition.z);
    }
    
    #endregion

    #region update

    /** modifies the label showing the countdown to our next attack
     * @param newText
     */
    public void UpdateFightCountDown(string newText)
    {
        fightCountDownLabel.text = newText;
    }

    /** Updates the info panel
     * @param newInfoPanelNumber
     */
    public void UpdateInfoPanel(int newInfoPanelNumber)
    {
        // Must be set before UpdateInfoFeedback, which reads the field rather than the argument.
        infoPanelNumber = newInfoPanelNumber;
        UpdateInfoFeedback();

        if (newInfoPanelNumber == 1)
        {
            infoButton.button = ButtonType.UpgradeBuilding;
            infoSprite.spriteName = GetActiveBuilding().buildingIconName;
            infoSprite.MakePixelPerfect();

            // At level 8 or above the panel only reports current income; cost, coin icon and
            // upgrade icon are hidden.
            if (GetActiveBuilding().GetBuildingLevel() >= 8)
            {
                infoTitle.text = GetActiveBuilding().buildingName + " Max Lv.";
                // Quotes per-tap gold at the current level, since there is no next level.
                infoDescription.text = "The " + GetActiveBuilding().buildingName + " is fully upgraded. You earn " + ConvertNumberToNiceNumber(GetActiveBuilding().GetCoinsPerTapNoSpotLight(GetActiveBuilding().GetBuildingLevel()), false) + " gold per tap. Excellent, sire.";
                infoCost.gameObject.SetActive(false);
                infoCoinsSprite.gameObject.SetActive(false);
                upgradeIcon.gameObject.SetActive(false);
                plusIcon.gameObject.SetActive(false);
            }

            else
            {
                // Levels are shown as the stored value plus one, so a stored level of 3 reads "Lv.
                // 4".
                infoTitle.text = GetActiveBuilding().buildingName + " Lv. " + (GetActiveBuilding().GetBuildingLevel() + 1).ToString("N0");
                // Per-tap gold is computed for stored level + 1, which is the level the purchase
                // would reach.
                infoDescription.text = "Upgrade the " + GetActiveBuilding().buildingName + ". You'll earn " + ConvertNumberToNiceNumber(GetActiveBuilding().GetCoinsPerTapNoSpotLight(GetActiveBuilding().GetBuildingLevel() + 1), false) + " gold per tap and gain another " + GetActiveBuilding().villagerName + ".";
                infoCost.text = ConvertNumberToNiceNumber(GetActiveBuilding().GetBuildingUpgradeCost(), false);
                infoCost.gameObject.SetActive(true);
                infoCoinsSprite.gameObject.SetActive(true);
                upgradeIcon.gameObject.SetActive(true);
                plusIcon.gameObject.SetActive(false);
            }
        }

        else if (newInfoPanelNumber == 2)
        {
            // Villagers have no maximum-level branch here, so the cost and coin icon are always
            // shown.
            infoButton.button = ButtonType.UpgradeVillager;
            infoTitle.text = GetActiveBuilding().villagerName + " Lv. " + (GetActiveBuilding().GetVillagerLevel() + 1).ToString("N0");
            // Quotes gold per second at villager level + 1; for a stored level of 0 it uses the
            // yield of level 1.
            infoDescription.text = "Upgrade the " + GetActiveBuilding().villagerName + ". Your " + GetActiveBuilding().villagerName + "s will earn " + ConvertNumberToNiceNumber(GetActiveBuilding().GetVillagerResourceAmount(GetActiveBuilding().GetVillagerLevel() + 1), false) + " gold per second.";
            infoCost.text = ConvertNumberToNiceNumber(GetActiveBuilding().GetVillagerUpgradeCost(), false);
            infoSprite.spriteName = GetActiveBuilding().villagerIconName;
            infoSprite.MakePixelPerfect();
            upgradeIcon.gameObject.SetActive(true);
            plusIcon.gameObject.SetActive(false);
            infoCost.gameObject.SetActive(true);
            infoCoinsSprite.gameObject.SetActive(true);
        }

        else if (newInfoPanelNumber == 3)
        {
            //get mercenary camp
            MerceneryCamp merceneryCamp = GetActiveBuilding().merceneryCamp;

            // Cost is filled in before the full-camp check; when the camp is full the label below
            // is only hidden, not cleared.
            infoButton.button = ButtonType.BuildSoldier;
            infoTitle.text = "New Soldier";
            infoCost.text = ConvertNumberToNiceNumber(GetActiveBuilding().merceneryCamp.GetSoldierCost(), false);
            infoSprite.spriteName = "SoldierIcon";
            infoSprite.MakePixelPerfect();
            upgradeIcon.gameObject.SetActive(false);
            // The plus icon replaces the upgrade icon because hiring adds a soldier rather than
            // raising a level.
            plusIcon.gameObject.SetActive(true);

            //if we can't have the soldier
            if (merceneryCamp.MaxNumberOfSoldiers() == true)
            {
                // A full camp hides the price and only states the damage each soldier deals.
                infoCost.gameObject.SetActive(false);
                infoCoinsSprite.gameObject.SetActive(false);
                infoDescription.text = "You can't hire any more soldiers. Each hired soldier does " + ConvertNumberToNiceNumber(merceneryCamp.GetSoldierDamage(), false) + " damage a second.";
            }

            //if we can have the soldier
            else
            {
                // Same damage figure as the full case, with the cost and coin icon shown again.
                infoCost.gameObject.SetActive(true);
                infoCoinsSprite.gameObject.SetActive(true);
                infoDescription.text = "Hire another soldier to fight your foes. A hired soldier does " + ConvertNumberToNiceNumber(merceneryCamp.GetSoldierDamage(), false) + " damage a second.";
            }
        }
    }

    /// <summary>
    /// Sets the feedback label and whether the info button is enabled for the open panel number; it
    /// runs from UpdateInfoPanel and also every 0.2 seconds, so the button follows coin changes
    /// while the panel stays open. Coins equal to the cost count as affordable: 100 coins against a
    /// cost of 100 gives "Purchase". With number 0, or number 3 without a camp, nothing changes.
    /// </summary>
    public void UpdateInfoFeedback()
    {
        //upgrade building
        if (infoPanelNumber == 1)
        {
            //maxed
            if (GetActiveBuilding().GetBuildingLevel() >= 8)
            {
                // A maxed building shows positive text but keeps the button disabled.
                SetPositiveText("Fully Upgraded");
                infoButton.GetComponent<UIButton>().isEnabled = false;
            }
            else if (GetLevelManager().GetCoins() >= GetActiveBuilding().GetBuildingUpgradeCost())
            {
                SetPositiveText("Purchase");
                infoButton.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                SetNegativeText("Can't afford");
                infoButton.GetComponent<UIButton>().isEnabled = false;
            }
        }

        //also villager
        else if (infoPanelNumber == 2)
        {
            // Villager affordability is a plain comparison of coins against the villager upgrade
            // cost.
            if (GetLevelManager().GetCoins() >= GetActiveBuilding().GetVillagerUpgradeCost())
            {
                SetPositiveText("Purchase");
                infoButton.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                SetNegativeText("Can't afford");
                infoButton.GetComponent<UIButton>().isEnabled = false;
            }
        }

        //also soldier
        else if (infoPanelNumber == 3 && GetActiveBuilding().merceneryCamp != null)
        {
            //if we can't have the soldier
            if (GetActiveBuilding().merceneryCamp.MaxNumberOfSoldiers() == true)
            {
                // A full army also shows positive text with the button disabled.
                SetPositiveText("Full Army");
                infoButton.GetComponent<UIButton>().isEnabled = false;
            }
            else if (GetLevelManager().GetCoins() >= GetActiveBuilding().merceneryCamp.GetSoldierCost())
            {
                SetPositiveText("Purchase");
                infoButton.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                SetNegativeText("Can't afford");
                infoButton.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Shows the given text on the positive label and hides the negative one.
    /// </summary>
    private void SetPositiveText(string textToShow)
    {
        infoFeedbackPos.text = textToShow;
        infoFeedbackPos.gameObject.SetActive(true);
        infoFeedbackNeg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Mirror of SetPositiveText for the negative label.
    /// </summary>
    private void SetNegativeText(string textToShow)
    {
        infoFeedbackNeg.text = textToShow;
        infoFeedbackNeg.gameObject.SetActive(true);
        infoFeedbackPos.gameObject.SetActive(false);
    }

    /**Toggles the info panel
     * @param newInfoPanelNumber, which info panel we want to toggle, 1 == building - 2 == villager - 3 == soldier
     */
    public void ToggleInfoPanel(int newInfoPanelNumber)
    {
        //is open currently
        if (infoPanelOpen == true)
        {
            //and the next one is the same
            if (newInfoPanelNumber == infoPanelNumber)
            {
                // Choosing the open panel again closes it and clears the number, so a third call
                // opens it afresh.
                infoPanelOpen = false;
                infoPanelNumber = 0;
                HideInfoPanel();
                // Runs after infoPanelOpen changes because UpdateFastButton reads that flag.
                UpdateFastButton();
            }

                //next is a different one
            else
            {
                // Switching between panels only replaces the content; the panel is already on
                // screen, so no tween starts.
                UpdateInfoPanel(newInfoPanelNumber);
                infoPanelOpen = true;
                UpdateFastButton();
            }
        }

            //not open currently
        else
        {
            // The flag is set before ShowInfoPanel so that UpdateFastButton, which runs
            // afterwards, sees the panel as open.
            infoPanelOpen = true;
            ShowInfoPanel(newInfoPanelNumber);
            UpdateFastButton();
        }
    }

    /// <summary>
    /// Hides the tutorial, fills the content for the given number, then tweens the panel to x = 0
    /// over 0.2 seconds; it does not refresh the fast buttons itself.
    /// </summary>
    public void ShowInfoPanel(int newInfoPanelNumber)
    {
        GetUIManager().tutorialUI.HideUI();
        UpdateInfoPanel(newInfoPanelNumber);
        TweenPosition.Begin(infoPanel.gameObject, 0.2f, new Vector3(0, infoPanel.localPosition.y, infoPanel.localPosition.z));
        infoPanelOpen = true;
    }

    /// <summary>
    /// Tweens the panel back to x = -500 but leaves infoPanelNumber set, so callers that need a
    /// clean state must clear it.
    /// </summary>
    public void HideInfoPanel()
    {
        TweenPosition.Begin(infoPanel.gameObject, 0.2f, new Vector3(-500, infoPanel.localPosition.y, infoPanel.localPosition.z));
        infoPanelOpen = false;
        GetUIManager().tutorialUI.ShowUI();
    }

    /// <summary>
    /// Updates the panel
    /// </summary>
    public override void UpdatePanel()
    {
        panel.gameObject.SetActive(true);
        GetUIManager().UpdateCoins();
        // Villager level uses the same plus-one display as the building level.
        villagerLvl.text = "Lv. " + (GetActiveBuilding().GetVillagerLevel() + 1);

        //we can't upgrade the building
        if (GetActiveBuilding().GetBuildingLevel() >= 8)
        {
            buildingLvl.text = "Max Lv.";
            // The label moves down to y = -50 while the progress bar is hidden, and goes back to y
            // = -29 in the branch below.
            buildingLvl.transform.localPosition = new Vector3(buildingLvl.transform.localPosition.x, -50, buildingLvl.transform.localPosition.z);
            buildingProgressBar.gameObject.SetActive(false);
        }

        //we can upgrade the building
        else
        {
            buildingLvl.text = "Lv. " + (GetActiveBuilding().GetBuildingLevel() + 1);
            buildingLvl.transform.localPosition = new Vector3(buildingLvl.transform.localPosition.x, -29, buildingLvl.transform.localPosition.z);
            buildingProgressBar.gameObject.SetActive(true);
        }

        //fighting mode
        if (GetLevelManager().IsInFightMode() == true)
        {
            //hide preview holder
            attackHolderPreview.gameObject.SetActive(false);

            // Fight mode is checked first, so it wins over protection and unlock state; only the
            // attack holder stays visible and even the coins are hidden.
            buildHolder.gameObject.SetActive(false);                        //hide build holder
            normalBuildingHolder.gameObject.SetActive(false);               //hide normal building holder
            attackHolder.gameObject.SetActive(true);                        //show attack holder
            coinHolder.gameObject.SetActive(false);                          //hide coin holder
        }

        //building unprotected
        else if (GetActiveBuilding().IsBuildingProtected() == false)
        {
            // Reached only outside fight mode: an unprotected building shows the attack preview
            // whether or not it is unlocked.
            attackHolderPreview.gameObject.SetActive(true);  //show attackholder previewer

            buildHolder.gameObject.SetActive(false);                        //hide build holder
            normalBuildingHolder.gameObject.SetActive(false);               //hide normal building holder
            attackHolder.gameObject.SetActive(false);                        //hide attack holder
            coinHolder.gameObject.SetActive(true);                          //show coin holder
        }

        //building unlocked
        else if (GetActiveBuilding().IsBuildingUnlocked() == true)
        {
            // Fast buttons are refreshed only in the unlocked layout; the other branches leave
            // them as they were.
            UpdateFastButton();

            buildHolder.gameObject.SetActive(false);                        //hide build holder
            attackHolderPreview.gameObject.SetActive(false);

            normalBuildingHolder.gameObject.SetActive(true);                //show normal building holder
            attackHolder.gameObject.SetActive(false);                        //hide attack holder
            coinHolder.gameObject.SetActive(true);                          //show coin holder

            villagerSprite.spriteName = GetActiveBuilding().villagerIconName;           //choose the villager icon
            villagerSprite.MakePixelPerfect();

            buildingSprite.spriteName = GetActiveBuilding().buildingIconName;           //choose the building icon
            buildingSprite.MakePixelPerfect();

            //already bought
            if (GetActiveBuilding().GetBuildingLevel() > 0)
            {
                // Villager upgrades are offered only once the building level is above 0, which
                // means the building has been bought.
                villagerUpgradeButton.gameObject.SetActive(true);
            }

            else
            {
                villagerUpgradeButton.gameObject.SetActive(false);
            }
        }

        //building locked
        else
        {
            // Locked layout: the unlock cost and buy button replace the building stats.
            buildHolder.gameObject.SetActive(true);                         //Show build holder
            attackHolderPreview.gameObject.SetActive(false);

            normalBuildingHolder.gameObject.SetActive(false);               // Hide Building UI
            attackHolder.gameObject.SetActive(false);                        // Hide Attack UI
            coinHolder.gameObject.SetActive(true);                          // Show Coin UI

            if (GetActiveBuilding().buildingUniqueID == Building.Castle)
            {
                // The castle is gated on prestige level instead of coins; this branch enables the
                // button at a prestige level of 1 or more.
                buildingUnlockCost.text = "Requires Prestige 2";

                if (GetGameManager().GetPrestigeLevel() >= 1)
                {
                    buyButton.isEnabled = true;
                }

                else
                {
                    buyButton.isEnabled = false;
                }
            }
            else
            {
                buildingUnlockCost.text = ConvertNumberToNiceNumber(GetActiveBuilding().unlockCost, true);

                // Other buildings can be bought when coins reach unlockCost; equal amounts count
                // as enough.
                if (GetLevelManager().GetCoins() >= GetActiveBuilding().unlockCost)
                {
                    buyButton.isEnabled = true;
                }

                else
                {
                    buyButton.isEnabled = false;
                }
            }
        }

        //the building has soldiers to attack
        if (GetActiveBuilding().merceneryCamp != null)
        {
            //we cant get anore soldiers
            if (GetActiveBuilding().merceneryCamp.MaxNumberOfSoldiers() == true)
            {
                // The soldier section runs after every layout; without a camp, the text and bar
                // keep their previous state.
                soldierMaxText.gameObject.SetActive(true);
                soldierProgressBar.gameObject.SetActive(false);
            }

            //we can get more soldiers
            else
            {
                soldierMaxText.gameObject.SetActive(false);
                soldierProgressBar.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Updates the fast button
    /// </summary>
    public void UpdateFastButton()
    {
        // Both buttons are hidden first, so each one shows only when its own condition below
        // holds.
        fastTravelButton.gameObject.SetActive(false);
        offlineGoldButton.gameObject.SetActive(false);

        //if we have some idle gold
        if (GetGameManager().GetIdleGoldPool() > 0 && infoPanelOpen == false)
        {
            // The offline gold button needs gold in the idle pool and a closed info panel.
            offlineGoldButton.gameObject.SetActive(true);
        }

        //loop trough all buildings
        for (int i = 0; i < GetLevelManager().buildingList.Length; i++)
        {
            //if we find a windmill that is unlocked
            if (GetLevelManager().buildingList[i].buildingUniqueID == Building.Windmill && GetLevelManager().buildingList[i].IsBuildingUnlocked() && infoPanelOpen == false)
            {
                // Any unlocked windmill in the level's building list shows fast travel; finding
                // more than one gives the same result.
                fastTravelButton.gameObject.SetActive(true);
            }
        }
    }

    //UPDATE KEY INFO ROUTINE
    private void UpdateVillagerProgressBar()
    {
        // Coins over cost as floats, so 50 coins against a cost of 200 gives 0.25.
        villagerProgressBar.value = ((float)GetLevelManager().GetCoins() / (float)GetLevelManager().activeBuilding.GetVillagerUpgradeCost());
    }

    private void UpdateBuildingProgressBar( )
    {
        buildingProgressBar.value = ((float)GetLevelManager().GetCoins() / (float)GetLevelManager().activeBuilding.GetBuildingUpgradeCost());
    }

    private void UpdateSoldierProgressBar()
    {
        if (GetLevelManager().activeBuilding.merceneryCamp != null)
        {
            // Skipped when the active building has no camp, which leaves the bar at its last
            // value.
            soldierProgressBar.value = ((float)GetLevelManager().GetCoins() / (float)GetLevelManager().activeBuilding.merceneryCamp.GetSoldierCost());
        }
    }

    private void UpdateAttackProgressBar()
    {
        if (GetLevelManager().IsInFightMode() == true)
        {
            // Health over maximum health, so 30 of 120 gives 0.25.
            attackProgressBar.value = ((float)GetActiveBuilding().merceneryCamp.GetHealth() / (float)GetActiveBuilding().merceneryCamp.GetMaxHealth());
        }
    }

    #endregion

    #region coroutines

    //key info coroutine
    private void Start()
    {
        // Starts the refresh loop once, when the component starts.
        StartCoroutine(KeyInfoIEnumerator());
    }

    private IEnumerator KeyInfoIEnumerator()
    {
        // Waits 0.2 seconds, refreshes, then starts a new instance of itself, so the refresh
        // repeats for as long as the component runs coroutines.
        yield return new WaitForSeconds(0.2f);

        UpdateKeyInfo();
        StartCoroutine(KeyInfoIEnumerator());
    }

    //update info
    private void UpdateKeyInfo()
    {
        // Feedback and progress bars are refreshed first, then the buy button below is set again.
        UpdateInfoFeedback();
        UpdateVillagerProgressBar();
        UpdateBuildingProgressBar();
        UpdateAttackProgressBar();
        UpdateSoldierProgressBar();

        // Repeats the buy-button rule from the locked layout of UpdatePanel so that it follows
        // coin changes between full panel refreshes; it runs whichever layout is shown.
        if (GetActiveBuilding().buildingUniqueID == Building.Castle)
        {
            if (GetGameManager().GetPrestigeLevel() >= 1)
            {
                buyButton.isEnabled = true;
            }

            else
            {
                buyButton.isEnabled = false;
            }
        }

        else
        {
            if (GetLevelManager().GetCoins() >= GetActiveBuilding().unlockCost)
            {
                buyButton.isEnabled = true;
            }

            else
            {
                buyButton.isEnabled = false;
            }
        }
    }
    #endregion
}
