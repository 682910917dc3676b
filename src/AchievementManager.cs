/*
 * Awards statue levels from 0 to 4 when game progress crosses fixed thresholds. It saves them
 * under "Statue" plus the statue type name and turns them into bonus fractions and score points.
 * Each Check method compares live counters from the level and game managers with its thresholds
 * and calls SetStatueLevel, which only raises the saved level and then recomputes the cached total
 * bonus. CheckAchievements runs every check, refreshes the statues and recalculates the score;
 * Start calls it once. The king statue has no saved level and is derived from the others.
 */
using UnityEngine;
using System.Collections;

public class AchievementManager : GameMaster
{
    public Statue[] statues;
    /// <summary>
    /// Cached sum of all statue bonuses; Start computes it from the saved levels.
    /// </summary>
    private float statueBonus;

    /// <summary>
    /// These hold the highest level awarded in this session and start at 0 each load. A Check
    /// method may therefore try to award a tier that is already saved; SetStatueLevel does not
    /// store a lower one.
    /// </summary>
    private int smithLevel;
    private int soldierLevel;
    private int wizardLevel;
    private int merchantLevel;
    private int builderLevel;
    private int mercenaryLevel;
    private int villagerlevel;

    public float GetStatuePoints()
    {
        float points = 0.0f;

        for (int k = 0; k < statues.Length; k++)
        {
            // Levels 1 to 4 add 100, 250, 500 and 1000 points, and any other level adds nothing;
            // statues at levels 1 and 3 give 600.
            switch (GetStatueLevel(statues[k].statueType))
            {
                case 1:
                    points += 100.0f;
                    break;
                case 2:
                    points += 250.0f;
                    break;
                case 3:
                    points += 500.0f;
                    break;
                case 4:
                    points += 1000.0f;
                    break;
            }
        }

        return points;
    }

    IEnumerator ReportAchievements()
    {
        yield return new WaitForSeconds(5f);

        StartCoroutine(ReportAchievements());
    }

