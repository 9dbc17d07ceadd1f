/*
 * Does for interstitials what the banner component does: GetIAD reuses the cached instance, then
 * an object named IADFull, and only otherwise creates the prefab, keeps it across scenes and
 * starts the ID request. The request posts the game name to the same endpoint as the banner, and a
 * non-empty reply becomes PublisherID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IADFull : AdmobVNTIS_Interstitial
{
    static public IADFull iad;

    static public string IADID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";


    static public IADFull GetIAD()
    {
        if (iad == null)
        {
            GameObject temp = GameObject.Find("IADFull");
            if (temp)
                iad = temp.GetComponent(typeof(IADFull)) as IADFull;

            if (iad == null)
            {
                iad = GTool.addChild("Prefab/Other/IADFull", null).GetComponent(typeof(IADFull)) as IADFull;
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

        // The banner posts ID 1 here; this request sends 0.
        form.AddField("ID", "0");

        WWW w = new WWW("http://ads.example:13847/Game/GetIAD.Php", form);
        yield return w;

        if ((!string.IsNullOrEmpty(w.text)) && (w.text != string.Empty))
            PublisherID = w.text;
    }


    public static void ShowFullIAD()
    {
        GetIAD().showInterstitial();
    }
}
