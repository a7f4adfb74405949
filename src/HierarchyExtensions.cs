/*
 * Creates an empty child under a transform. By default its local position, rotation and scale are
 * reset; otherwise it keeps the world placement it was created with.
 */
using UnityEngine;

static class HierarchyExtensions
{
    public static Transform CreateChildTransform(this Transform parent, bool resetTransform = true)
    {
        var child = new GameObject();
        child.transform.SetParent(parent, !resetTransform);
		if (!resetTransform)
			return child.transform;
		child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        child.transform.localScale = Vector3.one;
        return child.transform;
    }
}
