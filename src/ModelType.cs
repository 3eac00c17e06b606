/// <summary>Where a pet model is shown: picked in a select panel, or standing in the menu's show stage.</summary>
public enum ModelType
{
    SELECT,
    MODEL_PET_SHOW_UI,
}
