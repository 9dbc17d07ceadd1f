/*
 * On Android, Open starts an SDK login and registers UserCB and PayCB as SDK callbacks; elsewhere
 * it does nothing. UserCB sets isLogin for code "2" and clears it for "3", "4" and "5", then
 * closes for any code, which calls BattleUI.LoginInEnd. coPay stores the item id before paying, so
 * PayCB can set Pay1, Pay2 or Pay3 on code "0".
 */
using UnityEngine;

public class Panel_LoginIn : Panel
{
    public GUILayoutOption w50;
    public GUILayoutOption h50;

    public bool isLogin;

    public bool Pay1;
    public bool Pay2;
    public bool Pay3;
    public int PayID;

    public Panel_LoginIn()
    {
        w50 = GUILayout.MinWidth(100);
        h50 = GUILayout.MinHeight(100);
    }

    public override void Open()
    {
        if(GameValue.GetIsAndiord())AndroidLoginIn();
    }

    public virtual void AndroidLoginIn()
    {
        GetMyAnySdk().coLogin();

        GetMyAnySdk().SetUserCB(new CompilerGenerated.StringStringCallable(UserCB));
        GetMyAnySdk().SetPayCB(new CompilerGenerated.StringStringCallable(PayCB));
    }



    public virtual void OnGUI()
    {
    }




    public virtual void UserCB(string code, string log)
    {
        switch (code)
        {
            case "2":
                
                    isLogin = true;
                break;
            case "3":
                isLogin = false;
                break;
            case "4":
                isLogin = false;
                break;
            case "5":
                isLogin = false;
                break;

        }
        Close();
    }

    public virtual void PayCB(string code, string log)
    {
        switch (code)
        {
            case "0":
                // PayID holds the id from the latest coPay, so a second coPay before the first
                // callback makes that callback mark the newer id; ids other than 1 to 3 set
                // nothing.
                switch (PayID)
                {
                    case 1:
                        Pay1 = true;
                        break;
                    case 2:
                        Pay2 = true;
                        break;
                    case 3:
                        Pay3 = true;
                        break;
                }
                break;
            case "1":
                break;
            case "2":
                break;
            case "3":
                break;
        }
    }




    public virtual void coPay(float value,int id)
    {
        PayID = id;
        GetMyAnySdk().Pay(value,id);
    }

    public override void Close()
    {
        (GetUI() as BattleUI).LoginInEnd();
        base.Close();
    }
}
