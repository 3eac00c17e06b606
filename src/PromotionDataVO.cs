/*
 * Holds one promotion entry: the text and URLs copied from the SDK result, the textures
 * PromotionBtn downloads for them, and a flag set once those downloads end.
 */
using UnityEngine;
using System;

/// <summary>
/// 通用开运营数据
/// </summary>
public class PromotionDataVO
{
    public int id;

    public string title;
    public string description;
    public string download_link;
    public string icon;
    public string img;
    public string banner;
    public bool isDone;

    public Texture2D iconTexture;
    public Texture2D imgTexture;
    public Texture2D bannerTexture;

    public System.Action<int> clickEvent;

    public PromotionDataVO() {
        isDone = false;
    }

    public override string ToString() {
        return "link:" + download_link + " id:" + id;
    }
}
