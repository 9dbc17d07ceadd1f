/*
 * Fades the alpha of a UILabel and a UISprite, found on this object or its children, by driving an
 * iTween value tween whose per-frame values come back through Itween_Color and whose end calls
 * Itween_End. Start can wait StartTime seconds and then run the inspector-set fade. The Show, Hide
 * and PlayShow/PlayHide overloads run Play with a 0-to-1 or 1-to-0 fade. Only alpha changes, so
 * tint colors set elsewhere are kept.
 */
using UnityEngine;
using System;
using Boo.Lang;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class NGUIColor : MonoBehaviour {

	public UILabel myUILabel;
	public UISprite myUISprite;
	
	public bool FindAuto = true;
	public float StartTime;
	public float EndTime;
	public float StartValue = 1;		
	public float EndValue ;
	public bool NoStartChange;
	public ICallable CallBack;
	/// <summary>
	/// Runs as a coroutine. Auto-find fills only fields that are still null, so references set in
	/// the inspector win.
	/// </summary>
	public virtual IEnumerator Start() {
		if(FindAuto){
			if(myUILabel==null) myUILabel = GetComponentInChildren(typeof(UILabel)) as UILabel;
			if(myUISprite==null) myUISprite = GetComponentInChildren(typeof(UISprite)) as UISprite;
		}
		if(!NoStartChange) {
			yield return new WaitForSeconds ( StartTime);
			Play ();
		}
		
	}
	
	public virtual void Update() {
	}
	
	/// <summary>
	/// Receives each tweened value. A target that is missing is skipped.
	/// </summary>
	public virtual void Itween_Color(float value) {
		if(myUILabel) { Color labelColor = myUILabel.color; labelColor.a = value; myUILabel.color = labelColor; }
		if(myUISprite) { Color spriteColor = myUISprite.color; spriteColor.a = value; myUISprite.color = spriteColor; }
		
		
	}
	
	/// <summary>
	/// iTween calls this by the name given in "oncomplete", once when the fade ends.
	/// </summary>
	public virtual void Itween_End() {
		if(CallBack!=null) CallBack.Call(new object[0]);
	}
	
	/// <summary>
	/// The duration is EndTime minus StartTime: with StartTime 0.5 and EndTime 2, the fade lasts
	/// 1.5 seconds and ends 2 seconds after Start. CallBack is left as it is, so a callback set by
	/// an earlier call fires again at the end.
	/// </summary>
	public virtual void Play() {
		if(myUILabel) { Color labelColor = myUILabel.color; labelColor.a = StartValue; myUILabel.color = labelColor; }
		if(myUISprite) { Color spriteColor = myUISprite.color; spriteColor.a = StartValue; myUISprite.color = spriteColor; }
		iTween.ValueTo (gameObject, iTween.Hash("from", StartValue,"to", EndValue, "time", EndTime-StartTime, "onupdate", "Itween_Color", "onupdatetarget", gameObject, "oncomplete", "Itween_End", "oncompletetarget", gameObject));
	 
		
	}

	public virtual void PLAY() {
		Play ();
	}
	
	/// <summary>
	/// Hide and Show use fixed one-second fades and clear any stored callback.
	/// </summary>
	public virtual void Hide() {
		PlayHide (1);
	}
	
	public virtual void Show() {
		PlayShow (1);
	}
	
	public virtual void PlayHide(float time) {
		Play(1,0,time,null);
	}
	
	public virtual void PlayShow(float time) {
		Play(0,1,time,null);
	}
	
	/// <summary>
	/// Here EndTime alone is the duration, unlike Play(), which subtracts StartTime.
	/// </summary>
	public virtual void PlayHide() {
		Play(1,0,EndTime,null);
	}
	
	public virtual void PlayShow() {
		Play(0,1,EndTime,null);
	}
	
	public virtual void PlayHide(ICallable callBack) {
		Play(1,0,EndTime,callBack);
	}
	
	public virtual void PlayShow(ICallable callBack) {
		Play(0,1,EndTime,callBack);
	}
	
	public virtual void PlayHide(float time,ICallable callBack) {
		Play(1,0,time,callBack);
	}
	
	public virtual void PlayShow(float time,ICallable callBack) {
		Play(0,1,time,callBack);
	}
	
	public virtual void Play(float start,float end,float time,ICallable callback) {
		if(myUILabel) { Color labelColor = myUILabel.color; labelColor.a = start; myUILabel.color = labelColor; }
		if(myUISprite) { Color spriteColor = myUISprite.color; spriteColor.a = start; myUISprite.color = spriteColor; }
		// Replaces any earlier callback. A null callback is not called when the fade ends.
		CallBack = callback;
		iTween.ValueTo (gameObject, iTween.Hash("from", start,"to", end, "time", time, "onupdate", "Itween_Color", "onupdatetarget", gameObject, "oncomplete", "Itween_End", "oncompletetarget", gameObject));  		
	}
	
	public virtual void  Main (){}
}
