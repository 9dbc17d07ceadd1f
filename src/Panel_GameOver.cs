/*
 * End-of-battle results panel. Open enables ads, wires the navigation and share buttons, shows a
 * promo gun on YIJIE builds, animates score and gold, derives the beaten percentage and a title
 * tier from the score, records a new best, awards gold and sets up double-gold purchasing for the
 * current platform. Purchase results from iOS events, the Android SDK or YIJIE all lead to AnyCB,
 * which hides the waiting mask, and a success sets the double-gold flag through Btn_BuyCB. Every
 * exit button asks BattleUI to move to another screen and then closes, and Close turns the ad
 * permission off again.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
using JSON;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Panel_GameOver : Panel
{
    public UILabel scoreui;

    public UILabel goldui;

    public int score;

    public int jibai;

    public int chenghao;

    public string sharelog;

    public GUILayoutOption W100;

    public GUILayoutOption H100;

    public Panel_GameOver()
    {
        W100 = GUILayout.MinWidth(100);
        H100 = GUILayout.MinHeight(100);
    }

    
    public override void Open()
    {
        float maxJibai = 99.8f;
        // Close turns this flag off again, so ads are allowed only while results are shown.
        GetMyAnySdk().SetCanShowIAD(true);
        if (!GAMEDATA.GetRemoveAtIAD())
            IDAManage.Show();
        EventDelegate.Add(HUB.GetHUB("鸟店").myUIButton.onClick, new EventDelegate.Callback(this.Btn_BirdShop));
        EventDelegate.Add(HUB.GetHUB("开始游戏").myUIButton.onClick, new EventDelegate.Callback(this.Btn_Restart));
        EventDelegate.Add(HUB.GetHUB("主菜单").myUIButton.onClick, new EventDelegate.Callback(this.Btn_Main));
        EventDelegate.Add(HUB.GetHUB("分享").myUIButton.onClick, new EventDelegate.Callback(this.Btn_FenXiang));
        EventDelegate.Add(HUB.GetHUB("ButtonGun").myUIButton.onClick, new EventDelegate.Callback(this.Btn_GunShop));
        EventDelegate.Add(HUB.GetHUB("提交分享").myUIButton.onClick, new EventDelegate.Callback(this.Btn_FenXiangTiJiao));
        EventDelegate.Add(HUB.GetHUB("ShareSDK").myUIButton.onClick, new EventDelegate.Callback(this.Btn_ShareMain));
        HUB.GetHUB("ShareSDK").SetActive(true);
        if (RuntimeServices.ToBool(GameValue.GetIsAndiord_YIJIE()))
            IADManage.ShowFull();
        DataGun dataGun = null;
        // The promo appears only on YIJIE builds when GetChuXiao is not -1 and that gun is not yet
        // owned. It then replaces the gun-shop button.
        if (RuntimeServices.ToBool(GameValue.GetIsAndiord_YIJIE()) && GameValue.GetChuXiao() != -1 &&
            !GAMEDATA.GetEquipIsOwn(GameValue.GetChuXiao()))
        {
            EventDelegate.Add(HUB.GetHUB("促销").myUIButton.onClick, new EventDelegate.Callback(this.Btn_ChuXiao));
            dataGun = null;
            dataGun = GAMEDATA.GetPlayerData().AllDataGun[GameValue.GetChuXiao()];
            HUB.GetHUB("促销").SetUISprite((string) dataGun.GetSpriteName());
            HUB.GetHUB("ButtonGun").SetActive(false);
            HUB.GetHUB("促销").gameObject.SetActive(true);
        }
        else
            HUB.GetHUB("促销").gameObject.SetActive(false);
        // On iOS the regular gun button is always shown and the promo is always hidden, which
        // overrides the branch above.
        if (RuntimeServices.ToBool(GameValue.GetIsIOS()))
        {
            HUB.GetHUB("ButtonGun").SetActive(true);
            HUB.GetHUB("促销").gameObject.SetActive(false);
        }
        score = GetBUI().GAME_Score;
        scoreui = HUB.GetHUB("分数").myUILabel;
        goldui = HUB.GetHUB("金币").myUILabel;
        SetScore(score);
        PhpManage.SetValueData("战斗结束", RuntimeServices.op_Addition(score, string.Empty));
        // Integer division. For example, score 12000 gives 12000 / 500 + 1 = 25, shown as "25%".
        jibai = score / 500 + 1;
        // Caps overflow through a truncating cast. For example, score 60000 gives 121, which
        // becomes (int)99.8 = 99.
        if (jibai > 100)
            jibai = (int) maxJibai;
        // A zero score would otherwise show 1%, so it is forced to 0.
        if (score == 0)
            jibai = 0;
        HUB.GetHUB("击败").SetUILabel(RuntimeServices.op_Addition(jibai, "%"));
        // Title tiers are inclusive at the top. For example, 1000 gives 1, 4000 gives 2, 4001
        // gives 3, and anything above 50000 gives 6. Negative scores also land in tier 1.
        if (score <= 1000)
            chenghao = 1;
        else if (score > 1000 && score <= 4000)
            chenghao = 2;
        else if (score > 4000 && score <= 8000)
            chenghao = 3;
        else if (score > 8000 && score <= 20000)
            chenghao = 4;
        else if (score > 20000 && score <= 50000)
            chenghao = 5;
        else if (score > 50000)
            chenghao = 6;
        string engstr = null;
        // Non-Chinese languages append "_E". For example, score 5000 selects chenhao_3 in Chinese
        // and chenhao_3_E otherwise.
        if (!GameLanguage.GetHanYu())
            engstr = "_E";
        HUB.GetHUB("称号").SetUISprite(RuntimeServices.op_Addition(RuntimeServices.op_Addition("chenhao_", chenghao), engstr));
        // Only a strictly higher score counts as new. Ties leave the stored best, the leaderboard
        // and achievements untouched.
        bool isnewscore = score > GAMEDATA.GetScore();
        if (isnewscore)
        {
            GAMEDATA.AddScore(score);
            GameCenter.Btn_SetScore(score);
            GameCenter.Btn_Achievement(score, 0);
        }
        HUB.GetHUB("HightScore").myUILabel.text = GAMEDATA.GetScore().ToString();
        HUB.GetHUB("新纪录").SetActive(isnewscore);
        // Integer division by the configured GetGoldScore, then doubled when double gold is owned.
        // For example, with a divisor of 100, a score of 2550 gives 25, or 50 when doubled.
        int gold = score / GameValue.GetGoldScore();
        if (GAMEDATA.GetDobuldGold())
            gold *= 2;
        SetGold(gold);
        GAMEDATA.AddGold(gold);
        gold = GAMEDATA.GetGold(gold);
        // This button is wired on every platform, but the lines below may hide it.
        EventDelegate.Add(HUB.GetHUB("ButtonDouble").myUIButton.onClick, new EventDelegate.Callback(this.Btn_ButtonDouble));
        if (RuntimeServices.ToBool(GameValue.GetIsIOS()))
            IniIOSPay();
        if (RuntimeServices.ToBool(GameValue.GetIsAndiord()))
            IniAndriod();
        // On Android and YIJIE builds the double-gold button disappears once it is owned. On iOS
        // it is hidden regardless.
        if (GAMEDATA.GetDobuldGold())
            if (RuntimeServices.ToBool(GameValue.GetIsAndiord()) || RuntimeServices.ToBool(GameValue.GetIsAndiord_YIJIE()))
                HUB.GetHUB("ButtonDouble").myUIButton.gameObject.SetActive(false);
        if (RuntimeServices.ToBool(GameValue.GetIsIOS()))
            HUB.GetHUB("ButtonDouble").myUIButton.gameObject.SetActive(false);
    }

    
    /// <summary>
    /// Shows the submit button only when the entered code matches the 兑换码 value in the shop JSON.
    /// </summary>
    public new virtual void OnChangeLab()
    {
        HUB.GetHUB("提交分享").SetActive(HUB.GetHUB("验证码").myUILabel.text ==
                                     GameJson.GetJson_Shop()["兑换码"].ToString());
    }

    
    /// <summary>
    /// Builds the share text from score and chenghao. A chenghao outside 1–6, such as 0 before Open
    /// runs, adds no title phrase.
    /// </summary>
    public new virtual string GetShareLAB()
    {
        string sharecontent = RuntimeServices.op_Addition(RuntimeServices.op_Addition("我在【猎龙高手】中拿下", score), "分获得了");
        switch (chenghao)
        {
            case 1:
            {
                sharecontent = RuntimeServices.op_Addition(sharecontent, "【冒牌猎手】的称号，感觉自己萌萌哒");
                break;
            }
            case 2:
            {
                sharecontent = RuntimeServices.op_Addition(sharecontent, "【猎龙新兵】的称号，我的大拇指早已饥渴难耐");
                break;
            }
            case 3:
            {
                sharecontent = RuntimeServices.op_Addition(sharecontent, "【猎龙精英】的称号，从此朋友圈无敌手呀");
                break;
            }
            case 4:
            {
                sharecontent = RuntimeServices.op_Addition(sharecontent, "【猎龙奇兵】的称号，眯着眼睛破纪录~");
                break;
            }
            case 5:
            {
                sharecontent = RuntimeServices.op_Addition(sharecontent, "【猎龙高手】的称号，高手的寂寞呀呀呀~");
                break;
            }
            case 6:
            {
                sharecontent = RuntimeServices.op_Addition(sharecontent, "【猎龙冠军】的称号，还有谁？还有谁！");
                break;
            }
        }
        sharecontent = RuntimeServices.op_Addition(sharecontent, "----一个关于维京抠脚大汉保卫家园抵御小龙的游戏！一起来加入抠脚大汉的队伍吧！！");
        sharecontent = RuntimeServices.op_Addition(sharecontent, RuntimeServices.op_Addition("传送门地址>>", GameValue.GetDownURL()));
        return sharecontent;
    }

    
    /// <summary>
    /// Sends content built from GetShareLAB to the share view, then registers Btn_ShareCB to handle
    /// the result.
    /// </summary>
    public virtual void Btn_ShareMain()
    {
        Hashtable data = null;
        string imageUrl = "http://203.0.113.10/Game/Game/LieLingGaoShou/IOS/Share/Share.png";
        string laststr = GetShareLAB();
        data = MyShare.GetContent(laststr, imageUrl, "推荐一款很好玩的单机游戏i~", "测试描述", string.Empty);
        MyShare.GetThis().SendToShareView(data);
        MyShare.GetThis().SetShareResultHandler(new ActionCallable(this.Btn_ShareCB));
    }

    
    public new virtual void Btn_ShareCB()
    {
        // sharelog only accumulates one line per successful share. Nothing here reads it.
        sharelog = RuntimeServices.op_Addition(sharelog, RuntimeServices.op_Addition("分享成功", "\n\r"));
    }

    
    public virtual void Btn_FenXiang()
    {
        // Toggles the share group based on its current active state.
        HUB.GetHUB("分享").SetActive(!HUB.GetHUB("分享").gameObject.active);
    }

    
    /// <summary>
    /// Hides the share button and group so they cannot be used again on this panel, shows
    /// FenXiangAdd and grants the 兑换金币 amount from the shop JSON.
    /// </summary>
    public virtual void Btn_FenXiangTiJiao()
    {
        HUB.GetHUB("分享").myUIButton.gameObject.SetActive(false);
        HUB.GetHUB("分享").SetActive(false);
        HUB.GetHUB("FenXiangAdd").SetActive(true);
        GAMEDATA.AddGold(GameJson.GetJson_Shop()["兑换金币"].AsInt);
    }

    
    /// <summary>
    /// Listeners are added only when the store has items or GetPlayInPC is true. Otherwise the
    /// double button is made unclickable by disabling its collider and gets the diban_13 sprite.
    /// </summary>
    public virtual void IniIOSPay()
    {
        if (Shop.GetItemNum() > 0 || GameValue.GetPlayInPC())
        {
            Shop.BuyCB = new IntCallable(this.Btn_BuyCB);
            IOSInAppPurchaseManager.instance.addEventListener("product_bought", this.onProductBought);
            IOSInAppPurchaseManager.instance.addEventListener("transaction_failed", this.onTransactionFailed);
            IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_failed", this.onRestoreTransactionFailed);
            IOSInAppPurchaseManager.instance.addEventListener("verification_response", this.onVerificationResponce);
            IOSInAppPurchaseManager.instance.addEventListener("store_kit_initialized", this.OnStoreKitInited);
            IOSInAppPurchaseManager.instance.addEventListener("store_kit_init_failed", this.OnStoreKitInitFailed);
        }
        else
        {
            HUB.GetHUB("ButtonDouble").boxcollider.enabled = false;
            HUB.GetHUB("ButtonDouble").SetUISprite("diban_13");
        }
    }

    
    public virtual void IniAndriod()
    {
        GetMyAnySdk().SetPayCB(new StringStringCallable(this.PayCB));
    }

    
    /// <summary>
    /// Every store event, success or failure, only clears the waiting mask through AnyCB. The
    /// reward itself comes from Shop.BuyCB.
    /// </summary>
    public virtual void onProductBought(CEvent e)
    {
        AnyCB();
    }

    
    public virtual void onTransactionFailed(CEvent e)
    {
        AnyCB();
    }

    
    public virtual void onRestoreTransactionFailed(CEvent e)
    {
        AnyCB();
    }

    
    public virtual void onVerificationResponce(CEvent e)
    {
        AnyCB();
    }

    
    public virtual void OnStoreKitInited(CEvent e)
    {
        AnyCB();
    }

    
    public virtual void OnStoreKitInitFailed(CEvent e)
    {
        AnyCB();
    }

    
    public virtual void OnGUI()
    {
    }

    
    public new virtual void BayCB_YIJIEChuXiao(string Str)
    {
        JSONNode jSONNode = null;
        jSONNode = JsonRead.JsonParse(Str);
        string str = jSONNode["result"].ToString();
        // Result "0" grants the promo gun. "1" and "2" reach an empty branch, and other results
        // are ignored.
        if (str == "0")
            Btn_BuyCBChuXiao();
        else if (str == "1" || str == "2")
        {
        }
    }

    
    public new virtual void Btn_BuyCBChuXiao()
    {
        DataGun dataGun = null;
        // Reads the same GetChuXiao index that Open used, so the gun bought matches the one
        // advertised.
        dataGun = GAMEDATA.GetPlayerData().AllDataGun[GameValue.GetChuXiao()];
        HUB.GetHUB("促销").gameObject.SetActive(false);
        GAMEDATA.BuyGun(dataGun);
        PhpManage.SetValueData("购买促销枪", GameValue.GetChuXiao().ToString());
    }

    
    public new virtual void Btn_ChuXiao()
    {
        DataGun dataGun = null;
        dataGun = GAMEDATA.GetPlayerData().AllDataGun[GameValue.GetChuXiao()];
        YiJiePay.GetYiJiePay().SetPayCB(new StringCallable(this.BayCB_YIJIEChuXiao));
        // The pay request uses the promo identifier stored on the gun. BayCB_YIJIEChuXiao,
        // registered just before, handles the result.
        YiJiePay.GetYiJiePay().Pay((string) dataGun.GetChuXiao());
    }

    
    public virtual void SetScore(int value)
    {
        Music.PlayMusic("score");
        // Scores above 100 count up in a fixed 1 second. At 100 or below, iTween's speed of 50
        // sets the pace instead.
        if (value > 100)
            iTween.ValueTo(gameObject,
                iTween.Hash("from", 0, "to", value, "time", 1, "easetype", iTween.EaseType.linear, "onupdate",
                    "UpdateScore"));
        else
            iTween.ValueTo(gameObject,
                iTween.Hash("from", 0, "to", value, "speed", 50, "easetype", iTween.EaseType.linear, "onupdate",
                    "UpdateScore"));
    }

    
    /// <summary>
    /// Called by name through iTween's onupdate with each interpolated value.
    /// </summary>
    public new virtual void UpdateScore(int value)
    {
        scoreui.text = value.ToString();
    }

    
    public new virtual void SetGold(int value)
    {
        iTween.ValueTo(gameObject,
            iTween.Hash("from", 0, "to", value, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate",
                "UpdateGold"));
    }

    
    public new virtual void UpdateGold(int value)
    {
        goldui.text = value.ToString();
    }

    
    /// <summary>
    /// Each platform check stands alone. iOS shows the waiting mask and restores the purchase if
    /// double gold is already owned, otherwise buys Gold_7. Android calls Pay(6, 6). YIJIE pays
    /// item 5 and handles the result in BayCB_YIJIE.
    /// </summary>
    public virtual void Btn_ButtonDouble()
    {
        if (RuntimeServices.ToBool(GameValue.GetIsIOS()))
        {
            HUB.GetHUB("等待购买遮罩").SetActive(true);
            if (GAMEDATA.GetDobuldGold())
                Shop.RestorePurshases();
            else
                Shop.buyItem(Shop.Gold_7);
        }
        if (RuntimeServices.ToBool(GameValue.GetIsAndiord()))
            GetMyAnySdk().Pay(6, 6);
        if (RuntimeServices.ToBool(GameValue.GetIsAndiord_YIJIE()))
        {
            YiJiePay.GetYiJiePay().SetPayCB(new StringCallable(this.BayCB_YIJIE));
            YiJiePay.GetYiJiePay().Pay(5);
        }
    }

    
    public new virtual void BayCB_YIJIE(string Str)
    {
        JSONNode jSONNode = null;
        jSONNode = JsonRead.JsonParse(Str);
        string str = jSONNode["result"].ToString();
        // Result "0" grants double gold. "1" and "2" reach an empty branch, and other results are
        // ignored.
        if (str == "0")
            Btn_BuyCB(0);
        else if (str == "1" || str == "2")
        {
        }
    }

    
    public new virtual void PayCB(string code, string msg)
    {
        string text = code;
        // Only code "0" grants double gold. The waiting mask is cleared for any code.
        if (text == "0")
            Btn_BuyCB(0);
        AnyCB();
    }

    
    /// <summary>
    /// id is ignored. The flag doubles gold from the next Open onward; the gold already awarded
    /// this time is unchanged.
    /// </summary>
    public new virtual void Btn_BuyCB(int id)
    {
        GAMEDATA.SetDobuleGold();
    }

    
    public new virtual void AnyCB()
    {
        HUB.GetHUB("等待购买遮罩").SetActive(false);
    }

    
    public virtual void Btn_GunShop()
    {
        Music.Play_BtnClick();
        GetBUI().ToGunShop();
        Close();
    }

    
    public virtual void Btn_BirdShop()
    {
        Music.Play_BtnClick();
        GetBUI().ToBirdShop();
        Close();
    }

    
    public virtual void Btn_Restart()
    {
        Music.Play_StartFight();
        GetBUI().ToGameStart();
        Close();
    }

    
    public virtual void Btn_Main()
    {
        Music.Play_BtnClick();
        GetBUI().ToGameMain();
        Close();
    }

    
    public override void Close()
    {
        // Reverses the ad permission set at the start of Open.
        GetMyAnySdk().SetCanShowIAD(false);
        base.Close();
    }

    
    public virtual BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }
}
