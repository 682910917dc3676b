/*
 * A plain message step; it adds no fields to the shared stage data.
 */
using UnityEngine;

public class QuestStageMessage : QuestStage {

}
