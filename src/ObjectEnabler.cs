/*
 * Animates each GridElement under a root in turn, pausing Toolbox's DelayToNext between them, and
 * raises OnOutCompleted after an out pass. AnimateIn and InOut both stop any running pass first,
 * so a cancelled out pass never raises it.
 */
using System.Linq;

public class ObjectEnabler : UnityEngine.MonoBehaviour
{
    private int _thenByDivider = 1000;
    public UnityEngine.Events.UnityEvent OnOutCompleted = new UnityEngine.Events.UnityEvent();
    public void AnimateIn(UnityEngine.Transform root)
    {
        StopAllCoroutines();
        StartCoroutine(Run(root, true));
    }
    System.Collections.IEnumerator Run(UnityEngine.Transform root, bool isIn)
    {
        var gridElements = root.GetComponentsInChildren<GridElement>();
        {
            var delayToNext = RayTrace.GUI.Toolbox.Instance.DelayToNext;
            // The sort key puts FloorSlots first when animating in: a FloorSlot with ID 2500 gets
            // 0*1000+2500/1000 = 2, and any other element with that ID gets 1002.
            foreach (var e in (from g in gridElements
                               orderby ((g is FloorSlot && isIn) ? 0 : 1) * _thenByDivider + g.GetInstanceID() / _thenByDivider
                               select g))
            {
                if (isIn)
                    e.InAnimation();
                else
                    e.OutAnimation();
                yield return new UnityEngine.WaitForSeconds(delayToNext);
            }
        }

        if (!isIn)
            OnOutCompleted.Invoke();
    }
    public bool InOut
    {
        set
        {
            StopAllCoroutines();
            StartCoroutine(Run(transform, value));
        }
    }
}
