// Stand-in for Stan's Assets' UnionAssets.FLE.EventDispatcher and CEvent: listener lists kept by event name and by
// event id; dispatching calls the plain listeners, then the data listeners with a CEvent carrying the data.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	/// <summary>
	/// Dispatching by name gives data listeners a CEvent with id 0, and dispatching by id gives one
	/// with an empty name, so a listener learns only the key it was fired by. Each listener list is
	/// copied before the calls, so a listener added or removed during a dispatch counts from the
	/// next one.
	/// </summary>
	public class CEvent
	{
		public readonly int id;
		public readonly string name;
		public readonly object data;

		public CEvent(int id, string name, object data)
		{
			this.id = id;
			this.name = name;
			this.data = data;
		}
	}

	public class EventDispatcher : MonoBehaviour, IDispatcher
	{
		readonly Dictionary<string, List<EventHandlerFunction>> byName = new Dictionary<string, List<EventHandlerFunction>>();
		readonly Dictionary<int, List<EventHandlerFunction>> byId = new Dictionary<int, List<EventHandlerFunction>>();
		readonly Dictionary<string, List<DataEventHandlerFunction>> dataByName = new Dictionary<string, List<DataEventHandlerFunction>>();
		readonly Dictionary<int, List<DataEventHandlerFunction>> dataById = new Dictionary<int, List<DataEventHandlerFunction>>();

		static List<T> ListOf<K, T>(Dictionary<K, List<T>> lists, K key)
		{
			List<T> list;
			if (!lists.TryGetValue(key, out list)) lists[key] = list = new List<T>();
			return list;
		}

		public void addEventListener(string eventName, EventHandlerFunction handler) { ListOf(byName, eventName).Add(handler); }
		public void addEventListener(int eventID, EventHandlerFunction handler) { ListOf(byId, eventID).Add(handler); }
		public void addEventListener(string eventName, DataEventHandlerFunction handler) { ListOf(dataByName, eventName).Add(handler); }
		public void addEventListener(int eventID, DataEventHandlerFunction handler) { ListOf(dataById, eventID).Add(handler); }

		public void removeEventListener(string eventName, EventHandlerFunction handler) { ListOf(byName, eventName).Remove(handler); }
		public void removeEventListener(int eventID, EventHandlerFunction handler) { ListOf(byId, eventID).Remove(handler); }
		public void removeEventListener(string eventName, DataEventHandlerFunction handler) { ListOf(dataByName, eventName).Remove(handler); }
		public void removeEventListener(int eventID, DataEventHandlerFunction handler) { ListOf(dataById, eventID).Remove(handler); }

		public void dispatchEvent(int eventID) { dispatch(eventID, null); }
		public void dispatchEvent(int eventID, object data) { dispatch(eventID, data); }
		public void dispatchEvent(string eventName) { dispatch(eventName, null); }
		public void dispatchEvent(string eventName, object data) { dispatch(eventName, data); }

		public void dispatch(int eventID) { dispatch(eventID, null); }
		public void dispatch(int eventID, object data)
		{
			CEvent e = new CEvent(eventID, string.Empty, data);
			foreach (EventHandlerFunction handler in ListOf(byId, eventID).ToArray()) handler();
			foreach (DataEventHandlerFunction handler in ListOf(dataById, eventID).ToArray()) handler(e);
		}

		public void dispatch(string eventName) { dispatch(eventName, null); }
		public void dispatch(string eventName, object data)
		{
			CEvent e = new CEvent(0, eventName, data);
			foreach (EventHandlerFunction handler in ListOf(byName, eventName).ToArray()) handler();
			foreach (DataEventHandlerFunction handler in ListOf(dataByName, eventName).ToArray()) handler(e);
		}

		public void clearEvents()
		{
			byName.Clear();
			byId.Clear();
			dataByName.Clear();
			dataById.Clear();
		}
	}
}
