/*
 * Forwards hover, press, click and drag events from its private handlers to C# delegates. For
 * hover, press and click it also calls Lua functions registered by name. RegisterLuaHandler stores
 * one function name per event type (1 hover, 2 press, 3 click). RunLuaCallback looks that name up
 * in the global Lua state on each event and calls it with this GameObject.
 */
using UnityEngine;
using SLua;
using sluaAux;
using Utils;

[CustomLuaClass]
public class MouseEventMono : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void DragDelegate(GameObject dragged, GameObject to);
	public VoidDelegate onMouseDown;
	public VoidDelegate onMouseUp;
	public VoidDelegate onHover;
	public VoidDelegate onClick;
	public DragDelegate onDragOver;
	public VoidDelegate onDragEnd;
	
	private string _luaCallbackOnHover;
	private string _luaCallbackOnPress;
	private string _luaCallbackOnClick;
	
	void OnHover(bool isOver)
	{
		if (isOver && onHover != null)
		{
			onHover(gameObject);
		}
		// Only entering a hover reaches onHover and Lua; leaving is ignored.
		if (isOver)
		{
			RunLuaCallback(1);
		}
	}
	
	void OnDragOver(object draggedObject)
	{
		if (onDragOver != null)
		{
			// The dragged object is cast directly, so it must be a GameObject or null.
			onDragOver((GameObject)draggedObject, gameObject);
		}
	}
	
	void OnDragEnd()
	{
		if (onDragEnd != null)
		{
			onDragEnd(gameObject);
		}
	}
	
	void OnPress(bool isPressed)
	{
		if (isPressed && onMouseDown != null)
		{
			onMouseDown(gameObject);
		}
		else if(!isPressed && onMouseUp != null)
		{
			onMouseUp(gameObject);
		}
		// Lua hears only the press; a release goes only to onMouseUp.
		if (isPressed)
		{
			RunLuaCallback(2);
		}
	}
	
	void OnClick()
	{
		if(onClick != null)
		{
			onClick(gameObject);
		}
		RunLuaCallback(3);
	}
	
	/// <summary>
	/// Other type numbers are ignored, a null or empty name turns that callback off, and
	/// registering again replaces the earlier name.
	/// </summary>
	public void RegisterLuaHandler(int nType, string luaCallback)
	{
		if (nType == 1)
		{
			_luaCallbackOnHover = luaCallback;
		}
		else if (nType == 2)
		{
			_luaCallbackOnPress = luaCallback;
		}
		else if (nType == 3)
		{
			_luaCallbackOnClick = luaCallback;
		}
	}
	
	private void RunLuaCallback(int nType)
	{
		if (nType == 1 && !string.IsNullOrEmpty(_luaCallbackOnHover))
		{
			Singleton<luaSvrManager>.getInstance().luaSvr.luaState.getFunction(_luaCallbackOnHover).call(gameObject);
		}
		else if (nType == 2 && !string.IsNullOrEmpty(_luaCallbackOnPress))
		{
			Singleton<luaSvrManager>.getInstance().luaSvr.luaState.getFunction(_luaCallbackOnPress).call(gameObject);
		}
		else if (nType == 3 && !string.IsNullOrEmpty(_luaCallbackOnClick))
		{
			Singleton<luaSvrManager>.getInstance().luaSvr.luaState.getFunction(_luaCallbackOnClick).call(gameObject);
		}
	}
}
