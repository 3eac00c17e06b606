/// <summary>
/// Snapshots a level's icon, unit, type and time limit together with a result number, stored as
/// targetPoint.
/// </summary>
public class ChallengeFailedResultMessage
{

	public int targetPoint;
	public string spriteName;
	public string Unit;
	public int gameType;
	public int time;
	public ChallengeFailedResultMessage(ModelLevelMessage message,int resultNum)
	{
		targetPoint = resultNum;
		spriteName = message.iconSpriteName;
		Unit =message.Unit;
		gameType = message.levelType;
		time = message.getLimitTime();
	}
	


}
