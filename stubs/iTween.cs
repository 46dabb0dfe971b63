// Stand-in for the iTween plugin: moves an object's x with easeOutQuad over simulated time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutQuad
	}

	private int running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
		{
			tween = target.AddComponent<iTween>();
		}
		// Reads only x, islocal and time, and ignores keys such as y, z, easetype or oncomplete
		// that iTween honours.
		tween.StartCoroutine(tween.Move((float)args["x"], (bool)args["islocal"], (float)args["time"]));
	}

	public static int Count(GameObject target)
	{
		iTween tween = target.GetComponent<iTween>();
		return tween == null ? 0 : tween.running;
	}

	private IEnumerator Move(float x, bool isLocal, float time)
	{
		running++;
		float fromX = isLocal ? transform.localPosition.x : transform.position.x;
		float t = 0f;
		while (t < 1f)
		{
			yield return null;
			t = Mathf.Min(t + Time.deltaTime / time, 1f);
			float eased = fromX + (x - fromX) * t * (2f - t);
			Vector3 p = isLocal ? transform.localPosition : transform.position;
			if (isLocal)
				transform.localPosition = new Vector3(eased, p.y, p.z);
			else
				transform.position = new Vector3(eased, p.y, p.z);
		}
		running--;
	}
}
