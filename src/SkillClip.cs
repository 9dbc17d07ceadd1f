/*
 * Holds the serialized settings of one timed segment of a skill, turns them into paired start and
 * end animation events, and performs the segment when those handlers run. CreateEvent stores the
 * PlaySkillData and, chosen by ClipType, adds one start and one end event at ClipStartTime and
 * ClipEndTime, each named after a Start/End method below and carrying myID. The Start methods
 * spawn effects, play or move models, drive the camera, play a sound, show HP labels or switch a
 * weapon trail on. The End methods restore animation speed, time scale or camera background, or
 * switch the trail off. Except the weapon-trail pair, every Start/End method reads
 * targetPlaySkillData, so CreateEvent or SettargetPlaySkillData must run first. Those methods
 * report back through the matching PlaySkillData Play…Start/Play…End call (EffectStart only on its
 * non-UI path) and share ISPlayIng and DebugTime: Start sets both, End clears ISPlayIng and logs
 * time since DebugTime.
 */
using UnityEngine;
using Boo.Lang;
[System.Serializable]
public class SkillClip  {
	
    public int SkillDataID;
	/// <summary>
	/// Set by Ini and passed as the integer argument of every event this clip adds, so each event
	/// carries the id of the clip that created it.
	/// </summary>
	public int  myID; 
	public string  ClipName;
	/// <summary>
	/// True between a Start handler and its matching End handler; the weapon-trail handlers leave
	/// it unchanged.
	/// </summary>
	public bool ISPlayIng;
	/// <summary>
	/// Time.time stamped by the Start handlers; GetProgressbar and the debug messages measure
	/// elapsed time from it.
	/// </summary>
	public float DebugTime ;
	public float Progressbar;
	public Rect  EditorWindowRect; 
    /// <summary>
    /// Selects the event pair CreateEvent adds: 0 effect, 1 animation, 2 camera, 3 sound, 4 HP
    /// drop, 5 weapon trail; any other value adds no events.
    /// </summary>
    public int ClipType; 
	/// <summary>
	/// Start and end times of the two events; their difference is the duration used for tweens,
	/// movement and object lifetimes (0 and 1 after construction, so 1).
	/// </summary>
	public float ClipStartTime;
	public float ClipEndTime;
	/// <summary>
	/// In the non-UI path the last spawned effect has its world y set to 0.
	/// </summary>
	public bool LockEffectPosY;
	public GameObject EffectObjPrefab;
	/// <summary>
	/// Chooses the spawn pattern in EffectStart: 0 from attacker, 1 from each hitter, 2 attacker to
	/// each hitter, 3 each hitter to attacker, 4 random path attacker to hitter, 5 random path
	/// hitter to attacker.
	/// </summary>
	public int EffectMoveType;
	/// <summary>
	/// Offsets along the anchor's right, up and forward axes, converted to world positions by
	/// GetDirPos; the UI path mirrors their x.
	/// </summary>
	public Vector3 EffectStartOffset;
	public Vector3 EffectEndOffset;
	public Vector3 EffectRandOffset;
	/// <summary>
	/// When set, the last spawned non-UI effect is reparented under the attacker with zero local
	/// rotation.
	/// </summary>
	public bool EffectFollow=false;
	public iTween.EaseType  EffectType;
	/// <summary>
	/// Passed as the second argument to GetAttackPos and GetHitPos to pick the anchor transforms.
	/// </summary>
	public int effectOnFather=0;
	/// <summary>
	/// Passed negated to the spawn helpers; the UI path forces it to false before use.
	/// </summary>
	public bool EffectRotate=false;
	/// <summary>
	/// Routes EffectStart through the UI path, which parents effects under GetUIEffectFather and
	/// flips the sprite by side.
	/// </summary>
	public bool UIEffect =false;
	/// <summary>
	/// When set, EffectStart also spawns BESkillAttackRand objects on the targets chosen by
	/// EffectWithTarget.
	/// </summary>
	public bool EffectWithAttack;
	public GameObject EffectPrefab;
	/// <summary>
	/// 0 places the attack object on the last spawned effect, 1 on the attacker, 2 on every hitter
	/// transform.
	/// </summary>
	public int EffectWithTarget;
	/// <summary>
	/// When EffectPrefab is empty this number completes the resource path; value 1 scales the
	/// spawned root by EffectWithSize3, other values scale the found component uniformly by
	/// EffectWithSize.
	/// </summary>
	public int EffectWithMesh;
	public float EffectWithSize;  
	public Vector3 EffectWithSize3;
	/// <summary>
	/// Gates only the animation playback and speed reset; the movement in AniStart runs regardless
	/// of it.
	/// </summary>
	public bool CanPlayAni=false;
	public bool AniAttacker;
	public bool AniHiter;
	public float AniSpeed;
	/// <summary>
	/// Movement in AniStart: 0 skips this hitter, 1 dashes toward the other model, 2 pushes away
	/// from it, 3 does nothing.
	/// </summary>
	public int ActionType;
	/// <summary>
	/// Distance used by ActionType 1 and 2 along the line between the two models.
	/// </summary>
	public float ActionDirValue =0;
	public Vector3 ActionRandValue;
	
