using UnityEngine;

/// <summary>One digit wheel of a rolling counter: it rolls one step at a time toward targetNum.</summary>
public class RotateNumAniV2 : MonoBehaviour
{
    public UILabel NumLbl;
    public int targetNum;
    public float StepTime = 0.05f;

    int curNum;
    float time;

    public void MoveToNum(int num)
    {
        curNum = targetNum = num;
        NumLbl.text = curNum.ToString();
    }

    void Update()
    {
        if (curNum == targetNum) return;
        time += Time.deltaTime;
        if (time < StepTime) return;
        time = 0f;
        curNum = (curNum + 1) % 10;
        NumLbl.text = curNum.ToString();
    }
}
