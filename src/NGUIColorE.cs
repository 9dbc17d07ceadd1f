/*
 * Fades a label and a sprite in the same way as NGUIColor. They are taken from this object or its
 * children unless assigned, and an iTween ValueTo calls Itween_Color with each value and
 * Itween_End on completion. Start can delay by StartTime and then play the configured fade. Every
 * Show and Hide variant ends up in Play(start, end, time, callback).
 */
using UnityEngine;
using System;
using Boo.Lang;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class NGUIColorE : MonoBehaviour {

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
	/// Fields already set, for example in the inspector, are not searched for. With NoStartChange
	/// true, nothing plays until a method is called.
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
	/// Keeps red, green and blue and writes only alpha, so a value of 0.25 leaves the color as it
	/// is and makes it three-quarters transparent.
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
	/// Fades from StartValue to EndValue over EndTime minus StartTime seconds, for example 1 to 0
	/// over 1 second when StartTime is 1 and EndTime is 2. The stored CallBack is not reset.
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
	/// Both Hide and Show use one second and pass no callback.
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
		// Stored for Itween_End, which calls it only when it is not null.
		CallBack = callback;
		iTween.ValueTo (gameObject, iTween.Hash("from", start,"to", end, "time", time, "onupdate", "Itween_Color", "onupdatetarget", gameObject, "oncomplete", "Itween_End", "oncompletetarget", gameObject));  		
	}
	
	public virtual void  Main (){}
}
