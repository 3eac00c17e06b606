// Stands in for the game's activity (PK competition) server, which is not here. Online, it keeps what the game
// sends the publisher's side (the nickname of updateUserInfo, the score of each game-over log) in the data folder's
// sdk_settings.json, and answers the competition query in the form the game parses from that alone: the player's
// own row (ranked first once a score has come, else unranked) and no other player. Offline it answers nothing.
using LitJson;

internal static class ActivityServer
{
    const int Unranked = 99999999;

    /// <summary>A run's score reaches the server with its game-over log: the best is kept.</summary>
    internal static void KeepScore(float score)
    {
        if (!GMGSDK.Online || (int)score <= BestScore) return;
        GMGSDK.Settings["activityScore"] = (int)score;
        GMGSDK.SaveSettings();
    }

    static int BestScore => int.TryParse(GMGSDK.SettingString("activityScore", "0"), out var s) ? s : 0;

    /// <summary>The competition data: status 1 (open), the player's id and row, no rivals, no end time.</summary>
    internal static string CompetitionData()
    {
        if (!GMGSDK.Online) return "";
        int.TryParse(GMGSDK.user.getUid(), out int uid);
        var me = new JsonData();
        me["uid"] = uid;
        me["fight"] = 0;
        me["score"] = BestScore;
        me["rank"] = BestScore > 0 ? 1 : Unranked;
        me["nickname"] = GMGSDK.user.getNickName();
        var data = new JsonData();
        data["id"] = uid;
        data["fightRank"] = new JsonData();
        data["fightRank"].SetJsonType(JsonType.Object);
        data["myRank"] = me;
        data["endTime"] = 0;
        var answer = new JsonData();
        answer["status"] = 1;
        answer["data"] = data;
        return answer.ToJson();
    }
}
