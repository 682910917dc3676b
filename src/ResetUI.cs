/*
 * Drives the prestige screen. Three panels slide sideways between an off-screen x of -500 and a
 * shown x of 0, and three flags track which one is out. Every open or toggle call ends in
 * UpdatePanel. That method rereads the game manager's prestige level, gem count and store purchase
 * state, and the level manager's coins. It then rewrites labels, moves icons beside their numbers
 * and turns the prestige, trade and gem-pack buttons on or off. ShowUI and HideUI switch the root
 * panel on or off, snap every panel off-screen and clear the flags.
 */
using UnityEngine;

public class ResetUI : UIMaster
{
    #region Panels
    public Transform infoPanel;
    public Transform getMoreGemsPanel;
    public Transform buyGemsPanel;
    public UILabel prestigeGemCount;
    public UISprite prestigeGem;
    public UILabel infoButtonLabel;
    public UILabel getMoreGemsButtonLabel;
    /// <summary>
    /// Each flag is true while its panel sits at x 0 or tweens toward it. The open methods read
    /// these flags to choose between closing the panel and sending another panel away, and
    /// UpdatePanel reads them to pick which shared UI to show.
    /// </summary>
    public bool infoPanelOut;
    public bool getMoreGemsPanelOut;
    public bool buyGemsPanelOut;
    #endregion

    #region BuyGemsPanel
    public UILabel buyGemLabel;
    public UILabel earnGemText;
    public UILabel gemCount;
    public UISprite gemSprite;
    public UILabel coinCostCount;
    public UISprite coinSprite;
    public UIButton buyGem;
    #endregion

    #region InfoPanel
    public UILabel prestigeCount;
    public UIButton prestigeButton;
    public UILabel bonusLabel;
    public UILabel maxCoinsLabel;
    #endregion

    #region GetMoreGemsPanel
    public UILabel smallGemCost;
    public UILabel medGemCost;
    public UILabel largeGemCost;
    public UILabel hugeGemCost;
    public UILabel doubleGemCost;
    /// <summary>
    /// Shown only while the game manager reports gems doubled.
    /// </summary>
    public Transform gemDoublerSign;

    public UIButton smallGemsButton;
    public UIButton medGemsButton;
    public UIButton largeGemsButton;
    public UIButton hugeGemsButton;
    public UIButton doubleGemsButton;



    public UIButton getMoreButton;
    public UILabel getMoreLabel;
    #endregion

    #region Buttons
    public Transform infoButton;
    public Transform getMoreGemsButton;
    public Transform returnButton;
    /// <summary>
    /// Reads "Prestige now!" only when the prestige button is enabled. Otherwise it says more gems
    /// are needed or that the top prestige is reached.
    /// </summary>
    public UILabel prestigeNow;
    #endregion

    /// <summary>
    /// Writes the price strings for the four gem packs and the doubler, taken from whichever
    /// purchase handler IsAmazonBuild selects. Both handlers are asked the same way, so a new pack
    /// needs a line in each branch.
    /// </summary>
    public void UpdateGemCost()
    {
        if (IsAmazonBuild())
        {
            smallGemCost.text = GetGameManager().inAppAmazon.GetGemPackagePrice(GemPackage.GemsSmall);
            medGemCost.text = GetGameManager().inAppAmazon.GetGemPackagePrice(GemPackage.GemsMed);
            largeGemCost.text = GetGameManager().inAppAmazon.GetGemPackagePrice(GemPackage.GemsLarge);
            hugeGemCost.text = GetGameManager().inAppAmazon.GetGemPackagePrice(GemPackage.GemsHuge);
            doubleGemCost.text = GetGameManager().inAppAmazon.GetGemDoublerPrice();
        }
        else
        {
            smallGemCost.text = GetGameManager().inAppAndroid.GetGemPackagePrice(GemPackage.GemsSmall);
            medGemCost.text = GetGameManager().inAppAndroid.GetGemPackagePrice(GemPackage.GemsMed);
            largeGemCost.text = GetGameManager().inAppAndroid.GetGemPackagePrice(GemPackage.GemsLarge);
            hugeGemCost.text = GetGameManager().inAppAndroid.GetGemPackagePrice(GemPackage.GemsHuge);
            doubleGemCost.text = GetGameManager().inAppAndroid.GetGemDoublerPrice();
        }
    }

