/*
 * Extra-life button that plays a rewarded video. A tap sets ignoreClicks and starts a coroutine
 * that shows LOADING... and waits up to eight seconds of scaled time for the video. If the video
 * loads it is shown; otherwise a ten-minute life is awarded directly. ShowWatchText runs at Start
 * and through AdManager.ShowExtraLifeText after the video, and it restores WATCH and accepts
 * clicks again.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Btn_ExtraLife : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    Text watchText;

    bool ignoreClicks;

    void Start() {
        ShowWatchText();
    }

    public void OnPointerClick( PointerEventData eventData ) {
        if( !ignoreClicks ) {
            ignoreClicks = true;
            StartCoroutine( ShowLifeVideoRoutine() );
        }
    }
    public void ShowWatchText() {
        watchText.text = "WATCH";
        ignoreClicks = false;
    }

    IEnumerator ShowLifeVideoRoutine() {
        watchText.text = "LOADING...";

        float i = 0;
        while( !Core.AdManager.IsContinueVideoLoaded() && i < 8 ) {
            i += Time.deltaTime;
            yield return null;
        }

        if( Core.AdManager.IsContinueVideoLoaded() ) {
            Core.AdManager.ShowExtraLifeVideo();
        } else {
            Core.Lives.AwardTenMinuteLife();
        }
    }
}
