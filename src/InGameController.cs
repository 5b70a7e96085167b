/*
 * Runs one level. LoadMap swaps in the selected map, links switches to doors and resets the
 * counters. After that, Update checks each frame for a win and drains energy until the level ends.
 * A win needs the pot lit white for 2 s without a break. Energy drops from 100 by 1 every 0.6 s,
 * so the level is lost after 60 s. Either ending stops Update at once and opens the result screen
 * a second later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Điều khiển màn chơi: nạp map, năng lượng, thắng thua
/// </summary>
public class InGameController : MonoBehaviour
{
    #region Properties
    public static InGameController Instance { get; set; }
    public GameObject CurrentMap { get; set; }
    public bool IsPlaying { get; set; }
    public int StarCount { get; set; }
    public int Score { get; set; }
    private int Energy { get; set; }
    private float EnergyTime { get; set; }
    private float LightTime { get; set; }
    private ChauCayController ChauCay { get; set; }
    #endregion

    #region Fields
    public Camera Camera;
    /// <summary>
    /// 0 open, 1 closed
    /// </summary>
    public List<Sprite> ListCongTacSprites;
    #endregion

    #region Unity
    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (!IsPlaying)
            return;

        // The pot lit for 2 s wins.
        LightTime = ChauCay.State == ChauCayState.LIGHT_WHITE ? LightTime + Time.deltaTime : 0;
        // Any frame that is not lit white resets LightTime to 0, so the 2 s must be unbroken. This
        // check runs before the energy step, so a win takes the frame; 70 energy left gives 3
        // stars and 700 points.
        if (LightTime >= 2f)
        {
            StarCount = GetStarCount(Energy);
            Score = Energy * 10;
            ChauCay.LoadWinParticle();
            EndGame();
            return;
        }

        // Energy falls 1 % each 0.6 s, and the stars it no longer earns go out.
        EnergyTime += Time.deltaTime;
        if (EnergyTime >= 0.6f)
        {
            // Subtracting 0.6 instead of zeroing keeps the leftover time, so the ticks stay 0.6 s
            // apart on average.
            EnergyTime -= 0.6f;
            Energy--;
            MainScreen.Instance.Energy.Set(Energy);
            // Hides every star from the new count upward: at 66 energy GetStarCount is 2, so Star3
            // goes out. Stars that are already hidden are hidden again.
            for (int i = GetStarCount(Energy); i < MainScreen.Instance.ListStars.Count; i++)
            {
                MainScreen.Instance.ListStars[i].gameObject.SetActive(false);
            }
            if (Energy <= 0)
            {
                StarCount = 0;
                Score = 0;
                ChauCay.LoadDieParticle();
                EndGame();
            }
        }
    }
    #endregion

    #region Methods
    public void LoadMap()
    {
        // Destroys any previous map before loading the new one.
        OnDeactive();
        int group_level = GameManager.Instance.SelectedGroupLevel;
        int level = GameManager.Instance.SelectedLevel;
        CurrentMap = Instantiate(Resources.Load("Maps/" + ConfigManager.Instance.ListGroupLevels[group_level].ListLevels[level])) as GameObject;
        CurrentMap.transform.parent = transform;

        // Each switch opens the doors of its ID.
        CuaKhoaController[] cua_khoas = CurrentMap.GetComponentsInChildren<CuaKhoaController>();
        foreach (CongTacController cong_tac in CurrentMap.GetComponentsInChildren<CongTacController>())
        {
            // A door whose ID matches no switch is linked to none.
            cong_tac.ListCuaKhoas = cua_khoas.Where(cua => cua.ID == cong_tac.ID).ToList();
        }
        ChauCay = CurrentMap.GetComponentInChildren<ChauCayController>();

        Energy = 100;
        EnergyTime = 0;
        LightTime = 0;
        StarCount = 0;
        Score = 0;
        IsPlaying = true;
        MainScreen.Instance.Init();

        // Levels 0 and 1 of chapter 0 show tutorial page 0 or 1.
        if (group_level == 0 && level < 2)
        {
            TutorialPopup.Show(level);
        }
    }

    public void OnDeactive()
    {
        IsPlaying = false;
        if (CurrentMap != null)
        {
            Destroy(CurrentMap);
            CurrentMap = null;
        }
    }

    private int GetStarCount(int energy)
    {
        // 67 to 100 gives 3 stars, 34 to 66 gives 2, and anything lower gives 1; the zero-energy
        // loss sets 0 itself.
        return energy >= 67 ? 3 : energy >= 34 ? 2 : 1;
    }

    private void EndGame()
    {
        IsPlaying = false;
        // The result screen opens 1 s later through a GameManager coroutine.
        AppUtils.DoAction(() =>
        {
            ScreenManager.Instance.SetScreen(GAME_SCREEN.KetQuaScreen);
        }, 1f);
    }
    #endregion
}
