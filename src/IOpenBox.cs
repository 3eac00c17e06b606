//! subjoin card action interface
public interface IOpenBox
{
    //! [开卡时]向SDK提交让SDK掉对内服务器数据也开卡接口 等到开卡完成在进行 开卡动画
    void SendCardToServer();
    //! 播放开卡动画，刚开始播放时un_lock手动开卡suc_lock到服务器时自动开卡
    void ShowAnim(int[][] iconArr, string[] tipArr);
}
