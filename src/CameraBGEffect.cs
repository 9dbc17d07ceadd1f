/*
 * Drives a background mesh's material: it swaps the texture, scrolls the UV offset and flashes the
 * colour with iTween. Start must run first, because every other method reaches the material
 * through the MeshRenderer it caches in M. The original texture that Start saves is what
 * RestCameraBack puts back. A flash keeps flashCount, ShanCishu and EndColor between PlayShanPing
 * and the iTween callbacks that end it.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class CameraBGEffect : MonoBehaviour{
public MeshRenderer M;
public Texture2D CameraBack;
public virtual void Start()
{
      M = gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
      CameraBack = M.material.mainTexture as Texture2D;
}


public virtual void Update()
{
    if(Input.GetKeyDown("7"))
        ShanPingEnd();
        
}
public virtual void SetCameraBack(Texture2D tex){
     GetMeshRender().material.mainTexture = tex;
}
public virtual void RestCameraBack(){
       GetMeshRender().material.mainTexture = CameraBack;
}
/// <summary>
/// Each axis gets its own looping tween of the offset between 0 and 1. A positive component runs 0
/// to 1 and a negative one runs 1 to 0, at a speed equal to its size; a zero component leaves that
/// axis still.
/// </summary>
public virtual void MoveUV(Vector2 dir){
    if(dir.x > 0)
     iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"speed",dir.x,"easetype",iTween.EaseType.linear,"onupdate","MoveUIX", "looptype", iTween.LoopType.loop));
    if(dir.x < 0)
     iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"speed",dir.x*-1,"easetype",iTween.EaseType.linear,"onupdate","MoveUIX", "looptype", iTween.LoopType.loop));
    if(dir.y > 0)
     iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"speed",dir.y,"easetype",iTween.EaseType.linear,"onupdate","MoveUIY", "looptype", iTween.LoopType.loop));
    if(dir.y < 0)
     iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"speed",dir.y*-1,"easetype",iTween.EaseType.linear,"onupdate","MoveUIY", "looptype", iTween.LoopType.loop));

}
public virtual MeshRenderer GetMeshRender(){
    return M;
}
public virtual void MoveUIX(float value){
     Vector2 offset = GetMeshRender().material.mainTextureOffset;
     offset.x = (value);
     GetMeshRender().material.mainTextureOffset = offset;
}
public virtual void MoveUIY(float value){
     Vector2 offset = GetMeshRender().material.mainTextureOffset;
     offset.y = (value);
     GetMeshRender().material.mainTextureOffset = offset;
}
public virtual void MoveUVEnd(){
     iTween.Stop(gameObject,"value");
}
public int flashCount;
public int ShanCishu ;
public Color EndColor;
/// <summary>
/// With num 1 the colour tweens once over time and ends in SEND. With more flashes it ping-pongs,
/// each leg lasting time/(2*num), so 3 flashes over 1.2 seconds give 0.2-second legs. ItweenEnd
/// stops the tween once it has counted num completions.
/// </summary>
public virtual void PlayShanPing(Color colStart,Color colEnd,int num,float time){
     flashCount = 0;
     ShanCishu =num;
     EndColor = colEnd;
     GetMeshRender().material.color = colStart;
     if(num == 1)
          iTween.ColorTo(GetMeshRender().gameObject,iTween.Hash("color",colEnd,"time",time,"oncomplete","SEND","oncompletetarget",GetMeshRender().gameObject));
     else
          iTween.ColorTo(GetMeshRender().gameObject,iTween.Hash("color",colEnd,"loopType","pingPong","time",(time)/(2*num),"oncomplete","ItweenEnd","oncompletetarget",GetMeshRender().gameObject));
}
public virtual	void SEND() {  ShanPingEnd();}
public virtual void ShanPingEnd(){
     setcolor();
}   
public virtual void setcolor(){
     GetMeshRender().material.color = EndColor;
}   
public virtual void ItweenEnd(){
     flashCount++;
     if(flashCount>=ShanCishu)
         iTween.Stop(GetMeshRender().gameObject);
}

public virtual void RoteStart(int RSpeed){
    
}
public virtual void RoteEnd(){
    
}
}
