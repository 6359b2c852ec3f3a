/*
 * On every frame, shows a countdown text derived from the rewind animator's current base-layer
 * state.
 */
using System;
using TMPro;
using UnityEngine;

public class RewindTimer : MonoBehaviour {
    [SerializeField]
    private Animator rewindAnim;
    [SerializeField]
    private TextMeshProUGUI timerText;

    private void Update() {
        AnimatorStateInfo state       = this.rewindAnim.GetCurrentAnimatorStateInfo(0);
        // Subtracts twice the fraction of the current loop from the clip length; a 2 s clip at
        // normalizedTime 1.25 gives 2 - 0.5 = 1.5.
        float             currentTime = state.length - (state.normalizedTime % 1F) * 2F;
        double            seconds     = Math.Truncate(currentTime);
        int               hundredths  = (int)((currentTime - seconds) * 100);
        // For 1.5, seconds is 1 and hundredths is 50, which prints "00:00:01:50".
        this.timerText.text = "00:00:0" + seconds + ":" + hundredths.ToString("00");
    }
}
