/*
 * Wraps the GMGSDK Facebook calls for login, score ranking, sharing and score upload behind one
 * scene singleton, with editor shortcuts that use inspector-built test data instead of the SDK.
 * Login stores the returned user in m_UserInfo and then refreshes m_RankList, whose entries later
 * receive avatar textures cached by rank rows. SubmitScore merges the locally saved best score
 * with the user's Facebook score before saving and uploading it, gated by the login flags in
 * DataController.
 */
using System.Collections.Generic;
using UnityEngine;

public class FaceBookManager : MonoBehaviour
{
    public static FaceBookManager instance;

    [HowinInspectorLabel("无头像时图片")]
    public Texture2D m_NoIconTexture;


    /// <summary>
    /// Test entry i takes T_UserName[i], T_UserScore[i] and T_UserIcon[i], so each array needs at
    /// least T_TestNum items; T_UserId picks which index is the local player.
    /// </summary>
    public int T_TestNum;
    public string[] T_UserName;
    public string[] T_UserIcon;
    public int[] T_UserScore;
    public int T_UserId = 0;
    public ThirdUser T_UserInfo;
    public List<RankData> T_RankInfo;
    [ContextMenu("生成测试数据")]
    public void InitTestData()
    {
        T_RankInfo = new List<RankData>();
        for(int i = 0; i < T_TestNum; i++)
        {
            ThirdUser _info = new ThirdUser();
            _info.id = i.ToString();
            _info.name = T_UserName[i];
            _info.score = T_UserScore[i];
            _info.avatar = T_UserIcon[i];
            if(i == T_UserId)
            {
                _info.name = T_UserName[i] = "player";
            }

            T_RankInfo.Add(new RankData(_info, null));
        }

        T_RankInfo.Sort((x, y) =>
        {
            // Negating the comparison sorts by score descending: scores 5, 9, 7 become 9, 7, 5, so
            // list index plus one is the rank.
            return -x.m_ThirdUser.score.CompareTo(y.m_ThirdUser.score);
        });
    }

    public List<RankData> m_RankList = new List<RankData>();

    ThirdUser m_UserInfo = new ThirdUser();

    void Awake()
    {
        instance = this;

        // Runs in every build, so T_RankInfo is non-null once Awake has run.
        InitTestData();
    }

