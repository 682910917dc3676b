/*
 * Holds one quest step's data: the speaking character, message text, optional name override,
 * action points and button label.
 */
using UnityEngine;

public class QuestStage : GameMaster {

	public QuestEntity character;
	public string messageText;
	public bool overrideName = false;
	public string characterName;
	public int actionPoints;
	public string button1Text = "Continue";


	public string GetCharacterQuestIcon () {
		return GetQuestCharacterIcon(character);
	}

}
