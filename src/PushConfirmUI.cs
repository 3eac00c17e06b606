/*
 * The OK button grants 10 diamonds, shows a tip and destroys its own object at once.
 */
using UnityEngine;

public class PushConfirmUI : MonoBehaviour {

   
	public void OnClickOK()
    {
        UIManager.instance.showAlertTip("恭喜获得" + 10 + "钻石");
        ItemManager.instance.AddItem((int)Item_ID.ITEM_ID_DIAMOND, 10);
        DestroyImmediate(this.gameObject);
    }
}
