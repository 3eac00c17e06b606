/*
 * Sets a reward icon from a sprite name, shows "x" plus the count, hides the particle and tweens
 * to the given local position over one second. OpenParticle switches the particle on separately.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RedPacketInfo : MonoBehaviour
{
    public Image imgIcon;
    public Text textNum;
    public GameObject particle;

    public void UpdateInfo(string spName,string num, Vector3 pos)
    {
        // The particle is switched off on every update, so it stays hidden until OpenParticle is
        // called.
        particle.SetActive(false);
        ImageUtil.SetSprite(imgIcon, spName);
        textNum.text = "x" + num;
        transform.DOLocalMove(pos, 1f);
    }

    public void OpenParticle()
    {
        particle.SetActive(true);
    }
}
