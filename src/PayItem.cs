/// <summary>
/// Serializable charge entry with a monthly flag and a separate name and price for each store.
/// </summary>
[System.Serializable]
public class PayItem
{
  public int chargeId = 0;
  public bool isMonthly = false;
  public string displayName;
  public string gpName;
  public float gpPrice = 0;
  public string miName;
  public float miPrice = 0;
  public string iosName;
  public float iosPrice = 0;
}
