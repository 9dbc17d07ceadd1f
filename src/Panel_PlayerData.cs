/*
 * Shows the gold count and the shop entry button. Open sets up Shop, GameCenter and the button,
 * draws the gold label and registers Refresh with GAMEDATA so the label redraws when gold changes.
 * Close passes Refresh to AccGoldChangeCB before the base close. GUILog joins strings into one
 * text block and draws it with GUILayout.Label.
 */
using UnityEngine;

public class Panel_PlayerData : Panel
{
    public bool ShopIsOpen = false;
    public bool fenxiang = false;

    public override void Open()
    {
        Shop.init();
        SetShop();
        Refresh();

        GameCenter.Init();

        GAMEDATA.AddGoldChangeCB(Refresh);

        // On either Android build the button is hidden here, after SetShop has already bound it.
        if (GameValue.GetIsAndiord_YIJIE()|| GameValue.GetIsAndiord())
            HUB.GetHUB("商店入口").SetActive(false);
    }

    public override void Close()
    {
        GAMEDATA.AccGoldChangeCB(Refresh);
        base.Close();
    }

    public virtual void SetActive(bool Bool)
    {
        HUB.GetHUB("商店入口").SetActive(Bool);
    }

    public virtual void SetShop()
    {
        // On iOS the button is bound only when Shop has items or GetPlayInPC is true; otherwise it
        // gets another sprite, its collider is turned off, and SetShop runs again on
        // store_kit_initialized.
        if (GameValue.GetIsIOS())
            if (Shop.GetItemNum() > 0 || GameValue.GetPlayInPC())
            {
                HUB.GetHUB("商店入口").SetUISprite("anniu_1");
                EventDelegate.Add(HUB.GetHUB("商店入口").myUIButton.onClick, Btn_Shop);
            }
            else
            {
                IOSInAppPurchaseManager.instance.addEventListener("store_kit_initialized", OnStoreKitInited);
                HUB.GetHUB("商店入口").SetUISprite("diban_13");
                HUB.GetHUB("商店入口").boxcollider.enabled = false;
            }

        if (GameValue.GetIsAndiord() || GameValue.GetIsAndiord_YIJIE())
        {
            HUB.GetHUB("商店入口").SetUISprite("anniu_1");
            EventDelegate.Add(HUB.GetHUB("商店入口").myUIButton.onClick, Btn_Shop);            
        }
    }

    public virtual void OnStoreKitInited()
    {
        SetShop();
    }


    public virtual void Btn_GoldAdd()
    {
        GAMEDATA.AddGold(100000);
    }

    public virtual BattleUI GetBtnUI()
    {
        return GetUI() as BattleUI;
    }

    public virtual void Refresh()
    {
        HUB.GetHUB("金币").SetUILabel(GAMEDATA.GetGold());
    }

    public virtual void Btn_Shop()
    {
        Music.Play_BtnClick();
        GetUI().ClosePanel_Middle();
        GetUI().IniPanel_UpPop("Panel_Shop");

        // With no other pop-up open, the shop panel is set to open Panel_GameMain on the Middle
        // layer when it closes.
        if (GetUI().Panel_Pop == null) GetUI().Panel_UpPop.CloseNextOpen(PanelType.Middle, "Panel_GameMain");
    }

    public virtual bool GetPlayerData()
    {
        return fenxiang;
    }
}



[System.Serializable]
public class GUILog
{
    public string log;

    public virtual void AddLog(string Str)
    {
        // A newline and carriage return come before each entry, so even the first starts after a
        // line break.
        log = log + "\n\r" + Str;
    }


    public virtual void ShowLog()
    {
        GUILayout.Label(log);
    }
}
