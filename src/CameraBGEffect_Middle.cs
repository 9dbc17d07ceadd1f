/*
 * Background effect whose flash overrides only call the base method or repeat its logic, so it
 * flashes exactly as CameraBGEffect does.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class CameraBGEffect_Middle : CameraBGEffect{
    public override void PlayShanPing(Color colStart,Color colEnd,int num,float time){
     base.PlayShanPing(colStart,colEnd,num,time);
}
    public override void ItweenEnd(){
         flashCount++;
         if(flashCount>=ShanCishu)
             iTween.Stop(GetMeshRender().gameObject);
    }
    public override	void SEND() {  ShanPingEnd();}
}
