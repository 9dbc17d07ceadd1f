/*
 * Provides one banner ad component that is created on first use and kept across scenes. GetIAD
 * reuses the cached instance or an object named IAD. Otherwise it creates the prefab and starts a
 * coroutine that posts the game name with ID 1 to a server, storing a non-empty reply as
 * PublisherID. The static ShowBanner, ShowHideBanner and SetMargins wrappers all go through
 * GetIAD, so the first call to any of them creates the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IAD : AdmobVNTIS
{
    static public IAD iad;

    static public string IADID = "YOUR_ADMOB_BANNER_UNIT_ID";


    public GUILayoutOption w;

    public GUILayoutOption h;


    public IAD()
    {
        w = GUILayout.MinWidth(300 );
        h = GUILayout.MinHeight(300);
        x = 0;
        y =0;
        RID = 0;
    }

    public float x;

    public float y;

    public int RID;

    static public IAD GetIAD()
    {
        Debug.Log("GET");
        if (iad == null)
        {
            GameObject iadObject = GameObject.Find("IAD");
            if (iadObject)
                iad = iadObject.GetComponent(typeof(IAD)) as IAD;

            // Only a newly created prefab requests its ID; an instance found in the scene keeps
            // whatever PublisherID it already had.
            if (iad == null)
            {
                iad = GTool.addChild("Prefab/Other/IAD", null).GetComponent(typeof(IAD)) as IAD;

                iad.GetIADID();


                DontDestroyOnLoad(iad);
            }
        }
        return iad;
    }


    public override void GetIADID()
    {
        this.StartCoroutine_Auto(SetIADID());
    }

    public override IEnumerator SetIADID()
    {
        WWWForm form = new WWWForm();

        form.AddField("GameName", PhpManage.GetJSONPHP()["游戏名字"].ToString());

        form.AddField("ID", "1");

        WWW request = new WWW("http://ads.example:13847/Game/GetIAD.Php", form);

        yield return request;

        // An empty or failed reply leaves PublisherID unchanged.
        if ((!string.IsNullOrEmpty(request.text)) && (request.text != string.Empty))
            PublisherID = request.text;
    }

    public override void setMargins(float x, float y)
    {
        base.setMargins(x, y);
    }

    public override void OnGUI()
    {
    }

    public override void setRules()
    {
        // Passes the current RID and then increments it, so starting from 0 successive calls send
        // 0, 1, 2.
        setRules(new int [] { RID++ });
    }


    public static void ShowBanner()
    {
        GetIAD().showBanner();
    }

    public static void ShowHideBanner()
    {
        GetIAD().hideBanner();
    }

    public static void SetMargins(float x, float y)
    {
        GetIAD().setMargins(x, y);
    }
}
