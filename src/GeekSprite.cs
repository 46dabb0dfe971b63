/*
 * Builds a tiled quad mesh for one sprite. RegenerateMesh copies the sprite's quad once per tile,
 * scales and pads positions, shrinks and mirrors each tile's UVs, shifts everything for the chosen
 * alignment, then applies corner colors and raises OnSpriteRegenerated. SwapSprite changes the
 * sprite and config and always ends in a rebuild. In play mode the mesh is the filter's per-object
 * instance, which OnDestroy destroys; in the editor the shared mesh is reused or created.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class GeekSprite : MonoBehaviour
{
	public const float DEPTH_ALTERATION = 0f;
	public GeekSpriteReference sprite;
	public SpriteConfigData config = new SpriteConfigData();

	public bool showEditorDetails = true;

	public event System.Action OnSpriteRegenerated;

	public QuadData originalQuadData
	{
		get { return (sprite == null ? null : sprite.data); }
	}

	private QuadData _currentQuadData;
	public QuadData currentQuadData
	{
		get
		{
			// Cached measurement of the current mesh; RaiseRegenerationEvent clears it so the next
			// read measures the new geometry.
			return (_currentQuadData ==null? (_currentQuadData = new QuadData(meshFilter.sharedMesh)):_currentQuadData);
		}

	}

	private MeshFilter _meshFilter;
	public MeshFilter meshFilter
	{
		get
		{
			return (_meshFilter == null ? _meshFilter = GetComponent<MeshFilter>() : _meshFilter);
		}
	}

	private MeshRenderer _meshRenderer;
	public MeshRenderer meshRenderer
	{
		get
		{
			return (_meshRenderer == null ? _meshRenderer = GetComponent<MeshRenderer>() : _meshRenderer);
		}
	}

	void Awake()
	{
		// Static objects in play mode keep whatever mesh they already have.
		if (!Application.isPlaying || !gameObject.isStatic)
			SwapSprite(sprite);
	}

	/// <summary>
	/// Clears the currently assisgned mesh.
	/// </summary>
	public void ClearMesh()
	{
		meshFilter.sharedMesh = null;
		RegenerateMesh();
	}

	void OnDestroy()
	{
		if (Application.isPlaying)
		{
			Destroy(meshFilter.mesh);
			meshFilter.mesh = null;
		}
	}

	public void RaiseRegenerationEvent()
	{
		_currentQuadData = null;
		if (OnSpriteRegenerated != null)
			OnSpriteRegenerated();
	}

	public void SwapSprite(GeekSpriteReference newSprite, SpriteConfigData newConfig)
	{
		// Null or invalid sprites are ignored, and the old config stays in place.
		if (newSprite == null || !newSprite.IsValid()) return;

		config = newConfig;
		this.sprite = newSprite;

		RegenerateMesh();
	}

	public void SwapSprite(GeekSpriteReference newSprite)
	{
		SwapSprite(newSprite, config);
	}

	public void RegenerateMesh()
	{
		if (sprite == null)
			return;

		meshRenderer.sharedMaterial = sprite.collection.LoadMaterial();

		Vector3[] verts = new Vector3[config.totalVerts];
		Vector2[] uvs = new Vector2[config.totalVerts];
		int[] trianges = new int[config.totalTri];
		Color[] colors = new Color[config.totalVerts];
		float posX = 0;
		float posY = 0;

		Mesh mesh = Application.isPlaying ? meshFilter.mesh : (meshFilter.sharedMesh == null ? new Mesh() : meshFilter.sharedMesh);

		int index = 0;
		for (int x = 0; x < config.tilesX; x++)
		{
			for (int y = 0; y < config.tilesY; y++)
			{
				// Tiles go column by column with y inner. Each tile takes four vertices starting
				// at index * 4, and rows step downward via -posY. Tiles whose x and y parity match
				// get DEPTH_ALTERATION as depth.
				originalQuadData.PushTo(
					ref verts, ref uvs, ref trianges, ref colors,
					new Vector3(
						posX,
						-posY,
						(x % 2 == ((y % 2 == 0 ? 0 : 1)) ? DEPTH_ALTERATION : 0)
					),
					index * 4,
					config.scaleX * config.scale,
					config.scaleY * config.scale
				);
				index++;
				// A larger paddingY pulls rows closer together, while a larger paddingX pushes
				// columns apart.
				posY += (originalQuadData.meshHeight * (config.scaleY * config.scale)) - config.paddingY;
			}
			posY = 0;
			posX += (originalQuadData.meshWidth * (config.scaleX * config.scale)) + config.paddingX;
		}

		Texture tex = meshRenderer.sharedMaterial.mainTexture;
		// UV shifts are counted in texels: with a 256-wide texture and contractUVLeft 1, the left
		// corners move 1/256 inward.
		float singlePixelX = 1f / tex.width;
		float singlePixelY = 1f / tex.height;

		for (int i = 0; i < uvs.Length; i += 4)
		{
			uvs[i] += new Vector2(singlePixelX * config.contractUVLeft, singlePixelY * -config.contractUVTop);
			uvs[i + 1] += new Vector2(singlePixelX * -config.contractUVRight, singlePixelY * -config.contractUVTop);
			uvs[i + 2] += new Vector2(singlePixelX * -config.contractUVRight, singlePixelY * config.contractUVBottom);
			uvs[i + 3] += new Vector2(singlePixelX * config.contractUVLeft, singlePixelY * config.contractUVBottom);

			// i % 8 == 0 marks even-numbered quads. Swap alone mirrors every quad, tile alone
			// mirrors even quads, and both mirror odd quads, so tiled neighbours alternate.
			if (config.swapUVX && (!config.tileUVX || i % 8 != 0) || !config.swapUVX && config.tileUVX && i % 8 == 0)
			{
				Vector2 temp = uvs[i];
				uvs[i] = uvs[i + 1];
				uvs[i + 1] = temp;
				temp = uvs[i + 3];
				uvs[i + 3] = uvs[i + 2];
				uvs[i + 2] = temp;
			}

			if (config.swapUVY && (!config.tileUVY || i % 8 != 0) || !config.swapUVY && config.tileUVY && i % 8 == 0)
			{
				Vector2 temp = uvs[i];
				uvs[i] = uvs[i + 3];
				uvs[i + 3] = temp;
				temp = uvs[i + 1];
				uvs[i + 1] = uvs[i + 2];
				uvs[i + 2] = temp;
			}
		}

		// Clearing first lets the new vertex count differ from the old triangle indices.
		mesh.Clear();

		mesh.vertices = verts;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = trianges;

		if (config.alignType != SpriteConfigData.Align.BOTTOM_LEFT)
		{
			// Alignment measures the whole assembled mesh, so the vertices must be assigned before
			// this. For CENTER, a mesh 4 wide and 2 high has 2 subtracted from x and 1 from y.
			QuadData quad = new QuadData(mesh);
			for (int v = 0; v < verts.Length; v++)
			{
				if (config.alignType == SpriteConfigData.Align.CENTER)
					verts[v] = new Vector3(verts[v].x - (quad.meshWidth * 0.5f), verts[v].y - (quad.meshHeight * 0.5f), verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.BOTTOM_CENTER)
					verts[v] = new Vector3(verts[v].x - (quad.meshWidth * 0.5f), verts[v].y, verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.BOTTOM_RIGHT)
					verts[v] = new Vector3(verts[v].x - quad.meshWidth, verts[v].y, verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.LEFT_CENTER)
					verts[v] = new Vector3(verts[v].x, verts[v].y - (quad.meshHeight * 0.5f), verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.RIGHT_CENTER)
					verts[v] = new Vector3(verts[v].x - quad.meshWidth, verts[v].y - (quad.meshHeight * 0.5f), verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.TOP_CENTER)
					verts[v] = new Vector3(verts[v].x - (quad.meshWidth * 0.5f), verts[v].y - quad.meshHeight, verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.TOP_LEFT)
					verts[v] = new Vector3(verts[v].x, verts[v].y - quad.meshHeight, verts[v].z);
				else
				if (config.alignType == SpriteConfigData.Align.TOP_RIGHT)
					verts[v] = new Vector3(verts[v].x - quad.meshWidth, verts[v].y - quad.meshHeight, verts[v].z);
			}
			mesh.vertices = verts;
		}
		
		mesh.Optimize();
		meshFilter.mesh = mesh;
		meshFilter.sharedMesh.RecalculateBounds();
		// The colors assigned above are placeholders; UpdateColors writes the real corner colors.
		UpdateColors();
		RaiseRegenerationEvent();
	}

	public void UpdateColors()
	{
		Mesh myMesh = meshFilter.sharedMesh;
		if (myMesh == null) return;

		Color[] colors = new Color[config.totalVerts];

		for (int i = 0; i < colors.Length; i++)
			colors[i] = config.colors[i % 4];

		myMesh.colors = colors;

	}
}
