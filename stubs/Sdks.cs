// Stand-ins for the outside SDKs: the ad, billing and analytics SDK (VoodooSauce and its purchase
// delegate), the sprite-slicing asset (Destructible2D), and the Tapjoy and Facebook namespaces
// that only `using` lines name. There is no store, no ad network and no analytics server here:
// the calls log what the SDK would do and answer the way an offline, unpaid device would.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public interface IPurchaseDelegate
{
    void OnInitializeSuccess();
    void OnInitializeFailure(InitializationFailureReason reason);
    void OnPurchaseComplete(string productId);
    void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}

public static class VoodooSauce
{
    static IPurchaseDelegate purchaseDelegate;
    static string drawnCohort;

    /// <summary>Keeps the delegate; the store cannot initialise, so it hears of the failure.</summary>
    public static void RegisterPurchaseDelegate(IPurchaseDelegate d)
    {
        purchaseDelegate = d;
        d.OnInitializeFailure(InitializationFailureReason.PurchasingUnavailable);
    }

    /// <summary>Unpaid: every purchase fails and nothing here completes one.</summary>
    public static void Purchase(string productId)
    {
        Debug.Log("[billing] purchase of " + productId + " is not paid");
        purchaseDelegate?.OnPurchaseFailure(productId, PurchaseFailureReason.PurchasingUnavailable);
    }

    public static void RestorePurchases() { Debug.Log("[billing] restore: nothing to restore"); }

    public static string GetLocalizedProductPrice(string productId) { return ""; }

    public static void OnGameStarted() { Debug.Log("[analytics] game started"); }

    public static void TrackCustomEvent(string eventName) { Debug.Log("[analytics] event " + eventName); }

    public static void ShowBanner(Action<float> onDisplayed)
    {
        Debug.Log("[ads] banner shown");
        onDisplayed?.Invoke(0f);
    }

    public static void HideBanner() { Debug.Log("[ads] banner hidden"); }

    public static void ShowInterstitial(Action onComplete)
    {
        Debug.Log("[ads] interstitial shown");
        onComplete?.Invoke();
    }

    public static void RequestGdprApplicability(Action<bool> callback) { callback?.Invoke(true); }

    public static void ShowGDPRSettings(Action onClosed)
    {
        Debug.Log("[ads] privacy settings shown");
        onClosed?.Invoke();
    }

    /// <summary>The cohort named by AB_COHORT, else "MiniGame" or "Control", drawn once at
    /// random.</summary>
    public static string GetPlayerCohort()
    {
        string cohort = Environment.GetEnvironmentVariable("AB_COHORT");
        if (!string.IsNullOrEmpty(cohort)) return cohort;
        if (drawnCohort == null) drawnCohort = new System.Random().Next(2) == 0 ? "MiniGame" : "Control";
        return drawnCohort;
    }
}

namespace Destructible2D
{
    public static class D2dDestructible
    {
        /// <summary>The asset cuts sprites along a line; here the cut is only logged.</summary>
        public static void SliceAll(Vector2 startPos, Vector2 endPos, float thickness, Texture2D stampTex, float hardness, int layerMask)
        {
            Debug.Log("[slice] from " + startPos + " to " + endPos);
        }
    }
}

// A namespace exists for `using` only when it holds a public type; these markers are that type.
namespace Tapjoy { public static class NamespaceMarker { } }

namespace Facebook.Unity { public static class NamespaceMarker { } }
