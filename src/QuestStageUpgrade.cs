/*
 * An upgrade step; it declares nothing beyond the shared stage fields.
 */
using UnityEngine;

public class QuestStageUpgrade : QuestStage {

}
