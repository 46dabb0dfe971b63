/*
 * Tests GeekSprite mesh building and AnimatedGeekSprite playback on a collection with a 100×50
 * texture holding two quads: "a" at (0,0) sized 10×20 and "b" at (1,2) sized 4×6. Sprite swaps "a"
 * in with a given config. Animation registers an animation at 10 frames per second whose frame i
 * carries scale i + 1, so config.scale shows which frame is on screen.
 */
using UnityEngine;
using Xunit;

public class SpriteTests
{
	GeekSpriteCollection col;

	public SpriteTests()
	{
		Host.Reset();
		col = new GameObject("col").AddComponent<GeekSpriteCollection>();
		col.textureWidth = 100;
		col.textureHeight = 50;
		col.sprites.Add(Quad("a", 0, 0, 10, 20));
		col.sprites.Add(Quad("b", 1, 2, 4, 6));
	}

	static Mesh Quad(string name, float x, float y, float w, float h)
	{
		Mesh m = new Mesh();
		m.name = name;
		// Vertices run top-left, top-right, bottom-right, bottom-left, and the UVs cover the whole
		// unit square in the same order.
		m.vertices = new[] { new Vector3(x, y + h, 0), new Vector3(x + w, y + h, 0), new Vector3(x + w, y, 0), new Vector3(x, y, 0) };
		m.uv = new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), Vector2.zero };
		return m;
	}

	static GeekSprite Sprite(SpriteConfigData config)
	{
		GeekSprite s = new GameObject("s").AddComponent<GeekSprite>();
		s.SwapSprite(new GeekSpriteReference("col", "a"), config);
		return s;
	}

	GeekSpriteAnimation Animation(string name, params string[] textures)
	{
		GeekSpriteAnimation a = new GeekSpriteAnimation { name = name, frameRate = 10 };
		foreach (string t in textures)
		{
			AnimatedGeekSpriteReference r = new AnimatedGeekSpriteReference("col", t);
			r.config.scale = a.sprites.Count + 1;
			a.sprites.Add(r);
		}
		col.animations.Add(a);
		return a;
	}

	[Fact]
	public void MeshTilesScaledPaddedQuadsWithContractedAlternatingUVsAndColours()
	{
		Color green = new Color(0, 1, 0);
		Mesh m = Sprite(new SpriteConfigData { tilesX = 2, tilesY = 2, scale = 2, paddingX = 1, paddingY = 1, contractUVLeft = 10,
			contractUVTop = 5, swapUVX = true, tileUVX = true, colors = new[] { Color.white, green, Color.blue, Color.white } }).meshFilter.sharedMesh;

		// Two by two tiles give four quads and 16 vertices, and the second quad's triangles use
		// vertices 4 to 7. Vertex 0 is at height 40, 20 × scale 2, and vertex 8 starts at x 21,
		// width 10 × 2 plus padding 1.
		Assert.Equal(16, m.vertices.Length);
		Assert.Equal(new[] { 4, 5, 6, 4, 6, 7 }, m.triangles[6..12]);
		Assert.Equal(new Vector3(0, 40, 0), m.vertices[0]);
		Assert.Equal(new Vector3(0, 1, 0), m.vertices[4]);
		Assert.Equal(new Vector3(21, 40, 0), m.vertices[8]);
		// U starts at 10/100 = 0.1 from contractUVLeft and V at 1 − 5/50 = 0.9 from contractUVTop.
		// The next quad's U is mirrored, starting at 1 with 0.1 at its second vertex.
		Assert.Equal(0.1, m.uv[0].x, 4);
		Assert.Equal(0.9, m.uv[0].y, 4);
		Assert.Equal(1, m.uv[4].x, 4);
		Assert.Equal(0.1, m.uv[5].x, 4);
		Assert.Equal(green, m.colors[5]);
	}

	[Fact]
	public void SwapSpriteRebuildsForEachAlignAndRefusesMissingSprites()
	{
		GeekSprite s = Sprite(new SpriteConfigData());
		int rebuilt = 0;
		s.OnSpriteRegenerated += () => rebuilt++;
		float[] fx = { 0, .5f, .5f, 1, 0, 1, .5f, 0, 1 }, fy = { 0, .5f, 0, 0, .5f, .5f, 1, 1, 1 };
		for (int a = 0; a < 9; a++)
		{
			s.SwapSprite(new GeekSpriteReference("col", "b"), new SpriteConfigData { alignType = (SpriteConfigData.Align)a, swapUVY = true });
			// Each alignment shifts the bottom-left vertex of "b", (1,2), by its width 4 and
			// height 6 times fx and fy. Alignment 1 gives (1 − 2, 2 − 3) = (−1, −1).
			Assert.Equal(new Vector3(1 - fx[a] * 4, 2 - fy[a] * 6, 0), s.meshFilter.sharedMesh.vertices[3]);
		}
		// swapUVY flips V, so the first vertex's UV is (0,0) rather than (0,1).
		Assert.Equal(Vector2.zero, s.meshFilter.sharedMesh.uv[0]);

		// A missing name and a null reference leave the sprite on "b" and raise no regeneration,
		// so the count stays at the 9 swaps.
		s.SwapSprite(new GeekSpriteReference("col", "none"));
		s.SwapSprite(null);
		Assert.Equal(9, rebuilt);
		Assert.Equal("b", s.sprite.textureGUID);
	}

	[Fact]
	public void AnimationShowsFrameOfTimeAndHoldsWhenPausedOrCleared()
	{
		GeekSpriteAnimation walk = Animation("walk", "a", "b", "a"), run = Animation("run", "b", "a");
		AnimatedGeekSprite anim = new GameObject("s").AddComponent<AnimatedGeekSprite>();
		GeekSprite s = anim.GetComponent<GeekSprite>();
		s.sprite = new GeekSpriteReference("col", "a");
		anim.speedMulti = 2;

		Assert.False(anim.Play("jump"));
		Assert.True(anim.Play("walk"));
		// speedMulti 2 at 10 fps gives 20 frames per second over 3 frames. At 0.06 s that is frame
		// 1 (scale 2), at 0.16 s frame 3 mod 3 = 0 (scale 1), and at 0.26 s frame 5 mod 3 = 2
		// (scale 3).
		foreach (float[] step in new[] { new[] { .06f, 2 }, new[] { .1f, 1 }, new[] { .1f, 3 } })
		{
			Host.Step(step[0]);
			Assert.Equal(step[1], s.config.scale);
		}
		Assert.Same(walk.sprites[2], s.sprite);

		anim.Pause();
		Host.Step(.1f);
		Assert.Equal(3, s.config.scale);
		// Pause held the time at 0.26 s, and playing the same animation resumes from it. At 0.36
		// s, frame 7 mod 3 = 1 gives scale 2.
		anim.Play("walk");
		Host.Step(.1f);
		Assert.Equal(2, s.config.scale);
		anim.Play("run");
		Host.Step(.01f);
		Assert.Same(run.sprites[0], s.sprite);
		// Clearing drops currentAnimation and leaves the last shown frame on the sprite.
		anim.ClearAnimation();
		Host.Step(.1f);
		Assert.Same(run.sprites[0], s.sprite);
		Assert.Null(anim.currentAnimation);
	}
}
