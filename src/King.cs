/*
 * Drives the king figure. Start records his placed pose, moves him offstage by a fixed offset and
 * copies the inspector sound arrays into working lists. MoveKingToPosition runs him back with a 2
 * second tween, and TurnToFacePosition waits those same 2 seconds before showing his HUD text,
 * idling him and starting KingChat. KingChat speaks every 5 to 7 seconds, picking a list from the
 * active building's state, and PlaySound rotates the chosen line out of that list. HideKing stops
 * the chat and runs him back offstage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class King : GameMaster {
	
	public HUDText hudText;
	public Transform kingHolder;
	public KingSoundBite[] kingSounds;
	public KingSoundBite[] kingSoldierSounds;
	public KingSoundBite[] kingNoBuildingSounds;
	
	public List<KingSoundBite> kingSoundsList = new List<KingSoundBite>();
	public List<KingSoundBite> kingSoldierSoundsList = new List<KingSoundBite>();
	public List<KingSoundBite> kingBuildingSoundsList = new List<KingSoundBite>();
	
	private Vector3 kingStartPosition;
	private Vector3 kingStartPositionLocal;
	private Quaternion kingStartRotation;
	
	public KingSoundBite lastKingSound;
	public KingSoundBite lastKingSoldierSound;
	public KingSoundBite lastKingBuildingSound;
	
	public bool startLeft = false;
	
	public void MoveKingToPosition() {
		transform.LookAt(kingStartPosition);
		TweenPosition.Begin(gameObject, 2.0f, kingStartPositionLocal);
		transform.GetComponent<Animation>().Play("micro_run");
		// Stopping coroutines first leaves a single turn-and-chat chain running, even if the king
		// is sent back while he is already arriving or chatting.
		StopAllCoroutines();
		StartCoroutine(TurnToFacePosition());
	}
	
	IEnumerator TurnToFacePosition() {
		yield return new WaitForSeconds(2.0f);
		hudText.enabled = true;
		transform.GetComponent<Animation>().Play("micro_idle");
		transform.rotation = kingStartRotation;
		StartCoroutine(KingChat());
	}
	
	public void HideKing() {
		StopAllCoroutines();
		hudText.enabled = false;
		if(startLeft)
			transform.LookAt(kingStartPosition + new Vector3(-17.0f, 0.0f, 0.0f));
		else
			transform.LookAt(kingStartPosition + new Vector3(0.0f, 0.0f, -10.0f));
		transform.GetComponent<Animation>().Play("micro_run");
		if(startLeft)
			TweenPosition.Begin(gameObject, 2.0f, kingStartPositionLocal + new Vector3(-17.0f, 0.0f, 0.0f));
		else
			TweenPosition.Begin(gameObject, 2.0f, kingStartPositionLocal + new Vector3(0.0f, 0.0f, -10.0f));
	}
	
	/// <summary>
	/// Each run schedules a fresh copy of itself, so the loop ends only through StopAllCoroutines
	/// in HideKing or MoveKingToPosition. In quest mode nothing is said, but the loop keeps
	/// waiting. An unprotected building picks soldier lines before the unlock check is made.
	/// </summary>
	IEnumerator KingChat() {
		if(!GetLevelManager().IsQuestModeOn()) {
			if(!GetActiveBuilding().IsBuildingProtected()) {
				PlaySound(1, kingSoldierSoundsList);
			}
			else {
				if(!GetActiveBuilding().IsBuildingUnlocked()) {
					PlaySound(2, kingBuildingSoundsList);
				}
				else {
					PlaySound(3, kingSoundsList);
				}
			}
		}
		yield return new WaitForSeconds(Random.Range(5.0f, 7.0f));
		StartCoroutine(KingChat());
	}
	
	// Use this for initialization
	private void Start () {
		hudText = GetHudTextManager().AddKingText(kingHolder).GetComponent<HUDText>();
		hudText.enabled = false;
		// The placed pose is captured before the offstage offset is applied, so moving back
		// returns him to where the scene put him.
		kingStartPosition = transform.position;
		kingStartPositionLocal = transform.localPosition;
		kingStartRotation = transform.rotation;
		if(startLeft)
			transform.position = kingStartPosition + new Vector3(-17.0f, 0.0f, 0.0f);
		else
			transform.position = kingStartPosition + new Vector3(0.0f, 0.0f, -10.0f);
		SetUpSoundList(kingSounds, kingSoundsList);
		SetUpSoundList(kingSoldierSounds, kingSoldierSoundsList);
		SetUpSoundList(kingNoBuildingSounds, kingBuildingSoundsList);
	}
	
	/// <summary>
	/// The list must hold at least one bite when this is called. A random bite is shown and played,
	/// then the last bite of the same type is appended back and the new pick is removed, so one
	/// line can't play twice in a row. Example: with [A,B,C] and B picked, nothing returns and B is
	/// removed, leaving [A,C]. If C is then picked at index 1, B is appended to give [A,C,B] and C
	/// is removed, leaving [A,B]. A typeOfSound outside 1 to 3 drops the pick for good.
	/// </summary>
	public void PlaySound(int typeOfSound, List<KingSoundBite> soundsToList) {
		if(GetLevelManager().IsInFightMode())
			return;
		
		int index = Random.Range (0, soundsToList.Count);
		hudText.Add(soundsToList[index].kingText, Color.white, 1.0f);
		GetSoundManager().PlaySoundSpecific(GetComponent<AudioSource>(), soundsToList[index].kingSound);
		if(typeOfSound == 1) {
			if(lastKingSoldierSound != null) {
				soundsToList.Add(lastKingSoldierSound);
			}
			lastKingSoldierSound = soundsToList[index];
		}
		else if(typeOfSound == 2) {
			if(lastKingBuildingSound != null) {
				soundsToList.Add(lastKingBuildingSound);
			}
			lastKingBuildingSound = soundsToList[index];
		}
		else if(typeOfSound == 3) {
			if(lastKingSound != null) {
				soundsToList.Add(lastKingSound);
			}
			lastKingSound = soundsToList[index];
		}
		soundsToList.Remove(soundsToList[index]);
	}
	
	public void SetUpSoundList(KingSoundBite[] sounds, List<KingSoundBite> soundsToList) {
		for(int i = 0; i < sounds.Length; i++) {
			soundsToList.Add(sounds[i]);
		}
	}
}
