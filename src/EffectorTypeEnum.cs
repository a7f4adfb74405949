/// <summary>
/// Two effector kinds, Mirror and Deintersector, with implicit values 0 and 1.
/// </summary>
public enum EffectorTypeEnum
{
    Mirror,
    Deintersector
}
