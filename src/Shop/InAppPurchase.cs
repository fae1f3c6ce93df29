/*
 * Wraps Unity IAP for three consumable item boxes: onCreate registers the products and starts
 * initialization with this object as listener, OnInitialized keeps the store controller,
 * BuyProductID starts a purchase once that has happened, and ProcessPurchase passes the receipt or
 * purchase token to the caller's Callback by platform before marking the purchase complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;

// 인앱 결제 (소모성 아이템 박스 3종)
public class InAppPurchase : IStoreListener {
    public const string ID_ITEM_BOX_1 = "item_box_1";
    public const string ID_ITEM_BOX_2 = "item_box_2";
    public const string ID_ITEM_BOX_3 = "item_box_3";

    // 구입 성공시 호출
    public interface Callback {
        void onSuccessiPhone(string receipt, string productId);

        void onSuccessAndroid(string packageName, string purchaseToken, string productId);
    }

    private Callback callback;
    private IStoreController storeController;

    public void onCreate(Callback callback) {
        this.callback = callback;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(ID_ITEM_BOX_1, ProductType.Consumable);
        builder.AddProduct(ID_ITEM_BOX_2, ProductType.Consumable);
        builder.AddProduct(ID_ITEM_BOX_3, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Purchases start only after OnInitialized has stored the controller; before that, or after a
    /// failed initialization, the call only logs, and so does an id the store does not know or
    /// cannot sell.
    /// </summary>
    public void BuyProductID(string productId) {
        // 스토어 초기화 전
        if (this.storeController == null) {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }

        Product product = this.storeController.products.WithID(productId);

        if (product != null && product.availableToPurchase) {
            this.storeController.InitiatePurchase(product);
        } else {
            Debug.Log("BuyProductID FAIL. Not purchasing product = " + productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        this.storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed = " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        Product product = args.purchasedProduct;

        // iOS gets the receipt, Android gets the app identifier with the transaction ID as
        // purchase token; on any other platform no callback runs.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            this.callback.onSuccessiPhone(product.receipt, product.definition.id);
        } else if (Application.platform == RuntimePlatform.Android) {
            this.callback.onSuccessAndroid(Application.identifier, product.transactionID, product.definition.id);
        }

        // Complete tells Unity IAP the purchase is finished, and it is returned even when no
        // callback ran.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log("OnPurchaseFailed = " + product.definition.id + ", " + failureReason);
    }
}
