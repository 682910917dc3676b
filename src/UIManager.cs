/*
 * Keeps the main HUD in step with the game: coin totals, coins per second, prestige and gem
 * counts, and the double or triple coin banner. It also switches which single panel is shown.
 * Start subscribes UpdateCoins to the level manager's coin event and begins a loop that refreshes
 * the per-second readouts and bonus visuals once a second. Every Show method first hides all
 * panels through HideAllUI and then opens one. While the game manager's merchantActive flag is
 * set, the panel switches are skipped, so the merchant screen stays in front.
 */
using UnityEngine;
using System.Collections;

public class UIManager : UIMaster {

	public CoreUI coreUI;
	public TutorialUI tutorialUI;
	public HudTextUI hudUI;
	public SmithyUI smithyUI;
	public AlchemyUI alchemyUI;
	public MerchantUI merchantUI;
	public OptionsUI optionsUI;
	public StatueUI statueUI;
	public ResetUI resetUI;
	public QuestUI questsUI;
	public IdleUI idleUI;
	public FastTravelUI fastTravelUI;
	public NormalQuestUI normalQuestUI;
	public SpotLightUI spotLightUI;
    public RateUI rateUI;
	public CastleUI castleUI;
	public EmptyUI emptyUI;

	//Main UI
	public UILabel buildingNameLabel;
	public UILabel coinsLabel;
	public UILabel coinsPerSecLabel;
	public UILabel prestigeForMore;
	
	public UISprite coinsSprite;
	public UILabel doubleCoins;
	
	public Transform merchant1;
	public Transform merchant2;
	
	public Transform prestigeSprite;
	public UILabel prestigeLevel;
	public Transform gemSprite;
	public UILabel gemCount;

	public Transform leftArrow;
	public Transform rightArrow;

	public Color goldColour;

	public Transform background;

	/// <summary>
	/// Snaps alpha to 0 before fading to 1 over 0.3s, so the fade always starts from transparent
	/// even if a hide fade was half done.
	/// </summary>
	public void ShowBackground() {
		background.gameObject.SetActive (true);
		TweenAlpha.Begin (background.gameObject, 0f, 0f);
		TweenAlpha.Begin (background.gameObject, 0.3f, 1f);
	}

	/// <summary>
	/// Only fades to 0; the object is left active.
	/// </summary>
	public void HideBackground() {
		TweenAlpha.Begin (background.gameObject, 0.3f, 0f);
	}

	void Start () {
		GetLevelManager().updateCoins+=UpdateCoins;
		// Sets the label once before the first one-second tick, so the label never shows stale
		// text.
		if(GetLevelManager().GetCoins()>=GetGameManager().GetCurrentPrestige().maxCoins){
			coinsPerSecLabel.text="Max Coins Reached";
		}else{
			coinsPerSecLabel.text="0 Per Sec";
		}
		ShowPrestigeForMoreMessage ();
		StartCoroutine (CoinPerSeconds ());
	}
	
	/// <summary>
	/// Prestige level is a zero-based index into prestige, shown one higher: with five entries,
	/// level 2 shows "3" and level 4 shows "Max".
	/// </summary>
	public void UpdatePrestigeNumber (){
		if(GetGameManager().GetPrestigeLevel()==GetGameManager().prestige.Length-1){
			prestigeLevel.text="Max";
		}else{
			prestigeLevel.text=(GetGameManager().GetPrestigeLevel()+1).ToString("N0");
		}
		gemCount.text=GetGameManager().GetGemCount().ToString("N0");
	}

