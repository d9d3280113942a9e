using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Reports store purchases to Facebook analytics.
/// </summary>
public class FacebookMAnager : MonoSingleton<FacebookMAnager>
{
    void Awake()
    {
        Instance = this;
    }

    public void softpurchase(string sku, float usd)
    {
        FB.LogPurchase(usd, "USD", new Dictionary<string, object> { { "sku", sku } });
    }
}
