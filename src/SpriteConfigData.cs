/*
 * Holds serializable sprite settings: tiling, scales, padding, UV options, four colours and
 * alignment. totalVerts and totalTri give the buffer sizes at four vertices and six triangle
 * indices per tile, so a 3 by 2 grid needs 24 vertices and 36 indices.
 */
using UnityEngine;

[System.Serializable]
public class SpriteConfigData
{
	public enum Align { BOTTOM_LEFT, CENTER, BOTTOM_CENTER, BOTTOM_RIGHT, LEFT_CENTER, RIGHT_CENTER, TOP_CENTER, TOP_LEFT, TOP_RIGHT }

	public int tilesX = 1;
	public int tilesY = 1;
	public float scale = 1f;
	public float scaleX = 1f;
	public float scaleY = 1f;
	public float paddingX;
	public float paddingY;
	public int contractUVLeft;
	public int contractUVRight;
	public int contractUVTop;
	public int contractUVBottom;
	public bool swapUVX;
	public bool swapUVY;
	public bool tileUVX;
	public bool tileUVY;
	public Color[] colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
	public Align alignType = Align.BOTTOM_LEFT;

	public int totalVerts
	{
		get { return tilesX * tilesY * 4; }
	}

	public int totalTri
	{
		get { return tilesX * tilesY * 6; }
	}
}
