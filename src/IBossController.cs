/// <summary>
/// Implementers provide a single FlyIntoScreen method that takes and returns nothing.
/// </summary>
public interface IBossController
{
    void FlyIntoScreen();
}
