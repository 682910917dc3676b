/*
 * Fills a two-stage merchant dialog. UpdatePanel shows the offer on the pre panel, and
 * ShowSecondaryPanel swaps to the post panel with the result. Both branch the same way, on whether
 * the merchant's reward is gold or a rise in the per-tap gold bonus.
 */
using UnityEngine;

public class MerchantUI : UIMaster 
{
    public Transform prePanel;
    public UILabel preTitle;
    public UILabel preDesc;
    public Transform postPanel;
    public UILabel postTitle;
    public UILabel postDesc;

    public override void UpdatePanel()
    {
        prePanel.gameObject.SetActive(true);
        postPanel.gameObject.SetActive(false);

        if (GetGameManager().IsMerchantRewardCoins())
        {
            preTitle.text = "A Bounty";
            preDesc.text = "My liege! I've found a locked chest. Watch a video to gain +" + ConvertNumberToNiceNumber(GetLevelManager().GetMerchantGold()) + " gold.";
        }
        else
        {
            preTitle.text = "Merchant Lvl " + (GetLevelManager().GetMerchantLevel() + 1);
            // The modifier for the next level is turned into a percentage: a modifier of 1.25 is
            // shown as "+25%".
            preDesc.text = "My King. Watch a video to increase my gold bonus to +" + ((GetLevelManager().GetMerchantModifier(GetLevelManager().GetMerchantLevel() + 1) - 1) * 100).ToString("N0") + "% per tap.";
        }
    }

    public void ShowSecondaryPanel()
    {
        prePanel.gameObject.SetActive(false);
        postPanel.gameObject.SetActive(true);
        postTitle.text = "Congrats";
        if (GetGameManager().IsMerchantRewardCoins())
        {
            postDesc.text = "My king. You've gained +" + ConvertNumberToNiceNumber(GetLevelManager().GetMerchantGold()) + " gold. I'm sure you'll put it to good use.";
        } else
        {
            // This reads the modifier at the current level, not level + 1, so it matches the offer
            // only if the level was raised before this is called.
            postDesc.text = "Your grace, I've been studying. I'll start earning +" + ((GetLevelManager().GetMerchantModifier(GetLevelManager().GetMerchantLevel()) - 1) * 100).ToString("N0") + "% per tap.";
        }
    }
}
