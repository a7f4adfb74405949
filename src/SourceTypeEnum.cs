/// <summary>
/// Source kinds None, FrontHit, Intersection and MoreThan2, valued 0 to 3.
/// </summary>
public enum SourceTypeEnum
{
    None,
    FrontHit,
    Intersection,
    MoreThan2
}
