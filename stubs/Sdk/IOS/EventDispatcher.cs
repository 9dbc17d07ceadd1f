// Stand-in for the iOS native plugin's event dispatch: listeners kept per event name and called in the order they were added.
using System;
using System.Collections.Generic;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

public class CEvent
{
	public string name;
	public object data;
	public EventDispatcher dispatcher;

	public CEvent(string name, object data, EventDispatcher dispatcher)
	{
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

public class EventDispatcher
{
	readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string name, EventHandlerFunction handler) => Add(name, handler);
	public void addEventListener(string name, DataEventHandlerFunction handler) => Add(name, handler);
	public void removeEventListener(string name, EventHandlerFunction handler) => Remove(name, handler);
	public void removeEventListener(string name, DataEventHandlerFunction handler) => Remove(name, handler);

	public void dispatchEvent(string name) => dispatchEvent(name, null);

	/// <summary>Calls every listener of the event at once; a listener added twice is called twice.</summary>
	public void dispatchEvent(string name, object data)
	{
		if (!listeners.TryGetValue(name, out var list)) return;
		var e = new CEvent(name, data, this);
		foreach (var handler in list.ToArray())
		{
			if (handler is EventHandlerFunction plain) plain();
			else ((DataEventHandlerFunction)handler)(e);
		}
	}

	void Add(string name, Delegate handler)
	{
		if (handler == null) return;
		if (!listeners.TryGetValue(name, out var list)) listeners[name] = list = new List<Delegate>();
		list.Add(handler);
	}

	void Remove(string name, Delegate handler)
	{
		if (listeners.TryGetValue(name, out var list))
		{
			int i = list.IndexOf(handler);
			if (i >= 0) list.RemoveAt(i);
		}
	}
}
