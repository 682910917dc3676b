using UnityEngine;

/**
 * A manager for the day cycle. Depending on what time of day it is the sky color of the scene is changed
 * and it notifies others on the time of day so they can react to it. 
 * 
 * For this to work one should define transition phases with lightstates to make transitioning possible
 * Also the object should be connected to the light and sky renderer
 */
public class DayNightManager : GameMaster
{
	#region Inspector variables

    //the hours the transition states represent
	private const int fourToEightTime = 4;
	private const int eightToTwelveTime = 4;
	private const int twelveToFifteenTime = 3;
	private const int fifteenToNineteenTime = 4;
	private const int nineteenToTwentyTwoTime = 3;
	private const int twentyTwoToFourTime = 6;
    
    public Light sunLight;
    public Light shadowLight;
    public Renderer sky;

    private float transitionDuration;
    
    //transition states
    public LightState[] fourToEight;
	public LightState[] eightToTwelve;
	public LightState[] twelveToFifteen;
	public LightState[] fifteenToNineteen;
	public LightState[] nineteenToTwentyTwo;
	public LightState[] twentyTwoToFour;

    public LightState activeLightState;
    
    private bool lightOn;

    private float transitionTime;
    private Color startSkyColor, targetSkyColor;
    private Color startAmbientSkyColor, targetAmbientSkyColor;
    private Color startSunColor, targetSunColor;
    private Color startShadowColor, targetShadowColor;
    private float startShadowIntensity, targetShadowIntensity;
 
    /** A delegate method that can be used by others to call so they know when it is daytime or nighttime.
     *  This is useful for starting day/night specific activities such as turning lights on at night.
     * */
    public delegate void ToggleLights(bool state);
    public event ToggleLights toggleLights;


    #endregion

    #region Awake
    private void Awake()
    {
        activeLightState = twentyTwoToFour[Random.Range(0, twentyTwoToFour.Length)];

        ChangePhase();
    }

    #endregion
    #region Method: changePhase
    /**
     * when called it switches a new phase for the day/night cylce
     */
    public void ChangePhase()
    {   
        float timeInGameSeconds = 0;
        
        switch (activeLightState.GetNextStage())
        {
            case TimeOfDay.FourToEight:
                
                activeLightState = fourToEight[Random.Range(0, fourToEight.Length)];
                timeInGameSeconds = fourToEightTime;
                break;
            case TimeOfDay.EightToTwelve:
                
                activeLightState = eightToTwelve[Random.Range(0, eightToTwelve.Length)];
                timeInGameSeconds = eightToTwelveTime;
                break;
            case TimeOfDay.TwelveToFifteen:
                
                activeLightState = twelveToFifteen[Random.Range(0, twelveToFifteen.Length)];
                timeInGameSeconds = twelveToFifteenTime;
                break;
            case TimeOfDay.FifteenToNineteen:
                
                activeLightState = fifteenToNineteen[Random.Range(0, fifteenToNineteen.Length)];
                timeInGameSeconds = fifteenToNineteenTime;
                break;
            case TimeOfDay.NineteenToTwentyTwo:
                
                activeLightState = nineteenToTwentyTwo[Random.Range(0, nineteenToTwentyTwo.Length)];
                timeInGameSeconds = nineteenToTwentyTwoTime;
                break;
            case TimeOfDay.TwentyTwoToFour:
                
                activeLightState = twentyTwoToFour[Random.Range(0, twentyTwoToFour.Length)];
                timeInGameSeconds = twentyTwoToFourTime;
                break;
        }

        transitionTime = 0;
        transitionDuration = timeInGameSeconds * timeModifier;

        targetAmbientSkyColor = activeLightState.ambientSkyColor;
        targetSunColor = activeLightState.sunColor;
        targetShadowColor = activeLightState.shadowColor;
        targetShadowIntensity = activeLightState.shadowIntensity;
        targetSkyColor = activeLightState.skyColor;

        startAmbientSkyColor = RenderSettings.ambientSkyColor;
        startSunColor = sunLight.color;
        startShadowColor = shadowLight.color;
        startShadowIntensity = shadowLight.intensity;
        startSkyColor = sky.material.color;
    }
    #endregion

    #region Update method

    // Update is called once per frame
    void Update()
    {
        if (activeLightState == null) {
            return;
        }

        RenderSettings.ambientSkyColor = Color.Lerp(startAmbientSkyColor, targetAmbientSkyColor, transitionTime);
        sunLight.color = Color.Lerp(startSunColor, targetSunColor, transitionTime);
        sky.material.color = Color.Lerp(startSkyColor, targetSkyColor, transitionTime);
        shadowLight.color = Color.Lerp(startShadowColor, targetShadowColor, transitionTime);
        shadowLight.intensity = Mathf.Lerp(startShadowIntensity, targetShadowIntensity, transitionTime);

        if (activeLightState.turnOnLights)
        {
            if (transitionTime > 0.8f && lightOn == false) {
                lightOn = true;

                if (toggleLights != null) {
                    toggleLights(lightOn);
                }
            }
        } else {
            if (lightOn) {
                lightOn = false;

                if (toggleLights != null) {
                    toggleLights(lightOn);
                }
            }
        }
            
        if (transitionTime < 1) {
            transitionTime += Time.deltaTime / transitionDuration;
        } else {
            ChangePhase();
        }
    }

    #endregion
}
