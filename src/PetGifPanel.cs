/// <summary>The pet gift offer that role select opens: the pet gift page PetGiftUI.</summary>
public static class PetGifPanel
{
    public static void Show(int depth)
    {
        PetGiftUI.Show();
    }
}
