using UnityEngine;

namespace UI.Controller
{
	public class UtilTools
	{
		/// <summary>
		/// The Camera of the active object named "UICamera", or null.
		/// </summary>
		public static Camera GetUICamera()
		{
			GameObject go = GameObject.Find("UICamera");
			return go != null ? go.GetComponent<Camera>() : null;
		}
	}
}
