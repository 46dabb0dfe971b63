/*
 * Singleton for the cleanse sound and effect objects.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{
	private static BonusManager instance;
	
	public AudioSource cleanseSound;
	public GameObject cleanseEffect;
	public GameObject cleanseEffectLo;
	
	void Awake ()
	{
		instance = this;
	}
	
	public static BonusManager GetInstance ()
	{
		// Awake, which Unity runs during AddComponent, sets instance, so the new object is what
		// gets returned.
		if (instance == null) new GameObject("BonusManager").AddComponent<BonusManager>();
		return instance;
	}
}
