/*
 * Forwards animation events to the skill entry that is playing. The effect, animation, camera,
 * music, HP-drop and attack-effect start/end handlers each pass their id to
 * myBESkill.mySkill[NowPlayID]. EnentDestroy removes the clip's GameObject. SkillPlayEnd marks the
 * skill as no longer playing and then runs EndCallBack. NowPlayID and myBESkill must be set before
 * any forwarding event fires.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class BEClip : MonoBehaviour
{
	public BESkill myBESkill;
	/// <summary>
	/// Index into myBESkill.mySkill that every forwarding handler reads when it is called, so
	/// changing it redirects all later events to another entry.
	/// </summary>
	public int NowPlayID;
	public bool IsStop;
	public int MYID;
	public PlaySkillData attackData;
	public ICallable EndCallBack;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void EffectStart( int id )
	{
		myBESkill.mySkill[ NowPlayID ].EffectStart( id );
	}
	
	public virtual void EffectEnd( int id )
	{
		myBESkill.mySkill[ NowPlayID ].EffectEnd( id );
	}
	
	public virtual void AniStart( int id )
	{
		myBESkill.mySkill[ NowPlayID ].AniStart( id );
	}
	
	public virtual void AniEnd( int id )
	{
		myBESkill.mySkill[ NowPlayID ].AniEnd( id );
	}
	
	public virtual void CameraStart( int id )
	{
		myBESkill.mySkill[ NowPlayID ].CameraStart( id );
	}
	
	public virtual void CameraEnd( int id )
	{
		myBESkill.mySkill[ NowPlayID ].CameraEnd( id );
	}
	
	public virtual void MusicStart( int id )
	{
		myBESkill.mySkill[ NowPlayID ].MusicStart( id );
	}
	
	public virtual void MusicEnd( int id )
	{
		myBESkill.mySkill[ NowPlayID ].MusicEnd( id );
	}
	
	public virtual void DropHpStart( int id )
	{
		myBESkill.mySkill[ NowPlayID ].DropHpStart( id );
	}
	
	public virtual void DropHpEnd( int id )
	{
		myBESkill.mySkill[ NowPlayID ].DropHpEnd( id );
	}
	
	public virtual void AttackEffectStart( int id )
	{
		myBESkill.mySkill[ NowPlayID ].AttackEffectStart( id );
	}
	
	public virtual void AttackEffectEnd( int id )
	{
		myBESkill.mySkill[ NowPlayID ].AttackEffectEnd( id );
	}
	
	public virtual void EnentDestroy( int id )
	{
		// Destroys the whole GameObject that carries this clip; the id argument is ignored.
		UnityEngine.Object.Destroy( this.gameObject );
	}
	
	public virtual void SkillPlayEnd( int id )
	{
		// The flag is cleared before the callback runs, so the callback already sees IsPlayIng as
		// false.
		myBESkill.IsPlayIng = false;
		if ( EndCallBack != null )
		{
			// Runs with an empty argument array, and only when a callback has been assigned.
			EndCallBack.Call( new object[ 0 ] );
		}
	}
	
	public virtual void Main()
	{
	}
}
