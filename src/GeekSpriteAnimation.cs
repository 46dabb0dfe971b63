/*
 * Serializable named list of frames, played at frameRate frames per second.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GeekSpriteAnimation
{
	public float frameRate = 30f;
	public string name = "Unknown";
	public List<AnimatedGeekSpriteReference> sprites = new List<AnimatedGeekSpriteReference>();
}
