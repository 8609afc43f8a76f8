/*
 * Drives a LineDrawer through its ButtonEventListener: a press, pointer moves and a release. It
 * checks the recorded points, and the StartDraw and DrawComplete calls that Lua gets with the
 * point count.
 */
using UI.Controller;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LineDrawerTests
{
	/// <summary>
	/// Presses, moves the pointer along x over frames, releases, and plays one frame more.
	/// </summary>
	static LineDrawer Draw(params float[] xs)
	{
		Host.Calls.Clear();
		GameObject pad = new GameObject("Pad");
		new GameObject("Line", typeof(LineRenderer)).transform.parent = pad.transform;
		LineDrawer drawer = pad.AddComponent<LineDrawer>();
		drawer.InitDrawer(5, 1);
		ButtonEventListener listener = pad.GetComponent<ButtonEventListener>();
		listener.OnPointerDown(new PointerEventData());
		foreach (float x in xs)
		{
			Input.mousePosition = new Vector3(x, 0, 0);
			Engine.PlayFrame(0.02f);
		}
		listener.OnPointerUp(new PointerEventData());
		// Moving the pointer after the release must add no point during the extra frame.
		Input.mousePosition = new Vector3(50, 0, 0);
		Engine.PlayFrame(0.02f);
		return drawer;
	}

	[Fact]
	public void PointerDrawsFilteredPointsInCameraSpace()
	{
		// The point at x 3 is dropped while 1 and 9 are kept, and every point is offset by the UI
		// camera's (100, 50).
		LineDrawer drawer = Draw(0, 1, 3, 9);
		Assert.Equal(3, drawer.GetPointsCount());
		Assert.Equal(new Vector2(100, 50), drawer.GetPointByIndex(0));
		Assert.Equal(new Vector2(101, 50), drawer.GetPointByIndex(1));
		Assert.Equal(new Vector2(109, 50), drawer.GetPointByIndex(2));
		Assert.Equal(new[] { "StartDraw Pad 0", "DrawComplete Pad 3" }, Host.Calls);
	}

	[Fact]
	public void PressLetsLuaReadTheLastLineBeforeTheReset()
	{
		LineDrawer drawer = Draw(0, 9);
		// An index past the two stored points reads as zero.
		Assert.Equal(Vector2.zero, drawer.GetPointByIndex(2));
		drawer.GetComponent<ButtonEventListener>().OnPointerDown(new PointerEventData());
		// The new press reports 2 to Lua before the count drops to 0.
		Assert.Equal("StartDraw Pad 2", Host.Calls[2]);
		Assert.Equal(0, drawer.GetPointsCount());
		drawer.ResetLiner();
		Engine.PlayFrame(0.02f);
		Assert.Equal(0, drawer.GetPointsCount());
	}
}
