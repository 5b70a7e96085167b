/*
 * A star marker; InGameController hides it, and Show turns it back on.
 */
using UnityEngine;

public class StarItem : MonoBehaviour
{
  public void Show()
  {
    gameObject.SetActive(true);
  }
}
