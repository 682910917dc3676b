using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class GameManager : GameMaster
{
    public bool amazonBuild = false;
	public int versionNumber;
    public Prestige[] prestige;
    public Quest[] quests;
    //References To Class
    public SoundManager soundManager;
    public static GameManager gameManager;
    public LevelManager levelManager;
    public UIManager uiManager;
    public GameCenter gameCenter;
    public DayNightManager dayNightManager;
    public AchievementManager achievementManager;
    public Castle castle;
    public CameraController cameraController;
    bool shouldShowSpecialButton;
    //MERCHANT BOOLS
    public bool merchantActive;
    bool gameActive;
    bool menuFromGame;
    bool merchantReward;
    public IAd iad;
    public InApp inApp;
    public InAppAndroid inAppAndroid;
    public InAppAmazon inAppAmazon;
    System.DateTime currentDate;
    System.DateTime oldDate;
    public bool isTablet = false;
    public int adStep = 0;
    bool useKeyboard = false;
    com.amazon.mas.cpt.ads.Ad amazonAd;
    com.amazon.mas.cpt.ads.IAmazonMobileAds mobileAds;
    public void CloseRateGameScreen()
    {
        GetActiveBuilding().UpdateBuilding();
    }

    void OnApplicationQuit()
    {
        if (HasQuestFlagBeenShown())
        {
            SaveDataString("sysString",System.DateTime.Now.ToBinary().ToString());
        }
    }

    void OnApplicationPause(bool state)
    {
        if (state)
        {
            if (HasQuestFlagBeenShown())
            {
                SaveDataString("sysString",System.DateTime.Now.ToBinary().ToString());
            }
        }
        else
        {
            CalculateTimeOffline();
            GetUIManager().coreUI.UpdateFastButton();
        }
    }

    public void CollectOfflineGold()
    {
        GetLevelManager().AddCoins(GetIdleGoldPool());
        SaveDataDouble("IdleGoldPool",0);
    }

    public void CalculateTimeOffline()
    {

        currentDate = System.DateTime.Now;
        if (HasQuestFlagBeenShown() == true && PlayerPrefs.GetString(("sysString")) != string.Empty)
        {
            long temp = System.Convert.ToInt64(PlayerPrefs.GetString("sysString"));

            //And back:
            System.DateTime oldDate = System.DateTime.FromBinary(temp);

            System.TimeSpan difference = currentDate.Subtract(oldDate);
            double totalSeconds = difference.TotalSeconds;
            if (totalSeconds > 21600)
            {
                totalSeconds = 21600;
            }
            else if (totalSeconds < 0)
            {
                totalSeconds = 0;
            }

            double coinsToAdd = GetLevelManager().OffLineGold() * totalSeconds;

            SaveDataDouble("IdleGoldPool", (GetIdleGoldPool() + coinsToAdd));
            SaveDataString("sysString", currentDate.ToBinary().ToString());

        }
    }
    public double GetIdleGoldPool()
    {
        return (GetSaveDataDouble("IdleGoldPool"));
    }

    public void RateGame()
    {
        #if UNITY_ANDROID
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.DravaTro.MoreGoldNow");
        #endif
        SaveData("VersionNumberRate", versionNumber);
        LogClickedToRate();
        GetUIManager().ShowCoreUI();

    }
    bool ShouldShowRatePanel()
    {
        if (GetSaveData("RateStep") >= 3)
        {
            if (GetSaveData("VersionNumberRate") == versionNumber)
            {
                return false;
            }
            return true;
        }
        return false;
    }
    public void SetQuestFlag()
    {
        SaveData("QuestFlag",1);
    }
    public bool HasQuestFlagBeenShown()
    {
        if (GetSaveData("QuestFlag") == 1)
        {
            return true;
        }
        return false;
    }
    public void CompleteTutorial()
    {
        SaveData("Tutorial", 1);
    }
    public bool IsTutorialComplete()
    {
        if (GetSaveData("Tutorial") == 1)
        {
            return true;
        }
        return false;
    }
    public void ReturnFromMerchant()
    {
        merchantActive = false;
        SetMerchantTargetTime(GetMerchantCurrentTime() + 200);
        GetUIManager().UpdateBuildingName();
        GetActiveBuilding().UpdateBuilding();
    }

    
    public void LogFacebookClick()
    {
        Prime31.FlurryAnalytics.logEvent("FacebookClick");
    }
	
	public void LogTwitterClick()
    {
        Prime31.FlurryAnalytics.logEvent("TwitterClick");
    }
    public void LogQuestComplete()
    {
        Prime31.FlurryAnalytics.logEvent("Quest"+GetQuestNo());
    }
    public void LogPrestige()
    {
        Prime31.FlurryAnalytics.logEvent("Prestige" + GetPrestigeLevel());
    }
    public void LogFiveHopesClick()
    {
        Prime31.FlurryAnalytics.logEvent("FiveHopesClick");
    }
    public void LogMerceneriesKilled()
    {
        Prime31.FlurryAnalytics.logEvent("MerceneriesKilled");
    }
    public void LogBuildingUpgrade()
    {
        Prime31.FlurryAnalytics.logEvent("BuildingUpgrade");
    }
    public void LogShowRatingPanel()
    {
        Prime31.FlurryAnalytics.logEvent("ShowRatingPanel");
    }
    public void LogClickedToRate()
    {
        Prime31.FlurryAnalytics.logEvent("PressedRate");
    }
    public void LogCastleLevel()
    {
        Prime31.FlurryAnalytics.logEvent("Castle" + GetCastleLevel());
    }
    //general save
    public void SaveDataString(string saveData, string value)
    {
        PlayerPrefs.SetString(saveData, value);
    }
    public string GetSaveDataString(string saveData)
    {
        return PlayerPrefs.GetString(saveData);
    }

    public void SaveData(string saveData, int value)
    {
        PlayerPrefs.SetInt(saveData, value);
    }
    public int GetSaveData(string saveData)
    {
        return PlayerPrefs.GetInt(saveData);
    }

    public void SaveDataFloat(string saveData, float value)
    {
        PlayerPrefs.SetFloat(saveData, value);
    }
    public float GetSaveDataFloat(string saveData)
    {
        return PlayerPrefs.GetFloat(saveData);
    }

    public void SaveDataDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }
    public double GetSaveDataDouble(string key)
    {
        if (PlayerPrefs.GetString(key) == string.Empty)
        {
            return 0;
        }
        return System.Convert.ToDouble(PlayerPrefs.GetString(key));
    }
    public long GetSaveDataLong(string key)
    {
        int lowBits = PlayerPrefs.GetInt(key + "_lowBits");
        int highBits = PlayerPrefs.GetInt(key + "_highBits");
        ulong value = (uint)highBits;
        value <<= 32;
        return (long)(value | (uint)lowBits);
    }
    public void SaveDataLong(string key, long value)
    {
        int lowBits, highBits;
        SplitLong(value, out lowBits, out highBits);
        PlayerPrefs.SetInt(key + "_lowBits", lowBits);
        PlayerPrefs.SetInt(key + "_highBits", highBits);
    }
    private void SplitLong(long input, out int lowBits, out int highBits)
    {
        lowBits = (int)(uint)input;
        highBits = (int)(uint)(input >> 32);
    }
    public bool UseKeyBoard()
    {
        return false;
    }
    bool reseting;

    void DecideIfTablet()
    {
    }

    void Awake()
    {
        if (GetSaveData("CustomID") == 0)
        {
            SaveData("CustomID", Random.Range(0, int.MaxValue));
        }
    
        DontDestroyOnLoad(gameObject);
        gameManager = this;
        if (GetSaveData("SetUp") == 0)
        {
            SaveData("SetUp", 1);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);
        }
        if (IsAmazonBuild() == false && Advertisement.isSupported)
        {
            
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }

        if (IsAmazonBuild())
        {
            Prime31.FlurryAnalytics.startSession("YOUR_FLURRY_AMAZON_API_KEY");
            if (!AdvertsRemoved())
            {
                Prime31.ChartboostAndroid.init("YOUR_CHARTBOOST_AMAZON_APP_ID", "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE", true);
                mobileAds = com.amazon.mas.cpt.ads.AmazonMobileAdsImpl.Instance;

                com.amazon.mas.cpt.ads.ApplicationKey appKey = new com.amazon.mas.cpt.ads.ApplicationKey();
                appKey.StringValue = "YOUR_AMAZON_ADS_APPLICATION_KEY";

                mobileAds.SetApplicationKey(appKey);

                com.amazon.mas.cpt.ads.Placement placement = new com.amazon.mas.cpt.ads.Placement();
                placement.Dock = com.amazon.mas.cpt.ads.Dock.TOP;
                placement.HorizontalAlign = com.amazon.mas.cpt.ads.HorizontalAlign.CENTER;
                placement.AdFit = com.amazon.mas.cpt.ads.AdFit.FIT_AD_SIZE;
                amazonAd = mobileAds.CreateFloatingBannerAd(placement);
                mobileAds.LoadAndShowFloatingBannerAd(amazonAd);
                Prime31.ChartboostAndroid.cacheRewardedVideo("VideoSpot");
                
                StartCoroutine(AmazonRefreshIEnumerator());
            }
        }
        else
        {
           
            Prime31.ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
            if (!AdvertsRemoved())
            {
                AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
            }
            Prime31.FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY");
        }
    }

    IEnumerator AmazonRefreshIEnumerator()
    {
        yield return new WaitForSeconds(45f);
        if (!AdvertsRemoved())
        {
            mobileAds.CloseFloatingBannerAd(amazonAd);
            com.amazon.mas.cpt.ads.Placement placement = new com.amazon.mas.cpt.ads.Placement();
            placement.Dock = com.amazon.mas.cpt.ads.Dock.TOP;
            placement.HorizontalAlign = com.amazon.mas.cpt.ads.HorizontalAlign.CENTER;
            placement.AdFit = com.amazon.mas.cpt.ads.AdFit.FIT_AD_SIZE;
            amazonAd = mobileAds.CreateFloatingBannerAd(placement);
            mobileAds.LoadAndShowFloatingBannerAd(amazonAd);
            StartCoroutine(AmazonRefreshIEnumerator());
        }
    }

    void Start()
    {

        GetLevelManager().AddCoins(GetSaveDataLong("coins"));
        SaveDataLong("coins", 0);
        CalculateTimeOffline();
        IncreaseStepToShowRatePanel();
        if (GetMerchantTargetTime() == 0)
        {
            SetMerchantTargetTime(200);
        }
        else if (GetMerchantTargetTime() - GetMerchantCurrentTime() < 10)
        {
            SetMerchantTargetTime(10 + GetMerchantCurrentTime());
        }
        StartCoroutine(CheckForMerchantIEnumerator());
    }
    public void ShowMerchantAd()
    {
        if (IsAmazonBuild())
        {
            Prime31.ChartboostAndroid.showRewardedVideo("VideoSpot");
        }
        else if (Advertisement.isReady("rewardedVideoZone"))
        {
            if (PlayUnityVideoAd())
            {
                
            }
        }
    }
    void didCompleteRewardedVideoEvent(int reward)
    {
        MerchantReward();
        Prime31.ChartboostAndroid.cacheRewardedVideo("VideoSpot");
    }
    void didFailToLoadRewardedVideoEvent(string location, string error)
    {
        Prime31.ChartboostAndroid.cacheRewardedVideo("VideoSpot");
    }
   
    public bool IsMerchantRewardCoins()
    {
        return merchantReward;
    }
    private bool PlayUnityVideoAd()
    {
        return ShowAd("rewardedVideoZone");
    }

    public bool AdvertsRemoved()
    {
        if (GetSaveData("bought") == 1)
        {
            return true;
        }
        return false;
    }
    public void RemoveAds()
    {
        SaveData("bought", 1);
        if(IsAmazonBuild()){
			mobileAds.CloseFloatingBannerAd(amazonAd);
		}else{
			AdMobAndroid.destroyBanner();
		}
    }
    public bool GemsDoubled()
    {
        if (GetSaveData("gemDouble") == 1)
        {
            return true;
        }
        return false;
    }
    public void DoubleGems()
    {
        SaveData("gemDouble", 1);
    }
    void OnEnable()
    {
        Prime31.ChartboostAndroidManager.didCompleteRewardedVideoEvent += didCompleteRewardedVideoEvent;
        Prime31.ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += didFailToLoadRewardedVideoEvent;
    }
    void OnDisable()
    {
        Prime31.ChartboostAndroidManager.didCompleteRewardedVideoEvent -= didCompleteRewardedVideoEvent;
        Prime31.ChartboostAndroidManager.didFailToLoadRewardedVideoEvent -= didFailToLoadRewardedVideoEvent;
    } 
    /// <summary>
    /// Shows an ad using the platform's displaying UI. 
    /// </summary>
    /// <param name="zone">Zone.</param>
    public bool ShowAd(string zone = null, bool pauseGameDuringAd = true)
    {
        if (string.IsNullOrEmpty(zone))
            zone = null;

        if (!Advertisement.isReady(zone))
        {
            Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone ({0}) is not ready.", zone == null ? "default" : zone));
            return false;
        }
        var options = new ShowOptions { pause = pauseGameDuringAd, resultCallback = HandleShowResult };
        Advertisement.Show(zone, options);
        return true;
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                MerchantReward();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    void MerchantReward()
    {
        SetMerchantTargetTime(GetMerchantCurrentTime() + 200);
        if (IsMerchantRewardCoins())
        {
            GetLevelManager().AddCoins(GetLevelManager().GetMerchantGold());
            GetLevelManager().SaveCoinDataProperly();
        }
        else
        {
            if (GetLevelManager().GetMerchantLevel() < 8)
            {
                GetLevelManager().IncreaseMerchantLevel();
            }
        }
        GetUIManager().merchantUI.ShowSecondaryPanel();
    }
    bool CanShowMerchantPanel()
    {
        if (GetLevelManager().IsInFightMode())
        {
            return false;
        }
        if (merchantActive)
        {
            return false;
        }
        if (GetLevelManager().IsMoving())
        {
            return false;
        }
        if (GetUIManager().coreUI.infoPanelOpen)
        {
            return false;
        }
        if (GetUIManager().smithyUI.panelOut)
        {
            return false;
        }
        if (GetUIManager().alchemyUI.panelOut)
        {
            return false;
        }
        if (GetUIManager().statueUI.panelOut)
        {
            return false;
        }
        if (GetUIManager().spotLightUI.panelOut)
        {
            return false;
        }
        if (GetUIManager().fastTravelUI.panel.gameObject.activeSelf)
        {
            return false;
        }
        if (GetUIManager().questsUI.panelOut == true)
        {
            return false;
        }
        if (GetUIManager().merchantUI.panel.gameObject.activeSelf == true)
        {
            return false;
        }
        if (GetUIManager().resetUI.buyGemsPanelOut || GetUIManager().resetUI.getMoreGemsPanelOut || GetUIManager().resetUI.infoPanelOut)
        {
            return false;
        }
        if (GetLevelManager().doubleCoins == true)
        {
            return false;
        }
        if (GetLevelManager().ShouldTripleCoins() == true)
        {
            return false;
        }
        if (GetUIManager().optionsUI.panel.gameObject.activeSelf)
        {
            return false;
        }
        if (GetUIManager().rateUI.panel.gameObject.activeSelf)
        {
            return false;
        }
        if (GetUIManager().castleUI.panel.gameObject.activeSelf)
        {
            return false;
        }
        if (GetUIManager().idleUI.panel.gameObject.activeSelf)
        {
            return false;
        }
        if (GetLevelManager().IsQuestModeOn())
        {
            return false;
        }

        return true;
    }
    void StartMerchantProcess()
    {
        merchantReward = true;
        if (Random.Range(0, 2) == 1)
        {
            merchantReward = false;
        }
        if (GetLevelManager().GetMerchantLevel() >= 8)
        {
            merchantReward = true;
        }
        GetUIManager().ShowMerchantUI();
    }
    float GetMerchantCurrentTime()
    {
        return (GetSaveDataFloat("CurrentTime"));
    }
    float GetMerchantTargetTime()
    {
        return (GetSaveDataFloat("TargetTime"));
    }
    void SetMerchantCurrentTime(float amount)
    {
        SaveDataFloat("CurrentTime", amount);
    }
    void SetMerchantTargetTime(float amount)
    {
        SaveDataFloat("TargetTime", amount);
    }
    public int GetQuestNo()
    {
        return (GetSaveData("Quest"));
    }
    public void SetQuestNo(int amount)
    {
        SaveData("Quest", amount);
    }
    public void CompleteQuest()
    {
        SetQuestNo(GetGameManager().GetQuestNo() + 1);
        LogQuestComplete();
        GetLevelManager().UpdateAllQuestRewards();
        GetLevelManager().CalculateScore();
    }

    Quest activeQuest;
    public Quest GetCurrentQuest()
    {
        if (activeQuest == null)
        {
            if (quests.Length > GetQuestNo() && quests[GetQuestNo()] != null)
            {
                Transform newQuest = (Transform)Instantiate(quests[GetQuestNo()].transform, new Vector3(0, 0, 0), Quaternion.identity);
                activeQuest = newQuest.GetComponent<Quest>();
            }
        }
        return activeQuest;
    }


    public void DestroyActiveQuest()
    {
        Destroy(activeQuest.gameObject);
        activeQuest = null;
        GetCurrentQuest();
    }

    public bool IsQuestCompleted(int number)
    {
        if (number < GetQuestNo())
        {
            return true;
        }
        return false;
    }


    public int GetPrestigeLevel()
    {
        return (GetSaveData("Prestige"));
    }
    public void SetPrestigeLevel(int amount)
    {
        SaveData("Prestige", amount);
    }

    public Prestige GetCurrentPrestige()
    {
        return (prestige[GetPrestigeLevel()]);
    }

    public Prestige GetNextPrestige()
    {
        return (prestige[GetPrestigeLevel() + 1]);
    }

    public int GetGemCount()
    {
        return GetSaveData("GemCount");
    }

    public void SetGemCount(int amount)
    {
        SaveData("GemCount", amount);
    }


    public int GetCastleLevel()
    {
        return (GetSaveData("CastleMainLevel"));
    }
    public void SetCastleLevel(int amount)
    {
        SaveData("CastleMainLevel", amount);
    }



    public Castle GetCastle()
    {

        return (castle);
    }
    public void BuyGem()
    {
        if (GetLevelManager().GetCoins() >= GetCurrentPrestige().maxCoins)
        {
            GetLevelManager().BuyObject(GetCurrentPrestige().maxCoins);
            if (GemsDoubled())
            {
                SetGemCount(GetGemCount() + 2);
            }
            else
            {
                SetGemCount(GetGemCount() + 1);
            }
        }
    }

    public void IncreasePrestigeLevel()
    {
        if (GetPrestigeLevel() < prestige.Length - 1 && GetGemCount() >= GetNextPrestige().numberOfGems)
        {
            ResetGame();

        }
    }

    public void ResetGame()
    {

        reseting = true;
        GetUIManager().UpdateSpotLightArrows();
        StartCoroutine(ChangeBuilding());
    }

    public void FastTravel(Building buildingTarget)
    {
        int counter = 0;
        int counterTarget = 0;
        if (GetLevelManager().IsMoving())
        {
            return;
        }

        for (int i = 0; i < (GetLevelManager().buildingList.Length); i++)
        {
            if (GetLevelManager().buildingList[i].buildingUniqueID == Building.Windmill && !GetLevelManager().buildingList[i].IsBuildingUnlocked())
            {
                return;
            }
        }
        for (int i = 0; i < (GetLevelManager().buildingList.Length); i++)
        {

            if (buildingTarget == GetLevelManager().buildingList[i].buildingUniqueID)
            {

                counterTarget = i;
            }
        }

        for (int i = 0; i < (GetLevelManager().buildingList.Length); i++)
        {
            if (GetActiveBuilding().buildingUniqueID == GetLevelManager().buildingList[i].buildingUniqueID)
            {
                counter = i;
            }



        }
        int modifier = 0;
        if (counter == counterTarget)
        {
            return;
        }
        else if (counter > counterTarget)
        {
            modifier = -1;
        }
        else
        {
            modifier = 1;
        }





        StartCoroutine(FastTravelIEnumerator(modifier, buildingTarget));
    }

    IEnumerator FastTravelIEnumerator(int modifier, Building buildingTarget)
    {
        BuildingObject buildingBefore = GetLevelManager().GetActiveBuilding();
        GetLevelManager().FastForwardBuildings(modifier);

        yield return new WaitForSeconds(0.1f);
        if (GetLevelManager().GetActiveBuilding().buildingUniqueID == buildingTarget || GetLevelManager().GetActiveBuilding() == buildingBefore)
        {
            GetLevelManager().TurnOffMoving();
            GetUIManager().UpdateSpotLightArrows();
            if (GetActiveBuilding().king != null)
            {
                GetActiveBuilding().king.MoveKingToPosition();
            }
        }
        else
        {
            StartCoroutine(FastTravelIEnumerator(modifier, buildingTarget));
        }
    }

    IEnumerator ChangeBuilding()
    {
        GetLevelManager().ChangeBuilding(-1, true);
        if (GetLevelManager().GetActiveBuilding().buildingUniqueID == Building.Castle)
        {
            yield return new WaitForSeconds(1.5f);

            GetUIManager().ShowBackground();
            yield return new WaitForSeconds(0.5f);

            if (GetPrestigeLevel() < prestige.Length - 1 && GetGemCount() >= GetNextPrestige().numberOfGems)
            {
                SetGemCount(GetGemCount() - GetNextPrestige().numberOfGems);
                SetPrestigeLevel(GetPrestigeLevel() + 1);
                GetLevelManager().ResetBuildings();
                GetLevelManager().SetCoins(0d);
                SaveDataDouble("IdleGoldPool", 0);
                reseting = false;
                LogPrestige();
                GetLevelManager().UpdateAllQuestRewards();
                GetLevelManager().CalculateScore();
            }


            yield return new WaitForSeconds(0.5f);
            GetUIManager().HideBackground();

            yield return new WaitForSeconds(0.3f);
            if (GetActiveBuilding().IsBuildingUnlocked() == false)
            {
                GetUIManager().ShowCoreUI();
            }
            else
            {
                GetUIManager().ShowCastleUI();
            }
            if (GetActiveBuilding().king != null)
            {
                GetActiveBuilding().king.MoveKingToPosition();
            }
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            StartCoroutine(ChangeBuilding());
        }
    }

    public bool IsResetting()
    {
        return reseting;
    }


    IEnumerator CheckForMerchantIEnumerator()
    {
        yield return new WaitForSeconds(1f);
        CheckForMerchant();
        StartCoroutine(CheckForMerchantIEnumerator());
    }

    void IncreaseStepToShowRatePanel()
    {
        SaveData("RateStep", GetSaveData("RateStep") + 1);
    }

    void CheckForMerchant()
    {
        SetMerchantCurrentTime(GetMerchantCurrentTime() + 1f);
        if (GetMerchantCurrentTime() < GetMerchantTargetTime())
        {

            return;
        }
        //increase target by small amount if the panel can't be shown yet
        if (CanShowMerchantPanel() == false)
        {
            SetMerchantTargetTime(GetMerchantCurrentTime() + 2);
            return;
        }
        if (ShouldShowRatePanel() == true)
        {
            LogShowRatingPanel();
            SaveData("RateStep", 0);
            GetUIManager().ShowRateUI();

            return;
        }
        if (AdvertsRemoved())
        {
            StartMerchantProcess();
            GetSoundManager().PlayMerchantSounds();

            MerchantReward();
        }
        else if (IsAmazonBuild())
        {
            if (Prime31.ChartboostAndroid.hasCachedRewardedVideo("VideoSpot"))
            {

                StartMerchantProcess();
                GetSoundManager().PlayMerchantSounds();
            }
            else
            {
                Prime31.ChartboostAndroid.cacheRewardedVideo("VideoSpot");

            }
        }
        else if (Advertisement.isReady())
        {
            StartMerchantProcess();
            GetSoundManager().PlayMerchantSounds();

        }
    }
}
