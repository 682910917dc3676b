/*
 * Shows the tap-gold and villager-gold research upgrades with their current multiplier, cost and
 * the gain from the next level. Each buy button is enabled only while coins cover its cost. A
 * coroutine restarts itself to recheck both buttons every half second. The slide-out shop panel
 * moves between x = -500 and x = 0, with panelOut tracking which side it is on.
 */
using UnityEngine;
using System.Collections;

public class AlchemyUI : UIMaster
{
    public Transform shopPanel;

    public UIButton tapGoldButton;
    public UILabel tapGoldLevelLabel;
    public UILabel tapGoldCostLabel;
    public UILabel tapGoldDescLabel;

    public UIButton villagerGoldButton;
    public UILabel villagerGoldLevelLabel;
    public UILabel villagerGoldCostLabel;
    public UILabel villagerGoldDescLabel;

    public UILabel researchButtonLabel;

    public bool panelOut;

    public override void HideUI()
    {
        panel.gameObject.SetActive(false);
        panelOut = false;
        researchButtonLabel.text = "Research";
        shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
    }

    public override void ShowUI()
    {
        panel.gameObject.SetActive(true);
        // Labels are refreshed before the panel is reset to its closed position.
        UpdatePanel();
        panelOut = false;
        researchButtonLabel.text = "Research";
        shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
    }

    public override void UpdatePanel()
    {
        // The stored level is shown plus one and the multiplier as a percentage; stored level 0
        // with GetTapGold returning 1.5 reads "Level 1 - 150% Gold".
        tapGoldLevelLabel.text = "Level " + (GetLevelManager().GetTapGoldLevel() + 1).ToString("N0") + " - " + (GetLevelManager().GetTapGold(GetLevelManager().GetTapGoldLevel()) * 100).ToString("N0") + "% Gold";
        tapGoldCostLabel.text = ConvertNumberToNiceNumber(GetLevelManager().GetTapGoldCost(),true);
        // The stated gain is the next level's percentage minus the current one; 1.5 now and 1.75
        // next gives "25% more gold per tap!".
        tapGoldDescLabel.text = "Upgrade to earn " + ((GetLevelManager().GetTapGold(GetLevelManager().GetTapGoldLevel() + 1) * 100) - GetLevelManager().GetTapGold(GetLevelManager().GetTapGoldLevel()) * 100).ToString("N0") + "% more gold per tap!";

        villagerGoldLevelLabel.text = "Level " + (GetLevelManager().GetVillagerGoldLevel() + 1).ToString("N0") + " - " + (GetLevelManager().GetVillagerGold(GetLevelManager().GetVillagerGoldLevel()) * 100).ToString("N0") + "% Gold";
        villagerGoldCostLabel.text = ConvertNumberToNiceNumber(GetLevelManager().GetVillagerGoldCost(),true);
        villagerGoldDescLabel.text = "Upgrade villagers so they earn " + ((GetLevelManager().GetVillagerGold(GetLevelManager().GetVillagerGoldLevel() + 1) * 100) - GetLevelManager().GetVillagerGold(GetLevelManager().GetVillagerGoldLevel()) * 100).ToString("N0") + "% more gold!";

        UpdateTheButtons();
    }

    void Start()
    {
        StartCoroutine(UpdateAlchemyButtons());
    }

    IEnumerator UpdateAlchemyButtons()
    {
        yield return new WaitForSeconds(0.5f);

        // This recheck runs whether or not the panel is active.
        UpdateTheButtons();

        StartCoroutine(UpdateAlchemyButtons());
    }




    void UpdateTheButtons()
    {
        if (GetLevelManager().GetCoins() >= GetLevelManager().GetTapGoldCost())
        {
            tapGoldButton.isEnabled = true;
           
        }
        else
        {
            tapGoldButton.isEnabled = false;
        }

        // Each button is judged against its own cost, so one can be enabled while the other is
        // not.
        if (GetLevelManager().GetCoins() >= GetLevelManager().GetVillagerGoldCost())
        {
            villagerGoldButton.isEnabled = true;

        }
        else
        {
            villagerGoldButton.isEnabled = false;
        }
    }

    public void ToggleShopPanel()
    {
        if (panelOut)
        {

            TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
            researchButtonLabel.text = "Research";
            panelOut = false;
        }
        else
        {
            // Tweens for 0.4 seconds to x = 0, and the toggle reads "Back" until the panel is
            // closed again.
            TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(0.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
            researchButtonLabel.text = "Back";
            panelOut = true;
        }
    }
}
