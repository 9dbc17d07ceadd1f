/*
 * Drives a loading progress bar. SetValue raises a target, Update moves the bar toward it each
 * frame, and CoClose closes the panel 0.2 seconds after the bar reaches 1.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
[System.Serializable]
public class Panel_Load : Panel {
    public override void Open() {
        UIPR = this.HUB.GetHUB("进度").myProBar;
        UIPR.value = 0;
        log = this.HUB.GetHUB("日记").myUILabel;
        log.text = string.Empty;
        unClose = false;
    }

    public override void SetValue(float value, string lab) {
        // Only a higher target is kept; a lower or equal value is ignored, and so is its label.
        if (!(value <= nextvalue)) {
            nextvalue = value;
            if (log && lab != string.Empty) {
                log.text = lab;
            }
        }
    }

    public virtual void Update() {
        if (!unClose) {
            // Once the target reaches 0.9, the fill speed rises from 0.5 to 2 per second.
            if (!(nextvalue < 0.9f)) {
                speed = 2;
            }
            if (!(UIPR.value > nextvalue)) {
                UIPR.value += Time.deltaTime * speed;
                if (UIPR.value == 1) {
                    // CoClose sets unClose at once, which stops Update from starting it a second
                    // time.
                    StartCoroutine_Auto(CoClose());
                }
            }
        }
    }

    public virtual System.Collections.IEnumerator CoClose() {
        unClose = true;
        yield return new WaitForSeconds(0.2f);
        this.Close();
    }

    public float nextvalue = 0;
    public float speed = 0.5f;
    public UIProgressBar UIPR;
    public bool unClose = false;
    public UILabel log;
}
