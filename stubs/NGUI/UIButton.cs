// Stand-in for NGUI's UIButton (isEnabled) and for the click NGUI's event system sends: Click reaches every
// component's OnClick when the object is shown and, if it is a button, enabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;

	public static bool Click(GameObject target)
	{
		if (target == null || !target.activeInHierarchy) return false;
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
