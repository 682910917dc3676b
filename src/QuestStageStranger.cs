/*
 * A stranger step: the guards that may enter, with armour modifiers, attack modifiers and
 * cantLetDie flags indexed alongside them.
 */
using UnityEngine;

public class QuestStageStranger : QuestStage {
	
	public bool strangersEnter = true;
	public bool moveTowardsStrangers = true;
	public bool showMessage;
	public QuestGuard[] strangers;
	public float[] armourModifier;
	public float[] attackModifier;
    public bool[] cantLetDie;

}
