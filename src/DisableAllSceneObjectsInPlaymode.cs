/*
 * Declares an empty component that is also flagged to run in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DisableAllSceneObjectsInPlaymode : MonoBehaviour
{
}
