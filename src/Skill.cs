/*
 * A Skill is an ordered list of SkillClip pieces with an editor layout and playback logic;
 * PlaySkillData carries the context and callbacks of one play. Play asks every clip to add its
 * events to one shared AnimationClip, appends SkillPlayEnd and EnentDestroy events, and plays the
 * clip on an Animation object made under the attacker's parent, with a BEClip attached that gets
 * the BESkill and the end callback. Play_WhenIsPlayIng skips the animation and starts the effect,
 * sound, hp and attack-effect clips at once. The Start/End methods forward by clip index.
 * PlaySkillData passes each clip event to an optional ICallable and resolves positions on the
 * attacker and the hit objects.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]

public class Skill{


    /// <summary>
    /// Set to Time.time at the start of Play.
    /// </summary>
    public float DebugTime;
    //技能名
    public int myID;
    public string SkillName;
    public Rect EditorWindowRect;
    public bool EditorShowClip=false;
	
    public SkillClip[] mySkillClip;
    //技能动画播放时间
    public float SkillTime;

    //技能ID
    public int SkillDataID=0;
	
	//技能使用动画
	public Animation ani;
	/// <summary>
	/// A new BEClip is added on each Play and is destroyed together with the animation object by
	/// EnentDestroy.
	/// </summary>
	public BEClip beclip;
	/// <summary>
	/// Set by Play and read by Stop, so Stop needs an earlier Play.
	/// </summary>
	public PlaySkillData SkillData;

    /// <summary>
    /// Copied from the play data in Play, before GetEndTime reads it to choose which clips set the
    /// end time.
    /// </summary>
    public bool EndAllTime=false;
    public Skill()
    {
        EditorWindowRect = new Rect(100, 100, 100, 100);
        // Default that GetSkillTime returns until it is changed.
        SkillTime=5;
    }


    public virtual  float GetSkillTime()
    {
        return SkillTime;
    }

    /// <summary>
    /// 初始化技能
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="name">名字</param>
    public virtual void Ini(int id, string name)
    {
        myID = id;
        SkillName = name;
        // Rows step 100 apart by id: id 0 sits at y 100 and id 2 at y 300.
        EditorWindowRect = new Rect(150, 100 * (myID + 1), 100, 100);
    }



    /// <summary>
    /// Lays the clips out left to right with a 30-unit gap, which is 150 minus 120. The first clip
    /// copies the whole skill rect, shifted 150 to the right. Each later clip keeps its own y and
    /// size and starts at the previous clip's x plus its width plus 30. For a skill rect at x 150
    /// and width 100, the first clip goes to x 300 and the second to 430. Needs a non-null
    /// mySkillClip.
    /// </summary>
    public virtual void coSkillClipResetRect()
    {
        int paishuspace = 150;
        int kuandu = 120;

        Rect _rect = new Rect();

        if (mySkillClip.Length > 0)
        {
            _rect = EditorWindowRect;
            _rect.x += paishuspace;
            mySkillClip[0].EditorWindowRect = _rect;
        }

        for (int i = 1; i < mySkillClip.Length; i++)
        {
            _rect = mySkillClip[i].EditorWindowRect;
            _rect.x = mySkillClip[i - 1].EditorWindowRect.x + mySkillClip[i - 1].EditorWindowRect.width + paishuspace - kuandu;
            mySkillClip[i].EditorWindowRect = _rect;
        }
    }



    /// <summary>
    /// 添加技能碎片
    /// </summary>
    public virtual void AddClip()
    {
        Array tmpparm = new Array();
        int paishuspace = 150;
        int kuandu = 120;
        SkillClip _skillClip=null;

        if(mySkillClip!=null)
        tmpparm = mySkillClip;

        _skillClip = new SkillClip();
        Rect _rect=new Rect();
        // A new clip goes 30 units to the right of the last one's right edge. The first clip sits
        // 150 to the right of the skill at the same y, sized 120 by 50. For a skill at x 150 the
        // clips land at x 300, 450, 600.
        if (mySkillClip != null && mySkillClip.Length>0)
        {
            _rect = mySkillClip[mySkillClip.Length - 1].EditorWindowRect;
            _rect.x += (_rect.width + paishuspace - kuandu);
        }
        else
        _rect = new Rect(EditorWindowRect.x + paishuspace, EditorWindowRect.y, kuandu, 50);


        // The id is the count before the push, which is the new clip's index.
        _skillClip.Ini(_rect, tmpparm.length);

        tmpparm.push(_skillClip);
        // ToBuiltin makes a new array; mySkillClip is replaced, not grown in place.
        mySkillClip = (SkillClip[])tmpparm.ToBuiltin(typeof(SkillClip));

    }

    public virtual void AccClip(int id)
    {
        Array tmpparm = new Array();

        if (mySkillClip != null)
            tmpparm = mySkillClip;

        // Same pattern as BESkill.AccSkill: later clips shift down and restID renumbers them; id
        // must be in range.
        tmpparm.RemoveAt(id);
        mySkillClip = (SkillClip[])tmpparm.ToBuiltin(typeof(SkillClip));


        restID();
    }


    public virtual SkillClip CopyClip(int id)
    {
        // Returns the stored clip itself; PasteClip does the field copying.
        return mySkillClip[id];
    }

    /// <summary>
    /// Swaps two clips and then renumbers, so each myID follows its new position; both ids must be
    /// valid.
    /// </summary>
    public virtual void ChangeSkill(int id1, int id2)
    {
        SkillClip clip1 = mySkillClip[id1];
        SkillClip clip2 = mySkillClip[id2];
        mySkillClip[id1] = clip2;
        mySkillClip[id2] = clip1;
        restID();
    }


    /// <summary>
    /// Copies the listed fields one at a time into the existing target and returns it; fields not
    /// listed keep the target's values. myID and EditorWindowRect come from the source too, so
    /// after a paste the target carries the source's id and editor position until restID or a
    /// layout pass changes them.
    /// </summary>
    public virtual SkillClip PasteClip(SkillClip skillClip, SkillClip target)
    {
        target.SkillDataID=skillClip.SkillDataID;
        target.myID = skillClip.myID;
        target.ClipName = skillClip.ClipName;
        target.ISPlayIng = skillClip.ISPlayIng;
        target.DebugTime = skillClip.DebugTime;
        target.Progressbar = skillClip.Progressbar;
        target.EditorWindowRect = skillClip.EditorWindowRect;
        target.ClipType = skillClip.ClipType;
        target.ClipStartTime = skillClip.ClipStartTime;
        target.ClipEndTime = skillClip.ClipEndTime;
        target.LockEffectPosY = skillClip.LockEffectPosY;

        target.EffectObjPrefab = skillClip.EffectObjPrefab;
        target.EffectMoveType = skillClip.EffectMoveType;
        target.EffectStartOffset = skillClip.EffectStartOffset;
        target.EffectEndOffset = skillClip.EffectEndOffset;
        target.EffectRandOffset = skillClip.EffectRandOffset;
        target.EffectFollow = skillClip.EffectFollow;
        target.EffectType = skillClip.EffectType;


        target.effectOnFather = skillClip.effectOnFather;
        target.EffectRotate = skillClip.EffectRotate;

        target.CanPlayAni = skillClip.CanPlayAni;
        target.AniAttacker = skillClip.AniAttacker;
        target.AniHiter = skillClip.AniHiter;
        target.AniSpeed = skillClip.AniSpeed;

        target.ActionType = skillClip.ActionType;
        target.ActionDirValue = skillClip.ActionDirValue;
        target.ActionRandValue = skillClip.ActionRandValue;
        target.AniPlayName = skillClip.AniPlayName;
        target.ComeBack = skillClip.ComeBack;
        target.ComeBackPos = skillClip.ComeBackPos;
        target.DieTrigger = skillClip.DieTrigger;


        target.CameraAniType = skillClip.CameraAniType;
        target.CameraDir = skillClip.CameraDir;
        target.CameraMoveType = skillClip.CameraMoveType;

        target.cameraHiter = skillClip.cameraHiter;

        target.ShanPingShowModel = skillClip.ShanPingShowModel;
        target.ShanPingHideModel = skillClip.ShanPingHideModel;


        target.CameraRandVe = skillClip.CameraRandVe;
        target.CameraRandType = skillClip.CameraRandType;
        target.CameraRanComeBack = skillClip.CameraRanComeBack;


        target.TimeEffectValue = skillClip.TimeEffectValue;

        target.CameraColorStart = skillClip.CameraColorStart;
        target.CameraColorEnd = skillClip.CameraColorEnd;
        target.CameraColorNum = skillClip.CameraColorNum;

        target.CameraType = skillClip.CameraType;

        target.CameraBackJPG = skillClip.CameraBackJPG;

        target.MusicName = skillClip.MusicName;
        target.MusicValue = skillClip.MusicValue;

        target.DropBaifenbi = skillClip.DropBaifenbi;


        target.AttackEffectShow = skillClip.AttackEffectShow;
        target.AttackEffectObj = skillClip.AttackEffectObj;


        target.targetPlaySkillData = skillClip.targetPlaySkillData;

        return target;
    }

    public virtual void PasteClip(SkillClip skillClip,int id)
    {
        Debug.Log("aa");
        // The slot at id must already exist, which is why PasteSkill calls AddClip before each
        // paste.
        PasteClip(skillClip, mySkillClip[id]);
    }

    public virtual Rect[] GetRectMyClips()
    {


        // One rect per clip in order, or an empty array when mySkillClip is null.
        Array tmpparm = new Array();
        if (mySkillClip != null)
            for (int i = 0; i < mySkillClip.Length; i++)
                tmpparm.Push(mySkillClip[i].EditorWindowRect);

        return (Rect[])tmpparm.ToBuiltin(typeof(Rect));
    }


    public virtual Vector2[] GetTimeMyClips()
    {


        Array tmpparm = new Array();

        // Vector2 is a struct, so each Push stores the values current at that moment even though
        // one variable is reused: x is the start time and y the end time.
        Vector2 times = new Vector2();
        if (mySkillClip != null)
        {
            for (int i = 0; i < mySkillClip.Length; i++)
            {
                times.x = mySkillClip[i].ClipStartTime;
                times.y = mySkillClip[i].ClipEndTime;

                tmpparm.Push(times);
            }
        }

        return (Vector2[])tmpparm.ToBuiltin(typeof(Vector2));
    }

    /// <summary>
    /// With EndAllTime set, the result is the latest ClipEndTime of any clip. Otherwise only clips
    /// with ClipType 1, the second ClipType entry, count. The result is 0 when no clip qualifies.
    /// Example: a type 0 clip ending at 3 and a type 1 clip ending at 2 give 2, or 3 with
    /// EndAllTime. Needs a non-null mySkillClip.
    /// </summary>
    public virtual float GetEndTime()
    {
        float endTime=0;
        int leng = 0;
        int i = 0;
        leng = mySkillClip.Length;
        if (EndAllTime)
        {
            for (i = 0; i < leng; i++)
            {
                endTime = Mathf.Max(endTime, mySkillClip[i].ClipEndTime);
            }
        }
        else
        {
            endTime = 0;
            for (i = 0; i < leng; i++)
            {
                if (mySkillClip[i].ClipType == 1)
                    endTime = Mathf.Max(endTime, mySkillClip[i].ClipEndTime);
            }
        }
        return endTime;
    }

    public virtual void restID()
    {
        int i = 0;
        for (i = 0; i < mySkillClip.Length; i++)
            mySkillClip[i].myID = i;
    }




    public virtual void Stop(bool isplaying)
    {
        // The end callback fires only when the caller says a skill was playing.
        if (isplaying)
            this.SkillData.SkillPlayEnd();


        // Whether or not it was playing, the first Animator under the attacker is sent back to its
        // idle state.
        Animator animator = (Animator)SkillData.Attack.GetComponentInChildren(typeof(Animator));

        if(animator)
        {
            animator.Play("idle");
        }
    }
	
	public virtual void Play_WhenIsPlayIng(PlaySkillData Data)
	{
		// Every clip gets the play data first; then only ClipType 0, 3, 4 and 5 are started. Types
		// 1 and 2 are not started, and no end events are created on this path.
		Data.SkillDataID=this.SkillDataID;
		int leng = 0;
        int i = 0;
        leng=mySkillClip.Length;
        for (i = 0; i < leng; i++)
        {
			mySkillClip[i].SettargetPlaySkillData(Data);
			switch(mySkillClip[i].ClipType){
				case 0:
				mySkillClip[i].EffectStart();
				break;
				case 3:
				mySkillClip[i].MusicStart();
				break;
				case 4:
				mySkillClip[i].DropHpStart();
				break;
				case 5:
				mySkillClip[i].AttackEffectStart();
				break;
			}
        }
	}
	
    /// <summary>
    /// 播放技能
    /// </summary>
    public virtual void Play(PlaySkillData Data)
    {
		// Kept so that Stop can reach the attacker and the end callback later.
		this.SkillData=Data;
		
		// EnentDestroy removes this object at the end of the play.
		ani=(Animation)GTool.addChildNull(Data.Attack.transform.parent,"SkillClip","Animation");
		
		DebugTime=Time.time;
        int leng=0;
        int i = 0;
        leng=mySkillClip.Length;

        AnimationClip _AniClip = new AnimationClip();
        for (i = 0; i < leng; i++)
        {
            // Each clip receives the growing AnimationClip and returns it, so the events of all
            // clips end up in one clip.
            _AniClip=mySkillClip[i].CreateEvent(_AniClip,Data);
        }
		
		
		Data.SkillDataID=this.SkillDataID;
		// Must come before GetEndTime is called below, because that call reads EndAllTime.
		this.EndAllTime=Data.EndAllTime;

		
		beclip = (BEClip)ani.gameObject.AddComponent(typeof(BEClip));
        beclip.NowPlayID = Data.SkillID;
        // The BEClip gets the attacker's BESkill, the skill index and the end callback from the
        // play data.
        beclip.myBESkill = (BESkill)Data.Attack.GetComponentInChildren(typeof(BESkill));
        beclip.EndCallBack = Data.collBack_SkillEnd;
        Data.beClip = beclip;

        // SkillPlayEnd is scheduled at GetEndTime. EnentDestroy is scheduled 0.1 s past the clip
        // length as read at this point, so the object normally survives until after the end event.
        _AniClip.AddEvent(BESEGtool.NewEvent("SkillPlayEnd", GetEndTime(), myID));
        _AniClip.AddEvent(BESEGtool.NewEvent("EnentDestroy",_AniClip.length+0.1f, myID));
        // Each skill uses its own clip name, for example Skill2 for myID 2.
        ani.AddClip(_AniClip, "Skill" + myID);
        ani.Play("Skill" + myID);
    }
	
	/// <summary>
	/// Ignores id and destroys the whole animation object if it still exists.
	/// </summary>
	public virtual  void EnentDestroy(int id)
	{
		if(ani)
			UnityEngine.Object.Destroy(ani.gameObject);
	}

    /// <summary>
    /// These forward by clip index to the clip at that position in mySkillClip.
    /// </summary>
    public virtual void EffectStart(int id)
    {
        mySkillClip[id].EffectStart();
    }
    public virtual void EffectEnd(int id)
    {
        mySkillClip[id].EffectEnd();
    }
    public virtual void AniStart(int id)
    {
        mySkillClip[id].AniStart();
    }
    public virtual void AniEnd(int id)
    {
        mySkillClip[id].AniEnd();
    }
    public virtual void CameraStart(int id)
    {
        mySkillClip[id].CameraStart();
    }
    public virtual void CameraEnd(int id)
    {
        mySkillClip[id].CameraEnd();
    }
    public virtual void MusicStart(int id)
    {
        mySkillClip[id].MusicStart();
    }
    public virtual void MusicEnd(int id)
    {
        mySkillClip[id].MusicEnd();
    }
    public virtual void DropHpStart(int id)
    {
        mySkillClip[id].DropHpStart();
    }

    public virtual void DropHpEnd(int id)
    {
        mySkillClip[id].DropHpEnd();
    }

    public virtual void AttackEffectStart(int id)
    {
        mySkillClip[id].AttackEffectStart();
    }

    public virtual void AttackEffectEnd(int id)
    {
        mySkillClip[id].AttackEffectEnd();
    }


}


/// <summary>
/// One play's context: attacker and hit objects, camera state and optional callbacks. The clip code
/// calls the Play* methods, and each one invokes its callback when one is set.
/// </summary>
[Serializable]
public class PlaySkillData
{
    #region 配置数据
    public int AttackValue; //攻击加成
    public int SkillType;       //技能类型
    public bool Editor_Play;    //编辑器时播放

    #endregion

	#region 镜头播
	//父亲
	public GameObject cameraMain;
	public TargetFollow CameraTargetFollow;
	public Transform CameraDirTR;
	public Vector3 CameraPos;
	public float CameraDir;
	public Transform CameraTarget;
	public Vector3 CameraRandFirst;
	#endregion
	
	#region 这次技能运行动作采集
    public Transform UIEffect;
	public BattleFight attacker;
	public GameObject Attack;
	public ModelEffect AttackModelEffect;
    public ICallable AttackEffectStart;
    public ICallable AttackEffectEnd;
	
    public BEClip beClip;
	
	//击中者
    public BattleFight[] BFhiter;
	
	

	public Transform dowm;
    
    public bool EndAllTime=false;

	/// <summary>
	/// Same length and order as Hiter, filled by Ini.
	/// </summary>
	public ModelEffect[] HiterModelEffect;
	public GameObject[] Hiter;
	/// <summary>
	/// When set, middle and top override the looked-up positions for every target, the attacker
	/// included.
	/// </summary>
	public Transform middle;
	public int SkillID;
	public int SkillDataID;
	
	//技能结束的回掉
	public ICallable SkillEnd;
	
	
	public Transform top;
	#endregion
	#region 回掉信息
	public ICallable CollBack_Effect_Start; //播放特效开始
	public ICallable CollBack_Effect_End;	//播放特效结束

	public ICallable CollBack_Ani_Start;	//播放动画开始
	public ICallable CollBack_Ani_End;  	//播放动画结束

	public ICallable CollBack_Camera_Start;	//镜头动画开始
	public ICallable CollBack_Camera_End;		//镜头动画结束
	
	public ICallable CollBack_Music_Start;		//音效开始播放
	public ICallable CollBack_Music_End;		//音效结束播放
	
	public ICallable collBack_SkillEnd;		//技能结束的回掉
	
	public ICallable collBack_DropHpStart; //掉血开始
	public ICallable collBack_DropHpEnd; //掉血结束

	#endregion

	
    public virtual void SetAttackValue(int value)
    {
        AttackValue=value;
    }
    public virtual int GetAttackValue()
    {
        return AttackValue;
    }
    public virtual void SetSkillType(int i)
    {
        SkillType = i;
    }

    /// <summary>
    /// Each name maps to its index in BESkill.SkillType, so the two lists must stay in the same
    /// order; an unmatched string gives 0.
    /// </summary>
    public virtual void SetSkillType(string tp)
    {
        int type = 0;
        switch (tp)
        {
            case "主动技能":
                type = 1;
                break;
            case "普通攻击":
                type = 0;
                break;
            case "被动技能":
                type = 2;
                break;
            case "光环技能":
                type = 3;
                break;
            case "强化技能":
                type = 4;
                break;
            case "合体技能":
                type = 5;
                break;
        }
        SkillType = type;
    }




	
	public virtual Transform GetUIEffectFather()
	{
		return UIEffect;
	}
	
	/// <summary>
	/// 获取所有宿主的头顶位置
	/// </summary>
	/// <returns>
	/// The attack arr.
	/// </returns>
	public virtual Transform[] GetHiterTR()
	{
        Transform[] returnv = null;
        int i = 0;
        // One transform per BFhiter entry, so Ini must have run first; the result is empty when
        // there were no hit objects.
        int length = BFhiter.Length;
        returnv = new Transform[length];
        for (i = 0; i < length; i++)
        {
            returnv[i] = BFhiter[i].transform;
        }
        return returnv;
	}

    public virtual void RoteStart(int id, float speed)
    {
        // The speed is cut to a whole number: 2.7 becomes 2.
        CameraTargetFollow.RoteStart(id, (int)speed);
    }

    public virtual void RoteEnd(int id)
    {
        CameraTargetFollow.RoteEnd(id);
    }
	
	
	public virtual void SetCameraBack(int CameraTargetID,Texture2D backjpg)
	{
		CameraTargetFollow.SetCameraBack(CameraTargetID,backjpg);
	}
	
	public virtual void RestCameraBack(int CameraTargetID)
	{
		CameraTargetFollow.RestCameraBack(CameraTargetID);
	}
	
	public virtual void MoveUV(int CameraTargetID,Vector2 dir)
	{
		CameraTargetFollow.MoveUV(CameraTargetID,dir);
	}
	
	public virtual void MoveUVEnd(int CameraTargetID)
	{
		CameraTargetFollow.MoveUVEnd(CameraTargetID);
	}
	
	
	
	public virtual Transform GetHitPos(int hitid,int type)
	{
	    //0脚下1中间2头顶
		return GetPos(null,Hiter[hitid].transform,type);
	}

    public virtual Transform GetAttackPos(int type)
	{
		return GetPos(attacker,Attack.transform,type);
	}
	/// <summary>
	/// Type 1 uses middle or else the child Pos/skill_look, and type 2 uses top or else
	/// Pos/buff_top. Type 0, any other value, or a missing child falls back to _tr itself.
	/// </summary>
	public virtual Transform GetPos(BattleFight be,Transform _tr,int type)
	{
	    //0脚下1中间2头顶
        Transform returntr=null;
		if(type==1)
		{
			if(middle)
			{
                returntr = middle;
			}
			else
                returntr = _tr.Find("Pos/skill_look");
		}
	    if(type==2)
		{
			if(top)
			{
			    returntr=top;
			}
			else
			    returntr=_tr.Find("Pos/buff_top");	
		}
		
		
		if(returntr==null)
    	     returntr=_tr;
		return returntr;
	}



    //初始化
    public virtual void Ini(GameObject _attacker, int ID)
    {
        // Leaves the hit arrays empty.
        Ini(_attacker, null, ID);
    }


	
	public virtual void SetCamera(GameObject camera)
	{
		// A null camera leaves all camera fields unchanged.
		if(camera)
		{
			cameraMain=camera;
			CameraPos=cameraMain.transform.position;
			CameraTargetFollow=(TargetFollow)cameraMain.GetComponent(typeof(TargetFollow));
	        // Adds a TargetFollow when the camera has none, so the camera methods above always
	        // have one to call.
	        if (CameraTargetFollow == null)
		        CameraTargetFollow = (TargetFollow)cameraMain.AddComponent(typeof(TargetFollow));
			CameraTarget=CameraTargetFollow.target;
			CameraDirTR=cameraMain.transform;
			// Records the starting position, local height and rotation, so they can be referred
			// back to later.
			CameraDir=CameraDirTR.transform.localPosition.y;
			CameraRandFirst=CameraTargetFollow.transform.localEulerAngles;
		}
	}
	
	
    public virtual void Ini(GameObject _attacker, GameObject[] hiter, int ID)
    {
        Attack = _attacker;
        attacker = (BattleFight)_attacker.GetComponent(typeof(BattleFight));
        AttackModelEffect = (ModelEffect)_attacker.GetComponentInChildren(typeof(ModelEffect));
        Hiter = hiter;
        SkillID = ID;
        int i = 0;

        // A null hiter array gives empty BFhiter and HiterModelEffect arrays rather than null
        // ones.
        int hiterCount = hiter != null ? hiter.Length : 0;
        BFhiter = new BattleFight[hiterCount];
        HiterModelEffect = new ModelEffect[hiterCount];

        for (i = 0; i < BFhiter.Length; i++)
        {
            BFhiter[i] = (BattleFight)hiter[i].GetComponent(typeof(BattleFight));
            HiterModelEffect[i] = (ModelEffect)hiter[i].GetComponentInChildren(typeof(ModelEffect));
        }
    }
	
	
    public virtual bool GetIsDie(GameObject obj)
    {
        // Returns false for any object.
        return false;
    }






    public virtual void PlayEffectStart(SkillClip targetClip)
    {
        // Each Play* method calls its callback with the clip as the only argument and does nothing
        // when the callback is unset.
        if (CollBack_Effect_Start != null) CollBack_Effect_Start.Call(new object[] { targetClip });
    }

    public virtual void PlayEffectEnd(SkillClip targetClip)
    {
        if (CollBack_Effect_End != null) CollBack_Effect_End.Call(new object[] { targetClip });
    }



    public virtual void PlayAniStart(SkillClip targetClip)
    {

        if (CollBack_Ani_Start != null) CollBack_Ani_Start.Call(new object[] { targetClip });
    }

    public virtual void PlayAniEnd(SkillClip targetClip)
    {

        if (CollBack_Ani_End != null) CollBack_Ani_End.Call(new object[] { targetClip });
    }



    public virtual void PlayCameraStart(SkillClip targetClip)
    {
        if (CollBack_Camera_Start != null) CollBack_Camera_Start.Call(new object[] { targetClip });
    }

    public virtual void PlayCameraEnd(SkillClip targetClip)
    {
        if (CollBack_Camera_End != null) CollBack_Camera_End.Call(new object[] { targetClip });
    }

    
    public virtual void PlayMusicStart(SkillClip targetClip)
    {
        if (CollBack_Music_Start != null) CollBack_Music_Start.Call(new object[] { targetClip });
    }

    public virtual void PlayMusicEnd(SkillClip targetClip)
    {
        if (CollBack_Music_End != null) CollBack_Music_End.Call(new object[] { targetClip });
    }

    
    public virtual void PlayDropHpStart(SkillClip targetClip)
    {
        if (collBack_DropHpStart != null) collBack_DropHpStart.Call(new object[] { targetClip });
    }

    public virtual void PlayDropHpEnd(SkillClip targetClip)
    {
        if (collBack_DropHpEnd != null) collBack_DropHpEnd.Call(new object[] { targetClip });
    }
    
    public virtual void PlayAttackEffectStart(SkillClip targetClip)
    {
        if (AttackEffectStart != null) AttackEffectStart.Call(new object[] { targetClip });
    }

    public virtual void PlayAttackEffectEnd(SkillClip targetClip)
    {
        if (AttackEffectEnd != null) AttackEffectEnd.Call(new object[] { targetClip });
    }

    //技能播放结束，由beclip回掉
    public virtual void SkillPlayEnd()
    {
        // SkillPlayEnd and PlaySkillEnd call two different callbacks, collBack_SkillEnd and
        // SkillEnd, each with no arguments.
        if (collBack_SkillEnd != null) collBack_SkillEnd.Call(new object[0]);
    }
    
    //技能播放接结束，由技能回掉 
    public virtual void PlaySkillEnd()
    {
        if (SkillEnd != null) SkillEnd.Call(new object[0]);
    }
}
