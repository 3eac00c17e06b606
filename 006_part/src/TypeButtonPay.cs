public enum TypeButtonPay
{
	/// <summary>
	/// None is zero, the default for an unset button state.
	/// </summary>
	None,
	Unlock,
	Upgrade,
	Reborn,
	QuickUpgrade,
	QuickReborn,
	SuperReborn
}
