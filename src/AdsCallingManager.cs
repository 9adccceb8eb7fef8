using UnityEngine;

/// <summary>
/// Shows interstitial ads unless they were bought away, and sells coin packs, ad removal and all
/// levels through the store. A paid purchase is stored before the call returns, so callers can
/// read "Coinss", "RemoveAds" or "Buy_All_Levels" straight after.
/// </summary>
public class AdsCallingManager : MonoBehaviour
{
    public void showAdds()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            Ads.Interstitial.Show();
        }
    }

    public void Purchase_400Coins()
    {
        PurchaseCoins(400);
    }

    public void Purchase_1000Coins()
    {
        PurchaseCoins(1000);
    }

    public void Purchase_2000Coins()
    {
        PurchaseCoins(2000);
    }

    public void Purchase_5000Coins()
    {
        PurchaseCoins(5000);
    }

    public void Purchase_10000Coins()
    {
        PurchaseCoins(10000);
    }

    public void Purchase_15000Coins()
    {
        PurchaseCoins(15000);
    }

    public void Purchase_RemoveAds()
    {
        if (Billing.Store.Buy("remove_ads"))
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }
    }

    public void Purchase_AllLevels()
    {
        if (Billing.Store.Buy("all_levels"))
        {
            PlayerPrefs.SetInt("Buy_All_Levels", 1);
            PlayerPrefs.Save();
        }
    }

    void PurchaseCoins(int coins)
    {
        if (Billing.Store.Buy("coins_" + coins))
        {
            PlayerPrefs.SetInt("Coinss", PlayerPrefs.GetInt("Coinss") + coins);
            PlayerPrefs.Save();
        }
    }
}
