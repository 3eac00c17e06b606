using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The World Cup's loading screen: WorldCupUI opens it when the player enters a match; when the
/// progress is full the match starts from role select, which is in World Cup mode.
/// </summary>
public class LoadingWCUI : MonoBehaviour
{
    public static LoadingWCUI instance;
    public Text textProgress;
    public float loadTime = 1.5f;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/LoadingWCUI", (int)UIPriority.overUI);
        instance.StartCoroutine(instance.Load());
    }

    IEnumerator Load()
    {
        float time = 0f;
        while (time < loadTime)
        {
            textProgress.text = Mathf.FloorToInt(100f * time / loadTime) + "%";
            time += Time.deltaTime;
            yield return null;
        }
        textProgress.text = "100%";
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/LoadingWCUI", true);
        RoleUI.instance.OnClickStartGame();
        UIManager.instance.HidePanel("currentUI/RoleUI", true);
    }
}