    /// <summary>
    /// Turns off the root panel first, then snaps the child panels off-screen with their flags
    /// cleared.
    /// </summary>
    public override void HideUI()
    {
        panel.gameObject.SetActive(false);

        HidePanels();
    }

    #region PanelManagers
    /// <summary>
    /// Toggles the info panel: pressing it while the panel is out slides the panel back to the
    /// left.
    /// </summary>
    public void OpenInfoPanel()
    {
        if (infoPanelOut == true)
        {
            HideInfoPanel();
        }
        else
        {
            if (getMoreGemsPanelOut == true || buyGemsPanelOut == true)
            {
                // When another panel is out, this panel first jumps to x 500, so it slides in from
                // the right while the other leaves to the left. With nothing out it tweens from
                // where it is, which is -500 after HidePanels, so it enters from the left.
                infoPanel.localPosition = new Vector3(500, infoPanel.localPosition.y, infoPanel.localPosition.z);
                HideGetMoreGemsPanel();
                HideBuyGemsPanel();
            }
            // The 0.4 second tween keeps y and z and moves only x to 0.
            TweenPosition.Begin(infoPanel.gameObject, 0.4f, new Vector3(0, infoPanel.localPosition.y, infoPanel.localPosition.z));
            // The button that opened the panel becomes its close button; HideInfoPanel puts
            // "Prestige" back.
            infoButtonLabel.text = "Back";
            infoPanelOut = true;
        }
        // Runs after the flags change, so UpdatePanel's choice of shared UI sees the new panel
        // state.
        UpdatePanel();
    }

    public void OpenGetMoreGemsPanel()
    {
        if (getMoreGemsPanelOut == true)
        {
            HideGetMoreGemsPanel();
        }
        else
        {
            if (infoPanelOut == true || buyGemsPanelOut == true)
            {
                // Same entry from the right as the info panel when switching from another panel.
                getMoreGemsPanel.localPosition = new Vector3(500, getMoreGemsPanel.localPosition.y, getMoreGemsPanel.localPosition.z);
                HideInfoPanel();
                HideBuyGemsPanel();
            }
            TweenPosition.Begin(getMoreGemsPanel.gameObject, 0.4f, new Vector3(0, getMoreGemsPanel.localPosition.y, getMoreGemsPanel.localPosition.z));
            getMoreGemsButtonLabel.text = "Back";
            getMoreGemsPanelOut = true;
        }
        UpdatePanel();
    }

    public void OpenBuyGemsPanel()
    {
        if (buyGemsPanelOut == true)
        {
            HideBuyGemsPanel();
        }
        else
        {

            // This panel always jumps to x 500 before sliding in, and only the get-gems panel is
            // sent away. Its opening button's label is never changed.
            buyGemsPanel.localPosition = new Vector3(500, buyGemsPanel.localPosition.y, buyGemsPanel.localPosition.z);
            HideGetMoreGemsPanel();
            TweenPosition.Begin(buyGemsPanel.gameObject, 0.4f, new Vector3(0, buyGemsPanel.localPosition.y, buyGemsPanel.localPosition.z));
            buyGemsPanelOut = true;
        }
        UpdatePanel();
    }

    private void HideInfoPanel()
    {
        // Tweens to x -500 rather than snapping, so closing is animated. The flag drops at once,
        // before the tween ends.
        TweenPosition.Begin(infoPanel.gameObject, 0.4f, new Vector3(-500, infoPanel.localPosition.y, infoPanel.localPosition.z));
        infoButtonLabel.text = "Prestige";
        infoPanelOut = false;
    }

    private void HideGetMoreGemsPanel()
    {
        TweenPosition.Begin(getMoreGemsPanel.gameObject, 0.4f, new Vector3(-500, getMoreGemsPanel.localPosition.y, getMoreGemsPanel.localPosition.z));
        getMoreGemsButtonLabel.text = "Get Gems";
        getMoreGemsPanelOut = false;
    }

    private void HideBuyGemsPanel()
    {
        TweenPosition.Begin(buyGemsPanel.gameObject, 0.4f, new Vector3(-500, buyGemsPanel.localPosition.y, buyGemsPanel.localPosition.z));
        buyGemsPanelOut = false;
    }

