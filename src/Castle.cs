/*
 * Tracks castle upgrades as a level-ordered array in which the first GetCastleLevel() entries
 * count as bought. UpgradeCastle spends gems, raises the saved level and refreshes the castle UI.
 * It then re-runs UpdateCastle, so the shown upgrades and the GetBonus totals both follow that
 * same level.
 */
using UnityEngine;

public class Castle :GameMaster {

    public CastleUpgrade[] castleUpgrades;

	// Use this for initialization
	void Start () {
        UpdateCastle();
	}

    public void UpdateCastle()
    {
        // The level is the count of bought tiers; level 2 activates entries 0 and 1 and hides the
        // rest.
        int castleLevel = GetGameManager().GetCastleLevel();
        for (int k = 0; k < castleUpgrades.Length; k++)
        {
            if(castleLevel > k)
            {
                castleUpgrades[k].gameObject.SetActive(true);
            }
            else
            {
                castleUpgrades[k].gameObject.SetActive(false);
            }
        }
    }

    public CastleUpgrade GetCastleUpgrade()
    {
        // The entry whose index equals the level is the next tier to buy.
        return castleUpgrades[GetGameManager().GetCastleLevel()];
    }

    public void UpgradeCastle()
    {
        CastleUpgrade upgrade = GetCastleUpgrade();

        // The purchase stops with nothing changed if the gems would go negative; for example, 30
        // gems against a cost of 40 returns here.
        if (GetGameManager().GetGemCount() - upgrade.castleUpgradeCost >= 0.0)
        {
            GetGameManager().SetGemCount(GetGameManager().GetGemCount() - (int)upgrade.castleUpgradeCost);
        }
        else
        {
            return;
        }

        GetGameManager().SetCastleLevel(GetGameManager().GetCastleLevel() + 1);
        GetGameManager().LogCastleLevel();

        GetUIManager().castleUI.UpdatePanel();
        // Flips the shop panel's slide state after the labels have been filled for the next tier.
        GetUIManager().castleUI.ToggleShopPanel();
        UpdateCastle();
    }

 

    public float GetCombatBonus()
    {
        return GetBonus(BonusType.CombatBoost);
    }

    public float GetGoldBonus()
    {
        return GetBonus(BonusType.GoldBoost);
    }

    public float GetGemBonus()
    {
        return GetBonus(BonusType.GemBoost);
    }


    public float GetBonus(BonusType newBonusType)
    {
        float total = 0;

        for (int k = 0; k < castleUpgrades.Length; k++)
        {
            // Only bought tiers count; at level 3, GoldBoost values of 0.5 at index 0 and 1.0 at
            // index 4 give a total of 0.5.
            if (GetGameManager().GetCastleLevel() > k)
            {
                if (castleUpgrades[k].bonusType == newBonusType)
                {
                    total += castleUpgrades[k].bonusValue;
                }
            }
        }

        return total;
    }
}
