/*
 * The shop panel wires seven buy buttons and a back button when it opens, picks a payment platform
 * from GameValue, and sends each purchase index 0–6 to that platform's purchase call. iOS goes
 * through Shop.buyItem or Shop.RestorePurshases and shows a waiting mask, which any store event
 * clears. Android goes through the panel's AnySdk Pay with an amount, and YiJie goes through
 * YiJiePay. Success results from all three end in Btn_BuyCB, which grants gold or a one-off
 * upgrade based on PingTai and the index stored in BayID or PayID. PingTai is set only in Open, so
 * Open must run before any purchase or callback.
 */
using System;
using JSON;
using UnityEngine;

[Serializable]
public class Panel_Shop : Panel
{
    /// <summary>
    /// Payment path selector. Null is the default and matches no case in Buy or Btn_BuyCB, so until
    /// Open sets a platform a purchase only plays the sound, logs and sends analytics.
    /// </summary>
    [Serializable]
    public enum pintai
    {
        Null,
        IOS,
        Android,
        Android_YiJie
    }

    public bool BuyInPC;

    public GUILog log;

    /// <summary>
    /// Assigned only in Open; Buy and Btn_BuyCB switch on it to choose both the payment call and
    /// the reward table.
    /// </summary>
    public Panel_Shop.pintai PingTai;

    /// <summary>
    /// Stays -1 until IniIOS finds a non-empty product list or PC play, then holds Shop's item
    /// count.
    /// </summary>
    public int ShopItemNum;

    /// <summary>
    /// Index of the last pressed buy button. BayCB_YIJIE credits this index because it reads only
    /// the result field from the callback; for YiJie, Buy rewrites index 6 to 5.
    /// </summary>
    public int BayID;

    /// <summary>
    /// Index remembered by coPay before an Android payment, so that PayCB can credit the same item
    /// when the result arrives.
    /// </summary>
    public int PayID;

    public Panel_Shop()
        : base()
    {
        this.log = new GUILog();
        this.ShopItemNum = -1;
    }