    /// <summary>
    /// Snaps all three panels to x -500 with no tween and clears every flag, so the screen starts
    /// with no panel out.
    /// </summary>
    public void HidePanels()
    {
        infoPanel.localPosition = new Vector3(-500, infoPanel.localPosition.y, infoPanel.localPosition.z);
        getMoreGemsPanel.localPosition = new Vector3(-500, getMoreGemsPanel.localPosition.y, getMoreGemsPanel.localPosition.z);
        buyGemsPanel.localPosition = new Vector3(-500, buyGemsPanel.localPosition.y, buyGemsPanel.localPosition.z);
        infoPanelOut = false;
        getMoreGemsPanelOut = false;
        buyGemsPanelOut = false;
    }
    #endregion

    public override void ShowUI()
    {
        panel.gameObject.SetActive(true);

        UpdatePanel();

        HidePanels();
    }

    /// <summary>
    /// Sets all five store buttons together. UpdatePanel calls this first, so its later doubler
    /// check can still turn the doubler button off.
    /// </summary>
    public void UpdateButtons(bool state)
    {
        smallGemsButton.isEnabled = state;
        medGemsButton.isEnabled = state;
        largeGemsButton.isEnabled = state;
        hugeGemsButton.isEnabled = state;
        doubleGemsButton.isEnabled = state;
    }

    public override void UpdatePanel()
    {
        // inAppAmazon / inAppAndroid
        //check if purchasing and dont show certain buttons
        if (IsAmazonBuild())
        {
            // Pack buttons stay off while the store reports a purchase running, so no pack can be
            // pressed during one.
            if(GetGameManager().inAppAmazon.purchasing == true)
            {
                UpdateButtons(false);
            }
            else
            {
                UpdateButtons(true);
            }
        }
        else
        {
            if (GetGameManager().inAppAndroid.purchasing == true)
            {
                UpdateButtons(false);
            }
            else
            {
                UpdateButtons(true);
            }
        }

        //check if gem count is doubled
        if (GetGameManager().GemsDoubled() == true)
        {
            // Overrides UpdateButtons: once gems are doubled, the doubler button stays off even
            // when no purchase is running.
            doubleGemsButton.isEnabled = false;
        }

        //BuyGemsPanel

        if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length -1)
        {
            // The goal is the next prestige's gem count until the level reaches the last index of
            // prestige, then it is the current prestige's count. With five entries, levels 0 to 3
            // show the next goal and level 4 shows its own.
            gemCount.text = GetGameManager().GetGemCount() + "/" + GetGameManager().GetNextPrestige().numberOfGems;
        }
        else
        {
            gemCount.text = GetGameManager().GetGemCount() + "/" + GetGameManager().GetCurrentPrestige().numberOfGems;
        }
        Vector3 gemCountLoc = gemCount.transform.localPosition;
        // Places the gem icon past the centred label's right edge. A label at x 100 that is 80
        // wide puts the icon at 100 + 40 + 35 = 175, and 25 units lower.
        gemCountLoc = new Vector3(gemCountLoc.x + gemCount.width / 2 + 35.0f, gemCountLoc.y - 25, gemCountLoc.z);
        gemSprite.transform.localPosition = gemCountLoc;

        coinCostCount.text = ConvertNumberToNiceNumber(GetGameManager().GetCurrentPrestige().maxCoins, false);
        Vector3 coinCostCountLoc = coinCostCount.transform.localPosition;
        // Same placement for the coin icon, with a 25 unit gap and no vertical shift.
        coinCostCountLoc = new Vector3(coinCostCountLoc.x + coinCostCount.width / 2 + 25.0f, coinCostCountLoc.y, coinCostCountLoc.z);
        coinSprite.transform.localPosition = coinCostCountLoc;

        Vector3 prestigeGemCountLoc = prestigeGemCount.transform.localPosition;
        prestigeGemCountLoc = new Vector3(prestigeGemCountLoc.x + prestigeGemCount.width / 2 + 35.0f, prestigeGemCountLoc.y, prestigeGemCountLoc.z);
        prestigeGem.transform.localPosition = prestigeGemCountLoc;

