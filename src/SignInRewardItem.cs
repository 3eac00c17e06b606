/*
 * Fills one sign-in day cell. Entries with reward id 103 hide the cell; all others show the day,
 * icon and ×count, switch to the today background when flagged, and turn gray once collected.
 */
using UnityEngine;

public class SignInRewardItem : MonoBehaviour
{
    public UILabel Days;
    public UISprite RewardIcon;
    public UILabel RewardCount;
    public GameObject GetIcon;
    public GameObject BgToday;
    public GameObject BgNormal;

    public void Show(SignInConfig rewardConfig, bool hasGot, bool today)
    {
		if (rewardConfig.RewardId == 103) {
			gameObject.SetActive(false);
			return;
		}

		Days.text = rewardConfig.Days;
		RewardIcon.gameObject.SetActive (true);
		RewardIcon.spriteName = rewardConfig.RewardSpriteName;
		if (rewardConfig.RewardId == 103)
			RewardIcon.SetMaxScale (144);
		else
			RewardIcon.SetMaxScale (109);
		
		RewardCount.text = "×" + rewardConfig.RewardCount;
	
        BgNormal.SetActive(!today);
        BgToday.SetActive(today);
        GetIcon.SetActive(hasGot);

        // White is set explicitly so that a reused cell loses an earlier gray tint.
        var grayColor = hasGot ? Color.gray : Color.white;
        Days.color = grayColor;
        BgToday.GetComponent<UISprite>().color = grayColor;
        BgNormal.GetComponent<UISprite>().color = grayColor;
        RewardIcon.color = grayColor;
        RewardCount.color = grayColor;
        GetIcon.GetComponent<UISprite>().color = grayColor;
    }
}
