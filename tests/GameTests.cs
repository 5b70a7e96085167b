using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scene afresh and plays it through the console player's commands.
public class GameTests
{
  public GameTests()
  {
    Restart(true);
  }

  static void Restart(bool clearProgress)
  {
    PlayerLoop.Clear();
    if (clearProgress)
    {
      PlayerPrefs.DeleteAll();
    }
    Program.Load();
  }

  // What the action printed.
  static string Output(Action action)
  {
    StringWriter output = new StringWriter();
    TextWriter console = Console.Out;
    Console.SetOut(output);
    try
    {
      action();
    }
    finally
    {
      Console.SetOut(console);
    }
    return output.ToString();
  }

  // Plays the commands as the console player does and returns what they printed.
  static string Run(params string[] commands)
  {
    return Output(() => Array.ForEach(commands, Program.Run));
  }

  static GAME_SCREEN Screen { get { return ScreenManager.Instance.CurrentScreen; } }
  static GameManager Game { get { return GameManager.Instance; } }
  static string Text(string label) { return Program.Find(label).GetComponent<UILabel>().text; }
  static bool Active(string name) { return Program.Find(name) != null; }
  static bool Enabled(string button, int index = 0) { return Program.Find(button, index).GetComponent<UIButton>().isEnabled; }

  static void PlayLevel(int group, int level)
  {
    Game.SelectedGroupLevel = group;
    Game.SelectedLevel = level;
    ScreenManager.Instance.SetScreen(GAME_SCREEN.MainScreen);
    Run("wait 0.1");
  }

  static string Win()
  {
    return Run("enter Reflect ChauCay", "wait 3.5");
  }

  [Fact]
  public void IntroFadesInThenOpensStartAndAClickSkipsIt()
  {
    Run("wait 1.5");
    Assert.Equal(GAME_SCREEN.IntroScreen, Screen);
    float alpha = Program.Find("Logo").GetComponent<UISprite>().alpha;
    Assert.True(alpha > 0 && alpha < 1);
    Run("wait 5");
    Assert.Equal(GAME_SCREEN.StartScreen, Screen);
    Assert.True(Active("btnPlay") && Active("btnOption"));

    Restart(true);
    Assert.Contains("Sounds/UI_SELECT_SOUND", Run("click IntroScreen"));
    Assert.Equal(GAME_SCREEN.StartScreen, Screen);
  }

  [Fact]
  public void StartScreenOpensChaptersAndOptions()
  {
    Run("click IntroScreen", "click btnPlay");
    Assert.Equal(GAME_SCREEN.ChonManChoiScreen, Screen);
    Run("key Escape", "click btnOption");
    Assert.Equal(GAME_SCREEN.OptionScreen, Screen);
  }

  [Fact]
  public void ChapterScreenShowsEachChapterAndStartsALevel()
  {
    Run("click IntroScreen", "click btnPlay", "wait 1");
    Assert.Equal("Chapter 1", Text("lblTitle"));
    Assert.Equal("The Garden", Text("lblGroupName"));
    Assert.Equal("0/90", Text("lblStarCount"));
    Assert.False(Active("btnPrev") || Active("btnUnlock") || Active("lblStarToUnlock"));
    Assert.True(Enabled("Level1"));
    Assert.False(Enabled("Level2") || Enabled("Level1", 1));

    Run("click btnNext", "wait 1");
    Assert.Equal("Chapter 2", Text("lblTitle"));
    Assert.Equal("The Forest", Text("lblGroupName"));
    Assert.Equal("Collect 10 stars to unlock", Text("lblStarToUnlock"));
    Assert.True(Active("btnPrev") && Active("btnUnlock"));
    Run("click btnUnlock");
    Assert.Equal("Unlock chapter 2", Text("lblUnlock1"));
    Run("click btnClose", "wait 0.5", "click btnNext", "wait 1");
    Assert.False(Active("btnUnlock"));
    Run("click btnNext", "wait 1", "click btnNext", "wait 1");
    Assert.Equal("Chapter 5", Text("lblTitle"));
    Assert.False(Active("btnNext"));
    Run("click btnPrev", "wait 1");
    Assert.Equal("Chapter 4", Text("lblTitle"));
    Program.Find("ScrollView").transform.localPosition = new Vector3(-2750, 0, 0);
    Run("wait 0.1");
    Assert.Equal("Chapter 5", Text("lblTitle"));

    Run("click btnBack");
    Assert.Equal(GAME_SCREEN.StartScreen, Screen);
    Run("click btnPlay", "click Level1");
    Assert.Equal(GAME_SCREEN.MainScreen, Screen);
    Assert.Equal("1-1", Text("lblLevel"));
  }

