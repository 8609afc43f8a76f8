/*
 * Draws the Image's sprite as a frame with a rectangular hole. The pixel-adjusted rect is split
 * into a 3x3 grid whose middle cell is the hole, and the eight surrounding cells are emitted as
 * quads. SetCenter and SetHeightWidth place the hole in the rect's local coordinates; they only
 * store values, and OnPopulateMesh reads them when the mesh is next rebuilt.
 */
using UI.Controller;
using UnityEngine;
using UnityEngine.UI;
using SLua;

[CustomLuaClass]
[DisallowMultipleComponent]
public class ImageWithHole : Image
{
	/// <summary>
	/// Scratch arrays reused on every mesh build; indices 0 and 3 are the outer edges and 1 and 2
	/// the hole edges, for both positions and UVs.
	/// </summary>
	private static readonly Vector2[] s_VertScratch = new Vector2[4];
	private static readonly Vector2[] s_UVScratch = new Vector2[4];

	public Vector2 Center = Vector2.zero;
	public float Height = 200;
	public float Width = 100;

	public void SetHeightWidth(float h, float w)
	{
		Height = h;
		Width = w;
	}

	public void SetCenter(float x, float y)
	{
		Center = new Vector2(x, y);
	}

	protected override void OnPopulateMesh(VertexHelper toFill)
	{
		Vector4 outer, inner, padding;

		// With no sprite, every UV is zero, so all cells sample the same texture point.
		if (sprite != null) {
			outer = UnityEngine.Sprites.DataUtility.GetOuterUV (sprite);
			inner = UnityEngine.Sprites.DataUtility.GetInnerUV (sprite);
			padding = UnityEngine.Sprites.DataUtility.GetPadding (sprite);
		} else {
			outer = Vector4.zero;
			inner = Vector4.zero;
			padding = Vector4.zero;
		}

		Rect rect = GetPixelAdjustedRect();
		// Padding comes in sprite pixels; dividing by pixelsPerUnit brings it into rect units.
		padding = padding / pixelsPerUnit;

		s_VertScratch[0] = new Vector2(padding.x, padding.y);
		s_VertScratch[3] = new Vector2(rect.width - padding.z, rect.height - padding.w);

		s_VertScratch[0].x += rect.x;
		s_VertScratch[0].y += rect.y;
		s_VertScratch[3].x += rect.x;
		s_VertScratch[3].y += rect.y;

		// Hole edges are not clamped to the outer rect; e.g. Center (0,0), Width 100 and Height
		// 200 give x from -50 to 50 and y from -100 to 100.
		s_VertScratch[1].x = Center.x - Width / 2;
		s_VertScratch[1].y = Center.y - Height / 2;
		s_VertScratch[2].x = Center.x + Width / 2;
		s_VertScratch[2].y = Center.y + Height / 2;

		s_UVScratch[0] = new Vector2(outer.x, outer.y);
		// The hole edges use the sprite's inner border UVs, so the sprite's border slices stretch
		// across the cells between the outer edge and the hole.
		s_UVScratch[1] = new Vector2(inner.x, inner.y);
		s_UVScratch[2] = new Vector2(inner.z, inner.w);
		s_UVScratch[3] = new Vector2(outer.z, outer.w);

		toFill.Clear();
		for (int x = 0; x < 3; ++x)
		{
			int x2 = x + 1;
			for (int y = 0; y < 3; ++y)
			{
				// Skipping the middle cell leaves the hole, so the mesh has eight quads and 32
				// vertices.
				if (x == 1 && y == 1)
				{
					continue;
				}
				int y2 = y + 1;
				AddQuad(toFill, new Vector2(s_VertScratch[x].x, s_VertScratch[y].y), new Vector2(s_VertScratch[x2].x, s_VertScratch[y2].y),
					color, new Vector2(s_UVScratch[x].x, s_UVScratch[y].y), new Vector2(s_UVScratch[x2].x, s_UVScratch[y2].y));
			}
		}
	}

	/// <summary>
	/// Scales each axis's borders by adjusted size over original size, then shrinks them again if
	/// they still overflow; e.g. original width 200, adjusted 100, borders 40 and 40 become 20 and
	/// 20.
	/// </summary>
	private Vector4 GetAdjustedBorders(Vector4 border, Rect adjustedRect)
	{
		Rect originalRect = rectTransform.rect;

		for (int axis = 0; axis <= 1; axis++)
		{
			// Adjust border to be relative to the rect width.
		    float ratio;
			if (originalRect.size[axis] != 0) {
				ratio = adjustedRect.size[axis] / originalRect.size[axis];
				border[axis] *= ratio;
				border[axis + 2] *= ratio;
			}

			// If the rect is smaller than the combined borders, then there's not room for the borders at their normal size.
			// In order to avoid artefacts with overlapping borders, we scale the borders down to fit.
            float combinedBorders = border[axis] + border[axis + 2];
			if (adjustedRect.size[axis] < combinedBorders && combinedBorders != 0)
			{
				ratio = adjustedRect.size[axis] / combinedBorders;
				border[axis] *= ratio;
				border[axis + 2] *= ratio;
			}
		}

		return border;
	}

	/// <summary>
	/// Adds four corners starting bottom-left and going clockwise, then two triangles that share
	/// the diagonal from startIndex to startIndex + 2.
	/// </summary>
	static void AddQuad(VertexHelper vertexHelper, Vector2 posMin, Vector2 posMax, Color32 color, Vector2 uvMin, Vector2 uvMax)
	{
		int startIndex = vertexHelper.currentVertCount;

		vertexHelper.AddVert(new Vector3(posMin.x, posMin.y, 0), color, new Vector2(uvMin.x, uvMin.y));
		vertexHelper.AddVert(new Vector3(posMin.x, posMax.y, 0), color, new Vector2(uvMin.x, uvMax.y));
		vertexHelper.AddVert(new Vector3(posMax.x, posMax.y, 0), color, new Vector2(uvMax.x, uvMax.y));
		vertexHelper.AddVert(new Vector3(posMax.x, posMin.y, 0), color, new Vector2(uvMax.x, uvMin.y));

		vertexHelper.AddTriangle(startIndex, startIndex + 1, startIndex + 2);
		vertexHelper.AddTriangle(startIndex + 2, startIndex + 3, startIndex);
	}
}
