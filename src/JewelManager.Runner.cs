using UnityEngine;

/// <summary>The run's thresholds for the new fruits: a fruit shows once its counter reaches one drawn between the min and max.</summary>
public partial class JewelManager
{
    public static int pineAppleCountNew { get { return Random.Range(instance.minPineAppleNew, instance.maxPineAppleNew); } }
    public static int strawBerryCountNew { get { return Random.Range(instance.minStrawBerryNew, instance.maxStrawBerryNew); } }
    public static int OrangeCountNew { get { return Random.Range(instance.minOrangeNew, instance.maxOrangeNew); } }
}
