/// <summary>
/// 序列动画类型
/// </summary>
public class AnimType
{
    /// <summary>
    /// -1 means no sequence animation. The other values are consecutive indices from 0 to 14.
    /// </summary>
    public const int none = -1;// 无动画
    public const int xiong_da = 0;// 熊大动画
    public const int xiong_er = 1;// 熊二动画
    public const int guang_tou_qiang = 2;// 光头强动画
    public const int qiang = 3;
    public const int xi_gua = 4;
    public const int tao_zi = 5;
    public const int xi_tie_shi = 6;
    public const int an_quan_mao = 7;// 安全帽动画
    public const int qian = 8;// 钱动画
    public const int quan_5 = 9;// (5) 动画
    public const int quan_15 = 10;// (15) 动画
    public const int quan_30 = 11;// (30) 动画
    public const int activity = 12;// 活动图标动画
    public const int food_apple = 13;// apple动画
    public const int food_honey = 14;// honey动画
}
