using UnityEngine;

/// <summary>What the draw screen asks of the game (OpenEggInfImpl answers it).</summary>
public interface OpenEggInf
{
    void PlayOneShot();
    void PlaySuper();
    GameObject GetShowModel(OpenEggFrom from, int itemId, Transform container);
    void ShowShop();
}
