/*
 * Popup that confirms a gold purchase. SetData records the price and a callback and checks whether
 * the player can afford it. Btn_Yes deducts the gold and runs the callback when there is enough;
 * otherwise it starts an iOS purchase of one of two gold packs, chosen by the shortfall. Open
 * sends every store event to AnyCB, which hides the waiting mask and stops the animated label, and
 * points Shop.BuyCB at Btn_BuyCB, which credits the pack. While waiting, Update animates "Connect
 * the store" dots once per second.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Panel_ShopBuyPop : Panel
{
    /// <summary>
    /// Set only by the DataBird overload of SetData.
    /// </summary>
    public DataBird dataBird;

    public GameObject SellObj;

    public int gold;

    /// <summary>
    /// Called with no arguments, only after the gold has been deducted.
    /// </summary>
    public ICallable buyCB;

    public bool canBuy;

    /// <summary>
    /// Shortfall, set only by the DataBird overload when gold is short; otherwise it keeps its
    /// prior value (0 at first), and BtnBuy then picks Gold_1.
    /// </summary>
    public int needgold;

    /// <summary>
    /// True while waiting for the store; Update animates the label only while it is set.
    /// </summary>
    public bool StartCennect;

    public UILabel uilabel;

    public int diannum;

    /// <summary>
    /// Time.time of the last label refresh.
    /// </summary>
    public float timesave;

    public override void Open()
    {
        EventDelegate.Add(HUB.GetHUB("Btn_No").myUIButton.onClick, new EventDelegate.Callback(Btn_No));
        EventDelegate.Add(HUB.GetHUB("Btn_Yes").myUIButton.onClick, new EventDelegate.Callback(Btn_Yes));
        this.uilabel = HUB.GetHUB("等待购买遮罩").myUILabel;
        IOSInAppPurchaseManager.instance.addEventListener("product_bought", new DataEventHandlerFunction(this.onProductBought));
        IOSInAppPurchaseManager.instance.addEventListener("transaction_failed", new DataEventHandlerFunction(this.onTransactionFailed));
        IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_failed", new DataEventHandlerFunction(this.onRestoreTransactionFailed));
        IOSInAppPurchaseManager.instance.addEventListener("verification_response", new DataEventHandlerFunction(this.onVerificationResponce));
        IOSInAppPurchaseManager.instance.addEventListener("store_kit_initialized", new DataEventHandlerFunction(this.OnStoreKitInited));
        IOSInAppPurchaseManager.instance.addEventListener("store_kit_init_failed", new DataEventHandlerFunction(this.OnStoreKitInitFailed));
        // Shop.BuyCB is also assigned in Panel_Shop.IniIOS, so whichever assignment ran last
        // receives purchase results.
        Shop.BuyCB = new CompilerGenerated.IntCallable(this.Btn_BuyCB);
    }

    public virtual void SetData(DataBird _dataBird, ICallable _buyCB)
    {
        this.buyCB = _buyCB;
        this.dataBird = _dataBird;
        this.gold = this.dataBird.GetSell();
        // Price 3000 with 2500 gold gives canBuy false and needgold 500.
        this.canBuy = this.gold <= GAMEDATA.GetGold();
        HUB.GetHUB("enough").SetActive(this.canBuy);
        HUB.GetHUB("no_enough").SetActive(!this.canBuy);
        if (!this.canBuy)
        {
            this.needgold = this.gold - GAMEDATA.GetGold();
            // A shortfall over 10000 offers the second pack's text, otherwise the first; BtnBuy
            // applies the same threshold, so a needgold of 12000 buys Gold_2.
            if (this.needgold > 10000)
                HUB.GetHUB("现金价格").SetUILabel("你没有足够的钱,是否花费12元购买35000金币？");
            else
                HUB.GetHUB("现金价格").SetUILabel("你没有足够的钱,是否花费6元购买10000金币？");
            ((LanguageLab)HUB.GetHUB("现金价格").myUILabel.GetComponent(typeof(LanguageLab))).Set();
        }
        HUB.GetHUB("价格").SetUILabel(this.gold);
        // The bird model is spawned under ModelTR, with its animation disabled and its Buff
        // hidden.
        this.SellObj = GTool.addChild(GamePath.Path_Dragon, (string)this.dataBird.GetSpriteName(), HUB.GetHUB("ModelTR").gameObject.transform, 0f, this.GetBUI().GetPoolTR()).gameObject;
        Animation animation = (Animation)this.SellObj.transform.Find("Ani/GameObject").GetComponent(typeof(Animation));
        animation.enabled = false;
        this.SellObj.transform.Find("Buff").gameObject.SetActive(false);
    }

    /// <summary>
    /// Reuses an existing object and moves it under ModelTR. It does no affordability check, so
    /// canBuy and needgold keep their previous values.
    /// </summary>
    public virtual void SetData(int _gold, GameObject obj, ICallable _buyCB)
    {
        this.buyCB = _buyCB;
        this.gold = _gold;
        this.SellObj = obj;
        GTool.RT(this.SellObj.transform, HUB.GetHUB("ModelTR").gameObject.transform);
    }

    public override void Close()
    {
        Music.Play_BtnClick();
        base.Close();
    }

    public virtual void Btn_No()
    {
        this.Close();
    }

    /// <summary>
    /// Gold is checked again when the button is pressed rather than read from canBuy; the popup
    /// closes before the callback runs.
    /// </summary>
    public virtual void Btn_Yes()
    {
        Music.Play_BtnClick();
        if (GAMEDATA.GetGold() >= this.gold)
        {
            GAMEDATA.AddGold(this.gold * -1);
            this.Close();
            if (this.buyCB != null)
                this.buyCB.Call(new object[0]);
        }
        else
        {
            this.BtnBuy();
        }
    }

    public virtual BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }

    public virtual void onProductBought(CEvent e)
    {
        this.AnyCB();
    }

    public virtual void onTransactionFailed(CEvent e)
    {
        this.AnyCB();
    }

    public virtual void onRestoreTransactionFailed(CEvent e)
    {
        this.AnyCB();
    }

    public virtual void onVerificationResponce(CEvent e)
    {
        this.AnyCB();
    }

    public virtual void OnStoreKitInited(CEvent e)
    {
        this.AnyCB();
    }

    public virtual void OnStoreKitInitFailed(CEvent e)
    {
        this.AnyCB();
    }

    /// <summary>
    /// Raises the waiting flag and mask, then buys the pack that the shortfall selects.
    /// </summary>
    public virtual void BtnBuy()
    {
        this.StartCennect = true;
        ((Panel)this).HUB.GetHUB("等待购买遮罩").SetActive(true);
        if (this.needgold > 10000)
            Shop.buyItem(Shop.Gold_2);
        else
            Shop.buyItem(Shop.Gold_1);
    }

    /// <summary>
    /// Refreshes the label only when more than one second has passed since the last refresh.
    /// </summary>
    public virtual void Update()
    {
        if (this.uilabel != null && this.StartCennect && !(Time.time - this.timesave <= 1))
        {
            this.timesave = Time.time;
            this.uilabel.text = "Connect the store" + this.GetDian();
        }
    }

    /// <summary>
    /// The counter increments before it is read, so from 0 the sequence runs "..", "...", ".",
    /// "..", and so on.
    /// </summary>
    public virtual string GetDian()
    {
        string text = null;
        this.diannum = this.diannum + 1;
        if (this.diannum > 2)
            this.diannum = 0;
        int i = diannum;
        if (i != 0)
        {
            if (i != 1)
            {
                if (i == 2)
                    text = "...";
            }
            else
                text = "..";
        }
        else
            text = ".";
        return text;
    }

    public virtual void AnyCB()
    {
        this.StartCennect = false;
        ((Panel)this).HUB.GetHUB("等待购买遮罩").SetActive(false);
    }

    /// <summary>
    /// Hides the mask, then id 0 adds 10000 gold and id 1 adds 35000; other ids add nothing. The
    /// popup stays open, so Btn_Yes can be pressed again with the new balance.
    /// </summary>
    public virtual void Btn_BuyCB(int id)
    {
        this.AnyCB();
        int num = id;
        if (num != 0)
        {
            if (num == 1)
                GAMEDATA.AddGold(35000);
        }
        else
            GAMEDATA.AddGold(10000);
    }
}
