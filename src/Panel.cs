/*
 * Panel is the base for screens placed by GameUI: its open, show, hide, value and input hooks are
 * empty, and Close destroys its GameObject. CloseNextOpen queues CloseNextToDo entries, and Close
 * replays them after notifying GameUI, so a closing panel can open further panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CloseNextToDo {
	public PanelType nextOpenType;
	public string nextOpenName;
	public Boo.Lang.ICallable nextCallBack;
	
	public virtual void Add(PanelType type, string name, Boo.Lang.ICallable cb) {
		nextOpenType = type;
		nextOpenName = name;
		nextCallBack = cb;
	}
	
	public virtual void Play(GameUI ui) {
		// The callback runs with no arguments before the panel is opened.
		if(nextCallBack != null) nextCallBack.Call(new object[0]);
		ui.IniPanel(nextOpenType, nextOpenName);
	}
}

[Serializable]
public class Panel : MonoBehaviour {
	
	
	public GameUI UI;
	
	public HomeUIButton HUB;
	
	public bool nextOpen = false;
	
	public List<CloseNextToDo> nextToDo;
	
	public virtual void Open() {
	}
	
	public virtual void Close() {
		if(this) {
			UI.ClosePanel(this);
			if(nextOpen) {
				if(nextToDo != null){
					// Queued entries run in the order they were added, each callback then its
					// panel, before this panel's GameObject is destroyed.
					for(int i = 0; i < nextToDo.Count; i++) {
						nextToDo[i].Play(UI);	
					}
				}
			}
			GTool.Destroy(gameObject);
		}
	}
	
	public virtual void Show() {
	}
	
	public virtual void Hide() {
	}
	
	public virtual void SetGameUI(GameUI ui) {
		UI = ui;
	}
	
	public virtual GameUI GetUI() {
		return UI;
	}
	
	public virtual HomeUIButton GetHUB() {
		return HUB;
	}
	
	public virtual void SetValue(float value, string lab) {
	}
	
	public virtual void OnFingerDowm(int fingerIndex, Vector2 fingerPos, GameObject obj) {
	}
	
	public virtual void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown, GameObject obj) {
	}
	
	public virtual void OnDragBegin(int fingerIndex, Vector2 fingerPos, GameObject obj) {
	}

	public virtual void OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta, GameObject obj) {
	}
	
	public virtual void OnDragEnd(int fingerIndex, Vector2 fingerPos, GameObject obj) {
	}
	
	public virtual void ClearNextOpen() {
		nextToDo.Clear();
	}
	
	public virtual void CloseNextOpen(PanelType type, string name) {
		CloseNextOpen(type, name,null);	
	}
	
	/// <summary>
	/// Each call appends another entry, so repeated calls open several panels on close. nextOpen is
	/// not reset anywhere in this class.
	/// </summary>
	public virtual void CloseNextOpen(PanelType type, string name, Boo.Lang.ICallable cb) {
		nextOpen = true;
		if(nextToDo == null) nextToDo = new List<CloseNextToDo>();
		CloseNextToDo ctd = new CloseNextToDo();
		ctd.Add(type, name, cb);
		nextToDo.Add(ctd);
	}
	
	public virtual AnySdk GetMyAnySdk () {
		return MyAnySdk.GetAnySdk();
	}
}
