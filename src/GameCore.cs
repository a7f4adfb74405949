/*
 * Holds the game-wide singleton. In Awake it creates the player state, the level loader, the
 * sign-in service and the ad service. In Start it checks the saved last level, tries a silent
 * sign-in and loads that level. The GuiManager is assigned from outside. PlayerPrefsHelper keeps
 * small settings in PlayerPrefs under keys equal to the property names, with bools stored as 0 or
 * 1.
 */
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Events;

public class GameCore : MonoBehaviour
{
    public static GameCore Instance;

    public GuiManager GuiManager;
    public UnityEvent OnLevelPassed = new UnityEvent();
    public UnityEvent OnNewHintUsed = new UnityEvent();

    public PlayerState PlayerState { get; private set; }
    public LevelLoader LevelLoader { get; private set; }
    public SocialManager SocialManager { get; private set; }
    public AdManager AdManager { get; private set; }

    public Level CurrentLevel => Level.Instance;

    private void Awake()
    {
        // Set first: PlayerState and the level data read GameCore.Instance while they are made.
        Instance = this;
        // Survives scene loads, so levels loaded later reach it through Instance.
        DontDestroyOnLoad(gameObject);

        PlayerState = new PlayerState();
        LevelLoader = new LevelLoader();
        SocialManager = new SocialManager();
        AdManager = new AdManager();
    }

    /// <summary>
    /// Start runs after Awake, so the services above already exist. The last level is validated
    /// before LoadCurrent reads its id.
    /// </summary>
    private void Start()
    {
        StaticLevelData.Instance.ValidateLastLevel();
        SocialManager.TryLogin(false);
        LevelLoader.LoadCurrent();
    }

    public static class PlayerPrefsHelper
    {
        public static string LastLevelId
        {
            // A key that was never set reads as an empty string.
            get { return PlayerPrefs.GetString(nameof(LastLevelId)); }
            set { PlayerPrefs.SetString(nameof(LastLevelId), value); }
        }

        public static string LastHintLevel
        {
            get { return PlayerPrefs.GetString(nameof(LastHintLevel)); }
            set { PlayerPrefs.SetString(nameof(LastHintLevel), value); }
        }

        public static bool HintUsed
        {
            get { return GetBool(nameof(HintUsed)); }
            set { SetBool(nameof(HintUsed), value); }
        }

        public static bool DontAskToRate
        {
            get { return GetBool(nameof(DontAskToRate)); }
            set { SetBool(nameof(DontAskToRate), value); }
        }

        public static bool SoundOff
        {
            get { return GetBool(nameof(SoundOff)); }
            set { SetBool(nameof(SoundOff), value); }
        }

        /// <summary>
        /// A key that was never set reads as 0, so every flag defaults to false.
        /// </summary>
        private static bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key) != 0;
        }

        private static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
