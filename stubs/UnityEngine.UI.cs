// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): only the members
// the scripts in src/ call, plus Graphic.PopulateMesh, the host's mesh rebuild, which returns the mesh
// that OnPopulateMesh filled. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		/// <summary>
		/// What a graphic shows while its material is null.
		/// </summary>
		public static readonly Material defaultGraphicMaterial = new Material(null);

		Material m_Material;

		public Color color = new Color(1f, 1f, 1f, 1f);

		public Material material
		{
			get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
			set { m_Material = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public Rect GetPixelAdjustedRect()
		{
			return rectTransform.rect;
		}

		public VertexHelper PopulateMesh()
		{
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			return vh;
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		/// <summary>
		/// This is fixed at 1 in this stub, unlike Unity, which derives it from the sprite's pixels
		/// per unit and the canvas reference.
		/// </summary>
		public float pixelsPerUnit { get { return 1f; } }
	}

	public class RawImage : Graphic
	{
	}

	public class Button : MonoBehaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			event Action calls;

			public void AddListener(Action call)
			{
				calls += call;
			}

			public void Invoke()
			{
				if (calls != null)
				{
					calls();
				}
			}
		}
	}

	public class VertexHelper
	{
		public readonly List<Vector3> positions = new List<Vector3>();
		public readonly List<Color32> colors = new List<Color32>();
		public readonly List<Vector2> uvs = new List<Vector2>();
		public readonly List<int> indices = new List<int>();

		public int currentVertCount { get { return positions.Count; } }

		public void Clear()
		{
			positions.Clear();
			colors.Clear();
			uvs.Clear();
			indices.Clear();
		}

		public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
		{
			positions.Add(position);
			colors.Add(color);
			uvs.Add(uv0);
		}

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			indices.Add(idx0);
			indices.Add(idx1);
			indices.Add(idx2);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
		public RaycastResult pointerCurrentRaycast;
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
