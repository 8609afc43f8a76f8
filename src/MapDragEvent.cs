/*
 * Lets a UI piece be dragged by moving a separate cellShow object under the pointer at the grab
 * offset, while the piece itself stays in place. A click on an attached Button rotates the piece
 * 90 degrees about Z. Drag start, each drag step and the drop are reported through the delegates,
 * and the drop passes along the object under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapDragEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public GameObject cellShow;

	public float setAlpha = 1.0f;

	public bool bFindParent = true;

	public delegate void OnDragDelegate(GameObject startObj);
	public delegate void OnDragEndDelegate(GameObject startObj, GameObject endObj);

	public OnDragDelegate onBeginDrag;
	public OnDragDelegate onDrag;
	public OnDragEndDelegate onEndDrag;

	private RectTransform rt;
	private Vector3 offSet;
	private UnityEngine.UI.Button clickBtn;
	private bool isDragging = false;

	private void Start()
	{
		// Pointer positions are projected onto the parent's rectangle, so the piece needs a
		// RectTransform parent.
		rt = transform.parent as RectTransform;

		clickBtn = GetComponent<UnityEngine.UI.Button>();

		if(clickBtn)
		{
			clickBtn.onClick.AddListener(() => 
				{
					// A click that arrives while a drag is in progress does not rotate the piece.
					if(isDragging) return;

					Vector3 rot = transform.localEulerAngles;

					transform.localEulerAngles = new Vector3(rot.x, rot.y, rot.z + 90);
				});
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		isDragging = true;

		Vector3 pos;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out pos);
		// Keeps the grabbed point under the pointer; e.g. a piece at (10,0) grabbed at (12,1)
		// gives an offset of (-2,-1).
		offSet = transform.position - pos;
		if(cellShow != null)
		{
			cellShow.SetActive(true);
			// cellShow must carry a CanvasGroup for its alpha to be set.
			cellShow.GetComponent<CanvasGroup>().alpha = setAlpha;
		}
		if (onBeginDrag != null)
		{
			onBeginDrag(gameObject);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		Vector3 pos;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out pos);
		if(cellShow != null)
		{
			cellShow.transform.position = pos + offSet;
		}
		if (onDrag != null)
		{
			onDrag(gameObject);
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		isDragging = false;

		GameObject endObj = null;
		// With bFindParent, the drop target is the parent of the object the pointer ray hit; with no
		// hit it is null.
		if(bFindParent && eventData.pointerCurrentRaycast.gameObject != null)
		{
			endObj = eventData.pointerCurrentRaycast.gameObject.transform.parent.gameObject;
		}
		else
		{
			endObj = eventData.pointerCurrentRaycast.gameObject;
		}

		if (onEndDrag != null)
		{
			onEndDrag(gameObject, endObj);
		}
	}
}
