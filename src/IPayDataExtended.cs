/// <summary>
/// Exposes an extra Item, an unlock pay-config id, a get flag and a minimum level.
/// </summary>
public interface IPayDataExtended
{
	Item IitemExtended { get; }

	int getPayConfigIDUnlockExtended();

	bool isGetExtened();

	int getMinLevelExtended();
}
