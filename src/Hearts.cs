/*
 * Sets sprites on numbered child objects: children with an index below life get the filled sprite
 * and the rest get the empty one. With five children and life 3, children 1 to 3 are filled. The
 * child names must follow the pattern looked up, either "heartN" or just "N".
 */
using UnityEngine;

public class Hearts : MonoBehaviour {

	public void UpdateHearts(int life)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			Transform child = gameObject.transform.FindChild("heart" + (i+1));
			child.GetComponent<UISprite>().spriteName = i < life ? "yx_xuetiaolanse" : "yx_xuetiaokongdi";
		}
	}

	void HideAll()
	{
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	public void UpdateStarts(int life)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			Transform child = gameObject.transform.FindChild((i+1)+"");
			child.GetComponent<UISprite>().spriteName = i < life ? "guanqia_star1" : "guanqia_star2";
		}
	}
}
