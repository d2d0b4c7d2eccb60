using System;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One run of the game on a data folder, played by text commands: show [path], click &lt;path&gt;,
/// set &lt;path&gt; &lt;value&gt;, wait &lt;seconds&gt;, quit. A path is object names from a scene root joined
/// by '/'; the second and later of same-named siblings are told apart as name#2, name#3, ...
/// </summary>
public class Session
{
	public Session(string dataDir)
	{
		Directory.CreateDirectory(dataDir);
		Engine.Reset(dataDir);
		Engine.RegisterScene("_MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("Game", GameScene.Build);
		Engine.LoadScene("_MainMenu");
		for (int i = 0; i < 3; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// Runs one command and returns everything printed meanwhile, the scripts' logs and errors included.
	/// </summary>
	public string Do(string line)
	{
		StringWriter w = new StringWriter();
		TextWriter old = Console.Out, oldErr = Console.Error;
		Console.SetOut(w);
		Console.SetError(w);
		try
		{
			Run(line.Trim(), w);
		}
		catch (Exception e)
		{
			w.WriteLine("exception: " + e);
		}
		finally
		{
			Console.SetOut(old);
			Console.SetError(oldErr);
		}
		return w.ToString();
	}

	void Run(string line, TextWriter w)
	{
		string[] a = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string cmd = a.Length > 0 ? a[0] : "";
		if (cmd == "")
		{
			return;
		}
		if (cmd == "quit")
		{
			// Unity writes PlayerPrefs when the application quits.
			PlayerPrefs.Save();
			w.WriteLine("bye");
			return;
		}
		if (cmd == "wait" && a.Length > 1)
		{
			float s = float.Parse(a[1], CultureInfo.InvariantCulture);
			Engine.Advance(s);
			w.WriteLine("waited " + a[1] + " s");
			return;
		}
		if (cmd == "show")
		{
			StringBuilder sb = new StringBuilder();
			if (a.Length > 1)
			{
				GameObject go = Find(a[1]);
				if (go == null || !go.activeInHierarchy)
				{
					w.WriteLine((go == null ? "no object at " : "not active: ") + a[1]);
					return;
				}
				Show(go, a[1], sb);
			}
			else
			{
				foreach (GameObject root in Engine.Roots.ToArray())
				{
					Show(root, Name(root), sb);
				}
			}
			w.Write(sb.ToString());
			return;
		}
		if ((cmd == "click" && a.Length > 1) || (cmd == "set" && a.Length > 2))
		{
			GameObject go = Find(a[1]);
			string why = go == null ? "no object at " : !go.activeInHierarchy ? "not active: " : null;
			if (why == null && cmd == "click")
			{
				Button b = go.GetComponent<Button>();
				why = b == null ? "not a button: " : !b.interactable ? "button disabled: " : null;
				if (why == null)
				{
					w.WriteLine("clicked " + a[1]);
					b.onClick.Invoke();
				}
			}
			else if (why == null)
			{
				Slider s = go.GetComponent<Slider>();
				InputField f = go.GetComponent<InputField>();
				why = s == null && f == null ? "not a slider or input: " : !(s != null ? s : (Selectable)f).interactable ? "disabled: " : null;
				if (why == null && s != null)
				{
					s.value = float.Parse(a[2], CultureInfo.InvariantCulture);
				}
				else if (why == null)
				{
					f.text = a[2];
				}
				if (why == null)
				{
					w.WriteLine("set " + a[1] + " = " + a[2]);
				}
			}
			if (why != null)
			{
				w.WriteLine(why + a[1]);
				return;
			}
			// A second frame after a scene load lets the new scene's Start methods run.
			GameObject first = Engine.Roots.Count > 0 ? Engine.Roots[0] : null;
			Engine.Frame();
			if (Engine.Roots.Count == 0 || Engine.Roots[0] != first)
			{
				Engine.Frame();
			}
			return;
		}
		w.WriteLine("commands: show [path] | click <path> | set <path> <value> | wait <seconds> | quit");
	}

	/// <summary>
	/// The object's name in a path: name#k for the k-th of same-named siblings (k from 2).
	/// </summary>
	static string Name(GameObject go)
	{
		Transform p = go.transform.parent;
		int k = 1;
		if (p == null)
		{
			foreach (GameObject r in Engine.Roots)
			{
				if (r == go)
				{
					break;
				}
				k += r.name == go.name ? 1 : 0;
			}
		}
		else
		{
			for (int i = 0; p.GetChild(i) != go.transform; i++)
			{
				k += p.GetChild(i).name == go.name ? 1 : 0;
			}
		}
		return k == 1 ? go.name : go.name + "#" + k;
	}

	static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		GameObject at = null;
		foreach (string part in parts)
		{
			GameObject next = null;
			if (at == null)
			{
				foreach (GameObject r in Engine.Roots)
				{
					if (Name(r) == part)
					{
						next = r;
					}
				}
			}
			else
			{
				for (int i = 0; i < at.transform.childCount && next == null; i++)
				{
					GameObject c = at.transform.GetChild(i).gameObject;
					if (Name(c) == part)
					{
						next = c;
					}
				}
			}
			if (next == null)
			{
				return null;
			}
			at = next;
		}
		return at;
	}

	static void Show(GameObject go, string path, StringBuilder sb)
	{
		if (!go.activeInHierarchy)
		{
			return;
		}
		sb.Append(path);
		TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
		Text text = go.GetComponent<Text>();
		string t = tmp != null ? tmp.text : text != null ? text.text : null;
		Graphic tg = tmp != null ? tmp : text;
		if (t != null && tg.color.a * tg.tint.a == 0)
		{
			sb.Append(" [hidden]");
		}
		else if (t != null)
		{
			sb.Append(" \"").Append(t.Replace("\n", " | ")).Append('"');
		}
		Button b = go.GetComponent<Button>();
		if (b != null)
		{
			sb.Append(b.interactable ? " [button]" : " [button disabled]");
		}
		Slider s = go.GetComponent<Slider>();
		if (s != null)
		{
			sb.Append(" slider=" + F(s.value) + " (" + F(s.minValue) + ".." + F(s.maxValue) + ")");
		}
		InputField f = go.GetComponent<InputField>();
		if (f != null)
		{
			sb.Append(" input=\"" + f.text + "\"");
		}
		// Charts are drawn by Graph Maker; the player reads their axes and series as text.
		WMG_Axis_Graph g = go.GetComponent<WMG_Axis_Graph>();
		if (g != null)
		{
			sb.Append(" x=[" + string.Join(" | ", g.xAxis.axisLabels) + "] y=[" + string.Join(" | ", g.yAxis.axisLabels) + "]");
		}
		WMG_Series ser = go.GetComponent<WMG_Series>();
		if (ser != null)
		{
			sb.Append(" series \"" + ser.seriesName + "\":");
			foreach (Vector2 v in ser.pointValues)
			{
				sb.Append(" " + F(v.y));
			}
		}
		// The office is watched through its camera and avatars: where they are, and what they do.
		Camera cam = go.GetComponent<Camera>();
		if (cam != null)
		{
			sb.Append(" camera at " + P(go.transform.position) + " size=" + F(cam.orthographicSize));
		}
		if (go.GetComponent<EmployeeAvatarHandler>() != null)
		{
			Animator an = go.GetComponentInChildren<Animator>();
			sb.Append(" at " + P(go.transform.position));
			foreach (string flag in new[] { "Sitting", "standing", "Talking" })
			{
				sb.Append(an != null && an.GetBool(flag) ? " " + flag : "");
			}
		}
		sb.Append('\n');
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject c = go.transform.GetChild(i).gameObject;
			Show(c, path + "/" + Name(c), sb);
		}
	}

	static string P(Vector3 v)
	{
		return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
	}

	static string F(float v)
	{
		return v.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
