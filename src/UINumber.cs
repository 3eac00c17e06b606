using UnityEngine;
using UnityEngine.UI;

/// <summary>A big number on the run panel (the count-down).</summary>
public class UINumber : MonoBehaviour
{
    public Text m_textNumber;

    public void init(string number, CallBack_Void callBack)
    {
        m_textNumber.text = number;
        if (callBack != null) callBack();
    }
}
