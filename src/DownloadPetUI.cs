/*
 * Show opens the panel at the given z and labels it with the pet item's name. It starts a
 * coroutine on the panel that checks once per frame whether PetModelManager has loaded the pet's
 * model. Once the model is loaded, the panel hides and the callback, if there is one, runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows a pet's download while PetModelManager loads it, then closes and calls back.</summary>
public class DownloadPetUI : MonoBehaviour
{
    public const string Name = "DownloadPetPanel";
    public Text textTip;

    public static void Show(int petId, int z, CallBack_Void callBack)
    {
        GameObject panel = UIManager.instance.ShowPanel(Name, z);
        DownloadPetUI ui = panel.GetComponent<DownloadPetUI>();
        ui.textTip.text = "正在下载" + ItemManager.instance.GetItem(petId).name;
        ui.StartCoroutine(ui.WaitLoaded(petId, callBack));
    }

    IEnumerator WaitLoaded(int petId, CallBack_Void callBack)
    {
        while (!PetModelManager.SharedPetModelManager().IsLoadPetModel(petId)) yield return null;
        UIManager.instance.HidePanel(Name, false);
        if (callBack != null) callBack();
    }
}
