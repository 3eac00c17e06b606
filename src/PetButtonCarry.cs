/*
 * Sets the carry button and its tip from a callback: when the callback returns true for the
 * carried pet, the tip shows and the button hides; for any other pet the button follows the
 * callback and the tip stays hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetButtonCarry : MonoBehaviour
{
    public Text m_text;
    public Text m_carryTip;
    public string m_stringCarry = "一键携带";
    public string m_stringAlreadyCarry = "已携带";

    public void init(int PetId, CallBack_Bool_V callback)
    {
        if (callback())
        {
            if (PetManger.instance.getCurPetItemID() == PetId)
            {
                m_carryTip.enabled = true;
                gameObject.SetActive(!callback());
            }
            else
            {
                m_text.text = m_stringCarry;
                gameObject.SetActive(callback());
                m_carryTip.enabled = false;
            }
        }
        else
        {
            gameObject.SetActive(callback());
            m_carryTip.enabled = false;
        }
    }
  
}
