/*
 * Steps through a tutorial made of the child objects under one HUB entry, showing one child at a
 * time. Open closes at once when Once is set and the PlayerPrefs flag is 1. Otherwise it collects
 * and hides the children, binds the next, back and end buttons and shows the first page. Close
 * stores the flag and calls BattleUI.GuideEnd before the base close.
 */
using UnityEngine;

public class Panel_Guide : Panel
{
    public UISprite GuideP;

    public int id;
    public int max;
    public GameObject Btn_NextObj;
    public GameObject Btn_BackObj;
    public GameObject Btn_End;


    public bool Once;

    public Transform[] Pic;

    public override void Open()
    {
        if (PlayerPrefs.GetInt("引导完毕")==1&&Once)
        {
            Close();
        }
        else
        {
            PhpManage.SetValueData("引导开始");

            Transform tPic = HUB.GetHUB("引导图").gameObject.transform;


            // SetP indexes Pic[id], so the HUB entry needs at least one child.
            max = tPic.GetChildCount();

            Pic = new Transform[max];

            for (int i=0;i<max;i++)
            {
                Pic[i] = tPic.GetChild(i);
                Pic[i].gameObject.SetActive(false);
            }

            EventDelegate.Add(HUB.GetHUB("下一个").myUIButton.onClick, Btn_Next);
            Btn_NextObj = HUB.GetHUB("下一个").gameObject;

            EventDelegate.Add(HUB.GetHUB("上一个").myUIButton.onClick, Btn_Back);
            Btn_BackObj = HUB.GetHUB("上一个").gameObject;

            GuideP = HUB.GetHUB("引导图").myUISprite;

            Btn_End= HUB.GetHUB("结束").gameObject;
            EventDelegate.Add(HUB.GetHUB("结束").myUIButton.onClick, Close);


            SetP();
        }
    }

    public virtual void Btn_Next()
    {
        SetPicActive(false);
        // Clamps at the last page: with max 5, id 4 becomes 5 and is set back to 4, so a repeat
        // press just redisplays that page.
        id++;

        if (id == max) id = max-1;
        SetP();
    }

    public virtual void Btn_Back()
    {
        SetPicActive(false);
        id--;

        if (id == -1) id = 0;
        SetP();
    }

    public virtual void SetPicActive(bool Bool)
    {
        Pic[id].gameObject.SetActive(Bool);
    }

    public virtual void SetP()
    {
        SetPicActive(true);
        // Back is hidden on the first page and Next is swapped for End on the last, so a single
        // page shows only End.
        if (id == 0)
            Btn_BackObj.SetActive(false);
        else
            Btn_BackObj.SetActive(true);

        if (id == max-1)
        {
            Btn_NextObj.SetActive(false);
            Btn_End.SetActive(true);
        }
        else
        {
            Btn_NextObj.SetActive(true);
            Btn_End.SetActive(false);
        }
    }

    public override void Close()
    {
        // GetInt returns 0 when the key is unset, so the report is sent only on the first finish.
        if (PlayerPrefs.GetInt("引导完毕") == 0) PhpManage.SetValueData("引导完毕");

        PlayerPrefs.SetInt("引导完毕", 1);

        (GetUI() as BattleUI).GuideEnd();
        base.Close();

        
    }
}
