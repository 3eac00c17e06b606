/*
 * Coin purchase prompt kept as a singleton set in Awake. Show opens the panel, stores the listener
 * and calls ShowPage. ShowPage pauses a running game and records that in flag before Refresh
 * writes the offer text for the coin pack. Closing hands cancellation to the listener if there is
 * one; otherwise it resumes the game only when this panel paused it.
 */
using UnityEngine;

public class BuyCoinUI : MonoBehaviour 
{

    public const string Name = "BuyCoinAlertView";
    private int reqCode = -1;
    private BuyCoinType type = BuyCoinType.Coin_10000;

    public OnConfirmPaymentListener mListener;
    
	public GameObject doubleCoinBtn;
	public GameObject okBtn;

	public UILabel info;

    private bool flag;

    public static BuyCoinUI instance;

    public static void Show(BuyCoinType type,int reqCode, OnConfirmPaymentListener listener,int depth = 2000)
	{
        UIManager.instance.ShowPanel(Name, depth);
        instance.mListener = listener;
        // instance is assigned in Awake, so it must exist before any field here is used.
        instance.ShowPage(type, reqCode);
	}

    private void ShowPage(BuyCoinType type, int reqCode)
    {
        // This is an assignment, not a comparison: flag remembers whether the game was running so
        // OnClose knows whether to restore it.
        if (flag = LTUIInterface.instance.IsGameRunState())
        {
            LTUIInterface.instance.SaveGameStateAndPause();
        }
        this.type = type;
        this.reqCode = reqCode;
        Refresh();
    }

    public static void Hide()
    {
        if (instance != null && instance.gameObject.activeSelf)
        {
            UIManager.instance.HidePanel(Name, false);
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Refresh()
    {
        doubleCoinBtn.SetActive(false);
		// The double-coin button is always hidden, and the OK button is moved to a fixed position.
		okBtn.transform.localPosition = new Vector3(0, -271.1425f, 0);

        if (type == BuyCoinType.Coin_10000)
        {
			info.text = "金币不够啦！是否花2元购买10000金币？";
        } 
        else if(type == BuyCoinType.Coin_60000)
		{
			info.text = "金币不够啦！是否花6元购买60000金币？";
		}else if(type == BuyCoinType.Coin_30000)
		{
			info.text = "金币不够啦！是否花4元购买30000金币？";
		}
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        if (instance.mListener != null)
        {
            instance.mListener.OnCancel();
        }
        else
        {
            if (flag)
            {
                LTUIInterface.instance.ReverseGameState();
            }
        }
    }

    public void OkButtonClick()
    {
		if (mListener != null)
		{
			// Confirming only forwards to the listener; with no listener nothing happens.
			mListener.OnConfirm();
		}
    }

    public void OnDoubleCoin()
    {

    }

    public void PayResult(bool isPayOk, int cid, int num)
    {
        // Only a successful payment closes the panel; a failure leaves it open.
        if (isPayOk)
        {
            UIManager.instance.HidePanel(Name, false);
        }
    }
}
