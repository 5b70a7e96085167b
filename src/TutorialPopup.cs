/*
 * A popup that shows one tutorial page from ListTutorials by index and closes on click. Show
 * destroys any earlier instance first.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPopup : MonoBehaviour
{
  #region Properties
  public static TutorialPopup Instance { get; set; }
  #endregion

  #region Fields
  public List<GameObject> ListTutorials;
  #endregion

  #region Methods
  public static void Show(int tutorial_index)
  {
    DestroyPopup();
    Instance = (Instantiate(Resources.Load("Popup/TutorialPopup")) as GameObject).GetComponent<TutorialPopup>();
    PopupManager.instance.Add(Instance.gameObject);
    Instance.transform.localScale = Vector3.one;
    Instance.Init(tutorial_index);
  }

  public void Init(int tutorial_index)
  {
    foreach (GameObject obj in ListTutorials)
    {
      obj.SetActive(false);
    }
    // tutorial_index must be within ListTutorials, and every other page stays hidden, so only one
    // page shows at a time.
    ListTutorials[tutorial_index].SetActive(true);
  }
  public static void DestroyPopup()
  {
    if (Instance != null)
    {
      Destroy(Instance.gameObject);
    }
  }

  public void OnClick()
  {
    DestroyPopup();
  }
  #endregion
}
