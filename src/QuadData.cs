/*
 * Measures a quad mesh once, keeping its vertices and UVs and its bounding width and height.
 * PushTo then writes scaled, offset copies of the four corners into shared arrays, so many quads
 * can fill one mesh. The caller sizes those arrays at four vertices and six triangle indices per
 * quad.
 */
using UnityEngine;

public class QuadData
{
	public float meshWidth;
	public float meshHeight;

	private Vector3[] vertices;
	private Vector2[] uvs;

	public QuadData(Mesh mesh)
	{
		vertices = mesh.vertices;
		uvs = mesh.uv;

		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		foreach (Vector3 v in vertices)
		{
			minX = Mathf.Min(minX, v.x);
			maxX = Mathf.Max(maxX, v.x);
			minY = Mathf.Min(minY, v.y);
			maxY = Mathf.Max(maxY, v.y);
		}
		meshWidth = maxX - minX;
		meshHeight = maxY - minY;
	}

	// Vertices run top left, top right, bottom right, bottom left.
	public void PushTo(ref Vector3[] verts, ref Vector2[] uvs, ref int[] tris, ref Color[] colors, Vector3 offset, int index, float scaleX, float scaleY)
	{
		for (int i = 0; i < 4; i++)
		{
			verts[index + i] = new Vector3(vertices[i].x * scaleX, vertices[i].y * scaleY, vertices[i].z) + offset;
			uvs[index + i] = this.uvs[i];
			colors[index + i] = Color.white;
		}

		// index must be a multiple of 4: index 8, the third quad, writes tris 12 to 17 as two
		// triangles sharing the diagonal from index to index + 2.
		int t = index / 4 * 6;
		tris[t] = index;
		tris[t + 1] = index + 1;
		tris[t + 2] = index + 2;
		tris[t + 3] = index;
		tris[t + 4] = index + 2;
		tris[t + 5] = index + 3;
	}
}
