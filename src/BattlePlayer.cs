/*
 * Drives the battle hero: spawns the equipped player model and its gun nodes, plays its animation
 * poses, and fires bullets, muzzle effects and shells. Every pose goes through the coPlayAni
 * coroutine, which waits a delay and then plays the clip only if none of a given list of blocking
 * clips is running. Ini must run first so heropos exists before IniPlayer spawns the model under
 * it. GameStart wakes the hero and enables firing, and GameEnd disables it again. Misses and hits
 * reported to MoveEnd and HitBird are forwarded to BattleUI, which owns the score and the ammo.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class BattlePlayer : GameComponent
{
    public GameObject PlayerMode;
    public bool isPlayIng;//正在播放动画
    public Animation PlayAni;//人物动画
    public bool isFight = false;
    public Transform firepos;
    public Vector3 FireStartPos;//发射位置
    public Transform FireEndTr;//方向
    public Transform FireFirstTR;//发射节点
    public bool IsHappy;//开心状态
    public float AniStartTime;//动画开始时间
    public float TimeR;
    public float SampleValue;
    public Uni2DSprite UI2D;
    public HomeUIButton PlayerHub;//发射Hub
    public string FireMusicName;//发射声音
    public string FireEffectName;//发射特效
    public string EquipPlayerName;//装备名
    [System.Serializable]
    public enum playState
    {
        idle,//默认状态
        attack,//攻击状态
        bad,//失败状态
        happy,//开心状态
        miss,//miss状态
    }

    public virtual void Start()
    {
        AniStartTime = Time.realtimeSinceStartup;
    }
    public virtual void Update()
    {
        // During a fight the hero falls back to idle whenever no clip is playing; PlayIdle itself
        // still defers to the action and sleep clips.
        if (!PlayAni.isPlaying && isFight)
            PlayIdle();

        //测试代码
        if (Input.GetKeyDown("1"))
        {
            // Keys 1 to 5 trigger attack, bad, miss, idle and happy directly, with only the checks
            // each Play method makes itself.
            PlayAttack();
        }
        if (Input.GetKeyDown("2"))
        {
            PlayBad();
        }
        if (Input.GetKeyDown("3"))
        {
            PlayMiss();
        }
        if (Input.GetKeyDown("4"))
        {
            PlayIdle();
        }
        if (Input.GetKeyDown("5"))
        {
            PlayHappy();
        }
    }
    public string firename;
    public virtual string GetZiDanName()
    {
        firename = GAMEDATA.GetEquipGun().GetFireName();
        return firename;
    }
    public virtual void SetHappyCombo(int value)
    {
        // Every tenth combo (10, 20, 30 and so on) triggers the happy pose; zero is excluded
        // because 0 % 10 is also 0.
        if (value != 0 && value%10==0)
        {
            PlayHappy();
        }
    }
    public virtual void PlayHappy()
    {
        string[] unstop = { "attack", "bad", "miss", "happy" };
        // After the 0.5 s delay happy plays only if none of attack, bad, miss or happy is running
        // at that moment.
        StartCoroutine(coPlayAni(0.5f, "happy", unstop));
    }
    public virtual void SetIsHappy(bool happy)
    {
        IsHappy = happy;
    }
    public virtual void PlayIdle()
    {
        //动画状态改变
        string[] unstop = { "attack", "bad", "miss", "happy", "sleep_stand", "sleep" };
        // Idle is blocked by every action clip and by both sleep clips, so it never cuts a pose
        // short or wakes a sleeping hero.
        coPlayAni("idle_1", unstop);
    }
    public virtual void PlayAttack()
    {
        string[] unstop = { "sleep_stand", "sleep" };
        // Attack cuts off any clip except sleep_stand and sleep.
        coPlayAni("attack", unstop);
    }
    public virtual void coPlayAni(string name)
    {
        // Forwards with a one-element blocking list that holds an empty name.
        coPlayAni(name, string.Empty);
    }
    public virtual void coPlayAni(string name, string unstop, string unstop2)
    {
        string[] param = { unstop, unstop2 };
        StartCoroutine(coPlayAni(0, name, param));
    }
    public virtual void coPlayAni(string name, string unstop)
    {
        string[] param = { unstop };
        StartCoroutine(coPlayAni(0, name, param));
    }
    public virtual void coPlayAni(string name, string[] unstop)
    {
        StartCoroutine(coPlayAni(0, name, unstop));
    }
        /// <summary>
        /// Waits yt seconds (0 for the plain overloads), then, if no clip in unstop is playing,
        /// stops all clips and starts name at AniSpeed; otherwise the request is dropped, not
        /// queued.
        /// </summary>
        public virtual IEnumerator coPlayAni(float yt, string name, string[] unstop)
    {
        yield return new WaitForSeconds(yt);
        bool playing = false;
        for (int i = 0; i < unstop.Length; i++)
        {
            if (PlayAni.IsPlaying(unstop[i])) playing = true;
        }
        if (!playing)
        {
            // Stopping everything first keeps the new clip from running alongside the old one.
            PlayAni.Stop();
            PlayAniRealTime(name);
        }
    }
    private float AniSpeed = 1;
    public virtual void SetAniSpeed(float f)
    {
        AniSpeed = f;
    }
    public virtual void PlayAniRealTime(string name)
    {
        if (PlayAni)
        {
            // SetAniSpeed only takes effect when a clip is next started here.
            PlayAni[name].speed = AniSpeed;
            PlayAni.Play(name);
        }
    }
    public virtual void PlayMiss()
    {
        string[] unstop = { "attack", "bad", "miss", "happy" };
        coPlayAni("miss", unstop);
    }
    public virtual void PlayBad()
    {
        // Outside a fight a miss neither shows the bad pose nor clears the happy flag.
        if (isFight)
        {
            string[] unstop = { "attack", "bad", "miss", "happy" };
            SetIsHappy(false);
            StartCoroutine(coPlayAni(0.5f, "bad", unstop));
        }
    }
    public virtual void GameStart()
    {
        // isFight is set at once so Update starts idling, but firing waits until PlaySleepToFight
        // has woken the hero.
        isFight = true;
        StartCoroutine(PlaySleepToFight());
    }
    public virtual void CoBoomEffect()
    {
        PlayerMode.gameObject.SetActive(false);
    }
    public virtual void CoBoomEffectEnd()
    {
        PlayerMode.gameObject.SetActive(true);
    }
    public virtual void PlaySleepToStand()
    {
        coPlayAni("sleep_stand");
    }
    public virtual IEnumerator PlaySleepToFight()
    {
        if (PlayAni.IsPlaying("sleep"))
        {
            PlaySleepToStand();
            // Waits out the wake-up clip plus 0.1 s; if the hero was not asleep, firing is enabled
            // in the same frame.
            yield return new WaitForSeconds(PlayAni["sleep_stand"].length + 0.1f);
        }
        isPlayIng = true;
        SetIsHappy(false);
        playerCanFire = true;
    }
    public virtual void ToGameMain()
    {
        StartCoroutine(PlayStandToIdle());
    }
    public virtual IEnumerator PlayStandToIdle()
    {
            // Plays the fall-asleep clip, then after its length plus 0.1 s loops into sleep only
            // if nothing else has started meanwhile.
            PlayAni.Play("stand_sleep");
        yield return new WaitForSeconds(PlayAni["stand_sleep"].length + 0.1f);
        if (!PlayAni.isPlaying)
            PlayAni.Play("sleep");
    }
    public bool playerCanFire = false;
    public virtual bool PlayerGetCanFire()
    {
        return playerCanFire;
    }
    public virtual void GameEnd()
    {
        isFight = false;
        isPlayIng = false;
        playerCanFire = false;
    }
    public override void Ini()
    {
        // heropos must be set before IniPlayer, which spawns the model under its Pos child.
        heropos = GTool.addChild(GamePath.Path_Hero, "Hero", GetUI().GetMiddleTransform(), 0, PoolGTool.GetPoolModelFather());
        IniPlayer();
    }
    public Transform heropos;
    public virtual void SetGun()
    {
        PlayerHub.GetHUB("枪").SetUISprite(GAMEDATA.GetEquipGun().GetSpriteName());
        FireMusicName = GAMEDATA.GetEquipGun().GetFireMusic();
        FireEffectName = GAMEDATA.GetEquipGun().GetFireEffectName();
        // Gun nodes under firepos are named by equipped gun ID plus one, so gun 0 uses child 1 and
        // gun 2 uses child 3.
        FireFirstTR = firepos.Find((GAMEDATA.GetEquipGunID() + 1).ToString());
    }
    public virtual void EquipPlayer()
    {
        // The old model is returned before IniPlayer spawns the newly equipped one, so only one
        // hero model exists at a time.
        GTool.Despawner(PlayerMode);
        IniPlayer();
    }
    public virtual void IniPlayer()
    {
        // SetPlayer must run first because the spawn below reads EquipPlayerName.
        SetPlayer();
        PlayerMode = GTool.addChild(GamePath.Path_Hero, EquipPlayerName, heropos.FindChild("Pos"), 0, PoolGTool.GetPoolModelFather()).gameObject;
        firepos = PlayerMode.transform.FindChild("bullet");

        //the model may lack a bullet point in its skeleton, so one is created in that case
        if(!firepos)
            firepos= GTool.addChild(GamePath.Path_Hero, "bullet", PlayerMode.transform, 0, PoolGTool.GetPoolModelFather());


        // Searched in children since the Animation may sit below the model root; the calls that
        // follow rely on one being found.
        PlayAni = (Animation)PlayerMode.GetComponentInChildren(typeof(Animation));

        if (!PlayAni.enabled)
            PlayAni.enabled = true;

        FireFirstTR = firepos.Find((GAMEDATA.GetEquipGunID() + 1).ToString());
        if (FireFirstTR && FireFirstTR.GetChildCount() > 0)
            GTool.Despawner(FireFirstTR.GetChild(0));


        FireEndTr = firepos.Find("endpos");
        if (FireFirstTR)
            FireStartPos = FireFirstTR.position;

        PlayerHub = (HomeUIButton)PlayerMode.GetComponent(typeof(HomeUIButton));


        // A freshly spawned hero starts asleep, which is what PlaySleepToFight checks to decide
        // whether to play the wake-up clip.
        coPlayAni("sleep");
        // SetGun runs last because it reads both firepos and PlayerHub set above.
        SetGun();
    }

    public virtual void SetPlayer()
    {
        EquipPlayerName = GAMEDATA.GetEquipPlayer().GetPrefabName();
    }
    /// <summary>
    /// One shot: sound, attack pose, bullet from FireStartPos to the end point, a muzzle effect and
    /// a shell sprite.
    /// </summary>
    public virtual void Btn_Fire()
    {
        Music.PlayMusic(FireMusicName);
        PlayAttack();
        BattleFire fire = null;
        GameObject fireObject = null;


        // GetFireName is virtual, so a subclass can swap the bullet prefab; the name is also given
        // to the spawned object below.
        string prefabName = GetFireName();



        fireObject = GTool.addChild(GamePath.Path_2D_Battle, prefabName, GetUI().GetMiddleTransform(), 0, GetUI().GetMiddleTransform()).gameObject;
        fire = (BattleFire)fireObject.GetComponent(typeof(BattleFire));
        fire.SetStartPos(FireStartPos);
        if (FireEndTr)
            fire.SetEndPos(FireEndTr.position);

        // The bullet receives this player; MoveEnd and HitBird below are the methods here that
        // pass an outcome on to BattleUI.
        fire.Ini(this);

        Transform effect = GTool.addChild(GamePath.Path_Effect_Hit, FireEffectName, FireFirstTR, 2, GetUI().GetMiddleTransform());
        // Spawned at the gun node, then reparented to the middle UI transform so it stays in place
        // instead of following the model.
        effect.transform.parent = GetUI().GetMiddleTransform();
        fire.gameObject.name = prefabName;
        fire.Play();




        Transform danke = GTool.addChild(GamePath.Path_Effect_Hit, "danke", PlayerMode.transform, 2, (GetUI() as BattleUI).GetPoolTR());
        danke.transform.parent = GetUI().GetMiddleTransform();
        UISprite AttackUiSprite = (UISprite)danke.transform.Find("Sprite").GetComponent(typeof(UISprite));


        // The shell sprite follows the gun node numbering: gun ID 2 gives danke_3.
        AttackUiSprite.spriteName = "danke_" + (GAMEDATA.GetEquipGunID() + 1);
    }
    public virtual string GetFireName()
    {
        return "Fire";
    }
    public virtual BattleUI GetBattleUI()
    {
        return GetUI() as BattleUI;
    }
    public virtual void MoveEnd(bool isHit)
    {
        // Only a miss is reported here; hits reach BattleUI through HitBird.
        if (!isHit)
            GetBattleUI().HitNoBird();
    }
    public virtual void HitBird(GameObject obj)
    {
        GetBattleUI().HitBird(obj);
    }
}
