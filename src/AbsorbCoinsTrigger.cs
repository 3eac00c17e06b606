using System.Collections.Generic;
using UnityEngine;

/// <summary>A trigger that, when the runner enters it, pulls its row of coins to the runner.</summary>
public class AbsorbCoinsTrigger : MonoBehaviour
{
    private List<Coins> coins = new List<Coins>();

    public void AddCoins(Coins coin)
    {
        if (coin != null) coins.Add(coin);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player")) return;
        foreach (Coins coin in coins)
            if (coin != null && coin.gameObject.activeSelf) coin.StartMoveToPlayer();
        coins.Clear();
    }
}
