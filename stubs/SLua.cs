// Stand-in for SLua, the game's Lua binding for Unity: only the members the code in src/ calls, plus
// doString for the host to load Lua, handing Lua on to the MoonSharp interpreter. Any C# object passed
// to Lua is readable there by its public members.
using System;
using System.IO;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Platforms;

namespace SLua
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CustomLuaClassAttribute : Attribute
	{
	}

	public class LuaSvr
	{
		public LuaState luaState = new LuaState();
	}

	public class LuaState
	{
		readonly Script script;

		public LuaState()
		{
			// MoonSharp takes the loaded UnityEngine types for Unity: on its first use it prints that
			// Unity's script loader fails, and it would drop Lua's print.
			TextWriter output = Console.Out;
			Console.SetOut(TextWriter.Null);
			Script.GlobalOptions.Platform = new StandardPlatformAccessor();
			Console.SetOut(output);
			UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
			script = new Script();
		}

		public object doString(string str)
		{
			return ToObject(script.DoString(str));
		}

		public object this[string key]
		{
			get { return ToObject(script.Globals.Get(key)); }
		}

		public LuaFunction getFunction(string key)
		{
			return this[key] as LuaFunction;
		}

		internal static object ToObject(DynValue value)
		{
			if (value.Type == DataType.Table)
			{
				return new LuaTable(value);
			}
			if (value.Type == DataType.Function)
			{
				return new LuaFunction(value);
			}
			return value.ToObject();
		}
	}

	public class LuaVar
	{
		internal readonly DynValue value;

		internal LuaVar(DynValue value)
		{
			this.value = value;
		}
	}

	public class LuaTable : LuaVar
	{
		internal LuaTable(DynValue value) : base(value)
		{
		}

		public object this[string key]
		{
			get { return LuaState.ToObject(value.Table.Get(key)); }
		}
	}

	public class LuaFunction : LuaVar
	{
		internal LuaFunction(DynValue value) : base(value)
		{
		}

		public object call(params object[] args)
		{
			Script script = value.Function.OwnerScript;
			DynValue[] values = Array.ConvertAll(args, a => a is LuaVar ? ((LuaVar)a).value : DynValue.FromObject(script, a));
			return LuaState.ToObject(script.Call(value, values));
		}
	}
}
