/*
 * Builds one GroupLevelItem per configured chapter in a scroll view. It keeps the chapter header,
 * the arrow buttons and the unlock button matched to whichever item the scroll offset is over.
 * Update turns the view's x offset into a chapter index and calls SetGroup whenever that differs
 * from GameManager.SelectedGroupLevel, so the arrow buttons and OnActive only start scroll moves
 * and Update commits the choice. SetGroup writes the index back to GameManager, where other
 * screens read the selected chapter.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChonManChoiScreen : ScreenBase
{
  #region Properties

  // instance
  public static ChonManChoiScreen Instance { get; set; }

  public List<GroupLevelItem> ListGroupLevelItems { get; set; }
  private bool IsScrolling { get; set; }
  private bool Inited { get; set; }
  private int CurrentGroupIndex { get; set; }
  #endregion

  #region Fields

  public UIGrid Grid;
  public UIScrollView ScrollView;
  public UILabel lblTitle;
  public UILabel lblGroupName;
  public UILabel lblStarToUnlock;
  public UILabel lblStarCount;
  public UIButton btnPrev;
  public UIButton btnNext;
  public UIButton btnUnlock;

  #endregion

  #region Unity
  public override void Awake()
  {
    base.Awake();
    Instance = this;

    NGUITools.DestroyChildren(Grid.transform);
    ListGroupLevelItems = new List<GroupLevelItem>();
    CurrentGroupIndex = -1;
    // Tao ra nhung item chon man
    for (int groupIndex = 0; groupIndex < ConfigManager.Instance.ListGroupLevels.Count; groupIndex++)
    {
      GameObject obj = Instantiate(Resources.Load("GUI/Items/GroupLevelItem")) as GameObject;
      obj.transform.parent = Grid.transform;
      obj.transform.localScale = Vector3.one;

      GroupLevelItem item = obj.GetComponent<GroupLevelItem>();
      item.Init(groupIndex);
      ListGroupLevelItems.Add(item);
    }
    Grid.Reposition();
    ScrollView.ResetPosition();
    ScrollView.onDragStarted += OnStartScroll;

    // After a 0.1 s delay through AppUtils.DoAction, this jumps the view to the item of the last
    // unlocked chapter.
    AppUtils.DoAction(() =>
    {
      AppUtils.ScrollViewMove(ScrollView, ListGroupLevelItems[GameManager.Instance.LastGroupLevelUnlocked].transform.localPosition, true);
    },0.1f);
  }

  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnBackClick();
    }

    if(ListGroupLevelItems == null)
    {
      return;
    }
    // The cast binds to posX before the division, and the division truncates toward zero, so each
    // chapter spans 600 units with its boundary halfway. For example, x = -900 gives -1200 / -600
    // = 2, and x = -299 gives -599 / -600 = 0. The clamp keeps overscroll on the end items.
    float posX = ScrollView.transform.localPosition.x;
    posX -= 300;
    int index = (int)posX / -600;
    index = Mathf.Clamp(index, 0, ListGroupLevelItems.Count - 1);
    if(GameManager.Instance.SelectedGroupLevel != index)
    {
     SetGroup(index);
    }

    // Only the chapter right after the last unlocked one offers the unlock button, and only while
    // CheckChapterUnlocked reports it as locked.
    btnUnlock.gameObject.SetActive(CurrentGroupIndex == GameManager.Instance.LastGroupLevelUnlocked + 1 && !GameManager.Instance.CheckChapterUnlocked(CurrentGroupIndex));
  }

  public override void OnActive()
  {
    base.OnActive();

    RefreshChapter();

    // If SelectedGroupLevel was changed elsewhere, such as by the result screen's next button,
    // this scrolls there and lets Update apply it. Otherwise it reapplies CurrentGroupIndex to
    // refresh the labels.
    if(Inited && CurrentGroupIndex != GameManager.Instance.SelectedGroupLevel)
    {
      AppUtils.ScrollViewMove(ScrollView, ListGroupLevelItems[GameManager.Instance.SelectedGroupLevel].transform.localPosition, true);
    }
    else
    {
      SetGroup(CurrentGroupIndex);
    }
    Inited = true;
    BackgroundMusicManager.Instance.UpdateMusic();

    lblStarCount.text = string.Format("{0}/{1}", GameManager.Instance.StarCount, GameManager.Instance.TotalStar);
  }
  #endregion

  #region Button Events
  private void OnStartScroll()
  {
    IsScrolling = true;
  }

  public void SetGroup(int index)
  {
    IsScrolling = false;
    CurrentGroupIndex = index;
    GameManager.Instance.SelectedGroupLevel = index;

    btnPrev.gameObject.SetActive(index > 0);
    btnNext.gameObject.SetActive(index < ConfigManager.Instance.ListGroupLevels.Count - 1);

    // The title shows index + 1, so index 2 reads as chapter 3, while the name key uses the raw
    // index.
    lblTitle.text = string.Format(Localization.Get("ChapterTitle"), index + 1);
    lblGroupName.text = Localization.Get(string.Format("ChapterName{0}", index));

    if(index > GameManager.Instance.LastGroupLevelUnlocked)
    {
      lblStarToUnlock.gameObject.SetActive(true);
      lblStarToUnlock.text = string.Format(Localization.Get("ChapterUnlockDescription"), ConfigManager.Instance.ListGroupLevels[index].StarUnlock);
    }
    else
    {
      lblStarToUnlock.gameObject.SetActive(false);
    }
  }

  public void OnBackClick()
  {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.StartScreen);
  }

  public void RefreshChapter()
  {
    foreach (GroupLevelItem item in ListGroupLevelItems)
    {
      item.Init(-1);
    }
  }

  public void OnPrevClick()
  {
    int length = ConfigManager.Instance.ListGroupLevels.Count;
    // Adding length keeps the left operand non-negative, because C# % keeps the sign of its left
    // side: with 5 chapters, 0 becomes 4. Update commits the chapter as the view moves.
    int group_index = (GameManager.Instance.SelectedGroupLevel + length - 1) % length;
    AppUtils.ScrollViewMove(ScrollView, ListGroupLevelItems[group_index].transform.localPosition, true);
  }

  public void OnNextClick()
  {
    int length = ConfigManager.Instance.ListGroupLevels.Count;
    int group_index = (GameManager.Instance.SelectedGroupLevel + 1) % length;
    AppUtils.ScrollViewMove(ScrollView, ListGroupLevelItems[group_index].transform.localPosition, true);
  }

  public void OnUnlockClick()
  {
    UnlockChapterPopup.Show(CurrentGroupIndex);
  }
  #endregion
}
