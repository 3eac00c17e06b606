/// <summary>
/// Members rely on implicit numbering from zero, so reordering changes any stored or compared
/// value.
/// </summary>
public enum DealReason
{
	Unlock,
	UnlockAll,
	Upgrade,
	QuickUpgrade,
	Other,
	Intelligent,
	Evolution,
	SuperEvolution
}
