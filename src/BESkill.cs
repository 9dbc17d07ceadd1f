/*
 * Keeps one character's skills as an ordered array of Skill objects, edits that array, and routes
 * playback to one skill at a time. Each array edit goes through a UnityScript Array and ToBuiltin,
 * so mySkill is replaced by a new array after every change. Play stores the chosen index in
 * NowPlayID and sets IsPlayIng. The Start/End forwarders and EnentDestroy then index mySkill with
 * NowPlayID, so they rely on a Play call having come first. SkillPlayEnd clears IsPlayIng and
 * hands completion on to the PlaySkillData.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class BESkill : BESkillC{


    /// <summary>
    /// Set to Time.time when Play accepts a skill; SkillPlayEnd logs the seconds elapsed since
    /// then.
    /// </summary>
    public float DebugTime;
    //技能  每种技能都是由数个技能组件组成
    public Skill[] mySkill;
    /// <summary>
    /// Data of the last Play call that was accepted; rejected calls leave it unchanged.
    /// </summary>
    public PlaySkillData attackData;
   

    public bool IsPlayIng=false;    //当前是否正在释放技能
    public int NowPlayID;           //当前正在释放技能的ID


    public Rect EditorWindowRect;   //编辑器的面板的大小

    public BESkill() { EditorWindowRect = new Rect(10,200,100,200); }


    #region 各种标记
    //程序员必须按照顺序写 不然又的麻烦死
    [NonSerialized]
    public static string[] SkillType = {"普通攻击","主动技能","被动技能","光环技能","强化技能","合体技能"}; //技能放大类型
    [NonSerialized]
    public static string[] ClipType = { "特效", "人物行为", "镜头动画", "音效", "掉血", "刀光特效" }; //技能碎片类型 


    [NonSerialized]
    public static string[] cameraType = { "相机动画", "相机位移", "相机距离", "恢复相机距离", "时间特效", "闪屏", "镜头旋转", "相机背景" };//镜头动画播放

    [NonSerialized]
    public static string[] EffectMoveType = { "生成在我方", "生成在敌方", "我方移向敌方", "敌方移向我方", "我方移向敌方EX", "敌方移向我方EX" }; //出生点偏称值（方便策划配置） 

    [NonSerialized]
    public static string[] ActionType = { "没有行为", "冲锋", "击退", "击飞", "浮空" };//主动移动行为

    [NonSerialized]
    public static string[] CameraJPGID = { "相机底下背景图", "相机中层", "相机上层特效" };


    [NonSerialized]
    public static string[] CameraType = { "没有动画", "抖动一", "抖动二", "抖动三", "抖动四", "抖动五", "抖动六", "抖动七", "抖动八", "抖动九", "抖动十" };  //单个镜头动画类型
    [NonSerialized]
    public static string[] ClipMoBan = { "无", "淡入淡出", "镜头拉伸", "镜头旋转" };

    [NonSerialized]
    public static string[] effectOnFather = { "默认", "中间", "上面" };  //特效生成的位置

    [NonSerialized]
    public static string[] EffectWithMeshS = { "圆形", "方形", "扇形1", "扇形2" };


    [NonSerialized]
    public static string[] ModelType = { "特效", "我方", "敌方" };  //特效生成的位置
    #endregion

    //添加一个技能
    public override void AddSkill()
    {
        // Names count from 1, so with two skills already present the new one is named 第3个技能; a
        // null array gives the first name.
        string skillName = "第1个技能";

        if (mySkill != null)
            skillName = "第" + (mySkill.Length+1) + "个技能";

        AddSkill(skillName);
    }



    //添加一个给定名称的技能
    public override void AddSkill(string name)
    {
        // The new Skill's id is the current count, so it equals its index after the push: with 2
        // skills it gets id 2 at index 2.
        Array tmpparm = new Array();
        Skill _skill = null;
        if (mySkill != null)
            tmpparm = mySkill;
        _skill = new Skill();
        _skill.Ini(tmpparm.length, name);

        tmpparm.push(_skill);
        // ToBuiltin builds a fresh typed array, so any reference held to the old mySkill no longer
        // sees the added skill.
        mySkill = (Skill[])tmpparm.ToBuiltin(typeof(Skill));

    }

    //删除技能
    public override void AccSkill(int id)
    {
        Array tmpparm = new Array();
        if (mySkill != null)
            tmpparm = mySkill;
        // RemoveAt shifts every later skill down by one, and restID then renumbers them so myID
        // matches the index again; id must be a valid index.
        tmpparm.RemoveAt(id);
        mySkill = (Skill[])tmpparm.ToBuiltin(typeof(Skill));
        restID();
    }

    //重制ID
    public override void restID()
    {
        int i = 0;
        // Needs a non-null mySkill; afterwards each skill's myID equals its position.
        for (i = 0; i < mySkill.Length; i++)
            mySkill[i].myID = i;
    }

    //获得当前所有技能的Rect面板数据
    public override Rect[] GetRectMySkills()
    {

        // One rect per skill in array order, or an empty array when mySkill is null.
        Array tmpparm = new Array();


        if (mySkill != null)
            for (int i = 0; i < mySkill.Length; i++)
                tmpparm.Push(mySkill[i].EditorWindowRect);

        return (Rect[])tmpparm.ToBuiltin(typeof(Rect));
    }


    //复制技能
    public override Skill CopySkill(int skillid)
    {
        // Returns the stored Skill itself; the copying happens only in PasteSkill.
        return mySkill[skillid];
    }
    //粘贴技能
    public override void PasteSkill(Skill skill, int id)
    {
        // The slot gets a new Skill whose clips are copied from the source one at a time, so later
        // edits to the source do not reach it. Its myID is set to id, its index.
        mySkill[id] = new Skill();
        // Ini also moves the editor rect to the row for this id.
        mySkill[id].Ini(id, skill.SkillName);
        mySkill[id].EditorShowClip = true;
        int j;
        for (j = 0; j < skill.mySkillClip.Length; j++)
        {
            // AddClip makes the empty slot at index j that PasteClip then fills.
            mySkill[id].AddClip();
            mySkill[id].PasteClip(skill.mySkillClip[j], j);
        }
    }



    #region 播放技能

    //停止播放当前技能
    public override void Stop()
    {
        // The current flag is passed so that Skill.Stop fires the end callback only when a skill
        // was actually playing; the flag is cleared afterwards.
        mySkill[NowPlayID].Stop(this.IsPlayIng);
        this.IsPlayIng = false;
    }



    /// <summary>
    /// 播放技能
    /// </summary>
    public override  void Play(PlaySkillData Data)
    {
        // While a skill is playing, any further Play calls are dropped rather than queued.
        if (!IsPlayIng)
        {
            // An id past the end logs and returns with no state changed.
            if (Data.SkillID >= mySkill.Length)
            {
                Debug.Log("mySkill" + mySkill);
                return;
            }
            attackData = Data;
            DebugTime=Time.time;
            this.IsPlayIng = true;
            // NowPlayID is set before the Skill starts, so the event forwarders below already
            // route to this skill.
            NowPlayID = Data.SkillID;
            mySkill[NowPlayID].Play(Data);
        }
    }
	
    /// <summary>
    /// Starts the skill's clips at once through Play_WhenIsPlayIng, leaving IsPlayIng and NowPlayID
    /// untouched, then reports the end straight away.
    /// </summary>
    public override  void Play_GuangHuan(PlaySkillData Data)
    {
		mySkill[Data.SkillID].Play_WhenIsPlayIng(Data);
		Data.SkillPlayEnd();
	}
    #endregion


    #region 播放技能的动作
    /// <summary>
    /// Each forwarder takes a clip index inside the skill at NowPlayID, not a skill index.
    /// </summary>
    public override void EffectStart(int id)
    {
        mySkill[this.NowPlayID].EffectStart(id);
    }
    public override void EffectEnd(int id)
    {
        mySkill[this.NowPlayID].EffectEnd(id);
    }
    public override void AniStart(int id)
    {
        mySkill[this.NowPlayID].AniStart(id);
    }
    public override void AniEnd(int id)
    {
        mySkill[this.NowPlayID].AniEnd(id);
    }
    public override void CameraStart(int id)
    {
        mySkill[this.NowPlayID].CameraStart(id);
    }
    public override void CameraEnd(int id)
    {
        mySkill[this.NowPlayID].CameraEnd(id);
    }
    public override void MusicStart(int id)
    {
        mySkill[this.NowPlayID].MusicStart(id);
    }
    public override void MusicEnd(int id)
    {
        mySkill[this.NowPlayID].MusicEnd(id);
    }
    public override void DropHpStart(int id)
    {
        mySkill[this.NowPlayID].DropHpStart(id);
    }

    public override void DropHpEnd(int id)
    {
        mySkill[this.NowPlayID].DropHpEnd(id);
    }

    public override void AttackEffectStart(int id)
    {
        mySkill[this.NowPlayID].AttackEffectStart(id);
    }

    public override void AttackEffectEnd(int id)
    {
        mySkill[this.NowPlayID].AttackEffectEnd(id);
    }
    #endregion

    public override void EnentDestroy(int id)
    {
        mySkill[this.NowPlayID].EnentDestroy(id);
    }

    //技能播放结束会回掉次函数
    public override void SkillPlayEnd(PlaySkillData attackData)
    {
        // The flag is cleared before the callbacks, so a Play made from inside the end callback is
        // not blocked.
        this.IsPlayIng = false;
        // Uses the parameter, which hides the field of the same name, and removes the attacker's
        // Animation component if it has one.
        if (attackData.Attack.animation)
            UnityEngine.Object.Destroy(attackData.Attack.animation);
        Debug.Log("播放完毕");
        BESEGtool.SkillDebug("播放完毕" + (Time.time - DebugTime));
        attackData.SkillPlayEnd();
    }

    public override void Main(){}
}
