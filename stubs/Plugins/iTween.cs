// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo and FadeTo with the keys the scripts
// pass, on a straight line whatever the easetype. Each tween is a component on the tweened object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed, delay, time;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		// With an odd count, this stub drops the last key. The real iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", args);
		tween.time = Number("time", args);
	}

	/// <summary>
	/// A missing time gives 0 here, so such a tween jumps to its end on its first frame, while the
	/// real iTween defaults time to 1 second.
	/// </summary>
	static float Number(string key, Hashtable args) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0; }

	bool local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	Vector3 value
	{
		get
		{
			if (kind == "scale") return transform.localScale;
			if (kind == "fade") return new Vector3(guiTexture ? guiTexture.color.a : guiText ? guiText.color.a : 0, 0, 0);
			return local ? transform.localPosition : transform.position;
		}
		set
		{
			if (kind == "scale") transform.localScale = value;
			else if (kind == "fade" && guiTexture) { Color c = guiTexture.color; c.a = value.x; guiTexture.color = c; }
			else if (kind == "fade" && guiText) { Color c = guiText.color; c.a = value.x; guiText.color = c; }
			else if (kind == "move" && local) transform.localPosition = value;
			else if (kind == "move") transform.position = value;
		}
	}

	/// <summary>On starting, the tween takes over from a running one of the same kind on the object.</summary>
	void Begin()
	{
		foreach (iTween other in gameObject.components.OfType<iTween>().ToArray())
			if (other != this && other.running && other.kind == kind) other.End(false);
		running = true;
		from = to = value;
		if (kind == "fade") to.x = Number("alpha", args);
		else if (args.ContainsKey("position")) to = (Vector3)args["position"];
		if (args.ContainsKey("x") && kind != "fade") to.x = Number("x", args);
		if (args.ContainsKey("y") && kind != "fade") to.y = Number("y", args);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!running && elapsed < delay) return;
		if (!running) Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		value = Vector3.Lerp(from, to, t);
		if (t >= 1) End(true);
	}

	void End(bool complete)
	{
		running = false;
		gameObject.components.Remove(this);
		destroyed = true;
		if (!complete || !args.ContainsKey("onComplete")) return;
		GameObject target = args.ContainsKey("onCompleteTarget") ? (GameObject)args["onCompleteTarget"] : gameObject;
		target.SendMessage((string)args["onComplete"]);
	}
}
