/*
 * Relays Unity trigger enter, stay and exit events on this collider to the BattleFire passed to
 * Initialize, handing over the other collider's GameObject. Before Initialize runs, the events are
 * ignored.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TriggerManage : MonoBehaviour {
	
	public Role myRole;
	
	public BattleFire fire;
	
	public ArrayList hit;
	
	public virtual void Start () {
	}
	
	public virtual void Update() {
	}	
	
	public virtual void Initialize (BattleFire target){
		fire = target;
	}
	
	public virtual void OnTriggerEnter (Collider other){
		if(fire) fire.EventTriggerEnter(other.gameObject);
	}
	
	public virtual void OnTriggerStay (Collider other){
		if(fire) fire.EventTriggerStay(other.gameObject);
	}
	
	public virtual void OnTriggerExit (Collider other){
		if(fire) fire.EventTriggerExit(other.gameObject);
	}
}
