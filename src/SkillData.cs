/*
 * Serializable data model for a skill. A SkillData owns skillEffect entries, each skillEffect owns
 * hurtData entries, and per-level values are scaled through LvXiShu. Arrays grow and shrink by
 * passing through a UnityScript Array, and each effect's layout Rect is recomputed from its index.
 * The Past methods copy selected fields from another instance, pairing nested arrays by index.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;


[System.Serializable]
public class hurtData : System.Object
{
public attribute Attribute;
public attribute AttackAttribute;
public bool AttackAttributeTarget;
public bool Attribule_UnBuff;
public int value;
public LvXiShu Value_LvXiShu = new LvXiShu();
public int AttributeValue;
public LvXiShu AttributeValue_LvXiShu = new LvXiShu();
public playactive Playactive;
public specialEffect  SpecialEffect;
public float Float_1;
/// <summary>
/// Display names indexed by the attribute enum's integer value; GetMiaoShu needs the enum to stay
/// within these 14 entries.
/// </summary>
[System.NonSerialized]
public static String[] Attributestr = new String[] {
    "无",
    "当前生命值",
    "生命总值",
    "攻强",
    "法强",
    "护甲",
    "魔抗",
    "移动速度",
    "攻速",
    "暴击",
    "格挡值",
    "格挡概率",
    "吸血",
    "护盾"
};
public virtual void Ini(){
 }
public virtual float GetValue(int lv){
     return Value_LvXiShu.GetValue(lv,value);
 }
public virtual float GetAttributeValue(int lv){
     return AttributeValue_LvXiShu.GetValue(lv,AttributeValue);
 }
/// <summary>
/// Copies only Attribute, AttackAttribute, value, AttributeValue and Playactive; the level curves,
/// flags and SpecialEffect of this instance stay as they were.
/// </summary>
public virtual void Past(hurtData HurtData){
    Attribute = HurtData.Attribute;
    AttackAttribute = HurtData.AttackAttribute;
    value = HurtData.value;
    AttributeValue = HurtData.AttributeValue;
    Playactive = HurtData.Playactive;
}
/// <summary>
/// Builds a description from the attribute name and a word that GTool.BoolToStr picks by whether
/// either amount is non-negative. It then adds the flat points, the percentage of AttackAttribute,
/// or both in parentheses. With value 50 and AttributeValue 0 only the points text is appended;
/// when both are 0 no amount is added.
/// </summary>
public virtual String GetMiaoShu(){
    String str = null;
    str = (str+Attributestr[(int)Attribute]);
    String pointsText = null;
    String percentText = null;
    bool hasJian = false;
    if(AttributeValue >= 0 || value >= 0)
        hasJian = true;
    str =(str+ GTool.BoolToStr(hasJian,"减少","增加"));
    percentText =(AttributeValue+ "%" + Attributestr[(int)AttackAttribute]);
    pointsText =(value + "点");
    if(value != 0 && AttributeValue == 0)
       str =(str+ pointsText);
    else if(value == 0 && AttributeValue != 0)
       str =(str+ percentText);
    else if(value != 0 && AttributeValue != 0)
       str =(str+ ("(" + pointsText + "+" + percentText + ")"));
   
    return str;
}
}

[System.Serializable]
public class skillEffect : System.Object
{
public float GaiLv = 100;
public Rect rect;
public skillHurtRank SkillHurtRank;
public float SkillHurtR;
public targetType TargetType;
public attribute Attribute;
public bool MaxOrMin;
public bool Die;
public bool Full;
public bool TiaoJian;
public int TiaoJianValue;
public enemyOrI EnemyOrI;
public effectType EffectType;
public float EffectTime;
public LvXiShu EffectTime_LvXiShu = new LvXiShu();
public float EffectOncesTimeCD;
public hurtData[] HurtData;
public Vector2 HurtDataPosition;
public virtual UnityScript.Lang.Array GetHurtData(){
     UnityScript.Lang.Array array = new UnityScript.Lang.Array();
     if(HurtData != null)
        array = HurtData;
     return array;
}
public virtual float GetEffectTime(int lv){
     return EffectTime_LvXiShu.GetValue(lv,EffectTime);
} 
/// <summary>
/// Places effects side by side, 300 units apart, starting at x 300; index 2 gives x 900.
/// </summary>
public virtual void RestRect(int id){
    rect = new Rect(id*300+300,0,300,500);
}
public virtual void Ini(int id){
    RestRect(id);
    HurtData = new hurtData[1];
    HurtData[0]= new hurtData();
    HurtData[0].Ini();
    
 }
public virtual void AddHurtData(){
     UnityScript.Lang.Array array = new UnityScript.Lang.Array();
     if(HurtData != null)
        array = HurtData;
     hurtData hurtData =  new hurtData();
     hurtData.Ini();
     array.push(hurtData);
     HurtData =  (array.ToBuiltin(typeof(hurtData))  as hurtData[]);
 }

public virtual void RemoveAtHurtData(int id){
     UnityScript.Lang.Array array = new UnityScript.Lang.Array();
     if(HurtData != null)
        array = HurtData;
     array.RemoveAt(id);
     HurtData =  (array.ToBuiltin(typeof(hurtData))  as hurtData[]);
 }

/// <summary>
/// Copies the effect's settings except GaiLv, rect, Die and Full. Hurt data is paired by index up
/// to the shorter array, and this effect's HurtData must be non-null whenever the source's is.
/// </summary>
public virtual void Past(skillEffect SkillEffect){
    SkillHurtRank = SkillEffect.SkillHurtRank;
    SkillHurtR = SkillEffect.SkillHurtR;
    TargetType = SkillEffect.TargetType;
    Attribute = SkillEffect.Attribute;
    MaxOrMin = SkillEffect.MaxOrMin;
    TiaoJian = SkillEffect.TiaoJian;
    TiaoJianValue = SkillEffect.TiaoJianValue;
    EnemyOrI = SkillEffect.EnemyOrI;
    EffectType = SkillEffect.EffectType;
    EffectTime = SkillEffect.EffectTime;
    EffectOncesTimeCD = SkillEffect.EffectOncesTimeCD;
    HurtDataPosition = SkillEffect.HurtDataPosition;
    if(SkillEffect.HurtData != null)
        for(int i = 0 ; i< HurtData.Length && i < SkillEffect.HurtData.Length ; i++)
            HurtData[i].Past(SkillEffect.HurtData[i]);
}
}
[System.Serializable]
public class LvXiShu : System.Object
{
public float value;
public bool @bool;
public virtual float GetValue(int lv,float value_){
    lv--;
    float re;
    if(lv>0)
    {
       float lastvalue;
       if(@bool)
         lastvalue = value*lv*value_;
       else
         lastvalue = value*lv + value_;
       re = lastvalue;
    }
    else
    re = value_;
    return re;
}
}
[System.Serializable]
public class SkillData : System.Object
{
public String SkillName;
public String NguiName;
public Rect SkillRect;
public int SkillLV;
public Rect SkillNameRect;
public float SkillCD;
public LvXiShu LV_LvXiShu = new LvXiShu();
public Rect SkillCDRect;
public float SkillRank;
public bool UseAttackRank;
public passiveData PassiveData;
public Rect SkillPassiveRect;
public String SkillDataText;
public Rect SkillHurtTypeRect;
public skillEffect[] SkillEffect;

/// <summary>
/// These defaults give a new skill a fixed name and layout rects; PassiveData and SkillEffect still
/// need Ini or assignment.
/// </summary>
public SkillData()
{
	SkillName = "火球术";
	SkillRect = new Rect(50,300,200,200);
	SkillNameRect = new Rect(300,-150,300,40);
	SkillCDRect = new Rect(300,-50,300,40);
	SkillRank = 1;
	UseAttackRank = true;
	SkillPassiveRect = new Rect(300,0,300,120);
	SkillHurtTypeRect = new Rect(300,150,300,250);
}
public virtual float GetSkillCD(int lv){
     return LV_LvXiShu.GetValue(lv,SkillCD);
}
/// <summary>
/// A stored level of 0 is treated as 1 and written back, so later reads see 1.
/// </summary>
public virtual int GetSkillLV(){
    if(SkillLV ==0)
       SkillLV =1;
    return SkillLV;
}
/// <summary>
/// A hurt-type rect still at height 120 is enlarged to 180 before the name is returned.
/// </summary>
public virtual String GetNguiName(){
    if(SkillHurtTypeRect ==new Rect(300,150,300,120))
         SkillHurtTypeRect = new Rect(300,150,300,180);
     return NguiName;
}
/// <summary>
/// Cost grows linearly with level, so level 3 costs 3000.
/// </summary>
public virtual int GetSkillGold(int lv){
     return lv*1000;
}
public virtual String GetSkillName(){
     return SkillName;
}
public virtual String GetSkillMiaoshu(){
     return SkillDataText;
}
public virtual void SetNguiName(String str){
     NguiName =   str;
}
public virtual void Past(SkillData target){
    int i;
    SkillName = target.SkillName;
    SkillCD = target.SkillCD;
    // Walks the effects both skills have, and both PassiveData values must be non-null.
    for(i=0;i<SkillEffect.Length && i<target.SkillEffect.Length;i++)
        SkillEffect[i].Past(target.SkillEffect[i]);
    PassiveData.Past(target.PassiveData);
}
public virtual void Ini(){
    PassiveData = new passiveData();
    SkillEffect = new skillEffect[1];
    SkillEffect[0]= new skillEffect();
    SkillEffect[0].Ini(0);
 }
/// <summary>
/// The new effect is initialised with the current count as its index, then added, and the array is
/// rebuilt; restSkillEffectRect then lays out every effect again. The logging reads
/// SkillEffect[0].HurtData, so this needs at least one effect whose HurtData is set.
/// </summary>
public virtual void AddSkillEffect(){
    Debug.Log(SkillEffect[0].HurtData.Length);
     UnityScript.Lang.Array array = new UnityScript.Lang.Array();
     skillEffect skillEffect = null;
     if(SkillEffect != null)
        array = SkillEffect;
     SkillEffect =  (array.ToBuiltin(typeof(skillEffect))  as skillEffect[]);
     
     skillEffect =  new skillEffect();
     skillEffect.Ini(array.length);
     Debug.Log(SkillEffect[0].HurtData.Length);
     array.Add(skillEffect);
     Debug.Log(SkillEffect[0].HurtData.Length);
     SkillEffect =  (array.ToBuiltin(typeof(skillEffect))  as skillEffect[]);
     Debug.Log(SkillEffect[0].HurtData.Length);
     restSkillEffectRect();
 }

/// <summary>
/// After removal the remaining effects are laid out again by their new indices, so removing index 0
/// of two moves the survivor to x 300.
/// </summary>
public virtual void RemoveatSkillEffect(int id){
     UnityScript.Lang.Array array = new UnityScript.Lang.Array();
     if(SkillEffect != null)
        array = SkillEffect;
     array.RemoveAt(id);
     SkillEffect =  (array.ToBuiltin(typeof(skillEffect))  as skillEffect[]);
     restSkillEffectRect();
 }

public virtual void restSkillEffectRect(){
     int i;
     for( i = 0 ; i < SkillEffect.Length ; i++)
        SkillEffect[i].RestRect(i);
 }

}
