/*
 * Static helpers for playing skill effects. addChild instantiates a prefab and can parent it with
 * a reset local transform. Between OpenQueue and CloseQueue, each clone it makes also gets an
 * NGUIEffect initialised with the stored queue value. The effect helpers place an instance at a
 * start point, tween it with iTween along a straight or three-point path, and schedule its
 * destruction for when the tween ends. Other helpers build animation events, drive Animator
 * components, log debug messages, play audio and spawn the HP-loss label.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

public static class BESEGtool
{
	/// <summary>
	/// SkillDebug prints only while this is true.
	/// </summary>
	[System.NonSerialized]
	public static bool debug = false;
	/// <summary>
	/// Shared state read by every addChild call until CloseQueue clears it.
	/// </summary>
	[System.NonSerialized]
	public static bool SetQueue = false;
	[System.NonSerialized]
	public static float SetQueueValue = 0f;
	
	public static void OpenQueue( int value )
	{
		// The int is kept as a float here and cast back to int when addChild initialises
		// NGUIEffect.
		SetQueueValue = value;
		SetQueue = true;
	}
	
	public static void CloseQueue()
	{
		SetQueue = false;
	}
	
	/// <summary>
	/// The event calls the method named Funname at startTime seconds with ID as its int argument,
	/// which fits one-int handlers such as those on BEClip.
	/// </summary>
	public static AnimationEvent NewEvent( string Funname, float startTime, int ID )
	{
		AnimationEvent ae = new AnimationEvent();
		ae.functionName = Funname;
		ae.time = startTime;
		ae.intParameter = ID;
		return ae;
	}
	
	public static GameObject addChild( GameObject obj )
	{
		return addChild(obj, null);
	}
	
	public static GameObject addChild( GameObject obj, Transform father )
	{
		GameObject clone = null;
		if ( obj )
		{
			// If obj is missing, nothing is instantiated, a warning is logged and null is
			// returned.
			clone = UnityEngine.Object.Instantiate( obj);
			if ( SetQueue )
			{
				NGUIEffect effect = ( NGUIEffect ) clone.AddComponent( typeof( NGUIEffect ) );
				effect.Ini( (int)SetQueueValue );
			}
			if ( father )
			{
				RT( clone.transform, father );
			}
		}
		else
		{
			UnityEngine.Debug.LogWarning( "GTAddChild(),找不到预制" );
		}
		return clone;
	}
	
	public static void RT( Transform TR1, Transform TR2 )
	{
		// Reparents TR1 and zeroes its local position and rotation, with scale one, so it sits
		// exactly at the parent's origin.
		TR1.transform.parent = TR2;
		TR1.transform.localPosition = Vector3.zero;
		TR1.transform.localEulerAngles = Vector3.zero;
		TR1.transform.localScale = Vector3.one;
	}
	
	public static GameObject coPlayEffectItween( Transform model , iTween.EaseType EffectType,
		Vector3 startPos, Vector3 endPos, GameObject EffectObj, float time, Transform EffectFollow, bool lookat
	){
		GameObject EffectRoot = addChild( EffectObj, EffectFollow );
		// Parented under EffectFollow first, then moved to startPos in world space.
		EffectRoot.transform.position = startPos;
		iTween.MoveTo( EffectRoot, iTween.Hash( "position", endPos, "time", time, "orienttopath", lookat, "easetype", EffectType ) );
		// Scheduled for the tween's own duration, so the effect is removed as it arrives at
		// endPos.
		UnityEngine.Object.Destroy( EffectRoot, time );
		return EffectRoot;
	}
	
	public static GameObject PlayRangePath( Transform model , iTween.EaseType EffectType,
		Vector3 startPos, Vector3 endPos, GameObject EffectObj, float time, Transform EffectFollow, Vector3 offsetPos, bool rand,
		bool lookat
	){
		GameObject EffectRoot = null;
		Vector3[] path = null;
		EffectRoot = addChild( EffectObj, EffectFollow );
		EffectRoot.transform.position = startPos;
		// Gives a curved route through GetRandPath's raised middle point instead of the straight
		// move used by coPlayEffectItween.
		path = GetRandPath( startPos, endPos, offsetPos, rand );
		iTween.MoveTo( EffectRoot, iTween.Hash( "path", path, "time", time, "orienttopath", lookat, "easetype", EffectType ) );
		UnityEngine.Object.Destroy( EffectRoot, time );
		return EffectRoot;
	}
	
	/// <summary>
	/// Builds a three-point path: start, a middle point and end. The middle point is the midpoint
	/// raised by offsetPos.y; x and z are shifted by offsetPos exactly, or by a random amount
	/// within plus or minus offsetPos when ran is true. Example: start (0,0,0), end (4,0,0), offset
	/// (1,2,0), ran false gives the middle point (3,2,0).
	/// </summary>
	public static Vector3[] GetRandPath( Vector3 start, Vector3 end, Vector3 offsetPos, bool ran )
	{
		Vector3[] path = new Vector3[ 3 ];
		Vector3 pos = default( Vector3 );
		path[ 0 ] = start;
		pos = ( start + end ) / 2f;
		pos.y = pos.y + offsetPos.y;
		if ( ran )
		{
			pos.x = pos.x + UnityEngine.Random.Range( -offsetPos.x, offsetPos.x );
			pos.z = pos.z + UnityEngine.Random.Range( -offsetPos.z, offsetPos.z );
		}
		else
		{
			pos.x = pos.x + offsetPos.x;
			pos.z = pos.z + offsetPos.z;
		}
		path[ 1 ] = pos;
		path[ 2 ] = end;
		return path;
	}
	
	public static void PlayAni( GameObject obj, string aniname, float speed )
	{
		Animator animator = ( Animator ) obj.GetComponentInChildren( typeof( Animator ) );
		if ( animator )
		{
			animator.speed = speed;
			animator.Play( aniname );
		}
	}
	
	public static void SetAniSpeed( GameObject obj, float speed )
	{
		Animator animator = ( Animator ) obj.GetComponentInChildren( typeof( Animator ) );
		if ( animator )
		{
			animator.speed = speed;
		}
	}
	
	public static void ModelMove( GameObject moveObj, Vector3 endPos, float time, Vector3 offsetPos, bool _bool )
	{
		// ran is passed as false, so the middle point is always offset exactly and the model's arc
		// is repeatable.
		Vector3[] path = GetRandPath( moveObj.transform.position, endPos, offsetPos, false );
		iTween.MoveTo( moveObj, iTween.Hash( "path", path, "time", time, "easetype", iTween.EaseType.linear, "orienttopath",
		_bool ) );
	}
	
	public static void ModelMove( GameObject moveObj, Vector3 endPos, float time, Vector3 offsetPos )
	{
		ModelMove(moveObj, endPos, time, offsetPos, true);
	}
	
	public static void SkillDebug( string str )
	{
		if ( debug )
		{
			// Prefixes the message with the current local time and a colon, using Boo runtime
			// concatenation.
			string message = RuntimeServices.op_Addition( RuntimeServices.op_Addition( System.DateTime.Now, ":" ), str );
			UnityEngine.Debug.Log( message );
		}
	}
	
	public static void PlayMusic( AudioClip clip, float time, GameObject cam )
	{
		GameObject music = null;
		AudioSource Source = null;
		Music.PlayAudioClip( clip );
	}
	
	public static void AddHpLabel( Transform target )
	{
		// Needs an object named "DropFather" in the scene; without it dropFather is null and the
		// call fails.
		GameObject dropFather = GameObject.Find( "DropFather" );
		GameObject Effect = null;
		GameObject loadeffect = null;
		
		UnityEngine.Debug.Log("aa");
		
		// Loads the lost_blood prefab from the 2D battle resource path.
		loadeffect = ( GameObject ) Resources.Load( RuntimeServices.op_Addition( GamePath.Path_2D_Battle, "lost_blood" ),
		typeof( GameObject ) );
		// RT places the label at DropFather's origin, and the next line moves it to the target's
		// world position.
		Effect = addChild( loadeffect, dropFather.transform );
		Effect.transform.position = target.position;
	}
}