	/// <summary>
	/// Each run waits one second, refreshes the labels and then starts a new copy of itself, so the
	/// refresh repeats every second for as long as this object runs coroutines.
	/// </summary>
	IEnumerator CoinPerSeconds (){
		yield return new WaitForSeconds (1f);
		UpdatePrestigeNumber ();
		double coinsPerSec=GetLevelManager().GetCoinsPerSec();
		if(GetLevelManager().GetCoins()>=GetGameManager().GetCurrentPrestige().maxCoins){
			coinsPerSecLabel.text="Max Coins Reached";
		}else{
			coinsPerSecLabel.text=ConvertNumberToNiceNumber(coinsPerSec, false)+" Per Sec";
		}
		ShowPrestigeForMoreMessage ();
		// The merchants slide to local origin to show an active bonus: merchant1 for double coins,
		// and merchant2 as well for triple.
		if(GetLevelManager().ShouldDoubleCoins()){
			TweenPosition.Begin(merchant1.gameObject,0.25f, new Vector3(0f,0f,0f));
			if(GetLevelManager().ShouldTripleCoins())
			{
				TweenPosition.Begin(merchant2.gameObject,0.25f, new Vector3(0f,0f,0f));
				doubleCoins.text="TRIPLE COINS!!!";
			}else{
				doubleCoins.text="DOUBLE COINS!!!!!";
			}
			doubleCoins.gameObject.SetActive(true);
			// This alternates the scale each tick to make a pulse. For double coins the scale goes
			// 1 to 1.5 and back to 1. For triple coins it goes 1 to 2 and back to 1, because 2 is
			// also at least 1.5.
			if(doubleCoins.transform.localScale.x>=1.5f){
				TweenScale.Begin(doubleCoins.gameObject, 1f, new Vector3(1f,1f,1f));
			}else{
				if(GetLevelManager().ShouldTripleCoins())
				{
					TweenScale.Begin(doubleCoins.gameObject, 1f, new Vector3(2f,2f,2f));
				}else{
					TweenScale.Begin(doubleCoins.gameObject, 1f, new Vector3(1.5f,1.5f,1.5f));
				}
			}
		}else{
			// Without a bonus, the merchants slide 200 units out to either side.
			TweenPosition.Begin(merchant1.gameObject,0.25f, new Vector3(200f,0f,0f));
			TweenPosition.Begin(merchant2.gameObject,0.25f, new Vector3(-200f,0f,0f));
			doubleCoins.gameObject.SetActive(false);
		}
		StartCoroutine (CoinPerSeconds ());
	}
	
	public void UpdateCoins () {
		coinsLabel.text=ConvertNumberToNiceNumber(GetLevelManager().GetCoins(),true);
		// Puts the coin icon just right of the label. A label at x=0 with width 100 puts the icon
		// at x=75, so the icon tracks the label as the number's width changes.
		Vector3 coinPos = coinsLabel.transform.localPosition;
		coinPos=new Vector3(coinPos.x+ coinsLabel.width/2 + 25,coinPos.y, coinPos.z);
		coinsSprite.transform.localPosition=coinPos;
	}
	
	public void UpdateBuildingName () {
		// The merchant screen overrides the active building's name.
		if(GetGameManager().merchantActive){
			buildingNameLabel.text="Merchant";
		}else{
			buildingNameLabel.text=GetActiveBuilding().buildingName;
		}
	}

	/// <summary>
	/// Shows the arrow on the side of the spotlight building, by comparing x positions with the
	/// active building. With no spotlight building, or the same x, neither arrow shows.
	/// </summary>
	public void UpdateSpotLightArrows () {
		if (GetLevelManager ().activeSpotLightBuilding != null) {
			if (GetLevelManager ().activeSpotLightBuilding.transform.position.x < GetActiveBuilding ().transform.position.x) {
				leftArrow.gameObject.SetActive (true);
				rightArrow.gameObject.SetActive (false);
			} else if (GetLevelManager ().activeSpotLightBuilding.transform.position.x > GetActiveBuilding ().transform.position.x) {
				leftArrow.gameObject.SetActive (false);
				rightArrow.gameObject.SetActive (true);
			} else {
				leftArrow.gameObject.SetActive (false);
				rightArrow.gameObject.SetActive (false);
			}
		} else {
			leftArrow.gameObject.SetActive (false);
			rightArrow.gameObject.SetActive (false);
		}

		// These checks run last, so resetting or quest mode hides both arrows whatever the
		// position check chose.
		if(GetGameManager().IsResetting()){
			leftArrow.gameObject.SetActive (false);
			rightArrow.gameObject.SetActive (false);
		}

		if(GetLevelManager().IsQuestModeOn()){
			leftArrow.gameObject.SetActive (false);
			rightArrow.gameObject.SetActive (false);
		}
	}
	
	public void HideAllUIChangeBuilding () {
		HideAllUI();
		HideCoinsUI ();
	}

	/// <summary>
	/// Hides the coin and prestige readouts; the double coin banner and the arrows are left as they
	/// are.
	/// </summary>
	public void HideCoinsUI () {
		buildingNameLabel.gameObject.SetActive(false);
		coinsLabel.gameObject.SetActive(false);
		coinsSprite.gameObject.SetActive(false);
		coinsPerSecLabel.gameObject.SetActive(false);
		prestigeForMore.gameObject.SetActive(false);
		prestigeSprite.gameObject.SetActive(false);
		gemSprite.gameObject.SetActive(false);
	}

