/*
 * A pickup that, on each enable, appears with probability rate and otherwise stays hidden and
 * inert. The first player contact hides it and starts a ride, passing true only for the 骑老虎 type.
 */
using System;
using UnityEngine;


public class TigerDriveItem : MonoBehaviour
{
    public enum DriveAnimalType
    {
        骑老虎 = 0,
        骑海豹 = 1
    }
    public DriveAnimalType type=DriveAnimalType.骑老虎;
    public float rate=1f;

    Renderer[] renderers;
    private bool isTriggered;

    void OnEnable()
    {
        if (renderers == null)
            renderers = GetComponentsInChildren<Renderer>();

        // The draw falls below rate with chance rate; for example, rate 0.3 shows the item on
        // roughly 30% of enables.
        if (UnityEngine.Random.Range(0f, 1f) < rate)
        {
            SetVisible(true);
            isTriggered = false;
        }
        else
        {
            SetVisible(false);
            isTriggered = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isTriggered && other.CompareTag("Player"))
        {
            isTriggered = true;
            SetVisible(false);
            PlayerControl.self.StartTigerDrive(type == DriveAnimalType.骑老虎);
        }
    }

    private void SetVisible(bool visible)
    {
        if (renderers != null)
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                if (renderers[i].enabled != visible)
                {
                    renderers[i].enabled = visible;
                }
            }
        }
    }
}
