// Part of the stand-in for the Unity player: builds scene objects in code as Unity would deserialise them
// from the scene files, which are not written.
using System;
using System.Reflection;
using UnityEngine;

static class Scene
{
	// A new object under parent; a root is made inactive so nothing wakes before the scene is complete.
	public static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Make(name, parent, x, y, z).AddComponent<T>();
	}

	public static T Inactive<T>(T c) where T : Component
	{
		c.gameObject.SetActive(false);
		return c;
	}

	public static ButtonTrigger Button(ButtonType type, Transform parent, string name = null)
	{
		GameObject go = Make(name ?? type.ToString(), parent);
		go.AddComponent<UIButton>();
		ButtonTrigger trigger = go.AddComponent<ButtonTrigger>();
		trigger.button = type;
		return trigger;
	}

	// As Unity's serialiser leaves them: no null array, list or string in a script's saved fields.
	public static void Serialise(Transform t)
	{
		foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null || f.IsInitOnly) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(string)) f.SetValue(c, "");
			}
		foreach (Transform child in t) Serialise(child);
	}

	// Gives every unset reference field of c a child object of its own, named after the field, under
	// the panel of a UIMaster (or under c's object): labels, sprites, holders and the like that only
	// need to exist.
	public static void Fill(Component c, Transform parent = null)
	{
		parent = parent ?? (c is UIMaster ui && ui.panel != null ? ui.panel : c.transform);
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
			Type t = f.FieldType;
			if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (t == typeof(GameObject)) f.SetValue(c, Make(f.Name, parent));
			else if (t == typeof(Transform)) f.SetValue(c, Make(f.Name, parent).transform);
			else if (typeof(Component).IsAssignableFrom(t) && (!typeof(GameMaster).IsAssignableFrom(t) || t == typeof(MovingText)) && t != typeof(Camera)) f.SetValue(c, Make(f.Name, parent).AddComponent(t));
		}
	}
}
