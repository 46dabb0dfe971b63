/*
 * Drives one monkey figure: its character data, its layer, animations through BMonkeyAnimManager,
 * queued face expressions, walking, the intro camera and the name label. Animations run as
 * coroutines on the anim manager, and each one first shows any expression queued on the face.
 * MoveTilesDown only relays to onMoveTilesDown subscribers.
 */
using System;
using UnityEngine;
using System.Collections;

public class BMonkey : MonoBehaviour
{
	public event Action onMoveTilesDown;
	
	public BMonkeyAnimManager animManager;
	public BMonkeyFace face;
	public GameObject body;
	public Camera introCamera;
	public tk2dTextMesh nameLabel;
	
	public float walkTime = 0.5f;
	public float celebrateTime = 1f;
	public float cleanseTime = 1f;
	public float cleanseStrikeTime = 0.5f;
	
	// id, outfit data, celebration animation (AIs send only the id)
	public string[] charData;
	public string playerName;
	public int characterId;
	public string outfitData = string.Empty;
	public string celebration = string.Empty;
	public int introCameraSlot;
	
	public void RefreshCharacter ()
	{
		// charData must hold at least the id; a shorter array keeps the earlier outfitData and
		// celebration rather than clearing them.
		characterId = int.Parse(charData[0]);
		if (charData.Length > 1) outfitData = charData[1];
		if (charData.Length > 2) celebration = charData[2];
	}
	
	public void SetToLayer (string layerName)
	{
		SetLayer(transform, LayerMask.NameToLayer(layerName));
	}
	
	/// <summary>
	/// Recurses through all descendants, active or not.
	/// </summary>
	void SetLayer (Transform t, int layer)
	{
		t.gameObject.layer = layer;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i), layer);
	}
	
	Coroutine PlayAnim (string anim, float seconds)
	{
		face.ShowQueuedExpression();
		return animManager.StartCoroutine(animManager.Play(anim, seconds));
	}
	
	// -1 plays the character's own celebration, any other value the wardrobe item of that id.
	public void DoSmallCelebrate (int celebrationId)
	{
		string anim = celebration;
		// Any negative id, not only -1, takes the character's own celebration.
		if (celebrationId >= 0) anim = Jungle.GetInstance().wardrobe.GetAnimationItemById(celebrationId).animName;
		PlayAnim(anim, celebrateTime);
	}
	
	public IEnumerator DoCleanse ()
	{
		Coroutine anim = PlayAnim("cleanse", cleanseTime);
		// The effect shows cleanseStrikeTime into the animation, and the coroutine ends when the
		// animation does.
		yield return new WaitForSeconds(cleanseStrikeTime);
		
		Cleanse.ShowEffect();
		
		yield return anim;
	}
	
	public void MoveTilesDown ()
	{
		if (onMoveTilesDown != null) onMoveTilesDown();
	}
	
	public IEnumerator WalkTo (Vector3 target)
	{
		animManager.isAnimating = true;
		Vector3 start = transform.position;
		
		for (float t = 0; t < walkTime; t += Time.deltaTime)
		{
			// Movement is linear: with walkTime 0.5, at t 0.25 the figure is halfway, and after
			// the loop it snaps exactly onto target.
			transform.position = start + (target - start) * (t / walkTime);
			yield return null;
		}
		
		transform.position = target;
		animManager.isAnimating = false;
	}
	
	public void ShowForIntro ()
	{
		body.SetActiveRecursively(true);
	}
	
	public void HideForIntro ()
	{
		body.SetActiveRecursively(false);
	}
	
	public void EnableIntroCamera (int slot)
	{
		introCameraSlot = slot;
		introCamera.enabled = true;
	}
	
	public void DisableIntroCamera ()
	{
		introCamera.enabled = false;
	}
	
	public void DestroyIntroCamera ()
	{
		Destroy(introCamera.gameObject);
	}
	
	public void UpdateNameLabel ()
	{
		nameLabel.text = playerName;
		nameLabel.Commit();
	}
}
