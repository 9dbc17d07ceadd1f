/*
 * Draws three IMGUI buttons, each at least 300 by 300, that show the banner, hide it or show the
 * interstitial through IADManage, so each action is subject to its ShowAdmob check.
 */
using UnityEngine;

[System.Serializable]
public class IADDemo : MonoBehaviour
{
    public GUILayoutOption w;

    public GUILayoutOption h;

    public IADDemo()
    {
        w = GUILayout.MinWidth(300);
        h = GUILayout.MinHeight(300);
    }
    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (GUILayout.Button("显示广告", w, h))
            IADManage.ShowBanner();


        if (GUILayout.Button("隐藏广告", w, h))
            IADManage.ShowHideBanner();

        if (GUILayout.Button("显示插屏", w, h))
            IADManage.ShowFullIAD();
    }
}
