using SLua;

namespace sluaAux
{
	/// <summary>
	/// Holds the game's one Lua server; reached through Singleton&lt;luaSvrManager&gt;.
	/// </summary>
	public class luaSvrManager
	{
		public LuaSvr luaSvr = new LuaSvr();
	}
}
