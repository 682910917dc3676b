/*
 * Shows the statue model for the achievement manager's level for statueType and returns that
 * level's title and text. Each method reads the level again, and that level indexes the statue,
 * statueTitle and statueText arrays in parallel, so the three must line up.
 */
using UnityEngine;

public class Statue : GameMaster {

	public Statues statueType;
	public Transform[] statue;
	public string[] statueTitle;
	public string[] statueText;
	public Vector3 statuePosition;
	
	public void UpdateStatue() {
	
		int statueLevel =	GetAchievementManager().GetStatueLevel(statueType);
		
		for (int i = 0; i < statue.Length; i++) {
			
			if (statue[i] != null) {
				statue[i].gameObject.SetActive(false);
			}
		}
		
		if (statue[statueLevel] != null) {
			statue[statueLevel].gameObject.SetActive(true);
		}
		
	}
	
	public string GetStatueText() {
		
		int statueLevel =	GetAchievementManager().GetStatueLevel(statueType);
		
		return statueText[statueLevel];
	}
	
	public string GetStatueTitle() {
		
		int statueLevel =	GetAchievementManager().GetStatueLevel(statueType);
		
		return statueTitle[statueLevel];
	}
	
	public Vector3 GetStatuePosition() {
		return statuePosition;
	}
	
	/// <summary>
	/// Returns true once the level is at or beyond the last model index. With four models, level 3
	/// gives 3 + 1 &gt;= 4, which is true.
	/// </summary>
	public bool IsMaxStatue() {
		
		int statueLevel =	GetAchievementManager().GetStatueLevel(statueType);
		
		if (statueLevel + 1 >= statue.Length) {
			return true;
		}
	
		return false;
	}
	
}
