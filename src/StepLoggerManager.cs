using UnityEngine;

/// <summary>Logs the steps of the start (2: loading screen up, 3: loading done).</summary>
public class StepLoggerManager
{
    static StepLoggerManager s_Instance;
    public static StepLoggerManager Instance { get { return s_Instance ?? (s_Instance = new StepLoggerManager()); } }

    public void SendStep(int step)
    {
        Debug.Log("StepLogger: step " + step);
    }
}
