/*
 * Cooldown timer: each Update computes Bili, the fraction of TimeCD elapsed since TimeSave, with
 * paused time added to the duration. Once Bili reaches 1, callBack runs if PlayIng is set and the
 * optional callBackCheck returns true.
 */
using System;
using UnityEngine;

[Serializable]
public class RoleTime : MonoBehaviour {
	
	public string TimeName;
	
	public float TimeCD;
	
	public float TimeCDSave;
	
	public float TimeSave;
	
	public bool TimePause = false;
	
	public float TimePauseValue;

	public Boo.Lang.ICallable callBack ;
	
	public Boo.Lang.ICallable callBackCheck ;
	
	public bool PlayIng;

	public float Bili;
	
	public bool Once;
	
	public int Num;
	
	public virtual void SetData (float value, Boo.Lang.ICallable callback) {
		callBack = callback;
		TimeCD = value;
		TimeCDSave = value;
		TimeSave = Time.time;
	}
	
	public virtual void SetDataFirstCan(float value, Boo.Lang.ICallable callback) {
		callBack = callback;
		TimeCD = value;
		TimeCDSave = value;
		// Backdating TimeSave by TimeCD makes Bili start at 1, so the first call is ready at once.
		TimeSave = Time.time - TimeCD;
	}
	
	public virtual void Rest(float cd) {
		TimeCD = cd;
		PlayIng = true;
		TimeSave = Time.time;
		TimePauseValue = 0;
		Num++;
	}
	
	public virtual void Rest() {
		// Randomizes the cooldown within 0.1 s of TimeCDSave; 3 gives a value between 2.9 and 3.1.
		TimeCD = UnityEngine.Random.Range(TimeCDSave - 0.1f, TimeCDSave + 0.1f);
		PlayIng = true;
		TimeSave = Time.time;
		TimePauseValue = 0;
		Num++;
	}
	
	public virtual void RestCan() {
		TimeCD = UnityEngine.Random.Range(TimeCDSave - 0.1f, TimeCDSave + 0.1f);
		PlayIng = true;
		TimeSave = Time.time - TimeCD;
		TimePauseValue = 0;
	}
	
	public virtual void Pause() {
		TimePause = true;
	}
	
	public virtual void EndPause() {
		TimePause = false;
	}
	
	public virtual void CheckTime() {
		if(Bili > 1.3f && !PlayIng) PlayIng = true;
	}

	public virtual void Update() {
		// With TimeCD 2 and 0.5 s paused, 1.25 s elapsed gives 1.25 / 2.5 = 0.5.
		Bili = (Time.time - TimeSave) / (TimeCD + TimePauseValue);
		if(Bili < 1) ;
		else {
			CallBack();
		}
		if(TimePause) TimePauseValue += Time.deltaTime;
	}
	
	public virtual float GetBiLi() {
		return Bili; 
	}
	
	public virtual void CallBack() {
		if(PlayIng){
			if( (callBackCheck != null && Boo.Lang.Runtime.RuntimeServices.ToBool(callBackCheck.Call(new object[0]))) || callBackCheck == null) {
				// Clearing PlayIng makes the callback fire once per cycle until a Rest re-arms it.
				// With no callBack, PlayIng stays set.
				PlayIng = false;
				if(callBack != null) callBack.Call(new object[0]);
				else PlayIng = true;
				if(Once) DE();
			}
		}
	}
	
	public virtual void DE() {
		Destroy(this);
	}
	
	public virtual void SetTimeYes() {
		Debug.Log("aa");
		TimeSave = Time.time - TimeCD;
	}
}
