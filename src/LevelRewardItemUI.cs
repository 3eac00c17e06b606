/*
 * Shows one reward icon and its count at a local position.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRewardItemUI : MonoBehaviour 
{
    public Image spLogo;
    public Text labNums;

    public bool autoFitPicture = true;

	Transform tran;

	void Awake()
	{
		// Show uses this cache, so Awake must have run first.
		tran = transform;
	}

    public void Show(string spriteName, int nums, Vector3 pos)
    {
		tran.localPosition = pos;
        gameObject.SetActive(true);
        ImageUtil.SetSprite(spLogo, spriteName);

        if (autoFitPicture)
        {
            spLogo.SetNativeSize();
        }

        // For example, 3 shows as X3.
        labNums.text = "X" + nums;
    }
}
