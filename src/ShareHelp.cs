/*
 * Test screen for the share wrapper. On Start it registers AddLog as MyShare's log callback; OnGUI
 * then draws one 200×200 button per action, with the collected log below them. Each share button
 * logs a start message, takes a screenshot path from SaveJPG, builds content from fixed test text
 * and passes it to the matching MyShare call.
 */
using UnityEngine;
using System;
using System.Collections;
using cn.sharesdk.unity3d;

public class ShareHelp : MonoBehaviour {
	public string Log;
	// Use this for initialization
	public virtual void Start () {
	 MyShare.GetThis().SetLOGCB(AddLog);
	}
	
	
	public virtual void AddLog(string str){
	// Appends each entry followed by "\n\r"; the string keeps growing for the life of the
	// component.
	Log+=str+"\n\r";
	}
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void OnGUI(){
	coButton("SendToShareMenu",SendToShareMenu);
	coButton("SendToShareView",SendToShareView);
	coButton("ShareContent",ShareContent);
	coButton("GetFriends",GetFriends);
	GUILayout.Label(Log);
	}
	
	public virtual void coButton(string name_,Action cb){
        if (GUILayout.Button(name_, new GUILayoutOption[]{GUILayout.Width (200),GUILayout.Height (200)})) cb();
    }
	
	public virtual void SendToShareMenu (){
		AddLog("开始:分享1");
		Hashtable content = MyShare.GetContent("测试内容",MyShare.SaveJPG(),"测试标题","测试描述",string.Empty);  
		MyShare.GetThis().SendToShareMenu(content);
		}
		
		public virtual void SendToShareView (){
		AddLog("开始:分享2");
		Hashtable content = MyShare.GetContent("测试内容",MyShare.SaveJPG(),"测试标题","测试描述",string.Empty);  
		MyShare.GetThis().SendToShareView(content);
		}
		
		public virtual void ShareContent (){
		AddLog("开始:分享内容");
		Hashtable content = MyShare.GetContent("测试内容",MyShare.SaveJPG(),"测试标题","测试描述",string.Empty);  
		MyShare.GetThis().ShareContent(content,PlatformType.WeChatTimeline);
		}
		
		public virtual void GetFriends () {
		MyShare.GetThis().GetFriends(PlatformType.WeChatTimeline);
		}
		
}
