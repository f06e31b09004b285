// Stand-in for the in-app billing plug-in's store: its products are the StoreItemComponents below
// it, and it answers unpaid: no product has an amount above 0 unless a test's own call gives one
// (GiveProductForTest).
using System.Collections.Generic;
using UnityEngine;

public class ItemStore : MonoBehaviour
{
    private readonly Dictionary<string, int> amounts = new Dictionary<string, int>();

    public IList<StoreItemComponent> GetAvailableProductsWithoutValidation()
    {
        return GetComponentsInChildren<StoreItemComponent>();
    }

    public int GetProductAmount(string productId)
    {
        int amount;
        return amounts.TryGetValue(productId, out amount) ? amount : 0;
    }

    public void GiveProductForTest(string productId, int amount)
    {
        amounts[productId] = amount;
    }
}
