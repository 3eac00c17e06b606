/// <summary>The device's start-up log: SendFinish reports, once per start, that the menu was reached.</summary>
public class DevieceLogManager
{
    public const int FINISH_STEP = 4;
    private static DevieceLogManager s_instance;
    public static DevieceLogManager instance { get { return s_instance ?? (s_instance = new DevieceLogManager()); } }

    private bool m_IsFinishSent;

    public void SendFinish()
    {
        if (m_IsFinishSent) return;
        m_IsFinishSent = true;
        StepLoggerManager.Instance.SendStep(FINISH_STEP);
    }
}
