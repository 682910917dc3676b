// Stand-in for EasyTouch: the gesture events (swipe end, simple tap, touch start), auto-select, auto-update and
// the 3D pickable layer mask, and Gesture. The player raises the gestures with Swipe, Tap and Touch.
using UnityEngine;

public class Gesture
{
	public int fingerIndex;
	public Vector2 position;
	public Vector2 swipeVector;
	public GameObject pickedObject;

	public Vector3 GetTouchToWorldPoint(float z)
	{
		Camera cam = Camera.main;
		Vector3 screen = new Vector3(position.x, position.y, z);
		return cam != null ? cam.ScreenToWorldPoint(screen) : screen;
	}
}

public static class EasyTouch
{
	public delegate void GestureHandler(Gesture gesture);
	public static event GestureHandler On_SwipeEnd;
	public static event GestureHandler On_SimpleTap;
	public static event GestureHandler On_TouchStart;

	static bool autoSelect = true;
	static bool autoUpdatePickedObject = true;
	static LayerMask pickableLayers = 1;

	public static void SetEnableAutoSelect(bool enable) { autoSelect = enable; }
	public static void SetAutoUpdatePickedObject(bool value) { autoUpdatePickedObject = value; }
	public static LayerMask Get3DPickableLayer() { return pickableLayers; }
	public static void Set3DPickableLayer(LayerMask mask) { pickableLayers = mask; }

	static Vector2 ScreenCentre { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

	// A swipe across the middle of the screen; it ends half the vector past the centre.
	public static void Swipe(Vector2 swipeVector)
	{
		Gesture g = new Gesture { swipeVector = swipeVector, position = ScreenCentre + swipeVector * 0.5f };
		if (On_SwipeEnd != null) On_SwipeEnd(g);
	}

	// A tap on an object: it is picked when auto-select is on and its layer is pickable.
	public static void Tap(GameObject target)
	{
		Input.PointAt(target);
		bool pickable = autoSelect && target != null && target.activeInHierarchy && (pickableLayers & (1 << target.layer)) != 0;
		Gesture g = new Gesture { position = Input.mousePosition, pickedObject = pickable ? target : null };
		if (On_SimpleTap != null) On_SimpleTap(g);
	}

	// A touch on empty space.
	public static void Touch(Vector2 screenPosition)
	{
		Gesture g = new Gesture { position = screenPosition };
		if (On_TouchStart != null) On_TouchStart(g);
	}

	internal static void Reset()
	{
		On_SwipeEnd = null;
		On_SimpleTap = null;
		On_TouchStart = null;
		autoSelect = true;
		autoUpdatePickedObject = true;
		pickableLayers = 1;
	}
}
