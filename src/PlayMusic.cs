/*
 * Plays a named music track through Music.PlayMusic after waiting yt seconds in a coroutine, so
 * the calling frame continues at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayMusic : MonoBehaviour {
	public virtual void Start() {
	}
	
	public virtual void Update() {
	}
	
	public virtual void Play(float yt, string name) {
		StartCoroutine(coPlay(yt, name));
	}
	
	public virtual IEnumerator coPlay(float yt, string name) {
		yield return new WaitForSeconds(yt);
		Music.PlayMusic(name);
	}
}
