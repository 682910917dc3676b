// The asset packs' example components (jobs E1 to E12) in the player's "Examples" scene.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Examples scene through the player's text commands and checks each example component,
/// either by its printed state or by reading game objects directly. xUnit builds a new instance for
/// every test, so the constructor's start and scene load give each test a freshly loaded scene. Run
/// sends commands in order and joins the replies with newlines, so an assertion can search the
/// whole combined text.
/// </summary>
public class ExamplesTests
{
	static string Run(params string[] lines)
	{
		return string.Join("\n", lines.Select(Player.Execute));
	}

	static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }

	/// <summary>
	/// Passes when the distance between the vectors is under 0.05; the failure message prints both
	/// values.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.05f, expected + " != " + actual); }

	public ExamplesTests()
	{
		Player.Start(null, false);
		Player.Execute("load Examples");
	}

	/// <summary>
	/// Both prefixes stop before the alpha value, so a match ignores it.
	/// </summary>
	const string Blue = "color=RGBA(0.235, 0.561, 0.788", Red = "color=RGBA(1.000, 0.000, 0.000";

	[Fact]
	public void E1_LoadExampleLoadsTheSceneByName()
	{
		Assert.Contains("== House", Run("send Menu LoadExample Main"));
		Assert.Equal("Main", Engine.loadedScene);
		Assert.Null(Player.Find("Menu"));
	}

	[Fact]
	public void E2_TapOnCubeTurnsItRedAndThePreviousCubeBack()
	{
		Assert.Contains(Blue, Run("show Cube"));
		Assert.Contains(Red, Run("tap Cube", "show Cube"));
		// Tapping the second cube turns it red and, as the next line checks, puts the first cube
		// back to blue.
		Assert.Contains(Red, Run("tap Cube#2", "show Cube#2"));
		Assert.Contains(Blue, Run("show Cube"));
	}

	[Fact]
	public void E3_MultiLayerUISetsAutoSelectAndPickLayers()
	{
		// With layers 1 and 3 switched off the tap does not pick the cube; the pick mask is then 1
		// | 1 << 9 = 513, layers 0 and 9 only.
		Assert.Contains(Blue, Run("send MultiLayer Layer1 false", "send MultiLayer Layer3 false", "tap Cube", "show Cube"));
		Assert.Equal(1 | 1 << 9, (int)EasyTouch.Get3DPickableLayer());
		// Turning layer 1 back on is not enough while auto-select is off; only once auto-select
		// returns does a tap turn the cube red.
		Assert.Contains(Blue, Run("send MultiLayer Layer1 true", "send MultiLayer SetAutoSelect false", "tap Cube", "show Cube"));
		Assert.Contains(Red, Run("send MultiLayer SetAutoSelect true", "tap Cube", "show Cube"));
	}

	[Fact]
	public void E4_TouchOnEmptySpaceSpawnsTheTouchObject()
	{
		// A touch that hits nothing reports finger 0 at z = -5 and spawns an object named after
		// the finger, whose text shows the finger index.
		Assert.Contains("Touch: finger 0 at (0.0, 0.0, -5.0)", Run("touch"));
		Assert.Equal("0", Player.Find("Finger 0").GetComponentInChildren<TextMesh>().text);
	}

	[Fact]
	public void E5_SpeechBubbleUnderHUDRootFollowsTheParticipant()
	{
		GameObject bubble = Player.Find("ChatBubble(Clone)");
		Assert.Equal("HUD", bubble.transform.parent.gameObject.name);
		Player.Find("Chatter").transform.position = new Vector3(-2, 1, 0);
		Run("wait 0.1");
		Near(new Vector3(-2, 1, 0), bubble.transform.position);
	}

	[Fact]
	public void E6_LanguageSelectionListsAndSetsTheLanguage()
	{
		Assert.Contains("items=English,French,German,Spanish value=English", Run("show Language"));
		Assert.Contains("Language: French", Run("send Language set_value French"));
		Assert.Equal("French", Localization.language);
	}

	[Fact]
	public void E7_LookAtTargetAndFacePointTurnTowardTheTarget()
	{
		Run("wait 2");
		Near(new Vector3(1, 0, 0), Player.Find("Looker").transform.forward);
		Near(new Vector3(-1, 0, 0), Player.Find("Facer").transform.forward);
	}

	[Fact]
	public void E8_PreviewButtonsOpenTheUrlAndSendTheMessage()
	{
		Assert.Equal("OpenURL https://example.com", Run("click OpenUrlButton"));
		Assert.Contains(Blue, Run("tap Cube", "click SendMessageButton", "show Cube"));
	}

	[Fact]
	public void E9_LabelStatusBarAndTextureSetAndRead()
	{
		Run("send Label set_text Hello", "send StatusBar SetText Ready");
		Assert.Equal("Hello", Get<SA_Label>("Label").text);
		Assert.Equal("Hello", Get<TextMesh>("LabelShadow").text);
		Assert.Equal("Ready", SA_StatusBar.text);
		Assert.Equal("Ready", Get<TextMesh>("StatusShadow").text);
		Get<SA_Texture>("Picture").texture = new Texture { name = "Photo" };
		Assert.Contains("texture=Photo", Run("show Picture"));
		Assert.Contains("texture=Blank", Run("show Bar"));
	}

	[Fact]
	public void E10_XScaleModifayerTakesTenPercentOfTheScreenWidth()
	{
		GameObject bar = Player.Find("Bar");
		// At the default width of 1280, ten percent is 128, give or take half a pixel; once the
		// width drops to 640, the bar must shrink to 64.
		Assert.InRange(PreviewScreenUtil.getObjectBounds(bar).width, 127.5f, 128.5f);
		Screen.width = 640;
		Run("wait 0.1");
		Assert.InRange(PreviewScreenUtil.getObjectBounds(bar).width, 63.5f, 64.5f);
	}

	[Fact]
	public void E11_ScreenPlacementPutsCornerAtTheUpperRightAnchor()
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Player.Find("Corner").transform.position);
		// Width 1280 less 64 and height 720 less 36 give the screen point (1216, 684), at depth 10
		// from the camera.
		Near(new Vector3(1280 - 64, 720 - 36, 10), p);
	}

	[Fact]
	public void E12_AnimatorsMoveTheirObjects()
	{
		float light = Get<Light>("Torch").intensity;
		Vector3 text = Player.Find("MovingText").transform.localPosition;
		Vector3 rotate = Player.Find("Rotate").transform.eulerAngles, sun = Player.Find("SunAndMoon").transform.eulerAngles;
		Run("wait 1");
		// One second turns Rotate by 90 degrees of yaw and SunAndMoon by 7; the torch, the text
		// and RotateThis only have to have changed.
		Near(rotate + new Vector3(0, 90, 0), Player.Find("Rotate").transform.eulerAngles);
		Near(sun + new Vector3(0, 7, 0), Player.Find("SunAndMoon").transform.eulerAngles);
		Assert.NotEqual(Quaternion.identity.w, Player.Find("RotateThis").transform.rotation.w);
		Assert.NotEqual(light, Get<Light>("Torch").intensity);
		Assert.NotEqual(text, Player.Find("MovingText").transform.localPosition);
	}
}
