/// <summary>Depth bands of the panels (the z of UIManager.ShowPanel).</summary>
public enum UIPriority
{
    mainUINormal = 0,
    overUI = 1000,
}
