// Stand-in for NGUI's NGUITools.AddChild and UIFollowTarget (keeps a HUD element on its target and hides its
// children while the target is off the game camera's screen).
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	public bool disableIfInvisible = true;

	void LateUpdate()
	{
		if (target == null) return;
		transform.position = target.position;
		Camera cam = gameCamera != null ? gameCamera : Camera.main;
		if (!disableIfInvisible || cam == null) return;
		Vector3 p = cam.WorldToScreenPoint(target.position);
		bool visible = p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		foreach (Transform child in transform) child.gameObject.SetActive(visible);
	}
}
