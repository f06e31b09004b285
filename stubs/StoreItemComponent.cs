// Stand-in for the in-app billing plug-in's product component: one product of the store.
using UnityEngine;

public class StoreItemComponent : MonoBehaviour
{
    public string productId;

    public string ProductId
    {
        get { return productId; }
    }
}
