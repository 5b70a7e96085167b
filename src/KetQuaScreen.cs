/*
 * Shows the level result: it plays a win or lose sound, advances and saves progress in
 * GameManager, animates the earned stars and counts the score up. CoPlayStar also unlocks the next
 * chapter once LastGroupLevelEnoughStar reaches it. For users who have not purchased, it may
 * request an interstitial ad. The buttons go back to chapter select, replay the level on
 * MainScreen, or move SelectedLevel and SelectedGroupLevel forward before reopening MainScreen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KetQuaScreen : ScreenBase
{
  #region Properties
  public static KetQuaScreen Instance { get; set; }
  #endregion

  #region Fields
  public UIButton btnNext;
  public UILabel ScoreLabel;
  public List<UISprite> ListStars;

  private List<Vector3> ListStarStartPositions = new List<Vector3>()
  {
    new Vector3(-300,-80,0),
    new Vector3(0,-80,0),
    new Vector3(300,-80,0)
  };

  private List<Vector3> ListStarEndPositions = new List<Vector3>()
  {
    new Vector3(-170,-5,0),
    new Vector3(0,0,0),
    new Vector3(170,-5,0)
  };
  #endregion

  #region Unity
  public override void Awake()
  {
    base.Awake();
    Instance = this;
  }

  public override void OnActive()
  {
    base.OnActive();

    if(InGameController.Instance.StarCount > 0)
    {
      SoundManager.Instance.Play(SOUND.WIN_SOUND);
    }
    else
    {
      SoundManager.Instance.Play(SOUND.LOSE_SOUND);
    }

    // A win on the furthest reached level of this chapter raises that chapter's max level by one,
    // while replaying an earlier level leaves it unchanged.
    if(GameManager.Instance.SelectedLevel == GameManager.Instance.ListMaxLevels[GameManager.Instance.SelectedGroupLevel] && InGameController.Instance.StarCount > 0)
    {
      GameManager.Instance.ListMaxLevels[GameManager.Instance.SelectedGroupLevel]++;
      
    }

    // Saving and reporting happen only when this run beats the stored best star count.
    if (GameManager.Instance.ListGroupLevelResults[GameManager.Instance.SelectedGroupLevel].ListLevelResults[GameManager.Instance.SelectedLevel].StarCount < InGameController.Instance.StarCount)
    {
      GameManager.Instance.ListGroupLevelResults[GameManager.Instance.SelectedGroupLevel].ListLevelResults[GameManager.Instance.SelectedLevel].StarCount = InGameController.Instance.StarCount;

      GameManager.Instance.SaveResult();

      GoogleServiceManager.Instance.SetStar();
      // Perfectionist receives the integer percentage of all stars earned; for example, 45 of 150
      // stars gives 4500 / 150 = 30.
      GoogleServiceManager.Instance.IncrementAchievement(AchievementCode.Perfectionist, GameManager.Instance.StarCount * 100 / GameManager.Instance.TotalStar);
    }

    bool isLastLevelOfGame = GameManager.Instance.SelectedGroupLevel == (ConfigManager.Instance.ListGroupLevels.Count -1) && 
    GameManager.Instance.SelectedLevel == (ConfigManager.Instance.ListGroupLevels[GameManager.Instance.SelectedGroupLevel].ListLevels.Count - 1);
    btnNext.gameObject.SetActive(!isLastLevelOfGame);

    StartCoroutine(CoPlayStar());
    StartCoroutine(CoPlayScore(InGameController.Instance.Score));
  }

  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnBtnHome();
    }
  }
  #endregion

  #region Coroutines
  IEnumerator CoPlayScore(int score)
  {
    // The score counts up over 31 frames from 0 to the full value. Multiplying before dividing
    // keeps each step exact, so a score of 900 shows 0, 30, 60 and so on up to 900.
    for(int i = 0; i <= 30; i++)
    {
      int s = i * score / 30;
      ScoreLabel.text = s.ToString();
      yield return null;
    }
  }

  IEnumerator CoPlayStar()
  {
    foreach (UISprite star in ListStars)
    {
      star.gameObject.SetActive(false);
    }

    // Shows the first StarCount stars. Each one flies from its start position to its end position
    // while shrinking from 3.2 times scale, and they start 0.18 s apart, so the 0.2 s tweens
    // overlap slightly.
    for(int i = 0; i < InGameController.Instance.StarCount; i++)
    {
      UISprite star = ListStars[i];
      star.gameObject.SetActive(true);

      TweenPosition tween_position = star.gameObject.AddComponent<TweenPosition>();
      tween_position.from = ListStarStartPositions[i];
      tween_position.to = ListStarEndPositions[i];
      tween_position.duration = 0.2f;
      tween_position.PlayForward();

      TweenScale tween_scale = star.gameObject.AddComponent<TweenScale>();
      tween_scale.from = new Vector3(3.2f, 3.2f, 1.0f);
      tween_scale.to = Vector3.one;
      tween_scale.duration = 0.2f;
      tween_scale.PlayForward();

      yield return new WaitForSeconds(0.18f);
    }

    int next_group_level = GameManager.Instance.LastGroupLevelUnlocked + 1;
    // The next chapter is unlocked and saved only when LastGroupLevelEnoughStar equals it, and the
    // toast names it as chapter next + 1.
    if(GameManager.Instance.LastGroupLevelEnoughStar == next_group_level)
    {
      GameManager.Instance.ListUnlockedGroups[next_group_level] = true;
      GameManager.Instance.SaveResult();
      ToastPopup.Show(string.Format(Localization.Get("ChapterUnlockedMessage"), next_group_level + 1));
    }

    if(!GameManager.Instance.IsPurchased) 
    {
      // Range(0, 10000) % 10 gives 0 to 9, and only 6 to 9 pass, so about 4 results in 10 request
      // an interstitial.
      int rand = UnityEngine.Random.Range(0, 10000) % 10;
      if(rand > 5)
      {
        AdmobManager.Instance.RequestInterstitial();
      }
    }
  }
  #endregion

  #region Button Events
  public void OnBtnHome()
  {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.ChonManChoiScreen);
  }

  public void OnBtnRetry()
  {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.MainScreen);
  }

  public void OnBtnNext()
  {
    // On the final level of an unlocked chapter, this moves to level 0 of the next chapter if that
    // chapter is unlocked. Otherwise it offers the unlock popup and stays here. Any other level
    // just advances SelectedLevel.
    if (GameManager.Instance.SelectedGroupLevel <= GameManager.Instance.LastGroupLevelUnlocked && 
        GameManager.Instance.SelectedLevel == ConfigManager.Instance.ListGroupLevels[GameManager.Instance.SelectedGroupLevel].ListLevels.Count - 1)
    {
      int next_group_level = GameManager.Instance.SelectedGroupLevel + 1;
      if(GameManager.Instance.ListUnlockedGroups[next_group_level])
      {
        GameManager.Instance.SelectedGroupLevel++;
        GameManager.Instance.SelectedLevel = 0;
      }
      else
      {
        UnlockChapterPopup.Show(next_group_level);
        return;
      }
    }
    else
    {
      GameManager.Instance.SelectedLevel++;
    }
    ScreenManager.Instance.SetScreen(GAME_SCREEN.MainScreen);
  }
  #endregion
}
