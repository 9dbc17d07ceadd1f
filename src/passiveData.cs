/*
 * Settings for one passive effect: a trigger, an attribute, a value that GetAttributeValue scales
 * by level through LvXiShu, and a trigger chance.
 */
using System;

[Serializable]
public class passiveData
{
    public passiveTriggerType Trigger ;
    public attribute Attribute;
     
     public bool AttributeTiaoJian=false;
     public float AttributeValue=0;

    /// <summary>
    /// 发动概率
    /// </summary>
    public float AttributeGailv=100;

     public LvXiShu AttributeValue_LvXiShu = new LvXiShu();
	
    public virtual float GetAttributeValue(int lv)
    {
       return AttributeValue_LvXiShu.GetValue(lv, AttributeValue);
    }



    /// <summary>
    /// Copies the plain fields, but the target keeps its own AttributeValue_LvXiShu.
    /// </summary>
    public virtual void Past(passiveData PassiveData)
    {
		Trigger=PassiveData.Trigger;
		 Attribute=PassiveData.Attribute;
		 AttributeTiaoJian=PassiveData.AttributeTiaoJian;
		 AttributeValue=PassiveData.AttributeValue;
       AttributeGailv = PassiveData.AttributeGailv;
    }

}
