/// <summary>
/// Pairs a video ad position with a limit count that defaults to zero.
/// </summary>
public class AndroidVideoData {
    public AndroidVideoPos m_Pos;
    public int m_LimitCount = 0;
}
