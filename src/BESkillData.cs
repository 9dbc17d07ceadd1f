/*
 * Holds a component-level list of SkillData entries and grows or shrinks it by rebuilding the
 * array through a UnityScript Array. Each new entry is initialised with SkillData.Ini so that its
 * PassiveData and first skillEffect exist. Copy and Past are used together to move one skill's
 * values into another slot.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class BESkillData : MonoBehaviour
{
    public SkillData[] mySkillData;

    /// <summary>
    /// Appends one initialised SkillData; a null list starts out empty, so in that case the result
    /// holds one element.
    /// </summary>
    public virtual void AddSkillData()
    {
        UnityScript.Lang.Array array = new UnityScript.Lang.Array();
         SkillData skillData = null;
         if(mySkillData != null)
            array = mySkillData;
         skillData =  new SkillData();
         skillData.Ini();
         array.push(skillData);
         mySkillData =  (array.ToBuiltin(typeof(SkillData))  as SkillData[]);
    }
    public virtual void RemoveAtSkillData(int id)
    {
         UnityScript.Lang.Array array = new UnityScript.Lang.Array();
         if(mySkillData != null)
            array = mySkillData;
         array.RemoveAt(id);
         mySkillData =  (array.ToBuiltin(typeof(SkillData))  as SkillData[]);
    }
    public virtual void Ini()
    {
        mySkillData = new SkillData[1];
        mySkillData[0]= new SkillData();
        mySkillData[0].Ini();
    }
    
    
    public virtual void Start () 
    {
    
    }
    
    public virtual void Update () 
    {
    
    }
    public virtual SkillData Copy(int id){
        return mySkillData[id];
    }

    public virtual void Past(int id,SkillData targetSkillData){
    
        mySkillData[id].Past(targetSkillData);
    }
}
