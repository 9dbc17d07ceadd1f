// Stand-in for the iOS native plugin's message pop-up: the message is recorded and logged instead of shown.
using System.Collections.Generic;
using UnityEngine;

public static class IOSNativePopUpManager
{
	/// <summary>Every message shown, as "title: message".</summary>
	public static List<string> Messages = new List<string>();

	public static void showMessage(string title, string message)
	{
		Messages.Add(title + ": " + message);
		Debug.Log("[popup] " + title + ": " + message);
	}
}
