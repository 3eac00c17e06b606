/// <summary>
/// Two-value enum where Intelligent is 0, the default, and Manually is 1.
/// </summary>
public enum TypeLoad
{
	Intelligent,
	Manually
}