	public string AniPlayName ;
	public bool ComeBack;
	public Vector3 ComeBackPos;
	public bool DieTrigger;
	
	
	#region 相机数据
	/// <summary>
	/// Indexed by CameraAniType when CameraType is 0, so CameraAniType must stay within 0–10 or the
	/// lookup throws.
	/// </summary>
	[System.NonSerialized]
	public static string[] _CameraType = new string[] { "null", "doudong1", "doudong2", "doudong3", "doudong4", "doudong5", "doudong6", "doudong7", "doudong8", "doudong9", "doudong10" };
	public int  CameraAniType;
	
	/// <summary>
	/// Selects the camera behaviour in CameraStart: 0 camera animation, 1 move target, 2 set
	/// direction, 3 reset and use PlaySkillData's direction, 4 time scale, 5 flash and background,
	/// 6 random shake or return.
	/// </summary>
	public int CameraType ;
	public float CameraDir;
	public int CameraMoveType;
	/// <summary>
	/// With CameraMoveType 1, true averages the camera positions of all hitters; false uses the
	/// first hitter only.
	/// </summary>
	public bool  cameraHiter=false;
	
	public bool  ShanPingShowModel;
	public bool  ShanPingHideModel;
	
	public Vector3  CameraRandVe;
	public iTween.EaseType CameraRandType;
	/// <summary>
	/// CameraType 6: false shakes by CameraRandVe, true returns to PlaySkillData.CameraRandFirst.
	/// </summary>
	public bool CameraRanComeBack;
	/// <summary>
	/// CameraType 5: when assigned, the background is set at start and reset at end together with
	/// MoveUV/MoveUVEnd.
	/// </summary>
	public Texture2D CameraBackJPG;
	public Vector2 DrawUVDir;
	public int  CameraTargetID;
	public int  CameraJPGRoteSpeed;
	public bool RoteStart=false;
    /// <summary>
    /// CameraType 4 writes this into Time.timeScale; CameraEnd sets it back to 1, so the pair must
    /// both run or the game stays scaled.
    /// </summary>
    public float TimeEffectValue;
    public Color CameraColorStart;
    public Color CameraColorEnd;
    public int     CameraColorNum=1;
	#endregion

    #region 音效数据
    public AudioClip MusicName;
    /// <summary>
    /// Volume passed to Music.PlayUI; defaults to 1.
    /// </summary>
    public float MusicValue = 1;
    #endregion

    #region 掉血数据
    /// <summary>
    /// Defaults to 100 and is reset to 100 whenever EffectStart spawns attack objects.
    /// </summary>
    public float DropBaifenbi=100;
    public string DropHpEffect;
	#endregion

	#region 武器拖尾数据
	public bool AttackEffectShow;
	/// <summary>
	/// Switched on and off by the weapon-trail handlers; left alone when unassigned.
	/// </summary>
	public Xft.XWeaponTrail AttackEffectObj;
	#endregion

	/// <summary>
	/// Set through SettargetPlaySkillData, called by CreateEvent; read by every handler except the
	/// weapon-trail pair.
	/// </summary>
	public PlaySkillData targetPlaySkillData;
	
	/// <summary>
	/// Gives a new clip a duration of 1, attack-object size 0.4, normal animation speed and one
	/// colour step.
	/// </summary>
	public SkillClip ()
	{
		ClipEndTime=1;
		EffectWithSize=0.4f;
		AniSpeed=1;
        CameraColorNum = 1;

    }


	/// <summary>
	/// Duration of the clip, end minus start; used as the lifetime of attack objects and, plus one,
	/// of path helper nodes.
	/// </summary>
	public virtual float  GetChiXuShiJian()
	{
          
		return ClipEndTime-ClipStartTime;
	}
	/// <summary>
	/// Fraction of the clip elapsed since DebugTime, cached in Progressbar; with start 0, end 2 and
	/// 1 second elapsed it returns 0.5. Equal start and end make the divisor zero, giving an
	/// infinite or NaN float rather than an exception.
	/// </summary>
	public virtual  float  GetProgressbar ()
	{
		Progressbar=(Time.time-DebugTime)/(ClipEndTime-ClipStartTime);
		return  Progressbar;
	}
	
