using System;
using System.Collections;
using System.Collections.Generic;
using JSON;
using UnityEngine;

[Serializable]
public class Panel_ShopBird : Panel
{
    public List<Transform> List_1;

    public List<Transform> List_2;

    public GameObject SelectObj;

    public DataBird SelectdataBird;

    public int selectType;

    public Panel_ShopBird()
        : base()
    {
    }

    public override void Open()
    {
        if (GameValue.GetIsAndiord_YIJIE())
            YiJiePay.GetYiJiePay().SetPayCB(new CompilerGenerated.StringCallable(this.BayCB_YIJIE));
        Music.Play_OpenBirdShop();
        this.StartCoroutine_Auto(this.IniList());
        EventDelegate.Add(((Panel)this).HUB.GetHUB("返回").myUIButton.onClick, new EventDelegate.Callback(Close));
        this.SetCombo();
    }

    public virtual IEnumerator IniList()
    {
        ClassDataBird[] array = null;
        array = GAMEDATA.GetPlayerData().AllDataBirdS;
        int num = default(int);
        int num2 = default(int);
        num = array.Length;
        GameObject gameObject = null;
        UIGrid uIGrid = null;
        UIGrid grid = null;
        uIGrid = ((Panel)this).HUB.GetHUB("List").myGrid;
        Transform parent = null;
        parent = this.GetBUI().GetPoolTR();
        for (int i = 0; i < num; i++)
        {
            Transform val = null;
            val = GTool.addChild(GamePath.Path_2D_Item, "ClassBirdItem", uIGrid.transform, 0f, parent);
            uIGrid.AddChild(val);
            HomeUIButton component = null;
            component = (HomeUIButton)val.GetComponent(typeof(HomeUIButton));
            grid = component.GetHUB("List").myGrid;
            this.List_1.Add(val);
            num2 = array[i].DataBirdS.Length;
            bool flag = default(bool);
            flag = array[i].GetIsOwnAll();
            component.GetHUB("Own").SetActive(flag);
            component.GetHUB("UnOwn").SetActive(!flag);
            component.GetHUB("bird_name").SetUILabel((string)array[i].GetName(i));
            for (int j = 0; j < num2; j++)
            {
                string text = null;
                text = (string)array[i].DataBirdS[j].GetName();
                if (text != "冰冻龙")
                {
                    val = GTool.addChild(GamePath.Path_2D_Item, "Bird_Item", grid.transform, 0f, this.GetBUI().GetPoolTR());
                    Btn_Item btnItem = null;
                    component = (HomeUIButton)val.GetComponent(typeof(HomeUIButton));
                    bool flag2 = default(bool);
                    flag2 = array[i].DataBirdS[j].GetOwn();
                    if (!flag2)
                    {
                        component.GetHUB("价格").SetUILabel(array[i].DataBirdS[j].GetSell().ToString());
                        component.GetHUB("Own").SetUISprite("diban_4");
                        component.GetHUB("Own").SetActive(true);
                    }
                    else
                    {
                        component.GetHUB("Own").SetUISprite("diban_12");
                        component.GetHUB("Own").SetActive(false);
                    }
                    if (!flag2)
                    {
                        btnItem = (Btn_Item)val.GetComponent(typeof(Btn_Item));
                        btnItem.SetBtn(i, j, new CompilerGenerated.BtnItemDataCallable(this.BtnItem), val.gameObject);
                    }
                    grid.AddChild(val);
                    gameObject = GTool.addChild("DragonUI/" + (string)array[i].DataBirdS[j].GetSpriteName(), val).gameObject;
                    Transform val2 = null;
                    val2 = gameObject.transform.Find("Buff/Sprite");
                    if (val2)
                    {
                        val2.gameObject.SetActive(false);
                    }
                    BoxCollider val3 = null;
                    val3 = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
                    UnityEngine.Object.Destroy(val3);
                    this.List_2.Add(val);
                }
            }
            grid.repositionNow = true;
        }
        uIGrid.repositionNow = true;
        uIGrid.transform.gameObject.SetActive(false);
        yield return null;
        uIGrid.transform.gameObject.SetActive(true);
    }

    public virtual void SetCombo()
    {
        ((Panel)this).HUB.GetHUB("Commbi").SetUILabel(GAMEDATA.GetAddCombo().ToString());
    }

    public virtual void BtnItem(BtnItemData data)
    {
        Debug.Log((object)"aaaaaa");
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

    public virtual IEnumerator coNoGold()
    {
        ((Panel)this).HUB.GetHUB("购买金币不足").SetActive(true);
        yield return new WaitForSeconds((float)2);
        ((Panel)this).HUB.GetHUB("购买金币不足").SetActive(false);
    }

    public virtual void BayCB_YIJIE(string Str)
    {
        JSONNode jSONNode = null;
        jSONNode = JsonRead.JsonParse(Str);
        string text = jSONNode["result"].ToString();
        if (text == "0")
            ((Panel_ShopBird)this).BuyYES();
    }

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

    public override void Close()
    {
        Music.Play_BtnClick();
        ((Panel)this).GetUI().IniPanel_Middle("Panel_GameMain");
        base.Close();
    }

    public virtual BattleUI GetBUI()
    {
        return ((Panel)this).GetUI() as BattleUI;
    }
}
