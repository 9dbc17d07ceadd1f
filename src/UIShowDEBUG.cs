/*
 * Collects Unity log messages into a list and shows them in an on-screen IMGUI panel. ShowDEBUG
 * registers HandleLog as the log callback while it is enabled and removes it when disabled,
 * storing each message and its stack trace as a logdata entry. OnGUI draws toggle buttons and,
 * when ShowDebug is on, a scroll view of every entry, with stack traces shown only when showstack
 * is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class logdata{
	public string output;
	public string stack;

	public logdata(){
		output="";
		stack="";
	}

	public static logdata Init(string o,string s){
		var p=new logdata();
		p.output=o;
		p.stack=s;
		return p;
	}

	public virtual void Show(bool showstack){
	GUILayout.Label(output);
    if(showstack)
    GUILayout.Label(stack);
	}

}

//显示Unity LOG信息
public class ShowDEBUG:MonoBehaviour {
	public List<logdata> logdatas;
    public Vector2 uishow;
    public bool showstack;
    public bool ShowDebug;
    public bool ReadToClear;

	public ShowDEBUG(){
		logdatas=new List<logdata>();
	}

	public virtual void OnEnable(){
	Application.RegisterLogCallback(HandleLog);
	}

	public virtual void OnDisable(){
	Application.RegisterLogCallback(null);
	}

	public virtual void HandleLog(string logString, string stackTrace, LogType type){
	logdatas.Add(logdata.Init(logString,stackTrace));
	}

	public virtual void OnGUI(){
	  GUILayout.BeginHorizontal("box");
	  // Clearing takes two presses. The first button arms ReadToClear and reveals a confirm
	  // button; the confirm button replaces the list and disarms the flag. Pressing the first
	  // button again disarms it without clearing.
	  if(GUILayout.Button("Clear!!!",GUILayout.Height(50f),GUILayout.Width(50f)))ReadToClear=!ReadToClear;
	  if(ReadToClear&& GUILayout.Button("清理",GUILayout.Height(50f),GUILayout.Width(50f))){
      logdatas=new List<logdata>();
      ReadToClear=false;
      }
      if(GUILayout.Button("显示详细:"+showstack,GUILayout.Height(50f),GUILayout.Width(50f)))showstack=!showstack;
      if(GUILayout.Button("显示日记:"+ShowDebug,GUILayout.Height(50f),GUILayout.Width(50f)))ShowDebug=!ShowDebug;
      GUILayout.EndHorizontal();
      if(ShowDebug){
      uishow=GUILayout.BeginScrollView(uishow);
        for(int i=0;i<logdatas.Count;i++){
        logdatas[i].Show(showstack);
        }
        GUILayout.EndScrollView();
      }
	
	}

}
