/*
 * IconRewardItem shows one reward's icon and count, replays its scale and position tweens, and
 * calls back when the position tween ends. RotateLblNum rolls one digit upward through three
 * labels toward a target, rotating the labels' roles after each step.
 */
using UnityEngine;

public class IconRewardItem : MonoBehaviour
{
	public UISprite Icon;
	public UILabel CountLbl;
	public Vector3 FromScale;
	public Vector3 ShowScale;
	public Vector3 HideScale;
	public TweenScale TsCurve;
	public TweenPosition TpCurve;
	
    public float ShowTime = 1f;

    private CallBack_Void AniEndCallback;
    private bool iconAniEnd = false;
    public void  Show(Item rewardInfo, CallBack_Void callback = null)
	{
        AniEndCallback = callback;
		Icon.spriteName = rewardInfo.spriteName;
        // Items 1040 to 1044 get a maximum icon size of 180 instead of 140.
        var iconMaxSize = (rewardInfo.itemId >= 1040 && rewardInfo.itemId <= 1044) ? 180 : 140;
        Icon.SetMaxScale(iconMaxSize);
        CountLbl.text = "×" + rewardInfo.Count;
		TsCurve.ResetToBeginning ();
        TsCurve.PlayForward();
        TpCurve.ResetToBeginning();
        TpCurve.PlayForward();
	}
	
	public void OnTsEnd()
	{
	}
	
	public void OnTpEnd()
	{
        if (null != AniEndCallback)
            AniEndCallback();
	}
}



public class RotateLblNum : MonoBehaviour
{
    public UILabel TopLbl;
    public UILabel MidLbl;
    public UILabel BtmLbl;


    public Vector3 TopPos;

    public Vector3 MidPos;

    public Vector3 BtmPos;

    public float Speed = 1f;

    int curNum = 0;

    float startTime = 0f;

    public int TargetNum ;
    bool isPositionRight = false;
    /// <summary>
    /// Only sets the target and the label texts; Update does the rolling, and at curNum 0 the top
    /// label reads -1.
    /// </summary>
    public void MoveToNum(int target)
    {
        TargetNum = target;

        TopLbl.text = (curNum - 1) + "";
        MidLbl.text = curNum + "";
        if ((curNum + 1) >= 10)
            BtmLbl.text = "0";
        else
            BtmLbl.text = (curNum + 1) + "";
    }

    public void SetNum(int num)
    {
        TargetNum = num;
        curNum = num;
        TopLbl.text = (curNum - 1) + "";
        MidLbl.text = curNum + "";
        if ((curNum + 1) >= 10)
            BtmLbl.text = "0";
        else
            BtmLbl.text = (curNum + 1) + "";

        TopLbl.transform.localPosition = TopPos;
        BtmLbl.transform.localPosition = BtmPos;
        MidLbl.transform.localPosition = MidPos;
    }

    void Update()
    {

        if(TargetNum==curNum)
        {
            if(!isPositionRight)//这里是为了防止过快出现重复的点，出现有时候高亮不对称问题，所以这里做了校正
            {
                if (MidLbl.transform.localPosition != MidPos || TopLbl.transform.localPosition != TopPos || BtmLbl.transform.localPosition != BtmPos)
                {
                    TopLbl.transform.localPosition = TopPos;
                    BtmLbl.transform.localPosition = BtmPos;
                    MidLbl.transform.localPosition = MidPos;
                }
                isPositionRight = true;
            }
            return;
        }
        isPositionRight = false;
        // Speed scales with the absolute gap while the roll only counts up and wraps, so from 8 to
        // 2 the factor is 6 while the digit passes 9, 0 and 1.
        int realSpeed = Mathf.Abs(TargetNum - curNum);
        startTime += Time.deltaTime * realSpeed * Speed;
        // Lerp clamps its factor at 1, so the middle label lands exactly on TopPos, which the
        // equality check below needs.
        MidLbl.transform.localPosition = Vector3.Lerp(MidPos, TopPos, startTime);
        BtmLbl.transform.localPosition = Vector3.Lerp(BtmPos, MidPos, startTime);
        if (MidLbl.transform.localPosition == TopPos)
        {
            curNum++;
            curNum %= 10;
            startTime = 0; 

            // Roles rotate: the old bottom becomes middle, the old middle becomes top, and the old
            // top is reused as bottom with the next digit, reaching BtmPos on the next frame's
            // Lerp.
            UILabel tmp = MidLbl;
            MidLbl = BtmLbl;
            BtmLbl = TopLbl;
            TopLbl = tmp;
            int num = curNum + 1;
            num %= 10;
            BtmLbl.text = num + "";
        }


    }


    public void SetNumColor(Color numColor)
    {
        TopLbl.color = numColor;
        MidLbl.color = numColor;
        BtmLbl.color = numColor;
    }
}
