// Stand-in for LeanTween: moveLocal moves an object's local position over time with its ease, then
// sends the onComplete message to the onCompleteTarget. It ticks on the engine's frames.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInCubic }

public class LeanTween : MonoBehaviour
{
	class Tween
	{
		public GameObject target;
		public Vector3 from;
		public Vector3 to;
		public float duration;
		public float elapsed;
		public Hashtable options;
	}

	static LeanTween instance;
	readonly List<Tween> tweens = new List<Tween>();

	public static void init(int maxSimultaneousTweens)
	{
		instance = new GameObject("LeanTween").AddComponent<LeanTween>();
	}

	public static void moveLocal(GameObject target, Vector3 to, float time, Hashtable options)
	{
		instance.tweens.Add(new Tween { target = target, from = target.transform.localPosition, to = to, duration = time, options = options });
	}

	void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			t.elapsed = System.Math.Min(t.elapsed + Time.deltaTime, t.duration);
			float p = t.elapsed / t.duration;
			if (Equals(t.options["ease"], LeanTweenType.easeInCubic))
			{
				p = p * p * p;
			}
			t.target.transform.localPosition = t.from + (t.to - t.from) * p;
			if (t.elapsed >= t.duration)
			{
				tweens.Remove(t);
				GameObject receiver = t.options["onCompleteTarget"] as GameObject;
				if (receiver)
				{
					receiver.SendMessage((string)t.options["onComplete"]);
				}
			}
		}
	}
}
