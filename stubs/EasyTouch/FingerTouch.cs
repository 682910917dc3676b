// Stand-in for EasyTouch's example FingerTouch: the marker spawned at a touch; InitTouch remembers the finger,
// names the marker after it, writes the finger on its text and logs where it landed.
using UnityEngine;

public class FingerTouch : MonoBehaviour
{
	public int fingerIndex = -1;

	public void InitTouch(int finger)
	{
		fingerIndex = finger;
		gameObject.name = "Finger " + finger;
		TextMesh label = GetComponentInChildren<TextMesh>();
		if (label != null) label.text = finger.ToString();
		Engine.Write("Touch: finger " + finger + " at " + transform.position);
	}
}
