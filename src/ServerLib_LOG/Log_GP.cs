/*
 * Maps the game's play, consume and page log calls onto GMGSDK log events, passing on only the
 * fields each SDK call takes.
 */
namespace ServerLib_LOG
{
	public class Log_GP : ILog
	{
		public override void sendPlayLog(string baseData, int score, int game_star, int coin, int distance, int game_level, int resurrect_count, string cost, int diamond, int code, string items, int time, int path)
		{
            // A code of -100 marks a game start. Any other code is a game over, counted as a win
            // only when code is positive: code 3 sends true, while 0 or -5 sends false.
            if( -100 == code )
            {
                GMGSDK.SendStartGameLog();
            }
            else
            {
                GMGSDK.SendGameOverLog( (code > 0), resurrect_count, (float)distance, (float)score, time, coin );
            }
		}

		public override void sendConsumeLog(bool isBuy, string baseData, int costItemId, int itemId, int curLv, int costNum, int path, int maxLv)
		{	
		    GMGSDK.SendConsumeLog(isBuy, costNum, costItemId, itemId, path);
        }

        public override void SendPageLog(bool isPage, string from, string to, string mark)
        {
            GMGSDK.SendPageLog(isPage, from, to, mark);
        }
    }
}
