using UnityEngine;

/// <summary>
/// This is just a quick example script showing the basics of attaching chat to a game object.
/// Attach this script to any game object you want to have a speech bubble.
/// </summary>

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
	public GameObject prefab;
	public Transform lookAt;

	HUDText mText;	// Cached version of the HUD text we're animating

	public HUDText hudText
	{
		get
		{
			return mText;
		}
	}

	void Start ()
	{
		if (HUDRoot.go == null)
		{
			Destroy(this);
			return;
		}
		else
		{
			// Add the speech bubble as a child for the HUD root node so it appears on the GUI
			GameObject go = NGUITools.AddChild(HUDRoot.go, prefab);
			mText = go.GetComponentInChildren<HUDText>();

			// Follow this transform
			go.AddComponent<UIFollowTarget>().target = transform;
		}

		if ( ChatManager.instance != null ){
			ChatManager.instance.AddParticipant(this);
		}
	}
}
