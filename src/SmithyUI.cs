/*
 * The blacksmith's research panel: tap power and soldier power upgrades with their current level,
 * cost and the gain from the next level. Each buy button is enabled only while coins cover its
 * cost, rechecked every half second. The slide-out shop panel moves between x = -500 and x = 0.
 */
using UnityEngine;
using System.Collections;

public class SmithyUI : UIMaster
{
	public Transform shopPanel;

	public UIButton tapPowerButton;
	public UILabel tapPowerLevelLabel;
	public UILabel tapPowerCostLabel;
	public UILabel tapPowerDescLabel;

	public UIButton soldierPowerButton;
	public UILabel soldierPowerLevelLabel;
	public UILabel soldierPowerCostLabel;
	public UILabel soldierPowerDescLabel;

	public UILabel researchButtonLabel;

	/// <summary>
	/// ShowUI and HideUI reset this flag to false and snap the shop panel to -500 at once, so the
	/// panel always opens closed.
	/// </summary>
	public bool panelOut;

	public override void HideUI()
	{
		panel.gameObject.SetActive(false);
		panelOut = false;
		researchButtonLabel.text = "Research";
		// The snap to -500 uses no tween, so the panel is already parked off screen when it is
		// next shown.
		shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}

	public override void ShowUI()
	{
		panel.gameObject.SetActive(true);
		UpdatePanel();
		panelOut = false;
		researchButtonLabel.text = "Research";
		shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}

	public override void UpdatePanel()
	{
		// The shown level is the stored level plus one, so stored level 0 reads "Level 1". Power
		// is shown as a percentage: 1.5 reads "150% Damage".
		tapPowerLevelLabel.text = "Level " + (GetLevelManager().GetTapPowerLevel() + 1).ToString("N0") + " - " + (GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel()) * 100).ToString("N0") + "% Damage";
		tapPowerCostLabel.text = ConvertNumberToNiceNumber(GetLevelManager().GetTapPowerCost(), true);
		// The gain is the next level's power minus the current one, times 100. Going from 1.5 to
		// 1.75 gives "25% more damage per tap".
		tapPowerDescLabel.text = "Upgrade to do " + ((GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel() + 1) * 100) - GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel()) * 100).ToString("N0") + "% more damage per tap!";

		soldierPowerLevelLabel.text = "Level " + (GetLevelManager().GetSoldierPowerLevel() + 1).ToString("N0") + " - " + (GetLevelManager().GetSoldierPower(GetLevelManager().GetSoldierPowerLevel()) * 100).ToString("N0") + "% Damage";
		soldierPowerCostLabel.text = ConvertNumberToNiceNumber(GetLevelManager().GetSoldierPowerCost(), true);
		soldierPowerDescLabel.text = "Upgrade soldiers so they do " + ((GetLevelManager().GetSoldierPower(GetLevelManager().GetSoldierPowerLevel() + 1) * 100) - GetLevelManager().GetSoldierPower(GetLevelManager().GetSoldierPowerLevel()) * 100).ToString("N0") + "% more damage!";

		UpdateTheButtons();
	}

	void Start()
	{
		// The loop starts once here. Each pass waits half a second, rechecks the buttons and
		// starts the next pass.
		StartCoroutine(UpdateSmithyButtons());
	}

	IEnumerator UpdateSmithyButtons()
	{
		yield return new WaitForSeconds(0.5f);

		UpdateTheButtons();

		StartCoroutine(UpdateSmithyButtons());
	}

	void UpdateTheButtons()
	{
		// Coins equal to the cost are enough to enable the button.
		if (GetLevelManager().GetCoins() >= GetLevelManager().GetTapPowerCost())
		{
			tapPowerButton.isEnabled = true;
		}
		else
		{
			tapPowerButton.isEnabled = false;
		}

		if (GetLevelManager().GetCoins() >= GetLevelManager().GetSoldierPowerCost())
		{
			soldierPowerButton.isEnabled = true;
		}
		else
		{
			soldierPowerButton.isEnabled = false;
		}
	}

	public void ToggleShopPanel()
	{
		if (panelOut)
		{
			// Only x moves, with y and z kept. Parked at -500, the panel's buttons count as not
			// shown.
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Research";
			panelOut = false;
		}
		else
		{
			// The panel tweens over 0.4 s, and the toggle's label turns to "Back" while it is out.
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(0.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Back";
			panelOut = true;
		}
	}
}
