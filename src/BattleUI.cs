/*
 * Runs a battle round on the UI side: builds the player and the monster manager, starts and ends
 * rounds, and keeps combo, score and remaining bullets in step with the HUD. A touch reaches
 * OnFingerDowm and then Btn_BG, which fires through BattlePlayer and spends one bullet. Outcomes
 * come back through HitBird, HitNoBird, BirdFlyEnd and AddFireBird. GAMESTATE gates much of this:
 * firing, miss handling and the ammo cap and end check act only while it is Playing. Each round
 * gets a fresh GameData that records the same events and is checked in GAMEEND.
 */
using System.Collections;
using UnityEngine;

//战斗场景的所有UI
[System.Serializable]
public class BattleUI : GameUI
{
    public GameState GAMESTATE;
    public BattlePlayer Player;
    public BattleMosterManage MosterManage;
    public int GAME_Combo;
    public int FirstCombo;
    public int GAME_Score;
    public int HightScore;//最高分
    public int FireNum;//剩余子弹数
    public int FireMax;//最大子弹
    public GameData gamedata;
    public override void IniEnd()
    {
        PhpManage.SetValueData("登陆游戏");
        Music.PlayMusic("bj_musci").loop=true;
        IniPanel_BG("Panel_BG");
        IniPanel_Middle("Panel_GameMain");
        IniPanel_Up("Panel_PlayerData");
        IniPanel_UpPop("Panel_Guide");
        IniPlayer();
        GameValue.GetChuXiaoID();
    }
    public virtual void IniPlayer()
    {
        GAMEDATA.GetFightBirdList();
        Player = (GTool.addChildNull(this.transform, "Player", "BattlePlayer")) as BattlePlayer;
        // Each component is registered with GetGM before its Ini is called.
        GetGM().setComponentGM(Player);
        Player.Ini();

        MosterManage = GTool.addChildNull(this.transform, "MosterManage", "BattleMosterManage") as BattleMosterManage;
        GetGM().setComponentGM(MosterManage);
        MosterManage.Ini();
    }
    public virtual void BtnGameStart(bool @bool)
    {
        GameValue.RestFuHuo();
        PhpManage.SetValueData("战斗开始");
        // A new GameData per round resets every counter and the score used by the end-of-round
        // check.
        gamedata = new GameData();
        gamedata.GameStart();
        GameValue.SetNewBirdNumZero();
        if (Panel_Up)
            Panel_Up.Close();
        GAMEDATA.StopBGM();
        // The stored best score is read once here; RefreshUI compares the running score against
        // it.
        HightScore = GAMEDATA.GetScore();
        IniPanel_Up("Panel_GamePlayerIng");
        (Panel_Up as Panel_GamePlayerIng).Btn_GameStart(@bool);
        MosterManage.GameStart();
        Player.GameStart();
        // State becomes Playing before the ammo setup, so later AddFire calls cap the count,
        // update the HUD and can end the round.
        SetState(GameState.Playing);
        //连击次数
        FirstCombo = GAMEDATA.GetAddCombo();
        // Rounds start, and misses reset, at this bonus combo rather than at 0.
        GAME_Combo = FirstCombo;
        GAME_Score = 0;

        //子弹数
        FireNum = GAMEDATA.GetEquipGun().GetFireValue();
        FireMax = FireNum;
        Panel_Up.HUB.GetHUB("子弹").myUILabel.text = FireNum.ToString();
        // The starting bullets are the base of GameData's bullet balance check.
        gamedata.SetFirstFireNum(FireMax);
    }
    public virtual void GameBtnPause()
    {
        MosterManage.MosterPause();
        SetState(GameState.Pause);
    }
    public virtual void GameBtnResume()
    {
        MosterManage.ResumePause();
        SetState(GameState.Playing);
    }
    public virtual void GamePause()
    {
        MosterManage.Pause();
        SetState(GameState.Pause);
    }
    public virtual void GameResume()
    {
        SetState(GameState.Playing);
        MosterManage.Resume();
    }
    public virtual void GameEnd(int id)
    {
        (Panel_Up as Panel_GamePlayerIng).GameEnd();
        SetState(GameState.Pause);
        StartCoroutine(coShowBoomEffect(id));
    }
    public virtual IEnumerator coShowBoomEffect(int id)
    {
        if (GameValue.isRageing)
        {
            MosterManage.EffectRage_End();
        }
        if (GameValue.isICE)
        {
            MosterManage.EffectICE_End();
        }
        Panel_Up.Close();
        // id 0 hides the hero model and waits 1 s before the revive panel; AddFire passes 1 when
        // ammo runs out, which opens the panel at once.
        if (id == 0)
        {
            Player.CoBoomEffect();
            yield return new WaitForSeconds(1);
        }
        Panel_FuHuo fuhuo = (Panel_FuHuo)IniPanel_Pop("Panel_FuHuo");
        fuhuo.SetOverPanel(id);
        // Monsters are paused after the panel opens, on top of the Pause state GameEnd already
        // set.
        MosterManage.Pause();
    }
    public virtual void CoNoFireEffect()
    {
        (Panel_Up as Panel_GamePlayerIng).CoBoomEffect();
    }
    public virtual void CoNoFireEffectEnd()
    {
        (Panel_Up as Panel_GamePlayerIng).CoBoomEffectEnd();
    }

