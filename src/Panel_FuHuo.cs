/*
 * Offers a paid revive after the player dies in battle. Open reads gold and the revive cost, wires
 * the buttons and starts a five-second countdown; Update turns the end of that countdown into a
 * game over. SetOverPanel chooses the bomb or out-of-ammo presentation and records isBoom, which
 * later decides which battle effect to end. A revive runs through coFuHuoED, reached from the
 * button when gold is enough or from the YIJIE pay callback; it charges needgold, revives through
 * BattleUI and closes. sound is assigned only in SetOverPanel, which must therefore run before any
 * button or the countdown calls sound.Stop.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
using JSON;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Panel_FuHuo : Panel
{
    public Transform heromodel;

    public bool isBoom;

    public UILabel DaoJiShi;

    public AudioSource sound;

    public int needgold;

    public int FuHuoCiShu;

    public int count;

    public float timesave;

    public int usetime;

    
    public override void Open()
    {
        // On YIJIE builds a successful external payment also leads to a revive, through
        // BayCB_YIJIE.
        if (RuntimeServices.ToBool(GameValue.GetIsAndiord_YIJIE()))
            YiJiePay.GetYiJiePay().SetPayCB(new StringCallable(this.BayCB_YIJIE));
        FuHuoCiShu = GameValue.FuHuoCiShu;
        HUB.GetHUB("我的金币").SetUILabel(GAMEDATA.GetGold());
        // coFuHuoED later charges this cached cost, while Btn_FuHuo compares gold against a fresh
        // GetFuHuoGold call.
        needgold = GameValue.GetFuHuoGold();
        HUB.GetHUB("复活所需金币").SetUILabel(GameValue.GetFuHuoGold());
        if (GameValue.GetCanFuHuo())
        {
            EventDelegate.Add(HUB.GetHUB("复活").myUIButton.onClick, new EventDelegate.Callback(this.Btn_FuHuo));
            // On iOS the revive button is hidden when gold is short and the shop has no items,
            // unless GetPlayInPC is true.
            if (RuntimeServices.ToBool(GameValue.GetIsIOS()) && GAMEDATA.GetGold() < GameValue.GetFuHuoGold() && Shop.GetItemNum() <= 0 &&
                !GameValue.GetPlayInPC())
                HUB.GetHUB("复活").SetActive(false);
        }
        else
            HUB.GetHUB("复活").SetActive(false);
        DaoJiShi = HUB.GetHUB("倒计时").myUILabel;
        coSetFuHuo();
        // timesave marks the start of the countdown that Update measures against.
        timesave = Time.time;
    }

    
    public new virtual void coSetFuHuo()
    {
        EventDelegate.Add(HUB.GetHUB("结束游戏").myUIButton.onClick, new EventDelegate.Callback(this.Btn_GameOver_Click));
    }

    
    public virtual void SetOverPanel(int id)
    {
        if (id == 0)
        {
            PhpManage.SetValueData("战斗炸死");
            HUB.GetHUB("炸弹").SetActive(true);
            HUB.GetHUB("没子弹").SetActive(false);
            string prefabName = (string) GAMEDATA.GetEquipPlayer().GetBoomEndPrefabName();
            // The model is spawned only on the bomb path. Close despawns it.
            heromodel = GTool.addChild(GamePath.Path_Hero, prefabName, HUB.GetHUB("炸弹").gameObject.transform, 0,
                GetBattleUI().GetPoolTR());
            heromodel.name = prefabName;
            CoBoomEffect();
            isBoom = true;
            sound = Music.PlayMusic("human_death");
        }
        else if (id == 1)
        {
            PhpManage.SetValueData("战斗没子弹");
            HUB.GetHUB("没子弹").SetActive(true);
            HUB.GetHUB("炸弹").SetActive(false);
            sound = Music.PlayMusic("Nobullet");
            CoNoFireEffect();
            isBoom = false;
        }
    }

    
    public new virtual void CoNoFireEffect()
    {
        GetBattleUI().CoNoFireEffect();
    }

    
    public new virtual void CoBoomEffect()
    {
        GetBattleUI().CoBoomEffect();
    }

    
    public override void Close()
    {
        // heromodel is unset after an out-of-ammo ending, so nothing is despawned in that case.
        if (heromodel)
            GTool.Despawner(heromodel);
        base.Close();
    }

    
    public virtual void Btn_FuHuo()
    {
        sound.Stop();
        // With too little gold, the shop opens as an upper popup and this panel stays open.
        if (GAMEDATA.GetGold() >= GameValue.GetFuHuoGold())
            coFuHuoED();
        else
            GetUI().IniPanel_UpPop("Panel_Shop");
    }

    
    public virtual void coFuHuoED()
    {
        PhpManage.SetValueData("点击复活");
        Music.Play_FuHuo();
        GameValue.AddFuHuoCiShu();
        if (isBoom)
            GetBattleUI().CoBoomEffectEnd();
        else
            GetBattleUI().CoNoFireEffectEnd();
        GetBattleUI().FuHuo();
        // Subtracts the cost captured in Open by adding its negative.
        GAMEDATA.AddGold(-1 * needgold);
        Close();
    }

    
    public new virtual void BayCB_YIJIE(string Str)
    {
        JSONNode jSONNode = null;
        jSONNode = JsonRead.JsonParse(Str);
        string str = jSONNode["result"].ToString();
        // Result "0" revives. "1" and "2" fall into an empty branch, and any other result is
        // ignored.
        if (str == "0")
            coFuHuoED();
        else if (str == "1" || str == "2")
        {
        }
    }

    
    public virtual void Btn_GameOver_Click()
    {
        // count persists for the panel's lifetime and is never reset, so the game ends on the
        // third click.
        count++;
        if (count > 2)
            Btn_GameOver();
    }

    
    public virtual void Btn_GameOver()
    {
        sound.Stop();
        if (isBoom)
            GetBattleUI().CoBoomEffectEnd();
        GetBattleUI().GAMEEND();
        Close();
    }

    
    public virtual BattleUI GetBattleUI()
    {
        return GetUI() as BattleUI;
    }

    
    public virtual void Update()
    {
        // Whole seconds since Open. For example, 2.7 s gives 2 and the label shows 3; at 5 the
        // game ends.
        usetime = (int) (Time.time - timesave);
        DaoJiShi.text = RuntimeServices.op_Addition(5 - usetime, string.Empty);
        if (usetime >= 5)
            Btn_GameOver();
    }
}
