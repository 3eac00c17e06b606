using UnityEngine;

/// <summary>What the VIP side asks of the game (VipImp answers it).</summary>
public interface VipInterface
{
    void PlayUISelect(GameObject player);
    GameObject GetModelById(int id);
    void OnVIPLevelUp();
    void PlayVIPSound(int index);
    bool ShowValidateUI();
}
