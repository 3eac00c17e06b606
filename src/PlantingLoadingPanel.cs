/*
 * Shows a "searching" transition between planting screens, using DOTween moves to the panel's
 * current position purely as timers. A forward show keeps the magnifier search animation running
 * for a random time, opens VisitOtherPlayerHomePanel, and then closes itself. A return show waits
 * backWaitTime and then opens PlantingTreePanel. In both cases the swaying DOTween objects restart
 * on entry and play backwards on exit, and the panel moves on top of the new screen for 0.5
 * seconds before hiding.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 种树界面的找人界面
/// </summary>
public class PlantingLoadingPanel : IptvPanel
{

    public static PlantingLoadingPanel instance;

    [HowinInspectorLabel("返回时等待时间")]
    public float backWaitTime = 5;
    public float minTime;
    public float maxTime;
    public Animator searchAnimator;
    public GameObject bgImage;
    public GameObject magnifier;

    /// <summary>
    /// The search duration in seconds, chosen again on each forward show.
    /// </summary>
    float randomValue = 0;

    private bool isSearching = false;

    /// <summary>
    /// Cached in Awake and used as the target of the timer tweens.
    /// </summary>
    Transform selfTransform;
    /// <summary>
    /// 动画的游戏物体
    /// </summary>
    public DOTweenAnimation[] dotweenGameObjects;
    /// <summary>
    /// 动画的游戏物体目标位置和初始位置
    /// </summary>
    Vector3[] dotweenObjectTarPos;
    Vector3[] dotweenOrginPos;

    void Awake()
    {
        instance = this;
        selfTransform = this.transform;
        // Positions and end values are captured here, before any tween has moved the objects;
        // every array entry must be non-null.
        InitOrginPosition();
        InitTargetPosition();
    }

    /// <summary>
    /// 显示加载页面
    /// </summary>
    /// <param name="isBack">true 表示返回</param>
    public static void Show(bool isBack = false)
    {
        UIManager.instance.ShowPanel("currentUI/PlantingLoadingPanel", 1000);
        if (!isBack)
        {
            instance.RefreshPage();
        }
        else
        {
            instance.BackRefreshPage();
        }
    }

    /// <summary>
    /// 返回刷新页面
    /// </summary>
    private void BackRefreshPage()
    {
        ShowDotweenAnimation();
        // Moving to the position the panel already has changes nothing visible; this acts as a
        // backWaitTime-second delay before the callback runs.
        selfTransform.DOLocalMove(selfTransform.localPosition, backWaitTime).OnComplete(() =>
        {
            BackPlayDotweenAnimation();
            PlantingTreePanel.Show();

            // Keeps this panel drawn above the panel just shown until it closes 0.5 seconds later.
            transform.SetAsLastSibling();
            selfTransform.DOLocalMove(selfTransform.localPosition, 0.5f).OnComplete(() =>
            {
                Close();
            });
        });
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    private void RefreshPage()
    {
        magnifier.SetActive(false);
        bgImage.SetActive(false);
        // A float range, so with minTime 2 and maxTime 4 the search lasts anywhere from 2 to 4
        // seconds, after the 0.5-second lead-in.
        randomValue = Random.Range(minTime, maxTime);
        isSearching = true;

        ShowAnimation(true);
        ShowDotweenAnimation();
        selfTransform.DOLocalMove(selfTransform.localPosition, 0.5f).OnComplete(() =>
        {
            magnifier.SetActive(true);
            bgImage.SetActive(false);

            selfTransform.DOLocalMove(selfTransform.localPosition, randomValue).OnComplete(() =>
            {
                magnifier.SetActive(false);
                bgImage.SetActive(false);
                ShowAnimation(false);
                BackPlayDotweenAnimation();

                VisitOtherPlayerHomePanel.Show();

                transform.SetAsLastSibling();
                selfTransform.DOLocalMove(selfTransform.localPosition, 0.5f).OnComplete(() =>
                {
                    Close();
                });
            });
        });
    }

    /// <summary>
    /// 动画游戏物体目标位置
    /// </summary>
    private void InitTargetPosition()
    {
        dotweenObjectTarPos = new Vector3[dotweenGameObjects.Length];
        for (int i = 0; i < dotweenGameObjects.Length; i++)
        {
            int index = i;
            // Reads the end value set on each DOTweenAnimation in the Inspector.
            dotweenObjectTarPos[i] = dotweenGameObjects[index].endValueV3;
        }
    }

    /// <summary>
    /// 动画游戏物体初试值
    /// </summary>
    private void InitOrginPosition()
    {
        dotweenOrginPos = new Vector3[dotweenGameObjects.Length];
        for (int i = 0; i < dotweenGameObjects.Length; i++)
        {
            int index = i;
            dotweenOrginPos[i] = dotweenGameObjects[index].transform.localPosition;
        }
    }

    /// <summary>
    /// 显示摇摆动画
    /// </summary>
    private void ShowDotweenAnimation()
    {
        for (int i = 0; i < dotweenGameObjects.Length; i++)
        {
            int index = i;
            if (dotweenGameObjects[index] == null)
                continue;
            // Restarting from the beginning each time means the panel can be shown again and again
            // and still animate from the start.
            dotweenGameObjects[index].DORestart(true);
        }
    }

    /// <summary>
    /// 返回播放摇摆动画
    /// </summary>
    private void BackPlayDotweenAnimation()
    {
        for (int i = 0; i < dotweenGameObjects.Length; i++)
        {
            int index = i;
            if (dotweenGameObjects[index] == null)
                continue;
            // Playing backwards returns each object toward its start value as the panel exits.
            dotweenGameObjects[index].DOPlayBackwards();
        }
    }

    /// <summary>
    /// 初始化摇摆动画
    /// </summary>
    private void InitDotweenAnimation()
    {
        for (int i = 0; i < dotweenGameObjects.Length; i++)
        {
            int index = i;
            // Snaps each object to the end value captured in Awake, ignoring any running tween.
            dotweenGameObjects[index].transform.localPosition = dotweenObjectTarPos[index];
        }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    /// <param name="_isShow"></param>
    private void ShowAnimation(bool _isShow)
    {
        // Turning the Animator off freezes the search animation on its current frame.
        searchAnimator.enabled = _isShow;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        UIManager.instance.HidePanel("currentUI/PlantingLoadingPanel");
    }

}
