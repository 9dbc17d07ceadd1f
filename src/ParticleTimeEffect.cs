/*
 * Advances a particle system in real time while Time.timeScale is not 1, by simulating it each
 * frame for the unscaled time since the last step.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class ParticleTimeEffect : MonoBehaviour {
	
	public float particleLastTime;
	public float deltaTime;
	public float timeR;
	public ParticleSystem par;
	public float starttime ;
	public bool isPlay;
	public virtual void Awake() {
		starttime = Time.realtimeSinceStartup;
		par = GetComponentInChildren(typeof(ParticleSystem)) as ParticleSystem;
	}
	
	public virtual void Update() {
		if(isPlay && Time.timeScale!=1) Play();
	}
	
	public virtual void Play() {
		// This is the real time elapsed since Awake minus the previous step: Awake at 10 s and a
		// first step at 12.5 s gives 2.5, and a step at 12.52 then gives 0.02.
		timeR = Time.realtimeSinceStartup-starttime;
		deltaTime =timeR-particleLastTime ;
		particleLastTime = timeR;
		par.Simulate(deltaTime,true,false);
		par.Play();
	}
	
	public virtual void OnDisable() {
		if(par) {
			isPlay = false;
			par.Stop();
		}
	}
	
	public virtual void OnEnable() {
		if(par && par.playOnAwake) {
			isPlay = true;
			par.Play();
		}
	}
	
	public virtual void Stop() {
		if(par) par.Stop();
	}
	
	public virtual void OnGUI() {
		GUILayout.Label("tiom"+ Time.timeScale);
	}
	
	public virtual void  Main (){}
}