  [Fact]
  public void GroupLevelScreenRefreshesItsCardsWhenItOpens()
  {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.GroupLvlScreen);
    Assert.False(Enabled("Level2"));
    Game.ListMaxLevels[0] = 1;
    ScreenManager.Instance.SetScreen(GAME_SCREEN.GroupLvlScreen);
    Assert.True(Enabled("Level2"));
    Run("click btnBack");
    Assert.Equal(GAME_SCREEN.StartScreen, Screen);
  }

  [Fact]
  public void PlayingALevelDrainsEnergyAndTheLitPotWins()
  {
    Run("click IntroScreen", "click btnPlay", "click Level1");
    Assert.True(Active("Background0(Clone)") && Active("EFF_Background_01(Clone)"));
    Assert.Equal("100%", Text("lblPercent"));
    Assert.True(Active("Page0"));
    Run("click TutorialPopup(Clone)", "wait 12");
    Assert.False(Active("TutorialPopup(Clone)"));
    Assert.InRange(int.Parse(Text("lblPercent").TrimEnd('%')), 79, 81);
    Assert.True(Active("Star3"));
    Run("wait 9");
    Assert.False(Active("Star3"));
    Assert.True(Active("Star2"));

    string output = Win();
    Assert.Contains("Sounds/START_CHARGE", output);
    Assert.Contains("Sounds/WIN_SOUND", output);
    Assert.Equal(GAME_SCREEN.KetQuaScreen, Screen);
    Assert.Equal(2, InGameController.Instance.StarCount);
    Assert.InRange(InGameController.Instance.Score, 610, 640);
  }

  [Fact]
  public void ALightThatLeavesBeforeTwoSecondsDoesNotWinAndNoLightLoses()
  {
    PlayLevel(1, 0);
    Assert.Contains("Sounds/END_CHARGE", Run("enter Refract ChauCay", "wait 1.5", "exit Refract ChauCay"));
    Run("wait 1");
    Assert.True(InGameController.Instance.IsPlaying);
    Run("wait 58");
    Assert.True(Active("EFF_RedGlow(Clone)"));
    Run("wait 1.5");
    Assert.Equal(GAME_SCREEN.KetQuaScreen, Screen);
    Assert.Equal(0, InGameController.Instance.StarCount);
    Assert.Equal(0, InGameController.Instance.Score);
  }

  [Fact]
  public void MenuRetryHomeAndTheResilienceAchievement()
  {
    PlayLevel(0, 2);
    Run("click btnMenu");
    Assert.True(Active("btnRetryNew") && !Active("btnMenu"));
    Run("click btnCancel");
    Assert.True(Active("btnMenu"));
    Run("key Escape", "key Escape");
    Assert.True(Active("btnMenu"));
    Run("wait 3");
    string output = Run(Enumerable.Repeat(new[] { "click btnMenu", "click btnRetryNew" }, 20).SelectMany(c => c).ToArray());
    Assert.Equal("100%", Text("lblPercent"));
    Assert.Null(Program.Find("ChauCay", 1));
    Assert.Contains("Social.ReportProgress achievement_resilience 1", output);
    Assert.DoesNotContain("achievement_resilience", Run("click btnMenu", "click btnRetryNew"));
    Run("click btnMenu", "click btnHome");
    Assert.Equal(GAME_SCREEN.ChonManChoiScreen, Screen);
    Assert.Null(InGameController.Instance.CurrentMap);
    Assert.False(Active("ChauCay"));
  }

  [Fact]
  public void TheFirstTwoLevelsShowTheirTutorialPage()
  {
    PlayLevel(0, 2);
    Assert.False(Active("TutorialPopup(Clone)"));
    PlayLevel(0, 1);
    Assert.True(Active("Page1") && !Active("Page0"));
  }

  [Fact]
  public void SwitchesDoorsAndDestroyReflectWorkOnTheMap()
  {
    PlayLevel(0, 2);
    GameObject cua = Program.Find("Cua");
    Run("enter Reflect CongTac", "enter Refract CongTac", "wait 0.5");
    Assert.Equal("CongTacOpen", Program.Find("CongTac").GetComponent<SpriteRenderer>().sprite.name);
    Assert.Equal(0.5f, cua.transform.localScale.x, 3);
    Run("exit Reflect CongTac", "wait 0.5");
    Assert.Equal(0.5f, cua.transform.localScale.x, 3);
    Run("exit Refract CongTac", "wait 0.5");
    Assert.Equal(2f, cua.transform.localScale.x, 3);
    Assert.Equal("CongTacClosed", Program.Find("CongTac").GetComponent<SpriteRenderer>().sprite.name);

    Run("enter Refract DestroyReflect", "enter Reflect DestroyReflect");
    Assert.True(Active("Refract"));
    Assert.False(Active("Reflect"));

    GameObject twin = new GameObject("Refract") { layer = LayerMask.NameToLayer("Refract") };
    twin.AddComponent<Collider2D>();
    PlayerLoop.Trigger(twin, Program.Find("CongTac"), true);
    Run("enter Refract CongTac", "exit Refract CongTac", "wait 0.5");
    Assert.Equal(0.5f, cua.transform.localScale.x, 3);
  }

  [Fact]
  public void MapObjectsGetMaterialsAndMeshes()
  {
    Assert.Contains("START", Run("click IntroScreen", "click btnPlay", "click Level1"));
    Assert.Equal("Misc/kimcuong", Program.Find("Refract").transform.parent.FindChild("Reflect").GetComponent<MeshRenderer>().material.name);
    Assert.Equal("Misc/khucxa", Program.Find("Refract").GetComponent<MeshRenderer>().material.name);

    BlockController block = Program.Find("Block").GetComponent<BlockController>();
    block.SetMeshType(MeshType.MESH);
    Run("wait 0.1");
    Assert.Null(block.GetComponent<SpriteRenderer>());
    Assert.Equal("Misc/chanduong", block.GetComponent<MeshRenderer>().material.name);
    Assert.Equal(9, block.GetComponent<MeshFilter>().mesh.triangles.Length);
    block.SetMeshType(MeshType.SPRITE);
    Assert.Null(block.GetComponent<MeshFilter>());
    Assert.NotNull(block.GetComponent<SpriteRenderer>());

    Assert.Contains("OK", Run("hit Reflect Fixed"));
  }

  [Fact]
  public void LightWinRemovesItselfOrOnlyHidesWhenItsParticlesAreDone()
  {
    GameObject win = UnityEngine.Object.Instantiate(Resources.Load("LightWin")) as GameObject;
    Run("wait 0.6");
    Assert.True(win != null && win.activeSelf);
    Run("wait 1");
    Assert.True(win == null);

    win = UnityEngine.Object.Instantiate(Resources.Load("LightWin")) as GameObject;
    win.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
    Run("wait 1.6");
    Assert.True(win != null && !win.activeSelf);
  }

  [Fact]
  public void AWinOpensTheNextLevelAndKeepsOnlyTheBestStars()
  {
    PlayLevel(0, 0);
    string output = Win();
    Assert.Contains("Sounds/WIN_SOUND", output);
    Assert.Contains("Social.ReportScore leaderboard_stars 3", output);
    Assert.Contains("Social.ReportProgress achievement_perfectionist 3", output);
    Run("wait 1");
    Assert.Equal(InGameController.Instance.Score.ToString(), Text("ScoreLabel"));
    Assert.Equal(170f, Program.Find("Star3").transform.localPosition.x, 3);
    Assert.Equal(1, Game.ListMaxLevels[0]);
    Assert.Equal(3, Game.ListGroupLevelResults[0].ListLevelResults[0].StarCount);

    Assert.Contains("Sounds/LOSE_SOUND", Run("click btnRetry", "click TutorialPopup(Clone)", "wait 61"));
    Assert.Equal(GAME_SCREEN.KetQuaScreen, Screen);
    Assert.False(Active("Star1"));
    Assert.Equal(3, Game.ListGroupLevelResults[0].ListLevelResults[0].StarCount);
    Run("key Escape");
    Assert.Equal(GAME_SCREEN.ChonManChoiScreen, Screen);
    Assert.Equal("3/90", Text("lblStarCount"));
    Assert.True(Enabled("Level2"));
    Assert.False(Enabled("Level3"));

    PlayLevel(0, 2);
    Win();
    Assert.Equal(1, Game.ListMaxLevels[0]);
  }

  [Fact]
  public void EnoughStarsUnlockTheNextChapterWithAToast()
  {
    for (int level = 0; level < 3; level++)
    {
      Game.ListGroupLevelResults[0].ListLevelResults[level].StarCount = 3;
    }
    PlayLevel(0, 3);
    Win();
    Run("wait 1");
    Assert.True(Game.ListUnlockedGroups[1]);
    Assert.Equal("Chapter 2 unlocked", Text("lblMessage"));
  }

  [Fact]
  public void NextGoesToTheNextLevelTheNextChapterOrItsUnlockOffer()
  {
    PlayLevel(0, 2);
    Win();
    Run("click btnNext");
    Assert.Equal(GAME_SCREEN.MainScreen, Screen);
    Assert.Equal("1-4", Text("lblLevel"));

    PlayLevel(0, 5);
    Win();
    Run("click btnNext");
    Assert.Equal(GAME_SCREEN.KetQuaScreen, Screen);
    Assert.Equal("Unlock chapter 2", Text("lblUnlock1"));
    Game.ListUnlockedGroups[1] = true;
    Run("click btnNext");
    Assert.Equal("2-1", Text("lblLevel"));

    PlayLevel(4, 5);
    Win();
    Assert.False(Active("btnNext"));
  }

  [Fact]
  public void ProgressPurchaseAndLanguageLastAfterARestart()
  {
    PlayLevel(0, 2);
    Win();
    Game.SetLanguage(ELanguage.Vietnamese, true);
    IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("unlock_chapter_3", "0.99 $")));
    Restart(false);
    Assert.Equal(3, Game.ListGroupLevelResults[0].ListLevelResults[2].StarCount);
    Assert.Equal(0, Game.ListMaxLevels[0]);
    Assert.True(Game.ListUnlockedGroups[2] && !Game.ListUnlockedGroups[1] && Game.IsPurchased);
    Run("click IntroScreen", "click btnPlay", "wait 0.5");
    Assert.Equal("Chương 3", Text("lblTitle"));
  }

  [Fact]
  public void OptionsCycleAndPickTheLanguage()
  {
    Run("click IntroScreen", "click btnOption");
    Assert.Equal("English", Text("lblLanguage"));
    Run("click btnNext");
    Assert.Equal("Tiếng Việt", Text("lblLanguage"));
    Run("click btnNext");
    Assert.Equal("English", Text("lblLanguage"));
    Run("click btnPrev");
    Assert.Equal("Tiếng Việt", Text("lblLanguage"));
    Run("click btnPrev", "click btnSelectLanguage");
    Assert.True(Program.Find("English").GetComponent<LanguageButton>().SelectedMark.activeSelf);
    Run("click Vietnamese");
    Assert.False(Program.Find("English").GetComponent<LanguageButton>().SelectedMark.activeSelf);
    Assert.Equal("Tiếng Việt", Text("lblLanguageSelected"));
    Assert.Equal("Tiếng Việt", Text("lblLanguage"));
    Assert.Equal("Vietnamese", Localization.language);
    Run("click btnClose", "wait 0.5");
    Assert.False(Active("lblLanguageSelected"));
    Assert.Equal(GAME_SCREEN.OptionScreen, Screen);
    Run("key Escape");
    Assert.Equal(GAME_SCREEN.StartScreen, Screen);
  }

  [Fact]
  public void UnlockOffersAskTheStoreWhichAnswersUnpaid()
  {
    Run("click IntroScreen", "click btnPlay", "wait 0.5", "click btnNext", "wait 1", "click btnUnlock");
    Assert.Equal("Unlock chapter 2 and all the others", Text("lblUnlock5"));
    Assert.Equal("0.99 $", Text("lblPrice0"));
    Assert.Equal("0.99 $", Text("lblPrice1"));
    string output = Run("click btnUnlockThisChapter", "click btnUnlockAllChapters", "click btnRestore");
    Assert.Contains("unlock_chapter_2 not paid", output);
    Assert.Contains("Analytics Purchase purchase=1", output);
    Assert.Contains("unlock_all_chapters not paid", output);
    Assert.Contains("Analytics Purchase purchase=0", output);
    Assert.Contains("RestorePurchased: True", output);
    Assert.Equal("Purchase failed", Text("lblMessage"));
    Assert.False(Game.ListUnlockedGroups[1] || Game.IsPurchased);
    Assert.Contains("Analytics Purchase purchase=-1", Run("click btnClose", "wait 0.5"));
    Assert.False(Active("btnUnlockThisChapter"));
    Assert.Equal(GAME_SCREEN.ChonManChoiScreen, Screen);
  }

  [Fact]
  public void ACompletedPurchaseUnlocksItsChaptersAndClosesTheOffer()
  {
    Run("click IntroScreen", "click btnPlay", "wait 0.5", "click btnNext", "wait 1", "click btnUnlock");
    IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("unlock_chapter_2", "0.99 $")));
    Run("wait 0.1");
    Assert.True(Game.IsPurchased && Game.ListUnlockedGroups[1] && !Game.ListUnlockedGroups[2]);
    Assert.False(Active("btnUnlockThisChapter") || Active("btnUnlock") || Active("lblStarToUnlock"));
    Assert.True(Enabled("Level1", 1));
    IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("unlock_all_chapters", "0.99 $")));
    Assert.True(Game.ListUnlockedGroups.All(unlocked => unlocked));
  }

  [Fact]
  public void AdsShowOnlyForUnpaidPlayersAndInterstitialsOnlyOnResults()
  {
    Assert.Contains("HandleAdLoaded event received.", Output(() => Restart(true)));
    AdmobManager ads = AdmobManager.Instance;
    Assert.DoesNotContain("InterstitialAd shown", Output(ads.RequestInterstitial));
    PlayLevel(0, 2);
    Win();
    Assert.Contains("InterstitialAd shown", Output(ads.RequestInterstitial));
    Assert.Contains("BannerView shown", Output(() => ads.ShowBanner(true)));
    Assert.Contains("RewardBasedVideoAd shown", Output(ads.ShowRewardBasedVideo));
    Game.IsPurchased = true;
    Assert.DoesNotContain("shown", Output(() => { ads.RequestInterstitial(); ads.ShowBanner(true); }));
    Assert.Contains("BannerView hidden", Output(() => ads.ShowBanner(false)));
  }

  [Fact]
  public void AFailedBannerIsRequestedAgainThirtySecondsLater()
  {
    AdmobManager.Instance.HandleAdFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "no fill" });
    Assert.DoesNotContain("HandleAdLoaded", Run("wait 29.5"));
    Assert.Contains("HandleAdLoaded", Run("wait 1"));
  }

  [Fact]
  public void ToastShowsItsMessageUnderThePopupsThenHidesItself()
  {
    ToastPopup.Show("Hello");
    Run("wait 1");
    Assert.Equal("Hello", Text("lblMessage"));
    Assert.Equal(PopupManager.instance.transform, ToastPopup.Instance.transform.parent);
    Run("wait 1");
    Assert.False(Active("lblMessage"));
  }

  [Fact]
  public void ScreensShowTheirPatternTheChapterItsBackgroundAndTheMusicFades()
  {
    Run("click IntroScreen");
    Assert.True(BackgroundManager.Instance.ListPatterns[0].activeSelf);
    Run("click btnPlay");
    Assert.True(BackgroundManager.Instance.ListPatterns[1].activeSelf && !BackgroundManager.Instance.ListPatterns[0].activeSelf);
    AudioSource music = BackgroundMusicManager.Instance.GetComponent<AudioSource>();
    Run("wait 1");
    Assert.InRange(music.volume, 0.4f, 0.6f);
    Run("wait 1.1");
    Assert.InRange(music.volume, 0f, 0.1f);
    Assert.NotEqual(0f, music.time);
    Run("wait 2");
    Assert.Equal(1f, music.volume);
    SoundManager.Instance.IsPlayBackgroundMusic = false;
    BackgroundMusicManager.Instance.UpdateMusic();
    Assert.Equal(0f, music.volume);

    PlayLevel(1, 0);
    Assert.DoesNotContain(BackgroundManager.Instance.ListPatterns, pattern => pattern.activeSelf);
    Assert.InRange(Program.Find("Background1(Clone)").transform.localPosition.x, -650f, 650f);
    Assert.Equal(InGameController.Instance.Camera.transform, Program.Find("EFF_Background_02(Clone)").transform.parent);
  }

  [Fact]
  public void TriangulationCoversAConcaveOutlineInEitherWinding()
  {
    Vector2[] outline = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(1, 1), new Vector2(0, 2) };
    foreach (Vector2[] points in new[] { outline, outline.Reverse().ToArray() })
    {
      int[] triangles = new Triangulator(points).Triangulate();
      Assert.Equal(9, triangles.Length);
      float area = 0;
      for (int i = 0; i < triangles.Length; i += 3)
      {
        Vector2 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
        area += Math.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
      }
      Assert.Equal(3f, area, 3);
    }
  }
}
