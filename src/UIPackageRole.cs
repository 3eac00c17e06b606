/*
 * Shows the role gift package panel, package 120, and scales its particle effects to the screen's
 * aspect ratio.
 */
using UnityEngine;

public class UIPackageRole : UIPackageBasic 
{
    public static UIPackageRole instance;   

    public const string c_name = "UIPackageRole";

    public GameObject[] effects = null;

	// Use this for initialization
	public void Awake () 
    {
        instance = this;

        for (int i = 0; i < effects.Length; i++)
        {
            ParticleSystem[] sys = effects[i].GetComponentsInChildren<ParticleSystem>(true);
            for (int k = 0; k < sys.Length; k++)
            {
                // Multiplies each particle's start size by (width/height) / 1.7791667. At
                // 1920x1080 the ratio is about 1.7778, so the factor is about 0.9992.
                sys[k].startSize = 1.0f * Screen.width / Screen.height / 1.7791667f * sys[k].startSize;
            }
        }
	}

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        // Uses instance, which the panel's Awake sets once ShowPanelPoor has made it active.
        instance.init(payPos, 120, UIPackageRole.c_name, callback, true,true);
        MusicManager.instance.PlayPackageRole();
    }
}
