/*
 * Cleanse bonus: the user is removed from the given player list, then a coroutine keeps the
 * remaining players in a static list, plays the user's cleanse animation, waits 0.8 seconds,
 * clears that list and posts OnActionComplete. ShowEffect strips bonuses from and spawns an effect
 * on each player still in the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Cleanse : Bonus {

	/// <summary>
	/// Holds the caller's list object itself, so clearing it also empties the caller's list.
	/// </summary>
	static List<GamePlayer> cleanseList;
	
	public Cleanse() {
		type = BonusType.CLEANSE;
	}

    public static void ApplyLocal(GamePlayer p, List<GamePlayer> allPlayers) {
        allPlayers.Remove(p);
        JobManager.instance.StartCoroutine(Apply(p, allPlayers));
    }
	
	public static void ApplyFromServer( GamePlayer p, List<GamePlayer> allPlayers ) {
		allPlayers.Remove( p );
		JobManager.instance.StartCoroutine(Apply(p, allPlayers));
	}

	static IEnumerator Apply( GamePlayer p, List<GamePlayer> removePlayers ) {
        cleanseList = removePlayers;
		
		p.character.face.QueueExpression(EyeType.ANGRY_THIN, MouthType.WRY);
        yield return JobManager.instance.StartCoroutine(p.character.DoCleanse());
        yield return new WaitForSeconds(0.8f);
        
        cleanseList.Clear();
        Messenger.postMessage(GameMessageType.OnActionComplete);
	}
	
	public static void ShowEffect() {
		CameraManager.GetInstance().ResetCamera();	
		BonusManager.GetInstance().cleanseSound.Play();
		
		// Only finds players between Apply's assignment and its Clear call.
		foreach( GamePlayer p in cleanseList) {
			p.RemoveBonuses();
			int lvl = BMQualityManager.LevelFromQuality(BMQualityManager.GetLevel());
            GameObject effectPrefab;
			// Quality levels below 2 get the lighter effect prefab.
			if( lvl < 2 ) {
				effectPrefab = BonusManager.GetInstance().cleanseEffectLo;
			} else {
				effectPrefab = BonusManager.GetInstance().cleanseEffect;
			}
			GameObject effect = UnityEngine.Object.Instantiate( effectPrefab ) as GameObject;
			effect.transform.position = p.character.transform.position;
		}
	}
}
