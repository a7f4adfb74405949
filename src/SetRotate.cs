/*
 * Applies the stored Euler angles to this object's rotation when SetRotation is called.
 */
using UnityEngine;

public class SetRotate : MonoBehaviour
{
    public Vector3 _Rotation;

    public void SetRotation()
    {
        transform.eulerAngles = _Rotation;
    }
}
