/*
 * A battle step: the enemy guards, plus base health and attack.
 */
using UnityEngine;

public class QuestStageBattle : QuestStage {

	public bool showMessage;
	public bool moveTowardsEnemies = true;
	public QuestGuard[] enemies;
	public float baseHealth;
	public float baseAttack;
	
}
