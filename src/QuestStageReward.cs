/*
 * A reward step; it only adds a message flag and a movement flag.
 */
using UnityEngine;

public class QuestStageReward : QuestStage {

	public bool showMessage;
	public bool moveTowards = false;
	
}
