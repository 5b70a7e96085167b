/*
 * Screen base class: each activation runs firstTimeInit on the first call only, per instance, then
 * applies the screen's background PatternID. Overrides call base.OnActive first.
 */
using UnityEngine;

public class ScreenBase : MonoBehaviour
{
  public GAME_SCREEN screenId;

  public int PatternID;
  #region Methods
  public virtual void Awake()
  {

  }

  public virtual void OnActive()
  {
    if (!isFirstTimeInitialized)
    {
      isFirstTimeInitialized = true;
      firstTimeInit();
    }
    BackgroundManager.Instance.SetPattern(PatternID);
  }

  public virtual void OnDeactive()
  {

  }

  private bool isFirstTimeInitialized = false;
  protected virtual void firstTimeInit()
  {

  }
  #endregion
}
