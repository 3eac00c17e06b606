/// <summary>The customer-service button's page: the support page ServiceUI.</summary>
public static class KefuUI
{
    public static void Show()
    {
        ServiceUI.Show();
    }
}
