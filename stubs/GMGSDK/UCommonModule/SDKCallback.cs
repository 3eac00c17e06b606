// Stands in for the publisher's SDK: the callback that the game hands to GMGSDK.Init.
namespace UCommonModule
{
    public interface SDKCallback
    {
        void OnMailCountChanged(int count);
        void UseUIMode(int modeId);
        string GetUserData();
        void JumpPage(string data);
        int GetMaxScore();
        int GetGameLevel(bool isMax);
        void ShowTips(string tip);
    }
}
