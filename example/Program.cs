// Plays the host for the seven components: builds a small scene on the engine stand-in, plays frames
// and the engine's events, and prints what the components did.
using System;
using sluaAux;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UI.Controller;
using Utils;

// The name "UICamera" lets UtilTools.GetUICamera find this object through GameObject.Find. Its x
// of 100 shifts every point passed through the stub Camera.ScreenToWorldPoint, so screen (2, 2)
// becomes world (102, 2, 0).
new GameObject("UICamera", typeof(Camera)).transform.localPosition = new Vector3(100, 0, 0);
// The Lua server is made on this first getInstance call. The chunk defines globals in the
// Table:Method form that UIManager.CallLuaFuncCall splits on ':'. Each of them only prints the
// name of the object it receives.
Singleton<luaSvrManager>.getInstance().luaSvr.luaState.doString(@"
LineDrawer = {}
function LineDrawer:StartDraw(go) print('Lua LineDrawer:StartDraw ' .. go.name) end
CheckLine = {}
function CheckLine:DrawComplete(go) print('Lua CheckLine:DrawComplete ' .. go.name) end
function OnIconClick(go) print('Lua OnIconClick ' .. go.name) end");

// Draw a line: press, move the pointer over frames, release.
GameObject pad = new GameObject("Pad");
new GameObject("Line", typeof(LineRenderer)).transform.parent = pad.transform;
LineDrawer drawer = pad.AddComponent<LineDrawer>();
drawer.InitDrawer(5, 2);
ButtonEventListener listener = pad.GetComponent<ButtonEventListener>();
// OnPointerDown fires whatever is bound to "onPress" on pad, and OnPointerUp whatever is bound to
// "onUp". A name with no binding does nothing.
listener.OnPointerDown(new PointerEventData());
for (int i = 0; i < 6; i++)
{
	// Input.mousePosition is a plain static field in the stub, so the host sets it before each
	// frame, moving the pointer from (0, 0) to (10, 10) in steps of 2.
	Input.mousePosition = new Vector3(i * 2, i * 2, 0);
	Engine.PlayFrame(0.02f);
}
listener.OnPointerUp(new PointerEventData());
Console.Write("line: {0} points", drawer.GetPointsCount());
for (int i = 0; i < drawer.GetPointsCount(); i++)
{
	Console.Write(" " + drawer.GetPointByIndex(i));
}
Console.WriteLine();

// Drag a map tile onto a slot, click it during the drag and after.
GameObject board = new GameObject("Board", typeof(RectTransform));
GameObject tile = new GameObject("Tile", typeof(RectTransform), typeof(Button));
tile.transform.parent = board.transform;
// Board sits at the origin, so the tile's world position is (10, 10, 0).
tile.transform.localPosition = new Vector3(10, 10, 0);
GameObject cellShow = new GameObject("CellShow", typeof(CanvasGroup));
cellShow.SetActive(false);
GameObject slot = new GameObject("Slot", typeof(RectTransform));
GameObject slotImage = new GameObject("SlotImage", typeof(RectTransform));
slotImage.transform.parent = slot.transform;
MapDragEvent drag = tile.AddComponent<MapDragEvent>();
drag.cellShow = cellShow;
drag.setAlpha = 0.5f;
drag.onEndDrag = (from, to) => Console.WriteLine("tile: {0} dropped on {1}", from.name, to.name);
// Tile is active, so Awake already ran inside AddComponent. This frame gives the new behaviour its
// Start and a first Update before any drag event arrives.
Engine.PlayFrame(0.02f);
// The drag events are called directly, with pressEventCamera left null.
drag.OnBeginDrag(new PointerEventData { position = new Vector2(12, 14) });
drag.OnDrag(new PointerEventData { position = new Vector2(50, 60) });
tile.GetComponent<Button>().onClick.Invoke();
Console.WriteLine("tile: cellShow at {0}, alpha {1}", cellShow.transform.position, cellShow.GetComponent<CanvasGroup>().alpha);
// The raycast hits SlotImage, a child of Slot, and the onEndDrag handler prints the names of the
// two objects it is given.
drag.OnEndDrag(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = slotImage } });
Console.WriteLine("tile: angle after a click during the drag {0}", tile.transform.localEulerAngles.z);
tile.GetComponent<Button>().onClick.Invoke();
Console.WriteLine("tile: angle after a click {0}", tile.transform.localEulerAngles.z);

