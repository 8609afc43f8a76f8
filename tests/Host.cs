using System;
using System.Collections.Generic;
using sluaAux;
using SLua;
using UnityEngine;
using Utils;
using Xunit;

// The engine stand-in and HighLightMono hold static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's shared scene: the UI camera, and Lua functions that record each call in Calls.
/// </summary>
static class Host
{
	public static readonly List<string> Calls = new List<string>();

	static Host()
	{
		new GameObject("UICamera", typeof(Camera)).transform.localPosition = new Vector3(100, 50, 0);
		LuaState lua = Singleton<luaSvrManager>.getInstance().luaSvr.luaState;
		lua.doString(@"
function setProbe(f) probe = f end
LineDrawer = { tag = 'StartDraw' }
function LineDrawer:StartDraw(go) probe(self.tag, go) end
CheckLine = { tag = 'DrawComplete' }
function CheckLine:DrawComplete(go) probe(self.tag, go) end
function OnLuaHover(go) probe('hover', go) end
function OnLuaPress(go) probe('press', go) end
function OnLuaClick(go) probe('click', go) end");
		// A LineDrawer's point count is recorded too, as Lua sees it at the call.
		lua.getFunction("setProbe").call((Action<string, GameObject>)((name, go) =>
		{
			LineDrawer drawer = go.GetComponent<LineDrawer>();
			Calls.Add(name + " " + go.name + (drawer != null ? " " + drawer.GetPointsCount() : ""));
		}));
	}

	public static void Frames(int count, float deltaTime)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.PlayFrame(deltaTime);
		}
	}
}
