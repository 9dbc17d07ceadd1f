/*
 * Holds one shared AnySdk component, creating it on first request and initialising it once on
 * Android. Helpers read values from SDK messages of the form key=value&key=value. AnySdkPayData
 * carries purchase fields as strings and maps them to the SDK's Product_ and Role_ keys. AnyLog
 * appends lines to a text shown in a GUI label.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class MyAnySdk
{
    static public AnySdk anysdk;

    static public bool isInit;


    public static AnySdk GetAnySdk()
    {
        // Unity's null check is also true after the object is destroyed, so the component is then
        // created again.
        if (!anysdk)
        {
            anysdk = GTool.addChildNull(null, "anysdk", "AnySdk") as AnySdk;
        }
        // The SDK answers only on the Android build, whose login sets the callbacks.
        if (!isInit && GameValue.GetIsAndiord())
        {
            // The flag is set before Init, so a later call does not initialise again.
            isInit = true;
            anysdk.Init();
        }
        return anysdk;
    }

    public static string GetCode(string msg)
    {
        string code = null;
        string[] infos = null;
        // For "code=0&msg=ok" this returns "0"; the first '&' part must contain '=' or the
        // indexing throws.
        infos = msg.Split("&"[0]);
        code = infos[0].Split("="[0])[1];

        return code;
    }

    public static string GetLog(string msg)
    {
        string code = null;
        string[] infos = null;
        infos = msg.Split("&"[0]);
        // Reads the second part instead, so "code=0&msg=ok" gives "ok"; a message without '&'
        // throws.
        code = infos[1].Split("="[0])[1];

        return code;
    }
}

[Serializable]
public class AnySdkPayData
{
    public string ID;
    public string Name;//元宝

    public string Price;

    public string Count;//1 个

    public string PlayerID;

    public string PlayerName;

    public string PlayerLv;

    public string Balance;



    public string ServerID;

    public AnySdkPayData()
    {
        ID = "10";

        Name = "gold";

        Price="1";

        Count = "1";

        PlayerID = "1";

        PlayerName = "1";

        PlayerLv = "1";

        Balance = "1";

        ServerID = "1";
    }

    public virtual Dictionary<string, string> GetData()
    {
        Dictionary<string, string> temp = new Dictionary<string, string>();

        temp["Product_Price"] =Price;
        temp["Product_Id"] =ID;
        temp["Product_Name"] =Name;
        temp["Server_Id"] =ServerID;
        temp["Product_Count"] =Count;
        temp["Role_Id"] =PlayerID;
        temp["Role_Name"] =PlayerName;
        temp["Role_Grade"] =PlayerLv;
        temp["Role_Balance"] =Balance;

        return temp;
    }
}
[Serializable]
public class AnyLog
{
    public string log;

    public virtual void Add (string str)
    {
        log += str + "\n\r";
    }

    public virtual void GUIShow ()
    {
        GUILayout.Label (log);
    }
}
