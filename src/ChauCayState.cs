/// <summary>
/// States of the pot; InGameController counts LIGHT_WHITE time toward a win.
/// </summary>
public enum ChauCayState
{
    NORMAL, LIGHT_WHITE, LIGHT_RED, FINISHED
}
