/*
 * Shows one screen at a time. SetScreen calls the current screen's OnDeactive and hides it, then
 * finds the screen with the requested screenId, shows it and calls its OnActive. Start opens the
 * intro screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public static ScreenManager Instance { get; set; }
    public List<ScreenBase> ListScreens;
    private ScreenBase Current { get; set; }
    public GAME_SCREEN CurrentScreen { get { return Current.screenId; } }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SetScreen(GAME_SCREEN.IntroScreen);
    }

    public void SetScreen(GAME_SCREEN screen_id)
    {
        if (Current != null)
        {
            Current.OnDeactive();
            Current.gameObject.SetActive(false);
        }
        Current = ListScreens.Find(s => s.screenId == screen_id);
        Current.gameObject.SetActive(true);
        Current.OnActive();
    }
}
