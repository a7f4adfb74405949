using System.Collections;
using UnityEngine;

/// <summary>
/// The level's solution, shown step by step; each child object is one step.
/// </summary>
public class LevelHint : MonoBehaviour
{
    public IEnumerator _enumerator;
    private GameObject[] _steps;

    public void Init()
    {
        _steps = new GameObject[transform.childCount];
        for (var i = 0; i < _steps.Length; i++)
            _steps[i] = transform.GetChild(i).gameObject;

        HideSteps();
        _enumerator = _steps.GetEnumerator();
    }

    public bool ResetState()
    {
        _enumerator.Reset();
        HideSteps();
        return EnableNext();
    }

    /// <summary>
    /// Shows the next step; false when none is left.
    /// </summary>
    public bool EnableNext()
    {
        if (!_enumerator.MoveNext())
            return false;

        ((GameObject) _enumerator.Current).SetActive(true);
        return true;
    }

    public bool EnableAnimated
    {
        set
        {
            if (value)
                gameObject.SetActive(true);

            foreach (var anim in GetComponentsInChildren<Animator>())
                anim.Play(value ? "IN" : "OUT");

            if (!value)
                gameObject.SetActive(false);
        }
    }

    private void HideSteps()
    {
        foreach (var step in _steps)
            step.SetActive(false);
    }
}
