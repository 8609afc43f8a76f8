/*
 * Drags a tile through MapDragEvent's begin, drag and end handlers. It checks the copy shown while
 * dragging, the order of the callbacks and the drop target, and that a button click rotates the
 * tile only outside a drag. xUnit builds a new test object for each test, so the fields start
 * fresh every time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MapDragEventTests
{
	readonly List<string> seen = new List<string>();
	readonly GameObject cellShow = new GameObject("CellShow", typeof(CanvasGroup));
	readonly GameObject hit = new GameObject("Hit");

	/// <summary>
	/// A tile at (110, 10) under a board at (100, 0), dragged from (112, 14) to (150, 60) and dropped on hit,
	/// whose parent is the slot; clicked once during the drag.
	/// </summary>
	MapDragEvent Drag(bool bFindParent)
	{
		GameObject board = new GameObject("Board", typeof(RectTransform));
		board.transform.localPosition = new Vector3(100, 0, 0);
		GameObject tile = new GameObject("Tile", typeof(RectTransform), typeof(Button));
		tile.transform.parent = board.transform;
		tile.transform.localPosition = new Vector3(10, 10, 0);
		// The copy starts hidden, so the test shows that the drag reveals it.
		cellShow.SetActive(false);
		hit.transform.parent = new GameObject("Slot").transform;
		MapDragEvent drag = tile.AddComponent<MapDragEvent>();
		drag.cellShow = cellShow;
		drag.setAlpha = 0.5f;
		drag.bFindParent = bFindParent;
		drag.onBeginDrag = go => seen.Add("begin " + go.name);
		drag.onDrag = go => seen.Add("drag " + go.name);
		drag.onEndDrag = (go, to) => seen.Add("end " + go.name + " " + to?.name);
		Engine.PlayFrame(0.02f);
		drag.OnBeginDrag(new PointerEventData { position = new Vector2(112, 14) });
		drag.OnDrag(new PointerEventData { position = new Vector2(150, 60) });
		tile.GetComponent<Button>().onClick.Invoke();
		drag.OnEndDrag(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = hit } });
		return drag;
	}

	[Fact]
	public void DragMovesTheCopyWithTheGrabOffsetAndDropsOnTheSlot()
	{
		MapDragEvent drag = Drag(true);
		Assert.True(cellShow.activeSelf);
		Assert.Equal(0.5f, cellShow.GetComponent<CanvasGroup>().alpha);
		// The grab point is 2 right of and 4 above the tile's world position (110, 10), so
		// dragging to (150, 60) places the copy at (148, 56).
		Assert.Equal(new Vector3(148, 56, 0), cellShow.transform.position);
		Assert.Equal(new[] { "begin Tile", "drag Tile", "end Tile Slot" }, seen);
		// The click made during the drag left the angle at 0, and this click turns it 90.
		Assert.Equal(0f, drag.transform.localEulerAngles.z);
		drag.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(90f, drag.transform.localEulerAngles.z);
	}

	[Fact]
	public void WithoutFindParentTheHitObjectIsTheTargetAndNoHitGivesNull()
	{
		MapDragEvent drag = Drag(false);
		Assert.Equal("end Tile Hit", seen[2]);
		drag.bFindParent = true;
		drag.OnEndDrag(new PointerEventData());
		// A result with no hit object gives a null target, which is printed as empty.
		Assert.Equal("end Tile ", seen[3]);
	}
}
