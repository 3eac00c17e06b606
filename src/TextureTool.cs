/*
 * Downloads and caches textures for IDownTexture callers. TextureTool is a lazily created
 * singleton GameObject. Its Init makes an ImageCache folder under persistentDataPath and starts
 * the UpdateDown coroutine. DownTexture registers one DownTextureVO per URL in dataDic. On each
 * pass, the coroutine loads each pending entry from its cache file or from the URL, saves
 * downloads as PNG, and hands the texture to the waiting callbacks. It then rebuilds the pending
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// One URL's cache entry: the cache file path, the loaded texture, and the callers waiting for it.
/// </summary>
public class DownTextureVO
{
    string url;
    string path;
    Texture2D texture;
    List<IDownTexture> callbackList = new List<IDownTexture>();
    /// <summary>
    /// Reused buffer that holds the callers during delivery, so a caller that registers again
    /// meanwhile lands in the emptied callbackList.
    /// </summary>
    List<IDownTexture> sendList = new List<IDownTexture>();

    public DownTextureVO(string path, string url, IDownTexture callback)
    {
        this.url = url;
        // The cache file name is the URL's hash code with no extension; a hash of -12345 gives
        // ".../ImageCache/-12345".
        this.path = path + url.GetHashCode();
        AddCallback(callback);
    }

    public string Path
    {
        get
        {
            return this.path;
        }
    }

    public string Url
    {
        get
        {
            return this.url;
        }
    }

    public bool HasCallback
    {
        get
        {
            return callbackList != null && callbackList.Count > 0;
        }
    }

    public void AddCallback(IDownTexture callback)
    {
        if (callback == null) return;
        // Repeated registrations of the same caller are ignored, so it is notified once per
        // delivery.
        if (callbackList.Count == 0 || callbackList.IndexOf(callback) == -1)
        {
            callbackList.Add(callback);
        }
    }
    
    public bool HasTexture
    {
        get
        {
            return texture != null;
        }
    }

    public void SendCallback(Texture2D texture)
    {
        // A null texture keeps the stored one; callers then receive that, which is null after a
        // failed first load.
        if (texture != null) this.texture = texture;
        SendCallback();
    }

    public void SendCallback()
    {
        // The list is emptied before delivery, so each caller is notified at most once; inactive
        // callers are dropped and must call DownTexture again.
        if (!HasCallback) return;
        sendList.Clear();
        sendList.AddRange(callbackList);
        callbackList.Clear();
        for (int i=0; i< sendList.Count; i++)
        {
            var c = sendList[i];
            if(c != null && c.IsActive())
            {
                c.TextureComplete(url, texture);
            }
        }
    }
}

public class TextureTool : MonoBehaviour
{
    static TextureTool mInstance;
    /// <summary>
    /// Created on first use as a new GameObject; Init runs only then.
    /// </summary>
    static TextureTool Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("TextureTool").AddComponent<TextureTool>();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// One entry per URL, kept for the tool's lifetime so that loaded textures are reused.
    /// </summary>
    Dictionary<string, DownTextureVO> dataDic = new Dictionary<string, DownTextureVO>();
    /// <summary>
    /// The coroutine walks this snapshot instead of dataDic, so AddDownTexture can add entries
    /// while the coroutine is suspended mid-pass.
    /// </summary>
    List<DownTextureVO> dataList = new List<DownTextureVO>();
    string path;
    void Init()
    {
        path = Application.persistentDataPath + "/ImageCache/";
        HowinLog.Log("ImageCachePath", path);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        StartCoroutine(UpdateDown());
    }

    public static void DownTexture(string url, IDownTexture callback)
    {
        Instance.AddDownTexture(url, callback);
    }

    void AddDownTexture(string url, IDownTexture callback)
    {
        HowinLog.Log("AddDownTexture", url, callback);
        // An empty URL is answered at once with null, and no entry is created.
        if(string.IsNullOrEmpty(url))
        {
            if (callback != null) callback.TextureComplete(url, null);
            return;
        }
        DownTextureVO vo;
        if (dataDic.TryGetValue(url, out vo))
        {
            vo.AddCallback(callback);
            // A known URL whose texture is already loaded is answered synchronously; otherwise the
            // caller waits for the coroutine.
            if (vo.HasTexture) vo.SendCallback();
        }
        else
        {
            // A new entry is added to dataList when the list is rebuilt at the end of a pass, and
            // is loaded in the following pass.
            dataDic.Add(url, new DownTextureVO(path, url, callback));
        }
    }

    IEnumerator UpdateDown()
    {
        while (true)
        {
            yield return 1;

            for (int i=0; i < dataList.Count; i++)
            {
                var data = dataList[i];
                if(data.HasTexture)
                {
                    // Entries that already have a texture only deliver it to the callers that are
                    // waiting.
                    data.SendCallback();
                    continue;
                }
                WWW www = null;
                Texture2D texture = null;

                // The cache file is tried first through a file URI; on error www is disposed and
                // set to null, so the network branch runs.
                if (File.Exists(data.Path))
                {
                    www = new WWW(new Uri(data.Path).AbsoluteUri);
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        texture = www.texture;
                        HowinLog.Log("WWW file Complete");
                    }
                    else
                    {
                        www.Dispose();
                        www = null;
                    }
                }
                if(www == null)
                {
                    HowinLog.Log("WWW www start " + data.Url);
                    www = new WWW(data.Url);
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        texture = www.texture;
                        yield return 1;
                        // The PNG is written to data.Path, so later requests load it from disk.
                        File.WriteAllBytes(data.Path, texture.EncodeToPNG());
                        HowinLog.Log("WWW www Complete");
                    }
                    else
                    {
                        HowinLog.Log("WWW www Error ");
                    } 
                }
                // Delivery happens even on failure; the texture is then null, and the callers in
                // these files return early.
                data.SendCallback(texture);
            }
            // Rebuilds the pending list from the entries that still have callbacks.
            dataList.Clear();
            var e = dataDic.GetEnumerator();
            while (e.MoveNext())
            {
                var data = e.Current.Value;
                if (data.HasCallback) dataList.Add(data);
            }
        }
    }
}

/// <summary>
/// IsActive controls delivery; TextureComplete gets the URL and the texture, or null for an empty
/// URL or a failed load.
/// </summary>
public interface IDownTexture
{
    bool IsActive();
    void TextureComplete(string url, Texture2D data);
}
