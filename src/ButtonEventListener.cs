using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Controller
{
	/// <summary>
	/// Passes the engine's pointer down ("onPress") and up ("onUp") on its object to the handler bound
	/// to that name, with the object and the bound parameters.
	/// </summary>
	public class ButtonEventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public delegate void EventHandler(GameObject go, int iParam, string sParam);

		private class Binding
		{
			public EventHandler handler;
			public int iParam;
			public string sParam;
		}

		private readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();

		/// <summary>
		/// Adds the listener to go when it has none; a later bind to the same name replaces the earlier.
		/// </summary>
		public static ButtonEventListener Bind(GameObject go, string eventName, EventHandler handler, int iParam, string sParam)
		{
			ButtonEventListener listener = go.GetComponent<ButtonEventListener>();
			if (listener == null)
			{
				listener = go.AddComponent<ButtonEventListener>();
			}
			listener.bindings[eventName] = new Binding { handler = handler, iParam = iParam, sParam = sParam };
			return listener;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			Fire("onPress");
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			Fire("onUp");
		}

		private void Fire(string eventName)
		{
			Binding binding;
			if (bindings.TryGetValue(eventName, out binding))
			{
				binding.handler(gameObject, binding.iParam, binding.sParam);
			}
		}
	}
}
