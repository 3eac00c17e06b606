/*
 * Resurrection diamond tip: closing hides the 6 or 12 variant panel chosen by type, then calls
 * PayPlayerResurrection.
 */
using UnityEngine;

public class BuyDiamondTipOnResurrectionUI : MonoBehaviour 
{
    public UILabel info;
    /// <summary>
    /// 1"6元购买钻石";2代表其他
    /// </summary>
    public int type = 1;//默认是6元购买钻石

    public void OnClose()
    {
        // Any type other than 1 maps to the 12 panel.
        if (type == 1)
        {
			UIManager.instance.HidePanel ("BuyDiamondTipOnResurrection6Panel", false);
        }
        else
        {
			UIManager.instance.HidePanel ("BuyDiamondTipOnResurrection12Panel", false);
        }
        LTUIInterface.instance.PayPlayerResurrection();
    }

    public void OnBuy()
    {
    }
}
