/*
 * Runs one quest as an ordered series of stages. It spawns the party, then steps through the stage
 * objects in questStages, picking what to do by which stage component each one carries: message,
 * battle, reward, upgrade, stranger or join party. Three lists hold the live party, enemies and
 * strangers, and index 0 of the party and enemy lists is the one who fights. Coroutines time the
 * walking and camera moves, then either show a message or call IncreaseQuestStep.
 * IncreaseQuestStep moves to the next stage once questStepComplete is set; otherwise it runs the
 * current stage's pending action. Tap attacks hit the front enemy, deaths pop the front of a list,
 * and ability currency earned while fighting pays for teleport swaps that change who stands at the
 * front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quest : GameMaster
{
    /// <summary>
    /// Currency cost of one foe swap, and the divisor for foe progress, so 10 currency reads as
    /// 0.4.
    /// </summary>
    private const int foeTeleportTarget = 25;
    /// <summary>
    /// Currency cost of one guard swap and the cap at which AbilitiesTimer stops adding currency.
    /// At 25 currency guard progress is 0.5, yet that is already enough for a foe swap.
    /// </summary>
    private const int guardTeleportTarget = 50;

    /// <summary>
    /// Layer mask with only bit 8 set, so the teleport raycast in Update hits colliders on physics
    /// layer 8 only.
    /// </summary>
    public const int questGuard = 1 << 8;

    public bool isCostGems;
    public double questCost;
    public string questName;
    public string questDesc;
    public string questLevels;
    public string questRewardTitle;
    public string questRewardDesc;
    public Vector3 questStartPosition;
    /// <summary>
    /// Indexed by questStep. What a stage does is decided by which QuestStage component type its
    /// object carries, not by any field.
    /// </summary>
    public QuestStage[] questStages;
    /// <summary>
    /// Prefabs spawned by InitializeQuest. Index 0 is placed farthest along +x, nearest the spot
    /// where enemies appear, and so becomes the front guard.
    /// </summary>
    public QuestGuard[] guards;
    /// <summary>
    /// Anchor for spawn points and camera targets. Guards line up on one side of it and newcomers
    /// appear 15 units to its right.
    /// </summary>
    public QuestGuard king;
    /// <summary>
    /// Field of view that Update eases the camera toward. Spawning code widens it as more figures
    /// crowd the scene.
    /// </summary>
    public float targetView;

    /// <summary>
    /// The live party. Index 0 is the fighting guard, so removing a dead guard moves the next one
    /// up to fight.
    /// </summary>
    public List<QuestGuard> questGuards = new List<QuestGuard>();
    /// <summary>
    /// Live foes. AttackQuest damages index 0 and EnemyDead removes index 0.
    /// </summary>
    public List<QuestGuard> questEnemies = new List<QuestGuard>();
    /// <summary>
    /// Filled by stranger stages; during join-party stages these are the candidates the player
    /// browses.
    /// </summary>
    public List<QuestGuard> questStrangers = new List<QuestGuard>();

    public int questStep;
    /// <summary>
    /// Soldier power level from which SpawnEnemies starts scaling foe health up by 10% per level.
    /// </summary>
    public int soldierLevel;
    /// <summary>
    /// Tap power level from which SpawnEnemies scales the tap share of foe health.
    /// </summary>
    public int tapLevel;

    /// <summary>
    /// Set by InitializeQuest; Update does nothing until then.
    /// </summary>
    private bool init;
    private bool messageShowing;
    private bool upgradeShowing;
    private bool attackMode;
    /// <summary>
    /// Set by CompleteQuestStep. When true, the next IncreaseQuestStep moves to the next stage;
    /// when false, it runs the current stage's pending action.
    /// </summary>
    private bool questStepComplete;
    private bool showContinueButton;
    private bool canAttack;
    private bool isQuestFailed;
    private bool isQuestCompleted;
    private bool isInJoinPartyMode;

    public float baseHealth;

    /// <summary>
    /// Held true for 0.1 s after each tap, and AttackQuest ignores taps while it is set.
    /// </summary>
    private bool coolDown;

    private int actionPoints;
    /// <summary>
    /// Index into questGuards, or into questStrangers during join-party stages, for upgrades, heals
    /// and joining.
    /// </summary>
    private int soldierNo;
    public Transform questReward;
    /// <summary>
    /// Holds a TeleportMode value as an int: none, friendly or foe.
    /// </summary>
    private int teleportMode;

    /// <summary>
    /// Set by GuardDead: 1 when the last guard died, 2 when a guard with dontLetDie fell while
    /// others were alive.
    /// </summary>
    public int failReason;

    /// <summary>
    /// One pool shared by both teleports. It is earned in AbilitiesTimer and spent in SwapHeroes.
    /// </summary>
    public int abilityCurrency;

    public int GetTeleportMode()
    {
        return teleportMode;
    }

    /// <summary>
    /// true selects the friendly swap, false the foe swap. Picking the mode already active turns it
    /// off. Picking the other mode needs enough currency and at least two members on that side, and
    /// clears the old pointers before showing new ones.
    /// </summary>
    public void ToggleTeleportMode(bool state)
    {
        if (state)
        {
            if (GetTeleportMode() == (int)TeleportMode.TeleportFriendly)
            {
                TurnTeleportModeOff();
            }
            else
            {
                if (!CanUseGuardTeleport())
                {
                    return;
                }
                // With a single guard there is nobody behind the front to swap with, so the
                // request changes nothing and the mode stays as it was.
                if (questGuards.Count > 1)
                {
                    TurnTeleportModeOff();
                    TurnTeleportModeOn(state);
                }
            }
        }
        else
        {
            if (GetTeleportMode() == (int)TeleportMode.TeleportFoe)
            {
                TurnTeleportModeOff();
            }
            else
            {
                if (!CanUseFoeTeleport())
                {
                    return;
                }
                if (questEnemies.Count > 1)
                {
                    TurnTeleportModeOff();
                    TurnTeleportModeOn(state);
                }
            }
        }
    }

    /// <summary>
    /// Reads the quest number and step from the game manager's current quest, not this object's
    /// fields. Quest 6 at step 4 returns false, quest 6 at step 5 returns true, and quest 7 or
    /// higher returns true at any step.
    /// </summary>
    public bool UnlockedTeleportFoe()
    {
        if (GetGameManager().GetQuestNo() == 6 && GetGameManager().GetCurrentQuest().questStep >= 5)
        {
            return true;
        }

        if (GetGameManager().GetQuestNo() >= 7)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same pattern as the foe unlock: quest 4 from step 18 on, or any quest numbered 5 or higher.
    /// </summary>
    public bool UnlockedTeleportGuard()
    {
        if (GetGameManager().GetQuestNo() == 4 && GetGameManager().GetCurrentQuest().questStep >= 18)
        {
            return true;
        }

        if (GetGameManager().GetQuestNo() >= 5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides every pointer on both sides and refreshes the attack panel. IncreaseQuestStep, deaths
    /// and swaps call it so no stale selection survives a change in the lists.
    /// </summary>
    public void TurnTeleportModeOff()
    {
        teleportMode = (int)TeleportMode.None;
        for (int i = 0; i < questGuards.Count; i++)
        {
            questGuards[i].TurnOffPointer();
        }
        if (questEnemies.Count > 0)
        {
            for (int i = 0; i < questEnemies.Count; i++)
            {
                questEnemies[i].TurnOffPointer();
            }
        }
        GetUIManager().normalQuestUI.UpdateAttackPanel();
    }

    /// <summary>
    /// Pointers go on every member except index 0. The front member is the one a swap trades places
    /// with, and SwapHeroeCont refuses to pick it.
    /// </summary>
    public void TurnTeleportModeOn(bool state)
    {
        if (state)
        {
            teleportMode = (int)TeleportMode.TeleportFriendly;

            for (int i = 0; i < questGuards.Count; i++)
            {
                if (i != 0)
                {
                    questGuards[i].TurnOnPointer();
                }
            }
        }
        else
        {
            teleportMode = (int)TeleportMode.TeleportFoe;

            if (questEnemies.Count > 0)
            {
                for (int i = 0; i < questEnemies.Count; i++)
                {
                    if (i != 0)
                    {
                        questEnemies[i].TurnOnPointer();
                    }
                }
            }
        }
        GetUIManager().normalQuestUI.UpdateAttackPanel();
    }

    public int GetActionPoints()
    {
        return actionPoints;
    }

    public void SetActionPoints(int amount)
    {
        actionPoints = amount;
    }

    /// <summary>
    /// Each upgrade or heal costs one point and goes to the member at soldierNo; with zero points
    /// the call does nothing.
    /// </summary>
    public void UpgradeArmour()
    {
        if (GetActionPoints() > 0)
        {
            SetActionPoints(GetActionPoints() - 1);
            GetCurrentGuard().IncreaseArmour();
        }
    }

    public void UpgradeAttack()
    {
        if (GetActionPoints() > 0)
        {
            SetActionPoints(GetActionPoints() - 1);
            GetCurrentGuard().IncreaseAttack();
        }
    }

    public void HealSoldier()
    {
        if (GetActionPoints() > 0)
        {
            SetActionPoints(GetActionPoints() - 1);
            GetCurrentGuard().SetToMaxHealth();
        }
    }

    public int GetSoldierNo()
    {
        return soldierNo;
    }

    /// <summary>
    /// Moves the stranger selected by soldierNo into the party through a timed walk.
    /// </summary>
    public void JoinParty()
    {
        StartCoroutine(JoinPartyIEnumerator());
    }

    IEnumerator JoinPartyIEnumerator()
    {
        // The stranger is taken out of questStrangers before it joins questGuards, so the despawn
        // pass below cannot destroy it.
        QuestGuard guardToJoin = questStrangers[GetSoldierNo()];
        GetUIManager().normalQuestUI.HideAllQuestPanels();
        questStrangers.Remove(guardToJoin);
        questGuards.Add(guardToJoin);

        // A lone new guard with no strangers left just runs to the spot 1.5 units right of the
        // king. Otherwise it steps out of line, the rest are sent away, it walks behind the king,
        // and the king steps left to make room before it steps into place.
        if (questGuards.Count == 1 && questStrangers.Count == 0)
        {
            TweenPosition.Begin(guardToJoin.gameObject, 0.5f, king.transform.position + new Vector3(1.5f, 0, 0));
            guardToJoin.PlayAnimation("micro_run");
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            TweenPosition.Begin(guardToJoin.gameObject, 0.5f, guardToJoin.transform.position - new Vector3(0, 0, 1f));
            guardToJoin.PlayAnimation("micro_run");
            guardToJoin.transform.LookAt(guardToJoin.transform.position + new Vector3(0, 0, -1f));
            yield return new WaitForSeconds(0.5f);
            // The despawn coroutine checks questStepComplete after 3.2 s. This branch sets it only
            // at the end, about 4 s in, so moving to the next stage is left to the last two calls
            // here.
            DespawnStrangers();
            TweenPosition.Begin(guardToJoin.gameObject, 3f, king.transform.position - new Vector3(0, 0, 1f));
            guardToJoin.transform.LookAt(guardToJoin.transform.position + new Vector3(-1, 0, 0));
            yield return new WaitForSeconds(1f);
            TweenPosition.Begin(king.gameObject, 1f, king.transform.position - new Vector3(1.5f, 0f, 0f));
            king.transform.LookAt(king.transform.position + new Vector3(-1f, 0f, 0));
            king.PlayAnimation("micro_run");
            yield return new WaitForSeconds(1f);
            king.SetIdle();
            king.transform.LookAt(king.transform.position + new Vector3(1f, 0f, 0));
            yield return new WaitForSeconds(1f);
            TweenPosition.Begin(guardToJoin.gameObject, 0.5f, guardToJoin.transform.position - new Vector3(0, 0, -1f));
            guardToJoin.transform.LookAt(guardToJoin.transform.position + new Vector3(0, 0, 1f));
            yield return new WaitForSeconds(0.5f);
        }
        guardToJoin.transform.LookAt(guardToJoin.transform.position + new Vector3(1f, 0f, 0));
        guardToJoin.SetIdle();
        // The flag must be set before IncreaseQuestStep runs; otherwise that call would treat the
        // stage as unfinished and run the join-party branch again.
        CompleteQuestStep();
        IncreaseQuestStep();
    }

    /// <summary>
    /// During join-party stages the selection browses strangers, otherwise the party. Returns null
    /// when the list being browsed is empty.
    /// </summary>
    public QuestGuard GetCurrentGuard()
    {
        if (GetQuestStage().GetComponent<QuestStageJoinParty>() != null)
        {
            if (questStrangers.Count > 0)
            {
                return questStrangers[GetSoldierNo()];
            }
            else
            {
                return null;
            }
        }
        else
        {
            if (questGuards.Count > 0)
            {
                return questGuards[GetSoldierNo()];
            }
            else
            {
                return null;
            }
        }

    }

    /// <summary>
    /// Wraps at both ends. With 3 guards, soldierNo 2 and modifier +1 gives 0, and soldierNo 0 and
    /// modifier -1 gives 2.
    /// </summary>
    public void ChangeSoldierNumber(int modifier)
    {
        if (GetQuestStage().GetComponent<QuestStageJoinParty>())
        {
            if (soldierNo + modifier >= questStrangers.Count)
            {
                SetSoldierNumber(0);
            }
            else if (soldierNo + modifier < 0)
            {
                SetSoldierNumber(questStrangers.Count - 1);
            }
            else
            {
                SetSoldierNumber(soldierNo + modifier);
            }
        }
        else
        {
            if (soldierNo + modifier >= questGuards.Count)
            {
                SetSoldierNumber(0);
            }
            else if (soldierNo + modifier < 0)
            {
                SetSoldierNumber(questGuards.Count - 1);
            }
            else
            {
                SetSoldierNumber(soldierNo + modifier);
            }
        }

        GetUIManager().normalQuestUI.UpdatePanel();
    }

    public void SetSoldierNumber(int amount)
    {
        soldierNo = amount;
    }

    /// <summary>
    /// Destroys the party, enemies, reward object and king, then hands control back to the level
    /// manager. IncreaseQuestStep calls it after failure or after the last stage.
    /// </summary>
    void CleanUpQuest()
    {
        for (int i = 0; i < questGuards.Count; i++)
        {
            Destroy(questGuards[i].gameObject);
        }

        for (int i = 0; i < questEnemies.Count; i++)
        {
            Destroy(questEnemies[i].gameObject);
        }

        if (questReward != null)
        {
            Destroy(questReward.gameObject);
        }

        Destroy(king.gameObject);

        GetLevelManager().ReturnFromQuest();
    }

    public bool IsQuestCompleted()
    {
        return isQuestCompleted;
    }

    public void CompleteThisQuest()
    {
        isQuestCompleted = true;
        GetUIManager().ShowQuestNormalUI();
    }

    /// <summary>
    /// Grants the finishing stage's points. If at least one merchant is in the party, there is a
    /// one-in-three chance of one extra point, so a 3-point stage can give 4.
    /// </summary>
    void GiveActionPoints()
    {
        int totalMerchants = 0;

        for (int i = 0; i < questGuards.Count; i++)
        {
            if (questGuards[i].merchant)
            {
                totalMerchants++;
            }
        }

        int bonus = 0;
        bool merchantBonus = false;

        if (totalMerchants > 0)
        {
            // The integer overload excludes the upper bound, giving 0, 1 or 2.
            int chance = Random.Range(0, 3);
            if (chance == 0)
            {
                merchantBonus = true;
                bonus = 1;
            }
        }

        // The label shows the stage amount and a bonus flag, not the total added.
        // ActionPointIEnumerator hides it after 2 s.
        GetUIManager().normalQuestUI.ShowActionPointLabel(true, GetQuestStage().actionPoints, merchantBonus);
        SetActionPoints(GetActionPoints() + GetQuestStage().actionPoints + bonus);
        StartCoroutine(ActionPointIEnumerator());
    }

    IEnumerator ActionPointIEnumerator()
    {
        yield return new WaitForSeconds(2f);
        GetUIManager().normalQuestUI.ShowActionPointLabel(false, 0, false);
    }

    //===== QUEST FUNCTIONS =====

    public void IncreaseQuestStep()
    {
        // Called by the continue path and by stage coroutines. A failed quest ends here with
        // cleanup; otherwise the questStepComplete flag chooses between moving on and running the
        // stage's pending action.
        TurnTeleportModeOff();

        if (IsQuestFailed())
        {
            CleanUpQuest();
        }
        else
        {
            // Moving on: clears message, upgrade and join-party state, idles everyone, and grants
            // points. It then resets armour and starts the next stage, or ends the quest after the
            // last one.
            if (questStepComplete)
            {
                HideMessage();
                coolDown = false;
                HideUpgrade();
                LeaveJoinPartyMode();
                questStepComplete = false;

                if (questEnemies.Count > 0)
                {
                    for (int i = 0; i < questEnemies.Count; i++)
                    {
                        questEnemies[i].SetIdle();
                    }
                }

                if (questStrangers.Count > 0)
                {
                    for (int i = 0; i < questStrangers.Count; i++)
                    {
                        questStrangers[i].SetIdle();
                    }
                }

                if (questGuards.Count > 0)
                {
                    for (int i = 0; i < questGuards.Count; i++)
                    {
                        questGuards[i].SetIdle();
                    }
                }

                // questStep has not been advanced yet at this point, so these are the points of
                // the stage being left.
                if (GetQuestStage().actionPoints > 0)
                {
                    GiveActionPoints();
                }

                for (int i = 0; i < questGuards.Count; i++)
                {
                    questGuards[i].ResetArmourAmount();
                }

                // With 5 stages and questStep 4, 5 < 5 is false, so the quest is completed and
                // cleaned up instead of advancing.
                if (GetQuestStep() + 1 < questStages.Length)
                {
                    SetQuestStep(GetQuestStep() + 1);
                    StartQuestStep();
                }
                else
                {
                    GetGameManager().CompleteQuest();
                    CleanUpQuest();
                }
            }
            else
            {
                // The stage is not done yet, which happens after a message on a battle, reward or
                // join-party stage is dismissed. These are separate checks, so a stage object
                // carrying more than one of these components would trigger each matching action.
                if (GetQuestStage().GetComponent<QuestStageBattle>() != null)
                {
                    StartBattle();
                }

                if (GetQuestStage().GetComponent<QuestStageReward>() != null)
                {
                    CompleteQuest();
                }

                // Declining to recruit: the step is marked done first, so the despawn coroutine
                // sees the flag 3.2 s later and advances or shows the stage message.
                if (GetQuestStage().GetComponent<QuestStageJoinParty>() != null)
                {
                    CompleteQuestStep();
                    GetUIManager().normalQuestUI.HideAllQuestPanels();
                    DespawnStrangers();
                }
            }
        }
    }

    public void CompleteQuestStep()
    {
        questStepComplete = true;
    }

    public int GetQuestStep()
    {
        return questStep;
    }

    public void SetQuestStep(int amount)
    {
        questStep = amount;
    }

    public QuestGuard GetFirstQuestGuard()
    {
        return questGuards[0];
    }

    public QuestGuard GetFirstEnemyGuard()
    {
        return questEnemies[0];
    }

    /// <summary>
    /// Spawns guards 1.5 units apart to the right of the start point. With 3 guards, index 0 lands
    /// at +4.5, index 1 at +3 and index 2 at +1.5, all facing +x. Each is then given the shared
    /// base health and the current soldier damage.
    /// </summary>
    public void InitializeQuest()
    {
        for (int i = 0; i < guards.Length; i++)
        {
            Vector3 spawnPos = questStartPosition + new Vector3(((guards.Length - i) * 1.5f), 0, 0);
            Transform tr = Instantiate(guards[i].transform, spawnPos, Quaternion.identity) as Transform;
            tr.LookAt(spawnPos + new Vector3(1, 0, 0));
            questGuards.Add(tr.GetComponent<QuestGuard>());
        }

        for (int i = 0; i < questGuards.Count; i++)
        {
            questGuards[i].InitializeGuard(false, baseHealth, GetSoldierDamage());
        }

        //Just adjust the camera for checking
        GetGameManager().cameraController.cameraRoot.transform.position = new Vector3(questStartPosition.x + (questGuards.Count * 0.75f), questStartPosition.y, questStartPosition.z);
        // init is set before the first stage starts so Update begins easing the field of view at
        // once.
        targetView = 45;
        init = true;
        StartQuestStep();

        // Starts the currency timer, which keeps restarting itself for as long as this component
        // runs coroutines.
        StartCoroutine(AbilitiesTimer());
    }

    /// <summary>
    /// Every 0.25 s while attacking is allowed and guard teleport is unlocked, adds one currency up
    /// to 50. That is 25 ticks, about 6.25 s of fighting, for a foe swap and about 12.5 s for a
    /// guard swap.
    /// </summary>
    IEnumerator AbilitiesTimer()
    {
        yield return new WaitForSeconds(0.25f);

        if (CanAttack())
        {
            if (UnlockedTeleportGuard())
            {
                if (abilityCurrency < guardTeleportTarget)
                {
                    abilityCurrency = abilityCurrency + 1;
                    GetUIManager().normalQuestUI.UpdateAttackPanel();
                }
            }
        }

        // Starting a fresh coroutine instead of looping gives the same 0.25 s repeat.
        StartCoroutine(AbilitiesTimer());
    }

    public bool CanUseFoeTeleport()
    {
        if (abilityCurrency >= foeTeleportTarget)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Not clamped: at 50 currency this returns 2.0, while guard progress returns 1.0.
    /// </summary>
    public float GetFoeTeleportProgress()
    {
        return ((float)abilityCurrency / foeTeleportTarget);
    }

    public float GetGuardTeleportProgress()
    {
        return ((float)abilityCurrency / guardTeleportTarget);
    }

    public bool CanUseGuardTeleport()
    {
        if (abilityCurrency >= guardTeleportTarget)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The show and hide helpers below each set a flag and call ShowQuestNormalUI, which appears to
    /// be where the UI reads these flags again.
    /// </summary>
    void ShowContinueButton()
    {
        showContinueButton = true;
        GetUIManager().ShowQuestNormalUI();
    }

    void HideContinueButton()
    {
        showContinueButton = false;
        GetUIManager().ShowQuestNormalUI();
    }

    public bool IsContinueButtonShowing()
    {
        return showContinueButton;
    }

    /// <summary>
    /// Allows tapping and sets both front fighters attacking before hiding the message.
    /// </summary>
    void StartAttackMode()
    {
        attackMode = true;
        LetAttack();
        HideMessage();
    }

    void StopAttackMode()
    {
        attackMode = false;
        GetUIManager().ShowQuestNormalUI();
    }

    public bool IsInAttackMode()
    {
        return attackMode;
    }

    void EnterJoinPartyMode()
    {
        isInJoinPartyMode = true;
        HideContinueButton();
    }

    void LeaveJoinPartyMode()
    {
        isInJoinPartyMode = false;
        GetUIManager().ShowQuestNormalUI();
    }

    public bool IsInJoinPartyMode()
    {
        return isInJoinPartyMode;
    }

    /// <summary>
    /// Upgrade stages reuse the continue button, and players confirm the upgrade screen with it.
    /// </summary>
    void ShowUpgrade()
    {
        upgradeShowing = true;
        ShowContinueButton();
    }

    void HideUpgrade()
    {
        upgradeShowing = false;
    }

    public bool IsUpgradeShowing()
    {
        return upgradeShowing;
    }

    void ShowMessage()
    {
        messageShowing = true;
        ShowContinueButton();
    }

    void HideMessage()
    {
        messageShowing = false;
        HideContinueButton();
    }

    public bool IsMessageShowing()
    {
        return messageShowing;
    }

    public bool CanAttack()
    {
        return canAttack;
    }

    /// <summary>
    /// Only the two front members attack. It is called again after every swap and death so the new
    /// front member starts fighting.
    /// </summary>
    void LetAttack()
    {
        canAttack = true;
        GetUIManager().ShowQuestNormalUI();

        for (int i = 0; i < questGuards.Count; i++)
        {
            if (i == 0)
            {
                questGuards[i].SetToAttackIfPossible(true);
            }
            else
            {
                questGuards[i].SetToAttackIfPossible(false);
            }
        }

        for (int i = 0; i < questEnemies.Count; i++)
        {
            if (i == 0)
            {
                questEnemies[i].SetToAttackIfPossible(true);
            }
            else
            {
                questEnemies[i].SetToAttackIfPossible(false);
            }
        }
    }

    void StopAttack()
    {
        canAttack = false;
        GetUIManager().ShowQuestNormalUI();
    }

    public bool IsQuestFailed()
    {
        return isQuestFailed;
    }

    void FailQuest()
    {
        isQuestFailed = true;
        GetUIManager().ShowQuestNormalUI();
    }

    /// <summary>
    /// The current stage object. questStep must stay within questStages, which IncreaseQuestStep
    /// checks before advancing.
    /// </summary>
    public QuestStage GetQuestStage()
    {
        return questStages[GetQuestStep()];
    }

    /// <summary>
    /// Checks stage types in order, and the first match wins. Message, upgrade and stranger stages
    /// mark themselves complete here, so the next IncreaseQuestStep advances. Battle, reward and
    /// join-party stages do not, so a dismissed message first runs their action.
    /// </summary>
    public void StartQuestStep()
    {
        QuestStage stage = GetQuestStage();

        if (stage.GetComponent<QuestStageMessage>() != null)
        {
            CompleteQuestStep();
            ShowMessage();
        }
        else if (stage.GetComponent<QuestStageBattle>() != null)
        {
            SpawnEnemies();
            GetUIManager().normalQuestUI.HideAllQuestPanels();
        }
        else if (stage.GetComponent<QuestStageReward>() != null)
        {
            StartCompleteQuest();
            GetUIManager().normalQuestUI.HideAllQuestPanels();
        }
        else if (stage.GetComponent<QuestStageUpgrade>() != null)
        {
            CompleteQuestStep();
            SetSoldierNumber(0);
            ShowUpgrade();
        }
        else if (stage.GetComponent<QuestStageStranger>() != null)
        {
            if (stage.GetComponent<QuestStageStranger>().strangersEnter)
            {
                CompleteQuestStep();
                SpawnStrangers();
                GetUIManager().normalQuestUI.HideAllQuestPanels();
            }
            else
            {
                CompleteQuestStep();
                DespawnStrangers();
                GetUIManager().normalQuestUI.HideAllQuestPanels();
            }

        }
        else if (stage.GetComponent<QuestStageJoinParty>() != null)
        {
            SetSoldierNumber(0);
            ShowUpgrade();
            EnterJoinPartyMode();
        }
    }

    /// <summary>
    /// Places the reward 15 units right of the king. With 2 guards and no strangers, the party
    /// moves 10 units, the field of view targets 59, and the camera goes to 11.5 - 3 + 2 + 1.5 = 12
    /// units right of the king.
    /// </summary>
    public void StartCompleteQuest()
    {
        QuestStage stage = GetQuestStage();

        if (stage.GetComponent<QuestStageReward>() != null)
        {
            QuestStageReward questStageReward = stage.GetComponent<QuestStageReward>();
            Vector3 spawnPos = king.transform.position + new Vector3(15, 0, 0);

            if (questStageReward.moveTowards)
            {
                targetView = 45 + (questGuards.Count * 7);
                MoveParty(13f - (questGuards.Count * 1.5f), 5f, 3f);
                // questStrangers.Count / 2 is integer division, so 3 strangers add 1, not 1.5.
                TweenPosition.Begin(GetGameManager().cameraController.gameObject, 4.4f, king.transform.position + new Vector3(11.5f - (questGuards.Count * 1.5f) + (questGuards.Count + (questStrangers.Count / 2)) + 1.5f, 0, 0));
            }
            questReward = Instantiate(GetLevelManager().questRewards, spawnPos, Quaternion.identity) as Transform;
        }

        StartCoroutine(CompleteQuestIEnumerator());
    }

    /// <summary>
    /// Waits 5 s when the party walks, which covers the 5 s king tween, otherwise 0.5 s. Then it
    /// either shows a message, leaving completion to IncreaseQuestStep's reward branch, or
    /// completes right away.
    /// </summary>
    IEnumerator CompleteQuestIEnumerator()
    {
        QuestStage currentStage = GetQuestStage();

        if (currentStage.GetComponent<QuestStageReward>() != null)
        {
            QuestStageReward questStageReward = currentStage.GetComponent<QuestStageReward>();

            if (questStageReward.moveTowards)
            {
                yield return new WaitForSeconds(5f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }

            if (questStageReward.showMessage)
            {
                ShowMessage();
            }
            else
            {
                ShowContinueButton();
                CompleteQuest();
            }
        }
    }

    /// <summary>
    /// Sets both flags, so the next IncreaseQuestStep moves past the reward stage or finishes the
    /// quest if it is the last one.
    /// </summary>
    void CompleteQuest()
    {
        CompleteQuestStep();
        CompleteThisQuest();
    }

    /// <summary>
    /// Turns strangers toward +x. MoveParty then negates the amount for strangers, so they walk
    /// 11.5 units away to the right over 3 s.
    /// </summary>
    public void DespawnStrangers()
    {
        for (int i = 0; i < questStrangers.Count; i++)
        {
            questStrangers[i].transform.LookAt(questStrangers[i].transform.position + new Vector3(1, 0, 0));
        }

        MoveParty(-11.5f, 0f, 3f);
        StartCoroutine(DespawnStrangerIEnumerator());
    }

    /// <summary>
    /// Waits 3.2 s, just past the 3 s walk, before destroying the strangers and emptying the list.
    /// </summary>
    IEnumerator DespawnStrangerIEnumerator()
    {
        yield return new WaitForSeconds(3.2f);

        for (int i = 0; i < questStrangers.Count; i++)
        {
            Destroy(questStrangers[i].gameObject);
        }

        // Removes by walking the index backwards, so each removal only touches the end of the
        // list.
        for (int i = questStrangers.Count - 1; i >= 0; i--)
        {
            questStrangers.Remove(questStrangers[i]);
        }

        QuestStage currentStage = GetQuestStage();

        if (currentStage.GetComponent<QuestStageStranger>() != null)
        {
            QuestStageStranger questStageStranger = currentStage.GetComponent<QuestStageStranger>();

            if (questStageStranger.showMessage)
            {
                ShowMessage();
            }
            else
            {
                IncreaseQuestStep();
            }
        }

        if (currentStage.GetComponent<QuestStageJoinParty>() != null && questStepComplete)
        {
            QuestStageJoinParty questStageJoinParty = currentStage.GetComponent<QuestStageJoinParty>();

            if (questStageJoinParty.showMessage)
            {
                ShowMessage();
            }
            else
            {
                IncreaseQuestStep();
            }
        }
    }

    /// <summary>
    /// 1000 times the soldier power at the current level, truncated to long. A power of 2.5 gives
    /// 2500.
    /// </summary>
    public long GetSoldierDamage()
    {
        return (long)(1000 * GetLevelManager().GetSoldierPower(GetLevelManager().GetSoldierPowerLevel()));
    }

    /// <summary>
    /// Strangers line up from 15 units right of the king, 1.5 apart, facing the party. Each gets
    /// armour, attack and dontLetDie from the stage arrays at its own index, so those arrays must
    /// be at least as long as strangers.
    /// </summary>
    public void SpawnStrangers()
    {
        QuestStage stage = GetQuestStage();

        if (stage.GetComponent<QuestStageStranger>() != null)
        {
            QuestStageStranger currentStage = stage.GetComponent<QuestStageStranger>();
            QuestGuard[] strangersToSpawn = currentStage.strangers;
            Vector3 spawnPos = king.transform.position + new Vector3(15, 0, 0);

            for (int i = 0; i < strangersToSpawn.Length; i++)
            {
                Vector3 pos = spawnPos + new Vector3(i * 1.5f, 0, 0);
                Transform tr = Instantiate(strangersToSpawn[i].transform, pos, Quaternion.identity) as Transform;
                tr.LookAt(pos + new Vector3(-1, 0, 0));
                QuestGuard questGuard = tr.GetComponent<QuestGuard>();
                questStrangers.Add(questGuard);

                questGuard.baseArmour = questGuard.baseArmour + currentStage.armourModifier[i];
                questGuard.baseAttack = questGuard.baseAttack + currentStage.attackModifier[i];
                questGuard.dontLetDie = currentStage.cantLetDie[i];

                questGuard.InitializeGuard(false, baseHealth, GetSoldierDamage());
            }
            // With 2 guards and 3 strangers the field of view targets 72.5 and the party moves
            // 8.5. Without walking, the camera moves 2 + 1 + 1 = 4 units right of the king.
            targetView = 45 + (questGuards.Count + questStrangers.Count) * 5.5f;
            MoveParty(11.5f - (questGuards.Count * 1.5f), 5f, 3f);

            if (currentStage.moveTowardsStrangers)
            {
                TweenPosition.Begin(GetGameManager().cameraController.gameObject, 4.4f, king.transform.position + new Vector3(11.5f - (questGuards.Count * 1.5f) + (questGuards.Count + (questStrangers.Count / 2)) + 1.5f, 0, 0));
            }
            else
            {
                TweenPosition.Begin(GetGameManager().cameraController.gameObject, 2f, king.transform.position + new Vector3((questGuards.Count + (questStrangers.Count / 2) + 1), 0, 0));
            }
        }

        StartCoroutine(StartStrangerIEnumerator());
    }

    /// <summary>
    /// Waits 5 s when the party walks toward the strangers, otherwise 3 s. Stranger stages are
    /// already marked complete, so IncreaseQuestStep here moves to the next stage.
    /// </summary>
    IEnumerator StartStrangerIEnumerator()
    {
        QuestStage currentStage = GetQuestStage();

        if (currentStage.GetComponent<QuestStageStranger>() != null)
        {
            QuestStageStranger questStageStranger = currentStage.GetComponent<QuestStageStranger>();

            if (questStageStranger.moveTowardsStrangers)
            {
                yield return new WaitForSeconds(5f);
            }
            else
            {
                yield return new WaitForSeconds(3f);
            }

            if (questStageStranger.showMessage)
            {
                ShowMessage();
            }
            else
            {
                IncreaseQuestStep();
            }
        }
    }

    /// <summary>
    /// Spawns the stage's foes 15 units right of the king, facing the party, and scales their
    /// health to the player's power levels.
    /// </summary>
    public void SpawnEnemies()
    {
        QuestStage stage = GetQuestStage();

        if (stage.GetComponent<QuestStageBattle>() != null)
        {
            QuestStageBattle currentStage = stage.GetComponent<QuestStageBattle>();
            QuestGuard[] enemiesToSpawn = currentStage.enemies;
            Vector3 spawnPos = king.transform.position + new Vector3(15, 0, 0);

            //Define Foe Health
            float baseHealth = currentStage.baseHealth;
            // This local baseHealth hides the field, so party health is not changed. The stage
            // health is split 5/9 for soldier power and 4/9 for tap power.
            float maxGate = (baseHealth / 9) * 5f;
            float maxTap = (baseHealth / 9) * 4f;

            if (GetLevelManager().GetSoldierPowerLevel() >= soldierLevel)
            {
                // Each part grows 10% per level from its threshold up. Take health 900,
                // soldierLevel 3 and soldier power level 4: the increment is 2, so 500 × 1.21 =
                // 605. With tap power below tapLevel the tap part stays 400, for a total of 1005.
                int increment = ((GetLevelManager().GetSoldierPowerLevel() + 1) - soldierLevel);

                for (int i = 0; i < increment; i++)
                {
                    maxGate = maxGate * 1.1f;
                }
            }

            if (GetLevelManager().GetTapPowerLevel() >= tapLevel)
            {
                int increment = ((GetLevelManager().GetTapPowerLevel() + 1) - tapLevel);

                for (int i = 0; i < increment; i++)
                {
                    maxTap = maxTap * 1.1f;
                }
            }

            baseHealth = maxGate + maxTap;

            for (int i = 0; i < enemiesToSpawn.Length; i++)
            {
                Vector3 pos = spawnPos + new Vector3(i * 1.5f, 0, 0);
                Transform tr = Instantiate(enemiesToSpawn[i].transform, pos, Quaternion.identity) as Transform;
                tr.LookAt(pos + new Vector3(-1, 0, 0));
                questEnemies.Add(tr.GetComponent<QuestGuard>());
                tr.GetComponent<QuestGuard>().InitializeGuard(true, baseHealth, currentStage.baseAttack);
            }
            // With 3 guards and 2 foes the field of view targets 80 and the party moves 8.5.
            targetView = 45 + (questGuards.Count + questEnemies.Count) * 7f;
            MoveParty(13f - (questGuards.Count * 1.5f), 5f, 3f);

            UpdateCameraForEnemy();
        }

        StartCoroutine(StartBattleIEnumerator());
    }

    /// <summary>
    /// Frames guards and foes. With 3 guards and 2 foes, a walking party puts the camera 11.5 - 4.5
    /// + 4 + 2.5 = 13.5 units right of the king, and a standing one puts it 3 + 1 + 2 = 6 units
    /// right.
    /// </summary>
    void UpdateCameraForEnemy()
    {
        QuestStage stage = GetQuestStage();

        if (stage.GetComponent<QuestStageBattle>() != null)
        {
            QuestStageBattle currentStage = stage.GetComponent<QuestStageBattle>();

            if (currentStage.moveTowardsEnemies)
            {
                TweenPosition.Begin(GetGameManager().cameraController.gameObject, 4.4f, king.transform.position + new Vector3(11.5f - (questGuards.Count * 1.5f) + (questGuards.Count + (questEnemies.Count / 2)) + 2.5f, 0, 0));
            }
            else
            {
                TweenPosition.Begin(GetGameManager().cameraController.gameObject, 2f, king.transform.position + new Vector3((questGuards.Count + (questEnemies.Count / 2)) + 2f, 0, 0));
            }
        }
    }

    /// <summary>
    /// Waits for the approach, 5 s or 3 s. Battle stages are not marked complete, so a shown
    /// message leads through IncreaseQuestStep to StartBattle.
    /// </summary>
    IEnumerator StartBattleIEnumerator()
    {
        QuestStage currentStage = GetQuestStage();

        if (currentStage.GetComponent<QuestStageBattle>() != null)
        {
            QuestStageBattle questStageBattle = currentStage.GetComponent<QuestStageBattle>();

            if (questStageBattle.moveTowardsEnemies)
            {
                yield return new WaitForSeconds(5f);
            }
            else
            {
                yield return new WaitForSeconds(3f);
            }

            if (questStageBattle.showMessage)
            {
                ShowMessage();
            }
            else
            {
                StartBattle();
            }
        }
    }

    void StartBattle()
    {
        StartAttackMode();
    }

    public void QuestFailed()
    {
        StartCoroutine(QuestFailedIEnumerator());
    }

    /// <summary>
    /// Camera to the king and foes idle, then after 1 s the quest is marked failed. After 2 more
    /// seconds tapping stops and the king turns and runs 10 units left. The continue button appears
    /// 2 s later, and pressing it reaches CleanUpQuest through IncreaseQuestStep.
    /// </summary>
    IEnumerator QuestFailedIEnumerator()
    {
        TweenPosition.Begin(GetGameManager().cameraController.gameObject, 1f, king.transform.position);

        for (int i = 0; i < questEnemies.Count; i++)
        {
            questEnemies[i].SetIdle();
        }

        yield return new WaitForSeconds(1f);
        FailQuest();
        yield return new WaitForSeconds(2f);
        StopAttackMode();
        king.transform.LookAt(king.transform.position + new Vector3(-1, 0, 0));
        GetUIManager().normalQuestUI.HideAllQuestPanels();
        yield return new WaitForSeconds(0.2f);
        TweenPosition.Begin(king.gameObject, 3f, king.transform.position + new Vector3(-10, 0f, 0));
        king.PlayAnimation("micro_run");
        yield return new WaitForSeconds(2f);
        GetUIManager().ShowQuestNormalUI();
        ShowContinueButton();
    }

    /// <summary>
    /// Assumes the front foe is the one that died. With fewer than two left there is nobody to
    /// swap, so teleport mode is cleared.
    /// </summary>
    public void EnemyDead()
    {
        questEnemies.Remove(questEnemies[0]);
        if (questEnemies.Count < 2)
        {
            TurnTeleportModeOff();
        }

        StopAttack();

        // When the last foe falls the stage is completed after 0.5 s. Otherwise the sides close
        // the 1.5 unit gap and fighting resumes 1 s later.
        if (questEnemies.Count == 0)
        {
            for (int i = 0; i < questEnemies.Count; i++)
            {
                questEnemies[i].SetIdle();
            }

            StartCoroutine(EnemyDeadIEnumerator());
        }
        else
        {
            // If the party walked into this battle it steps forward 1.5; otherwise the foes step
            // 1.5 toward it.
            MoveParty(1.5f, 1f, 0.5f);
            StartCoroutine(GuardDeadIEnumerator());
        }
    }

    IEnumerator EnemyDeadIEnumerator()
    {
        yield return new WaitForSeconds(0.5f);
        CompleteQuestStep();
        IncreaseQuestStep();
    }

    /// <summary>
    /// A dontLetDie guard causes failure code 2 only while others are alive; the last guard dying
    /// gives code 1 instead. The front guard is then removed whichever way it went.
    /// </summary>
    public void GuardDead()
    {
        bool haveLost = false;
        if (questGuards.Count > 1)
        {
            if (questGuards[0].dontLetDie)
            {
                QuestFailed();
                failReason = 2;
                haveLost = true;
            }
        }

        questGuards.Remove(questGuards[0]);

        if (questGuards.Count < 2)
        {
            TurnTeleportModeOff();
        }

        StopAttack();

        if (!haveLost)
        {
            if (questGuards.Count == 0)
            {
                failReason = 1;
                QuestFailed();
            }
            else
            {
                MoveParty(1.5f, 1f, 0.5f);
                StartCoroutine(GuardDeadIEnumerator());
            }
        }
    }

    /// <summary>
    /// After 1 s the camera re-centres: with 2 guards and 3 foes it goes 2 + 1 + 1 = 4 units right
    /// of the king, and both fronts are set attacking.
    /// </summary>
    IEnumerator GuardDeadIEnumerator()
    {
        yield return new WaitForSeconds(1f);
        TweenPosition.Begin(GetGameManager().cameraController.gameObject, 2f, king.transform.position + new Vector3(questGuards.Count + (questEnemies.Count / 2) + 1f, 0, 0));
        LetAttack();
    }

    /// <summary>
    /// A positive amount moves the party toward +x, and the opposing group moves by the negated
    /// amount so the two meet. Speeds are tween durations. MoveParty(10, 5, 3) tweens guards over 3
    /// s and the king over 5 s, and the idle coroutine waits 3 s and then 2 s.
    /// </summary>
    public void MoveParty(float amount, float kingMoveSpeed, float guardMoveSpeed)
    {
        QuestStage stage = GetQuestStage();

        if (stage.GetComponent<QuestStageBattle>() != null)
        {
            QuestStageBattle currentStage = stage.GetComponent<QuestStageBattle>();

            if (currentStage.moveTowardsEnemies)
            {
                MoveGuards(amount, kingMoveSpeed, guardMoveSpeed);
            }
            else
            {
                for (int i = 0; i < questEnemies.Count; i++)
                {
                    TweenPosition.Begin(questEnemies[i].gameObject, guardMoveSpeed, questEnemies[i].transform.position + new Vector3(amount * -1, 0, 0));
                    questEnemies[i].PlayAnimation("micro_run");
                }
            }
            StartCoroutine(SetPartyBackToIdleIEnumerator(guardMoveSpeed, kingMoveSpeed - guardMoveSpeed));
        }
        else if (stage.GetComponent<QuestStageStranger>() != null)
        {
            QuestStageStranger currentStage = stage.GetComponent<QuestStageStranger>();
            if (currentStage.moveTowardsStrangers && currentStage.strangersEnter)
            {
                MoveGuards(amount, kingMoveSpeed, guardMoveSpeed);
            }
            else
            {
                for (int i = 0; i < questStrangers.Count; i++)
                {
                    TweenPosition.Begin(questStrangers[i].gameObject, guardMoveSpeed, questStrangers[i].transform.position + new Vector3(amount * -1, 0, 0));
                    questStrangers[i].PlayAnimation("micro_run");
                }
            }
            StartCoroutine(SetPartyBackToIdleIEnumerator(guardMoveSpeed, kingMoveSpeed - guardMoveSpeed));
        }
        else if (stage.GetComponent<QuestStageJoinParty>() != null)
        {
            // Join-party stages move only the strangers and start no idle coroutine.
            for (int i = 0; i < questStrangers.Count; i++)
            {
                TweenPosition.Begin(questStrangers[i].gameObject, guardMoveSpeed, questStrangers[i].transform.position + new Vector3(amount * -1, 0, 0));
                questStrangers[i].PlayAnimation("micro_run");
            }
        }
        else
        {
            MoveGuards(amount, kingMoveSpeed, guardMoveSpeed);
            StartCoroutine(SetPartyBackToIdleIEnumerator(guardMoveSpeed, kingMoveSpeed - guardMoveSpeed));
        }
    }

    /// <summary>
    /// The king's tween starts on the last loop pass, so with an empty party the king does not
    /// move.
    /// </summary>
    void MoveGuards(float amount, float kingMoveSpeed, float guardMoveSpeed)
    {
        for (int i = 0; i < questGuards.Count; i++)
        {
            TweenPosition.Begin(questGuards[i].gameObject, guardMoveSpeed, questGuards[i].transform.position + new Vector3(amount, 0, 0));
            questGuards[i].PlayAnimation("micro_run");

            if (questGuards.Count - 1 == i)
            {
                TweenPosition.Begin(king.gameObject, kingMoveSpeed, king.transform.position + new Vector3(amount, 0, 0));
                king.PlayAnimation("micro_walk");
            }
        }
    }

    /// <summary>
    /// kingTime counts from the end of guardTime, so the king goes idle at guardTime + kingTime
    /// seconds after the call.
    /// </summary>
    IEnumerator SetPartyBackToIdleIEnumerator(float guardTime, float kingTime)
    {
        yield return new WaitForSeconds(guardTime);

        for (int i = 0; i < questGuards.Count; i++)
        {
            questGuards[i].SetIdle();
        }

        if (questEnemies != null)
        {
            for (int i = 0; i < questEnemies.Count; i++)
            {
                questEnemies[i].SetIdle();
            }
        }

        if (questStrangers.Count > 0)
        {
            for (int i = 0; i < questStrangers.Count; i++)
            {
                questStrangers[i].SetIdle();
            }
        }

        yield return new WaitForSeconds(kingTime);
        king.SetIdle();
    }

    void Update()
    {
        if (init)
        {
            // Lerping with Time.deltaTime as the factor closes a share of the remaining gap each
            // frame, so the field of view eases in without an exact end time.
            GetGameManager().cameraController.mainCamera.fieldOfView = Mathf.Lerp(GetGameManager().cameraController.mainCamera.fieldOfView, targetView, Time.deltaTime);

            if (CanAttack())
            {
                GetUIManager().normalQuestUI.UpdateProgressBars();
            }

            //Check for Teleport Mode
            if ((GetTeleportMode() == (int)TeleportMode.TeleportFriendly || GetTeleportMode() == (int)TeleportMode.TeleportFoe) && CanAttack())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    if (Physics.Raycast(ray, out hit, 100f, questGuard))
                    {
                        if (hit.collider.gameObject.GetComponent<QuestGuard>() != null)
                        {
                            SwapHeroes(hit.collider.gameObject.GetComponent<QuestGuard>());
                        }
                    }
                }
            }
        }
    }

    public void Swap(List<QuestGuard> list, int index1, int index2)
    {
        QuestGuard tmp = list[index1];
        list[index1] = list[index2];
        list[index2] = tmp;
    }

    /// <summary>
    /// The king is never swapped. Foe clicks count only in foe mode and party clicks only in
    /// friendly mode. Currency is taken only if the swap happened, so 50 becomes 0 after a guard
    /// swap.
    /// </summary>
    void SwapHeroes(QuestGuard newQuestGuard)
    {
        if (newQuestGuard.king)
        {
            //Can't swap king
            return;
        }
        else
        {
            if (newQuestGuard.enemy)
            {
                //Swap Foe
                if (GetTeleportMode() == (int)TeleportMode.TeleportFoe)
                {
                    if (SwapHeroeCont(newQuestGuard, ref questEnemies))
                    {
                        abilityCurrency = abilityCurrency - foeTeleportTarget;
                        GetUIManager().normalQuestUI.UpdateAttackPanel();
                    }
                }
            }
            else
            {
                //Swap Guard
                if (GetTeleportMode() == (int)TeleportMode.TeleportFriendly)
                {
                    if (SwapHeroeCont(newQuestGuard, ref questGuards))
                    {
                        abilityCurrency = abilityCurrency - guardTeleportTarget;
                        GetUIManager().normalQuestUI.UpdateAttackPanel();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refuses the front member. Otherwise it trades world positions with index 0, spawning a flash
    /// 1.5 units above each spot, and swaps their list entries so the clicked member fights next.
    /// It then clears the mode and restarts attacking for the new fronts.
    /// </summary>
    bool SwapHeroeCont(QuestGuard newQuestGuard, ref List<QuestGuard> guardList)
    {
        if (guardList.IndexOf(newQuestGuard) == 0)
        {
            return false;
        }

        Vector3 tempPos = newQuestGuard.transform.position;
        newQuestGuard.transform.position = guardList[0].transform.position;
        Instantiate(GetLevelManager().teleportFlash, newQuestGuard.transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
        guardList[0].transform.position = tempPos;
        Instantiate(GetLevelManager().teleportFlash, tempPos + new Vector3(0, 1.5f, 0), Quaternion.identity);
        Swap(guardList, 0, guardList.IndexOf(newQuestGuard));
        TurnTeleportModeOff();
        LetAttack();

        return true;
    }

    /// <summary>
    /// Each tap blocks the next for 0.1 s, which caps damage at about ten hits a second.
    /// </summary>
    IEnumerator TapCooldownIEnumerator()
    {
        coolDown = true;
        yield return new WaitForSeconds(0.1f);
        coolDown = false;
    }

    /// <summary>
    /// Needs attack mode, attacking allowed and no cooldown. If the castle combat bonus is above a
    /// uniform 0 to 100 roll the hit is critical: a bonus of 20 gives about a 20% chance. Damage is
    /// tap power times 250, so power 4 gives 1000, or 5000 on a critical.
    /// </summary>
    public void AttackQuest()
    {
        if (IsInAttackMode())
        {
            if (CanAttack() && !coolDown)
            {
                float rand = UnityEngine.Random.Range(0f, 100f);
                float critDamageMulti = 1;
                bool isCrit = false;

                if (GetGameManager().GetCastle().GetCombatBonus() > rand)
                {
                    critDamageMulti = 5;
                    isCrit = true;
                }

                float tapDamage = (float)GetLevelManager().GetTapPower(GetLevelManager().GetTapPowerLevel()) * 250;
                float damage = tapDamage * critDamageMulti;

                // Goes through the game manager's current quest, then hits the front foe of that
                // quest's enemy list.
                GetGameManager().GetCurrentQuest().GetFirstEnemyGuard().Damage(damage);
                GetSoundManager().PlayAttackSound();
                GetLevelManager().ShowAttackDamage(damage, isCrit);

                StartCoroutine(TapCooldownIEnumerator());
            }
        }
    }
}
