/*
 * Runs a short countdown before the close button appears, while offering a reward video for a pet.
 * Show opens the panel and starts the CountDown coroutine. Watching a video pauses the countdown
 * through isPause, and a successful result stops it, grants the pet and closes the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PetGiftUI : MonoBehaviour
{
    public static PetGiftUI instance;
    public Text countDownText;
    public Slider countDownSlider;
    /// <summary>
    /// The countdown runs this value from 5 down to 1, so the slider spans 4 to 0.
    /// </summary>
    private float durationTime = 5;
    public GameObject iosVideoBtn;
    public GameObject GMGVideoBtn;

    public GameObject btnClose;
    private bool isPause = false;



    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        if (DataController.IsIos)
        {
            iosVideoBtn.SetActive(true);
            GMGVideoBtn.SetActive(false);
        }
        else
        {
            GMGVideoBtn.SetActive(true);
            iosVideoBtn.SetActive(false);
        }
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/PetGiftPanel", 1000);
        instance.StartCountDown();
    }

    private void StartCountDown()
    {
        countDownSlider.maxValue = durationTime - 1;
        countDownSlider.gameObject.SetActive(true);
        StopAllCoroutines();
        // StopAllCoroutines first makes sure only one countdown runs, even if Show is called
        // again.
        StartCoroutine("CountDown");
    }

    private IEnumerator CountDown()
    {
        while (durationTime > 1)
        {
            if (isPause)
            {
                // Yielding a plain value waits one frame, so a paused countdown idles without
                // using deltaTime.
                yield return 1;
                continue;
            }
            durationTime -= Time.deltaTime;

            // Clamped so the slider never goes below 0 and the text ends at 00:01.
            if (durationTime < 1) durationTime = 1;
            SetCountDownText();
            countDownSlider.value = durationTime - 1;
            yield return 1;
        }

        countDownSlider.gameObject.SetActive(false);
        btnClose.SetActive(true);
    }

    public void OnCLickGMGVideoBtn()
    {
        isPause = true;
        GMGSDKAssist.AndroidPlayVideo(-16, 0, 0, (bool _result) =>
        {
            isPause = false;
            if (_result)
            {
                StopAllCoroutines();
                FreeVideoResult();
            }
        });
    }

    private void SetCountDownText()
    {
        // Truncates the remaining time; 4.7 shows as 00:04.
        countDownText.text = string.Format("00:0{0}", ((int)durationTime).ToString());
    }

    public void OnFreeVideoButtonClick()
    {
        isPause = true;
        IosFreeVideoManager.PlayVideo(-16, 0, 0, (bool _result) =>
        {
            isPause = false;
            if (_result)
            {
                StopAllCoroutines();
                FreeVideoResult();
            }
        });
    }

    private void FreeVideoResult()
    {
        GetGiftReward();
        OnCloseClick();
    }

    private void GetGiftReward()
    {
        Item _item = ItemManager.instance.GetItem((int)PetId.金翼天马);
        PetManager.instance.SavePetHatchState(37, HatchState.已购买未开始孵化);

        // Adds 1 minus the current count of the PetId.金翼天马 item to id 37, then sets level 1, much
        // as PetAttr.dealSuccess does on unlock.
        ItemManager.instance.AddItem(37, 1 - _item.Count);
        ItemManager.instance.UpgradeItemTo(37, 1);
        UIManager.instance.showAlertTip("恭喜获得金翼天马");

    }

    public void OnCloseClick()
    {
        UIManager.instance.HidePanel("currentUI/PetGiftPanel", true);
    }
}