// Mouse messages sent by name.
GameObject icon = new GameObject("Icon", typeof(Image));
MouseEventMono mouse = icon.AddComponent<MouseEventMono>();
mouse.onHover = go => Console.WriteLine("mouse: onHover " + go.name);
mouse.onMouseDown = go => Console.WriteLine("mouse: onMouseDown " + go.name);
mouse.RegisterLuaHandler(3, "OnIconClick");
// SendMessage calls, on each component of icon, a method of that name taking at most one
// parameter, and passes true when it takes one. Image and Transform have no such method.
icon.SendMessage("OnHover", true);
icon.SendMessage("OnPress", true);
// No value is given, so a receiving method that takes one parameter gets null.
icon.SendMessage("OnClick");

// Tints: at once over a panel, stepped on one icon, then undone.
GameObject panel = new GameObject("Panel", typeof(Image));
new GameObject("Photo", typeof(RawImage)).transform.parent = panel.transform;
HighLightMono.Set(panel, 0.5f, true);
Console.WriteLine("tint: panel {0}, photo {1}", panel.GetComponent<Image>().material.color, panel.GetComponentsInChildren<RawImage>()[0].material.color);
HighLightMono.FromTo(icon, 1f, 0.4f, 0.2f);
Console.Write("tint: icon steps");
for (int i = 0; i < 4; i++)
{
	Engine.PlayFrame(0.05f);
	Console.Write(" " + icon.GetComponent<HighLightMono>().fValue.ToString("0.##"));
}
Console.WriteLine(", colour {0}", icon.GetComponent<Image>().material.color);
HighLightMono.Reverse(panel, true);
// The stub material getter returns Graphic.defaultGraphicMaterial once the material is null, so
// true means the tint was removed.
Console.WriteLine("tint: panel shows the default material again: {0}", panel.GetComponent<Image>().material == Graphic.defaultGraphicMaterial);

// Spin the dial to slot 3.
GameObject dial = new GameObject("Dial");
ITweenDial spinner = dial.AddComponent<ITweenDial>();
// The stub curve joins keys with straight lines, so at 0.25 it gives 0.4, halfway between 0 and
// 0.8, and at 0.75 it gives 0.9.
spinner.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1));
spinner.ItemIndex = 3;
dial.SendMessage("AnimationStart");
for (int i = 0; i < 92; i++)
{
	Engine.PlayFrame(0.1f);
	// The check runs after the 47th frame of 0.1 s, that is at 4.7 s. The whole loop plays 9.2 s.
	if (i == 46)
	{
		Console.WriteLine("dial: angle at 4.7 s {0}", dial.transform.localEulerAngles.z);
	}
}
dial.SendMessage("AnimationEnd");
Console.WriteLine("dial: angle at the end {0}", dial.transform.localEulerAngles.z);

// An image with a hole.
GameObject mask = new GameObject("Mask", typeof(RectTransform));
((RectTransform)mask.transform).rect = new Rect(-200, -150, 400, 300);
// The rectangle is 400 by 300, centred on the origin.
ImageWithHole hole = mask.AddComponent<ImageWithHole>();
hole.SetCenter(20, 10);
hole.SetHeightWidth(100, 80);
// PopulateMesh is the stub's rebuild entry, returning the VertexHelper that OnPopulateMesh filled.
VertexHelper mesh = hole.PopulateMesh();
Console.WriteLine("hole: {0} vertices, {1} indices, hole from {2} to {3}", mesh.currentVertCount, mesh.indices.Count, mesh.positions[13], mesh.positions[19]);

// A view scrolling in a loop of 100.
GameObject view = new GameObject("View");
MoveBySpeed scroller = view.AddComponent<MoveBySpeed>();
scroller.speed = 40;
scroller.lengthToRestar = 100;
Console.Write("view: x at speed 40, every 0.5 s:");
for (int i = 0; i < 6; i++)
{
	// Six frames of 0.5 s make 3 s of play at speed 40.
	Engine.PlayFrame(0.5f);
	Console.Write(" " + view.transform.localPosition.x);
}
Console.WriteLine();
scroller.SetSpeedSmoothly(0, 1);
// Two frames of 0.5 s make 1 s of play.
Engine.PlayFrame(0.5f);
Engine.PlayFrame(0.5f);
Console.WriteLine("view: speed {0} after slowing to 0 over 1 s, x {1}", scroller.GetSpeed(), view.transform.localPosition.x);
