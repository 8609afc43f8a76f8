using SLua;
using sluaAux;
using Utils;

namespace UI.Controller
{
	public class UIManager
	{
		/// <summary>
		/// Calls "Table:Method" on the global Lua table, with the table as self and args after it.
		/// </summary>
		public static object CallLuaFuncCall(string funcName, params object[] args)
		{
			string[] names = funcName.Split(':');
			LuaTable table = (LuaTable)Singleton<luaSvrManager>.getInstance().luaSvr.luaState[names[0]];
			LuaFunction func = (LuaFunction)table[names[1]];
			object[] callArgs = new object[args.Length + 1];
			callArgs[0] = table;
			args.CopyTo(callArgs, 1);
			return func.call(callArgs);
		}
	}
}
