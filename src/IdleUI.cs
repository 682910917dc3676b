/*
 * Toggles the idle panel; showing it refreshes the label to read the idle gold pool as "+N gold".
 */
using UnityEngine;

public class IdleUI : UIMaster {

	public UILabel goldGainedLabel;

	public override void HideUI()
	{
		panel.gameObject.SetActive(false);
	}
	public override void ShowUI()
	{
		panel.gameObject.SetActive(true);
		UpdatePanel();
	}

	public override void UpdatePanel()
	{
		goldGainedLabel.text = "+"+ConvertNumberToNiceNumber(GetGameManager().GetIdleGoldPool(), false)+" gold";		
	}
}
