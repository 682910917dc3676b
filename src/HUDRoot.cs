using UnityEngine;

/// <summary>
/// Simple script that just remembers the game object that had this script.
/// </summary>

[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot : MonoBehaviour
{
	static public GameObject go;
	void Awake () {go = gameObject;}
}
