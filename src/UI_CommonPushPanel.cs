using UnityEngine;

/// <summary>A push offer card shown inside another panel (the endless result): the PushMessage's place and card texts.</summary>
public class UI_CommonPushPanel : MonoBehaviour
{
    public UILabel PositionLbl;
    public UILabel CardLbl;
    public GameObject PushItem;

    [HideInInspector]
    public PushMessage pushMessage;
    [HideInInspector]
    public PayPos payPos = PayPos.NULL;

    /// <summary>Sets the pay place that a purchase from this card is logged under.</summary>
    public void Init(PayPos pos)
    {
        payPos = pos;
    }

    public void ShowPushItemUI()
    {
        if (pushMessage == null) return;
        PositionLbl.text = pushMessage.positionDes;
        CardLbl.text = pushMessage.cardDes;
        PushItem.SetActive(true);
    }
}
