/*
 * Offers time-limited packages from a map button. ShowRandomPackage builds one show-action for
 * each of the four packages not yet obtained, and OnClick runs one of them at random. Each panel's
 * callback rebuilds the list when it reports true. When the list is empty, the click picks any of
 * the four panels without a callback. On iOS the object disables itself when enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMapPackage : MonoBehaviour
{

    List<CallBack_Void> s_list = new List<CallBack_Void>();

    void OnEnable()
    {
        // Returning here skips building the list, so s_list stays empty on iOS.
        if (DataController.Is_IOS)
        {
            gameObject.SetActive(false);
            return;
        }
        ShowRandomPackage();
    }

    public void ShowRandomPackage()
    {
        s_list.Clear();
        // The list is built in a local and assigned at the end, so s_list is replaced as a whole.
        List<CallBack_Void> list = new List<CallBack_Void>();

        if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_ROLE_TIME_PACKAGE).isGet())
        {
            list.Add(() =>
            {
                UIPackageRole.Show(PayPosCustom.MapBottomButton, (bool x) =>
                {
                    if(x)
                        ShowRandomPackage();
                });
            });
        }

        if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_PET_TIME_PACKAGE).isGet())
        {
            list.Add(() =>
            {
                UIPackagePet.Show(PayPosCustom.MapBottomButton, (bool x) =>
                {
                    if (x)
                        ShowRandomPackage();
                });
            });
        }
        if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_WING_TIME_PACKAGE).isGet())
        {
            list.Add(() =>
            {
                UIPackageWing.Show(PayPosCustom.MapBottomButton, (bool x) =>
                {
                    if (x)
                        ShowRandomPackage();
                });
            });
        }
        if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_COMPANION_TIME_PACKAGE).isGet())
        {
            list.Add(() =>
            {
                UIPackageCompanion.Show(PayPosCustom.MapBottomButton, (bool x) =>
                {
                    if (x)
                        ShowRandomPackage();
                });
            });
        }

        s_list = list;
    }


    public void OnClick()
    {
        HowinLog.Log("s_list", s_list.Count);
        if (s_list.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so with 3 entries the index is 0, 1
            // or 2.
            s_list[Random.Range(0, s_list.Count)]();
        }
        else
        {
            List<CallBack_Void> list = new List<CallBack_Void>();

                list.Add(() => 
                {
                    UIPackageRole.Show(PayPosCustom.MapBottomButton);
                });

                list.Add(() =>
                {
                    UIPackagePet.Show(PayPosCustom.MapBottomButton);
                });

                list.Add(() => 
                {
                    UIPackageWing.Show(PayPosCustom.MapBottomButton);
                });

                list.Add(() => 
                { 
                    UIPackageCompanion.Show(PayPosCustom.MapBottomButton);
                });

                // Fallback panels are opened without a callback, so nothing here rebuilds s_list.
                list[Random.Range(0, list.Count)]();
        }
    }

}
