/*
 * Offers to buy the chapter at ChapterIndex, or product 0 through the unlock-all button, and
 * offers to restore purchases. IAPManager handles prices and purchases. Every unlock or close
 * click sends a Purchase analytics event that records the product index. Show replaces any open
 * instance, and closing slides the panel out for 0.2 s before destroying it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup mua chapter
/// </summary>
public class UnlockChapterPopup : MonoBehaviour
{
  #region Properties
  public static UnlockChapterPopup Instance { get; set; }
  private int ChapterIndex { get; set; }
  #endregion

  #region Fields
  public GameObject MainContainer;
  public UILabel lblPrice0;
  public UILabel lblPrice1;
  public UILabel lblUnlock1;
  public UILabel lblUnlock5;
  #endregion

  #region Unity
  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnCloseClick();
    }
  }
  #endregion

  #region Methods
  public static void Show(int group_index)
  {
    DestroyPopup();
    Instance = (Instantiate(Resources.Load("Popup/UnlockChapterPopup")) as GameObject).GetComponent<UnlockChapterPopup>();
    PopupManager.instance.Add(Instance.gameObject);
    Instance.transform.localScale = Vector3.one;
    Instance.Init(group_index);
  }

  public void Init(int group_index)
  {
    gameObject.SetActive(true);
    ChapterIndex = group_index;

    // The labels name the chapter 1-based, so index 3 shows as 4.
    lblUnlock1.text = string.Format(Localization.Get("UnlockLabel1"), group_index + 1);
    lblUnlock5.text = string.Format(Localization.Get("UnlockLabel5"), group_index + 1);
    // Chapter g is priced as product g and the unlock-all offer as product 0, so chapter indexes
    // double as IAP product indexes.
    lblPrice0.text = IAPManager.Instance.GetLocalizedPrice(group_index);
    lblPrice1.text = IAPManager.Instance.GetLocalizedPrice(0);

    MainContainer.transform.localScale = Vector3.zero;
    MainContainer.transform.localPosition = Vector3.zero;
    TweenScale.Begin(MainContainer, 0.2f, Vector3.one);
  }
  public static void DestroyPopup()
  {
    if (Instance != null)
    {
      Destroy(Instance.gameObject);
    }
  }

  public void OnUnlockThisChapterClick()
  {
    int purchase = ChapterIndex;
    IAPManager.Instance.PurchaseProductIndex(purchase);
    GameManager.Instance.SendAnalytics("Purchase", new Dictionary<string, object>() { { "purchase", purchase } });
  }

  public void OnUnlockAllChaptersClick()
  {
    int purchase = 0;
    IAPManager.Instance.PurchaseProductIndex(purchase);
    GameManager.Instance.SendAnalytics("Purchase", new Dictionary<string, object>() { { "purchase", purchase } });
  }

  public void OnCloseClick()
  {
    // A value of -1 in the event marks that the popup was closed without choosing a purchase.
    GameManager.Instance.SendAnalytics("Purchase", new Dictionary<string, object>() { { "purchase", -1 } });
    TweenPosition.Begin(MainContainer, 0.2f, new Vector3(700, 0, 0));
    AppUtils.DoAction(() =>
    {
      DestroyPopup();
    }, 0.2f);
  }

  public void OnRestoreClick()
  {
    IAPManager.Instance.RestorePurchased();
  }
  #endregion
}
