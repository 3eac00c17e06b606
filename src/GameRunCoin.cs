/*
 * Moves an item icon from a start point to a target with DOTween, then destroys it via GameHelper,
 * drops it from the tips UI coin list and plays that UI's coin effect.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GameRunCoin : MonoBehaviour
{
    public float m_duration = 0.4f;
    public Image m_image;

    public void init(TypeCollection itemID, Vector3 posStart, Vector3 posFinal)
    {
        gameObject.SetActive(true);
        Item item = ItemManager.instance.GetItem((int)itemID);
        GameHelper.SetSpriteCustom(m_image, item.spriteName);
        transform.position = posStart;

        // Cleanup is chained to the tween's completion, so removal happens only after the move
        // ends.
        transform.DOMove(posFinal, m_duration).OnComplete(removeCoin);
    }

    public void removeCoin()
    {
        GameHelper.DestroyObject(gameObject, GameRunUI.instance.m_tipsUI.m_runCoin.gameObject);
        GameRunUI.instance.m_tipsUI.m_listCoins.Remove(gameObject);
        GameRunUI.instance.m_tipsUI.ShowCoinEffect();
    }
}
