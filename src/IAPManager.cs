/*
 * Ties the chapter unlocks to Unity IAP. Start registers one non-consumable product per config
 * chapter and starts purchasing, and OnInitialized stores the controller and extensions that the
 * other methods use. A completed purchase unlocks chapters in GameManager, saves, closes the
 * unlock popup and refreshes the chapter screen if one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store products: index 0 unlocks every chapter, index i chapter i.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    #region Properties
    public static IAPManager Instance { get; set; }
    private IStoreController StoreController { get; set; }
    private IExtensionProvider StoreExtensionProvider { get; set; }
    private List<string> ListProductIds { get; set; }
    #endregion

    #region Unity
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        ListProductIds = new List<string>();
        for (int i = 0; i < ConfigManager.Instance.ListGroupLevels.Count; i++)
        {
            // Index 0 is unlock_all_chapters; any other index i is unlock_chapter_(i+1), so index
            // 1 gives unlock_chapter_2.
            ListProductIds.Add(i == 0 ? "unlock_all_chapters" : "unlock_chapter_" + (i + 1));
            builder.AddProduct(ListProductIds[i], ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }
    #endregion

    #region Methods
    public string GetLocalizedPrice(int index)
    {
        // Needs OnInitialized to have run first; until then StoreController is null.
        return StoreController.products.WithID(ListProductIds[index]).metadata.localizedPriceString;
    }

    public void PurchaseProductIndex(int index)
    {
        StoreController.InitiatePurchase(ListProductIds[index]);
    }

    public void RestorePurchased()
    {
        // Uses the Apple store extension; the callback only logs whether the restore succeeded.
        StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) =>
        {
            print("RestorePurchased: " + result);
        });
    }
    #endregion

    #region IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
        StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print("OnInitializeFailed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        int index = ListProductIds.IndexOf(args.purchasedProduct.definition.id);
        for (int i = 0; i < GameManager.Instance.ListUnlockedGroups.Count; i++)
        {
            // Product 0 unlocks every chapter; any other product unlocks only the chapter at its
            // own index.
            if (index == 0 || i == index)
            {
                GameManager.Instance.ListUnlockedGroups[i] = true;
            }
        }
        GameManager.Instance.IsPurchased = true;
        GameManager.Instance.SaveResult();

        UnlockChapterPopup.DestroyPopup();
        if (ChonManChoiScreen.Instance != null)
        {
            ChonManChoiScreen.Instance.RefreshChapter();
            ChonManChoiScreen.Instance.SetGroup(GameManager.Instance.SelectedGroupLevel);
        }
        // Complete tells Unity IAP the purchase has been handled and need not be delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        ToastPopup.Show(Localization.Get("PurchaseFailed"));
    }
    #endregion
}
