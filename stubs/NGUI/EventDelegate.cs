// Stand-in for NGUI's EventDelegate: a handler in a button's, bar's or input's list, either a code callback or one wired in a prefab.
// Prefab fields (each entry of an onClick/onChange/onFinished list): target (path of the object that holds the script), methodName.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>Wired in a prefab: the method of this name (no parameters) is called on the target's object.</summary>
	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }

	public void Execute()
	{
		if (callback != null) callback();
		else if (target && !string.IsNullOrEmpty(methodName)) target.gameObject.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) return null;
		foreach (var d in list) if (d != null && d.callback == callback) return d;
		var e = new EventDelegate(callback);
		list.Add(e);
		return e;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) list[i]?.Execute();
	}
}
