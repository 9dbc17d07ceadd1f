/*
 * Background effect drawn at render queue 3100, after default transparent geometry, that can spin
 * about its up axis. Its Update replaces the base one, so the 7-key handling is dropped.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class CameraBGEffect_Top : CameraBGEffect{
public bool RoleButton;
public int RoleSpeed;
public override void Start(){
    base.Start();
    M.material.renderQueue = 3100;
}


public override void Update(){
    if(RoleButton)
         transform.Rotate(Vector3.up * Time.deltaTime *RoleSpeed);
}


public override void RoteStart(int RSpeed){
     print(RSpeed+"速度");
     RoleSpeed = RSpeed;
     RoleButton = true; 
}
public override void RoteEnd(){
     RoleButton = false; 
}
}
