/*
 * A collider trigger that reports each object on the opposing side at most once. Ini chooses the
 * target layer from the attacker's layer and seeds OldTarget with the play's existing hit objects.
 * OnTriggerEnter passes only colliders on that layer and not yet in OldTarget to coHit, which
 * records them so that later contacts are skipped.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class BESkillAttackRand : MonoBehaviour
{

    public Array OldTarget;
    public PlaySkillData PSD;
    public SkillClip TargetClip;
    public string TargetLayerName;


    public BESkillAttackRand()
    {
        OldTarget = new Array();
    }

    public virtual void Ini(PlaySkillData psd, SkillClip targetClip)
    {
        TargetClip = targetClip;
        PSD = psd;
        // Any attacker layer other than Moster makes Moster the target layer.
        if (GTool.GetObjLayerName(psd.attacker.Model) == "Moster")
            TargetLayerName = "Player";
        else
            TargetLayerName = "Moster";
        if (PSD.Hiter != null)
        {
            for (int i = 0; i < PSD.Hiter.Length; i++)
            {
                OldTarget.Add(PSD.Hiter[i]);
            }
        }
    }



    public virtual void OnTriggerEnter(Collider other)
    {
        if (GTool.GetLayerName(other.gameObject) == TargetLayerName && CheckTarget(other))
            coHit(other);
    }

    public virtual bool CheckTarget(Collider other)
    {
        for(int i=0;i<OldTarget.length;i++)
        {
            if(other.transform == OldTarget[i])
            {
                return false;
            }
        }
        return true;
    }

    public virtual void coHit(Collider other)
    {

        // Recorded first, so repeated trigger contacts by this collider are skipped.
        OldTarget.Add(other.transform);
        BattleFight BT = null;

        if (other.transform.parent)
        {
            BT = (BattleFight)other.transform.parent.GetComponent(typeof(BattleFight));
        }
    }


    public virtual void Main() { }
}
