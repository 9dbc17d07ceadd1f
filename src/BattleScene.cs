/*
 * On Ini loads the 3D scene model under the UI's 界面Dowm hub; both background button handlers do
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class BattleScene : GameScene
{
    public BattleFight Player;
    public BattleFight Enemy;

    public override void Ini()
    {
        IniModel(GamePath.PathComponent + "3DScene", GetUI().GetHUB().GetHUB("界面Dowm").gameObject.transform, "HUB_3D");
    }
    public virtual void Btn_BG_Release()
    {

    }
    public virtual void Btn_BG()
    {

    }
}
