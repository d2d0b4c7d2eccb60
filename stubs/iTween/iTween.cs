// Stand-in for iTween: each tween is a component on its target, run linearly over "time" seconds (default 1) on scaled or unscaled engine time; callbacks go by name through SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	char kind; // v value, b move by/add, t move to, r rotate add
	Hashtable args;
	float time = 1f, elapsed, done;
	bool unscaled, local;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(Hashtable a, string key) { return a.Contains(key) ? Convert.ToSingle(a[key]) : 0f; }

	static void Launch(GameObject target, Hashtable args, char kind, Vector3 from, Vector3 to, bool local)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind; t.args = args; t.from = from; t.to = to; t.local = local;
		if (args.Contains("time")) t.time = F(args, "time");
		t.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, 'v', new Vector3(F(args, "from"), 0, 0), new Vector3(F(args, "to"), 0, 0), false);
	}

	// Offsets in the object's own axes unless "space" is world.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, 'b', Vector3.zero, new Vector3(F(args, "x"), F(args, "y"), F(args, "z")), !"world".Equals(Convert.ToString(args["space"]), StringComparison.OrdinalIgnoreCase));
	}

	public static void MoveAdd(GameObject target, Hashtable args) { MoveBy(target, args); }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Launch(target, args, 't', local ? target.transform.localPosition : target.transform.position, (Vector3)args["position"], local);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, 'r', Vector3.zero, new Vector3(F(args, "x"), F(args, "y"), F(args, "z")), true);
	}

	void Update()
	{
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float k = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
		if (kind == 'v') Send("onupdate", from.x + (to.x - from.x) * k);
		else if (kind == 't')
		{
			if (local) transform.localPosition = Vector3.Lerp(from, to, k);
			else transform.position = Vector3.Lerp(from, to, k);
		}
		else if (kind == 'r') transform.localEulerAngles = transform.localEulerAngles + to * (k - done);
		else transform.position = transform.position + (local ? Turn(to * (k - done), transform.eulerAngles) : to * (k - done));
		done = k;
		if (k < 1f) return;
		Destroy(this);
		Send("oncomplete", null);
	}

	// v turned by Euler angles e (degrees), in the engine's order: z, then x, then y.
	static Vector3 Turn(Vector3 v, Vector3 e)
	{
		double z = e.z * Math.PI / 180, x = e.x * Math.PI / 180, y = e.y * Math.PI / 180;
		double a = v.x * Math.Cos(z) - v.y * Math.Sin(z), b = v.x * Math.Sin(z) + v.y * Math.Cos(z), c = v.z;
		double b2 = b * Math.Cos(x) - c * Math.Sin(x), c2 = b * Math.Sin(x) + c * Math.Cos(x);
		return new Vector3((float)(a * Math.Cos(y) + c2 * Math.Sin(y)), (float)b2, (float)(-a * Math.Sin(y) + c2 * Math.Cos(y)));
	}

	void Send(string key, object arg)
	{
		if (!args.Contains(key)) return;
		GameObject target = args[key + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage((string)args[key], arg);
	}
}
