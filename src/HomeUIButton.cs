/*
 * Holds a panel's keyed HUB entries and finds one by key.
 */
using System;
using UnityEngine;

[Serializable]
public class HomeUIButton : MonoBehaviour {
	
	public GameUI gHomeUI;
	public UIWidget Widget;
	public HUB[] myHUB;
	
	public int HUBcount;
	
	public bool HUBShow = true;
	
	public virtual void Ini(GameUI ui) {
		gHomeUI = ui;
		HUBcount = myHUB.Length;
	}
	
	public virtual HUB GetHUB(String key) {
		// A count of zero is treated as unset and reread from the array. The first matching key
		// wins, and no match returns null.
		if(HUBcount == 0) HUBcount = myHUB.Length;
		for(int i = 0; i < HUBcount;i++) {
			if(key == myHUB[i].Key) return myHUB[i];
		}
		return null;
	}
	
	public virtual void Clear() {
	}
}
