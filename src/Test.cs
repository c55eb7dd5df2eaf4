/*
 * Logs purchase callbacks to the Unity console: the product id on success and the failure reason
 * otherwise.
 */
using Dorrimex.IAP;
using UnityEngine;
using UnityEngine.Purchasing;

public class Test:MonoBehaviour
{
    public void OnPayed(Product product)
    {
        Debug.Log("OnPayed:" + product.definition.id);
    }

    public void OnPayedFail(Product product,PurchaseFailureReason reason)
    {
        Debug.Log("OnPayedFail reason:" + reason);
    }
}
