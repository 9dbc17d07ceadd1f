/*
 * Main menu panel. Open wires every button to its handler. The achievement and leaderboard entries
 * are shown when enabled or on iOS. Share is hidden outside Chinese or once sharing has been done.
 * Most handlers close any current popup, open their own screen through the UI and close this
 * panel.
 */
using System;
using UnityEngine;

[Serializable]
public class Panel_GameMain : Panel
{
    
    public override void Open()
    {
        EventDelegate.Add(HUB.GetHUB("GameStart").myUIButton.onClick, new EventDelegate.Callback(this.Btn_GameStart));
        EventDelegate.Add(HUB.GetHUB("设置").myUIButton.onClick, new EventDelegate.Callback(this.Btn_Options));
        // The entry is active if either GetChengJiu or GetIsIOS is true. The leaderboard entry
        // below follows the same rule with GetPaiHang.
        HUB.GetHUB("成就入口").SetActive(GameValue.GetChengJiu() || GameValue.GetIsIOS());
        HUB.GetHUB("排行榜入口").SetActive(GameValue.GetPaiHang() || GameValue.GetIsIOS());
        EventDelegate.Add(HUB.GetHUB("成就入口").myUIButton.onClick, new EventDelegate.Callback(this.Btn_ChengJiu));
        EventDelegate.Add(HUB.GetHUB("排行榜入口").myUIButton.onClick, new EventDelegate.Callback(this.Btn_PangHangBang));
        EventDelegate.Add(HUB.GetHUB("龙店").myUIButton.onClick, new EventDelegate.Callback(this.Btn_ShopBird));
        EventDelegate.Add(HUB.GetHUB("分享").myUIButton.onClick, new EventDelegate.Callback(this.Btn_FenXiang));
        // Share stays visible only when GetHanYu is true and GetIsFenXiang is false.
        if (!GameLanguage.GetHanYu() || GAMEDATA.GetIsFenXiang())
            HUB.GetHUB("分享").SetActive(false);
        EventDelegate.Add(HUB.GetHUB("枪店").myUIButton.onClick, new EventDelegate.Callback(this.Btn_ShopGun));
    }

    
    public virtual void SetShop()
    {
    }

    
    public virtual void OnGUI()
    {
    }

    
    public override void Close()
    {
        base.Close();
    }

    
    public virtual void Btn_ChengJiu()
    {
        Music.Play_BtnClick();
        GameCenter.Btn_ShowAchievements();
    }

    
    public virtual void Btn_PangHangBang()
    {
        Music.Play_BtnClick();
        GameCenter.Btn_ShowLeaderBoard();
    }

    
    public virtual void Btn_IADEX()
    {
    }

    
    public virtual void Btn_IAD()
    {
        Music.Play_BtnClick();
        GetUI().IniPanel_Pop("Panel_IAD");
    }

    
    public virtual void Btn_ShopGun()
    {
        PhpManage.SetValueData("枪店按钮");
        // Closes any open popup first, so only one popup exists when Panel_ShopPlayer opens.
        if (GetUI().Panel_Pop)
            GetUI().Panel_Pop.Close();
        Music.Play_BtnClick();
        GetUI().IniPanel_Pop("Panel_ShopPlayer");
        // Reaches the player through the BattleUI cast, so the UI must be a BattleUI.
        GetBtnUI().Player.PlaySleepToStand();
        Close();
    }

    
    public virtual void Btn_FenXiang()
    {
        // Acts as a toggle. If a popup is open it is closed; otherwise Panel_LIBAO opens. Either
        // way the code then calls CloseNextOpen on Panel_Pop with the main menu and player-data
        // panels.
        if (GetUI().Panel_Pop)
            GetUI().Panel_Pop.Close();
        else
            GetUI().IniPanel_Pop("Panel_LIBAO");
        Music.Play_BtnClick();
        // Closes the upper panel before the current popup receives the panels to use for the
        // Middle and Up slots.
        GetUI().ClosePanel_Up();
        GetUI().Panel_Pop.CloseNextOpen(PanelType.Middle, "Panel_GameMain");
        GetUI().Panel_Pop.CloseNextOpen(PanelType.Up, "Panel_PlayerData");
        Close();
    }

    
    public virtual void Btn_ShopBird()
    {
        PhpManage.SetValueData("图鉴按钮");
        if (GetUI().Panel_Pop)
            GetUI().Panel_Pop.Close();
        Music.Play_BtnClick();
        GetUI().IniPanel_Pop("Panel_ShopBird");
        Close();
    }

    
    public virtual void Btn_Options()
    {
        if (GetUI().Panel_Pop)
            GetUI().Panel_Pop.Close();
        else
            GetUI().IniPanel_Pop("Panel_GameOptions");
        Music.Play_BtnClick();
        GetUI().ClosePanel_Up();
        GetUI().Panel_Pop.CloseNextOpen(PanelType.Middle, "Panel_GameMain");
        GetUI().Panel_Pop.CloseNextOpen(PanelType.Up, "Panel_PlayerData");
        Close();
    }

    
    public virtual void Btn_GameStart()
    {
        Music.Play_StartFight();
        // Starts the battle through BattleUI before this menu closes.
        GetBtnUI().BtnGameStart(true);
        Close();
    }

    
    /// <summary>
    /// Returns null if the UI is not a BattleUI, and the callers above do not check for that.
    /// </summary>
    public virtual BattleUI GetBtnUI()
    {
        return GetUI() as BattleUI;
    }
}