    public ThirdUser GetUserInfo()
    {
        // In the editor the player is the test entry whose id equals T_UserId as text; ids are
        // creation indices, so sorting does not change which entry matches.
        if (Application.isEditor)
        {
            int nCount = T_RankInfo.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (T_UserId.ToString().CompareTo(T_RankInfo[i].m_ThirdUser.id) == 0)
                {
                    return T_RankInfo[i].m_ThirdUser;
                }
            } 
        }
        // Outside the editor this is the user from the last login, possibly swapped for its ranked
        // copy.
        return m_UserInfo;
    }

    public void SetRankDataTexture(string _id, Texture2D _texture)
    {
        // Avatars are cached only while Facebook is enabled and logged in, and only the first
        // entry with a matching id receives the texture.
        if(DataController.instance.is_FaceBook == false)
        {
            return ;
        }
        if (DataController.Is_FaceBookLogin == false)
        {
            return ;
        }
        int nCount = m_RankList.Count;
        for(int i = 0; i < nCount; i++)
        {
            if(m_RankList[i].m_ThirdUser.id.CompareTo(_id) == 0)
            {
                m_RankList[i].m_Texture = _texture;
                break;
            }
        }
    }

    /// <summary>
    /// 接口
    /// </summary>
    public List<RankData> GetFacebookScoreRank()
    {
        if(Application.isEditor)
        {
            return T_RankInfo;
        }
        if(DataController.instance.is_FaceBook == false)
        {
            return null;
        }
        // Without a network only a tip is shown; the SDK request is still sent.
        if(PaymentManager.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.instance.showAlertTip("No network connection");
        }
        // The callback rebuilds m_RankList with no textures and replaces m_UserInfo with the
        // ranked entry of the same id, which carries the score SubmitScore reads; a null or empty
        // result leaves the old list in place.
        GMGSDK.GetFacebookScoreRank((List<ThirdUser> list) =>
        {
            if(list != null && list.Count > 0)
            {
                m_RankList.Clear();
                int nCount = list.Count;
                for (int i = 0; i < nCount; i++)
                {
                    m_RankList.Add(new RankData(list[i], null));
                    if (m_UserInfo.id.CompareTo(list[i].id) == 0)
                    {
                        m_UserInfo = list[i];
                    }
                }
            }
            else
            {
                Debug.LogError("未获取到数据");
            }
        });
        // Returns the shared list object itself, so callers see it change when the callback
        // refills it.
        return m_RankList;
    }

    /// <summary>
    /// 接口
    /// </summary>
    /// <returns>返回用户信息</returns>
    public ThirdUser LoginFaceBook(CallBack_Void_B _callBack)
    {
        // In the editor login succeeds without the SDK; Is_FaceBookLogin is set before the
        // callback runs and Is_FBLogined after it.
        if (Application.isEditor)
        {
            UIManager.instance.showAlertTip("Login Success");
            DataController.Is_FaceBookLogin = true;
            if (_callBack != null)
            {
                _callBack(true);
            }
            DataController.Is_FBLogined = true;
            return m_UserInfo;
        }
        bool _result = false;
        if(PaymentManager.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.instance.showAlertTip("No network connection");
            // Offline, null is returned and the callback is never invoked.
            return null;
        }
        Debug.LogError("进行登录操作");
        // A null info skips the callback; an info with an empty id counts as failure; otherwise
        // the ranking is refreshed and both login flags are set.
        GMGSDK.LoginToFacebook((info) =>
        {
            if(info != null)
            {
                m_UserInfo = info;
                if (string.IsNullOrEmpty(m_UserInfo.id))
                {
                    UIManager.instance.showAlertTip("Login Failed");
                    _result = false;
                }
                else
                {
                    UIManager.instance.showAlertTip("Login Success");
                    _result = true;
                    GetFacebookScoreRank();
                    DataController.Is_FaceBookLogin = true;
                    DataController.Is_FBLogined = true;
                }

                if (_callBack != null)
                {
                    _callBack(_result);
                }
            }
            else
            {
                Debug.LogError("未获取到数据");
            }

        });
        // Returns m_UserInfo as it is at this point; the callback assigns the new user whenever
        // the SDK answers.
        return m_UserInfo;
    }

    /// <summary>
    /// 分享到FB
    /// </summary>
    public bool ShareFaceBook(CallBack_Void_B _callBack = null, string _imagePath = "")
    {
        bool _result = false;
        GMGSDK.ShareFacebook((result) =>
        {
            _result = result;
            if (_callBack != null)
            {
                _callBack(result);
            }
        }, _imagePath);
        return _result;
    }

    /// <summary>
    /// 提交Facebook得分
    /// </summary>
    void SubmitBestScore(int _score, CallBack_Void_B _callBack = null)
    {
        if (Application.isEditor)
        {
            if (_callBack != null)
            {
                _callBack(true);
            }
            return;
        }
        GMGSDK.SubmitScoreToFacebook(_score, (result) =>
        {
            if (_callBack != null)
            {
                _callBack(result);
            }
        });

    }

    /// <summary>
    /// 上传得分
    /// </summary>
    /// <param name="_curScore">当前得分</param>
    public void SubmitScore(int _curScore = 0)
    {
        // Uploads the highest of the saved best, the Facebook score when logged in, and the
        // current score. Example: saved 120, Facebook 150, current 130 gives a best of 150, which
        // is not below 130, so 150 is saved and uploaded.
        int _uploadScore = 0;
        int _bestScore = GetBestScore();
        int _TempScore = 0;
        if (instance != null && DataController.instance.is_FaceBook && DataController.Is_FaceBookLogin)
        {
            //获得facebook上最高分数
            ThirdUser _UserInfo = instance.GetUserInfo();
            _TempScore = _UserInfo.score;
            if (_UserInfo != null)
            {
                if (_bestScore < _TempScore)
                {
                    _bestScore = _TempScore;
                }
            }
        }
        if (_bestScore < _curScore)
        {
            _uploadScore = _curScore;
        }
        else
        {
            _uploadScore = _bestScore;
        }
        // Saved even when Facebook is off; the value is at least the previous saved best, so the
        // local best cannot drop.
        SaveBestScore(_uploadScore);
        if (DataController.instance.is_FaceBook && DataController.Is_FaceBookLogin)
        {
            SubmitBestScore(_uploadScore);
        }
    }


    public int GetBestScore()
    {
        int _score = PlayerUtils.GetInt("BESTSCORE", 0);
        return _score;
    }


    public void SaveBestScore(int _score)
    {
        PlayerUtils.Save("BESTSCORE", _score);
    }
}

/// <summary>
/// Pairs a ranked user with an avatar texture, which stays null until a rank row downloads and
/// caches one.
/// </summary>
public class RankData
{
    public ThirdUser m_ThirdUser;
    public Texture2D m_Texture;

    public RankData(ThirdUser _thirdUser, Texture2D _texture)
    {
        m_ThirdUser = _thirdUser;
        m_Texture = _texture;
    }
}
