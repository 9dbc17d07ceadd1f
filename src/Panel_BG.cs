/*
 * Plays the background drop animation. Open caches the "Drop" sprite and its tweener, so it must
 * run before PlayDrop. Each PlayDrop restarts the tween and moves the sprite through ren1, ren2
 * and ren3.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Panel_BG : Panel
{
    public UISprite dropuisprite;

    public UITweener itween;

    public int nowid;

    public Panel_BG()
    {
        nowid = 1;
    }

    
    public override void Open()
    {
        dropuisprite = HUB.GetHUB("Drop").myUISprite;
        itween = (UITweener) dropuisprite.GetComponent(typeof(UITweener));
        itween.enabled = false;
    }

    
    public virtual void PlayDrop()
    {
        if (!itween.enabled)
            itween.enabled = true;
        // Restarts only when the tween sits at either end, so calls made while it is playing are
        // ignored.
        if (itween.tweenFactor == 1 || itween.tweenFactor == 0)
        {
            Music.PlayMusic("drop");
            itween.tweenFactor = 0;
            itween.PlayForward();
            dropuisprite.spriteName = "ren" + nowid;
            nowid++;
            // nowid goes 1, 2, 3. After ren3 is shown it reaches 4 and wraps back to 1.
            if (nowid == 4)
                nowid = 1;
        }
    }
}
