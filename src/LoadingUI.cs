/*
 * Runs the startup loading screen. It picks a background texture by screen shape and an event
 * flag, then starts loading scene index 1 asynchronously. It also offers a progress setter and a
 * completion hook. Other code calls OnLoadComplete once loading ends; it hides this panel, opens
 * the main UI and any optional popups, and switches off the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LoadingUI : MonoBehaviour
{
	public Slider m_Slider;

	public static LoadingUI instance;
    public Texture m_AdrLoading;//安卓比例图
    public Texture m_IosLoading;//IOS比例图
    public RawImage imgBG;
	private AsyncOperation async;

	public Texture m_AdrLoadingSpring;//安卓比例图
	public Texture m_IosLoadingSpring;//IOS比例图

	void Awake()
	{
		instance = this;
		StepLoggerManager.Instance.SendStep(2);
	}

	void OnEnable()
	{
		// Width over height: 1024x768 gives 1.333 and takes the first branch, while 1920x1080
		// gives 1.778 and takes the second. So only ratios from 1.3 up to, but not including, 1.7
		// use the IOS textures.
		float wh = (float)Screen.width / (float)Screen.height;
		// 一般来说 4:3的分辨率，wh的值将等于1.333333  16:9的分辨率，wh的值将等于1.7777777
		if (wh >= 1.3f && wh < 1.7)
		{
            if (DataController.instance.isOpenNewYearParty)
            {
                imgBG.texture = m_IosLoadingSpring;
            }
            else
            {
                imgBG.texture = m_IosLoading;
            }

        }
		else
		{
            if (DataController.instance.isOpenNewYearParty)
            {
                imgBG.texture = m_AdrLoadingSpring;
            }
            else
            {
                imgBG.texture = m_AdrLoading;
            }
        }
	}

	// Use this for initialization
	void Start()
	{
        m_Slider.value = 0.01f; //临时逻辑
		StartCoroutine(loadScene());
	}

	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync(1);
		yield return async;
	}


	public void SetProgressValue(float _value)
	{
		m_Slider.value = _value;
	}
	//加载完成后调用该接口
	public void OnLoadComplete()
	{
		StepLoggerManager.Instance.SendStep(3);

		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/LoadingUI", true);
		MainUI.Show(true);
		


		if (LoginManager.instance.Is_ShowPoundEggUI)
		{
            PoundEggUI.Show();      

        }



        if (PaymentManager.instance.paymentSdk.isCUCard() || AldeniaManager.instance.aldeniaSDK.IsCU())
        {
            //进入MainUI，显示联通个人中心
            CUUserPanel.Show();
           
        }

		DataController.instance.m_MainCamera = Camera.main;
		// Camera.main is stored in DataController before the camera object is deactivated, because
		// Camera.main cannot find an inactive camera afterwards.
		DataController.instance.m_MainCamera.gameObject.SetActive(false);

		DemoSceneManager.Instance.CameraMoveFar();

	}



	public void StartLoadImages(CallBack_Void _callBack)
	{
		StartCoroutine(LoadImages(_callBack));
	}

	IEnumerator LoadImages(CallBack_Void _callBack)
	{
		// The callback runs only after ImageUtil.LoadAllAync has finished, and it is skipped when
		// null.
		yield return StartCoroutine(ImageUtil.LoadAllAync());

		if (_callBack != null)
		{
			_callBack();
		}
	}


}
