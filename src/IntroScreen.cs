/*
 * Plays an intro that fades in the sprites of ListSprites1 one at a time, hides them, fades in
 * ListSprites2 the same way, then switches to the start screen; a click jumps there at once. All
 * sprites start transparent in Awake, so nothing shows before the coroutine begins. The timing is
 * a 1 s wait, 2 s per sprite in each list, 0.3 s between the lists and 0.5 s at the end, so two
 * and three sprites take 1 + 4 + 0.3 + 6 + 0.5 = 11.8 s.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IntroScreen : ScreenBase
{
  #region Properties
  private int SpriteShowCount { get; set; }
  #endregion

  #region Fields
  public List<UISprite> ListSprites1;
  public List<UISprite> ListSprites2;
  #endregion

  #region Unity
  private void Awake()
  {
    foreach (UISprite sprite in ListSprites1)
    {
      sprite.alpha = 0.0f;
    }
    foreach (UISprite sprite in ListSprites2)
    {
      sprite.alpha = 0.0f;
    }

    SpriteShowCount = 0;
  }

  void Start()
  {
    ShowSprite();
  }
  #endregion

  #region Methods
  private void ShowSprite()
  {
    StartCoroutine(CoShowSprite());
  }

  private IEnumerator CoShowSprite()
  {
    yield return new WaitForSeconds(1.0f);

    float effect_time = 1.0f;

    foreach (UISprite sprite in ListSprites1)
    {
      TweenAlpha tween_alpha = sprite.gameObject.AddComponent<TweenAlpha>();
      tween_alpha.ResetToBeginning();
      tween_alpha.from = 0.0f;
      tween_alpha.to = 1.0f;
      tween_alpha.duration = effect_time;
      tween_alpha.PlayForward();

      yield return new WaitForSeconds(effect_time);

      // The tween is removed once it finishes, which leaves the sprite at full alpha for the
      // following 1 s pause.
      Destroy(tween_alpha);

      yield return new WaitForSeconds(1.0f);
    }

    foreach (UISprite sprite in ListSprites1)
    {
      sprite.alpha = 0f;
    }

    yield return new WaitForSeconds(0.3f);

    foreach (UISprite sprite in ListSprites2)
    {
      TweenAlpha tween_alpha = sprite.gameObject.AddComponent<TweenAlpha>();
      tween_alpha.ResetToBeginning();
      tween_alpha.from = 0.0f;
      tween_alpha.to = 1.0f;
      tween_alpha.duration = effect_time;
      tween_alpha.PlayForward();

      yield return new WaitForSeconds(effect_time);

      Destroy(tween_alpha);

      yield return new WaitForSeconds(1.0f);
    }

    yield return new WaitForSeconds(0.5f);

    ScreenManager.Instance.SetScreen(GAME_SCREEN.StartScreen);
  }

  private void OnClick()
  {
    SoundManager.Instance.Play(SOUND.UI_SELECT_SOUND);

    ScreenManager.Instance.SetScreen(GAME_SCREEN.StartScreen);
  }
  #endregion
}