    public override void Open()
    {
        this.log.AddLog(" 打开商店界面");
        // Buttons map to fixed indices: "6"→0, "12"→1, "25"→2, "40"→3, "50"→4, no_ads→5,
        // double_coins→6.
        EventDelegate.Add(HUB.GetHUB("6").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy1));
        EventDelegate.Add(HUB.GetHUB("12").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy2));
        EventDelegate.Add(HUB.GetHUB("25").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy3));
        EventDelegate.Add(HUB.GetHUB("40").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy4));
        EventDelegate.Add(HUB.GetHUB("50").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy5));
        HUB.GetHUB("no_ads").SetActive(GameValue.GetIAD());
        EventDelegate.Add(HUB.GetHUB("no_ads").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy6));
        EventDelegate.Add(HUB.GetHUB("double_coins").myUIButton.onClick, new EventDelegate.Callback(Btn_Buy7));
        EventDelegate.Add(HUB.GetHUB("返回").myUIButton.onClick, new EventDelegate.Callback(Close));
        // The three platform checks are separate ifs, so if more than one were true, the PingTai
        // from the later block would be kept.
        if (GameValue.GetIsIOS())
        {
            this.log.AddLog("当前平台是苹果");
            this.IniIOS();
            this.PingTai = Panel_Shop.pintai.IOS;
            // On iOS, SetIAD always hides no_ads, overriding the GetIAD visibility set above.
            this.SetIAD();
        }

        if (GameValue.GetIsAndiord())
        {
            this.IniAndiord();
            this.PingTai = Panel_Shop.pintai.Android;
        }

        if (GameValue.GetIsAndiord_YIJIE())
        {
            YiJiePay.GetYiJiePay().SetPayCB(new CompilerGenerated.StringCallable(this.BayCB_YIJIE));
            this.PingTai = Panel_Shop.pintai.Android_YiJie;
            // The first five entries of the "商品" array fill the five button labels with their "金币"
            // field and Gold_1..Gold_5 with their "人民币" field; the array needs at least five
            // entries or the indexing fails.
            JSONNode products = GameJson.GetJson_Shop()["商品"];
            HUB.GetHUB("6").SetUILabel((string)products[0]["金币"]);
            HUB.GetHUB("12").SetUILabel((string)products[1]["金币"]);
            HUB.GetHUB("25").SetUILabel((string)products[2]["金币"]);
            HUB.GetHUB("40").SetUILabel((string)products[3]["金币"]);
            HUB.GetHUB("50").SetUILabel((string)products[4]["金币"]);
            HUB.GetHUB("Gold_1").SetUILabel((string)products[0]["人民币"]);
            HUB.GetHUB("Gold_2").SetUILabel((string)products[1]["人民币"]);
            HUB.GetHUB("Gold_3").SetUILabel((string)products[2]["人民币"]);
            HUB.GetHUB("Gold_4").SetUILabel((string)products[3]["人民币"]);
            HUB.GetHUB("Gold_5").SetUILabel((string)products[4]["人民币"]);
        }

        // Pairs with Show_Pop in Close.
        GetUI().Hide_Pop();
        // Runs last, so its double_coins visibility is the final one.
        this.SetDoubleActioon();
    }

    /// <summary>
    /// Routes AnySdk payment results to PayCB.
    /// </summary>
    public virtual void IniAndiord()
    {
        ((Panel)this).GetMyAnySdk().SetPayCB(new CompilerGenerated.StringStringCallable(this.PayCB));
    }

    /// <summary>
    /// The store counts as ready when Shop reports at least one product or the game runs in PC
    /// mode. Only then are the success marker shown, Shop.BuyCB pointed at Btn_BuyCB, the waiting
    /// mask cleared and the store listeners attached. Otherwise only the failure marker changes,
    /// and no purchase callback is registered.
    /// </summary>
    public virtual void IniIOS()
    {
        this.log.AddLog("准备初始化苹果：商品列表数量" + Shop.GetItemNum());
        if (Shop.GetItemNum() > 0 || GameValue.GetPlayInPC())
        {
            this.ShopItemNum = Shop.GetItemNum();
            ((Panel)this).HUB.GetHUB("商店初始化成功").SetActive(true);
            ((Panel)this).HUB.GetHUB("商店初始化失败").SetActive(false);
            Shop.BuyCB = new CompilerGenerated.IntCallable(this.Btn_BuyCB);
            ((Panel)this).HUB.GetHUB("等待").SetActive(false);
            // All six store events, failures included, just call AnyCB; gold is credited only
            // through Shop.BuyCB.
            IOSInAppPurchaseManager.instance.addEventListener("product_bought", new DataEventHandlerFunction(this.onProductBought));
            IOSInAppPurchaseManager.instance.addEventListener("transaction_failed", new DataEventHandlerFunction(this.onTransactionFailed));
            IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_failed", new DataEventHandlerFunction(this.onRestoreTransactionFailed));
            IOSInAppPurchaseManager.instance.addEventListener("verification_response", new DataEventHandlerFunction(this.onVerificationResponce));
            IOSInAppPurchaseManager.instance.addEventListener("store_kit_initialized", new DataEventHandlerFunction(this.OnStoreKitInited));
            IOSInAppPurchaseManager.instance.addEventListener("store_kit_init_failed", new DataEventHandlerFunction(this.OnStoreKitInitFailed));
        }
        else
        {
            ((Panel)this).HUB.GetHUB("商店初始化成功").SetActive(false);
            ((Panel)this).HUB.GetHUB("商店初始化失败").SetActive(true);
        }
    }

    /// <summary>
    /// Restores the popup that Open hid, then closes the panel.
    /// </summary>
    public override void Close()
    {
        GetUI().Show_Pop();
        Music.Play_BtnClick();
        base.Close();
    }

    /// <summary>
    /// Like the other five store handlers, this one logs and hides the waiting mask; it grants
    /// nothing itself.
    /// </summary>
    public virtual void onProductBought(CEvent e)
    {
        this.log.AddLog("调用了:onProductBought");
        this.AnyCB();
    }

    public virtual void onTransactionFailed(CEvent e)
    {
        this.log.AddLog("调用了:onTransactionFailed");
        this.AnyCB();
    }

    public virtual void onRestoreTransactionFailed(CEvent e)
    {
        this.log.AddLog("调用了:onRestoreTransactionFailed");
        this.AnyCB();
    }

    public virtual void onVerificationResponce(CEvent e)
    {
        this.log.AddLog("调用了:onVerificationResponce");
        this.AnyCB();
    }

    public virtual void OnStoreKitInited(CEvent e)
    {
        this.log.AddLog("调用了:OnStoreKitInited");
        this.AnyCB();
    }

    public virtual void OnStoreKitInitFailed(CEvent e)
    {
        this.log.AddLog("调用了:OnStoreKitInitFailed");
        this.AnyCB();
    }

    /// <summary>
    /// Null when the current UI is not a BattleUI.
    /// </summary>
    public virtual BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }

    public virtual void Btn_Buy1()
    {
        this.Buy(0);
    }

    public virtual void Btn_Buy2()
    {
        this.Buy(1);
    }

    public virtual void Btn_Buy3()
    {
        this.Buy(2);
    }

    public virtual void Btn_Buy4()
    {
        this.Buy(3);
    }

    public virtual void Btn_Buy5()
    {
        this.Buy(4);
    }

    public virtual void Btn_Buy6()
    {
        this.Buy(5);
    }

    public virtual void Btn_Buy7()
    {
        this.Buy(6);
    }

    public virtual void OnGUI()
    {
    }

    /// <summary>
    /// Sends analytics key "购买金币" plus id+1 (id 2 sends "购买金币3"), stores id in BayID, then
    /// dispatches by platform.
    /// </summary>
    public virtual void Buy(int id)
    {
        Music.Play_BuyGold();
        PhpManage.SetValueData("购买金币" + (id + 1));
        this.log.AddLog("按下了" + id + "准备购买");
        this.log.AddLog("显示遮罩");
        this.BayID = id;
        switch (this.PingTai)
        {
            // The waiting mask goes up before the Shop call and is cleared by any store event or
            // by Btn_BuyCB.
            case Panel_Shop.pintai.IOS:
                {
                    ((Panel)this).HUB.GetHUB("等待").SetActive(true);
                    switch (id)
                    {
                        case 0:
                            Shop.buyItem(Shop.Gold_1);
                            break;
                        case 1:
                            Shop.buyItem(Shop.Gold_2);
                            break;
                        case 2:
                            Shop.buyItem(Shop.Gold_3);
                            break;
                        case 3:
                            Shop.buyItem(Shop.Gold_4);
                            break;
                        case 4:
                            Shop.buyItem(Shop.Gold_5);
                            break;
                        // For the two one-off upgrades (ids 5 and 6), if the flag is already owned
                        // the button restores purchases instead of buying again.
                        case 5:
                            if (GAMEDATA.GetRemoveAtIAD())
                                Shop.RestorePurshases();
                            else
                                Shop.buyItem(Shop.Gold_6);
                            break;
                        case 6:
                            if (GAMEDATA.GetDobuldGold())
                                Shop.RestorePurshases();
                            else
                                Shop.buyItem(Shop.Gold_7);
                            break;
                    }
                    break;
                }
            // Android passes an amount with the id: 6, 12, 25, 40 and 50 for ids 0–4, 12 for id 5
            // and 6 for id 6; coPay stores the id in PayID.
            case Panel_Shop.pintai.Android:
                switch (id)
                {
                    case 0:
                        ((Panel_Shop)this).coPay((float)6, id);
                        return;
                    case 1:
                        ((Panel_Shop)this).coPay((float)12, id);
                        return;
                    case 2:
                        ((Panel_Shop)this).coPay((float)25, id);
                        return;
                    case 3:
                        ((Panel_Shop)this).coPay((float)40, id);
                        return;
                    case 4:
                        ((Panel_Shop)this).coPay((float)50, id);
                        return;
                    case 5:
                        ((Panel_Shop)this).coPay((float)12, id);
                        return;
                    case 6:
                        ((Panel_Shop)this).coPay((float)6, id);
                        break;
                }
                break;
            // Ids 0–5 go to YiJie unchanged. Id 6 is sent as 5 and BayID becomes 5, so a
            // successful callback reaches case 5 (double gold) in Btn_BuyCB.
            case Panel_Shop.pintai.Android_YiJie:
                switch (id)
                {
                    case 0:
                        ((Panel_Shop)this).coPay_YiJie(id);
                        return;
                    case 1:
                        ((Panel_Shop)this).coPay_YiJie(id);
                        return;
                    case 2:
                        ((Panel_Shop)this).coPay_YiJie(id);
                        return;
                    case 3:
                        ((Panel_Shop)this).coPay_YiJie(id);
                        return;
                    case 4:
                        ((Panel_Shop)this).coPay_YiJie(id);
                        return;
                    case 5:
                        ((Panel_Shop)this).coPay_YiJie(id);
                        return;
                    case 6:
                        ((Panel_Shop)this).coPay_YiJie(5);
                        this.BayID = 5;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Parses the callback JSON and credits BayID only when the "result" field reads "0"; any other
    /// result grants nothing.
    /// </summary>
    public virtual void BayCB_YIJIE(string Str)
    {
        JSONNode jSONNode = null;
        jSONNode = JsonRead.JsonParse(Str);
        this.log.AddLog("本地确认购买" + Str);
        string text = jSONNode["result"].ToString();
        if (text == "0")
            ((Panel_Shop)this).Btn_BuyCB(this.BayID);
    }

    public virtual void coPay_YiJie(int id)
    {
        YiJiePay.GetYiJiePay().Pay(id);
    }

    /// <summary>
    /// Only hides the waiting mask; every store event and the end of Btn_BuyCB call it.
    /// </summary>
    public virtual void AnyCB()
    {
        this.log.AddLog("隐藏遮罩");
        ((Panel)this).HUB.GetHUB("等待").SetActive(false);
    }

    /// <summary>
    /// Sends success analytics "购买金币成功" plus id+1, then grants by platform. iOS ids 0–4 add 10000,
    /// 35000, 100000, 250000 and 700000 gold, 5 removes ads and 6 sets double gold. YiJie ids 0–4
    /// add 2000, 10000, 20000, 40000 and 60000, and 5 sets double gold; a YiJie id 2 adds 20000.
    /// Android has no case here, so for it only logging, analytics and AnyCB run.
    /// </summary>
    public virtual void Btn_BuyCB(int id)
    {
        this.log.AddLog("购买成功ID:" + id);
        PhpManage.SetValueData("购买金币成功" + (id + 1));
        switch (this.PingTai)
        {
            case Panel_Shop.pintai.IOS:
                switch (id)
                {
                    case 0:
                        GAMEDATA.AddGold(10000);
                        break;
                    case 1:
                        GAMEDATA.AddGold(35000);
                        break;
                    case 2:
                        GAMEDATA.AddGold(100000);
                        break;
                    case 3:
                        GAMEDATA.AddGold(250000);
                        break;
                    case 4:
                        GAMEDATA.AddGold(700000);
                        break;
                    case 5:
                        ((Panel_Shop)this).BUY_RemoveIAD();
                        break;
                    case 6:
                        ((Panel_Shop)this).BUY_DoubleGold();
                        break;
                }
                break;
            case Panel_Shop.pintai.Android_YiJie:
                switch (id)
                {
                    case 0:
                        GAMEDATA.AddGold(2000);
                        break;
                    case 1:
                        GAMEDATA.AddGold(10000);
                        break;
                    case 2:
                        GAMEDATA.AddGold(20000);
                        break;
                    case 3:
                        GAMEDATA.AddGold(40000);
                        break;
                    case 4:
                        GAMEDATA.AddGold(60000);
                        break;
                    case 5:
                        ((Panel_Shop)this).BUY_DoubleGold();
                        break;
                }
                break;
        }
        this.AnyCB();
    }

    /// <summary>
    /// Code "0" credits PayID; the mask is hidden whatever the code.
    /// </summary>
    public virtual void PayCB(string code, string msg)
    {
        string text = code;
        if (text == "0")
        {
            this.Btn_BuyCB(this.PayID);
        }
        this.AnyCB();
    }

    public virtual void coPay(float value, int id)
    {
        this.PayID = id;
        ((Panel)this).GetMyAnySdk().Pay(value, id);
    }

    /// <summary>
    /// On Android or YiJie, double_coins shows only while double gold is not owned; on iOS it is
    /// always hidden. On any other platform it is left unchanged.
    /// </summary>
    public virtual void SetDoubleActioon()
    {
        bool active = default(bool);
        active = !GAMEDATA.GetDobuldGold();
        if (GameValue.GetIsAndiord() || GameValue.GetIsAndiord_YIJIE())
            ((Panel)this).HUB.GetHUB("double_coins").SetActive(active);
        if (GameValue.GetIsIOS())
            ((Panel)this).HUB.GetHUB("double_coins").SetActive(false);
    }

    /// <summary>
    /// Same rule as SetDoubleActioon, applied to no_ads with the remove-ads flag.
    /// </summary>
    public virtual void SetIAD()
    {
        bool active = default(bool);
        active = !GAMEDATA.GetRemoveAtIAD();
        if (GameValue.GetIsAndiord() || GameValue.GetIsAndiord_YIJIE())
            ((Panel)this).HUB.GetHUB("no_ads").SetActive(active);
        if (GameValue.GetIsIOS())
            ((Panel)this).HUB.GetHUB("no_ads").SetActive(false);
    }

    /// <summary>
    /// Sets the flag first, so the refresh that follows hides the button.
    /// </summary>
    public virtual void BUY_DoubleGold()
    {
        GAMEDATA.SetDobuleGold();
        this.SetDoubleActioon();
    }

    public virtual void BUY_RemoveIAD()
    {
        GAMEDATA.SetRemoveAtIAD();
        this.SetIAD();
    }
}