    public float GetSmithBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.SmithStatue);

        // Each bonus getter maps its statue's level to a fixed fraction, and unlisted levels,
        // including 0, return 0.
        switch (statueLevel)
        {
            case 1:
                bonus += 0.1f;
                break;
            case 2:
                bonus += 0.15f;
                break;
            case 3:
                bonus += 0.2f;
                break;
            case 4:
                bonus += 0.3f;
                break;
        }

        return bonus;
    }

    public float GetSoldierBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.SoldierStatue);

        switch (statueLevel)
        {
            case 1:
                bonus += 0.15f;
                break;
            case 2:
                bonus += 0.25f;
                break;
            case 3:
                bonus += 0.35f;
                break;
            case 4:
                bonus += 0.5f;
                break;
        }

        return bonus;
    }

    public float GetWizardBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.WizardStatue);

        switch (statueLevel)
        {
            case 1:
                bonus += 0.15f;
                break;
            case 2:
                bonus += 0.2f;
                break;
            case 3:
                bonus += 0.3f;
                break;
            case 4:
                bonus += 0.4f;
                break;
        }

        return bonus;
    }

    public float GetMerchantBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.MerchantStatue);

        switch (statueLevel)
        {
            case 1:
                bonus += 0.2f;
                break;
            case 2:
                bonus += 0.3f;
                break;
            case 3:
                bonus += 0.4f;
                break;
            case 4:
                bonus += 0.5f;
                break;
        }

        return bonus;
    }

    public float GetKingBonus()
    {
        float bonus = 0.0f;

        // The king level is derived by GetKingLevel on every call, so this bonus rises as soon as
        // the weakest tiered statue rises.
        int statueLevel = GetStatueLevel(Statues.KingStatue);

        switch (statueLevel)
        {
            case 1:
                bonus += 0.25f;
                break;
            case 2:
                bonus += 0.45f;
                break;
            case 3:
                bonus += 0.6f;
                break;
            case 4:
                bonus += 0.75f;
                break;
        }

        return bonus;
    }

  public float GetMercenaryBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.MercenaryStatue);

        // The mercenary statue has a single tier, so only level 1 gives 0.1.
        switch (statueLevel)
        {
            case 1:
                bonus += 0.1f;
                break;
        }

        return bonus;
    }

    public float GetVillagerBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.VillagerStatue);

        switch (statueLevel)
        {
            case 1:
                bonus += 0.2f;
                break;
            case 2:
                bonus += 0.3f;
                break;
            case 3:
                bonus += 0.4f;
                break;
            case 4:
                bonus += 0.5f;
                break;
        }

        return bonus;
    }

    public float GetBuilderBonus()
    {
        float bonus = 0.0f;

        int statueLevel = GetStatueLevel(Statues.BuilderStatue);

        // The builder statue also has a single tier, so only level 1 gives 0.1.
        switch (statueLevel)
        {
            case 1:
                bonus += 0.1f;
                break;


        }

        return bonus;
    }

    public void CalculateStatueTotalBonus()
    {
        float totalBonus = 0.0f;
        // Sums all eight getters; smith at level 2 (0.15) plus soldier at level 1 (0.15), with
        // everything else at 0, gives 0.3.
        totalBonus += GetSmithBonus();
        totalBonus += GetSoldierBonus();
        totalBonus += GetWizardBonus();
        totalBonus += GetMerchantBonus();
        totalBonus += GetBuilderBonus();
        totalBonus += GetMercenaryBonus();
        totalBonus += GetVillagerBonus();
        totalBonus += GetKingBonus();

        statueBonus = totalBonus;
    }

    /// <summary>
    /// Returns the cached value without recomputing it.
    /// </summary>
    public float GetStatueTotalBonus()
    {
        return statueBonus;
    }

    public void UpdateStatues()
    {
        for (int k = 0; k < statues.Length; k++)
        {
            statues[k].UpdateStatue();
        }
    }

    public void CheckMerchantAchievement()
    {
        // Tiers are checked from the highest down, and the first match sets the field, which
        // blocks the lower checks. With merchantLevel 0 and coins at or above merchantStatueValue3
        // but below merchantStatueValue4, level 3 is set and levels 2 and 1 are skipped.
        if (merchantLevel < 4 && GetLevelManager().GetCoins() >= merchantStatueValue4)
        {
            merchantLevel = 4;
            SetStatueLevel(Statues.MerchantStatue, 4);
        }
        if (merchantLevel < 3 && GetLevelManager().GetCoins() >= merchantStatueValue3)
        {
            merchantLevel = 3;
            SetStatueLevel(Statues.MerchantStatue, 3);
        }
        if (merchantLevel < 2 && GetLevelManager().GetCoins() >= merchantStatueValue2)
        {
            merchantLevel = 2;
            SetStatueLevel(Statues.MerchantStatue, 2);
        }
        if (merchantLevel < 1 && GetLevelManager().GetCoins() >= merchantStatueValue1)
        {
            merchantLevel = 1;
            SetStatueLevel(Statues.MerchantStatue, 1);
        }
    }

    public void CheckSoldierAchievement()
    {
        // Quest numbers 4, 8, 15 and 25 unlock soldier tiers 1 to 4.
        if (soldierLevel < 4 && GetGameManager().GetQuestNo() >= 25)
        {
            soldierLevel = 4;
            SetStatueLevel(Statues.SoldierStatue, 4);
        }

        if (soldierLevel < 3 && GetGameManager().GetQuestNo() >= 15)
        {
            soldierLevel = 3;
            SetStatueLevel(Statues.SoldierStatue, 3);
        }

        if (soldierLevel < 2 && GetGameManager().GetQuestNo() >= 8)
        {
            soldierLevel = 2;
            SetStatueLevel(Statues.SoldierStatue, 2);
        }

        if (soldierLevel < 1 && GetGameManager().GetQuestNo() >= 4)
        {
          
            soldierLevel = 1;
            SetStatueLevel(Statues.SoldierStatue, 1);
        }
    }

    public void CheckSmithAchievement()
    {
        // Each smith tier needs both soldier power and tap power at 19, 29, 39 or 49 or more, so
        // the lower of the two decides.
        if (smithLevel < 4 && GetLevelManager().GetSoldierPowerLevel() >= 49 && GetLevelManager().GetTapPowerLevel() >= 49)
        {
            smithLevel = 4;
            SetStatueLevel(Statues.SmithStatue, 4);
        }
        if (smithLevel < 3 && GetLevelManager().GetSoldierPowerLevel() >= 39 && GetLevelManager().GetTapPowerLevel() >= 39)
        {
            smithLevel = 3;
            SetStatueLevel(Statues.SmithStatue, 3 );
        }
        if (smithLevel < 2 && GetLevelManager().GetSoldierPowerLevel() >= 29 && GetLevelManager().GetTapPowerLevel() >= 29)
        {
            smithLevel = 2;
            SetStatueLevel(Statues.SmithStatue, 2);
        }
        if (smithLevel < 1 && GetLevelManager().GetSoldierPowerLevel() >= 19 && GetLevelManager().GetTapPowerLevel() >= 19)
        {
            smithLevel = 1;
            SetStatueLevel(Statues.SmithStatue, 1);
        }
    }

    public void CheckMercenaryAchievement()
    {
        // A one-tier award, granted once every building with a mercenary camp reports itself
        // protected. A building list with no camps grants it at once.
        if (mercenaryLevel < 1)
        {
            bool allProtected = true;
            for (int k = 0; k < GetLevelManager().buildingList.Length; k++)
            {
                if (GetLevelManager().buildingList[k].merceneryCamp != null && GetLevelManager().buildingList[k].IsBuildingProtected() == false)
                {
                    allProtected = false;
                }
            }

            if (allProtected)
            {
                mercenaryLevel = 1;
                SetStatueLevel(Statues.MercenaryStatue, 1);
            }
        }


    }

    public void CheckVillagerAchievement()
    {
        // Thresholds 24, 49, 74 and 99 apply to every resource building at once, so the lowest
        // villager level among them decides the tier.
        if (villagerlevel < 4 && CheckVillagers(99))
        {
            villagerlevel = 4;
            SetStatueLevel(Statues.VillagerStatue, 4);
        } 

        if (villagerlevel < 3 && CheckVillagers(74))
        {
            villagerlevel = 3;
            SetStatueLevel(Statues.VillagerStatue, 3);
        }

        if (villagerlevel < 2 && CheckVillagers(49))
        {
            villagerlevel = 2;
            SetStatueLevel(Statues.VillagerStatue, 2);
        }

        if (villagerlevel < 1 && CheckVillagers(24))
        {
            villagerlevel = 1;
            SetStatueLevel(Statues.VillagerStatue, 1);
        }
    }

    /// <summary>
    /// Returns true only if every building with generatesResource has a villager level of at least
    /// the argument. Other buildings are skipped, and an empty list gives true.
    /// </summary>
    public bool CheckVillagers(int villagerLevel)
    {
        bool allAtLevel = true;

        for (int k = 0; k < GetLevelManager().buildingList.Length; k++)
        {
            if (GetLevelManager().buildingList[k].generatesResource && GetLevelManager().buildingList[k].GetVillagerLevel() < villagerLevel)
            {
                allAtLevel = false;
            }
        }

        return allAtLevel;
    }

    public void CheckBuilderAchievement()
    {
        if (builderLevel < 1)
        {
            bool allAtMaxLevel = true;
            for (int k = 0; k < GetLevelManager().buildingList.Length; k++)
            {
                // Every resource-generating building must be at building level 8 or more.
                if (GetLevelManager().buildingList[k].generatesResource && GetLevelManager().buildingList[k].GetBuildingLevel() < 8)
                {
                    allAtMaxLevel = false;
                }
            }

            if (allAtMaxLevel)
            {
                builderLevel = 1;
                SetStatueLevel(Statues.BuilderStatue, 1);
            }
        }


    }

    public int GetKingLevel()
    {
        // Starts at 4, the top tier, and takes the minimum over the tiered statues. Levels 3, 2,
        // 4, 4 and 3, with builder and mercenary at 1, give a king level of 2.
        int lowest = 4;

        for (int k = 0; k < statues.Length; k++)
        {
            if (statues[k].statueType != Statues.KingStatue && statues[k].statueType != Statues.BuilderStatue && statues[k].statueType != Statues.MercenaryStatue)
            {
                lowest = Mathf.Min(lowest, GetStatueLevel(statues[k].statueType));
            }

            // Builder and mercenary can only force the result to 0; at level 1 they do not cap it.
            if (statues[k].statueType == Statues.BuilderStatue || statues[k].statueType == Statues.MercenaryStatue)
            {
                if(GetStatueLevel(statues[k].statueType) == 0)
                {
                    lowest = 0;
                }
            }
        }

        return lowest;
    }

    public void CheckWizardAchievement()
    {
        // Wizard tiers need both tap gold and villager gold levels, paired as 19/19, 29/24, 39/29
        // and 49/34.
        if (wizardLevel < 4 && GetLevelManager().GetTapGoldLevel() >= 49 && GetLevelManager().GetVillagerGoldLevel() >= 34)
        {
            wizardLevel = 4;
            SetStatueLevel(Statues.WizardStatue, 4);
        }
        if (wizardLevel < 3 && GetLevelManager().GetTapGoldLevel() >= 39 && GetLevelManager().GetVillagerGoldLevel() >= 29)
        {
            wizardLevel = 3;
            SetStatueLevel(Statues.WizardStatue, 3);
        }
        if (wizardLevel < 2 && GetLevelManager().GetTapGoldLevel() >= 29 && GetLevelManager().GetVillagerGoldLevel() >= 24)
        {
            wizardLevel = 2;
            SetStatueLevel(Statues.WizardStatue, 2);
        }
        if (wizardLevel < 1 && GetLevelManager().GetTapGoldLevel() >= 19 && GetLevelManager().GetVillagerGoldLevel() >= 19)
        {
            wizardLevel = 1;
            SetStatueLevel(Statues.WizardStatue, 1);
        }
    }

    public void CheckAchievements()
    {
        CheckSoldierAchievement();
        CheckSmithAchievement();
        CheckWizardAchievement();
        CheckMerchantAchievement();
        CheckBuilderAchievement();
        CheckMercenaryAchievement();
        CheckVillagerAchievement();

        // Statues and the score are refreshed after all the checks, so they reflect every level
        // awarded in this pass.
        UpdateStatues();
        GetLevelManager().CalculateScore();
    }

    void Start()
    {
        CalculateStatueTotalBonus();
        CheckAchievements();
        StartCoroutine(ReportAchievements());
    }

    public int GetStatueLevel(Statues newStatue)
    {
        // The king level is always computed, never read from save data.
        if (newStatue == Statues.KingStatue)
        {
            return GetKingLevel();
        }

        return GetGameManager().GetSaveData("Statue" + newStatue);
    }

    public void SetStatueLevel(Statues newStatue,int level)
    {
        // A level is written only if it is not below the saved one, so saved levels never drop; an
        // equal level is rewritten and still refreshes the statue panel.
        if (level >= GetGameManager().GetSaveData("Statue" + newStatue))
        {
            GetGameManager().SaveData("Statue" + newStatue, level);
            GetUIManager().statueUI.UpdatePanel();
        }

        // The total bonus is recomputed even when nothing was saved.
        CalculateStatueTotalBonus();
    }
}
