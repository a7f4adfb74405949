/*
 * A component with a single public On flag.
 */
using UnityEngine;

public class RayStarter : MonoBehaviour
{
    public bool On;
}
