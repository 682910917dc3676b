using UnityEngine;

/// <summary>
/// Very simple script that displays available languages as buttons.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Cache the list component.
	/// </summary>

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

	/// <summary>
	/// Subscribe to the event delegate.
	/// </summary>

	void Start ()
	{
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; });
	}

	/// <summary>
	/// Refresh the contents of the popup list.
	/// </summary>

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.items.Clear();
			
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			
			mList.value = Localization.language;
		}
	}
}
