/*
 * Provides a test GUI for PhpManage. At start it sets the game name and a random ID. Each button
 * then sends that ID with a code from "0" to "4", and "2" also sends a value string. Switching
 * accounts only draws a new ID, which later sends use.
 */
using UnityEngine;
using System;
using Boo.Lang;
[System.Serializable]
public class PhpDemo : MonoBehaviour
{
	
	public string ID;
	public virtual void Start()
	{
		PhpManage.SetGameName("wanglinggaoshou");
		this.SetID();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void SetID()
	{
		// Unity's integer Random.Range excludes the maximum, so IDs run from 10000 to 99998.
		this.ID = UnityEngine.Random.Range(10000, 99999).ToString();
	}
	
	public virtual void OnGUI()
	{
		if (GUILayout.Button("切换账号", new GUILayoutOption[0]))
		{
			this.SetID();
		}
		if (GUILayout.Button("登陆", new GUILayoutOption[0]))
		{
			this.coSendLogin("0");
		}
		if (GUILayout.Button("开始游戏", new GUILayoutOption[0]))
		{
			this.coSendLogin("1");
		}
		if (GUILayout.Button("游戏结束", new GUILayoutOption[0]))
		{
			this.coSendLogin("2", "{AddGold:12}");
		}
		if (GUILayout.Button("购买金币", new GUILayoutOption[0]))
		{
			this.coSendLogin("3");
		}
		if (GUILayout.Button("退出游戏", new GUILayoutOption[0]))
		{
			this.coSendLogin("4");
		}
	}
	
	public virtual void coSendLogin(string STR)
	{
		this.coSendLogin(STR, null);
	}
	
	/// <summary>
	/// The single-argument overload passes a null value.
	/// </summary>
	public virtual void coSendLogin(string STR, string Value)
	{
		PhpManage.Send(this.ID, STR, Value);
	}
	
	public virtual void Main()
	{
	}
}