	/// <summary>
	/// Records the id and editor rectangle and builds a default name from the id.
	/// </summary>
	public virtual  void  Ini (Rect rect ,int id)
	{
		myID=id;
		EditorWindowRect=rect;
		ClipName="第"+id+"个技能剪辑";
      
	}
	public virtual  void  SettargetPlaySkillData (PlaySkillData _targetPlaySkillData)
	{

        this.targetPlaySkillData = _targetPlaySkillData;
	}
	public virtual  PlaySkillData  GettargetPlaySkillData ()
	{
		return targetPlaySkillData;
	}
	
	/// <summary>
	/// Each call adds another event pair, so calling it twice on the same clip leaves duplicate
	/// events; the clip is changed in place and also returned.
	/// </summary>
	public virtual AnimationClip  CreateEvent (AnimationClip clip , PlaySkillData Data)
	{
        SettargetPlaySkillData( Data);

       

		switch (ClipType){
		case 0:
			clip=CreateEvent_Effect( clip);
			break;
			
		case 1:
			clip=CreateEvent_Ani( clip);
			break;
		case 2:
			clip=CreateEvent_Camera( clip);
			break;
		case 3:
            clip = CreateEvent_Music(clip);
        break;
        #region 掉血数据
        case 4:
            clip = CreateEvent_DropHp(clip);
        break;
        #endregion
        #region 武器拖尾数据
        case 5:
  
            clip = CreateEvent_AttackEffect(clip);
            break;
        #endregion

		}
		return  clip;
	}
	/// <summary>
	/// This and the five methods below share one pattern: a start event at ClipStartTime and an end
	/// event at ClipEndTime, both tagged with myID.
	/// </summary>
	public virtual AnimationClip  CreateEvent_Effect (AnimationClip clip)
	{
        clip.AddEvent (BESEGtool.NewEvent ("EffectStart", ClipStartTime,myID));
		clip.AddEvent (BESEGtool.NewEvent ("EffectEnd", ClipEndTime,myID));
		return clip;

	}
	public virtual AnimationClip  CreateEvent_Ani (AnimationClip clip)
	{
		clip.AddEvent (BESEGtool.NewEvent ("AniStart", ClipStartTime,myID));
		clip.AddEvent (BESEGtool.NewEvent ("AniEnd", ClipEndTime,myID));
		return clip;
	}
	public virtual AnimationClip  CreateEvent_Camera (AnimationClip clip)
	{
        clip.AddEvent (BESEGtool.NewEvent ("CameraStart", ClipStartTime,myID));
		clip.AddEvent (BESEGtool.NewEvent ("CameraEnd", ClipEndTime,myID));
		return clip;
	}
    public virtual AnimationClip CreateEvent_Music(AnimationClip clip)
    {
        clip.AddEvent(BESEGtool.NewEvent("MusicStart", ClipStartTime, myID));
        clip.AddEvent(BESEGtool.NewEvent("MusicEnd", ClipEndTime, myID));
        return clip;
    }

