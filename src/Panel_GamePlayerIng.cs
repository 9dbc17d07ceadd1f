/*
 * Drives the in-game battle HUD. Open shows the stored best score, resets the score label, hides
 * the new-record marker and the trajectory object, binds the pause button and caches the tweeners
 * used later. The game then calls the public methods on events: MissFire replays the bullet
 * tweens, Btn_Fire replays the fire-button feedback, PlayCombo and PlayMiss play clips on a lazily
 * found Animation, and the ICE and Rage pairs forward to AniPlay components. Btn_GameStart and
 * GameEnd show and hide the trajectory object through one coroutine.
 */
using UnityEngine;
using System.Collections;

public class Panel_GamePlayerIng : Panel
{
    public UITweener zidanUI;
    public UITweener danjiaAni;
    public int HightScore;
    public GameObject newhight;

    public TweenScale Fire_TScale;
    public TweenAlpha Fire_TAlpha;

    public Animation commboani;

    public AniPlay ICEAni;

    public AniPlay RaeAni;

    public override void Open()
    {

        HightScore = GAMEDATA.GetScore();
        HUB.GetHUB("最高分").SetUILabel(HightScore.ToString());
        HUB.GetHUB("分数").SetUILabel("0");
        HUB.GetHUB("连击").SetUILabel(GAMEDATA.GetAddCombo());
        newhight = HUB.GetHUB("刷新纪录").gameObject;
        newhight.gameObject.SetActive(false);
        EventDelegate.Add(HUB.GetHUB("暂停").myUIButton.onClick, Btn_GamePause);

        // Both bullet tweeners are disabled here so they stay still until MissFire enables and
        // replays them; MissFire uses danjiaAni without a null check, so this lookup must find a
        // component.
        zidanUI = (UITweener)HUB.GetHUB("子弹").myProBar.GetComponent(typeof(UITweener));
        zidanUI.enabled = false;

        danjiaAni = (UITweener)HUB.GetHUB("子弹动画").gameObject.GetComponent(typeof(UITweener));
        danjiaAni.enabled = false;

        HUB.GetHUB("弹道").SetActive(false);
        


        //btn

        if (Fire_TScale == null)
            Fire_TScale = (TweenScale)HUB.GetHUB("点击子弹动画").myUISprite.GetComponent(typeof(TweenScale));

        // The fire tweeners are looked up only when unassigned, so inspector references win and a
        // second Open reuses the cached ones.
        if (Fire_TAlpha == null)
            Fire_TAlpha = (TweenAlpha)HUB.GetHUB("点击子弹动画").myUISprite.GetComponent(typeof(TweenAlpha));

        Fire_TScale.ResetToBeginning();
        Fire_TAlpha.ResetToBeginning();

        Fire_TScale.PlayReverse();
        Fire_TAlpha.PlayReverse();
    }

    /// <summary>
    /// Works as a toggle: if the pop-up panel is a Panel_GamePause, the press resumes through it; a
    /// null pop-up or any other type makes the as-cast null, so the pause panel is created instead.
    /// </summary>
    public virtual void Btn_GamePause()
    {
        //open close other panel
        Music.Play_GamePause();
        Panel_GamePause tPanel = GetBUI().Panel_Pop as Panel_GamePause;
        if (tPanel)
        {
            tPanel.Btn_Resume();
        }
        else
        {
            GetBUI().IniPanel_Pop("Panel_GamePause");
            GetBUI().GameBtnPause();
        }

        
    }

    /// <summary>
    /// True delays showing the trajectory object by 0.5 s; false adds no delay.
    /// </summary>
    public virtual void Btn_GameStart(bool Bool)
    {

        float yt = 0f;

        if (Bool) yt = 0.5f;


        StartCoroutine_Auto(coShowDanDao(yt, true));
    }
    public virtual IEnumerator coShowDanDao(float yt, bool Bool)
    {
        yield return new WaitForSeconds(yt);
        HUB.GetHUB("弹道").SetActive(Bool);
    }

    public virtual void GameEnd()
    {
        // The if (this) test uses Unity's overloaded bool, so no coroutine is started on a
        // destroyed panel.
        if (this) StartCoroutine_Auto(coShowDanDao(0, false));
    }

    public override void OnFingerDowm(int fingerIndex, Vector2 fingerPos, GameObject obj)
    {

        Debug.Log("hit");

    }

    public virtual  BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }
    public virtual void CoBoomEffect()
    {
        HUB.GetHUB("AllUI").SetActive(false);
    }
    public virtual void CoBoomEffectEnd()
    {
        HUB.GetHUB("AllUI").SetActive(true);
    }

    public virtual void PlayMiss()
    {
        if(GetCommboAni())GetCommboAni().Play("commbo_2");
    }


    public virtual void PlayCombo()
    {
        if (GetCommboAni()) GetCommboAni().Play("commbo");
    }
    public virtual Animation GetCommboAni()
    {
        // Caches the Animation on first use; while HUB is null it returns the field as it is,
        // possibly null, which PlayMiss and PlayCombo test before playing.
        if(HUB!=null&& commboani==null)commboani = (Animation)HUB.GetHUB("连击Ani").gameObject.GetComponent(typeof(Animation));
        return commboani;
    }
    public virtual void NewHightScore()
    {
        newhight.gameObject.SetActive(true);
    }
    public virtual void MissFire()
    {

        // Enabling before ResetToBeginning and Play restarts both tweens from their start on every
        // miss.
        if (zidanUI)
        {
            if (zidanUI.enabled==false)
                zidanUI.enabled = true;

            zidanUI.ResetToBeginning();
            zidanUI.Play();


            if (danjiaAni.enabled == false)
                danjiaAni.enabled = true;

            danjiaAni.ResetToBeginning();
            danjiaAni.Play();
        }
    }


    public virtual void Btn_Fire()
    {
        Fire_TScale.ResetToBeginning();
        Fire_TAlpha.ResetToBeginning();

        Fire_TScale.PlayReverse();
        Fire_TAlpha.PlayReverse();
    }


    public virtual void ICEStart()
    {
        ICEAni.PlayStart();
    }

    public virtual void ICEEnd()
    {
        ICEAni.PlayEnd();
    }

    public virtual void RageStart ()
    {
        RaeAni.PlayStart();
    }
    public virtual void RageEnd()
    {
        RaeAni.PlayEnd(GameValue.GetYieldToRage());
    }
}
