/*
 * A Role subclass whose Hurning and Main bodies are empty.
 */
using UnityEngine;


[System.Serializable]
public class BattleFight : Role
{
	public virtual void Hurning ()
	{
		
		
	}
	
	
	public override void Main ()
	{
	}
}
