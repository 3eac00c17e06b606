/// <summary>
/// The kinds of main bottom button: Equiped, Unequiped or Upgrade.
/// </summary>
public enum UIMainBottomButtonType
{
    Equiped,
    Unequiped,
    Upgrade,
}
