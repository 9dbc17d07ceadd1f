/*
 * During Ini, caches the transform that the UI exposes as "PoolTR".
 */
using UnityEngine;

[System.Serializable]
public class GameIni : GameComponent
{
	public Transform UIObjTr;
	public override void Ini()
	{
        UIObjTr = GetUI().HUB.GetHUB("PoolTR").gameObject.transform;
    }	
	
	public virtual void IniEnd()
	{
		
	}
	
	
}
