/*
 * Forwards an animation event to replay the gift panel's card animation.
 */
using UnityEngine;

public class WeaponAniEventMgr : MonoBehaviour {


	public void PlayWeaponGiftAni()
	{
		UIWeaponGiftPanel.instance.PlayCardsAni ();
	}

}
