using UnityEngine;
using System.Collections.Generic;

// A scene object named by its collection GUID; each sprite is a quad mesh named by its texture GUID.
public class GeekSpriteCollection : MonoBehaviour
{
	public int textureWidth = 256;
	public int textureHeight = 256;
	public List<Mesh> sprites = new List<Mesh>();
	public List<GeekSpriteAnimation> animations = new List<GeekSpriteAnimation>();

	private Material material;

	public Material LoadMaterial()
	{
		if (material == null)
		{
			material = new Material();
			material.mainTexture = new Texture2D(textureWidth, textureHeight);
		}
		return material;
	}

	public QuadData GetSprite(string textureGUID)
	{
		Mesh mesh = sprites.Find(m => m.name == textureGUID);
		return (mesh == null ? null : new QuadData(mesh));
	}
}
