// Stands in for the publisher's SDK: its pay config, the "charges" list of sdk_settings.json
// ({"index":1,"name":"...","desc":"...","amount":6}).
using LitJson;

public static class U3DPayConfig
{
    public static GP_ChargeItem GetPayItem(int chargeIndex)
    {
        var item = new GP_ChargeItem { chargeIndex = chargeIndex };
        var list = GMGSDK.Setting(GMGSDK.Settings, "charges");
        if (list == null || !list.IsArray) return item;
        foreach (JsonData c in list)
        {
            if (GMGSDK.Setting(c, "index")?.ToString() != chargeIndex.ToString()) continue;
            item.chargeName = GMGSDK.Setting(c, "name")?.ToString() ?? "";
            item.chargeDesc = GMGSDK.Setting(c, "desc")?.ToString() ?? "";
            float.TryParse(GMGSDK.Setting(c, "amount")?.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out item.chargeAmount);
        }
        return item;
    }
}
