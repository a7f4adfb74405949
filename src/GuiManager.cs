/*
 * Switches which menus are visible from a single state value. Awake starts in Intro. The State
 * setter shows or hides the levels menu, the end-of-level menu, the game menu and the mirrors
 * panel for each state, then stores the state. Once CheatDetected is set, a request for GameActive
 * is ignored.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour
{
    public BoxesGrid LevelsMenu;
    public GameObject LevelEndMenu;
    public GameObject GameMenu;
    public GameObject Mirrors;

    public HintPanel HintPanel;

    public RaytraceBlurPostEffect BlurEffect;

    public BoxUnlocked BoxUnlocked;
    public static bool IsTutorial;

    public enum StateEnum
    {
        GameActive,
        ChooseLevels,
        LevelEnd,
        Tutor,
        Intro,
        CheatDetected,
    }

    public void Awake()
    {
        State = StateEnum.Intro;
    }

    /// <summary>
    /// Integer overload for UI events; the int maps to StateEnum by declaration order, so 0 is
    /// GameActive and 4 is Intro.
    /// </summary>
    public void SetMenuState(int state)
    {
        SetMenuState((StateEnum)state);
    }

    public void SetMenuState(StateEnum state)
    {
        // Stops coroutines started on this component before switching.
        StopAllCoroutines();
        State = state;
        
    }


    private StateEnum _stateCache;

    public StateEnum State
    {
        set
        {
            if (_stateCache == StateEnum.CheatDetected && value == StateEnum.GameActive)
                return;

            var b = value == StateEnum.ChooseLevels || value == StateEnum.CheatDetected;
            ShowBoxes(b);

            LevelEndMenu.SetActive(value == StateEnum.LevelEnd);
            Mirrors.gameObject.SetActive(value != StateEnum.LevelEnd && value != StateEnum.ChooseLevels && value != StateEnum.CheatDetected);
            GameMenu.SetActive(value == StateEnum.GameActive);

            _stateCache = value;
        }
    }

    public void ShowBoxes(bool flag)
    {
        LevelsMenu.gameObject.SetActive(flag);
    }

    public void Init()
    {
        State = StateEnum.GameActive;
    }
}
