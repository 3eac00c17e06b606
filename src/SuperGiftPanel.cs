/*
 * Gift panel that plays a video from streaming assets and holds back its close button behind a
 * five-second countdown. Show opens the panel, and RefreshPage restarts a coroutine that updates a
 * text and a slider each frame and reveals the close button when it ends. A successful reward
 * video grants three each of items 8, 20 and 3, stores the day of the year and closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Video;


public class SuperGiftPanel : MonoBehaviour
{
    public static SuperGiftPanel instance;
    /// <summary>
    /// Set back to 5 on each Show, so every showing counts down in full.
    /// </summary>
    float durationTime = 5;
    public GameObject countDown;
    public Text countDownText;
    public GameObject closeBtn;
    public Slider countDownSlider;

    public VideoPlayer player;
    public GameObject objTV;

    public string videoName;

    public GameObject iosVideoBtn;
    public GameObject GMGVideoBtn;
    void Awake()
    {
        instance = this;

        SetVideoPlayer();

        if (DataController.IsIos)
        {
            iosVideoBtn.SetActive(true);
            GMGVideoBtn.SetActive(false);
        }
        else
        {
            iosVideoBtn.SetActive(false);
            GMGVideoBtn.SetActive(true);
        }
    }

    private void SetVideoPlayer()
    {
        if (player != null)
        {
            // The path is the streaming assets folder plus videoName and ".mp4"; the video is
            // prepared and started in Awake, not on each Show.
            player.url = Application.streamingAssetsPath + "/" + videoName + ".mp4";
            player.Prepare();
            player.Play();
        }
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/SuperGiftPanel", 1000);
        instance.RefreshPage();
    }

    private void RefreshPage()
    {
        closeBtn.SetActive(false);
        durationTime = 5;
        countDown.SetActive(true);
        countDownSlider.gameObject.SetActive(true);
        // The slider runs from 4 down to 0 as the time falls from 5 to 1, so it is empty when the
        // text reads 00:01.
        countDownSlider.maxValue = durationTime - 1;
        // Stopping first keeps a repeated Show from running two countdowns on the same timer.
        StopAllCoroutines();
        StartCoroutine(StartCountDown());

        // The video surface is turned on half a second after the panel opens, and its image is
        // made fully opaque.
        Invoke("SetobjTVShowActive", 0.5f);
    }

    private void SetobjTVShowActive()
    {
        objTV.gameObject.SetActive(true);
        player.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
    }

    public void OnClickGMGVideoBtn()
    {
        GMGSDKAssist.AndroidPlayVideo(-1, 0, 0, FreeVideoResult);
    }

    IEnumerator StartCountDown()
    {
        // The value is clamped at 1 so the loop ends exactly at 00:01; after about 4 seconds the
        // countdown hides and the close button appears.
        while (durationTime > 1)
        {
            durationTime -= Time.deltaTime;
            if (durationTime < 1)
                durationTime = 1;
            SetCountDownText();
            countDownSlider.value = durationTime - 1;
            yield return null;
        }
        countDown.SetActive(false);
        countDownSlider.gameObject.SetActive(false);
        closeBtn.SetActive(true);
    }
    void SetCountDownText()
    {
        // The format holds a single digit: (int)4.7 shows as 00:04.
        countDownText.text = string.Format(("00:0{0}"), ((int)durationTime).ToString());
    }




    private void FreeVideoResult(bool _result)
    {
        // A false result changes nothing and the panel stays open.
        if (_result)
        {
            //隐藏本UI，显示成功UI
            PlayerPrefs.SetInt("SupergiftDateTime", DateTime.Now.DayOfYear);
            // The panel closes before the items are added and the tip is shown.
            OnCloseClick();

            ItemManager.instance.AddItem(8, 3);
            ItemManager.instance.AddItem(20, 3);
            ItemManager.instance.AddItem(3, 3);

            UIManager.instance.showAlertTip("开场飞行X3\n安全帽X3\n吸铁石X3");

        }
    }

    public void OnFreeVideoClick()
    {
        IosFreeVideoManager.PlayVideo(-1, 1, 30, FreeVideoResult);
    }

    public void OnCloseClick()
    {
        UIManager.instance.HidePanel("currentUI/SuperGiftPanel", false);
        System.GC.Collect();
    }
}
