using RayTrace.GUI;
using UnityEngine;

/// <summary>
/// The level menu: one slot per level of every box that is not locked.
/// </summary>
public class BoxesGrid : MonoBehaviour
{
    private void OnEnable()
    {
        foreach (var old in GetComponentsInChildren<LevelSlotView>(true))
        {
            old.gameObject.SetActive(false);
            Destroy(old.gameObject);
        }

        var data = StaticLevelData.LevelData();
        foreach (var box in StaticLevelData.Instance.LevelGroups)
        {
            if (data.Locked(box))
                continue;

            foreach (var level in box.Levels)
                this.InstantiateAsChild(ResourceManager.UI.LevelSlot).Init(level, data);
        }
    }
}
