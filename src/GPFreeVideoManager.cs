/*
 * Grants item rewards for watching rewarded videos through GMGSDK, and places native ads beside a
 * UI element. In the editor, PlayVideo skips the SDK. On device, the SDK callback decides the
 * grant, the error tips and whether music resumes, then it calls the caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPFreeVideoManager : MonoBehaviour
{
	public static void PlayVideo(int _pos, int _itemId, int _itemCount, CallBack_Void_B _callBack)
	{
		// In the editor no ad plays. A positive id grants the items at once, and the callback
		// always gets true.
		if (Application.isEditor)
		{
			Item item = ItemManager.instance.GetItem(_itemId);
			if (_itemId > 0)
			{
				ItemManager.instance.AddItem(_itemId, _itemCount);
				UIManager.instance.showAlertTip(_itemCount + " " + item.name + " Received!");
			}
			if (_callBack != null)
			{
				_callBack(true);
			}
		}
		else
		{
			GMGSDK.ShowAdAndVideo(_pos, delegate(bool _result, PushType _type, AdPlayResultCode _code, int _time)
			{
				if (_result)
				{
					// Grants only when the id and the count are both nonzero and the item is
					// found. Otherwise success is still reported without a reward.
					if (_itemId != 0 && _itemCount != 0)
					{
						Item item2 = ItemManager.instance.GetItem(_itemId);
						if (item2 != null)
						{
							ItemManager.instance.AddItem(_itemId, _itemCount);
							UIManager.instance.showAlertTip(_itemCount + " " + item2.name + " Received!");
						}
					}
				}
				else if (_type == PushType.PushVideo)
				{
					// Tips appear only for failed video pushes. UnknowBug shows no tip, but
					// background music resumes after every failed video.
					switch (_code)
					{
					case AdPlayResultCode.VideoNotPrepared:
						UIManager.instance.showAlertTip(LanguageConst.videoWait + _time + "s remains!");
						break;
					case AdPlayResultCode.VideoEndPlaying:
						UIManager.instance.showAlertTip(LanguageConst.videoPlayOver);
						break;
					case AdPlayResultCode.VideoNoData:
						UIManager.instance.showAlertTip("no data!");
						break;
					default:
						UIManager.instance.showAlertTip(LanguageConst.videoPlayFailed);
						break;
					case AdPlayResultCode.UnknowBug:
						break;
					}
					MusicManager.instance.ContinueBackMusic();
				}
				if (_callBack != null)
				{
					_callBack(_result);
				}
			});
		}
	}

	public static void ShowNativeHorizontalCenter(RectTransform rectTransform, System.Action<bool> callback, UnityEngine.Color bgColor)
	{
		if (!rectTransform)
		{
			return;
		}
		GameObject gameObject = GameObject.Find("Canvas");
		Vector2 referenceResolution = gameObject.GetComponent<CanvasScaler>().referenceResolution;
		Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(gameObject.transform, rectTransform);
		// This is the rect's bottom edge in canvas units, measured up from the bottom of the
		// reference height. For example, a reference height of 1920, center -600 and extents 100
		// give -700+960=260.
		float f = bounds.center.y - bounds.extents.y + referenceResolution.y * 0.5f;
		// Converts to screen pixels. With a screen height of 960, 260 becomes 130.
		int num = (int)(f * (float)Screen.height / referenceResolution.y);
		int num2 = (int)(bounds.size.y * (float)Screen.height / referenceResolution.y);
		// Packs the color as ARGB, one byte per channel. Opaque red puts 255 in the top byte and
		// 255 in bits 16-23.
		int bgColor2 = ((int)(bgColor.a * 255f) << 24) + ((int)(bgColor.r * 255f) << 16) + ((int)(bgColor.g * 255f) << 8) + (int)(bgColor.b * 255f);
		GMGSDK.ShowNativeHorizontalCenter(num, num2, callback, bgColor2);
	}
}
