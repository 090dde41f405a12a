/*
 * Countdown page that offers a reward video to continue. Update lowers Timer from 4 once every 50
 * frames, while a self-restarting coroutine drains the fill image and shows Timer. When both reach
 * zero, InGameUIManager is asked to run ClosePreLeveFail; a successful rewarded video instead
 * continues the game and closes the page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResumePage : MonoBehaviour
{
    public Image FillImgae;
    public Text CounterText;
    /// <summary>
    /// Counts frames so that Timer can drop by one every 50 frames.
    /// </summary>
    int frameCount;
    int Timer = 4;
    void Start()
    {
        
    }

    public void Open()
    {
        gameObject.SetActive(true);
        // This runs after OnEnable has started the coroutine, whose first step waits a frame, so
        // the fill is full before any decrement.
        FillImgae.fillAmount = 1;
        if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.PreLF, LevelselectionPage.CurrentLevel);
		}
    }
    public void Close()
    {
        gameObject.SetActive(false);
        InGameUIManager.IsResume = false;
    }

    void OnEnable()
    {
        frameCount = 0;
        Timer = 4;
        StartCoroutine(StartTimer());
    }
    void Update()
    {
        frameCount++;
        if(frameCount%50==0 && Timer>0)
        {
            Timer--;
        }
    }
    public IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(0f);
        // The loop keeps going while either value is positive; at 0.005 per step the fill empties
        // in 200 steps, matching Timer's 4 × 50 frames.
        if(FillImgae.fillAmount>0 || Timer>0)
        {
            FillImgae.fillAmount-=0.005f;
            CounterText.text = Timer.ToString();
            StartCoroutine(StartTimer());
        }
        else
        {
            InGameUIManager.Obj.Invoke("ClosePreLeveFail",0.5f);
            StopCoroutine(StartTimer());
        }
    }

    public void WatchVideo()
    {
        StopAllCoroutines();
        if (AdManager.instance) {
            AdManager.instance.ShowRewardVideoWithCallback((bool result) =>
            {
                if(result)
                {
                    StopAllCoroutines();
                    InGameUIManager.Obj.ContinueTheGame();
                    Close();
                }
                else
                {
                    StopAllCoroutines();
                    InGameUIManager.Obj.Invoke("ClosePreLeveFail",0.5f);
                }
            });
        }
    }
}
