using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a scene file would hold, written as code: objects, components and wiring for the builders.
/// </summary>
public static class Ui
{
	public static GameObject Obj(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		return Obj(parent, name, active).AddComponent<T>();
	}

	public static TextMeshProUGUI Label(GameObject parent, string name, string text = "")
	{
		TextMeshProUGUI t = Add<TextMeshProUGUI>(parent, name);
		t.text = text;
		return t;
	}

	/// <summary>
	/// A button with a child "Text" label, as Unity's default button has.
	/// </summary>
	public static Button Button(GameObject parent, string name, UnityAction onClick, string label = "")
	{
		Button b = Add<Button>(parent, name);
		Label(b.gameObject, "Text", label);
		if (onClick != null)
		{
			b.onClick.AddListener(onClick);
		}
		return b;
	}

	public static Slider Slider(GameObject parent, string name, float min, float max, bool whole, UnityAction<float> onChange = null)
	{
		Slider s = Add<Slider>(parent, name);
		s.minValue = min;
		s.maxValue = max;
		s.wholeNumbers = whole;
		if (onChange != null)
		{
			s.onValueChanged.AddListener(onChange);
		}
		return s;
	}

	public static InputField Input(GameObject parent, string name, UnityAction<string> onChange = null)
	{
		InputField f = Add<InputField>(parent, name);
		if (onChange != null)
		{
			f.onValueChanged.AddListener(onChange);
		}
		return f;
	}

	/// <summary>
	/// The object at a path of names from a scene root ("Canvas/Menu/Load"), active or not.
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		foreach (GameObject root in Engine.Roots)
		{
			if (root.name != parts[0])
			{
				continue;
			}
			Transform t = root.transform;
			for (int i = 1; i < parts.Length && t != null; i++)
			{
				Transform next = null;
				for (int c = 0; c < t.childCount; c++)
				{
					if (t.GetChild(c).name == parts[i])
					{
						next = t.GetChild(c);
						break;
					}
				}
				t = next;
			}
			if (t != null)
			{
				return t.gameObject;
			}
		}
		return null;
	}
}
