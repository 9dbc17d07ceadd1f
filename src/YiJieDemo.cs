/*
 * Draws an immediate-mode GUI test panel whose buttons each call the shared YiJiePay instance,
 * then prints that instance's log.
 */
using System;
using UnityEngine;


[System.Serializable]
public class YiJieDemo : MonoBehaviour
{
	/// <summary>
	/// Minimum width and height options applied to every button below.
	/// </summary>
	public GUILayoutOption w = GUILayout.MinWidth (100);

	public GUILayoutOption h = GUILayout.MinHeight (100);

	public void OnGUI ()
	{
		// The first GetYiJiePay call creates the YiJiePay object, so this panel alone sets it up.
		GUILayout.Label ("用户ID：" + YiJiePay.GetYiJiePay ().GetUseID () + "");

		if (GUILayout.Button ("支付1", w, h))
		{
			// Integer ids 0, 1 and 2 reach the base as the strings "0", "1" and "2" through
			// Pay(int).
			YiJiePay.GetYiJiePay ().Pay (0);

		}

		if (GUILayout.Button ("支付2", w, h))
		{
			YiJiePay.GetYiJiePay ().Pay (1);

		}

		if (GUILayout.Button ("支付3", w, h))
		{
			YiJiePay.GetYiJiePay ().Pay (2);

		}

		
		if (GUILayout.Button ("更多游戏", w, h))
		{
			YiJiePay.GetYiJiePay ().MoreGame ();
		}

		if (GUILayout.Button ("准备退出", w, h))
		{
			YiJiePay.GetYiJiePay ().OnExit ();
		}

		if (GUILayout.Button ("准备支付", w, h))
		{
			YiJiePay.GetYiJiePay ().PayTest ();
		}

		if (GUILayout.Button ("测试音效开关", w, h))
		{
			YiJiePay.GetYiJiePay ().MusicEnabled ();
		}	

    

		// Drawn last, so the log sits below the buttons.
		YiJiePay.GetYiJiePay ().Log.Show ();
	}
    

}
