/*
 * A floating "+num" label. It starts at the given local position, rises by offsetY over one second
 * while its text fades out, and then destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlantingTreeRewardTips : MonoBehaviour {

    public Text tipText;
    [HowinInspectorLabel("金币上浮高度")]
    public float offsetY=100;
    private Vector3 endPos;

    public void Show(int num, Vector3 _pos)
    {
        endPos = _pos;
        tipText.text = "+" + num;
        transform.localPosition = _pos;
        transform.DOLocalMoveY(endPos.y + offsetY, 1f);
        // Called straight away, so the fade runs alongside the rise instead of after it; both
        // tweens last one second.
        OnMoveEnd();
    }

    public void OnMoveEnd()
    {
        var c = tipText.color;
        tipText.DOColor(new Color(c.r,c.g,c.b,0),1f).OnComplete(() => {
            Destroy(gameObject);
        });
    }

}
