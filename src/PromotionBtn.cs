/*
 * Shows a promotion entry as an icon or banner button. On enable, and only on iOS, it sets
 * PromotionManager's show flag from the badge item count and asks GMGSDK for promotion data. If
 * the list is non-empty and CheckIsPromotion passes, the first entry is copied into a
 * PromotionDataVO and its icon, banner and detail images are downloaded in a coroutine. After each
 * image arrives, the callback re-evaluates hasPromotion, updates the RawImage and parent object,
 * and sends a display log. A click opens PromotionDetailUI when hasDetail is set, and the
 * manager's URL opener otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class PromotionBtn : MonoBehaviour {
    public Button btn;
    public RawImage img;
    public GameObject objFather;
    [HowinInspectorLabel("位置")]
    public PromotionPos pos;
    [HowinInspectorLabel("类型")]
    public PromotionType btnType;
    [HowinInspectorLabel("拥有详情")]
    public bool hasDetail = false;
    [HowinInspectorLabel("是否使用推送Texture")]
    public bool usePromotionTex = true;
    public bool is_ShowFather = false;

    public PromotionUIItem[] uiItems;
    private PromotionManager mgr;

    private PromotionDataVO[] datas;

    /// <summary>
    /// Entry built by Init from the first SDK result; it stays null until then, and OnBtnClick
    /// passes it on as it is.
    /// </summary>
    PromotionDataVO data = null;

    private static PromotionBtn _instance;
    public static PromotionBtn instance { get { return _instance; } }

    /// <summary>
    /// Whether the button has something to show; recomputed each time an image download completes.
    /// </summary>
    public bool hasPromotion = false;

    /// <summary>
    /// Attempts per image; with count-- &gt; 0 starting at 3, each download loop runs at most three
    /// times.
    /// </summary>
    private const int ERROR_COUNT = 3;
    public void Init() {
        GMGSDK.GetGamePromotionData(true, 0, (List<GameShowData> _list) => {
            if (_list != null) {
                if (_list.Count > 0 && PromotionManager.instance.CheckIsPromotion()) {
                    Debug.LogError("id:" + _list[0].id);
                    Debug.LogError("data:" + _list[0].ToString());
                    GameShowData data = _list[0];
                    this.data = new PromotionDataVO();
                    this.data.id = data.id;
                    this.data.title = data.title;
                    this.data.description = data.description;
                    this.data.download_link = data.downloadUrl;
                    this.data.icon = data.icon;
                    this.data.img = data.img;
                    this.data.banner = data.banner;
                    this.data.clickEvent = data.clickEvt;

                    // The callback runs once for each image that downloads, up to three times, so
                    // hasPromotion, the visuals and the log call are re-run each time. Example: an
                    // ICON button with hasDetail set gets hasPromotion false after the icon
                    // arrives, then true once the detail image also arrives.
                    StartDownImg(this.data, () => {
                        Debug.LogError("Down Image Complete");
                        if (btnType == PromotionType.ICON) {
                            if (this.data.iconTexture == null) {
                                // Without an icon, the button counts only if it has a detail page
                                // and a loaded detail image.
                                if (this.data.imgTexture == null || !hasDetail) {
                                    hasPromotion = false;
                                } else {
                                    hasPromotion = true;
                                }
                            } else {
                                if (img != null && usePromotionTex) {
                                    img.texture = this.data.iconTexture;
                                    img.gameObject.SetActive(true);
                                }
                                if (hasDetail) {
                                    if (this.data.imgTexture != null) {
                                        hasPromotion = true;
                                    } else {
                                        hasPromotion = false;
                                    }
                                } else {
                                    hasPromotion = true;
                                }

                                if (is_ShowFather && objFather != null) {
                                    objFather.SetActive(true);
                                }
                            }
                        } else {
                            // Banner buttons depend only on the banner texture; without it the
                            // parent object is hidden.
                            if (this.data.bannerTexture == null) {
                                hasPromotion = false;
                                if (is_ShowFather && objFather != null) {
                                    objFather.SetActive(false);
                                }
                            } else {
                                hasPromotion = true;
                                if (img != null) {
                                    img.gameObject.SetActive(true);
                                }
                                if (img != null && usePromotionTex) {
                                    img.texture = this.data.bannerTexture;
                                }
                                if (is_ShowFather && objFather != null) {
                                    objFather.SetActive(true);
                                }
                            }
                        }
                        GMGSDK.SendGamePromotionLog((int)pos, this.data.id);

                    });
                }
            }
        });
    }

    private void Awake() {
        _instance = this;
        mgr = PromotionManager.instance;
    }

    private void OnEnable() {
        // Only iOS fetches promotions here; on other platforms OnEnable does nothing.
        if (DataController.Is_IOS) {
            // Is_ShowPromotion is set from whether the player holds at least one badge item,
            // before Init queries the SDK.
            if (ItemManager.instance.GetItem(ItemID.Asian_Games_Badge).Count > 0) {
                PromotionManager.instance.Is_ShowPromotion = true;
            }
            else {
                PromotionManager.instance.Is_ShowPromotion = false;
            }

            Init();
        }
       
    }

    public void OnBtnClick() {
        // data may still be null at click time; the detail path then shows nothing, because OpenUI
        // returns on null.
        if (hasDetail) {
            PromotionDetailUI.OpenUI(pos, data);
        }
        else {
            mgr.OpenUrl(pos, data);

        }
    }

    public void StartDownImg(PromotionDataVO tempData, System.Action call = null) {
        StartCoroutine(DownImgLater(tempData, call));
    }

    /// <summary>
    /// Downloads the icon, banner and detail image in that order, one after another, writing each
    /// texture into the shared PromotionDataVO.
    /// </summary>
    public IEnumerator DownImgLater(PromotionDataVO tempData, System.Action call = null) {
        PromotionDataVO vo = tempData;
        int count = ERROR_COUNT;
        while (count-- > 0) {
            WWW iconWWW = new WWW(vo.icon);
            yield return iconWWW;

            Debug.LogError(" error " + iconWWW.error + "icon " + vo.icon);

            if (string.IsNullOrEmpty(iconWWW.error)) {
                // A texture 32 pixels wide or less counts as a failed attempt and is retried, the
                // same as a request error.
                if (iconWWW.texture != null && iconWWW.texture.width > 32) {
                    vo.iconTexture = iconWWW.texture;
                    if (call != null) {
                        call();
                    }

                    Debug.LogError("获取到贴图：" + vo.icon);
                    break;
                }
            }
            // Only failed attempts are disposed; a successful request is left as is and its
            // texture kept.
            iconWWW.Dispose();
            iconWWW = null;
        }
        count = ERROR_COUNT;
        while (count-- > 0) {
            WWW bannerWWW = new WWW(vo.banner);
            yield return bannerWWW;

            Debug.LogError(" error " + bannerWWW.error + "Banner " + vo.banner);
            if (string.IsNullOrEmpty(bannerWWW.error)) {
                if (bannerWWW.texture != null && bannerWWW.texture.width > 32) {
                    vo.bannerTexture = bannerWWW.texture;

                    if (call != null) {
                        call();
                    }

                    Debug.LogError("获取到banner" + vo.banner);
                    break;
                }
            }
            bannerWWW.Dispose();
            bannerWWW = null;
        }
        count = ERROR_COUNT;
        while (count-- > 0) {
            WWW imgWWW = new WWW(vo.img);
            yield return imgWWW;

            Debug.LogError(" error " + imgWWW.error + "Banner " + vo.img);
            if (string.IsNullOrEmpty(imgWWW.error)) {
                if (imgWWW.texture != null && imgWWW.texture.width > 32) {
                    vo.imgTexture = imgWWW.texture;

                    if (call != null) {
                        call();
                    }

                    Debug.LogError("获取到img" + vo.img);
                    break;
                }
            }
            imgWWW.Dispose();
            imgWWW = null;
        }
        // Set after all three loops finish, whether or not any image arrived.
        vo.isDone = true;

    }
}