	void ShowPrestigeForMoreMessage () {
		// The message shows only when coins have hit the current prestige's cap and a higher
		// prestige still exists.
		if(GetLevelManager().GetCoins()>=GetGameManager().GetCurrentPrestige().maxCoins){
			if(GetGameManager().GetPrestigeLevel()==GetGameManager().prestige.Length-1){
				prestigeForMore.text=string.Empty;
			}else{
				prestigeForMore.text="(Prestige to earn more)";
			}
		}else{
			prestigeForMore.text=string.Empty;
		}
	}
	
	public void ShowMainUI () {
		buildingNameLabel.gameObject.SetActive(true);
		coinsLabel.gameObject.SetActive(true);
		coinsSprite.gameObject.SetActive(true);
		coinsPerSecLabel.gameObject.SetActive(true);
		prestigeForMore.gameObject.SetActive(true);
		// The prestige and gem icons turn on only after the first prestige; this method never
		// turns them off.
		if(GetGameManager().GetPrestigeLevel()>0){
			prestigeSprite.gameObject.SetActive(true);
			gemSprite.gameObject.SetActive(true);
			UpdatePrestigeNumber ();
		}
	}
	
	public void HideAllUI () {
		// Time scale is reset to 1 on every call, even when the merchant flag stops the panels
		// from being hidden.
		Time.timeScale=1.0f;
		if(!GetGameManager().merchantActive){
			coreUI.HideUI();
			hudUI.HideUI();
			smithyUI.HideUI();
			alchemyUI.HideUI();
			merchantUI.HideUI();
			optionsUI.HideUI();
			statueUI.HideUI();
			tutorialUI.HideUI();
			resetUI.HideUI();
			fastTravelUI.HideUI();
			questsUI.HideUI();
			idleUI.HideUI();
			spotLightUI.HideUI();
			normalQuestUI.HideUI();
			emptyUI.HideUI();
			rateUI.HideUI();
			castleUI.HideUI();
		}
	}

	public void ShowSpotLightUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			spotLightUI.ShowUI();
		}
		ShowMainUI();
	}
	
	public void ShowSmithyUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			smithyUI.ShowUI();
		}
		ShowMainUI();
	}

	public void ShowResetUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			resetUI.ShowUI();
		}
		ShowMainUI();
	}

	public void ShowQuestsUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			questsUI.ShowUI();
		}
		ShowMainUI();
	}
	
	public void ShowStatueUI () {
		// Statue, empty, fast travel and rate screens leave the HUD text panel hidden, unlike the
		// building screens.
		if(!GetGameManager().merchantActive){
			HideAllUI();
			statueUI.ShowUI();
		}
		ShowMainUI();
	}

	public void ShowAlchemyUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			alchemyUI.ShowUI();
		}
		ShowMainUI();
	}
	
	public void ShowCoreUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			coreUI.ShowUI();
		}
		ShowMainUI();		
	}
	
	public void ShowOptionsUI () {
		if(!GetGameManager().merchantActive){
			// Also hides the coin readouts, and nothing is reshown, so options is a full-screen
			// panel.
			HideAllUIChangeBuilding();
			optionsUI.ShowUI();
		}
	}
	
	public void ShowMerchantUI () {
		if(!GetGameManager().merchantActive){
			// HideAllUI has to run before the flag is set, because once merchantActive is true
			// HideAllUI skips every panel. Nothing in this class clears the flag.
			HideAllUI();
			GetGameManager().merchantActive=true;
			merchantUI.ShowUI();
		}
		UpdateBuildingName ();
	}
	
	public void ShowIdleUI () {
		// Idle and normal quest panels do not call ShowMainUI, so the coin readouts keep whatever
		// visibility they had.
		if(!GetGameManager().merchantActive){
			HideAllUI();
			idleUI.ShowUI();
		}
	}

	public void ShowQuestNormalUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			normalQuestUI.ShowUI();
		}
	}

	public void ShowEmptyUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			emptyUI.ShowUI();
		}
		ShowMainUI();
	}

	public void ShowFastTravelUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			fastTravelUI.ShowUI();
		}
		ShowMainUI();
	}

	public void ShowRateUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			rateUI.ShowUI();
		}
		ShowMainUI();
	}

	public void ShowCastleUI () {
		if(!GetGameManager().merchantActive){
			HideAllUI();
			hudUI.ShowUI();
			castleUI.ShowUI();
		}
		ShowMainUI();
	}
}
