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

  // Plays the commands and returns what they printed.
  static string Run(params string[] commands)
  {
    StringWriter output = new StringWriter();
    TextWriter console = Console.Out;
    Console.SetOut(output);
    try
    {
      foreach (string command in commands)
      {
        Program.Run(command);
      }
    }
    finally
    {
      Console.SetOut(console);
    }
    return output.ToString();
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

  static string Win(string light = "Reflect")
  {
    return Run("enter " + light + " ChauCay", "wait 3.5");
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
    Assert.Single(FindAll("ChauCay"));
    Assert.Contains("Social.ReportProgress achievement_resilience 1", output);
    Assert.DoesNotContain("achievement_resilience", Run("click btnMenu", "click btnRetryNew"));
    Run("click btnMenu", "click btnHome");
    Assert.Equal(GAME_SCREEN.ChonManChoiScreen, Screen);
    Assert.Null(InGameController.Instance.CurrentMap);
    Assert.False(Active("ChauCay"));
  }

  static GameObject[] FindAll(string name)
  {
    return UnityEngine.Object.FindObjectsOfType<Component>().Select(c => c.gameObject).Distinct().Where(g => g.name == name).ToArray();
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
}
