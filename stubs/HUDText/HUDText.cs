// Stand-in for HUD Text's HUDText: Add shows a floating text, logged while the HUD text is shown and enabled.
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public void Add(string text, Color color, float stayDuration)
	{
		if (isActiveAndEnabled) Engine.Write("HUD: " + text);
	}
}
