/*
 * Builds a 400 by 300 image with an 80 wide, 100 tall hole centred at (200, 150), then checks the
 * generated mesh with and without a sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ImageWithHoleTests
{
	static ImageWithHole MakeImage()
	{
		GameObject go = new GameObject("Mask", typeof(RectTransform));
		((RectTransform)go.transform).rect = new Rect(0, 0, 400, 300);
		ImageWithHole image = go.AddComponent<ImageWithHole>();
		image.SetCenter(200, 150);
		image.SetHeightWidth(100, 80);
		return image;
	}

	[Fact]
	public void MeshCoversTheRectAroundTheHole()
	{
		VertexHelper mesh = MakeImage().PopulateMesh();
		// The mesh is eight quads of four vertices and six indices each.
		Assert.Equal(32, mesh.currentVertCount);
		Assert.Equal(48, mesh.indices.Count);
		float area = 0;
		for (int i = 0; i < 32; i += 4)
		{
			Vector3 min = mesh.positions[i];
			Vector3 max = mesh.positions[i + 2];
			area += (max.x - min.x) * (max.y - min.y);
			// No quad may sit inside the hole, which spans x 160 to 240 and y 100 to 200.
			Assert.False(min.x >= 160 && max.x <= 240 && min.y >= 100 && max.y <= 200);
		}
		// 120000 minus 8000 gives 112000, so the quads tile the rect minus the hole without
		// overlap.
		Assert.Equal(400 * 300 - 80 * 100, area);
		Assert.Equal(new Vector3(160, 100, 0), mesh.positions[13]);
		Assert.Equal(new Vector3(240, 200, 0), mesh.positions[19]);
		Assert.All(mesh.uvs, uv => Assert.Equal(Vector2.zero, uv));
	}

	[Fact]
	public void SpriteGivesUVsAndPadding()
	{
		ImageWithHole image = MakeImage();
		image.sprite = new Sprite { outerUV = new Vector4(0, 0, 1, 1), innerUV = new Vector4(0.25f, 0.25f, 0.75f, 0.5f), padding = new Vector4(10, 20, 30, 40) };
		VertexHelper mesh = image.PopulateMesh();
		Assert.Equal(new Vector3(10, 20, 0), mesh.positions[0]);
		// Padding (10, 20, 30, 40) insets the rect to x 10..370 and y 20..260.
		Assert.Equal(new Vector3(370, 260, 0), mesh.positions[30]);
		Assert.Equal(new Vector2(0, 0), mesh.uvs[0]);
		Assert.Equal(new Vector2(0.25f, 0.25f), mesh.uvs[13]);
		Assert.Equal(new Vector2(0.75f, 0.5f), mesh.uvs[19]);
		Assert.Equal(new Vector2(1, 1), mesh.uvs[30]);
	}
}
