// Stand-ins for Unity namespaces that the scripts name: Purchasing's two failure-reason enums,
// and SceneManagement and SocialPlatforms, which only `using` lines name.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
}

// A namespace exists for `using` only when it holds a public type; these markers are that type.
namespace UnityEngine.SceneManagement { public static class NamespaceMarker { } }

namespace UnityEngine.SocialPlatforms { public static class NamespaceMarker { } }
