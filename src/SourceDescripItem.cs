using UnityEngine;

/// <summary>One row of the activity-points sources: what to do, its points, and done or not today.</summary>
public class SourceDescripItem : MonoBehaviour
{
    public UILabel DescripLbl;
    public UILabel ValueLbl;
    public GameObject CompleteIcon;

    public void Show(ActiveValueSrcConfig config, bool isComplete)
    {
        DescripLbl.text = config.Descrip;
        ValueLbl.text = "+" + config.Value;
        CompleteIcon.SetActive(isComplete);
    }
}
