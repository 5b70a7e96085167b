/// <summary>
/// Screen ids that ScreenManager.SetScreen matches against each screen's screenId.
/// </summary>
public enum GAME_SCREEN
{
    IntroScreen, StartScreen, OptionScreen, ChonManChoiScreen, GroupLvlScreen, MainScreen, KetQuaScreen
}
