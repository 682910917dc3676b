// Stand-in for NGUI's UIPopupList (items, value; a new value raises onChange with current set), EventDelegate
// and Localization (language kept in PlayerPrefs, knownLanguages).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localization keeps four fixed languages, and its setter only saves and logs the choice; unlike
/// NGUI, it loads no language file.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();
	public Callback callback;

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate { callback = callback };
		list.Add(d);
		return d;
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList old = current;
			current = this;
			foreach (EventDelegate d in onChange.ToArray())
				if (d.callback != null) d.callback();
			current = old;
		}
	}
}

public static class Localization
{
	public static string[] knownLanguages = { "English", "French", "German", "Spanish" };

	public static string language
	{
		get { return PlayerPrefs.GetString("Language", knownLanguages[0]); }
		set
		{
			PlayerPrefs.SetString("Language", value);
			Engine.Write("Language: " + value);
		}
	}
}
