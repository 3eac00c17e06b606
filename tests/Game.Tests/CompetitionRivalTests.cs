// The arena's rival pick in-process (nothing opens the arena page from the start: the activity list's arena button
// says the activity is not open): the rival picked there, stored under the arena's names, is the one the VS page
// reads under its own.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CompetitionRivalTests
    {
        [Fact]
        public void TheRivalPickedInTheArenaIsTheOneTheVsPageShows()
        {
            _ = GameRun.Items;
            if (DataController.instance == null) new GameObject("RivalDC").AddComponent<DataController>();
            if (LTUIInterface.instance == null) new GameObject("RivalLT").AddComponent<LTUIInterface>();
            if (AldeniaManager.instance == null) new GameObject("RivalAM").AddComponent<AldeniaManager>();
            GameModel model = LTUIInterface.instance.gameModel;
            UIActivityManager.Instance.ParseData("{\"status\":1,\"data\":{\"id\":77,\"fightRank\":{\"8\":{\"uid\":8,\"fight\":300,\"score\":900,\"rank\":2,\"nickname\":\"对手\"}},"
                + "\"myRank\":{\"uid\":77,\"fight\":100,\"score\":50,\"rank\":5,\"nickname\":\"小熊\"},\"endTime\":0}}");
            // The arena page's prefab holds the player's row and three rivals' rows.
            UIManager.instance.ShowPanel("CompetitionPanel");
            for (int i = 0; i < 4; i++) UICompetitionPanel.instance.items.Add(new GameObject("RankItem" + i).AddComponent<UIRankItemUI>());
            UICompetitionPanel.Show(EnterActivityFrom.选人界面, 100, null, false);
            // A rival's row shows the rival's own fight value.
            Assert.Contains(UICompetitionPanel.instance.items, row => row.labNickName.text == "对手" && row.labAttack.text == "300");

            UICompetitionPanel.instance.OnChanllenge(UIActivityManager.Instance.GetRankData(8));
            var vs = Object.FindObjectOfType<UIActivityVSPanel>();
            Assert.Equal("小熊", vs.mSelfData.labName.text);
            Assert.Equal("对手", vs.mOhterData.labName.text);
            Assert.Equal("2", vs.mOhterData.labRank.text);
            Assert.StartsWith("Player_" + GameDataManager.getVali(G_DataType.PVP挑战对手身份), vs.tranOhterModel.GetChild(0).name);

            UIManager.instance.HidePanel("ActivityVSPanel", true);
            LTUIInterface.instance.gameModel = model;
        }
    }
}