    #region 掉血数据
    public virtual AnimationClip CreateEvent_DropHp(AnimationClip clip)
    {
        clip.AddEvent(BESEGtool.NewEvent("DropHpStart", ClipStartTime, myID));
        clip.AddEvent(BESEGtool.NewEvent("DropHpEnd", ClipEndTime, myID));
        return clip;
    }
    #endregion
    #region 武器拖尾数据
    public virtual AnimationClip CreateEvent_AttackEffect(AnimationClip clip)
    {
        clip.AddEvent(BESEGtool.NewEvent("AttackEffectStart", ClipStartTime, myID));
        clip.AddEvent(BESEGtool.NewEvent("AttackEffectEnd", ClipEndTime, myID));
        return clip;
    }
    #endregion
    /// <summary>
    /// Returns tar.position + right·x + up·y + forward·z by moving tar and then restoring it.
    /// Example: tar at (2,0,0) with identity rotation and dir (1,2,3) gives (3,2,3).
    /// </summary>
    public virtual Vector3  GetDirPos (Transform tar, Vector3 dir)
	{
		Vector3 TargetPos = new Vector3 ();
		Vector3 MyPos = new Vector3 ();
		MyPos = tar.position;
		
		
		// 我正对方向
		tar.position = tar.position + (tar.right * dir.x);//对方正朝向为负数 反向则为正数   

		tar.position = tar.position + (tar.up * dir.y);//对方朝向为负数 反向则为正数 
		tar.position = tar.position + (tar.forward * dir.z);
		
		
		
		
		TargetPos = tar.position;
		// Restoring the position is required; without it every offset would permanently move the
		// anchor model.
		tar.position = MyPos;
		return TargetPos;
	}
	#region  创建执行事件	
	public virtual void  EffectStart ()
	{
		// Logged before DebugTime is reset, so this shows time since the previous start of this
		// clip.
		BESEGtool.SkillDebug ("开始生成特效" + (Time.time - DebugTime));

		ISPlayIng = true;
		DebugTime = Time.time;
		var startpos = new Vector3 ();
		var endpos = new Vector3 ();
       
        Transform _ParentTransform = null; 

		//特效生成数据
		int i;
		GameObject Effectobj = null;
      
		Transform[] PathList = new Transform[3];	
		// The UI path never reaches PlayEffectStart or the attack-object spawning, which live only
		// in the non-UI path.
		if (UIEffect) {
            Debug.Log("qqq");
            _ParentTransform=targetPlaySkillData.GetUIEffectFather();
			EffectRotate = false;
			
			//判断方向反向
			
			var  attackerOnRight = false;
			var  end = new Vector3 ();
			var  start = new Vector3 ();
			
			// attackerOnRight is true when the attacker stands to the right of the first target on x.
			// When it is false, the x offsets are mirrored so that the same clip data works from
			// either side.
			attackerOnRight = targetPlaySkillData.GetAttackPos (effectOnFather).position.x - targetPlaySkillData.GetHitPos (0, effectOnFather).position.x > 0;
			start = EffectStartOffset;
			end = EffectEndOffset;
			if (!attackerOnRight) {
				start.x = -start.x;
				end.x = -end.x;
			}

			// Types 1–5 create one effect per hitter and Effectobj keeps only the last, so the
			// sprite flip below touches only that one; they need at least one hitter for Effectobj
			// to be set.
			switch (EffectMoveType) {
				//攻击方发射
				case 0:
				startpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather), start);
				endpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather), end);
				Effectobj = BESEGtool.coPlayEffectItween (targetPlaySkillData.GetAttackPos (effectOnFather), EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform,!EffectRotate);
                RestEffect (Effectobj, targetPlaySkillData.Attack.transform, targetPlaySkillData.attacker);
				break;
				//击中方发射
				case 1:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					startpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), start);
					endpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), end);
					Effectobj = BESEGtool.coPlayEffectItween (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform,!EffectRotate);
                    RestEffect (Effectobj, targetPlaySkillData.Hiter [i].transform, targetPlaySkillData.BFhiter [i]);
				}
				break;
				//攻击方向击中方
				case 2:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					startpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather), start);
					endpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), end);
					
				
					Effectobj = BESEGtool.PlayRangePath (targetPlaySkillData.GetAttackPos (effectOnFather).transform, EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform, EffectRandOffset,true,false);
                    RestEffect (Effectobj, targetPlaySkillData.Attack.transform, targetPlaySkillData.attacker);
				}
				break;
				//击中方向攻击方
				case 3:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
                   
                    
						startpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), start);
						endpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather).transform, end);
						
						Effectobj = BESEGtool.PlayRangePath (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform, EffectRandOffset,true,false);
                        RestEffect (Effectobj, targetPlaySkillData.Hiter [i].transform, targetPlaySkillData.BFhiter [i]);


                }
				break;
				//点对点飘动
				case 4:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					// A fresh child of the attacker serves as the middle waypoint between the two
					// anchors of the random path.
					PathList [0] = targetPlaySkillData.GetAttackPos (effectOnFather);
					PathList [1] = GTool.addChildNull (targetPlaySkillData.Attack.transform).transform;
					PathList [1].name = "movepath1";
					// The helper outlives the effect: with duration 1 the effect is destroyed at
					// 1.1 s by PlayMoveRand and the helper at 2 s.
					GameObject.Destroy (PathList [1].gameObject, GetChiXuShiJian () + 1);
					PathList [2] = targetPlaySkillData.GetHitPos (i, effectOnFather);
					Effectobj = PlayMoveRand (PathList);
                    RestEffect (Effectobj, targetPlaySkillData.GetAttackPos (effectOnFather), targetPlaySkillData.attacker);
				}
				break;
				//反向点对点飘动
				case 5:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					PathList [0] = targetPlaySkillData.GetHitPos (i, effectOnFather);
					PathList [2] = targetPlaySkillData.GetAttackPos (effectOnFather);
					PathList [1] = GTool.addChildNull (targetPlaySkillData.Attack.transform).transform;
					PathList [1].name = "movepath1";
					GameObject.Destroy (PathList [1].gameObject, GetChiXuShiJian () + 1);
					Effectobj = PlayMoveRand (PathList);
                    RestEffect (Effectobj, targetPlaySkillData.GetHitPos (i, effectOnFather), targetPlaySkillData.BFhiter [i]);
				}
				break;
				
			}	
			var _UISprite = (UISprite)Effectobj.GetComponentInChildren (typeof(UISprite));
            
			// Example: attacker x 5, hit x 2 gives 3 > 0, so offsets stay and the sprite is not
			// flipped; attacker x 1 mirrors an offset (2,0,0) to (-2,0,0) and flips horizontally.
			if (attackerOnRight) {
				_UISprite.flip = UIBasicSprite.Flip.Nothing;
			
			}
            else
                _UISprite.flip = UIBasicSprite.Flip.Horizontally;

			
		} else {
				
			// Same patterns as the UI path but with unmirrored offsets and with the rotation flag
			// honoured for types 2 and 3.
			switch (EffectMoveType) {
				//攻击方发射
				case 0:
				startpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather), EffectStartOffset);
				endpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather), EffectEndOffset);
				Effectobj = BESEGtool.coPlayEffectItween (targetPlaySkillData.GetAttackPos (effectOnFather), EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform, !EffectRotate);
                RestEffect (Effectobj, targetPlaySkillData.Attack.transform, targetPlaySkillData.attacker);
				break;
				//击中方发射
				case 1:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					startpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectStartOffset);
					endpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectEndOffset);
					Effectobj = BESEGtool.coPlayEffectItween (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform,!EffectRotate);
                    RestEffect (Effectobj, targetPlaySkillData.Hiter [i].transform, targetPlaySkillData.BFhiter [i]);
				}
				break;
				//攻击方向击中方
				case 2:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					startpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather), EffectStartOffset);
					endpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectEndOffset);
					
					Effectobj = BESEGtool.PlayRangePath (targetPlaySkillData.GetAttackPos (effectOnFather).transform, EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform, EffectRandOffset,true,!EffectRotate);
                    RestEffect (Effectobj, targetPlaySkillData.Attack.transform, targetPlaySkillData.attacker);
				}
				break;
				//击中方向攻击方
				case 3:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
				
					startpos = GetDirPos (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectStartOffset);
					endpos = GetDirPos (targetPlaySkillData.GetAttackPos (effectOnFather).transform, EffectEndOffset);
						
					Effectobj = BESEGtool.PlayRangePath (targetPlaySkillData.GetHitPos (i, effectOnFather), EffectType, startpos, endpos, EffectObjPrefab, ClipEndTime - ClipStartTime, _ParentTransform, EffectRandOffset,true,!EffectRotate);
                    RestEffect (Effectobj, targetPlaySkillData.Hiter [i].transform, targetPlaySkillData.BFhiter [i]);
				}
				break;
				//点对点飘动
				case 4:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					PathList [0] = targetPlaySkillData.GetAttackPos (effectOnFather);
					PathList [1] = GTool.addChildNull (targetPlaySkillData.Attack.transform).transform;
					PathList [1].name = "movepath1";
					GameObject.Destroy (PathList [1].gameObject, GetChiXuShiJian () + 1);
					PathList [2] = targetPlaySkillData.GetHitPos (i, effectOnFather);
					Effectobj = PlayMoveRand (PathList);
                    RestEffect (Effectobj, targetPlaySkillData.GetAttackPos (effectOnFather), targetPlaySkillData.attacker);
				}
				break;
				//反向点对点飘动
				case 5:
				
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					PathList [0] = targetPlaySkillData.GetHitPos (i, effectOnFather);
					PathList [2] = targetPlaySkillData.GetAttackPos (effectOnFather);
					PathList [1] = GTool.addChildNull (targetPlaySkillData.Attack.transform).transform;
					PathList [1].name = "movepath1";
					GameObject.Destroy (PathList [1].gameObject, GetChiXuShiJian () + 1);
					Effectobj = PlayMoveRand (PathList);
                    RestEffect (Effectobj, targetPlaySkillData.GetHitPos (i, effectOnFather), targetPlaySkillData.BFhiter [i]);
				}
				break;
				
			}		
			
			// Applies only to the last effect created in the loops above.
			if (LockEffectPosY) {
				var  n=0;
				var  modelpos = Effectobj.transform.position;
				modelpos.y = n;
				Effectobj.transform.position = modelpos;
			}
			
			
			
			if (EffectFollow) {
				Effectobj.transform.parent = targetPlaySkillData.Attack.transform;
				Effectobj.transform.localEulerAngles = Vector3.zero;
			}
			// Reported before the attack objects are spawned.
			targetPlaySkillData.PlayEffectStart (this);
			if (EffectWithAttack) {	
				
				BESkillAttackRand skillEffect = null;
				GameObject _objPrefab = null;
                // Each attack spawn starts from a full 100.
                DropBaifenbi = 100;
				switch (EffectWithTarget) {
				//特效中心
				case 0:
					PathList = new Transform[1];
					PathList [0] = Effectobj.transform;
					
					break;
					//跟着攻击者
				case 1:

					PathList = new Transform[1];
					PathList [0] = targetPlaySkillData.Attack.transform;
					
					break;
					//跟着被攻击者
				case 2:
					PathList = targetPlaySkillData.GetHiterTR ();
					
					break;
				}
				//多方特效跟着非攻击者
				for (i=0; i<PathList.Length; i++) {
					// A prefab reference wins; otherwise a resource path ending in EffectWithMesh
					// is loaded.
					if (EffectPrefab)
						_objPrefab = GTool.addChild (EffectPrefab, PathList [i]);
					else			
						_objPrefab = GTool.addChild (GamePath.Path_Battle_Effect + "Other/BESkillAttackRand_" + EffectWithMesh, PathList [i]);
					
					skillEffect = (BESkillAttackRand)_objPrefab.GetComponentInChildren (typeof(BESkillAttackRand));
					// Mesh 1 scales the whole spawned root per axis; other meshes scale only the
					// found BESkillAttackRand uniformly.
					if (EffectWithMesh == 1)
						_objPrefab.transform.localScale = EffectWithSize3;
					else						
						skillEffect.transform.localScale = Vector3.one * EffectWithSize;
					
			
					
					// Attack objects live exactly the clip duration.
					GameObject.Destroy (_objPrefab, GetChiXuShiJian ());
					skillEffect.Ini (targetPlaySkillData, this);


				}
				
			}
            //att上面的UI特效
            if (UIEffect && targetPlaySkillData.GetUIEffectFather())
                GTool.RT(Effectobj.transform, targetPlaySkillData.GetUIEffectFather());
        }
	}
	/// <summary>
	/// Spawns the effect at the first waypoint and drives it along the waypoints with a
	/// MoveRandPath added to the beClip GameObject; each call adds another component.
	/// </summary>
	public virtual  GameObject  PlayMoveRand (Transform[] hiter)
	{
		GameObject  Effectobj = GTool.addChild (EffectObjPrefab, hiter [0]);
		MoveRandPath  pathmove = (MoveRandPath)targetPlaySkillData.beClip.gameObject.AddComponent (typeof(MoveRandPath));
		pathmove.Ini (Effectobj, hiter, ClipEndTime - ClipStartTime, EffectRandOffset);
		pathmove.Play ();
		// The effect is destroyed 0.1 s after the path duration so it lasts through the whole
		// path.
		GameObject.Destroy (Effectobj, ClipEndTime - ClipStartTime + 0.1f);																
		return Effectobj;
	}

	/// <summary>
	/// Does nothing here; subclasses can override it to adjust each spawned effect with its anchor
	/// and fighter.
	/// </summary>
	public virtual  void  RestEffect (GameObject effectobj ,Transform father,BattleFight be)
	{
			
	}
	public virtual  void EffectEnd ()
	{
		BESEGtool.SkillDebug ("特效播放完毕" + (Time.time - DebugTime));
		ISPlayIng = false;
        targetPlaySkillData.PlayEffectEnd(this);
	}
    	/// <summary>
    	/// Plays AniPlayName at AniSpeed on the attacker and/or hitters, then optionally moves one
    	/// side relative to the other per hitter.
    	/// </summary>
    	public virtual void AniStart()
	{
		ISPlayIng = true;
		DebugTime = Time.time;

		BESEGtool.SkillDebug ("开始生成动画" + (Time.time - DebugTime));
		
		int i;
		//动画
		if (CanPlayAni) {
			if (AniAttacker)
				BESEGtool.PlayAni (targetPlaySkillData.Attack, AniPlayName,AniSpeed);
			if (AniHiter) {
				for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {
					BESEGtool.PlayAni (targetPlaySkillData.Hiter [i], AniPlayName,AniSpeed);
				}
			}
		}
		//动作 0 无 1冲刺 2撞击 3顿帧
		if ((AniAttacker && !AniHiter) || (!AniAttacker && AniHiter)) {
			// Movement runs only when exactly one side is animated; when it is the attacker, it
			// moves once per hitter, each time relative to that hitter.
			for (i=0; i<targetPlaySkillData.Hiter.Length; i++) {	
				Vector3 movepos = new Vector3();
				Vector3 dir = new Vector3();
				
				Vector3 movepos2 = new Vector3();

				GameObject target = null;
				GameObject target2 = null ;
				if (AniAttacker) {
					target = targetPlaySkillData.Attack;	
					target2 = targetPlaySkillData.Hiter [i];	
				} else {
					target = targetPlaySkillData.Hiter [i];
					target2 = targetPlaySkillData.Attack;  
				}
				movepos = target.transform.position; 
				
				int roll=0;
				// Random.Range with ints excludes 99, so roll is 0–98 and roll > 50 holds for 48
				// of 99 values, about 48%.
				roll=UnityEngine.Random.Range(0,99);
				if (roll>50) {
					switch (ActionType) {
					case 0:
						continue;
					case 1:
						// Dash to ActionDirValue short of the other model. Example: target
						// (0,0,0), target2 (10,0,0), value 2 gives dir (-10,0,0) and destination
						// (8,0,0).
						dir = target.transform.position - target2.transform.position;
						movepos2 = target2.transform.position + dir.normalized * ActionDirValue;
						BESEGtool.ModelMove (target, movepos2, ClipEndTime - ClipStartTime,ActionRandValue, false);
						break;	
					case 2:
						// Push away from the other model. Example: target (0,0,0), target2
						// (10,0,0), value 2 gives destination (-2,0,0).
						dir = target2.transform.position - target.transform.position;
						movepos = target.transform.position - dir.normalized * ActionDirValue;
						BESEGtool.ModelMove (target, movepos, ClipEndTime - ClipStartTime,ActionRandValue, false);
						break;
					case 3:
						break;
					}
				}	
			}
		}
        targetPlaySkillData.PlayAniStart(this);
	}
    /// <summary>
    /// Returns animation speeds to 1 for the sides AniStart animated; the speed is reset, the
    /// animation itself is not stopped.
    /// </summary>
    public virtual void AniEnd()
    {

        int i;
        ISPlayIng = false;
        // Debug mode additionally puts the attacker back into idle.
        if (BESEGtool.debug)
            BESEGtool.PlayAni(targetPlaySkillData.Attack, "idle",1);
        if (CanPlayAni)
        {
            if (AniAttacker)
                BESEGtool.SetAniSpeed(targetPlaySkillData.Attack, 1);
            if (AniHiter)
            {
                for (i = 0; i < targetPlaySkillData.Hiter.Length; i++)
                {
                    BESEGtool.SetAniSpeed(targetPlaySkillData.Hiter[i], 1);
                }
            }
        }
        BESEGtool.SkillDebug("动画播放完毕" + (Time.time - DebugTime));
        targetPlaySkillData.PlayAniEnd(this);
	}
	
	/// <summary>
	/// Each CameraType branch is independent and only one matches; the duration of every tween or
	/// effect is the clip duration.
	/// </summary>
	public virtual  void CameraStart ()
	{

        ISPlayIng = true;
		DebugTime = Time.time;
		BESEGtool.SkillDebug ("开始生成相机" + (Time.time - DebugTime));
		
		//逻辑
		if (CameraType == 0) {
			// Plays the named camera animation chosen by CameraAniType at speed 1.
			BESEGtool.PlayAni (targetPlaySkillData.cameraMain, _CameraType [CameraAniType], 1);	
		}
		if (CameraType == 1) {
			var  cameraPos = new Vector3 ();
			var  cplayer = 0;
			
			var followPos = targetPlaySkillData.CameraTargetFollow.transform.localPosition;
		

			// The follow node's local x is zeroed before the camera target is moved.
			followPos.x=cplayer;
			targetPlaySkillData.CameraTargetFollow.transform.localPosition=followPos ;
			switch (CameraMoveType) {
				
			case 0:
				// Moves the camera target to the attacker's camera point over the clip duration.
				iTween.MoveTo (targetPlaySkillData.CameraTarget.gameObject, iTween.Hash ("position", targetPlaySkillData.AttackModelEffect.GetCameraPos ().position, "time", ClipEndTime - ClipStartTime));
				break;
			case 1:
					
				// Example: two hitter camera points (0,0,0) and (4,2,0) average to (2,1,0).
				if (cameraHiter) {
					var  HitCount = targetPlaySkillData.HiterModelEffect.Length;
					for (int i=0; i<HitCount; i++) {
						cameraPos += targetPlaySkillData.HiterModelEffect [i].GetCameraPos ().position;	
					}
					
					cameraPos /= HitCount;
				} else {
					cameraPos = targetPlaySkillData.HiterModelEffect [0].GetCameraPos ().position;
				}
                iTween.MoveTo(targetPlaySkillData.CameraTarget.gameObject, iTween.Hash("position", cameraPos, "time", ClipEndTime - ClipStartTime));
				break;
				
			}
			
		}
		if (CameraType == 2) {
			targetPlaySkillData.CameraTargetFollow.SetDir (CameraDir, ClipEndTime - ClipStartTime);
		}
		
		if (CameraType == 3) {
			// Uses the direction stored on PlaySkillData, not this clip's CameraDir.
			targetPlaySkillData.CameraTargetFollow.TargetRest (ClipEndTime - ClipStartTime);
			targetPlaySkillData.CameraTargetFollow.SetDir (targetPlaySkillData.CameraDir, ClipEndTime - ClipStartTime);
			
		}
		if (CameraType == 4) {
            // Stays in force until CameraEnd for this clip sets the scale back to 1.
            Time.timeScale = TimeEffectValue;
		

		}
		if (CameraType == 5) {
			// Colour flash runs for the clip duration; rotation and background are optional extras
			// on the same CameraTargetID.
			targetPlaySkillData.CameraTargetFollow.PlayShanPing (CameraTargetID, CameraColorStart,CameraColorEnd, CameraColorNum, ClipEndTime - ClipStartTime);
			
			
			//选择性
			if (RoteStart)
				targetPlaySkillData.RoteStart (CameraTargetID, CameraJPGRoteSpeed);
			if (CameraBackJPG) {
				targetPlaySkillData.CameraTargetFollow.SetCameraBack (CameraTargetID, CameraBackJPG);
				//默认方向
				if (!(DrawUVDir == Vector2.zero)) {
					
				}
				
				// UV movement starts only when a background texture is set, matching MoveUVEnd in
				// CameraEnd.
				targetPlaySkillData.MoveUV (CameraTargetID,DrawUVDir);
				
			}
			if(ShanPingShowModel){
			}
		}
		if (CameraType == 6) {	
			
			
			// Either shakes toward a random offset or returns to the first recorded shake
			// position, both eased by CameraRandType.
			if(!CameraRanComeBack)
				targetPlaySkillData.CameraTargetFollow.TargetSetRand (CameraRandVe, ClipEndTime-ClipStartTime,CameraRandType);
			else
				targetPlaySkillData.CameraTargetFollow.RandComeBack (targetPlaySkillData.CameraRandFirst,CameraRandType,ClipEndTime-ClipStartTime);	
			
		}
        targetPlaySkillData.PlayCameraStart(this);
	}
    /// <summary>
    /// Reports the end first, then undoes the time scale of type 4 or the background and rotation
    /// of type 5.
    /// </summary>
    public virtual void CameraEnd()
    {
        ISPlayIng = false;
        BESEGtool.SkillDebug("相机播放完毕" + (Time.time - DebugTime));

        targetPlaySkillData.PlayCameraEnd(this);

        if (CameraType == 4)
        {
            Time.timeScale = 1;
        }
        if (CameraType == 5)
        {
            if (CameraBackJPG)
            {
                targetPlaySkillData.CameraTargetFollow.RestCameraBack(CameraTargetID);

                targetPlaySkillData.MoveUVEnd(CameraTargetID);
            }
                if (RoteStart)
                targetPlaySkillData.RoteEnd(CameraTargetID);
        }
    }
    /// <summary>
    /// Plays MusicName at MusicValue through Music.PlayUI; MusicEnd only clears the flag and
    /// reports, it does not stop the sound.
    /// </summary>
    public virtual void MusicStart()
    {
        ISPlayIng = true;
        DebugTime = Time.time;
        BESEGtool.SkillDebug("开始播放音效" + (Time.time - DebugTime));
        Music.PlayUI(MusicName, MusicValue);
        targetPlaySkillData.PlayMusicStart(this);
    }
    public virtual void MusicEnd()
    {
        ISPlayIng = false;
        BESEGtool.SkillDebug("播放音效" + (Time.time - DebugTime));
        targetPlaySkillData.PlayMusicEnd(this);
    }

    #region 掉血
    /// <summary>
    /// HP labels appear only while PlaySkillData.Editor_Play is set; the start is reported in
    /// either case.
    /// </summary>
    public virtual void DropHpStart()
    {
        ISPlayIng = true;
        DebugTime = Time.time;

        if (targetPlaySkillData.Editor_Play)
        {
            for (int i = 0; i < targetPlaySkillData.Hiter.Length; i++)
            {
                Debug.Log("掉");
                BESEGtool.AddHpLabel(targetPlaySkillData.Hiter[i].transform);
            }
        }
        
        targetPlaySkillData.PlayDropHpStart(this);
    }
    public virtual void DropHpEnd()
    {
        ISPlayIng = false;
        BESEGtool.SkillDebug("掉血完毕" + (Time.time - DebugTime));
        targetPlaySkillData.PlayDropHpEnd(this);
    }
    #endregion
    #region 武器拖尾数据
    /// <summary>
    /// Neither trail handler touches ISPlayIng or PlaySkillData.
    /// </summary>
    public virtual void AttackEffectStart()
    {
        // The test through Object is false for an unassigned or destroyed trail, so Activate is
        // skipped then.
        if ((Object)AttackEffectObj)
            AttackEffectObj.Activate();
    }
    public virtual void AttackEffectEnd()
    {
        if ((Object)AttackEffectObj)
            AttackEffectObj.Deactivate();
    }
  #endregion
	#endregion
}
