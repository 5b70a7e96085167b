/*
 * Shows a short message that slides in, stays, slides out and then hides. One instance is created
 * lazily and kept, since Hide only deactivates it. Each Show restarts the animation, so a new
 * message replaces one that is still showing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ToastPopup : MonoBehaviour {
  #region Properties
  public static ToastPopup Instance { get; set; }
  #endregion

  #region Fields
  public TweenPosition ContentTween;
  public UILabel lblMessage;
  #endregion

  #region Methods
  public static void Show(string message)
  {
    if(Instance == null)
    {
      GameObject obj = Instantiate(Resources.Load("Popup/ToastPopup")) as GameObject;
      PopupManager.instance.Add(obj);

      obj.transform.localScale = Vector3.one;
      Instance = obj.GetComponent<ToastPopup>();
    }
    Instance.gameObject.SetActive(true);
    Instance.StopAllCoroutines();
    Instance.StartCoroutine(Instance.CoShow(message));
  }

  private IEnumerator CoShow(string message)
  {
    lblMessage.text = message;
    ContentTween.ResetToBeginning();
    ContentTween.from = new Vector3(0, 52, 0);
    ContentTween.to = new Vector3(0, -48, 0);
    ContentTween.duration = 0.3f;
    ContentTween.PlayForward();

    // The wait counts from the start of the 0.3 s slide-in, so the message rests for about 1.2 s
    // and the whole toast takes 1.8 s.
    yield return new WaitForSeconds(1.5f);

    ContentTween.ResetToBeginning();
    ContentTween.from = new Vector3(0, -60, 0);
    ContentTween.to = new Vector3(0, 60, 0);
    ContentTween.duration = 0.3f;
    ContentTween.PlayForward();

    yield return new WaitForSeconds(0.3f);

    Hide();
  }

  public static void Hide()
  {
    if (Instance != null)
    {
      Instance.gameObject.SetActive(false);
    }
  }
  #endregion
}
