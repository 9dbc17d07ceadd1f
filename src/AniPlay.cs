/*
 * Plays a start clip followed by a loop clip and starts the particle system, or plays an end clip
 * and stops it. PlayStart and PlayEnd each launch the PlayAni coroutine. The 1 and 2 keys call
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AniPlay : MonoBehaviour {
	
	public String AniStartName;
	
	public String AniLoopName;
	
	public String AniEndName;
	
	public Animation ani;
	
	public ParticleSystem particle;
	
	public virtual void Start() {
		if(ani == null) ani = (Animation)gameObject.GetComponent(typeof(Animation));
	}
	
	public virtual void Update() {
		if(Input.GetKeyDown("1")) PlayStart();
		if(Input.GetKeyDown("2")) PlayEnd();
	}
	
	public virtual void PlayStart() {
		PlayStart(0);
	}
	
	public virtual void PlayStart(float starttime) {
		StartCoroutine(PlayAni(starttime, AniStartName, AniLoopName));
		particle.Play();
	}
	
	public virtual IEnumerator PlayAni(float delay, string playname, string nextaniname) {
		if(delay != 0) yield return new WaitForSeconds(delay);
		ani.Play(playname);
		if(nextaniname != string.Empty) {
			// Waits 0.01 s less than the clip length so the clip still counts as playing; a 2 s
			// start clip switches at 1.99 s. The IsPlaying check keeps the loop from replacing an
			// end clip started in the meantime.
			yield return new WaitForSeconds(ani[playname].length - 0.01f);
			if(ani.IsPlaying(playname)) ani.Play(nextaniname);
		}
	}
	
	public virtual void PlayEnd() {
		PlayEnd(0);
	}
	
	public virtual void PlayEnd(float starttime) {
		StartCoroutine(PlayAni(starttime, AniEndName, string.Empty));
		particle.Stop();
	}
}
