/*
 * Runs a battle between the player's soldiers and this camp's mercenaries. Taps lower the camp's
 * health, sometimes with a random crit, and health at or below zero starts a victory sequence; a
 * failed attack starts a defeat sequence instead. The soldier count lives in the game manager's
 * save data under the building id plus "Soldiers", so every GetSoldierNumber call reads it fresh
 * and UpdateMerceneryCamp shows only that many soldiers. Awake records each soldier's start
 * position by index, and both end-of-battle coroutines restore soldiers from that list, so the
 * soldiers array and soldierPositions must stay in the same order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MerceneryCamp : GameMaster
{
    public BuildingObject building;

    public Soldier[] soldiers;
    /// <summary>
    /// Price of the first soldier; GetSoldierCost multiplies it by 1.5 for each soldier already
    /// owned.
    /// </summary>
    public double soldierCost;
    public Transform[] merceneries;

    /// <summary>
    /// Copied into health by SetCampInitialHealth.
    /// </summary>
    public double maxHealth;
    /// <summary>
    /// Lowered by AttackCamp and SoldierDamage; victory fires once it reaches zero or below.
    /// </summary>
    private double health;

    private HUDText hudText;
    private int tapsInBattle;

    void Awake()
    {
        for (int i = 0; i < soldiers.Length; i++)
        {
            // Recorded before any battle movement so KillSoldiers and KillMerceneries can put
            // soldier i back at index i.
            soldierPositions.Add(soldiers[i].transform.position);
            soldiers[i].InitializeSoldier(building);
        }
    }

    void Start()
    {
        // Floating damage numbers from AttackCamp are added through this HUD text.
        hudText = GetHudTextManager().AddCoinText(transform).GetComponent<HUDText>();
    }

    public void SetCampInitialHealth()
    {
        SetHealth(GetMaxHealth());
    }

    public double GetSoldierDamage()
    {
        // 1000 times the soldier power at the current soldier power level.
        return 1000f * GetLevelManager().GetSoldierPower(GetLevelManager().GetSoldierPowerLevel());
    }

    public void SoldierDamage()
    {
        SetHealth(GetHealth() - GetSoldierDamage());

        // Health may overshoot below zero, so the check uses <= rather than equality.
        if (GetHealth() <= 0)
        {
            Victory();
        }
    }

    public void AttackCamp()
    {
        // When attacking is not allowed, a tap does nothing: no damage, sound, counter or victory
        // check.
        if (GetLevelManager().CanAttack())
        {
            // Determine Random Crit
            float critNumber = Random.Range(0.0f, 100.0f);
            // If less than Castle's crit chance x critpower, do a crit
            float critPower = 1f;
            bool isCrit = false;

            // A crit happens when the castle's combat bonus exceeds a random 0 to 100 roll, so a
            // bonus of 20 crits on roughly one tap in five.
            if (GetGameManager().GetCastle().GetCombatBonus() > critNumber)
            {
                critPower = 5f;
                isCrit = true;
            }
            // Damage is tap power times 250 times critPower; a tap power of 4 deals 1000, or 5000
            // on a crit.
            SetHealth(GetHealth() - GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel()) * 250 * critPower);

            if (isCrit)
            {
                // Both branches show the same damage figure; only the colour differs, magenta for
                // crits and red otherwise.
                hudText.Add("-" + ConvertNumberToNiceNumber(GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel()) * 250 * critPower), Color.magenta, 1f);
            } else
            {
                hudText.Add("-" + ConvertNumberToNiceNumber(GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel()) * 250 * critPower), Color.red, 1f);
            }

            GetSoundManager().PlayAttackSound();
            tapsInBattle++;

            if (GetHealth() <= 0)
            {
                Victory();
            }
        }
    }

    public void MoveSoldiersToPosition()
    {
        // Soldier i is paired with mercenary i, and only the first GetSoldierNumber soldiers walk
        // out.
        for (int i = 0; i < merceneries.Length; i++)
        {
            if (i < GetSoldierNumber())
            {
                soldiers[i].transform.LookAt(merceneries[i].forward * 3f + merceneries[i].position);
                // Walks the soldier for 2 seconds to a point three units in front of its
                // mercenary.
                TweenPosition.Begin(soldiers[i].gameObject, 2f, merceneries[i].forward * 3f + merceneries[i].localPosition);
                soldiers[i].transform.GetComponent<Animation>().Play("micro_walk");
            }
        }
        // TurnToFace waits 2 seconds, the same as the walk tween, before switching to combat idle.
        StartCoroutine(TurnToFace());
    }

    IEnumerator TurnToFace()
    {
        yield return new WaitForSeconds(2f);


        for (int i = 0; i < merceneries.Length; i++)
        {
            merceneries[i].GetComponent<Animation>().Play("micro_idle_combat");
            // Every mercenary goes to combat idle, but only a mercenary paired with an owned
            // soldier turns to face it.
            if (i < soldiers.Length)
            {
                soldiers[i].GetComponent<Animation>().Play("micro_idle_combat");
                soldiers[i].transform.LookAt(merceneries[i].position);
                if (i < GetSoldierNumber())
                {
                    merceneries[i].LookAt(soldiers[i].transform.position);
                }
            }
        }
    }

    public void StartBattle()
    {
        for (int i = 0; i < soldiers.Length; i++)
        {
            // Decide Animation
            int animationNumber = Random.Range(0, 3) + 1;
            soldiers[i].GetComponent<Animation>().Play("micro_attack0" + animationNumber);
            // Only attack animation 3 passes true to PlayDamageSound.
            if (animationNumber == 3)
            {
                soldiers[i].PlayDamageSound(true);
            } else
            {
                soldiers[i].PlayDamageSound(false);
            }
            // Rolled again so the mercenary's attack animation is chosen independently of the
            // soldier's.
            animationNumber = Random.Range(0, 3) + 1;

            if (i < GetSoldierNumber())
            {
                merceneries[i].GetComponent<Animation>().Play("micro_attack0" + animationNumber);
            }
        }

    }

    public void FailedAttack()
    {
        // Defeat loses every soldier by saving a count of zero before the death sequence.
        SetSoldierNumber(0);
        StartCoroutine(KillSoldiers());
    }

    IEnumerator KillSoldiers()
    {
        yield return new WaitForSeconds(1f);

        GetUIManager().coreUI.UpdateFightCountDown("");

        for (int i = 0; i < merceneries.Length; i++)
        {
            // A random pause of up to half a second per pair keeps the deaths from landing at
            // once.
            yield return new WaitForSeconds(Random.Range(0f, 0.5f));
            merceneries[i].GetComponent<Animation>().Play("micro_idle_combat");
            if (i < soldiers.Length)
            {
                soldiers[i].GetComponent<Animation>().Play("micro_death02");
                // Inactive soldiers still get the death animation call, but only active ones play
                // a death sound.
                if (soldiers[i].isActiveAndEnabled)
                {
                    GetSoundManager().PlayDeadSound();
                }
            }
        }
        GetSoundManager().PlayBattleSounds(5);
        GetUIManager().coreUI.UpdateFightCountDown("DEFEAT");
        
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < soldiers.Length; i++)
        {

            // Restores each soldier to the position recorded in Awake.
            soldiers[i].transform.position = soldierPositions[i];
        }

        // With the count now zero, this hides every soldier.
        UpdateMerceneryCamp();

        yield return new WaitForSeconds(1f);
        GetUIManager().coreUI.UpdateFightCountDown("");

        yield return new WaitForSeconds(0.5f);

        // Fight mode ends only after the whole defeat sequence has played.
        GetLevelManager().ChangeFightMode(false);
    }

    public void Victory()
    {
        // Runs before the coroutine starts, so attacking is switched off for the whole victory
        // sequence.
        GetLevelManager().SetAttack(false);

        StartCoroutine(KillMerceneries());
    }

    IEnumerator KillMerceneries()
    {
        GetUIManager().coreUI.UpdateFightCountDown("");

        for (int i = 0; i < merceneries.Length; i++)
        {
            // The same random stagger as the defeat sequence, applied to the mercenaries' deaths.
            yield return new WaitForSeconds(Random.Range(0f, 0.5f));
            merceneries[i].GetComponent<Animation>().Play("micro_death02");
            GetSoundManager().PlayDeadSound();
            if (i < soldiers.Length)
            {
                soldiers[i].GetComponent<Animation>().Play("micro_idle_combat");
            }

        }

        GetSoundManager().PlayVictorySound();
        GetSoundManager().PlayBattleSounds(4);
        GetUIManager().coreUI.UpdateFightCountDown("VICTORY");
        yield return new WaitForSeconds(1.5f);

        // Winning also clears the soldier count, then protection is removed and the camp
        // refreshed.
        SetSoldierNumber(0);
        building.RemoveProtection();
        UpdateMerceneryCamp();
        GetGameManager().LogMerceneriesKilled();

        yield return new WaitForSeconds(0.5f);

        GetUIManager().coreUI.UpdateFightCountDown("");
        yield return new WaitForSeconds(0.5f);

        GetLevelManager().ChangeFightMode(false);
        // Refreshed again after leaving fight mode.
        UpdateMerceneryCamp();

        for (int i = 0; i < soldiers.Length; i++)
        {

            // Soldiers return to their Awake positions last, after fight mode has ended.
            soldiers[i].transform.position = soldierPositions[i];
        }
    }

    public void SetHealth(double amount)
    {
        health = amount;
    }

    public double GetMaxHealth()
    {
        return maxHealth;
    }

    public double GetHealth()
    {
        return health;
    }

    public bool MaxNumberOfSoldiers()
    {
        // True once every soldier slot is filled.
        if (GetSoldierNumber() == soldiers.Length)
        {
            return true;
        }

        return false;
    }

    public void IncreaseSoldierNumber()
    {
        if (!MaxNumberOfSoldiers())
        {
            // Check if player has enough coins
            if (GetLevelManager().GetCoins() - GetSoldierCost() >= 0)
            {
                // The cost is read before the count is raised, so a buyer who owns n soldiers pays
                // the price for owning n.
                GetLevelManager().BuyObject(GetSoldierCost());
                GetGameManager().SaveData(building.buildingId + "Soldiers", GetSoldierNumber() + 1);
                UpdateMerceneryCamp();

                GetUIManager().coreUI.UpdateInfoPanel(3);
                GetUIManager().coreUI.UpdatePanel();
            }
        }
    }

    public void SetSoldierNumber(int amount)
    {
        GetGameManager().SaveData(building.buildingId + "Soldiers", amount);
    }

    public int GetSoldierNumber()
    {
        return GetGameManager().GetSaveData(building.buildingId + "Soldiers");
    }

    public void UpdateMerceneryCamp()
    {
        for (int i = 0; i < soldiers.Length; i++)
        {
            // Soldiers below the saved count are shown and reinitialized; the rest are hidden.
            if (i < GetSoldierNumber())
            {
                soldiers[i].gameObject.SetActive(true);
                soldiers[i].InitializeSoldier(building);
            } else
            {
                soldiers[i].gameObject.SetActive(false);
            }
        }

        // A protected building hides all mercenaries; ResetMerceneries is the shown way to show
        // them again.
        if (building.IsBuildingProtected())
        {
            for (int i = 0; i < merceneries.Length; ++i) {
                merceneries[i].gameObject.SetActive(false);
            }
        }
    }

    public void ResetMerceneries()
    {
        for (int i = 0; i < merceneries.Length; ++i)
        {
            merceneries[i].gameObject.SetActive(true);
        }
    }

    public double GetSoldierCost()
    {
        double cost = soldierCost;

        // Compounds the price: with soldierCost 100 and two soldiers owned, 100 → 150 → 225.
        for (int i = 0; i < GetSoldierNumber(); i++)
        {
            cost = cost * 1.5f;
        }

        return cost;
    }

    /// <summary>
    /// Filled in Awake with one entry per soldier, in array order.
    /// </summary>
    private List<Vector3> soldierPositions = new List<Vector3>();
}
