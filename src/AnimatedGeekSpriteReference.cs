/*
 * Sprite reference carrying its own config, which an animation frame applies when swapped in.
 */
using UnityEngine;

[System.Serializable]
public class AnimatedGeekSpriteReference : GeekSpriteReference
{
	public SpriteConfigData config = new SpriteConfigData();

	public AnimatedGeekSpriteReference(string collectionGUID, string textureGUID)
		: base (collectionGUID, textureGUID)
	{

	}
}
