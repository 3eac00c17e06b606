/// <summary>
/// Four members numbered 0 to 3, with Hours_Minuts_Seconds as the zero default.
/// </summary>
public enum TypeTimer
{
	Hours_Minuts_Seconds,
	Minuts_Seconds,
	Seconds,
	DESCREASE
}