    public virtual void CoBoomEffect()
    {
        (Panel_Up as Panel_GamePlayerIng).CoBoomEffect();
    }
    public virtual void CoBoomEffectEnd()
    {
        Player.CoBoomEffectEnd();
        (Panel_Up as Panel_GamePlayerIng).CoBoomEffectEnd();
    }//复活
    public virtual void FuHuo()
    {
        IniPanel_Up("Panel_GamePlayerIng");
        (Panel_Up as Panel_GamePlayerIng).Btn_GameStart(false);
        GAME_Combo = FirstCombo;
        RefreshUI();
        // GameResume sets Playing before AddFire, so the refill below is capped and shown on the
        // HUD.
        GameResume();
        // Refills to the maximum and books the refill as bonus bullets so the balance check still
        // adds up: FireMax 30 with FireNum 0 adds 30.
        gamedata.SetBirdAddFire(FireMax - FireNum);
        AddFire(FireMax - FireNum);
    }
    public virtual void GAMEEND()//游戏结束
    {
        bool passed = false;
        // Remaining bullets must be stored before GameEnd runs the balance check that reads them.
        gamedata.SetFireShengxia(FireNum);
        passed = gamedata.GameEnd(GAME_Score);
        // A round whose counters fail GameData's check keeps no score.
        if (!passed)
            GAME_Score = 0;
        IniPanel_Up("Panel_PlayerData");
        GAMEDATA.RefreshBGM();
        SetState(GameState.Stop);
        MosterManage.GameEnd();
        Player.GameEnd();
        IniPanel_Pop("Panel_GameOver");
    }

