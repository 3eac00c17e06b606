/// <summary>
/// The other name of HowinLog.
/// </summary>
public class DortanorLog : HowinLog
{
}
