/*
 * Runs a reward panel. Open reports the visit, binds the submit, close and gun-shop buttons, and
 * chooses the claimed or unclaimed view from GAMEDATA.GetIsFenXiang. OnChangeLab compares a
 * label's text with a code from the shop JSON to show either the submit button or the error
 * object. Btn_FenXiang shows the claimed view, adds the gold amount from the shop JSON and marks
 * the reward as claimed.
 */
using UnityEngine;

public class Panel_LIBAO : Panel
{
    public override void Open()
    {
        PhpManage.SetValueData("礼包界面");

        HUB.GetHUB("提交分享").SetActive(false);
        HUB.GetHUB("提交分享_错误").SetActive(true);

        HUB.GetHUB("提交分享_领取动画").SetActive(false);

        EventDelegate.Add(HUB.GetHUB("提交分享").myUIButton.onClick,Btn_FenXiang);
        EventDelegate.Add(HUB.GetHUB("Close").myUIButton.onClick, Close);
        EventDelegate.Add(HUB.GetHUB("跳转枪店").myUIButton.onClick, Btn_Gun);

        // unclaimed is true when the reward has not been claimed, showing the unclaimed view and
        // the close button.
        bool unclaimed = !GAMEDATA.GetIsFenXiang();

        HUB.GetHUB("分享了").SetActive(!unclaimed);
        HUB.GetHUB("没有分享").SetActive(unclaimed);
        HUB.GetHUB("Close").SetActive(unclaimed);

        
    }

    public virtual void Btn_Gun()
    {
        // Clears the pop-up's next-open setting and sets Panel_PlayerData on the Up layer, then
        // switches to the gun shop and closes.
        GetUI().Panel_Pop.ClearNextOpen();
        GetUI().Panel_Pop.CloseNextOpen(PanelType.Up, "Panel_PlayerData");
        (GetUI() as BattleUI).ToGunShop();
        Close();
    }

    public virtual void OnChangeLab()
    {
        if (HUB.GetHUB("验证码").myUILabel.text == GameJson.GetJson_Shop()["兑换码"].ToString()) coInputYes(true);
        else coInputYes(false);
    }


    public virtual void coInputYes(bool Bool)
    {
        HUB.GetHUB("提交分享").SetActive(Bool);
        HUB.GetHUB("提交分享_错误").SetActive(!Bool);
    }

    public virtual void Btn_FenXiang()
    {
        PhpManage.SetValueData("领取礼包");

        HUB.GetHUB("分享了").SetActive(true);
        HUB.GetHUB("没有分享").SetActive(false);
        HUB.GetHUB("Close").SetActive(false);
        HUB.GetHUB("提交分享").myUIButton.gameObject.SetActive(false);
        HUB.GetHUB("分享").SetActive(false);

        HUB.GetHUB("提交分享_领取动画").SetActive(true);
        
        GAMEDATA.AddGold(GameJson.GetJson_Shop()["兑换金币"].AsInt);
        GAMEDATA.SetIsFenXiang();
    }
}
