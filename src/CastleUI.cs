/*
 * Shows the next castle upgrade and its cost, and lists the summed castle bonuses. Its buy button
 * is enabled only while the gem count covers that cost. A slide-out shop panel moves between x =
 * -500 and x = 0, and panelOut tracks which side it is on. ShowUI and HideUI both put the panel
 * back at -500 without tweening. A coroutine restarts itself to recheck affordability every half
 * second while the panel is active.
 */
using UnityEngine;
using System.Collections;

public class CastleUI : UIMaster {
    public Transform shopPanel;
    public UIButton upgradeButton;
    public UILabel upgradeTitle;
    public UILabel upgradeDesc;
    public UILabel upgradeCost;
    public Transform upgradeHolder;
    public Transform comingsoonHolder;

    public UILabel researchButtonLabel;
    public Transform[] upgradeIcons;

    public bool panelOut;

    public UILabel gemBonus;
    public UILabel goldBonus;
    public UILabel combatBonus;

    public override void HideUI()
    {
        panel.gameObject.SetActive(false);
        panelOut = false;
        researchButtonLabel.text = "Upgrade";
        shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
    }

    public override void ShowUI()
    {
        panel.gameObject.SetActive(true);
        // Labels are filled before the panel is reset, so they are current when it appears.
        UpdatePanel();
        panelOut = false;
        researchButtonLabel.text = "Upgrade";
        shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
    }

    public override void UpdatePanel()
    {
        for(int k=0; k < upgradeIcons.Length; k++)
        {
            // All icons are hidden first so that only the current tier's icon stays visible.
            upgradeIcons[k].gameObject.SetActive(false);
        }


        // Once the level reaches the icon count, the coming-soon holder replaces the purchase
        // area. GetCastleUpgrade is only called while the level is below that count.
        if (GetGameManager().GetCastleLevel() < upgradeIcons.Length)
        {
            upgradeIcons[GetGameManager().GetCastleLevel()].gameObject.SetActive(true);


            CastleUpgrade newUpgrade = GetGameManager().GetCastle().GetCastleUpgrade();



            upgradeCost.text = ConvertNumberToNiceNumber(newUpgrade.castleUpgradeCost, false);
            upgradeDesc.text = newUpgrade.castleUpgradeDesc;
            upgradeTitle.text = newUpgrade.castleUpgradeName;

            UpdateTheButtons();

            upgradeHolder.gameObject.SetActive(true);
            comingsoonHolder.gameObject.SetActive(false);
        }
        else
        {
            upgradeHolder.gameObject.SetActive(false);
            comingsoonHolder.gameObject.SetActive(true);
        }




        Castle castle = GetGameManager().GetCastle();

        // Bonus sums are shown as percentages with two decimals; a summed GemBoost of 1.5 reads
        // "1.50% chance of a gem per tap."
        gemBonus.text = castle.GetGemBonus().ToString("N2") + "% chance of a gem per tap.";
        goldBonus.text = castle.GetGoldBonus().ToString("N2") + "% chance of x50 gold per tap.";
        combatBonus.text = castle.GetCombatBonus().ToString("N2") + "% chance of x5 damage per tap.";


        
    }

    void Start()
    {
        StartCoroutine(UpdateCastleButtons());
    }

    IEnumerator UpdateCastleButtons()
    {
        yield return new WaitForSeconds(0.5f);

        // Affordability is rechecked only while the panel is shown, but the coroutine keeps
        // restarting either way.
        if (panel.gameObject.activeSelf)
        {
                UpdateTheButtons();
        }

        StartCoroutine(UpdateCastleButtons());
    }




    void UpdateTheButtons()
    {
        // At the top level the button is left in whatever state it last had.
        if (GetGameManager().GetCastleLevel() < upgradeIcons.Length)
        {
            if (GetGameManager().GetGemCount() >= GetGameManager().GetCastle().GetCastleUpgrade().castleUpgradeCost)
            {
                upgradeButton.isEnabled = true;

            }
            else
            {
                upgradeButton.isEnabled = false;
            }


        }
    }

    public void ToggleShopPanel()
    {
        if (panelOut)
        {

            // Tweens for 0.4 seconds back to x = -500, keeping y and z.
            TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));

            researchButtonLabel.text = "Upgrade";

            panelOut = false;
        }
        else
        {
            TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(0.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
            researchButtonLabel.text = "Back";
            panelOut = true;
        }
    }
}
