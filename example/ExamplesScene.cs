// Part of the stand-in for the Unity player: the "Examples" scene of the asset packs' example components,
// built in code as Unity would deserialise it from the scene file (not written).
using UnityEngine;
using static Scene;

static class ExamplesScene
{
	public static void Build()
	{
		Transform root = Make("Examples", null).transform;
		Transform prefabs = Make("Prefabs", root).transform;
		prefabs.gameObject.SetActive(false);
		Camera cam = Add<Camera>("Main Camera", root, 0, 0, -10);
		cam.tag = "MainCamera";

		Add<LoadExamples>("Menu", root);

		// EasyTouch's settings in the scene: the example's cubes are on layers 8 to 10, all pickable.
		EasyTouch.Set3DPickableLayer(1 | 1 << 8 | 1 << 9 | 1 << 10);
		GameObject selector = null;
		for (int layer = 8; layer <= 10; layer++)
		{
			GameObject cube = Make("Cube", root, layer * 2 - 22, 3);
			cube.layer = layer;
			cube.AddComponent<Renderer>().material.color = new Color(60 / 255f, 143 / 255f, 201 / 255f);
			cube.AddComponent<Collider>();
			if (layer == 8) selector = cube;
		}
		selector.AddComponent<CubeSelect>();
		Add<MultiLayerUI>("MultiLayer", root);

		GameObject touch = Make("TouchObject", prefabs);
		touch.AddComponent<FingerTouch>();
		Add<TextMesh>("FingerText", touch.transform);
		Add<MutliFingersScreenTouch>("MultiFingers", root).touchGameObject = touch;

		GameObject hud = Make("HUD", root);
		hud.AddComponent<HUDRoot>();
		hud.AddComponent<ChatManager>();
		GameObject bubble = Make("ChatBubble", prefabs);
		Add<HUDText>("BubbleText", bubble.transform);
		Add<ChatParticipant>("Chatter", root, 3, 2).prefab = bubble;

		Add<UIPopupList>("Language", root).gameObject.AddComponent<LanguageSelection>();

		Transform target = Make("Target", root, 0, -4).transform;
		Add<LookAtTarget>("Looker", root, -6, -4).target = target;
		Add<FacePoint>("Facer", root, 6, -4).pointToLookAt = target.position;

		DefaultPreviewButton url = Add<DefaultPreviewButton>("OpenUrlButton", root);
		url.gameObject.AddComponent<SAOpenUrlOnClick>().url = "https://example.com";
		SASendMessageOnClick send = Add<DefaultPreviewButton>("SendMessageButton", root).gameObject.AddComponent<SASendMessageOnClick>();
		send.Reciver = selector;
		send.MethodName = "ResteColor";

		Transform label = Add<SA_Label>("Label", root).transform;
		Add<TextMesh>("LabelText", label).text = "Label";
		Add<TextMesh>("LabelShadow", label).text = "Label";
		SA_StatusBar status = Add<SA_StatusBar>("StatusBar", root);
		status.title = Add<TextMesh>("StatusTitle", status.transform);
		status.shadow = Add<TextMesh>("StatusShadow", status.transform);

		// One material shared by both renderers, as in the project; SA_Texture takes a copy of its own.
		Material shared = new Material { name = "Shared", mainTexture = new Texture { name = "Blank" } };
		Renderer picture = Add<Renderer>("Picture", root, -3, -1);
		picture.material = shared;
		picture.gameObject.AddComponent<SA_Texture>();
		Renderer bar = Add<Renderer>("Bar", root, 3, -1);
		bar.material = shared;
		bar.gameObject.AddComponent<XScaleModifayer>();

		// A scene script would place it in its Start; the scene's own camera needs no activation.
		Make("Corner", root).ScreenPlacement(ScreenPosition.UpperRight, new Vector2(64, 36), cam);

		Rotate rotate = Add<Rotate>("Rotate", root, -8, 0);
		rotate.axis = Vector3.up;
		rotate.rate = 90;
		Add<RotateThis>("RotateThis", root, -4, 0);
		Add<RotateSunAndMoon>("SunAndMoon", root, 0, 5);
		Add<Light>("Torch", root, 4, 0).gameObject.AddComponent<LightFlicker>();
		GameObject moving = Make("MovingText", root, 8, 0);
		moving.AddComponent<UILabel>().text = "+10";
		moving.AddComponent<MovingText>().offset = new Vector3(0, -1, 0);

		root.gameObject.SetActive(true);
	}
}
