// Stand-in for iTween (the tweening script), not iTween itself: MoveTo and RotateTo, linear, over "time" seconds of frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	bool rotate, local;
	Vector3 from, to;
	float elapsed;

	public static Hashtable Hash(params object[] pairs)
	{
		var hash = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.rotate = rotate;
		tween.local = args["islocal"] is true;
		tween.from = tween.Value;
		tween.to = new Vector3((float)args["x"], (float)args["y"], (float)args["z"]);
	}

	Vector3 Value
	{
		get => rotate ? (local ? transform.localEulerAngles : transform.eulerAngles) : (local ? transform.localPosition : transform.position);
		set
		{
			if (rotate && local) transform.localEulerAngles = value;
			else if (rotate) transform.eulerAngles = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// This stub ignores any "easetype" entry and always interpolates linearly, while iTween
		// applies the ease type given in the arguments and has many more ease types than linear.
		Value = Vector3.Lerp(from, to, elapsed / (float)args["time"]);
		if (elapsed < (float)args["time"]) return;
		Destroy(this);
		((GameObject)args["onCompleteTarget"]).SendMessage((string)args["onComplete"]);
	}
}
