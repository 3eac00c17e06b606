/*
 * Keeps whether the first-revive guide is still due, as a flag saved through PlayerUtils under
 * GUIDE_RESURRECTION.
 */
using UnityEngine;

public class UIGuideManager : MonoBehaviour
{
    public static UIGuideManager instance;
    public static bool UI_IsGuide = true;

    private int _GuideResurrection = -1;//本地第一次复活引导
    public bool Is_GuideResurrection
    {
        get
        {
            // -1 means not yet loaded, so storage is read once; a stored 0 means still due, and
            // setting false saves 1.
            if (_GuideResurrection == -1) {
                _GuideResurrection = PlayerUtils.GetInt("GUIDE_RESURRECTION", 0);
            }
            return _GuideResurrection == 0;
        }
        set
        {
            _GuideResurrection = value?0:1;
            PlayerUtils.Save("GUIDE_RESURRECTION", _GuideResurrection);
        }
    }

    void Awake()
    {
        instance = this;
    }
}
