/*
 * When the new-year party flag is on at start, swaps the configured sprites onto the images and,
 * if ISSnowMan is set, onto a sprite renderer.
 */
using UnityEngine;
using UnityEngine.UI;

//为必要资源替换图片
public class ChangeResourcesImage : MonoBehaviour {
	//必要图片
	public Image[] NeedChange;
	//必要图片资源
	public UnityEngine.Sprite[] ResourcesSprite;

	//雪人图片
	public Sprite NewYearSprite;
	public GameObject SpriteRenderObj;
	public bool ISSnowMan = false;
	// Use this for initialization
	void Start () {
		if (DataController.instance.isOpenNewYearParty) {
			for (int i = 0; i < NeedChange.Length ; i ++ ) {
				// Sprites are paired by index, so ResourcesSprite needs at least as many entries
				// as NeedChange.
				NeedChange[i].sprite = ResourcesSprite[i];
			}
		}

		//应用雪人图片
		if (DataController.instance.isOpenNewYearParty && ISSnowMan) {
			SpriteRenderObj.GetComponent<SpriteRenderer> ().sprite = NewYearSprite;
		}
	}
}
