/*
 * Moves a transform so it appears at one of nine screen anchors, optionally inset by a pixel
 * offset. Every public overload forwards to DoScreenPlacement, filling in Vector2.zero for the
 * offset and Camera.main for the camera when they are omitted. The anchor plus offset becomes a
 * screen point, which the camera converts to a world position at the target's current depth from
 * the camera, and that position is assigned to the target.
 */
using UnityEngine;

public static class ScreenPlacementExtension {
	#region extension methods for making this easy to do on all GameObjects and Transforms in your scene.
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.ScreenPlacement(ScreenPosition.POSITION);
	/// </summary>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
		// Camera.main is the camera tagged MainCamera; the GameObject overloads simply pass
		// target.transform.
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.ScreenPlacement(ScreenPosition.POSITION, Camera.main);
	/// </summary>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.ScreenPlacement(ScreenPosition.POSITION);
	/// </summary>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.ScreenPlacement(ScreenPosition.POSITION, Camera.main);
	/// </summary>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.transform.ScreenPlacement(ScreenPosition.POSITION);
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position) {
		// On a Transform, target.transform is the same Transform, so these overloads behave like
		// the GameObject ones.
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.transform.ScreenPlacement(ScreenPosition.POSITION, Camera.main);
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.transform.ScreenPlacement(ScreenPosition.POSITION, new Vector2(10f, -2f), Camera.main);
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	/// <summary>
	/// Convenient access for all GameObjects in your scene that are part of a screen. Use the extension method:
	/// gameObject.transform.ScreenPlacement(ScreenPosition.POSITION, new Vector2(10f, -2f), Camera.main);
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	#endregion
	
	/// <summary>
	/// Place an object at the given position of the screen
	/// </summary>
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		// Stays at the world origin if position matches none of the cases below.
		Vector3 newPos = Vector3.zero;
		// Depth for ScreenToWorldPoint is the target's z minus the camera's z, e.g. a camera at z
		// -10 and a target at z 0 give 10, so the object keeps its z plane.
		float zPos = -renderingCamera.transform.position.z + target.position.z;

		// x offsets count inward from the left or right edge and rightward from the centre; y
		// offsets count down from the top and from the centre, and up from the bottom.
		switch (position) {
			case ScreenPosition.UpperLeft:
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.UpperMiddle:
				// Screen.width / 2 is integer division, so an odd width of 801 gives a centre of
				// 400.
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.UpperRight:
				// Example on an 800 by 600 screen with offset (10, 20): the screen point is (790,
				// 580), ten pixels in from the right and twenty down from the top.
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.Left:
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.Middle:
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.Right:
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.LowerLeft:
				// The bottom row uses the offsets directly, since screen y grows upward from the
				// bottom edge.
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.LowerMiddle:
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, zPos));
				break;
			case ScreenPosition.LowerRight:
				newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zPos));
				break;
		}

		// Only position is written; rotation and scale are left as they were.
		target.transform.position = newPos;
	}
}
