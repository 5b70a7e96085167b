// Plain stand-in for the Unity IAP store (billing service), with only what IAPManager calls.
// Initialization lists the products that were added, each at the placeholder price "0.99 $";
// every purchase ends in OnPurchaseFailed (unpaid) and a restore finds nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
  public enum ProductType { Consumable, NonConsumable }
  public enum PurchaseProcessingResult { Complete, Pending }
  public enum PurchaseFailureReason { PaymentDeclined }
  public enum InitializationFailureReason { NoProductsAvailable }

  public class ProductDefinition { public string id { get; set; } }
  public class ProductMetadata { public string localizedPriceString { get; set; } }

  public class Product
  {
    public ProductDefinition definition { get; }
    public ProductMetadata metadata { get; }

    public Product(string id, string price)
    {
      definition = new ProductDefinition { id = id };
      metadata = new ProductMetadata { localizedPriceString = price };
    }
  }

  public class ProductCollection
  {
    internal List<Product> all = new List<Product>();
    public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
  }

  public class PurchaseEventArgs
  {
    public Product purchasedProduct { get; }
    public PurchaseEventArgs(Product product) { purchasedProduct = product; }
  }

  public interface IStoreListener
  {
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
  }

  public interface IStoreController
  {
    ProductCollection products { get; }
    void InitiatePurchase(string productId);
  }

  public interface IExtensionProvider { T GetExtension<T>(); }
  public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }

  public class StandardPurchasingModule
  {
    public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
  }

  public class ConfigurationBuilder
  {
    internal List<string> ids = new List<string>();
    public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
      ids.Add(id);
      return this;
    }
  }

  public static class UnityPurchasing
  {
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
      Store store = new Store { listener = listener };
      store.products.all.AddRange(builder.ids.Select(id => new Product(id, "0.99 $")));
      listener.OnInitialized(store, store);
    }
  }

  class Store : IStoreController, IExtensionProvider, IAppleExtensions
  {
    public IStoreListener listener;
    public ProductCollection products { get; } = new ProductCollection();

    public void InitiatePurchase(string productId)
    {
      Debug.Log("Store: purchase of " + productId + " not paid");
      listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
    }

    public T GetExtension<T>() { return (T)(object)this; }
    public void RestoreTransactions(Action<bool> callback) { callback(true); }
  }
}
