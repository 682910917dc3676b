/*
 * Plays the game's sound effects and music. Sound and music are switched on and off with the
 * "sound" and "music" save values; effects play only while sound is on, and the music source is
 * enabled only while music is on.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : GameMaster {

	public AudioSource soundSource;
	public AudioSource musicSource;

	public AudioClip buttonSound;
	public AudioClip tapSound;
	public AudioClip buildSound;
	public AudioClip purchaseSound;
	public AudioClip attackSound;
	public AudioClip swordSound;
	public AudioClip deadSound;
	public AudioClip victorySound;
	public AudioClip[] merchantSounds;
	// 0 fight start, 1 "Two", 2 "One", 3 attack, 4 victory, 5 defeat
	public AudioClip[] battleSounds;

	void Start () {
		UpdateMusic();
		GetUIManager().optionsUI.UpdateSoundButton();
		GetUIManager().optionsUI.UpdateMusicButton();
	}

	public bool IsSoundOn () {
		return GetGameManager().GetSaveData("sound") == 1;
	}

	public bool IsMusicOn () {
		return GetGameManager().GetSaveData("music") == 1;
	}

	public void ToggleSound () {
		if(IsSoundOn())
			GetGameManager().SaveData("sound", 0);
		else
			GetGameManager().SaveData("sound", 1);

		GetUIManager().optionsUI.UpdateSoundButton();
	}

	public void ToggleMusic () {
		if(IsMusicOn())
			GetGameManager().SaveData("music", 0);
		else
			GetGameManager().SaveData("music", 1);

		UpdateMusic();
		GetUIManager().optionsUI.UpdateMusicButton();
	}

	void UpdateMusic () {
		musicSource.enabled = IsMusicOn();
		if(IsMusicOn())
			musicSource.Play();
	}

	void PlaySound (AudioClip clip) {
		if(IsSoundOn())
			soundSource.PlayOneShot(clip);
	}

	public void PlaySoundSpecific (AudioSource source, AudioClip clip) {
		if(IsSoundOn())
			source.PlayOneShot(clip);
	}

	public void PlayButtonSound () {
		PlaySound(buttonSound);
	}

	public void PlayTapSound () {
		PlaySound(tapSound);
	}

	public void PlayBuildSound () {
		PlaySound(buildSound);
	}

	public void PlayPurchaseSound () {
		PlaySound(purchaseSound);
	}

	public void PlayAttackSound () {
		PlaySound(attackSound);
	}

	public void PlaySwordSound () {
		PlaySound(swordSound);
	}

	public void PlayDeadSound () {
		PlaySound(deadSound);
	}

	public void PlayVictorySound () {
		PlaySound(victorySound);
	}

	public void PlayMerchantSounds () {
		PlaySound(merchantSounds[Random.Range(0, merchantSounds.Length)]);
	}

	public void PlayBattleSounds (int number) {
		PlaySound(battleSounds[number]);
	}
}
