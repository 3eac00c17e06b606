using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card of CardUI. Show flips it after a delay: the callback gets false when the card is edge-on
/// (time to turn the face up) and true when the flip has ended.
/// </summary>
public class CardItemUI : MonoBehaviour
{
    public bool isVipItem;
    public int m_Index;
    public CardItem m_CardItem;
    public Item m_BindItem;
    public bool Is_ShowContent;

    public GameObject objBack;
    public GameObject objFront;
    public GameObject objGot;
    public Image imgIcon;
    public Text textCount;
    public float m_FlipTime = 0.4f;

    public void OnClick()
    {
        if (!Is_ShowContent)
        {
            CardUI.instance.OnClickItem(this);
        }
    }

    public void Bind(CardItem card)
    {
        m_CardItem = card;
        m_BindItem = ItemManager.instance.CloneItem(card.itemId, card.count);
    }

    public void Show(CallBack_Void_B callback, float delay)
    {
        StartCoroutine(Flip(callback, delay));
    }

    IEnumerator Flip(CallBack_Void_B callback, float delay)
    {
        if (delay > 0) yield return new WaitForSeconds(delay);
        float half = m_FlipTime / 2;
        for (float t = 0; t < half; t += Time.deltaTime)
        {
            transform.localEulerAngles = new Vector3(0, 90 * t / half, 0);
            yield return null;
        }
        callback(false);
        for (float t = half; t > 0; t -= Time.deltaTime)
        {
            transform.localEulerAngles = new Vector3(0, 90 * t / half, 0);
            yield return null;
        }
        transform.localEulerAngles = Vector3.zero;
        callback(true);
    }

    /// <summary>Turns the face up; isGot marks the card as one the player received.</summary>
    public void ShowContent(bool isGot = true)
    {
        Is_ShowContent = true;
        objBack.SetActive(false);
        objFront.SetActive(true);
        objGot.SetActive(isGot);
        GameHelper.SetSpriteCustom(imgIcon, m_BindItem.spriteName);
        textCount.text = "x" + m_BindItem.Count;
    }

    /// <summary>Credits the card's item; showTip false leaves the tip to the caller.</summary>
    public void GiveReward(bool showTip = true)
    {
        ItemManager.instance.AddItem(m_BindItem.itemId, m_BindItem.Count);
        if (showTip)
        {
            UIManager.instance.ShowAlertPicTip(m_BindItem.itemId + "_" + m_BindItem.Count);
        }
    }

    public void Reset()
    {
        StopAllCoroutines();
        Is_ShowContent = false;
        m_CardItem = null;
        m_BindItem = null;
        transform.localEulerAngles = Vector3.zero;
        objBack.SetActive(true);
        objFront.SetActive(false);
        objGot.SetActive(false);
    }
}
