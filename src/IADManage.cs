/*
 * Routes ad calls by the IADE network choice, whose only value is admob. Nothing happens when
 * GameValue.ShowAdmob is false. Showing a banner or an interstitial first records an event through
 * PhpManage.SetValueData; hiding records nothing.
 */
using UnityEngine;

public static class IADManage
{
    public enum iadenum
    {
        admob
    }


    static public iadenum IADE;



    static public int full;

    public static void ShowBanner()
    {
        if (GameValue.ShowAdmob)
        {
            PhpManage.SetValueData("广告横幅");
            switch (IADE)
            {
                case iadenum.admob:
                    IAD.ShowBanner();
                    break;

            }
        }
    }

    public static void ShowHideBanner()
    {
        if (GameValue.ShowAdmob)
        {
            switch (IADE)
            {
                case iadenum.admob:
                    IAD.ShowHideBanner();
                    break;
            }
        }
    }

    public static void ShowFull()
    {
        // The count rises on every call, even when ads are off, and every second call shows an
        // interstitial: the first call does nothing, the second shows one and resets the count to
        // 0.
        full++;
        if (full == 2)
        {
            ShowFullIAD();
            full = 0;
        }
    }

    public static void ShowFullIAD()
    {
        if (GameValue.ShowAdmob)
        {
            PhpManage.SetValueData("广告插屏");

            switch (IADE)
            {
                case iadenum.admob:
                    IADFull.ShowFullIAD();
                    break;
            }
        }
    }


    public static void setMargins(float x, float y)
    {
        IAD.SetMargins(x, y);
    }
}
