/*
 * Sends hover, press, click and drag messages to a MouseEventMono. It checks both its C# delegates
 * and the Lua functions registered by numeric slot, which are recorded in Host.Calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MouseEventMonoTests
{
	static MouseEventMono MakeIcon(List<string> seen)
	{
		Host.Calls.Clear();
		MouseEventMono mouse = new GameObject("Icon").AddComponent<MouseEventMono>();
		mouse.onHover = go => seen.Add("hover " + go.name);
		mouse.onMouseDown = go => seen.Add("down " + go.name);
		mouse.onMouseUp = go => seen.Add("up " + go.name);
		mouse.onClick = go => seen.Add("click " + go.name);
		mouse.onDragOver = (dragged, to) => seen.Add("over " + dragged.name + " " + to.name);
		mouse.onDragEnd = go => seen.Add("end " + go.name);
		// In these tests, slots 1, 2 and 3 serve hover, press and click.
		mouse.RegisterLuaHandler(1, "OnLuaHover");
		mouse.RegisterLuaHandler(2, "OnLuaPress");
		mouse.RegisterLuaHandler(3, "OnLuaClick");
		return mouse;
	}

	[Fact]
	public void MessagesReachTheDelegatesAndLuaHandlers()
	{
		List<string> seen = new List<string>();
		GameObject icon = MakeIcon(seen).gameObject;
		icon.SendMessage("OnHover", true);
		icon.SendMessage("OnPress", true);
		icon.SendMessage("OnPress", false);
		icon.SendMessage("OnClick");
		icon.SendMessage("OnDragOver", new GameObject("Card"));
		icon.SendMessage("OnDragEnd");
		Assert.Equal(new[] { "hover Icon", "down Icon", "up Icon", "click Icon", "over Card Icon", "end Icon" }, seen);
		// Releasing the press reaches the up delegate but calls no Lua function.
		Assert.Equal(new[] { "hover Icon", "press Icon", "click Icon" }, Host.Calls);
	}

	[Fact]
	public void LaterNamesReplaceAndLeavingEmptyOrUnknownCallNothing()
	{
		List<string> seen = new List<string>();
		MouseEventMono mouse = MakeIcon(seen);
		mouse.gameObject.SendMessage("OnHover", false);
		// An empty name clears slot 1 and slot 4 calls nothing, while re-registering slot 3 makes
		// a click call OnLuaPress.
		mouse.RegisterLuaHandler(1, "");
		mouse.RegisterLuaHandler(4, "OnLuaClick");
		mouse.RegisterLuaHandler(3, "OnLuaPress");
		mouse.gameObject.SendMessage("OnHover", true);
		mouse.gameObject.SendMessage("OnPress", false);
		mouse.gameObject.SendMessage("OnClick");
		// Hover true reached the delegate in the first test, so the single hover entry here shows
		// that hover false is ignored.
		Assert.Equal(new[] { "hover Icon", "up Icon", "click Icon" }, seen);
		Assert.Equal(new[] { "press Icon" }, Host.Calls);
	}
}
