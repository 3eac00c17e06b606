/*
 * Carries the item to grant, the pay config that prices one fragment, and the fragment count into
 * FragmentBuyTipUI.Show.
 */
using UnityEngine;

public class FragmentBuyData
{
    public int buyItemId;
    public int FragmentPayconfigId;
    public int FragmentCount;
    public FragmentBuyData(int _itemId, int _fragmentCountPayconfigId, int _fragmentCount)
    {
        buyItemId = _itemId;
        FragmentPayconfigId = _fragmentCountPayconfigId;
        FragmentCount = _fragmentCount;
    }
}
