/*
 * The bird shop builds a grid of bird classes when it opens, each with a nested grid of birds, and
 * hooks a click handler to the birds not yet owned. A click stores the selected class, bird and
 * item object. It then opens Panel_ShopBuyPop with BuyYES as the callback, or on YiJie with too
 * little gold, pays through YiJiePay or shows a no-gold notice. BuyYES is reached from the popup
 * or the YiJie callback. It records the purchase, updates the item and class markers and refreshes
 * the combo label, using the selection fields that BtnItem must have set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JSON;
using UnityEngine;

[Serializable]
public class Panel_ShopBird : Panel
{
    /// <summary>
    /// One class row per AllDataBirdS entry, in the same order, so BuyYES can index it with
    /// selectType.
    /// </summary>
    public List<Transform> List_1;

    public List<Transform> List_2;

    public GameObject SelectObj;

    public DataBird SelectdataBird;

    /// <summary>
    /// Index into AllDataBirdS of the selected bird's class.
    /// </summary>
    public int selectType;

    public override void Open()
    {
        if (GameValue.GetIsAndiord_YIJIE())
            YiJiePay.GetYiJiePay().SetPayCB(new CompilerGenerated.StringCallable(this.BayCB_YIJIE));
        Music.Play_OpenBirdShop();
        // All items are built before the coroutine's first yield, so List_1 is complete by the
        // time Open returns.
        this.StartCoroutine_Auto(this.IniList());
        EventDelegate.Add(HUB.GetHUB("返回").myUIButton.onClick, new EventDelegate.Callback(Close));
        this.SetCombo();
    }

    public virtual IEnumerator IniList()
    {
        ClassDataBird[] birdClasses = GAMEDATA.GetPlayerData().AllDataBirdS;
        int classCount = default(int);
        int birdCount = default(int);
        classCount = birdClasses.Length;
        GameObject dragonModel = null;
        UIGrid classGrid = null;
        UIGrid grid = null;
        classGrid = HUB.GetHUB("List").myGrid;
        Transform parent = this.GetBUI().GetPoolTR();
        for (int i = 0; i < classCount; i++)
        {
            Transform item = GTool.addChild(GamePath.Path_2D_Item, "ClassBirdItem", classGrid.transform, 0f, parent);
            classGrid.AddChild(item);
            HomeUIButton itemHUB = (HomeUIButton)item.GetComponent(typeof(HomeUIButton));
            grid = itemHUB.GetHUB("List").myGrid;
            this.List_1.Add(item);
            birdCount = birdClasses[i].DataBirdS.Length;
            bool ownsAll = birdClasses[i].GetIsOwnAll();
            itemHUB.GetHUB("Own").SetActive(ownsAll);
            itemHUB.GetHUB("UnOwn").SetActive(!ownsAll);
            // GetName receives the class index i.
            itemHUB.GetHUB("bird_name").SetUILabel((string)birdClasses[i].GetName(i));
            for (int j = 0; j < birdCount; j++)
            {
                string birdName = (string)birdClasses[i].DataBirdS[j].GetName();
                // Birds named "冰冻龙" get no item. Click handlers still carry (i, j), so lookups in
                // AllDataBirdS stay correct even though grid positions shift.
                if (birdName != "冰冻龙")
                {
                    item = GTool.addChild(GamePath.Path_2D_Item, "Bird_Item", grid.transform, 0f, this.GetBUI().GetPoolTR());
                    Btn_Item btnItem = null;
                    itemHUB = (HomeUIButton)item.GetComponent(typeof(HomeUIButton));
                    bool owned = birdClasses[i].DataBirdS[j].GetOwn();
                    // Unowned birds show their price and the "diban_4" Own marker; owned birds get
                    // "diban_12" with the marker hidden.
                    if (!owned)
                    {
                        itemHUB.GetHUB("价格").SetUILabel(birdClasses[i].DataBirdS[j].GetSell().ToString());
                        itemHUB.GetHUB("Own").SetUISprite("diban_4");
                        itemHUB.GetHUB("Own").SetActive(true);
                    }
                    else
                    {
                        itemHUB.GetHUB("Own").SetUISprite("diban_12");
                        itemHUB.GetHUB("Own").SetActive(false);
                    }
                    // Only unowned birds get a click handler, so owned birds can't be selected.
                    if (!owned)
                    {
                        btnItem = (Btn_Item)item.GetComponent(typeof(Btn_Item));
                        btnItem.SetBtn(i, j, new CompilerGenerated.BtnItemDataCallable(this.BtnItem), item.gameObject);
                    }
                    grid.AddChild(item);
                    // The model comes from "DragonUI/" plus the bird's sprite name; its Buff
                    // sprite is hidden if present and its BoxCollider is removed.
                    dragonModel = GTool.addChild("DragonUI/" + (string)birdClasses[i].DataBirdS[j].GetSpriteName(), item).gameObject;
                    Transform buffSprite = dragonModel.transform.Find("Buff/Sprite");
                    if (buffSprite)
                    {
                        buffSprite.gameObject.SetActive(false);
                    }
                    BoxCollider boxCollider = (BoxCollider)dragonModel.GetComponent(typeof(BoxCollider));
                    UnityEngine.Object.Destroy(boxCollider);
                    this.List_2.Add(item);
                }
            }
            grid.repositionNow = true;
        }
        classGrid.repositionNow = true;
        // The class grid is switched off for one frame and back on after the yield.
        classGrid.transform.gameObject.SetActive(false);
        yield return null;
        classGrid.transform.gameObject.SetActive(true);
    }

    public virtual void SetCombo()
    {
        HUB.GetHUB("Commbi").SetUILabel(GAMEDATA.GetAddCombo().ToString());
    }

    /// <summary>
    /// data.type is the class index and data.id the bird index. Outside YiJie the popup always
    /// opens. On YiJie it opens only when the price is strictly below the current gold; with 500
    /// gold and a price of 500 the YiJie branch runs. There a GetSell_YiJie of 0 shows the notice,
    /// and any other value is paid through YiJiePay.
    /// </summary>
    public virtual void BtnItem(BtnItemData data)
    {
        Debug.Log("aaaaaa");
        Music.Play_BtnClick();
        int id = data.id;
        int type = data.type;
        this.selectType = type;
        this.SelectObj = data.obj;
        this.SelectdataBird = GAMEDATA.GetPlayerData().AllDataBirdS[type].DataBirdS[id];
        if (!GameValue.GetIsAndiord_YIJIE() || this.SelectdataBird.GetSell() < GAMEDATA.GetGold())
        {
            Panel_ShopBuyPop panel_ShopBuyPop = null;
            panel_ShopBuyPop = (Panel_ShopBuyPop)this.GetBUI().IniPanel_UpPop("Panel_ShopBuyPop");
            panel_ShopBuyPop.SetData(this.SelectdataBird, new CompilerGenerated.ActionCallable(this.BuyYES));
        }
        else if (this.SelectdataBird.GetSell_YiJie() == 0)
        {
            this.StartCoroutine_Auto(this.coNoGold());
        }
        else
        {
            YiJiePay.GetYiJiePay().Pay(this.SelectdataBird.GetSell_YiJie());
        }
    }

    /// <summary>
    /// Shows the not-enough-gold notice for two seconds.
    /// </summary>
    public virtual IEnumerator coNoGold()
    {
        HUB.GetHUB("购买金币不足").SetActive(true);
        yield return new WaitForSeconds(2);
        HUB.GetHUB("购买金币不足").SetActive(false);
    }

    /// <summary>
    /// A result of "0" calls BuyYES directly, without the popup or any gold deduction.
    /// </summary>
    public virtual void BayCB_YIJIE(string Str)
    {
        JSONNode jSONNode = null;
        jSONNode = JsonRead.JsonParse(Str);
        string text = jSONNode["result"].ToString();
        if (text == "0")
            ((Panel_ShopBird)this).BuyYES();
    }

    /// <summary>
    /// After GAMEDATA.BuyBrid, the item's Own marker is hidden. If the class is now fully owned,
    /// JiQiBird runs for it, and the class row's Own and UnOwn markers are updated. Removing
    /// Btn_Item stops the item from being bought again.
    /// </summary>
    public virtual void BuyYES()
    {
        GAMEDATA.BuyBrid(this.SelectdataBird);
        HomeUIButton homeUIButton = null;
        homeUIButton = (HomeUIButton)this.SelectObj.GetComponent(typeof(HomeUIButton));
        homeUIButton.GetHUB("Own").SetActive(false);
        homeUIButton.GetHUB("Own").SetUISprite("diban_12");
        bool be_f = default(bool);
        be_f = GAMEDATA.GetPlayerData().AllDataBirdS[this.selectType].GetIsOwnAll();
        if (be_f)
            GAMEDATA.JiQiBird(this.selectType);
        HomeUIButton homeUIButton2 = null;
        homeUIButton2 = (HomeUIButton)this.List_1[this.selectType].gameObject.GetComponent(typeof(HomeUIButton));
        homeUIButton2.GetHUB("Own").SetActive(be_f);
        homeUIButton2.GetHUB("UnOwn").SetActive(!be_f);
        UnityEngine.Object.Destroy(this.SelectObj.GetComponent(typeof(Btn_Item)));
        GAMEDATA.GetFightBirdList();
        this.SetCombo();
    }

    /// <summary>
    /// Opens Panel_GameMain before this panel closes.
    /// </summary>
    public override void Close()
    {
        Music.Play_BtnClick();
        GetUI().IniPanel_Middle("Panel_GameMain");
        base.Close();
    }

    public virtual BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }
}
