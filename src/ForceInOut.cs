/// <summary>
/// Plays the IN state on every Animator found on this object and its children when enabled, and OUT
/// when disabled; setting InOut does the same on demand.
/// </summary>
public class ForceInOut : UnityEngine.MonoBehaviour
{
    protected void OnEnable()
    {
        InOut = true;
    }
    protected void OnDisable()
    {
        InOut = false;
    }
    public bool InOut
    {
        set
        {
            foreach (var anim in GetComponentsInChildren<UnityEngine.Animator>())
            {
                anim.Play(value ? "IN" : "OUT");
            }
        }
    }
}
