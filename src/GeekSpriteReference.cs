/*
 * Points at a sprite by the name of a scene object holding a GeekSpriteCollection, plus a texture
 * key within that collection.
 */
using UnityEngine;

[System.Serializable]
public class GeekSpriteReference
{
	public string collectionGUID;
	public string textureGUID;

	public GeekSpriteReference(string collectionGUID, string textureGUID)
	{
		this.collectionGUID = collectionGUID;
		this.textureGUID = textureGUID;
	}

	public GeekSpriteCollection collection
	{
		get
		{
			// Looked up again on every access; a missing object gives null for collection, and so
			// also for data.
			GameObject collectionObject = GameObject.Find(collectionGUID);
			return (collectionObject == null ? null : collectionObject.GetComponent<GeekSpriteCollection>());
		}
	}

	public QuadData data
	{
		get { return (collection == null ? null : collection.GetSprite(textureGUID)); }
	}

	public bool IsValid()
	{
		return data != null;
	}
}
