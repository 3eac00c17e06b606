/*
 * Shows and hides the wait panel by its resource path, placing it 1000 above the current top panel
 * depth.
 */
using UnityEngine;

public class LoadWaitUI : MonoBehaviour {


    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/LoadWaitUI",UIManager.instance.GetTopPanelZ() +1000);
    }

    public void OnClose() {

		GameHelper.HidePanelCustom (UIManager.instance, "currentUI/LoadWaitUI", false);
    }
}