    public virtual void ToGameMain()
    {
        GAMEDATA.RefreshBGM();
        MosterManage.ResumeItween();
        Player.ToGameMain();
        StartCoroutine(YieldToGameMain());
    }
    public virtual IEnumerator YieldToGameMain()
    {
        // The player data panel is hidden for 1 s while the hero is sent back to sleep, then the
        // main panel is opened and it is shown again.
        if (Panel_Up && Panel_Up as Panel_PlayerData)
            (Panel_Up as Panel_PlayerData).SetActive(false);
        yield return new WaitForSeconds(1);
        IniPanel_Middle("Panel_GameMain");
        if (Panel_Up && Panel_Up as Panel_PlayerData)
            (Panel_Up as Panel_PlayerData).SetActive(true);
    }
    public virtual void ToBirdShop()
    {
        Player.ToGameMain();
        IniPanel_Pop("Panel_ShopBird");
    }
    public virtual void ToGunShop()
    {
        IniPanel_Pop("Panel_ShopPlayer");
        Player.PlaySleepToStand();
    }
    public virtual void ToGameStart()
    {
        BtnGameStart(false);
    }
    public virtual void SetState(GameState state)
    {
        //游戏状态
        GAMESTATE = state;
    }
    public virtual void Btn_MainMenu()
    {
        GAMEDATA.RefreshBGM();
        SetState(GameState.Stop);
        MosterManage.Btn_MainMenu();
        Player.GameEnd();
        Panel_Up.Close();
        IniPanel_Middle("Panel_GameMain");
    }
    public virtual void ShopToFire()
    {
        Player.Btn_Fire();
    }
    public virtual void Btn_BG()
    {

        // Fires only while Playing, when the touched UI object is not Btn_Pause, and once the hero
        // has woken; any other touch is ignored.
        if (GAMESTATE == GameState.Playing
            && GTool.GetUIInputObjName() != "Btn_Pause"
            && Player.PlayerGetCanFire()
            )
        {

            (Panel_Up as Panel_GamePlayerIng).Btn_Fire();

            Player.Btn_Fire();
            // Spending the last bullet makes AddFire end the round with id 1.
            AddFire(-1);
            gamedata.SetFireUse();
        }
    }
    public virtual void NewBird()
    {
        gamedata.SetBirdNum();
    }
    //没有命中
    public virtual void HitNoBird()
    {
        if (GAMESTATE == GameState.Playing)
        {
            (Panel_Up as Panel_GamePlayerIng).PlayMiss();
            Player.PlayBad();
            // A miss while Playing resets the combo to the round's starting bonus.
            GAME_Combo = FirstCombo;
            RefreshUI();
            //dropball
            (this.Panel_BG as Panel_BG).PlayDrop();
        }
    }
    public virtual void HitBird(GameObject obj)
    {
        gamedata.SetBirdKill();
        // The combo rises before scoring, so the first hit from combo 0 scores (1 + 1) x 1 = 2.
        GAME_Combo++;
        (Panel_Up as Panel_GamePlayerIng).PlayCombo();
        Player.SetHappyCombo(GAME_Combo);
        BattleMoster bt = null;
        int addscore;
        // The BattleMoster sits on the hit object's parent; if there is none, only the kill count,
        // combo and happy check apply.
        bt = (BattleMoster)obj.transform.parent.GetComponent(typeof(BattleMoster));
        if (bt)
        {
            string MusicName = bt.GetHitMusic();
            Music.PlayMusic(MusicName);
            bt.Hit();
            // Monsters with effect ID 4 still count as kills and raise the combo but add no score;
            // a monster with life 0 scores five times, so combo 3 gives (3 + 1) x 5 = 20.
            if (bt.Data.GetEffectID() != 4)
            {
                int times = 1;
                if (bt.Data.GetLife() == 0)
                    times = 5;
                addscore = (GAME_Combo + 1) * times;
                GAME_Score += addscore;
                gamedata.AddScore(addscore);
                RefreshUI();
            }

        }
    }
    public virtual void RageEffectEnd()
    {
        // Rage state in GameValue changes only while the playing panel is up.
        if (Panel_Up as Panel_GamePlayerIng)
        {
            GameValue.RageEnd();
            (Panel_Up as Panel_GamePlayerIng).RageEnd();
        }
    }
    public virtual void RageEffectStart()
    {
        if (Panel_Up as Panel_GamePlayerIng)
        {
            GameValue.RageStart();
            (Panel_Up as Panel_GamePlayerIng).RageStart();
        }
    }
    public virtual void ICEEffectStart()
    {
        if (Panel_Up as Panel_GamePlayerIng)
            (Panel_Up as Panel_GamePlayerIng).ICEStart();
    }
    public virtual void ICEEffectEnd()
    {
        if (Panel_Up as Panel_GamePlayerIng)
            (Panel_Up as Panel_GamePlayerIng).ICEEnd();
    }
    public virtual void AddFireBird(int value)
    {
        // Bonus bullets are booked only when not already full; a top-up at the cap still goes to
        // AddFire, which caps it away while Playing.
        if (FireMax != FireNum)
            gamedata.SetBirdAddFire(value);
        AddFire(value);
    }
    //增加子弹数
    public virtual void AddFire(int value)
    {
        FireNum = FireNum + value;
        // Outside Playing, or with no upper panel, FireNum changes with no cap, HUD update or end
        // check.
        if (Panel_Up && GAMESTATE == GameState.Playing)
        {
            /*子弹数不能超过上限*/
            FireNum = Mathf.Min(FireNum, FireMax);
            Panel_Up.HUB.GetHUB("子弹").SetUILabel(FireNum);
            // For example, 12 of 30 bullets gives a bar value of 0.4.
            float percent = FireNum / (float)FireMax;
            Panel_Up.HUB.GetHUB("子弹").myProBar.value = percent;
            Panel_Up.HUB.GetHUB("子弹").myUILabel.text = FireNum.ToString();

            // Reaching exactly zero ends the round with id 1, which skips the hero-hiding delay.
            if (FireNum == 0)
                GameEnd(1);

        }
    }
    //飞机飞行过程结束
    public virtual void BirdFlyEnd(int accfire)
    {
        // Counts one used bullet in GameData, then adds accfire through AddFire, which caps it
        // while Playing.
        gamedata.SetFireUse();
        Player.PlayMiss();
        AddFire(accfire);
        Music.PlayMusic("AccFire");
        (Panel_Up as Panel_GamePlayerIng).MissFire();
    }
    public virtual void RefreshUI()
    {
        if (Panel_Up)
        {
            if (Panel_Up.HUB.GetHUB("连击") != null)
                Panel_Up.HUB.GetHUB("连击").SetUILabel(GAME_Combo);
            if (Panel_Up.HUB.GetHUB("分数") != null)
                Panel_Up.HUB.GetHUB("分数").SetUILabel(GAME_Score);

            int shown = 0;
            // At or above the best score the label shows the score itself; below it, the gap, so
            // best 100 and score 60 shows 40.
            if (GAME_Score >= HightScore)
            {
                shown = GAME_Score;
                (Panel_Up as Panel_GamePlayerIng).NewHightScore();
            }
            else
                shown = (HightScore - GAME_Score);
            if (Panel_Up.HUB.GetHUB("最高分") != null)
                Panel_Up.HUB.GetHUB("最高分").SetUILabel(shown.ToString());
        }
    }

    public override void OnFingerDowm(int fingerIndex, Vector2 fingerPos, GameObject obj)
    {
        Btn_BG();
    }

    public override void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown, GameObject obj)
    {
    }

    public override void OnDragBegin(int fingerIndex, Vector2 fingerPos, GameObject obj)
    {
    }

    public override void OnDragMove(int fingerIndex, UnityEngine.Vector2 fingerPos, UnityEngine.Vector2 delta, GameObject obj)
    {

    }

    public override void OnDragEnd(int fingerIndex, Vector2 fingerPos, GameObject obj)
    {

    }
    public Transform PoolTR;
    public virtual Transform GetPoolTR()
    {
        // Looked up once from the HUB and cached; BattlePlayer.Btn_Fire uses it as the pool parent
        // for shells.
        if (PoolTR == null)
            PoolTR = HUB.GetHUB("PoolTR").gameObject.transform;
        return PoolTR;
    }
    public virtual void EquipGun()
    {
        Player.SetGun();
    }
    public virtual void EquipPlayer()
    {
        Player.EquipPlayer();
    }
    public virtual void GuideEnd()
    {
        IniPanel_UpPop("Panel_LoginIn");
    }
    public virtual void LoginInEnd()
    {

    }
}
