/*
 * Pause menu shown during battle. Open plays the pause sound and wires main menu, options and
 * resume. Main menu ends the player's game, returns to the main screen and swaps the upper panel
 * for player data. Options opens as an upper popup above the pause menu, and resume hands control
 * back to BattleUI before closing.
 */
using System;
using UnityEngine;

[Serializable]
public class Panel_GamePause : Panel
{
    
    public override void Open()
    {
        Music.Play_GamePause();
        EventDelegate.Add(HUB.GetHUB("主菜单").myUIButton.onClick, new EventDelegate.Callback(this.Btn_MainMenu));
        EventDelegate.Add(HUB.GetHUB("设置").myUIButton.onClick, new EventDelegate.Callback(this.Btn_Options));
        EventDelegate.Add(HUB.GetHUB("继续").myUIButton.onClick, new EventDelegate.Callback(this.Btn_Resume));
    }

    
    public virtual void Btn_MainMenu()
    {
        Music.Play_BtnClick();
        // The game is ended before switching to the main screen, so the battle state stops before
        // the menu appears.
        GetBUI().Player.GameEnd();
        GetBUI().ToGameMain();
        GetUI().GetPanel_Up().Close();
        GetUI().IniPanel_Up("Panel_PlayerData");
        Close();
    }

    
    public virtual void Btn_Options()
    {
        Music.Play_BtnClick();
        // This panel is left open, so closing options returns to the pause menu.
        GetBUI().IniPanel_UpPop("Panel_GameOptions");
    }

    
    public virtual void Btn_Resume()
    {
        Music.Play_BtnClick();
        GetBUI().GameBtnResume();
        Close();
    }

    
    public virtual BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }
}
