using UnityEngine;

/// <summary>The run HUD's prop bar (PKGameRunPanel.m_propUI); no line of the game asks more of it.</summary>
public class GameRunPropUI : MonoBehaviour
{
}
