/*
 * Instantiates a prefab as a child with zero local position, identity rotation and unit scale.
 * Every Component overload goes through the GameObject overload at the end. The generic overloads
 * then return the component of type T found on the new root.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static T InstantiateAsChild<T>(this Component parent, T prefab) where T: Component
    {
        return parent.gameObject.InstantiateAsChild(prefab.gameObject).GetComponent<T>();
    }

    public static GameObject InstantiateAsChild(this Component parent, GameObject prefab)
    {
        return parent.gameObject.InstantiateAsChild(prefab);
    }

    public static T InstantiateAsChild<T>(this Component parent, GameObject prefab) where T : Component
    {
        return parent.gameObject.InstantiateAsChild(prefab).GetComponent<T>();
    }

    public static GameObject InstantiateAsChild(this GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        var tr = go.transform;
        tr.SetParent(parent.transform, false);
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        return go;
    }
}
