/*
 * Adds coins for a hint count given as text, at the per-hint coin rate.
 */
using UnityEngine;

public class AndroidNotificationListener : MonoBehaviour
{
    public void AddHint(string hints)
    {
        CurrencyController.setCoins(CurrencyController.getCoins() + CurrencyController.getCoinsPerHint() * int.Parse(hints));
    }
}
