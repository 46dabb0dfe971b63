/*
 * Keeps its object through scene loads by marking it in Awake, for every subclass.
 */
using UnityEngine;

public class StaticScript : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
