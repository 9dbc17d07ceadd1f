/*
 * Settings panel for sound-effect and music volume. Open binds the back button to Close, caches
 * both scroll bars and loads the stored values into them. The two Change methods copy the bar
 * values into GAMEDATA, and Close plays a click and saves player data.
 */
using System;
using UnityEngine;

[Serializable]
public class Panel_GameOptions : Panel
{
    public UIScrollBar Bar_Music;

    public UIScrollBar Bar_BGM;

    
    public override void Open()
    {
        EventDelegate.Add(HUB.GetHUB("返回").myUIButton.onClick, new EventDelegate.Callback(this.Close));
        Bar_Music = HUB.GetHUB("音效").myBar;
        Bar_BGM = HUB.GetHUB("音乐").myBar;
        RefreshUI();
    }

    
    public virtual void RefreshUI()
    {
        Bar_Music.scrollValue = GAMEDATA.GetMusicValue();
        Bar_BGM.scrollValue = GAMEDATA.GetBGMValue();
    }

    
    public override void Close()
    {
        Music.Play_BtnClick();
        // Saving on close makes volume changes made while the panel was open persist.
        GAMEDATA.SavePlayerData();
        base.Close();
    }

    
    public virtual BattleUI GetBUI()
    {
        return GetUI() as BattleUI;
    }

    
    public virtual void ChangeMusicValue()
    {
        GAMEDATA.SetMusicValue(Bar_Music.scrollValue);
    }

    
    public virtual void ChangeBGMValue()
    {
        GAMEDATA.SetBGMValue(Bar_BGM.scrollValue);
    }
}
