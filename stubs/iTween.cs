// Small working replacement of the iTween tween library: only MoveTo, in a straight line, in world
// space, counted in game time. Not the library itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3 from, to;
	float time, delay, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>After "delay", moves the object from where it is then to "position" over "time" seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.to = (Vector3)args["position"];
		tween.time = System.Convert.ToSingle(args["time"]);
		tween.delay = System.Convert.ToSingle(args["delay"] ?? 0);
	}

	void Update()
	{
		float last = elapsed - delay;
		elapsed += Time.deltaTime;
		if (elapsed < delay || last >= time)
			return;
		if (last < 0)
			from = transform.position;
		transform.position = Vector3.Lerp(from, to, (elapsed - delay) / time);
	}
}
