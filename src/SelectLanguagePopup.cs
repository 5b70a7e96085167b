/*
 * A language picker popup, created from a Resources prefab, with one LanguageButton per language.
 * Picking a button highlights it, applies the language through GameManager at once, and refreshes
 * OptionScreen's label if that screen exists. Closing slides the panel 700 units to the right and
 * destroys it after the 0.2 s slide. Show destroys any open instance first, so Instance refers to
 * at most one popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup chọn ngôn ngữ
/// </summary>
public class SelectLanguagePopup : MonoBehaviour
{
  #region Properties
  public static SelectLanguagePopup Instance { get; set; }
  private int ChapterIndex { get; set; }
  #endregion

  #region Fields
  public GameObject MainContainer;
  public List<LanguageButton> ListLanguageButtons;
  public UILabel lblLanguageSelected;
  #endregion

  #region Unity

  private void Awake()
  {
    for (int i = 0; i < ListLanguageButtons.Count; i++)
    {
      LanguageButton lb = ListLanguageButtons[i];
      // Button i is bound to enum value i, so the list order must match ELanguage. The
      // per-iteration local gives each closure its own language.
      ELanguage language = (ELanguage)i;
      lb.Init(language, () =>
      {
        OnSelectLanguage(language);
      });
    }
  }

  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnCloseClick();
    }
  }

  #endregion

  #region Methods
  public static void Show()
  {
    DestroyPopup();
    Instance = (Instantiate(Resources.Load("Popup/SelectLanguagePopup")) as GameObject).GetComponent<SelectLanguagePopup>();
    PopupManager.instance.Add(Instance.gameObject);
    Instance.transform.localScale = Vector3.one;
    Instance.Init();
  }

  public void Init()
  {
    // Opening the popup selects the current language, which also reapplies it through SetLanguage.
    OnSelectLanguage(GameManager.Instance.Language);

    gameObject.SetActive(true);

    MainContainer.transform.localScale = Vector3.zero;
    MainContainer.transform.localPosition = Vector3.zero;
    TweenScale.Begin(MainContainer, 0.2f, Vector3.one);
  }

  public void OnSelectLanguage(ELanguage language)
  {
    foreach (LanguageButton lb in ListLanguageButtons)
    {
      lb.SetSelected(lb.Language == language);
    }
    lblLanguageSelected.text = GameManager.LanguageTitles[language];

    GameManager.Instance.SetLanguage(language, true);

    if(OptionScreen.Instance != null)
    {
      OptionScreen.Instance.UpdateLanguage();
    }
  }
  public static void DestroyPopup()
  {
    if (Instance != null)
    {
      Destroy(Instance.gameObject);
    }
  }

  public void OnCloseClick()
  {
    TweenPosition.Begin(MainContainer, 0.2f, new Vector3(700, 0, 0));
    AppUtils.DoAction(() =>
    {
      DestroyPopup();
    },0.2f);
  }
  #endregion
}
