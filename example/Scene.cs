// Plays the part of the Unity scene and the prefabs: builds the game's objects with every public field
// wired and every button bound to its handler, and registers each prefab that the scripts load.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scene
{
  /// <summary>
  /// Builds the objects in a fixed order: managers, the in-game controller, the store and service
  /// managers, each screen with its fields and handlers, and finally the prefab factories.
  /// ConfigManager comes first because GameManager's Awake and RegisterPrefabs both read its
  /// ListGroupLevels.
  /// </summary>
  public static void Load()
  {
    // Make activates each manager as soon as it is added. The objects below are wired first and
    // activated afterwards.
    Make<ConfigManager>("ConfigManager");
    Make<GameManager>("GameManager");
    ScreenManager screens = Make<ScreenManager>("ScreenManager");
    Make<PopupManager>("PopupManager");
    Make<SoundManager>("SoundManager");

    // Add leaves this root inactive, so both pattern children are in ListPatterns before SetActive
    // wakes it.
    BackgroundManager background = Add<BackgroundManager>("BackgroundManager");
    background.ListPatterns = new List<GameObject> { Go("Pattern0", background.gameObject), Go("Pattern1", background.gameObject) };
    background.gameObject.SetActive(true);

    // The music object gets its AudioSource and a 120 s clip before BackgroundMusicManager is
    // added and the object activated.
    GameObject music = Go("BackgroundMusicManager");
    music.AddComponent<AudioSource>().clip = new AudioClip { name = "Music", length = 120f };
    music.AddComponent<BackgroundMusicManager>();
    music.SetActive(true);

    // The camera is a child object of the controller, and both sprites are set before the
    // controller is activated.
    InGameController game = Add<InGameController>("InGameController");
    game.Camera = Add<Camera>("Camera", game.gameObject);
    game.ListCongTacSprites = new List<Sprite> { new Sprite { name = "CongTacOpen" }, new Sprite { name = "CongTacClosed" } };
    game.gameObject.SetActive(true);

    Make<AdmobManager>("AdmobManager");
    Make<IAPManager>("IAPManager");
    Make<GoogleServiceManager>("GoogleServiceManager");

    // Screens are built with Add, not Make, so they stay inactive until ScreenManager.SetScreen
    // shows one. The second argument becomes the screen's PatternID, which is -1, 0 or 1 here.
    IntroScreen intro = Screen<IntroScreen>(GAME_SCREEN.IntroScreen, -1);
    intro.ListSprites1 = new List<UISprite> { Add<UISprite>("Logo", intro.gameObject) };
    intro.ListSprites2 = new List<UISprite> { Add<UISprite>("Title", intro.gameObject) };

    ScreenBase start = Screen<ScreenBase>(GAME_SCREEN.StartScreen, 0);
    // The start screen has no handlers of its own, so its buttons call SetScreen directly.
    Button("btnPlay", start.gameObject, () => ScreenManager.Instance.SetScreen(GAME_SCREEN.ChonManChoiScreen));
    Button("btnOption", start.gameObject, () => ScreenManager.Instance.SetScreen(GAME_SCREEN.OptionScreen));

    OptionScreen option = Screen<OptionScreen>(GAME_SCREEN.OptionScreen, 0);
    option.lblLanguage = Label("lblLanguage", option.gameObject);
    Button("btnClose", option.gameObject, option.OnCloseClick);
    Button("btnPrev", option.gameObject, option.OnPrevClick);
    Button("btnNext", option.gameObject, option.OnNextClick);
    Button("btnSelectLanguage", option.gameObject, option.OnSelectLanguageClick);

    ChonManChoiScreen chapters = Screen<ChonManChoiScreen>(GAME_SCREEN.ChonManChoiScreen, 1);
    GameObject c = chapters.gameObject;
    // Grid nests the grid under a ScrollView, so the grid's parent holds the UIScrollView that the
    // next line reads.
    chapters.Grid = Grid(c);
    chapters.ScrollView = chapters.Grid.transform.parent.GetComponent<UIScrollView>();
    chapters.lblTitle = Label("lblTitle", c);
    chapters.lblGroupName = Label("lblGroupName", c);
    chapters.lblStarToUnlock = Label("lblStarToUnlock", c);
    chapters.lblStarCount = Label("lblStarCount", c);
    chapters.btnPrev = Button("btnPrev", c, chapters.OnPrevClick);
    chapters.btnNext = Button("btnNext", c, chapters.OnNextClick);
    chapters.btnUnlock = Button("btnUnlock", c, chapters.OnUnlockClick);
    Button("btnBack", c, chapters.OnBackClick);

    GroupLvlScreen groups = Screen<GroupLvlScreen>(GAME_SCREEN.GroupLvlScreen, 1);
    groups.Grid = Grid(groups.gameObject);
    groups.ScrollView = groups.Grid.transform.parent.GetComponent<UIScrollView>();
    Button("btnBack", groups.gameObject, groups.OnBackClick);

    MainScreen main = Screen<MainScreen>(GAME_SCREEN.MainScreen, -1);
    GameObject m = main.gameObject;
    // The menu buttons sit under the two menu groups, so showing or hiding a group shows or hides
    // its buttons.
    main.MenuGr = Go("MenuGr", m);
    Button("btnMenu", main.MenuGr, main.OnMenuClick);
    main.Menu2Gr = Go("Menu2Gr", m);
    Button("btnCancel", main.Menu2Gr, main.OnCancelClick);
    Button("btnRetryNew", main.Menu2Gr, main.OnRetryNewClick);
    Button("btnHome", main.Menu2Gr, main.OnHomeClick);
    // btnCheat keeps the button's GameObject. btnDebug is a bare object with no button or handler.
    main.btnCheat = Button("btnCheat", m, main.OnCheatClick).gameObject;
    main.btnDebug = Go("btnDebug", m);
    main.lblLevel = Label("lblLevel", m);
    main.Energy = Add<EnergyManager>("Energy", m);
    main.Energy.Slider0 = Add<UISprite>("Slider0", main.Energy.gameObject);
    main.Energy.Slider1 = Add<UISprite>("Slider1", main.Energy.gameObject);
    main.Energy.lblPercent = Label("lblPercent", main.Energy.gameObject);
    // Three StarItems, Star1 to Star3, in the order that InGameController hides them as energy
    // falls.
    main.ListStars = Enumerable.Range(1, 3).Select(i => Add<StarItem>("Star" + i, m)).ToList();

    KetQuaScreen result = Screen<KetQuaScreen>(GAME_SCREEN.KetQuaScreen, -1);
    result.btnNext = Button("btnNext", result.gameObject, result.OnBtnNext);
    Button("btnRetry", result.gameObject, result.OnBtnRetry);
    Button("btnHome", result.gameObject, result.OnBtnHome);
    result.ScoreLabel = Label("ScoreLabel", result.gameObject);
    result.ListStars = Enumerable.Range(1, 3).Select(i => Add<UISprite>("Star" + i, result.gameObject)).ToList();

    // SetScreen searches by screenId, so the order of this list does not matter to it.
    screens.ListScreens = new List<ScreenBase> { intro, start, option, chapters, groups, main, result };
    // Registered last, after ConfigManager has read the map names that the map paths are built
    // from.
    RegisterPrefabs();
  }

  /// <summary>
  /// Each Register pairs a resource path with a factory that builds a new hierarchy on each call.
  /// The roots come from Add, so they start inactive.
  /// </summary>
  static void RegisterPrefabs()
  {
    Resources.Register("Popup/ToastPopup", () =>
    {
      ToastPopup toast = Add<ToastPopup>("ToastPopup");
      toast.ContentTween = Add<TweenPosition>("Content", toast.gameObject);
      toast.lblMessage = Label("lblMessage", toast.ContentTween.gameObject);
      return toast.gameObject;
    });
    Resources.Register("Popup/TutorialPopup", () =>
    {
      TutorialPopup tutorial = Add<TutorialPopup>("TutorialPopup");
      // Two pages, Page0 and Page1, for the tutorial shown on the first two levels of chapter 0.
      tutorial.ListTutorials = new List<GameObject> { Label("Page0", tutorial.gameObject).gameObject, Label("Page1", tutorial.gameObject).gameObject };
      return tutorial.gameObject;
    });
    Resources.Register("Popup/SelectLanguagePopup", () =>
    {
      SelectLanguagePopup popup = Add<SelectLanguagePopup>("SelectLanguagePopup");
      popup.MainContainer = Go("MainContainer", popup.gameObject);
      popup.lblLanguageSelected = Label("lblLanguageSelected", popup.MainContainer);
      // One LanguageButton per ELanguage value, named after it, each with a UIButton and a
      // SelectedMark child. No handler is bound here: a click reaches LanguageButton's OnClick,
      // which runs the action given to its Init.
      popup.ListLanguageButtons = Enum.GetValues<ELanguage>().Select(language =>
      {
        LanguageButton button = Add<LanguageButton>(language.ToString(), popup.MainContainer);
        button.gameObject.AddComponent<UIButton>();
        button.SelectedMark = Go("SelectedMark", button.gameObject);
        return button;
      }).ToList();
      Button("btnClose", popup.MainContainer, popup.OnCloseClick);
      return popup.gameObject;
    });
    Resources.Register("Popup/UnlockChapterPopup", () =>
    {
      UnlockChapterPopup popup = Add<UnlockChapterPopup>("UnlockChapterPopup");
      GameObject container = popup.MainContainer = Go("MainContainer", popup.gameObject);
      popup.lblUnlock1 = Label("lblUnlock1", container);
      popup.lblPrice0 = Label("lblPrice0", container);
      popup.lblUnlock5 = Label("lblUnlock5", container);
      popup.lblPrice1 = Label("lblPrice1", container);
      Button("btnUnlockThisChapter", container, popup.OnUnlockThisChapterClick);
      Button("btnUnlockAllChapters", container, popup.OnUnlockAllChaptersClick);
      Button("btnRestore", container, popup.OnRestoreClick);
      Button("btnClose", container, popup.OnCloseClick);
      return popup.gameObject;
    });
    Resources.Register("GUI/Items/GroupLevelItem", () =>
    {
      GroupLevelItem item = Add<GroupLevelItem>("GroupLevelItem");
      item.LockMark = Go("LockMark", item.gameObject);
      // Six buttons, Level1 to Level6, each with a child UILabel. GroupLevelItem.Init writes the
      // level and stars into that label, and OnLevelClick takes the level from the button's index
      // in this list.
      item.ListLevelButtons = Enumerable.Range(1, 6).Select(i =>
      {
        UIButton button = Button("Level" + i, item.gameObject, item.OnLevelClick);
        Label("Label", button.gameObject);
        return button;
      }).ToList();
      return item.gameObject;
    });
    // Registers five backgrounds, Background0 to Background4, and five effects, EFF_Background_01
    // to EFF_Background_05, since the effect number is i + 1.
    for (int i = 0; i < 5; i++)
    {
      Resources.Register("Backgrounds/Background" + i, () => Add<UISprite>("Background").gameObject);
      Resources.Register("FX/Prefabs/EFF_Background_0" + (i + 1), () => Add<ParticleSystem>("Effect").gameObject);
    }
    foreach (string path in new[] { "EFF_ChauCay", "EFF_YellowGlow", "EFF_RedGlow" })
    {
      Resources.Register("FX/Prefabs/" + path, () => Add<ParticleSystem>("Effect").gameObject);
    }
    Resources.Register("LightWin", () => Add<CFX_AutoDestructShuriken>("LightWin").gameObject);
    // Every map name of every chapter maps to the same placeholder factory.
    foreach (string map in ConfigManager.Instance.ListGroupLevels.SelectMany(g => g.ListLevels))
    {
      Resources.Register("Maps/" + map, Map);
    }
  }

  // The placeholder map that stands under every map name.
  static GameObject Map()
  {
    GameObject map = Go("Map");
    Add<ChauCayController>("ChauCay", map);
    // The switch and the locked door both get ID 1, so LoadMap links this switch to this door.
    Add<SpriteRenderer>("CongTac", map).gameObject.AddComponent<CongTacController>().ID = 1;
    GameObject door = Add<SpriteRenderer>("CuaKhoa", map).gameObject;
    Add<SpriteRenderer>("Cua", door);
    door.AddComponent<CuaKhoaController>().ID = 1;
    Light<ReflectController>("Reflect", map);
    Light<RefractController>("Refract", map);
    Add<DestroyReflect>("DestroyReflect", map);
    GameObject block = Add<BlockController>("Block", map).gameObject;
    block.AddComponent<SpriteRenderer>();
    // A concave outline: a 2×2 square notched down to (1,1) at the top. The points run
    // counter-clockwise, with a shoelace area of +3.
    block.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(1, 1), new Vector2(0, 2) };
    Add<FixedController>("Fixed", map);
    Add<EndSliceController>("EndSlice", map);
    return map;
  }

  static void Light<T>(string name, GameObject map) where T : SlicedObject
  {
    T sliced = Add<T>(name, map);
    // Sets Pentacle as the mesh type and puts the object on the layer named like the object,
    // Reflect or Refract.
    sliced.MeshType = MESH_TYPE.Pentacle;
    sliced.gameObject.layer = LayerMask.NameToLayer(name);
    sliced.gameObject.AddComponent<Collider2D>();
  }

  static UIGrid Grid(GameObject screen)
  {
    UIGrid grid = Add<UIGrid>("Grid", Add<UIScrollView>("ScrollView", screen).gameObject);
    grid.cellWidth = 600;
    return grid;
  }

  static T Screen<T>(GAME_SCREEN id, int pattern) where T : ScreenBase
  {
    // The screen object is named after its GAME_SCREEN id, e.g. "MainScreen", so Program.Find can
    // reach it by that name.
    T screen = Add<T>(id.ToString());
    screen.screenId = id;
    screen.PatternID = pattern;
    return screen;
  }

  static T Make<T>(string name) where T : Component
  {
    T component = Add<T>(name);
    component.gameObject.SetActive(true);
    return component;
  }

  // A root starts inactive, so that its Awake runs once it is wired; a child is active under its parent.
  static GameObject Go(string name, GameObject parent = null)
  {
    GameObject go = new GameObject(name);
    if (parent == null)
    {
      go.SetActive(false);
    }
    else
    {
      go.transform.parent = parent.transform;
    }
    return go;
  }

  static T Add<T>(string name, GameObject parent = null) where T : Component
  {
    // Each component gets a new GameObject of its own, named as given.
    return Go(name, parent).AddComponent<T>();
  }

  static UILabel Label(string name, GameObject parent)
  {
    return Add<UILabel>(name, parent);
  }

  static UIButton Button(string name, GameObject parent, EventDelegate.Callback handler)
  {
    // Appends the handler to onClick and returns the button, so a caller can also keep it in a
    // field.
    UIButton button = Add<UIButton>(name, parent);
    button.onClick.Add(new EventDelegate(handler));
    return button;
  }
}
