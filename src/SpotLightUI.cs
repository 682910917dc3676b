/*
 * The monastery's panel: the spotlight power upgrade with its current gold per tap, cost and the
 * gain from the next level, the building under the spotlight and the seconds until it moves. The
 * buy button is enabled only while coins cover the cost, rechecked every half second. The
 * slide-out shop panel moves between x = -500 and x = 0.
 */
using UnityEngine;
using System.Collections;

public class SpotLightUI : UIMaster
{
	public Transform shopPanel;

	public UIButton spotLightButton;
	public UILabel spotLightLevelLabel;
	public UILabel spotLightCostLabel;
	public UILabel spotLightDescLabel;

	public UILabel spotLightBuildingLabel;
	public UILabel spotLightTimeLabel;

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
		UpdatePanel();
		panelOut = false;
		researchButtonLabel.text = "Research";
		shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}

	public override void UpdatePanel()
	{
		// The shown level is the stored level plus one. The power is gold per tap, not a
		// percentage.
		spotLightLevelLabel.text = "Level " + (GetLevelManager().GetSpotLightLevel() + 1).ToString("N0") + " - " + ConvertNumberToNiceNumber(GetLevelManager().GetSpotLightPower(GetLevelManager().GetSpotLightLevel()), false) + " Gold per tap";
		spotLightCostLabel.text = ConvertNumberToNiceNumber(GetLevelManager().GetSpotLightCost(), true);
		// The gain is the next level's power minus the current level's power.
		spotLightDescLabel.text = "Upgrade to earn " + ConvertNumberToNiceNumber(GetLevelManager().GetSpotLightPower(GetLevelManager().GetSpotLightLevel() + 1) - GetLevelManager().GetSpotLightPower(GetLevelManager().GetSpotLightLevel()), false) + " more gold per tap at the building in the spotlight!";

		// These two refreshes are public, so the building and time labels can also be updated on
		// their own.
		UpdateSpotLightBuilding();
		UpdateSpotLightTime();
		UpdateTheButtons();
	}

	public void UpdateSpotLightBuilding()
	{
		// With no spotlight building, the label says so and the time label is emptied.
		if (GetLevelManager().GetActiveSpotLightBuilding() != null)
		{
			spotLightBuildingLabel.text = "The spotlight is on the " + GetLevelManager().GetActiveSpotLightBuilding().buildingName;
		}
		else
		{
			spotLightBuildingLabel.text = "The spotlight is on no building yet";
		}
	}

	public void UpdateSpotLightTime()
	{
		if (GetLevelManager().GetActiveSpotLightBuilding() != null)
		{
			// The remaining count is shown as whole seconds.
			spotLightTimeLabel.text = "It moves in " + GetLevelManager().GetSpotLightCount().ToString("N0") + " seconds";
		}
		else
		{
			spotLightTimeLabel.text = string.Empty;
		}
	}

	void Start()
	{
		// The loop starts once here. Each pass waits half a second and starts the next.
		StartCoroutine(UpdateSpotLightButtons());
	}

	IEnumerator UpdateSpotLightButtons()
	{
		yield return new WaitForSeconds(0.5f);

		// The loop rechecks only the buy button. The building and time labels change only through
		// UpdatePanel or their own methods.
		UpdateTheButtons();

		StartCoroutine(UpdateSpotLightButtons());
	}

	void UpdateTheButtons()
	{
		// Coins equal to the cost are enough to enable the button.
		if (GetLevelManager().GetCoins() >= GetLevelManager().GetSpotLightCost())
		{
			spotLightButton.isEnabled = true;
		}
		else
		{
			spotLightButton.isEnabled = false;
		}
	}

	public void ToggleShopPanel()
	{
		if (panelOut)
		{
			// Only x moves, between -500 and 0, over 0.4 s.
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Research";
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
