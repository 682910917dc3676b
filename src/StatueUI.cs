/*
 * The statues panel. Its slide-out info panel (x = -500 closed, x = 0 open) shows one statue of
 * the achievement manager at a time: its title, text and level. While the info panel is out the
 * camera looks at that statue, and the left/right buttons cycle through the statues; closing or
 * hiding the panel moves the camera back to the building.
 */
using UnityEngine;
using System.Collections;

public class StatueUI : UIMaster
{
	public Transform shopPanel;

	public UILabel statueTitleLabel;
	public UILabel statueTextLabel;
	public UILabel statueLevelLabel;

	public UILabel researchButtonLabel;

	public bool panelOut;

	private int statueNumber;

	public override void HideUI()
	{
		panel.gameObject.SetActive(false);
		if (panelOut)
		{
			GetLevelManager().MoveCameraBackAtStatues();
		}
		panelOut = false;
		researchButtonLabel.text = "Info";
		shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}

	public override void ShowUI()
	{
		panel.gameObject.SetActive(true);
		UpdatePanel();
		panelOut = false;
		researchButtonLabel.text = "Info";
		shopPanel.localPosition = new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z);
	}

	public override void UpdatePanel()
	{
		Statue statue = GetAchievementManager().statues[statueNumber];

		statueTitleLabel.text = statue.GetStatueTitle();
		statueTextLabel.text = statue.GetStatueText();

		if (statue.IsMaxStatue())
		{
			statueLevelLabel.text = "Max Level";
		}
		else
		{
			statueLevelLabel.text = "Level " + GetAchievementManager().GetStatueLevel(statue.statueType).ToString("N0");
		}
	}

	public void ChangeStatueNumber(int amount)
	{
		statueNumber += amount;

		if (statueNumber >= GetAchievementManager().statues.Length)
		{
			statueNumber = 0;
		}
		else if (statueNumber < 0)
		{
			statueNumber = GetAchievementManager().statues.Length - 1;
		}

		UpdatePanel();

		if (panelOut)
		{
			MoveCameraToStatue();
		}
	}

	void MoveCameraToStatue()
	{
		TweenPosition.Begin(GetGameManager().cameraController.cameraRoot.gameObject, 0.5f, GetAchievementManager().statues[statueNumber].GetStatuePosition());
	}

	public void ToggleShopPanel()
	{
		if (panelOut)
		{
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Info";
			panelOut = false;
			GetLevelManager().MoveCameraBackAtStatues();
		}
		else
		{
			TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(0.0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
			researchButtonLabel.text = "Back";
			panelOut = true;
			UpdatePanel();
			MoveCameraToStatue();
		}
	}
}