        if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length - 1)
        {
            // At the last level there is no next prestige, so "Max" is shown instead of a gem
            // count.
            prestigeGemCount.text = GetGameManager().GetNextPrestige().numberOfGems.ToString("N0");
        }
        else
        {
            prestigeGemCount.text = "Max";
        }

        bool state = false;
        int tempGemCount;
        if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length - 1)
        {
            // tempGemCount repeats the goal shown in gemCount; both the trade button and its text
            // test against it.
            tempGemCount = GetGameManager().GetNextPrestige().numberOfGems;
        }
        else
        {
            tempGemCount = GetGameManager().GetCurrentPrestige().numberOfGems;
        }

        // The trade is offered only while coins reach the current prestige's maxCoins and the goal
        // isn't met. For example, with a goal of 3, holding 3 gems turns the button off whatever
        // the coins.
        if (GetLevelManager().GetCoins() >= GetGameManager().GetCurrentPrestige().maxCoins)
        {
            if (GetGameManager().GetGemCount() < tempGemCount)
            {
                state = true;
            }
        }

        // Once the goal is met, the label reads " Max" and the text tells the player either that
        // prestige is ready or that nothing more can be earned.
        if (GetGameManager().GetGemCount() >= tempGemCount)
        {
            buyGemLabel.text = " Max";
            if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length - 1)
            {
                earnGemText.text = "You have enough gems to prestige.";
            }
            else
            {
                earnGemText.text = "You can't earn any more gems.";
            }
            
        }
        else
        { 
            // The price quoted is always the current prestige's maxCoins; the doubler changes only
            // the number of gems named.
            string stringText = "Trade " + ConvertNumberToNiceNumber(GetGameManager().GetCurrentPrestige().maxCoins, false) + " gold to earn ";
            if (GetGameManager().GemsDoubled() == true)
            {
                stringText += "2 gems.";
                buyGemLabel.text = "Earn 2";
            }
            else
            {
                stringText += "1 gem.";
                buyGemLabel.text = "Earn 1";
            }
            earnGemText.text = stringText;
        }

        if (state == true)
        {
            buyGem.isEnabled = true;
        }
        else
        {
            buyGem.isEnabled = false;
        }

        //update ui based on what panel is up
        if (infoPanelOut == true)
        {
            // The info and get-gems panels show the main UI, and the buy panel hides the coins UI.
            // With no panel out neither call is made, so the last choice stays.
            GetUIManager().ShowMainUI();
        }
        else if (buyGemsPanelOut == true)
        {
            GetUIManager().HideCoinsUI();
        }
        else if (getMoreGemsPanelOut == true)
        {
            GetUIManager().ShowMainUI();
        }

        bool canPrestige = false;

        // Prestige is possible only below the last level and with at least the next prestige's
        // gems. At the last level the button is off and the text reads "Max Prestige".
        if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length - 1)
        {
            if (GetGameManager().GetGemCount() >= GetGameManager().GetNextPrestige().numberOfGems)
            {
                canPrestige = true;
            }
        }

        if(canPrestige == true)
        {
            prestigeButton.isEnabled = true;
            prestigeNow.text = "Prestige now!";
        }
        else
        {
            prestigeButton.isEnabled = false;
            if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length - 1)
            {
                prestigeNow.text = "Need more gems!";
            }
            else
            {
                prestigeNow.text = "Max Prestige";
            }
        }


        if (GetGameManager().GetPrestigeLevel() < GetGameManager().prestige.Length - 1)
        {
            // Level 0 displays 2 and level 1 displays 3, matching the next prestige used for the
            // labels below.
            prestigeCount.text = (GetGameManager().GetPrestigeLevel() + 2).ToString("N0");

            // Bonus and max coins describe the next prestige. N1 keeps one decimal, so a modifier
            // of 1.5 shows as "x1.5".
            bonusLabel.text = "Bonus: x" + GetGameManager().GetNextPrestige().modifier.ToString("N1") + " gold";
            maxCoinsLabel.text = "Max Coins: " + ConvertNumberToNiceNumber(GetGameManager().GetNextPrestige().maxCoins, true);
        }
        else
        {
            prestigeCount.text = "Max";

            bonusLabel.text = "Max Bonus";
            maxCoinsLabel.text = "Max Coins";
        }


        if (GetGameManager().GemsDoubled() == true)
        {
            gemDoublerSign.gameObject.SetActive(true);
        }
        else
        {
            gemDoublerSign.gameObject.SetActive(false);
        }


        //BUILDING BUTTON
        if (GetActiveBuilding().buildingUniqueID == Building.Prestige)
        {
            // On the prestige building the two panel toggles are shown and return is hidden; on
            // any other building only the return button is offered.
            infoButton.gameObject.SetActive(true);
            getMoreGemsButton.gameObject.SetActive(true);
            returnButton.gameObject.SetActive(false);
        }
        else
        {
            infoButton.gameObject.SetActive(false);
            getMoreGemsButton.gameObject.SetActive(false);
            returnButton.gameObject.SetActive(true);
        }
    }
}
