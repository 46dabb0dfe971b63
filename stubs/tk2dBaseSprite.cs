// Stand-in for the 2D Toolkit sprite base: a sprite id among the names its collection holds.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public string[] spriteNames = new string[0];
	public int spriteId;

	public int GetSpriteIdByName(string spriteName)
	{
		return Array.IndexOf(spriteNames, spriteName);
	}
}
