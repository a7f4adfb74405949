/*
 * Drives the hint buttons for a level's LevelHint. Init binds the hint and hides the panel when
 * the level has none. ResetButtons rewires the two buttons: the hint button resets the hint, the
 * next button steps through it, and each result sets which button shows and whether the overlay
 * animates. OnUsed records the first hint use on a level and reports it, and passing a level
 * resets the buttons.
 */
using RayTrace;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class HintPanel : MonoBehaviour
{
    public Button Hint;
    public Button HintNext;

    private System.Collections.IEnumerator _enumerator;
    private LevelHint _levelHint;
    private bool _last;
    private Animator _animator;

    private void Awake()
    {
        GameCore.Instance.OnLevelPassed.AddListener(Close);
    }

    private bool Next
    {
        set
        {
            HintNext.gameObject.SetActive(value);
            Hint.gameObject.SetActive(!value);
        }
    }

    private bool OverlayEnabled
    {
        set
        {
            if (!_levelHint)
                return;

            _levelHint.EnableAnimated = value;
        }
    }

    public void OnUsed()
    {
        // Only the first use on a level counts; storing the level id makes repeat uses on that
        // level do nothing.
        if (GameCore.PlayerPrefsHelper.LastLevelId != GameCore.PlayerPrefsHelper.LastHintLevel)
        {
            GameCore.PlayerPrefsHelper.LastHintLevel = GameCore.PlayerPrefsHelper.LastLevelId;
            GameCore.Instance.OnNewHintUsed.Invoke();

            Analytics.CustomEvent(AnalyticsHelper.HintUsed, new System.Collections.Generic.Dictionary<string, object>
            {
                { "Level", GameCore.Instance.LevelLoader.CurrentLevel.SerializedName }
            });
        }
    }

    public void Close()
    {
        ResetButtons();
    }

    public void Init(LevelHint levelHint)
    {
        _levelHint = levelHint;
        gameObject.SetActive(levelHint);

        if (!levelHint)
            return;

        levelHint.Init();
        ResetButtons();
    }



    public void ResetButtons()
    {
        // Tutorial levels keep whatever button setup they already have.
        if (GameCore.Instance.CurrentLevel.IsTutorial)
            return;

        if (!_levelHint)
            return;

        Next = false;
        OverlayEnabled = false;
        // Listeners are cleared before adding, so repeated resets don't stack handlers.
        Hint.onClick.RemoveAllListeners();
        HintNext.onClick.RemoveAllListeners();
        _levelHint._enumerator.Reset();

        Hint.onClick.AddListener(() =>
        {

            _levelHint.gameObject.SetActive(true);

            var flag = _levelHint.ResetState();

            // A true result shows the next button and enables the overlay; false shows the hint
            // button again.
            Next = flag;
            OverlayEnabled = flag;
        });

        HintNext.onClick.AddListener(() =>
        {
            var flag = _levelHint.EnableNext();

            Next = flag;
            OverlayEnabled = flag;
        });
    }
}
